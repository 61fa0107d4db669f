/*
 * Drives the main menu as a player would, with the command lines Program.run reads, and checks
 * what the menu leaves in PlayerPrefs, in its texts and animators, and in the run scene it opens.
 * Where a test needs a bank, purchases or records, it seeds PlayerPrefs before loading the menu,
 * so the values the menu reads at its start are already in place.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MenuTests : SceneTest {

	/// <summary>
	/// Reads the open flags of the shop, records and options panels in that order, so an expected {
	/// true, false, false } means that only the shop is open.
	/// </summary>
	static bool[] panels() {
		return new[] { "shopAnim", "recordsAnim", "optionsAnim" }.Select(name => find<Animator>(name).GetBool("open")).ToArray();
	}

	[Fact]
	public void splashScreenOpensTheMenu() {
		load("splashScreen");
		play("loadMainMenu");
		Assert.NotNull(find<mainMenuScript>("mainMenu"));
	}

	[Fact]
	public void recordsShowTotalsAndBests() {
		PlayerPrefs.SetFloat("totalScore", 1234.4f);
		PlayerPrefs.SetInt("totalCoins", 56);
		PlayerPrefs.SetFloat("totalTime", 3725);
		PlayerPrefs.SetFloat("totalDist", 987.6f);
		PlayerPrefs.SetFloat("hiScore", 321.2f);
		PlayerPrefs.SetInt("mostCoinsCollected", 12);
		PlayerPrefs.SetFloat("longestTime", 59.9f);
		PlayerPrefs.SetFloat("longestDistTraveled", 45.2f);
		load("mainMenu");
		string[] records = { "mMTotalScoreText", "mMTotalCoinsText", "mMTotalTimeText", "mMTotalDistText", "mMHiScoreText", "mMMostCoinsText", "mMLongestTimeText", "mMlongestDistText" };
		// The expected texts show how each kind is formatted: scores and distances are rounded
		// (1234.4 to 1234, 987.6 to 988m), 3725 seconds is 1 h 2 min 5 s, and 59.9 seconds shows
		// as 00:00:59, so times drop the fraction.
		Assert.Equal(new[] { "1234", "56", "01:02:05", "988m", "321", "12", "00:00:59", "45m" }, records.Select(text));
	}

	[Fact]
	public void volumeSlidersAreSavedAndSetTheVolumes() {
		load("mainMenu");
		play("slide musicSlider 75", "slide sfxSlider 40");
		Assert.Equal(75f, PlayerPrefs.GetFloat("musicVolume"));
		// The slider's 0 to 100 value is stored as it is in PlayerPrefs but divided by 100 for the
		// audio volume, so 75 gives 0.75.
		Assert.Equal(0.75f, find<AudioSource>("musicManager").volume);
		Assert.Equal(0.4f, find<AudioSource>("sfxManager").volume);
		Assert.Equal("Music Volume: 75", text("musicText"));
		// Reloading checks that the saved 40 comes back into the slider, and the run then picks up
		// both volumes.
		load("mainMenu");
		Assert.Equal(40f, find<Slider>("sfxSlider").value);
		play("loadGameScene");
		Assert.Equal(0.55f, find<AudioSource>("pauseMusicManager").volume, 3);
		Assert.Equal(0.75f, find<AudioSource>("musicManager").volume);
		Assert.Equal(0.4f, find<AudioSource>("coinAudioManager").volume);
	}

	[Fact]
	public void buyingACubeTakesItsPriceAndASecondClickEquipsIt() {
		PlayerPrefs.SetInt("Bank", 600);
		load("mainMenu");
		play("equipBlueCube");
		Assert.True(find<Animator>("confirmationAnim").GetBool("open"));
		play("confirmationAction");
		Assert.Equal("no", PlayerPrefs.GetString("blueLocked"));
		// A bank of 600 with 100 left shows the blue cube costs 500; the first click only unlocks
		// it, and the second click equips it as colour 1 and clears red's label.
		Assert.Equal(100, PlayerPrefs.GetInt("Bank"));
		play("equipBlueCube");
		Assert.Equal(1, PlayerPrefs.GetInt("playerColor"));
		Assert.Equal("[Equipped]", text("blueBottomText"));
		Assert.Equal("", text("redBottomText"));
	}

	[Fact]
	public void aShortBankOpensNothingAndTakesNothing() {
		PlayerPrefs.SetInt("Bank", 400);
		load("mainMenu");
		play("equipBlueCube");
		Assert.False(find<Animator>("confirmationAnim").GetBool("open"));
		// With 400, under the 500 price, the confirmation stays shut and the price shows in red;
		// raising the bank to 600 turns it green.
		Assert.Equal(new Color(0.728f, 0, 0, 1), find<Text>("blueTopText").color);
		PlayerPrefs.SetInt("Bank", 600);
		play("equipBlueCube");
		Assert.Equal(new Color(0.266f, 0.728f, 0, 1), find<Text>("blueTopText").color);
		// Dropping the bank again before confirming shows the price is checked once more at
		// confirmation, which then neither unlocks nor charges.
		PlayerPrefs.SetInt("Bank", 400);
		play("confirmationAction");
		Assert.False(find<Animator>("confirmationAnim").GetBool("open"));
		Assert.Equal("yes", PlayerPrefs.GetString("blueLocked"));
		Assert.Equal(400, PlayerPrefs.GetInt("Bank"));
	}

	[Fact]
	public void equippedItemsReachTheRun() {
		// Setting an item's Locked key to no unlocks it without going through the shop.
		foreach (string item in new[] { "blue", "rain", "colorblind", "edgeDetection", "inebriated", "nearSighted" })
			PlayerPrefs.SetString(item + "Locked", "no");
		load("mainMenu");
		play("equipBlueCube", "equipRain", "equipColorblind", "equipEdgeOutline", "equipInebriated", "equipNearSighted", "loadGameScene");
		GameObject cam = find("theCam");
		Assert.Equal("blue", find<Renderer>("thePlayer").material.name);
		Assert.Equal("transBlue", find<Renderer>("checkpoint").material.name);
		Assert.Equal(new Color(0.16f, 0.474f, 0.984f, 1), find<Image>("checkpointMarker").color);
		Assert.True(find("rain").activeSelf);
		Assert.Equal("rainyMusic", find<AudioSource>("musicManager").clip.name);
		Assert.True(cam.GetComponent<Grayscale>().enabled && cam.GetComponent<EdgeDetection>().enabled && cam.GetComponent<MotionBlur>().enabled);
		Assert.Equal(0.03f, RenderSettings.fogDensity);
	}

	[Fact]
	public void anEffectTogglesOffAndALockedOneStaysOff() {
		PlayerPrefs.SetString("colorblindLocked", "no");
		// nearSightedLocked is never set, so near sight is still locked while its on flag says 1.
		PlayerPrefs.SetInt("nearSightedOn", 1);
		load("mainMenu");
		play("equipColorblind");
		Assert.Equal("[Equipped]", text("colorblindBottomText"));
		play("equipColorblind", "loadGameScene");
		// The locked effect's flag is cleared on the way into the run, which gives the plain fog
		// of 0.01 rather than the 0.03 seen with near sight equipped; the second colorblind click
		// has turned that effect off again.
		Assert.Equal(0, PlayerPrefs.GetInt("nearSightedOn"));
		Assert.False(find("theCam").GetComponent<Grayscale>().enabled);
		Assert.Equal(0.01f, RenderSettings.fogDensity);
		Assert.Equal("red", find<Renderer>("thePlayer").material.name);
		Assert.False(find("rain").activeSelf);
		Assert.Equal("stageMusic", find<AudioSource>("musicManager").clip.name);
	}

	[Fact]
	public void panelsCloseEachOtherAndASecondClickClosesOne() {
		load("mainMenu");
		play("shopAnimFunc");
		Assert.Equal(new[] { true, false, false }, panels());
		play("recordsAnimFunc");
		Assert.Equal(new[] { false, true, false }, panels());
		play("shopAnimFunc");
		Assert.Equal(new[] { true, false, false }, panels());
		play("optionsMenuFunc");
		Assert.Equal(new[] { false, false, true }, panels());
		play("optionsMenuFunc");
		Assert.Equal(new[] { false, false, false }, panels());
	}

	[Fact]
	public void deletingHiScoresKeepsTotalsBankAndPurchases() {
		string[] bests = { "hiScore", "longestTime", "longestDistTraveled", "distTraveled" };
		foreach (string key in bests.Append("totalScore"))
			PlayerPrefs.SetFloat(key, 9);
		PlayerPrefs.SetInt("mostCoinsCollected", 9);
		PlayerPrefs.SetInt("Bank", 9);
		PlayerPrefs.SetString("blueLocked", "no");
		load("mainMenu");
		play("deleteHiScoreStats");
		// distTraveled is removed with the bests, while totalScore, Bank and the blueLocked
		// purchase stay.
		Assert.All(bests.Append("mostCoinsCollected"), key => Assert.False(PlayerPrefs.HasKey(key)));
		Assert.Equal("0", text("mMHiScoreText"));
		Assert.Equal(9f, PlayerPrefs.GetFloat("totalScore"));
		Assert.Equal(9, PlayerPrefs.GetInt("Bank"));
		Assert.Equal("no", PlayerPrefs.GetString("blueLocked"));
	}

	[Fact]
	public void theStartAnimationOpensTheRun() {
		load("mainMenu");
		play("playStartAnim");
		// The stub Animator keeps triggers set, so proceed can still be seen after the frame that
		// set it.
		Assert.Contains("proceed", find<Animator>("mainMenuAnim").triggers);
		play("loadGameScene");
		Assert.NotNull(find<gameMasterScript>("gameMaster"));
	}

	[Fact]
	public void exitGameQuits() {
		bool quit = false;
		// Application.quitting is a static event, so this handler stays subscribed for the rest of
		// the process; it only sets this test's own local.
		Application.quitting += () => quit = true;
		load("mainMenu");
		play("exitGame");
		Assert.True(quit);
	}
}
