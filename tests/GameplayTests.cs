/*
 * Plays levels reached through the menu and checks what each run leaves behind. It covers the
 * locks on both express chains, the money and level statuses saved on delivering a load, failing
 * on a crash, pause freezing time, and every control scheme steering the truck. Positions are read
 * through Game.truck after waits, and a position equal across a wait shows that the truck stood
 * still.
 */
using UnityEngine;
using Xunit;

public class GameplayTests : Game
{
	[Fact]
	public void expressPlaysTheOpenLevelsOnly()
	{
		start();
		play("tap btnPlay", "wait 1", "tap btnExpress", "wait 0.1");
		Assert.Equal("levelselection", Engine.scene);
		// On a first start only level 1 is open, and a tap on the locked level 2 leaves the scene
		// as it was.
		Assert.False(find("btnLevel1").transform.Find("lock").gameObject.activeSelf);
		Assert.True(find("btnLevel2").transform.Find("lock").gameObject.activeSelf);
		play("tap btnLevel2", "wait 0.1");
		Assert.Equal("levelselection", Engine.scene);
		play("tap btnLevel1", "wait 0.1");
		Assert.Equal("gameplay", Engine.scene);
		Assert.True(shown("car1") && shown("delCrates") && shown("expressLevel1") && shown("obstacles"));
		// The first express level starts with four colliders under delCrates.
		Assert.Equal(4, find("delCrates").GetComponentsInChildren<Collider>().Length);

		play("tap btnPause", "wait 1.2", "tap btnPauseHome", "wait 0.1");
		toExpress("btnExpressKids", 1);
		// Kids mode loads the same level but leaves its obstacles child inactive.
		Assert.True(shown("expressLevel1") && !find("expressLevel1").transform.Find("obstacles").gameObject.activeSelf);
	}

	[Fact]
	public void drivingToTheFinishDeliversTheLoad()
	{
		start();
		toGoods();
		play("tap btnStart", "wait 0.1");
		// Moving the first crate two units sideways makes it count as lost. That gives 3 delivered
		// and 1 lost, 300 earned, and a total of 480: the 180 left after the 120 deposit, plus the
		// 300.
		find("delCrates").transform.GetChild(0).localPosition = new Vector3(2, 0, 0);
		play("key down UpArrow", "wait 6", "key up UpArrow");
		Assert.True(shown("popupLevelCleared"));
		Assert.Equal("3", text("tmLCDelivered"));
		Assert.Equal("1", text("tmLCLost"));
		Assert.Equal("300", text("tmLCEarned"));
		Assert.Equal("100", text("tmLCCashLost"));
		Assert.Equal("$480", text("tmLCTotal"));
		Assert.Equal(480, cash);
		Assert.Equal("1", PlayerPrefs.GetString("levelkids0status"));
		// A camera z past 40 shows that the view followed the truck to the finish.
		Assert.True(find("camMain").transform.position.z > 40);
		play("tap btnLCDone", "wait 6");
		Assert.Equal("menu", Engine.scene);
		Assert.True(shown("btnLoad") && !shown("goMainMenu"));

		play("tap btnBack", "wait 5");
		toExpress("btnExpress", 1);
		play("key down UpArrow", "wait 6", "key up UpArrow");
		// The express run adds 600 to the 480 from the career run.
		Assert.Equal("$1080", text("tmLCTotal"));
		// Clearing a level stores "2" for it and "1" for the next one, which was "0" on a first
		// start.
		Assert.Equal("2", PlayerPrefs.GetString("level0status"));
		Assert.Equal("1", PlayerPrefs.GetString("level1status"));
		play("tap btnLCDone", "wait 0.1");
		// Done after an express level goes straight on to the next level, with its own truck and
		// load.
		Assert.True(shown("car3") && shown("delCargo") && shown("expressLevel2"));
	}

	[Fact]
	public void eachExpressModeKeepsItsOwnChainOfLevels()
	{
		start();
		toExpress("btnExpressKids", 1);
		// Each pass clears one kids level, checks that its status became "2", and taps Done to go
		// on to the next.
		for (int level = 1; level <= 10; level++)
		{
			Assert.True(shown("expressLevel" + level));
			play("key down UpArrow", "wait 6", "key up UpArrow");
			Assert.Equal("2", PlayerPrefs.GetString("levelkids" + (level - 1) + "status"));
			play("tap btnLCDone", "wait 0.1");
		}
		// After the tenth level the chain wraps back to level 1 and writes no status for an
		// eleventh. The normal chain's level 1 stays "0", which shows that the two chains are
		// saved apart.
		Assert.True(shown("expressLevel1"));
		Assert.False(PlayerPrefs.HasKey("levelkids10status"));
		Assert.Equal("0", PlayerPrefs.GetString("level1status"));
		play("tap btnPause", "wait 1.2", "tap btnPauseHome", "wait 0.1", "tap btnPlay", "wait 1", "tap btnExpressKids", "wait 0.1");
		Assert.False(find("btnLevel10").transform.Find("lock").gameObject.activeSelf);
	}

	[Fact]
	public void crashingIntoAnObstacleFailsTheLevel()
	{
		start();
		toExpress("btnExpress", 1);
		// Holding accelerate and right for three seconds runs the truck into an obstacle, and the
		// failed run leaves the cash at the first start's 300.
		play("press btnAccelerate", "press btnRight", "wait 3");
		Assert.True(shown("popupLevelFailed"));
		Assert.True(gameplay.isGameStopped);
		Assert.Equal("$300", text("tmLFTotalCash"));
		Vector3 v3Stopped = truck;
		play("wait 1");
		// Exact equality after a further second shows that the truck is frozen once the game
		// stops.
		Assert.Equal(v3Stopped, truck);
		play("tap btnLFReset", "wait 0.1");
		Assert.False(shown("popupLevelFailed"));
		Assert.Equal(Vector3.zero, truck);
		play("press btnAccelerate", "press btnRight", "wait 3", "tap btnLFLevels", "wait 0.1");
		Assert.Equal("levelselection", Engine.scene);
		play("tap btnLevel1", "wait 0.1", "press btnAccelerate", "press btnRight", "wait 3", "tap btnLFHome", "wait 0.1");
		Assert.Equal("menu", Engine.scene);
	}

	[Fact]
	public void pauseStopsTimeUntilResumed()
	{
		start();
		toExpress("btnExpress", 1);
		// Reversing for half a second takes the truck past z -1. It then keeps that exact position
		// once the key is up, so it does not coast.
		play("key down DownArrow", "wait 0.5", "key up DownArrow");
		Vector3 v3Reversed = truck;
		play("wait 0.5");
		Assert.True(v3Reversed.z < -1);
		Assert.Equal(v3Reversed, truck);
		// A press stays held across the pause, so the truck gains z after resuming without a new
		// press.
		play("press btnAccelerate", "wait 0.5", "tap btnPause", "wait 1.2");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(shown("popupPause"));
		Vector3 v3Paused = truck;
		play("wait 1");
		Assert.Equal(v3Paused, truck);
		play("tap btnPauseBack", "wait 1");
		Assert.False(shown("popupPause"));
		Assert.True(truck.z > v3Paused.z);

		// The second control button saves 1, so the saved value counts from 0 (the fourth saves 3
		// in MenuTests). Closing the controls popup brings the time scale back to 1.
		play("tap btnPause", "wait 1.2", "tap btnPauseControls", "wait 1.2", "tap btnControls2", "tap btnBackControls", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("GameControl"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(shown("popupControls"));
		play("tap btnPause", "wait 1.2", "tap btnPauseRestart", "wait 0.1");
		// Restart puts the truck back at the origin and leaves time running.
		Assert.Equal(Vector3.zero, truck);
		Assert.Equal(1f, Time.timeScale);
		play("tap btnPause", "wait 1.2", "tap btnPauseHome", "wait 0.1");
		Assert.Equal("menu", Engine.scene);
	}

	// The truck's sideways way after a second at full speed, with each control.
	static float turned(string control, System.Action steer)
	{
		Engine.LoadScene("menu");
		play("wait 0.1", "tap btnControls", "wait 1.2", "tap " + control, "tap btnBackControls", "wait 1");
		toExpress("btnExpress", 1);
		// The steering input is given before the accelerator is pressed, so it acts for the whole
		// second of driving.
		steer();
		play("press btnAccelerate", "wait 1");
		return truck.x;
	}

	// A finger takes the wheel above its centre and moves beside it.
	static void turnWheel(float dx)
	{
		Rect rect = CommonFunctions.getBoundingRect(find("trBtnSteering").transform, find("camGUI").GetComponent<Camera>());
		// The centre's y is taken from Screen.height (720), so the rect's y and the touch's y
		// count from opposite edges. For example, a rect with y 500 and height 100 gives y = 720 -
		// 500 - 50 = 170.
		float x = rect.x + rect.width / 2, y = Screen.height - rect.y - rect.height / 2;
		// The touch begins 40 above the centre and moves to the centre's height, dx to the side. A
		// negative dx turns left and a positive one turns right.
		play("touch began " + x + " " + (y + 40), "touch moved " + (x + dx) + " " + y);
	}

	[Fact]
	public void everyControlTurnsTheTruck()
	{
		start();
		Assert.True(turned("btnControls1", () => play("press btnLeft")) < -1);
		Assert.True(turned("btnControls2", () => play("press btnRight")) > 1);
		Assert.True(turned("btnControls3", () => play("tilt -0.8")) < -1);
		Assert.True(turned("btnControls4", () => play("tilt 0.8")) > 1);
		Assert.True(turned("btnControls5", () => turnWheel(-40)) < -1);
		Assert.True(turned("btnControls6", () => turnWheel(40)) > 1);
		// With no steering at all, the truck ends at x exactly 0, so driving straight adds no
		// sideways drift.
		Assert.Equal(0f, turned("btnControls1", () => play()));
	}
}
