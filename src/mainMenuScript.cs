/*
 * Runs a menu scene's shop, records and options panels and its audio, and keeps all lasting state
 * in PlayerPrefs. Start sets a "yes" lock flag for each paid item that has none yet and loads the
 * saved volumes. Update then rebuilds, every frame, the bank and stat labels, the colour of each
 * shop entry, and the equipped highlight of each button, and it writes the slider volumes back.
 * The public methods are UI callbacks. An equip method either equips an owned item or, for a
 * locked item the player can afford, stores it as the pending purchase and opens the confirmation
 * panel, whose confirm callback charges the bank. Equip choices are copied into public static
 * flags that other code can read without a reference to this component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class mainMenuScript : MonoBehaviour {

	/// <summary>
	/// shopAnim, recordsAnim and optionsAnim each use a bool parameter "open" for their panel.
	/// mainMenuAnim only receives the "proceed" trigger.
	/// </summary>
	public Animator shopAnim;
	public Animator recordsAnim;
	public Animator optionsAnim;
	public Animator mainMenuAnim;
	/// <summary>
	/// The first four labels show lifetime totals and the last four show single-run bests. Update
	/// refreshes all eight from PlayerPrefs every frame.
	/// </summary>
	public Text mMTotalScoreText;
	public Text mMTotalCoinsText;
	public Text mMTotalTimeText;
	public Text mMTotalDistText;
	public Text mMHiScoreText;
	public Text mMMostCoinsText;
	public Text mMLongestTimeText;
	public Text mMlongestDistText;

	/// <summary>
	/// The eight cube flags mirror the "playerColor" key, with 0 for red through 7 for cyan in
	/// declaration order. When the key is in range, Update and the equip methods set exactly one of
	/// them true. Red starts true because a missing "playerColor" key reads as 0.
	/// </summary>
	public static bool redCube = true;
	public Button redCubeButton;
	public Text redBottomText;
	public static bool blueCube;
	public Button blueCubeButton;
	public Text blueTopText;
	public Text blueBottomText;
	public static bool greenCube;
	public Button greenCubeButton;
	public Text greenTopText;
	public Text greenBottomText;
	public static bool yellowCube;
	public Button yellowCubeButton;
	public Text yellowTopText;
	public Text yellowBottomText;
	public static bool orangeCube;
	public Button orangeCubeButton;
	public Text orangeTopText;
	public Text orangeBottomText;
	public static bool purpleCube;
	public Button purpleCubeButton;
	public Text purpleTopText;
	public Text purpleBottomText;
	public static bool pinkCube;
	public Button pinkCubeButton;
	public Text pinkTopText;
	public Text pinkBottomText;
	public static bool cyanCube;
	public Button cyanCubeButton;
	public Text cyanTopText;
	public Text cyanBottomText;
	/// <summary>
	/// clearSkies and rain mirror the "weather" key (0 or 1) in the same way. clearSkies starts
	/// true for the same reason red does.
	/// </summary>
	public static bool clearSkies = true;
	public Button clearSkiesButton;
	public Text clearSkiesTopText;
	public Text clearSkiesBottomText;
	public static bool rain;
	public Button rainButton;
	public Text rainTopText;
	public Text rainBottomText;
	/// <summary>
	/// Unlike the cubes and weather, the four effect flags are independent toggles, each backed by
	/// its own "...On" key, so any combination of them can be on at once.
	/// </summary>
	public static bool colorblind;
	public Button colorblindButton;
	public Text colorblindTopText;
	public Text colorblindBottomText;
	public static bool edgeDetection;
	public Button edgeDetectionButton;
	public Text edgeDetectionTopText;
	public Text edgeDetectionBottomText;
	public static bool inebriated;
	public Button inebriatedButton;
	public Text inebriatedTopText;
	public Text inebriatedBottomText;
	public static bool nearSighted;
	public Button nearSightedButton;
	public Text nearSightedTopText;
	public Text nearSightedBottomText;

	/// <summary>
	/// productName, productPrice and itemLocked hold the pending purchase. An equip method on a
	/// locked, affordable item writes all three before opening the confirmation panel, and
	/// confirmationAction reads them. Until that first happens, productPrice is 0 and itemLocked is
	/// null.
	/// </summary>
	string productName = "Fried Rice";
	int productPrice;
	string itemLocked;
	/// <summary>
	/// Prices in coins, compared against the "Bank" key: 500 for a cube, 1250 for rain and 1500 for
	/// each screen effect.
	/// </summary>
	int colorPrice = 500;
	int rainPrice = 1250;
	int effectPrice = 1500;
	public Animator confirmationAnim;
	public Text confirmationText;
	public Button confirmationButton;
	/// <summary>
	/// Label colours for locked items: shopGreen when the bank covers the price, shopRed when it
	/// does not. Owned items turn black instead.
	/// </summary>
	Color shopRed = new Color(0.7280f,0,0,1);
	Color shopGreen = new Color(0.2660f,0.7280f,0,1);
	/// <summary>
	/// Tint for a button's normal state while its item is equipped. Start overwrites any inspector
	/// value with a translucent grey.
	/// </summary>
	public Color equippedColor;
	public Text bankText;
	/// <summary>
	/// All UI sounds go through sfxManager.PlayOneShot, so overlapping clips such as click and
	/// whoosh play together rather than cutting each other off.
	/// </summary>
	public AudioSource musicManager;
	public AudioSource sfxManager;
	public AudioClip hoverSound;
	public AudioClip clickSound;
	public AudioClip whooshSound;
	public AudioClip cancelSound;
	public AudioClip bumbumSound;
	public AudioClip moneySound;
	/// <summary>
	/// The sliders are the source of truth for volume while the menu runs. Update applies their
	/// values to the two AudioSources and saves them each frame.
	/// </summary>
	public Slider musicSlider;
	public Text musicText;
	public Slider sfxSlider;
	public Text sfxText;

	/// <summary>
	/// Sets the global time scale back to 1, so anything in this scene that runs on scaled time
	/// moves at normal speed whatever value the scale held before.
	/// </summary>
	void Start () {
	
		Time.timeScale = 1;

		equippedColor = new Color(0.498f,0.498f,0.498f,0.196f);

		// PlayerPrefs.GetFloat returns 0 for a key that was never saved, so both sliders start at
		// 0 on a first launch.
		musicSlider.value = PlayerPrefs.GetFloat("musicVolume");
		sfxSlider.value = PlayerPrefs.GetFloat("sfxVolume");

		// A paid item that has never been set is locked; a bought one keeps its "no".
		foreach (string itemKey in new string[] {"blueLocked", "greenLocked", "yellowLocked", "orangeLocked", "purpleLocked", "pinkLocked", "cyanLocked", "rainLocked", "colorblindLocked", "edgeDetectionLocked", "inebriatedLocked", "nearSightedLocked"}){
			// Red cube and clear skies are not in this list: they have no lock key and are never
			// charged for.
			if (!PlayerPrefs.HasKey(itemKey))
				PlayerPrefs.SetString(itemKey, "yes");
		}
	}
	/// <summary>
	/// Recomputes the whole menu from PlayerPrefs each frame rather than reacting to events. A
	/// purchase, equip or stat reset made by any callback therefore shows on the next frame with no
	/// extra wiring.
	/// </summary>
	void Update () {

		bankText.text = "Bank: " + PlayerPrefs.GetInt("Bank");
		// The prompt is rebuilt each frame from the pending purchase fields, so it always names
		// the item most recently chosen by an equip method.
		confirmationText.text = "Purchase [" + productName + "] for [" + productPrice +"] Coins?";

		mMTotalScoreText.text = Mathf.Round(PlayerPrefs.GetFloat("totalScore")).ToString();
		mMTotalCoinsText.text = PlayerPrefs.GetInt("totalCoins").ToString();
		// Splits a float count of seconds into hh:mm:ss. For example, 3725 gives 3725 % 60 = 5
		// seconds, 3725 / 60 = 62.08 then % 60 = 2.08 minutes, and 3725 / 3600 = 1.03 hours; each
		// is floored and zero-padded to "01:02:05". Hours are not wrapped, so 100 hours or more
		// prints three digits.
		float totalTimeSeconds = PlayerPrefs.GetFloat("totalTime") % 60;
		float totalTimeMinutes = PlayerPrefs.GetFloat("totalTime")/60 % 60;
		float totalTimeHours = PlayerPrefs.GetFloat("totalTime")/60/60;
		mMTotalTimeText.text = Mathf.Floor(totalTimeHours).ToString("00") + ":" + Mathf.Floor(totalTimeMinutes).ToString("00") + ":" + Mathf.Floor(totalTimeSeconds).ToString("00");
		mMTotalDistText.text = Mathf.Round(PlayerPrefs.GetFloat("totalDist")) + "m";

		mMHiScoreText.text = Mathf.Round(PlayerPrefs.GetFloat("hiScore")).ToString();
		mMMostCoinsText.text = PlayerPrefs.GetInt("mostCoinsCollected").ToString();
		// The same split as for the lifetime total, applied to the single-run best time.
		float longestTimeSeconds = PlayerPrefs.GetFloat("longestTime") % 60;
		float longestTimeMinutes = PlayerPrefs.GetFloat("longestTime")/60 % 60;
		float longestTimeHours = PlayerPrefs.GetFloat("longestTime")/60/60;
		mMLongestTimeText.text = Mathf.Floor(longestTimeHours).ToString("00") + ":" + Mathf.Floor(longestTimeMinutes).ToString("00") + ":" + Mathf.Floor(longestTimeSeconds).ToString("00");
		mMlongestDistText.text = Mathf.Round(PlayerPrefs.GetFloat("longestDistTraveled")) + "m";

		// Dividing by 100 maps a slider value of 100 to the full AudioSource volume of 1; a value
		// of 40 gives 0.4. The raw slider value, not the divided one, is shown and saved.
		musicManager.volume = musicSlider.value/100;
		musicText.text = "Music Volume: " + musicSlider.value;
		PlayerPrefs.SetFloat("musicVolume",musicSlider.value);

		sfxManager.volume = sfxSlider.value/100;
		sfxText.text = "SFX Volume: " + sfxSlider.value;
		PlayerPrefs.SetFloat("sfxVolume",sfxSlider.value);

		// Each shop entry has three states read from its lock key: locked and affordable (green),
		// locked and unaffordable (red), or owned, where the label becomes the item name in black.
		// A key holding any other string leaves the label unchanged. These are the same tests the
		// matching equip method uses to pick its branch.
		if (PlayerPrefs.GetString("blueLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= colorPrice){
			blueTopText.color = shopGreen;
		} else if (PlayerPrefs.GetString("blueLocked") == "yes" && PlayerPrefs.GetInt("Bank") < colorPrice) {
			blueTopText.color = shopRed;
		} else if (PlayerPrefs.GetString("blueLocked") == "no") {
			blueTopText.text = "Blue Cube";
			blueTopText.color = Color.black;
		}
		if (PlayerPrefs.GetString("greenLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= colorPrice){
			greenTopText.color = shopGreen;
		} else if (PlayerPrefs.GetString("greenLocked") == "yes" && PlayerPrefs.GetInt("Bank") < colorPrice) {
			greenTopText.color = shopRed;
		} else if (PlayerPrefs.GetString("greenLocked") == "no") {
			greenTopText.text = "Green Cube";
			greenTopText.color = Color.black;
		}
		if (PlayerPrefs.GetString("yellowLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= colorPrice){
			yellowTopText.color = shopGreen;
		} else if (PlayerPrefs.GetString("yellowLocked") == "yes" && PlayerPrefs.GetInt("Bank") < colorPrice) {
			yellowTopText.color = shopRed;
		} else if (PlayerPrefs.GetString("yellowLocked") == "no") {
			yellowTopText.text = "Yellow Cube";
			yellowTopText.color = Color.black;
		}
		if (PlayerPrefs.GetString("orangeLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= colorPrice){
			orangeTopText.color = shopGreen;
		} else if (PlayerPrefs.GetString("orangeLocked") == "yes" && PlayerPrefs.GetInt("Bank") < colorPrice) {
			orangeTopText.color = shopRed;
		} else if (PlayerPrefs.GetString("orangeLocked") == "no") {
			orangeTopText.text = "Orange Cube";
			orangeTopText.color = Color.black;
		}
		if (PlayerPrefs.GetString("purpleLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= colorPrice){
			purpleTopText.color = shopGreen;
		} else if (PlayerPrefs.GetString("purpleLocked") == "yes" && PlayerPrefs.GetInt("Bank") < colorPrice) {
			purpleTopText.color = shopRed;
		} else if (PlayerPrefs.GetString("purpleLocked") == "no") {
			purpleTopText.text = "Purple Cube";
			purpleTopText.color = Color.black;
		}
		if (PlayerPrefs.GetString("pinkLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= colorPrice){
			pinkTopText.color = shopGreen;
		} else if (PlayerPrefs.GetString("pinkLocked") == "yes" && PlayerPrefs.GetInt("Bank") < colorPrice) {
			pinkTopText.color = shopRed;
		} else if (PlayerPrefs.GetString("pinkLocked") == "no") {
			pinkTopText.text = "Pink Cube";
			pinkTopText.color = Color.black;
		}
		if (PlayerPrefs.GetString("cyanLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= colorPrice){
			cyanTopText.color = shopGreen;
		} else if (PlayerPrefs.GetString("cyanLocked") == "yes" && PlayerPrefs.GetInt("Bank") < colorPrice) {
			cyanTopText.color = shopRed;
		} else if (PlayerPrefs.GetString("cyanLocked") == "no") {
			cyanTopText.text = "Cyan Cube";
			cyanTopText.color = Color.black;
		}	

		// Rain uses rainPrice, not colorPrice.
		if (PlayerPrefs.GetString("rainLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= rainPrice){
			rainTopText.color = shopGreen;
		} else if (PlayerPrefs.GetString("rainLocked") == "yes" && PlayerPrefs.GetInt("Bank") < rainPrice) {
			rainTopText.color = shopRed;
		} else if (PlayerPrefs.GetString("rainLocked") == "no") {
			rainTopText.text = "Rain";
			rainTopText.color = Color.black;
		}

		// While an effect is still locked, its "On" key is forced to 0 every frame. The effect
		// block further down then always clears its static flag and shows it unequipped until it
		// is bought.
		if (PlayerPrefs.GetString("colorblindLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= effectPrice){
			colorblindTopText.color = shopGreen;
			PlayerPrefs.SetInt("colorblindOn", 0);
		} else if (PlayerPrefs.GetString("colorblindLocked") == "yes" && PlayerPrefs.GetInt("Bank") < effectPrice) {
			colorblindTopText.color = shopRed;
			PlayerPrefs.SetInt("colorblindOn", 0);
		} else if (PlayerPrefs.GetString("colorblindLocked") == "no") {
			colorblindTopText.text = "Colorblind";
			colorblindTopText.color = Color.black;
		}
		if (PlayerPrefs.GetString("edgeDetectionLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= effectPrice){
			edgeDetectionTopText.color = shopGreen;
			PlayerPrefs.SetInt("edgeDetectionOn", 0);
		} else if (PlayerPrefs.GetString("edgeDetectionLocked") == "yes" && PlayerPrefs.GetInt("Bank") < effectPrice) {
			edgeDetectionTopText.color = shopRed;
			PlayerPrefs.SetInt("edgeDetectionOn", 0);
		} else if (PlayerPrefs.GetString("edgeDetectionLocked") == "no") {
			edgeDetectionTopText.text = "Edge Outline";
			edgeDetectionTopText.color = Color.black;
		}
		if (PlayerPrefs.GetString("inebriatedLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= effectPrice){
			inebriatedTopText.color = shopGreen;
			PlayerPrefs.SetInt("inebriatedOn", 0);
		} else if (PlayerPrefs.GetString("inebriatedLocked") == "yes" && PlayerPrefs.GetInt("Bank") < effectPrice) {
			inebriatedTopText.color = shopRed;
			PlayerPrefs.SetInt("inebriatedOn", 0);
		} else if (PlayerPrefs.GetString("inebriatedLocked") == "no") {
			inebriatedTopText.text = "Inebriated";
			inebriatedTopText.color = Color.black;
		}
		if (PlayerPrefs.GetString("nearSightedLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= effectPrice){
			nearSightedTopText.color = shopGreen;
			PlayerPrefs.SetInt("nearSightedOn", 0);
		} else if (PlayerPrefs.GetString("nearSightedLocked") == "yes" && PlayerPrefs.GetInt("Bank") < effectPrice) {
			nearSightedTopText.color = shopRed;
			PlayerPrefs.SetInt("nearSightedOn", 0);
		} else if (PlayerPrefs.GetString("nearSightedLocked") == "no") {
			nearSightedTopText.text = "Near Sighted";
			nearSightedTopText.color = Color.black;
		}



		// Eight separate checks run against "playerColor". The matching one sets its flag and
		// gives its button the equipped tint and label; every other one clears its label and
		// resets its tint to white. For a value outside 0–7, no flag changes and all eight buttons
		// show unequipped. ColorBlock is a struct, so it must be copied out, edited and assigned
		// back before the button changes.
		if (PlayerPrefs.GetInt("playerColor") == 0){
			redCube = true;
			blueCube = false;
			greenCube = false;
			yellowCube = false;
			orangeCube = false;
			purpleCube = false;
			pinkCube = false;
			cyanCube = false;
			redBottomText.text = "[Equipped]";
			ColorBlock colors = redCubeButton.colors;
			colors.normalColor = equippedColor;
			redCubeButton.colors = colors;
		} else {
			redBottomText.text = string.Empty;
			ColorBlock colors = redCubeButton.colors;
			colors.normalColor = Color.white;
			redCubeButton.colors = colors;
		}
		if (PlayerPrefs.GetInt("playerColor") == 1){
			redCube = false;
			blueCube = true;
			greenCube = false;
			yellowCube = false;
			orangeCube = false;
			purpleCube = false;
			pinkCube = false;
			cyanCube = false;
			blueBottomText.text = "[Equipped]";
			ColorBlock colors = blueCubeButton.colors;
			colors.normalColor = equippedColor;
			blueCubeButton.colors = colors;
		} else {
			blueBottomText.text = string.Empty;
			ColorBlock colors = blueCubeButton.colors;
			colors.normalColor = Color.white;
			blueCubeButton.colors = colors;
		}
		if (PlayerPrefs.GetInt("playerColor") == 2){
			redCube = false;
			blueCube = false;
			greenCube = true;
			yellowCube = false;
			orangeCube = false;
			purpleCube = false;
			pinkCube = false;
			cyanCube = false;
			greenBottomText.text = "[Equipped]";
			ColorBlock colors = greenCubeButton.colors;
			colors.normalColor = equippedColor;
			greenCubeButton.colors = colors;
		} else {
			greenBottomText.text = string.Empty;
			ColorBlock colors = greenCubeButton.colors;
			colors.normalColor = Color.white;
			greenCubeButton.colors = colors;
		}
		if (PlayerPrefs.GetInt("playerColor") == 3){
			redCube = false;
			blueCube = false;
			greenCube = false;
			yellowCube = true;
			orangeCube = false;
			purpleCube = false;
			pinkCube = false;
			cyanCube = false;
			yellowBottomText.text = "[Equipped]";
			ColorBlock colors = yellowCubeButton.colors;
			colors.normalColor = equippedColor;
			yellowCubeButton.colors = colors;
		} else {
			yellowBottomText.text = string.Empty;
			ColorBlock colors = yellowCubeButton.colors;
			colors.normalColor = Color.white;
			yellowCubeButton.colors = colors;
		}
		if (PlayerPrefs.GetInt("playerColor") == 4){
			redCube = false;
			blueCube = false;
			greenCube = false;
			yellowCube = false;
			orangeCube = true;
			purpleCube = false;
			pinkCube = false;
			cyanCube = false;
			orangeBottomText.text = "[Equipped]";
			ColorBlock colors = orangeCubeButton.colors;
			colors.normalColor = equippedColor;
			orangeCubeButton.colors = colors;
		} else {
			orangeBottomText.text = string.Empty;
			ColorBlock colors = orangeCubeButton.colors;
			colors.normalColor = Color.white;
			orangeCubeButton.colors = colors;
		}
		if (PlayerPrefs.GetInt("playerColor") == 5){
			redCube = false;
			blueCube = false;
			greenCube = false;
			yellowCube = false;
			orangeCube = false;
			purpleCube = true;
			pinkCube = false;
			cyanCube = false;
			purpleBottomText.text = "[Equipped]";
			ColorBlock colors = purpleCubeButton.colors;
			colors.normalColor = equippedColor;
			purpleCubeButton.colors = colors;
		} else {
			purpleBottomText.text = string.Empty;
			ColorBlock colors = purpleCubeButton.colors;
			colors.normalColor = Color.white;
			purpleCubeButton.colors = colors;
		}
		if (PlayerPrefs.GetInt("playerColor") == 6){
			redCube = false;
			blueCube = false;
			greenCube = false;
			yellowCube = false;
			orangeCube = false;
			purpleCube = false;
			pinkCube = true;
			cyanCube = false;
			pinkBottomText.text = "[Equipped]";
			ColorBlock colors = pinkCubeButton.colors;
			colors.normalColor = equippedColor;
			pinkCubeButton.colors = colors;
		} else {
			pinkBottomText.text = string.Empty;
			ColorBlock colors = pinkCubeButton.colors;
			colors.normalColor = Color.white;
			pinkCubeButton.colors = colors;
		}
		if (PlayerPrefs.GetInt("playerColor") == 7){
			redCube = false;
			blueCube = false;
			greenCube = false;
			yellowCube = false;
			orangeCube = false;
			purpleCube = false;
			pinkCube = false;
			cyanCube = true;
			cyanBottomText.text = "[Equipped]";
			ColorBlock colors = cyanCubeButton.colors;
			colors.normalColor = equippedColor;
			cyanCubeButton.colors = colors;
		} else {
			cyanBottomText.text = string.Empty;
			ColorBlock colors = cyanCubeButton.colors;
			colors.normalColor = Color.white;
			cyanCubeButton.colors = colors;
		}
		// Weather uses the same pattern on the "weather" key, which has two values.
		if (PlayerPrefs.GetInt("weather") == 0){
			clearSkies = true;
			rain = false;
			clearSkiesBottomText.text = "[Equipped]";
			ColorBlock colors = clearSkiesButton.colors;
			colors.normalColor = equippedColor;
			clearSkiesButton.colors = colors;
		} else {
			clearSkiesBottomText.text = string.Empty;
			ColorBlock colors = clearSkiesButton.colors;
			colors.normalColor = Color.white;
			clearSkiesButton.colors = colors;
		}
		if (PlayerPrefs.GetInt("weather") == 1){
			clearSkies = false;
			rain = true;
			rainBottomText.text = "[Equipped]";
			ColorBlock colors = rainButton.colors;
			colors.normalColor = equippedColor;
			rainButton.colors = colors;
		} else {
			rainBottomText.text = string.Empty;
			ColorBlock colors = rainButton.colors;
			colors.normalColor = Color.white;
			rainButton.colors = colors;
		}

		// Effect flags are set both ways here, true on 1 and false otherwise. They therefore track
		// their keys every frame, including the reset to 0 made above for locked effects.
		if (PlayerPrefs.GetInt("colorblindOn") == 1){
			colorblind = true;
			colorblindBottomText.text = "[Equipped]";
			ColorBlock colors = colorblindButton.colors;
			colors.normalColor = equippedColor;
			colorblindButton.colors = colors;
		} else {
			colorblind = false;
			colorblindBottomText.text = string.Empty;
			ColorBlock colors = colorblindButton.colors;
			colors.normalColor = Color.white;
			colorblindButton.colors = colors;
		}

		if (PlayerPrefs.GetInt("edgeDetectionOn") == 1){
			edgeDetection = true;
			edgeDetectionBottomText.text = "[Equipped]";
			ColorBlock colors = edgeDetectionButton.colors;
			colors.normalColor = equippedColor;
			edgeDetectionButton.colors = colors;
		} else {
			edgeDetection = false;
			edgeDetectionBottomText.text = string.Empty;
			ColorBlock colors = edgeDetectionButton.colors;
			colors.normalColor = Color.white;
			edgeDetectionButton.colors = colors;
		}

		if (PlayerPrefs.GetInt("inebriatedOn") == 1){
			inebriated = true;
			inebriatedBottomText.text = "[Equipped]";
			ColorBlock colors = inebriatedButton.colors;
			colors.normalColor = equippedColor;
			inebriatedButton.colors = colors;
		} else {
			inebriated = false;
			inebriatedBottomText.text = string.Empty;
			ColorBlock colors = inebriatedButton.colors;
			colors.normalColor = Color.white;
			inebriatedButton.colors = colors;
		}

		if (PlayerPrefs.GetInt("nearSightedOn") == 1){
			nearSighted = true;
			nearSightedBottomText.text = "[Equipped]";
			ColorBlock colors = nearSightedButton.colors;
			colors.normalColor = equippedColor;
			nearSightedButton.colors = colors;
		} else {
			nearSighted = false;
			nearSightedBottomText.text = string.Empty;
			ColorBlock colors = nearSightedButton.colors;
			colors.normalColor = Color.white;
			nearSightedButton.colors = colors;
		}
	}

	/// <summary>
	/// Closes the confirmation panel without touching the bank or the pending purchase fields.
	/// </summary>
	public void cancelConfirmation(){
		confirmationAnim.SetBool("open",false);
		sfxManager.PlayOneShot(cancelSound);
	}
	/// <summary>
	/// Reads the bank again at confirm time; if it no longer covers the price, the panel simply
	/// closes. A purchase unlocks the item by writing "no" to the stored lock key but does not
	/// equip it, so the player presses the item again to equip. For example, a bank of 1200 buying
	/// a cube leaves 700.
	/// </summary>
	public void confirmationAction(){
		if (PlayerPrefs.GetInt("Bank") >= productPrice){
			PlayerPrefs.SetString(itemLocked,"no");
			PlayerPrefs.SetInt("Bank",PlayerPrefs.GetInt("Bank") - productPrice);
			sfxManager.PlayOneShot(moneySound);
		}
		confirmationAnim.SetBool("open",false);
	}

	/// <summary>
	/// Red needs no purchase, so this always equips it and stores index 0.
	/// </summary>
	public void equipRedCube(){
		redCube = true;
		blueCube = false;
		greenCube = false;
		yellowCube = false;
		orangeCube = false;
		purpleCube = false;
		pinkCube = false;
		cyanCube = false;
		PlayerPrefs.SetInt("playerColor", 0);
		sfxManager.PlayOneShot(clickSound);
	}
	/// <summary>
	/// The lock key and bank give three outcomes. Locked and affordable stores this item as the
	/// pending purchase and opens the confirmation panel. Locked and too expensive only plays
	/// bumbumSound. Owned sets blueCube alone true and stores index 1. Nothing happens if the key
	/// holds any other string.
	/// </summary>
	public void equipBlueCube(){
		if (PlayerPrefs.GetString("blueLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= colorPrice){
			productName = "Blue Cube";
			productPrice = colorPrice;
			itemLocked = "blueLocked";
			confirmationAnim.SetBool("open",true);
			sfxManager.PlayOneShot(clickSound);
			sfxManager.PlayOneShot(whooshSound);
		} else if (PlayerPrefs.GetString("blueLocked") == "yes" && PlayerPrefs.GetInt("Bank") < colorPrice) {
			sfxManager.PlayOneShot(bumbumSound);
		} else if (PlayerPrefs.GetString("blueLocked") == "no") {
			redCube = false;
			blueCube = true;
			greenCube = false;
			yellowCube = false;
			orangeCube = false;
			purpleCube = false;
			pinkCube = false;
			cyanCube = false;
			PlayerPrefs.SetInt("playerColor", 1);
			sfxManager.PlayOneShot(clickSound);
		}
	}
	/// <summary>
	/// Same flow as equipBlueCube, with the key "greenLocked" and index 2.
	/// </summary>
	public void equipGreenCube(){
		if (PlayerPrefs.GetString("greenLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= colorPrice){
			productName = "Green Cube";
			productPrice = colorPrice;
			itemLocked = "greenLocked";
			confirmationAnim.SetBool("open",true);
			sfxManager.PlayOneShot(clickSound);
			sfxManager.PlayOneShot(whooshSound);
		} else if (PlayerPrefs.GetString("greenLocked") == "yes" && PlayerPrefs.GetInt("Bank") < colorPrice) {
			sfxManager.PlayOneShot(bumbumSound);
		} else if (PlayerPrefs.GetString("greenLocked") == "no") {
			redCube = false;
			blueCube = false;
			greenCube = true;
			yellowCube = false;
			orangeCube = false;
			purpleCube = false;
			pinkCube = false;
			cyanCube = false;
			PlayerPrefs.SetInt("playerColor", 2);
			sfxManager.PlayOneShot(clickSound);
		}
	}
	/// <summary>
	/// Same flow as equipBlueCube, with the key "yellowLocked" and index 3.
	/// </summary>
	public void equipYellowCube(){
		if (PlayerPrefs.GetString("yellowLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= colorPrice){
			productName = "Yellow Cube";
			productPrice = colorPrice;
			itemLocked = "yellowLocked";
			confirmationAnim.SetBool("open",true);
			sfxManager.PlayOneShot(clickSound);
			sfxManager.PlayOneShot(whooshSound);
		} else if (PlayerPrefs.GetString("yellowLocked") == "yes" && PlayerPrefs.GetInt("Bank") < colorPrice) {
			sfxManager.PlayOneShot(bumbumSound);
		} else if (PlayerPrefs.GetString("yellowLocked") == "no") {
			redCube = false;
			blueCube = false;
			greenCube = false;
			yellowCube = true;
			orangeCube = false;
			purpleCube = false;
			pinkCube = false;
			cyanCube = false;
			PlayerPrefs.SetInt("playerColor", 3);
			sfxManager.PlayOneShot(clickSound);
		}
	}
	/// <summary>
	/// Same flow as equipBlueCube, with the key "orangeLocked" and index 4.
	/// </summary>
	public void equipOrangeCube(){
		if (PlayerPrefs.GetString("orangeLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= colorPrice){
			productName = "Orange Cube";
			productPrice = colorPrice;
			itemLocked = "orangeLocked";
			confirmationAnim.SetBool("open",true);
			sfxManager.PlayOneShot(clickSound);
			sfxManager.PlayOneShot(whooshSound);
		} else if (PlayerPrefs.GetString("orangeLocked") == "yes" && PlayerPrefs.GetInt("Bank") < colorPrice) {
			sfxManager.PlayOneShot(bumbumSound);
		} else if (PlayerPrefs.GetString("orangeLocked") == "no") {
			redCube = false;
			blueCube = false;
			greenCube = false;
			yellowCube = false;
			orangeCube = true;
			purpleCube = false;
			pinkCube = false;
			cyanCube = false;
			PlayerPrefs.SetInt("playerColor", 4);
			sfxManager.PlayOneShot(clickSound);
		}
	}
	/// <summary>
	/// Same flow as equipBlueCube, with the key "purpleLocked" and index 5.
	/// </summary>
	public void equipPurpleCube(){
		if (PlayerPrefs.GetString("purpleLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= colorPrice){
			productName = "Purple Cube";
			productPrice = colorPrice;
			itemLocked = "purpleLocked";
			confirmationAnim.SetBool("open",true);
			sfxManager.PlayOneShot(clickSound);
			sfxManager.PlayOneShot(whooshSound);
		} else if (PlayerPrefs.GetString("purpleLocked") == "yes" && PlayerPrefs.GetInt("Bank") < colorPrice) {
			sfxManager.PlayOneShot(bumbumSound);
		} else if (PlayerPrefs.GetString("purpleLocked") == "no") {
			redCube = false;
			blueCube = false;
			greenCube = false;
			yellowCube = false;
			orangeCube = false;
			purpleCube = true;
			pinkCube = false;
			cyanCube = false;
			PlayerPrefs.SetInt("playerColor", 5);
			sfxManager.PlayOneShot(clickSound);
		}
	}
	/// <summary>
	/// Same flow as equipBlueCube, with the key "pinkLocked" and index 6.
	/// </summary>
	public void equipPinkCube(){
		if (PlayerPrefs.GetString("pinkLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= colorPrice){
			productName = "Pink Cube";
			productPrice = colorPrice;
			itemLocked = "pinkLocked";
			confirmationAnim.SetBool("open",true);
			sfxManager.PlayOneShot(clickSound);
			sfxManager.PlayOneShot(whooshSound);
		} else if (PlayerPrefs.GetString("pinkLocked") == "yes" && PlayerPrefs.GetInt("Bank") < colorPrice) {
			sfxManager.PlayOneShot(bumbumSound);
		} else if (PlayerPrefs.GetString("pinkLocked") == "no") {
			redCube = false;
			blueCube = false;
			greenCube = false;
			yellowCube = false;
			orangeCube = false;
			purpleCube = false;
			pinkCube = true;
			cyanCube = false;
			PlayerPrefs.SetInt("playerColor", 6);
			sfxManager.PlayOneShot(clickSound);
		}
	}
	/// <summary>
	/// Same flow as equipBlueCube, with the key "cyanLocked" and index 7, the last cube index
	/// Update checks.
	/// </summary>
	public void equipCyanCube(){
		if (PlayerPrefs.GetString("cyanLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= colorPrice){
			productName = "Cyan Cube";
			productPrice = colorPrice;
			itemLocked = "cyanLocked";
			confirmationAnim.SetBool("open",true);
			sfxManager.PlayOneShot(clickSound);
			sfxManager.PlayOneShot(whooshSound);
		} else if (PlayerPrefs.GetString("cyanLocked") == "yes" && PlayerPrefs.GetInt("Bank") < colorPrice) {
			sfxManager.PlayOneShot(bumbumSound);
		} else if (PlayerPrefs.GetString("cyanLocked") == "no") {
			redCube = false;
			blueCube = false;
			greenCube = false;
			yellowCube = false;
			orangeCube = false;
			purpleCube = false;
			pinkCube = false;
			cyanCube = true;
			PlayerPrefs.SetInt("playerColor", 7);
			sfxManager.PlayOneShot(clickSound);
		}
	}

	/// <summary>
	/// Clear skies is free, so it is equipped directly with "weather" set to 0.
	/// </summary>
	public void equipClearSkies(){
		clearSkies = true;
		rain = false;
		PlayerPrefs.SetInt("weather",0);
		sfxManager.PlayOneShot(clickSound);
	}
	/// <summary>
	/// Same purchase flow as the cubes, priced at rainPrice. Once owned, it sets "weather" to 1,
	/// and Update then reflects that in clearSkies and rain.
	/// </summary>
	public void equipRain(){
		if (PlayerPrefs.GetString("rainLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= rainPrice){
			productName = "Rain";
			productPrice = rainPrice;
			itemLocked = "rainLocked";
			confirmationAnim.SetBool("open",true);
			sfxManager.PlayOneShot(clickSound);
			sfxManager.PlayOneShot(whooshSound);
		} else if (PlayerPrefs.GetString("rainLocked") == "yes" && PlayerPrefs.GetInt("Bank") < rainPrice) {
			sfxManager.PlayOneShot(bumbumSound);
		} else if (PlayerPrefs.GetString("rainLocked") == "no") {
			clearSkies = false;
			rain = true;
			PlayerPrefs.SetInt("weather",1);
			sfxManager.PlayOneShot(clickSound);
		}
	}

	/// <summary>
	/// Adds a fourth branch to the cube pattern: once the effect is owned, each press flips
	/// "colorblindOn" between 1 and 0. The on-test is != 1 rather than == 0, so a missing key (read
	/// as 0) or any other stored value turns the effect on.
	/// </summary>
	public void equipColorblind(){
		if (PlayerPrefs.GetString("colorblindLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= effectPrice){
			productName = "Colorblind";
			productPrice = effectPrice;
			itemLocked = "colorblindLocked";
			confirmationAnim.SetBool("open",true);
			sfxManager.PlayOneShot(clickSound);
			sfxManager.PlayOneShot(whooshSound);
		} else if (PlayerPrefs.GetString("colorblindLocked") == "yes" && PlayerPrefs.GetInt("Bank") < effectPrice) {
			sfxManager.PlayOneShot(bumbumSound);
		} else if (PlayerPrefs.GetString("colorblindLocked") == "no" && PlayerPrefs.GetInt("colorblindOn") != 1) {
			colorblind = true;
			PlayerPrefs.SetInt("colorblindOn", 1);
			sfxManager.PlayOneShot(clickSound);
		} else if (PlayerPrefs.GetString("colorblindLocked") == "no" && PlayerPrefs.GetInt("colorblindOn") == 1) {
			colorblind = false;
			PlayerPrefs.SetInt("colorblindOn", 0);
			sfxManager.PlayOneShot(clickSound);
		}
	}
	/// <summary>
	/// Same toggle flow, using the keys "edgeDetectionLocked" and "edgeDetectionOn". The player
	/// sees this item as "Edge Outline".
	/// </summary>
	public void equipEdgeOutline(){
		if (PlayerPrefs.GetString("edgeDetectionLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= effectPrice){
			productName = "Edge Outline";
			productPrice = effectPrice;
			itemLocked = "edgeDetectionLocked";
			confirmationAnim.SetBool("open",true);
			sfxManager.PlayOneShot(clickSound);
			sfxManager.PlayOneShot(whooshSound);
		} else if (PlayerPrefs.GetString("edgeDetectionLocked") == "yes" && PlayerPrefs.GetInt("Bank") < effectPrice) {
			sfxManager.PlayOneShot(bumbumSound);
		} else if (PlayerPrefs.GetString("edgeDetectionLocked") == "no" && PlayerPrefs.GetInt("edgeDetectionOn") != 1) {
			edgeDetection = true;
			PlayerPrefs.SetInt("edgeDetectionOn", 1);
			sfxManager.PlayOneShot(clickSound);
		} else if (PlayerPrefs.GetString("edgeDetectionLocked") == "no" && PlayerPrefs.GetInt("edgeDetectionOn") == 1) {
			edgeDetection = false;
			PlayerPrefs.SetInt("edgeDetectionOn", 0);
			sfxManager.PlayOneShot(clickSound);
		}
	}
	/// <summary>
	/// Same toggle flow, using the keys "inebriatedLocked" and "inebriatedOn".
	/// </summary>
	public void equipInebriated(){
		if (PlayerPrefs.GetString("inebriatedLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= effectPrice){
			productName = "Inebriated";
			productPrice = effectPrice;
			itemLocked = "inebriatedLocked";
			confirmationAnim.SetBool("open",true);
			sfxManager.PlayOneShot(clickSound);
			sfxManager.PlayOneShot(whooshSound);
		} else if (PlayerPrefs.GetString("inebriatedLocked") == "yes" && PlayerPrefs.GetInt("Bank") < effectPrice) {
			sfxManager.PlayOneShot(bumbumSound);
		} else if (PlayerPrefs.GetString("inebriatedLocked") == "no" && PlayerPrefs.GetInt("inebriatedOn") != 1) {
			inebriated = true;
			PlayerPrefs.SetInt("inebriatedOn", 1);
			sfxManager.PlayOneShot(clickSound);
		} else if (PlayerPrefs.GetString("inebriatedLocked") == "no" && PlayerPrefs.GetInt("inebriatedOn") == 1) {
			inebriated = false;
			PlayerPrefs.SetInt("inebriatedOn", 0);
			sfxManager.PlayOneShot(clickSound);
		}
	}
	/// <summary>
	/// Same toggle flow, using the keys "nearSightedLocked" and "nearSightedOn".
	/// </summary>
	public void equipNearSighted(){
		if (PlayerPrefs.GetString("nearSightedLocked") == "yes" && PlayerPrefs.GetInt("Bank") >= effectPrice){
			productName = "Near Sighted";
			productPrice = effectPrice;
			itemLocked = "nearSightedLocked";
			confirmationAnim.SetBool("open",true);
			sfxManager.PlayOneShot(clickSound);
			sfxManager.PlayOneShot(whooshSound);
		} else if (PlayerPrefs.GetString("nearSightedLocked") == "yes" && PlayerPrefs.GetInt("Bank") < effectPrice) {
			sfxManager.PlayOneShot(bumbumSound);
		} else if (PlayerPrefs.GetString("nearSightedLocked") == "no" && PlayerPrefs.GetInt("nearSightedOn") != 1) {
			nearSighted = true;
			PlayerPrefs.SetInt("nearSightedOn", 1);
			sfxManager.PlayOneShot(clickSound);
		} else if (PlayerPrefs.GetString("nearSightedLocked") == "no" && PlayerPrefs.GetInt("nearSightedOn") == 1) {
			nearSighted = false;
			PlayerPrefs.SetInt("nearSightedOn", 0);
			sfxManager.PlayOneShot(clickSound);
		}
	}

	/// <summary>
	/// Closes the records and options panels and then toggles the shop. After any of the three
	/// panel methods runs, the other two panels are closed, so at most one panel is open.
	/// </summary>
	public void shopAnimFunc(){
		if (recordsAnim.GetBool("open")){
			recordsAnim.SetBool("open",false);
		}
		if (optionsAnim.GetBool("open")){
			optionsAnim.SetBool("open",false);
		}	
		if (!shopAnim.GetBool("open")) {
			shopAnim.SetBool("open", true);
		} else if (shopAnim.GetBool("open")) {
			shopAnim.SetBool("open", false);
		}
	}
	/// <summary>
	/// Same close-others-then-toggle step, with records as the panel toggled.
	/// </summary>
	public void recordsAnimFunc(){
		if (shopAnim.GetBool("open")){
			shopAnim.SetBool("open",false);
		}
		if (optionsAnim.GetBool("open")){
			optionsAnim.SetBool("open",false);
		}
		if (!recordsAnim.GetBool("open")){
			recordsAnim.SetBool("open" , true);
		} else if (recordsAnim.GetBool("open")){
			recordsAnim.SetBool("open", false);
		}
	}
	/// <summary>
	/// Same close-others-then-toggle step, with options as the panel toggled.
	/// </summary>
	public void optionsMenuFunc(){
		if (shopAnim.GetBool("open")){
			shopAnim.SetBool("open",false);
		}
		if (recordsAnim.GetBool("open")){
			recordsAnim.SetBool("open",false);
		}
		if (!optionsAnim.GetBool("open")) {
			optionsAnim.SetBool("open", true);
		} else if (optionsAnim.GetBool("open")) {
			optionsAnim.SetBool("open", false);
		}
	}
	/// <summary>
	/// Removes the single-run best keys and "distTraveled", leaving lifetime totals, the bank and
	/// unlocks intact. Update reads the missing keys as 0, so the records show 0, 0m and 00:00:00
	/// on the next frame.
	/// </summary>
	public void deleteHiScoreStats(){
		PlayerPrefs.DeleteKey("hiScore");
		PlayerPrefs.DeleteKey("mostCoinsCollected");
		PlayerPrefs.DeleteKey("longestTime");
		PlayerPrefs.DeleteKey("longestDistTraveled");
		PlayerPrefs.DeleteKey("distTraveled");
		sfxManager.PlayOneShot(clickSound);
		sfxManager.PlayOneShot(whooshSound);
	}
	/// <summary>
	/// Sound-only callbacks: each plays one clip through sfxManager and changes no state.
	/// </summary>
	public void buttonHover(){
		sfxManager.PlayOneShot(hoverSound);
	}
	public void buttonClick(){
		sfxManager.PlayOneShot(clickSound);
	}
	public void animationWhoosh(){
		sfxManager.PlayOneShot(whooshSound);
	}
	/// <summary>
	/// Fires the "proceed" trigger on the main menu animator; nothing in this class loads a scene.
	/// </summary>
	public void playStartAnim(){
		mainMenuAnim.SetTrigger("proceed");
	}
	/// <summary>
	/// Application.Quit has no effect in the Unity editor, only in a built player.
	/// </summary>
	public void exitGame(){
		Application.Quit();
	}
}
