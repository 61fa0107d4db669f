/*
 * Plays the endless run through frames and commands and checks the score, multiplier, coins,
 * platforms, collisions, pause and records that the run scripts keep in static fields, PlayerPrefs
 * and scene objects. The constructor loads a fresh run for each test, so every test starts from
 * the scene's start. The stub clock runs at 60 frames a second, so 60 frames make one second of
 * score, timer and distance.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class RunTests : SceneTest {

	public RunTests() {
		load("endlessRun");
	}

	static float score => gameMasterScript.scoreAmount;

	/// <summary>
	/// The distance texts are expected to match -trackZ, so the track moves toward negative z as
	/// the run goes on.
	/// </summary>
	static float trackZ => find("track").transform.position.z;

	/// <summary>
	/// Stops after 600 frames, ten seconds at the stub's rate, if done never holds; callers assert
	/// the condition afterwards to catch that.
	/// </summary>
	static void stepUntil(System.Func<bool> done) {
		for (int frame = 0; frame < 600 && !done(); frame++)
			Engine.Step();
	}

	[Fact]
	public void forwardScoresFasterThanNeutralOrBackAndTheTextsFollow() {
		// Removing the track's coin at z 20 keeps a pickup out of the measured score.
		Object.Destroy(find("coinHolder"));
		float rate(string axis) {
			float before = score;
			// The hold command steps one frame itself, so with frames 59 each rate covers 60
			// frames, one second.
			play("hold Vertical " + axis, "frames 59");
			return score - before;
		}
		// Neutral earns 5 a second, forward 1.5 times that and back half of it.
		Assert.Equal(new[] { 5.0, 7.5, 2.5 }, new[] { rate("0"), rate("1"), rate("-1") }.Select(r => System.Math.Round(r, 2)));
		play("frames 30");
		// The 180 frames of rates and 30 more make 3.5 s, shown in whole seconds.
		Assert.Equal("00:00:03", text("timer"));
		Assert.Equal(Mathf.Round(score).ToString(), text("scoreText"));
		Assert.Equal(score, PlayerPrefs.GetFloat("hiScore"));
		Assert.Equal("Distance: " + Mathf.Round(-trackZ) + "m", text("distText"));
		Assert.Equal("Hi-Score: " + Mathf.Round(-trackZ) + "m", text("longestDistText"));
	}

	[Fact]
	public void holdingBackForLongStopsTheScoreUntilForward() {
		Object.Destroy(find("coinHolder"));
		// 240 frames are four seconds of holding back, long enough for the score to stop.
		play("hold Vertical -1", "frames 240");
		float held = score;
		play("frames 30");
		Assert.Equal(held, score);
		play("hold Vertical 1", "frames 60");
		Assert.True(score > held);
	}

	[Fact]
	public void coinsAddScoreBankAndBarAndAFullBarRaisesTheMultiplier() {
		Transform player = find("thePlayer").transform;
		gameMasterScript.scoreMultiplier = 2;
		gameMasterScript.multiplierAmount = 95;
		float before = score;
		GameObject coin = find("coinHolder");
		// Moving the holder carries the coin, since a child's position follows its parent's.
		coin.transform.position = player.position;
		Engine.Step();
		// The coin gives 10, and the frame's own scoring adds 5 a second times multiplier 2 over
		// 1/60 s.
		Assert.Equal(10 + 5 * 2 / 60f, score - before, 3);
		Assert.Equal(1, gameMasterScript.coinsCollected);
		Assert.Equal(1, PlayerPrefs.GetInt("Bank"));
		Assert.Equal(1, PlayerPrefs.GetInt("totalCoins"));
		// The coin fills the bar from 95, so the multiplier rises from 2 to 3, which lights the
		// third bulb and leaves the fourth dark.
		Assert.Equal(3, gameMasterScript.scoreMultiplier);
		Assert.Equal("x3", text("multiplierText"));
		Assert.Equal(Color.yellow, find<Image>("level3Bulb").color);
		Assert.Equal(Color.black, find<Image>("level4Bulb").color);
		Assert.DoesNotContain(coin, Engine.objects);

		GameObject red = find("redCoinHolder");
		// The red coin's holder carries activeScript and may be hidden, so it is switched on
		// before being moved onto the cube.
		red.SetActive(true);
		red.transform.position = player.position;
		float bar = gameMasterScript.multiplierAmount;
		before = score;
		Engine.Step();
		// A red coin is worth 600 but adds only 1 to the bank, and the bar ends lower; the frame's
		// rate now uses multiplier 3.
		Assert.Equal(600 + 5 * 3 / 60f, score - before, 3);
		Assert.Equal(2, PlayerPrefs.GetInt("Bank"));
		Assert.True(gameMasterScript.multiplierAmount < bar);
	}

	[Fact]
	public void theMultiplierFallsWithAnEmptyBarAndStopsAtFive() {
		gameMasterScript.scoreMultiplier = 3;
		gameMasterScript.multiplierAmount = 0;
		Engine.Step();
		Assert.Equal(2, gameMasterScript.scoreMultiplier);
		// An empty bar drops the multiplier to 2 and refills the bar to 99, less one frame's drain
		// of 7.75 a second times the new multiplier.
		Assert.Equal(99 - 2 * 7.75f / 60, gameMasterScript.multiplierAmount, 3);
		Assert.Equal(Color.black, find<Image>("level3Bulb").color);
		gameMasterScript.scoreMultiplier = 5;
		gameMasterScript.multiplierAmount = 150;
		Engine.Step();
		Assert.Equal(5, gameMasterScript.scoreMultiplier);
		// At the top multiplier of 5, an overfull bar is capped at 100 and the multiplier stays;
		// the white bar's width follows the bar's value.
		Assert.Equal(100, gameMasterScript.multiplierAmount);
		Assert.Equal(new Vector2(100, 1.1f), find<Image>("whiteBar").rectTransform.sizeDelta);
	}

	[Fact]
	public void activeScriptKeepsOrHidesByThreshold() {
		GameObject kept = new GameObject("kept"), hidden = new GameObject("hidden");
		kept.AddComponent<activeScript>().threshold = 100;
		// A threshold of 100 keeps its object and one of 0 hides it.
		hidden.AddComponent<activeScript>().threshold = 0;
		Engine.Step();
		Assert.True(kept.activeSelf);
		Assert.False(hidden.activeSelf);
	}

	[Fact]
	public void platformsSpawnAtTheStartAndNeverRepeatThePrefabBeforeAndCarryTheCube() {
		// Without the starting floor, the cube can only stay up on a platform's floor.
		Object.Destroy(find("floor"));
		GameObject platform = Engine.objects.Single(o => o.tag == "Platform");
		Assert.Equal(120f, platform.transform.position.z, 0);
		for (int i = 0; i < 10; i++) {
			// Placing each platform at z -28, near the game master at -32, hurries it along until
			// it leaves the scene and the next one appears.
			platform.transform.position = new Vector3(0, 0, -28);
			stepUntil(() => !Engine.objects.Contains(platform));
			GameObject next = Engine.objects.Single(o => o.tag == "Platform");
			// Copies keep their prefab's name, so different names mean the two prefabs alternate.
			Assert.NotEqual(platform.name, next.name);
			platform = next;
		}
		play("frames 60");
		// After ten platforms the cube still rides on one and has not rung out.
		Assert.False(playerMovement.ringOut);
	}

	[Fact]
	public void runningIntoTheObstacleEndsTheRun() {
		GameObject obstacle = find("obstacle");
		play("hold Vertical 1");
		stepUntil(() => playerCollision.collisionDetected);
		Assert.True(playerCollision.collisionDetected);
		Assert.False(find<playerMovement>("thePlayer").enabled);
		Assert.Equal("Obstacle", find("thePlayer").tag);
		// The obstacle that was hit no longer has a parent to move with.
		Assert.Null(obstacle.transform.parent);
		float track = trackZ;
		Vector3 cam = find("theCam").transform.position;
		play("frames 30");
		// The track and the camera stay put after the hit, so the run has stopped.
		Assert.Equal(track, trackZ);
		Assert.Equal(cam, find("theCam").transform.position);
		Assert.True(find<Animator>("pauseAnim").GetBool("paused"));
		Assert.Equal("reflectingMusic", find<AudioSource>("musicManager").clip.name);
	}

	[Fact]
	public void strafingOffTheFloorFallsAndRingsOut() {
		// With a floor 9 wide and a cube 1 wide, the stub stops holding the cube up once its
		// centre is 5 from the floor's centre line, and it then falls below 0.8.
		play("hold Horizontal 1");
		stepUntil(() => playerMovement.ringOut);
		Assert.True(playerMovement.ringOut);
		Assert.True(find("thePlayer").transform.position.y < 0.8f);
		float track = trackZ;
		play("frames 10");
		Assert.Equal(track, trackZ);
	}

	[Fact]
	public void cancelPausesAndResumesAndFire2TogglesTheToolbar() {
		Animator pause = find<Animator>("pauseAnim"), toolbar = find<Animator>("toolbarAnim");
		play("press Cancel");
		Assert.True(playerMovement.gamePaused && pause.GetBool("paused"));
		// At timeScale 0 the stub's deltaTime is 0 and FixedUpdate and physics are skipped, so the
		// track stands still.
		Assert.Equal(0, Time.timeScale);
		float track = trackZ;
		play("frames 30");
		Assert.True(find("resumeButton").activeSelf);
		Assert.Equal(track, trackZ);
		play("press Cancel", "frames 1");
		Assert.False(playerMovement.gamePaused || pause.GetBool("paused") || find("resumeButton").activeSelf);
		Assert.Equal(1, Time.timeScale);
		play("press Cancel", "resumeButtonPress");
		Assert.False(playerMovement.gamePaused || pause.GetBool("paused"));
		Assert.Equal(1, Time.timeScale);
		play("press Fire2");
		Assert.True(toolbar.GetBool("toolbarOpen"));
		play("press Fire2");
		Assert.False(toolbar.GetBool("toolbarOpen"));
	}

	[Fact]
	public void theDistanceRecordFollowsTheTrack() {
		// With no previous run, the checkpoint marker starts at 0.
		Assert.Equal(0, find<Image>("checkpointMarker").rectTransform.anchoredPosition.y);
		play("frames 120");
		Assert.Equal(-trackZ, PlayerPrefs.GetFloat("distTraveled"));
		Assert.Equal(-trackZ, PlayerPrefs.GetFloat("longestDistTraveled"));
		// While the run beats its record, the record, the run's distance and the meter all follow
		// the track.
		Assert.Equal(-trackZ, find<Slider>("distMeter").value);
		float run = -trackZ;
		PlayerPrefs.SetFloat("longestDistTraveled", 1000);
		// Reloading with a stored record of 1000 checks where the new run puts its markers.
		load("endlessRun");
		Assert.Equal(1000, find<Slider>("distMeter").maxValue);
		// The checkpoint sits 45 short of the last run's distance, measured from where the track
		// now stands.
		Assert.Equal(-45 + run + trackZ, find("checkpoint").transform.position.z, 3);
		// The distance marker does the same for the 1000 record: 1000 - 45 = 955.
		Assert.Equal(955 + trackZ, find("distMarker").transform.position.z, 3);
		// On the meter, the checkpoint marker rises 0.3 for each metre of the last run.
		Assert.Equal(run * 0.3f, find<Image>("checkpointMarker").rectTransform.anchoredPosition.y, 3);
		Assert.Equal(1000, PlayerPrefs.GetFloat("longestDistTraveled"));
	}

	[Fact]
	public void theCameraFollowsThePlayerWithLag() {
		play("hold Horizontal 1", "frames 10");
		// After 10 frames the camera has moved off 0 but still trails the player.
		Assert.InRange(find("theCam").transform.position.x, 0.1f, find("thePlayer").transform.position.x - 0.01f);
		play("hold Horizontal 0", "frames 60");
		// A second at rest closes the gap to two decimals, and the camera keeps the z of -5 that
		// Scenes gave it.
		Assert.Equal(find("thePlayer").transform.position.x, find("theCam").transform.position.x, 2);
		Assert.Equal(-5, find("theCam").transform.position.z, 2);
	}

	[Fact]
	public void restartAddsTheRunToTheTotalsAndReloadsTheRun() {
		PlayerPrefs.SetFloat("totalDist", 50);
		play("frames 119");
		float distance = PlayerPrefs.GetFloat("distTraveled");
		GameObject master = find("gameMaster");
		play("restartGame");
		// The 119 frames and the step after restartGame make 120, two seconds, added to totalTime.
		Assert.Equal(2, PlayerPrefs.GetFloat("totalTime"), 2);
		// distance was read before the restart, so the run's distance is added to the seeded 50
		// once.
		Assert.Equal(50 + distance, PlayerPrefs.GetFloat("totalDist"));
		Assert.NotSame(master, find("gameMaster"));
	}

	[Fact]
	public void playTransAnimAddsTheRunAndGoesBackToTheMenu() {
		// The 59 frames and the Cancel press make one second of run; playTransAnim lifts the pause
		// that Cancel set and brings timeScale back to 1.
		play("frames 59", "press Cancel", "playTransAnim");
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("mainMenu", find<Animator>("transitionAnim").triggers);
		Assert.Equal(1, PlayerPrefs.GetFloat("totalTime"), 2);
		Assert.True(PlayerPrefs.GetFloat("totalDist") > 0);
		play("loadGameScene");
		Assert.NotNull(find<mainMenuScript>("mainMenu"));
	}
}
