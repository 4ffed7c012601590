/*
 * Walks the start menu as a player would, from boot through the intro, the quality list, the start
 * and area choices, the start-over prompt and the premium purchase, checking what each tap shows,
 * what it saves in PlayerPrefs and which scene it loads next. Most tests begin with OpenMenu so
 * the intro has finished, and each relies on the Play base for fresh statics, empty PlayerPrefs
 * and an unapproved purchase.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void BootOpensTheStartMenu()
	{
		Host.Start();
		Assert.Equal("boot", Host.scene);
		// The boot scene stays current until time passes, then hands over to start.
		Host.Frames(0.1f);
		Assert.Equal("start", Host.scene);
		Assert.NotNull(GameObject.Find("levelSelect"));
	}

	static void OpenMenu()
	{
		Host.Start("start");
		// Six seconds covers the intro, whose menu items are all up by 5.6 seconds in
		// IntroShowsHandThenMenuAndOffer.
		Host.Frames(6);
	}

	[Fact]
	public void IntroShowsHandThenMenuAndOffer()
	{
		Host.Start("start");
		Host.Frames(2.9f);
		Assert.False(Shown("Hand"));
		Host.Frames(0.2f);
		Assert.True(Shown("Hand"));
		Assert.True(Find<AudioSource>("Hand").isPlaying);
		Assert.False(Shown("Start"));
		Host.Frames(2.5f);
		Assert.True(Shown("Start") && Shown("QualitySettingsHolder") && Shown("Premium Holder"));
		Assert.Equal("Good", Find<TextMesh>("Quality").text);
	}

	[Fact]
	public void QualityListMarksCurrentAndSetsChoice()
	{
		OpenMenu();
		Click("QualitySettingsHolder");
		Host.Frames(2);
		Assert.True(Shown("Fastest"));
		// The current level is marked by a non-white colour while the others stay white.
		Assert.NotEqual(Color.white, Find<TextMesh>("Good").color);
		Assert.Equal(Color.white, Find<TextMesh>("Fast").color);
		Click("Fastest");
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Assert.Equal(0, PlayerPrefs.GetInt("Quality"));
		Assert.Equal("Fastest", Find<TextMesh>("Quality").text);
		Host.Frames(2);
		Assert.False(Shown("Fastest"));
		Assert.True(Shown("Start"));
	}

	[Fact]
	public void QualityElementKIsLevelKMinusOneAndTitleIsIgnored()
	{
		OpenMenu();
		Click("QualitySettingsHolder");
		Host.Frames(2);
		Click("Quality Title");
		// Quality Title sits before the levels but sets none, so the level stays at 3, the one
		// named Good; Fantastic, as the sixth element, sets 5.
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Assert.True(Shown("Fastest"));
		Click("Fantastic");
		Assert.Equal(5, PlayerPrefs.GetInt("Quality"));
		Assert.NotEqual(Color.white, Find<TextMesh>("Fantastic").color);
		Assert.Equal(Color.white, Find<TextMesh>("Good").color);
	}

	[Fact]
	public void StartWithoutSavedLevelOffersStartAndSavesSovhoz()
	{
		OpenMenu();
		Click("Start");
		Assert.Equal("Start", Find<TextMesh>("Continue_Start").text);
		Assert.NotEqual(Color.white, Find<TextMesh>("Start Over").color);
		// With no saved level, Start Over is greyed and its collider is off, so it cannot be
		// clicked.
		Assert.False(Find<BoxCollider>("Start Over").enabled);
		Host.Frames(1);
		Click("Continue_Start");
		Assert.Equal("sovhoz", PlayerPrefs.GetString("CurrentLevel"));
		Assert.Equal("LevelLoad", Host.scene);
	}

	[Fact]
	public void StartWithSavedLevelOffersContinue()
	{
		PlayerPrefs.SetString("CurrentLevel", "sovhoz");
		OpenMenu();
		Click("Start");
		Assert.Equal("Continue", Find<TextMesh>("Continue_Start").text);
		Assert.Equal(Color.white, Find<TextMesh>("Start Over").color);
	}

	[Fact]
	public void AreaSelectShowsAreasBackReturnsArea1Loads()
	{
		OpenMenu();
		Click("Start");
		Host.Frames(1);
		Click("Area Select");
		Host.Frames(1);
		Assert.True(Shown("Area1") && Shown("Area Back"));
		Click("Area Back");
		Host.Frames(1);
		Assert.False(Shown("Area1"));
		Assert.True(Shown("Start"));
		Click("Start");
		Host.Frames(1);
		Click("Area Select");
		Host.Frames(1);
		Click("Area1");
		Assert.Equal("sovhoz", PlayerPrefs.GetString("CurrentLevel"));
		Assert.Equal("LevelLoad", Host.scene);
	}

	[Fact]
	public void StartOverAsksThenResetsOrReturns()
	{
		PlayerPrefs.SetString("CurrentLevel", "sovhoz");
		// A per-level key that Reset No must keep and Reset Yes must delete.
		PlayerPrefs.SetInt("sovhoz", 1);
		OpenMenu();
		Click("Start");
		Host.Frames(1);
		Click("Start Over");
		Host.Frames(1);
		Assert.True(Shown("Reset Yes"));
		Click("Reset No");
		Host.Frames(1);
		Assert.False(Shown("Reset Yes"));
		Assert.True(Shown("Start"));
		Assert.True(PlayerPrefs.HasKey("sovhoz"));
		Click("Start");
		Host.Frames(1);
		Click("Start Over");
		Host.Frames(1);
		Click("Reset Yes");
		Assert.False(PlayerPrefs.HasKey("sovhoz"));
		Assert.Equal("AsyncLevelLoad", Host.scene);
	}

	[Fact]
	public void PremiumUnpaidShowsTheStoresReasonBriefly()
	{
		OpenMenu();
		Click("Premium Holder");
		// Purchases are declined unless a test approves them, and the store's reason is shown as
		// given.
		Assert.Equal("PaymentDeclined", Find<TextMesh>("purchaseText").text);
		Assert.False(MyIAPManager.IsPaid);
		Host.Frames(1.5f);
		Assert.Null(GameObject.Find("PurchaseDialog(Clone)"));
	}

	[Fact]
	public void PremiumApprovedIsKeptAndOfferGoes()
	{
		StandInStore.Approve(true);
		OpenMenu();
		Click("Premium Holder");
		Assert.Equal("Purchased premium!", Find<TextMesh>("purchaseText").text);
		Assert.Equal(1, PlayerPrefs.GetInt("Purchased"));
		Host.Frames(2);
		Assert.False(Shown("Premium Holder"));
		// Once bought, tapping the hidden offer opens no purchase dialog.
		Click("Premium Holder");
		Assert.Null(GameObject.Find("PurchaseDialog(Clone)"));
	}

	[Fact]
	public void RestoreOnThisPlatformFails()
	{
		OpenMenu();
		// Restore is called directly on the component on levelSelect rather than through a tap.
		Find<MyIAPManager>("levelSelect").RestorePurchases();
		Assert.Equal("Restore failed", Find<TextMesh>("purchaseText").text);
	}
}
