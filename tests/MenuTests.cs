/*
 * Drives the menu scene and reads PlayerPrefs, TextMesh texts and the active state of named
 * objects. It covers first-start data, choosing and unlocking trucks, the goods screen's earnings
 * and deposit, free cash, the credits buttons, and the store, which depends on Billing's answer
 * and on the connection. It also covers saved controls and sound, and the track chosen for each
 * truck.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void firstStartSavesTheStartingData()
	{
		start();
		Assert.Equal(300, cash);
		// Saved data is read both through CommonFunctions and, further down, straight from
		// PlayerPrefs under the same key.
		Assert.Equal("no", CommonFunctions.getGameDictionaryData("player0locked"));
		Assert.Equal("yes", CommonFunctions.getGameDictionaryData("player1locked"));
		Assert.Equal(0, PlayerPrefs.GetInt("GameControl"));
		Assert.Equal(1, PlayerPrefs.GetInt("GameSound"));
		Assert.Equal("1", PlayerPrefs.GetString("level0status"));
		Assert.Equal("1", PlayerPrefs.GetString("levelkids0status"));
		Assert.Equal("0", PlayerPrefs.GetString("level1status"));
		Assert.True(shown("goMainMenu"));
	}

	[Fact]
	public void careerShowsTheTrucksOneByOne()
	{
		start();
		toCarSelection();
		Assert.True(shown("btnLoad") && shown("load") && !shown("goLock"));
		// The bar is 0.968 times the truck's share out of 100: 0.3872 for 40, then 0.484 for 50 on
		// the second truck. The precision 3 compares these to three decimal places.
		Assert.Equal(0.968f * 40 / 100, find("trLoadingCapacitybar").transform.localScale.x, 3);
		play("tap btnNext", "wait 1.5");
		Assert.Equal(1, MenuUI.selectedCar);
		Assert.Equal("$1000", text("tmUnlockValue"));
		Assert.Equal(0.968f * 50 / 100, find("trLoadingCapacitybar").transform.localScale.x, 3);
		Assert.True(shown("lock") && shown("goLock") && shown("btnPrev"));
		play("tap btnPrev", "wait 1.5");
		Assert.Equal(0, MenuUI.selectedCar);
		Assert.False(shown("btnPrev"));
	}

	[Fact]
	public void aLockedTruckUnlocksOnlyWithEnoughCash()
	{
		start();
		toCarSelection();
		play("tap btnNext", "wait 1.5", "tap btnLoad", "wait 1.2");
		// Cash of 300 is below the second truck's 1000, so Load warns instead of offering the
		// unlock.
		Assert.True(shown("goPopupWarningCash"));
		Assert.False(shown("goPopupUnlockTruck"));
		play("tap btnWarningBack", "wait 1");
		PlayerPrefs.SetInt("totalcash", 1500);
		play("tap btnLoad", "wait 1.2", "tap btnUnlockProcess");
		// 1500 - 1000 leaves 500, and the truck is saved as unlocked.
		Assert.Equal(500, cash);
		Assert.Equal("no", PlayerPrefs.GetString("player1locked"));
		play("tap btnUnlockDone", "wait 1");
		Assert.False(shown("goPopupUnlockTruck"));
		Assert.True(shown("load"));
	}

	[Fact]
	public void loadShowsTheGoodsWithEarningsAndDeposit()
	{
		start();
		toGoods();
		Assert.True(shown("btnStart") && shown("Crates"));
		// The first goods pay 100 for each of 4 units and ask a deposit of 120.
		Assert.Equal("$ 100 X 4 = $ 400", text("tmEarningAmount"));
		Assert.Equal("$ 120", text("tmDepositAmount"));
		play("tap btnNext");
		Assert.True(shown("LPGCylinder") && !shown("Crates"));
		Assert.Equal("$ 120 X 3 = $ 360", text("tmEarningAmount"));
		play("tap btnKidsMode");
		Assert.True(MenuUI.isKidsMode && shown("LPGCylinderKids"));
		// Kids mode carries fewer units of the same goods: 2 instead of 3 at 120 each.
		Assert.Equal("$ 120 X 2 = $ 240", text("tmEarningAmount"));
	}

	[Fact]
	public void startTakesTheDepositOrWarns()
	{
		start();
		toGoods();
		play("tap btnStart", "wait 0.1");
		Assert.Equal("gameplay", Engine.scene);
		// 300 - 120 deposit leaves 180.
		Assert.Equal(180, cash);
		Assert.True(shown("delCrates") && shown("track2"));

		// The second start keeps the 180, so the seventh goods' 360 deposit cannot be met: the
		// warning shows, the scene stays and the cash is untouched.
		start();
		toGoods();
		play("tap btnNext", "tap btnNext", "tap btnNext", "tap btnNext", "tap btnNext", "tap btnNext", "tap btnStart", "wait 1.2");
		Assert.Equal("$ 360", text("tmDepositAmount"));
		Assert.True(shown("goPopupWarningCash"));
		Assert.Equal("menu", Engine.scene);
		Assert.Equal(180, cash);

		// Free cash makes 1180, and starting then takes the 360 deposit.
		play("tap btnWarningFreeCash", "tap btnWarningBack", "wait 1.2", "tap btnStart", "wait 0.1");
		Assert.Equal("gameplay", Engine.scene);
		Assert.Equal(1180 - 360, cash);
	}

	[Fact]
	public void theDepositMayTakeAllTheCashButNoMore()
	{
		// A totalcash set before the first start is kept rather than replaced by the starting 300.
		PlayerPrefs.SetInt("totalcash", 119);
		start();
		toGoods();
		play("tap btnStart", "wait 1.2");
		Assert.True(shown("goPopupWarningCash"));
		// The boundary case: 119 against a 120 deposit warns, while exactly 120 starts the level
		// and leaves 0.
		PlayerPrefs.SetInt("totalcash", 120);
		start();
		toGoods();
		play("tap btnStart", "wait 0.1");
		Assert.Equal("gameplay", Engine.scene);
		Assert.Equal(0, cash);
	}

	[Fact]
	public void freeCashAddsAThousand()
	{
		start();
		toCarSelection();
		// The warning's free cash gives 300 + 1000, and the cash popup's ad gives another 1000.
		// With 2300 the locked truck then offers the unlock instead of the warning.
		play("tap btnNext", "wait 1.5", "tap btnLoad", "wait 1.2", "tap btnWarningFreeCash");
		Assert.Equal(1300, cash);
		play("tap btnWarningBack", "wait 1", "tap btnCash", "wait 1.2", "tap btnWatchAd");
		Assert.Equal(2300, cash);
		Assert.Equal("$ 2300", text("tmCashAmount"));
		play("tap btnBackCash", "wait 1");
		Assert.False(shown("goPopupFreeCash"));
		play("tap btnLoad", "wait 1.2");
		Assert.True(shown("goPopupUnlockTruck"));
	}

	[Fact]
	public void creditsOpenTheCustomerServiceAndPrivacyPages()
	{
		// The stub's Debug.Log writes to Console, so swapping Console's writer captures what the
		// buttons log.
		StringWriter log = new StringWriter();
		System.Console.SetOut(log);
		start();
		play("tap btnCredits", "wait 1.2", "tap btnMore", "tap btnYinSi", "tap btnBackCredits", "wait 1", "tap btnControls", "wait 1.2");
		// Standard output is restored before the asserts, so a failing assert does not leave later
		// output going into the captured writer.
		System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
		Assert.Contains("customer-service page", log.ToString());
		Assert.Contains("privacy policy page", log.ToString());
		Assert.True(shown("goPopupControls"));
	}

	[Fact]
	public void theStoreSellsOnlyWhatIsPaidAndNeedsAConnection()
	{
		start();
		toCarSelection();
		play("tap btnStore", "wait 1.2");
		Assert.True(shown("goPopupStore"));
		Assert.Equal("$ 300", text("tmTotalCash"));
		// The constructor set Billing to answer unpaid, so the purchase reports that it was not
		// made and the cash stays at 300.
		play("tap btnBuyCash5000", "wait 1.2");
		Assert.True(shown("popupStoreMessage"));
		Assert.Contains("not made", text("tmStoreMsg"));
		Assert.Equal(300, cash);
		play("tap btnStoreMsgOK", "wait 1");
		Billing.answerPaid(true);
		play("tap btnBuyCash5000", "wait 1.2");
		// Once Billing answers paid, the same purchase adds 5000 to the 300.
		Assert.Equal(5300, cash);
		Assert.True(shown("goPopupCashAdded"));
		play("tap btnAddedCashDone", "wait 1", "tap btnBuyNoAds", "wait 1.2");
		Assert.True(shown("goPopupNoAds"));
		play("tap btnNoAdsOK", "wait 1", "tap btnBackStore", "wait 1");
		Assert.False(shown("goPopupStore"));

		// With no connection the store does not open and only a message shows, and after OK the
		// truck selection still works.
		Application.internetReachability = NetworkReachability.NotReachable;
		play("tap btnStore", "wait 1.2");
		Assert.False(shown("goPopupStore"));
		Assert.Contains("Internet connection", text("tmStoreMsg"));
		play("tap btnStoreMsgOK", "wait 1", "tap btnNext", "wait 1.5");
		Assert.Equal(1, MenuUI.selectedCar);
	}

	[Fact]
	public void controlsAndSoundAreSaved()
	{
		start();
		play("tap btnControls", "wait 1.2", "tap btnControls4");
		// The fourth control button saves 3, and the plate moves to that button's x.
		Assert.Equal(3, PlayerPrefs.GetInt("GameControl"));
		Assert.Equal(find("btnControls4").transform.localPosition.x, find("plate").transform.localPosition.x);
		play("tap btnBackControls", "wait 1", "tap btnSound");
		Assert.Equal(0, PlayerPrefs.GetInt("GameSound"));
		Assert.Equal(0f, AudioListener.volume);
		// A new start keeps the muted sound and the chosen control's plate position.
		start();
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(find("btnControls4").transform.localPosition.x, find("plate").transform.localPosition.x);
		play("tap btnSound");
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void loadGivesEachTruckItsCycleOfTracks()
	{
		PlayerPrefs.SetInt("totalcash", 5000);
		start();
		toCarSelection();
		int[] levels = new int[4];
		for (int i = 0; i < 4; i++)
		{
			// Each Load picks the next track. The first truck goes 1, 2, 0, 1, cycling through 0
			// to 2 after starting at 0.
			play("tap btnLoad", "wait 2.5", "tap btnBack", "wait 2.5");
			levels[i] = MenuUI.selectedLevel;
		}
		Assert.Equal(new[] { 1, 2, 0, 1 }, levels);
		// The 5000 covers the second truck's 1000 unlock, and its cycle runs one higher, through 1
		// to 3.
		play("tap btnNext", "wait 1.5", "tap btnLoad", "wait 1.2", "tap btnUnlockProcess", "tap btnUnlockDone", "wait 1");
		for (int i = 0; i < 4; i++)
		{
			play("tap btnLoad", "wait 2.5", "tap btnBack", "wait 2.5");
			levels[i] = MenuUI.selectedLevel;
		}
		Assert.Equal(new[] { 2, 3, 1, 2 }, levels);
	}
}
