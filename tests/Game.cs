/*
 * Base for the xUnit test classes. xUnit builds a new instance for each test, so the constructor's
 * resets of the engine, the billing answer and the game's static selections run before every test.
 * The helpers then drive the game with the text commands that Commands.run takes. The assembly
 * attribute runs the tests one at a time, since they all share this static state.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test: a first start of the game in example/'s menu scene, played through example/'s commands.
public abstract class Game
{
	protected Game()
	{
		Engine.Reset();
		Billing.answerPaid(false);
		MenuUI.isKidsMode = false;
		MenuUI.selectedCar = 0;
		MenuUI.selectedDeliverable = 0;
		MenuUI.selectedLevel = 0;
		levelselection.selectedLevel = 0;
		gameplay.isFromGame = false;
		gameplay.wheelAngle = 0;
		Scenes.register();
	}

	/// <summary>
	/// Unlike the constructor, this resets nothing, so a test may call it again to return to the
	/// menu with its saved PlayerPrefs, such as the cash, kept.
	/// </summary>
	protected static void start()
	{
		Engine.LoadScene("menu");
		play("wait 0.1");
	}

	protected static void play(params string[] commands)
	{
		foreach (string command in commands)
		{
			Commands.run(command);
		}
	}

	protected static void toCarSelection()
	{
		play("tap btnPlay", "wait 1", "tap btnCareer", "wait 6");
	}

	protected static void toGoods()
	{
		toCarSelection();
		play("tap btnLoad", "wait 2.5");
	}

	// Express from the menu, then a level of the level selection.
	protected static void toExpress(string mode, int level)
	{
		play("tap btnPlay", "wait 1", "tap " + mode, "wait 0.1", "tap btnLevel" + level, "wait 0.1");
	}

	protected static GameObject find(string name)
	{
		return Scenes.find(name);
	}

	protected static bool shown(string name)
	{
		return find(name).activeInHierarchy;
	}

	protected static string text(string name)
	{
		return find(name).GetComponent<TextMesh>().text;
	}

	protected static int cash
	{
		get { return PlayerPrefs.GetInt("totalcash"); }
	}

	protected static Vector3 truck
	{
		get { return SmoothFollow.target.position; }
	}
}
