/*
 * Holds the run's static score, multiplier, meter and coin counters, which other scripts share,
 * and resets them in Start. Start also applies saved volumes and the main menu's cube colour,
 * weather and camera effect choices. Each frame, Update drains the meter during active play and
 * moves the multiplier up or down at the meter's ends. It also refreshes HUD and pause texts and
 * saves new records to PlayerPrefs. Platforms entering this trigger are replaced by new random
 * ones, and the button methods play sounds, add the run to lifetime totals and leave the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;


public class gameMasterScript : MonoBehaviour {

	/// <summary>
	/// coinScript writes these statics and activeScript reads the multiplier; Start resets them
	/// because statics outlive a scene reload.
	/// </summary>
	public static float scoreAmount;
	public static float scoreMultiplier = 1f;
	/// <summary>
	/// A 0 to 100 meter that coins fill and time drains; it sets the white bar's width.
	/// </summary>
	public static float multiplierAmount;
	/// <summary>
	/// Width of the yellow bar, set from the multiplier level in Update.
	/// </summary>
	public static float levelAmount;
	public static int coinsCollected;

	public Text scoreText;
	public Text multiplierText;
	public Text currentCoins;
	public Image whiteBar;
	public Image yellowBar;
	/// <summary>
	/// Bulbs turn yellow for each multiplier level reached; levels 3 to 5 each have two.
	/// </summary>
	public Image level2Bulb;
	public Image level3Bulb;
	public Image level3Bulb2;
	public Image level4Bulb;
	public Image level4Bulb2;
	public Image level5Bulb;
	public Image level5Bulb2;

	//float timer stuff
	float seconds;
	public Text timer;
	public Text distText;
	public Text longestDistText;
	public Text totalCoinsText;


	//prefab stuff
	int lastPrefab = 1000;
	public GameObject platformSpawnPoint;
	public GameObject[] prePlatform;


	//pause texts going from PlayerPrefs
	public Text pauseCurrentScoreText;
	public Text pauseCurrentCoinsText;
	public Text pauseCurrentTimeText;
	public Text pauseHiScoreText;
	public Text pauseMostCoinsText;
	public Text pauseLongestTimeText;

	public GameObject thePlayer;
	public GameObject theCheckpointMarker;

	//player materials
	public Material red;
	public Material transRed;
	public Material blue;
	public Material transBlue;
	public Material green;
	public Material transGreen;
	public Material yellow;
	public Material transYellow;
	public Material orange;
	public Material transOrange;
	public Material purple;
	public Material transPurple;
	public Material pink;
	public Material transPink;
	public Material cyan;
	public Material transCyan;

	public GameObject rain;
	public GameObject theCam;

	//audio stuff babyyyyyy
	public AudioSource pauseMusicManager;
	public AudioSource musicManager;
	public AudioSource sfxManager;
	public AudioSource rainAudioManager;
	public AudioSource coinAudioManager;
	public AudioSource redCoinAudioManager;
	public AudioClip hoverSound;
	public AudioClip clickSound;
	public AudioClip stageMusic;
	public AudioClip rainyMusic;

	//fade animation
	public Animator transitionAnim;


	//checkpoint marker stuff
	public Image checkpointMarker;


	void Start()
	{
		scoreAmount = 0;
		scoreMultiplier = 1;
		multiplierAmount = 0;
		levelAmount = 0;
		coinsCollected = 0;
		seconds = 0f;

		// Saved volumes are divided by 100, and pause music is 20 points quieter: a saved 70 gives
		// 0.7 for stage music and 0.5 for pause music.
		pauseMusicManager.volume = (PlayerPrefs.GetFloat("musicVolume") - 20f) / 100f;
		musicManager.volume = PlayerPrefs.GetFloat("musicVolume") / 100f;
		sfxManager.volume = PlayerPrefs.GetFloat("sfxVolume") / 100f;
		// Rain and both coin sources follow the effects volume, not the music volume.
		rainAudioManager.volume = PlayerPrefs.GetFloat("sfxVolume") / 100f;
		coinAudioManager.volume = PlayerPrefs.GetFloat("sfxVolume") / 100f;
		redCoinAudioManager.volume = PlayerPrefs.GetFloat("sfxVolume") / 100f;

		//cube checking y'all
		if(mainMenuScript.redCube == true)
		{
			// The first true cube flag wins. The player gets the solid material, the world
			// checkpoint marker the transparent one, and the HUD marker a matching colour. With no
			// flag set, all keep their scene defaults.
			thePlayer.GetComponent<Renderer>().material = red;
			theCheckpointMarker.GetComponent<Renderer>().material = transRed;

			checkpointMarker.color = new Color(0.984f, 0.16f, 0.16f, 1);
		}
		else if(mainMenuScript.blueCube == true)
		{
			thePlayer.GetComponent<Renderer>().material = blue;
			theCheckpointMarker.GetComponent<Renderer>().material = transBlue;

			checkpointMarker.color = new Color(0.16f, 0.474f, 0.984f, 1);
		}
		else if(mainMenuScript.greenCube == true)
		{
			thePlayer.GetComponent<Renderer>().material = green;
			theCheckpointMarker.GetComponent<Renderer>().material = transGreen;

			checkpointMarker.color = new Color(0.188f, 0.8f, 0.164f, 1);
		}
		else if(mainMenuScript.yellowCube == true)
		{
			thePlayer.GetComponent<Renderer>().material = yellow;
			theCheckpointMarker.GetComponent<Renderer>().material = transYellow;

			checkpointMarker.color = new Color(0.984f, 0.858f, 0.16f, 1);
		}
		else if(mainMenuScript.orangeCube == true)
		{
			thePlayer.GetComponent<Renderer>().material = orange;
			theCheckpointMarker.GetComponent<Renderer>().material = transOrange;

			checkpointMarker.color = new Color(1f, 0.352f, 0f, 1);
		}
		else if(mainMenuScript.purpleCube == true)
		{
			thePlayer.GetComponent<Renderer>().material = purple;
			theCheckpointMarker.GetComponent<Renderer>().material = transPurple;

			checkpointMarker.color = new Color(0.701f, 0.16f, 0.984f, 1);
		}
		else if(mainMenuScript.pinkCube == true)
		{
			thePlayer.GetComponent<Renderer>().material = pink;
			theCheckpointMarker.GetComponent<Renderer>().material = transPink;

			checkpointMarker.color = new Color(1f, (126f / 255f), (225f / 255f), 1);
		}
		else if(mainMenuScript.cyanCube == true)
		{
			thePlayer.GetComponent<Renderer>().material = cyan;
			theCheckpointMarker.GetComponent<Renderer>().material = transCyan;

			checkpointMarker.color = new Color(0.16f, (216f / 255f), 0.984f, 1f);
		}

		//skybox stuff haha
		if(mainMenuScript.clearSkies == true)
		{
			// Only one weather branch applies; with neither flag set, the rain object and music
			// are left as placed in the scene.
			rain.SetActive(false);

			musicManager.clip = stageMusic;
			musicManager.Play();
		}
		else if(mainMenuScript.rain == true)
		{
			rain.SetActive(true);

			musicManager.clip = rainyMusic;
			musicManager.Play();
		}

		//effects shit
		if(mainMenuScript.colorblind == true)
			theCam.GetComponent<Grayscale>().enabled = true;
		else if(mainMenuScript.colorblind == false)
			theCam.GetComponent<Grayscale>().enabled = false;

		// Each menu flag switches one image effect component on the camera, so the camera must
		// carry Grayscale, EdgeDetection and MotionBlur.
		if(mainMenuScript.edgeDetection == true)
			theCam.GetComponent<EdgeDetection>().enabled = true;
		else if(mainMenuScript.edgeDetection == false)
			theCam.GetComponent<EdgeDetection>().enabled = false;

		if(mainMenuScript.inebriated == true)
			theCam.GetComponent<MotionBlur>().enabled = true;
		else if(mainMenuScript.inebriated == false)
			theCam.GetComponent<MotionBlur>().enabled = false;

		// Near-sighted mode triples the fog density, from 0.01 to 0.03.
		if(mainMenuScript.nearSighted == true)
			RenderSettings.fogDensity = 0.03f;
		else if(mainMenuScript.nearSighted == false)
			RenderSettings.fogDensity = 0.01f;
	}


	void Update()
	{
		//score stuff shits here lol
		if(multiplierAmount > 100 && scoreMultiplier < 5)
		{
			// A coin can push the meter past 100 before this runs. The overflow carries into the
			// next level, so 95 plus 10 gives 105, leaving 5 at one level higher. At x5 the meter
			// is simply clamped instead.
			multiplierAmount = multiplierAmount - 100f;
			scoreMultiplier = scoreMultiplier + 1f;
		}
		else if(multiplierAmount == 0f && scoreMultiplier > 1)
		{
			// Because of the clamp below, a drained meter lands on exactly 0. The level then drops
			// by one and the meter refills to 99.
			scoreMultiplier = scoreMultiplier - 1f;
			multiplierAmount = multiplierAmount + 99;
		}


		if(playerMovement.gamePaused == false && playerMovement.ringOut == false && playerCollision.collisionDetected == false)
		{
			// The meter drains faster at higher multipliers: 7.75 per second at x1 and 38.75 at
			// x5.
			multiplierAmount = multiplierAmount - (Time.deltaTime * scoreMultiplier * 7.75f);
			seconds += Time.deltaTime;

			// The cursor is hidden and locked during play and freed once paused or the run has
			// ended.
			Cursor.visible = false;
			Cursor.lockState = CursorLockMode.Locked;
		}
		else
		{
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
		}

		multiplierText.text = "x" + scoreMultiplier;
		scoreText.text = ( Mathf.Round(scoreAmount)).ToString();

		// Clamping comes after the step logic, so the next frame starts with a meter in 0 to 100
		// and a multiplier in 1 to 5.
		scoreMultiplier = Mathf.Clamp(scoreMultiplier, 1f, 5f);
		multiplierAmount = Mathf.Clamp(multiplierAmount, 0f, 100f);
		// Bar widths use the raw values, so the bars are sized for a 0 to 100 range.
		whiteBar.rectTransform.sizeDelta = new Vector2(multiplierAmount, 1.1f);

		yellowBar.rectTransform.sizeDelta = new Vector2(levelAmount, 1.1f);

		


		levelAmount = Mathf.Clamp(levelAmount, 0f, 100f);


		pauseCurrentScoreText.text = scoreText.text;


		// For example, 3725 seconds gives 5 seconds, 2.08 minutes and 1.03 hours, shown as
		// 01:02:05 after flooring.
		float secs = seconds % 60;
		float minutes = (seconds / 60) % 60;
		float hours = (seconds / 60) / 60;

		float secs2 = PlayerPrefs.GetFloat("longestTime") % 60;
		float minutes2 = (PlayerPrefs.GetFloat("longestTime") / 60) % 60;
		float hours2 = ((PlayerPrefs.GetFloat("longestTime") / 60) / 60);

		timer.text = Mathf.Floor(hours).ToString("00") + ":" + Mathf.Floor(minutes).ToString("00") + ":" + Mathf.Floor(secs).ToString("00");
		pauseCurrentTimeText.text = timer.text;
		// While this run beats the record, the record is saved each frame and the pause text keeps
		// its last shown value.
		if(seconds > PlayerPrefs.GetFloat("longestTime"))
			PlayerPrefs.SetFloat("longestTime", seconds);
		else
			pauseLongestTimeText.text = Mathf.Floor(hours2).ToString("00") + ":" + Mathf.Floor(minutes2).ToString("00") + ":" + Mathf.Floor(secs2).ToString("00");

		currentCoins.text = "Coins: " + coinsCollected;
		pauseCurrentCoinsText.text = coinsCollected.ToString();
		pauseMostCoinsText.text = PlayerPrefs.GetInt("mostCoinsCollected").ToString();

		// The coin record is saved the moment the current run passes it.
		if(coinsCollected > PlayerPrefs.GetInt("mostCoinsCollected"))
		{
			PlayerPrefs.SetInt("mostCoinsCollected", coinsCollected);
		}

		totalCoinsText.text = "Bank: " + PlayerPrefs.GetInt("Bank");

		// Distance comes from checkpointScript's static, which is updated every frame.
		distText.text = "Distance: " + Mathf.Round(checkpointScript.distanceTraveled) + "m";
		longestDistText.text = "Hi-Score: " + Mathf.Round(PlayerPrefs.GetFloat("longestDistTraveled")) + "m";

		pauseHiScoreText.text = Mathf.Round(PlayerPrefs.GetFloat("hiScore")).ToString();

		// The high score is stored unrounded; the pause text rounds it for display.
		if(scoreAmount > PlayerPrefs.GetFloat("hiScore"))
		{
			PlayerPrefs.SetFloat("hiScore", scoreAmount);
		}

		// These blocks run from level 2 up to level 5, so the highest level reached sets the final
		// pitch and levelAmount. At x4 the yellow bar ends at 66.68 and the coin pitch at 2.5.
		if(scoreMultiplier >= 2)
		{
			level2Bulb.color = Color.yellow;
			coinAudioManager.pitch = 1.5f;
		}
		else
		{
			level2Bulb.color = Color.black;
			levelAmount = 0f;
			coinAudioManager.pitch = 1;
		}

		if(scoreMultiplier >= 3)
		{
			level3Bulb.color = Color.yellow;
			level3Bulb2.color = Color.yellow;
			levelAmount = 33.34f;
			coinAudioManager.pitch = 2.0f;
		}
		else
		{
			level3Bulb.color = Color.black;
			level3Bulb2.color = Color.black;
			levelAmount = 0f;
		}

		if(scoreMultiplier >= 4)
		{
			level4Bulb.color = Color.yellow;
			level4Bulb2.color = Color.yellow;
			levelAmount = 66.68f;
			coinAudioManager.pitch = 2.5f;
		}
		else
		{
			level4Bulb.color = Color.black;
			level4Bulb2.color = Color.black;
		}

		if(scoreMultiplier >= 5)
		{
			level5Bulb.color = Color.yellow;
			level5Bulb2.color = Color.yellow;
			levelAmount = 100f;
			coinAudioManager.pitch = 3.0f;
		}
		else
		{
			level5Bulb.color = Color.black;
			level5Bulb2.color = Color.black;
		}
	}

	void OnTriggerEnter(Collider col)
	{
		// A platform reaching this trigger is destroyed and replaced at the spawn point. The
		// starting point only spawns, which seeds the first platform.
		if(col.tag == "Platform")
		{
			Destroy(col.gameObject);
			spawnPlatform();
		}
		else if(col.tag == "StartingPoint")
		{
			spawnPlatform();
		}
	}

	public void spawnPlatform()
	{
		// The loop rejects the prefab used last time, so the same platform never comes twice in a
		// row; with a single prefab it never ends. lastPrefab starts at 1000 so the first pick is
		// always accepted.
		int preFabRandom = Random.Range(0, prePlatform.Length);

		while(preFabRandom == lastPrefab)
		{
			preFabRandom = Random.Range(0, prePlatform.Length);
		}

		Instantiate(prePlatform[preFabRandom], platformSpawnPoint.transform.position, platformSpawnPoint.transform.rotation);
		lastPrefab = preFabRandom;
	}



	/// <summary>
	/// Hooked to UI events; PlayOneShot lets hover and click sounds overlap on one source.
	/// </summary>
	public void buttonHover()
	{
		sfxManager.PlayOneShot(hoverSound);
	}

	public void buttonClick()
	{
		sfxManager.PlayOneShot(clickSound);
	}

	public void restartGame()
	{
		// The run's time and last saved distance are added to lifetime totals before the reload
		// resets the counters.
		PlayerPrefs.SetFloat("totalTime", (PlayerPrefs.GetFloat("totalTime") + seconds));
		PlayerPrefs.SetFloat("totalDist", (PlayerPrefs.GetFloat("totalDist") + PlayerPrefs.GetFloat("distTraveled")));

		SceneManager.LoadSceneAsync("endlessRun");
	}

	public void playTransAnim()
	{
		PlayerPrefs.SetFloat("totalTime", (PlayerPrefs.GetFloat("totalTime") + seconds));
		PlayerPrefs.SetFloat("totalDist", (PlayerPrefs.GetFloat("totalDist") + PlayerPrefs.GetFloat("distTraveled")));

		// Time.timeScale is global and persists across scenes, so it is set back to 1 before the
		// menu transition.
		Time.timeScale = 1f;
		transitionAnim.SetTrigger("mainMenu");
	}

}
