using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// The game's data and shared helpers.
/// </summary>
public class CommonFunctions
{
	public static int totalLevels = 10;

	// Leaderboard Ids
	public static string gcCratesLBId = "truckdelivery.crates";
	public static string gcCylinderLBId = "truckdelivery.cylinders";
	public static string gcTyresLBId = "truckdelivery.tyres";
	public static string gcBarrelsLBId = "truckdelivery.barrels";
	public static string gcPipesLBId = "truckdelivery.pipes";
	public static string gcCargoBoxLBId = "truckdelivery.cargoboxes";
	public static string gcVendingLBId = "truckdelivery.vendingmachines";
	public static string gcAllLBId = "truckdelivery.all";
	public static string gcExpressId = "truckdelivery.express";
	public static string gcExpressKidsId = "truckdelivery.expresskids";

	// Trucks: loading capacity (per cent) and unlock value (cash)
	private static int[] playerLoadingCapacity = { 40, 50, 60, 70, 85, 100 };
	private static int[] playerUnlockValue = { 0, 1000, 2500, 4000, 6000, 9000 };

	// Goods, in the order of MenuUI.DeliveryItem: items that trucks 1 to 6 carry (half in kids mode), and the pay for an item
	private static int[][] propsQuantity = {
		new int[] { 4, 5, 6, 7, 8, 10 },
		new int[] { 3, 4, 5, 6, 7, 8 },
		new int[] { 3, 4, 5, 6, 7, 8 },
		new int[] { 3, 4, 5, 6, 7, 8 },
		new int[] { 2, 3, 4, 5, 6, 7 },
		new int[] { 2, 2, 3, 3, 4, 5 },
		new int[] { 2, 2, 2, 3, 3, 4 }
	};
	private static int[] propsCost = { 100, 120, 110, 130, 200, 300, 600 };
	private static int[] propsExpressCost = { 150, 180, 165, 195, 300, 450, 900 };
	private static int[] propsExpressKidsCost = { 50, 60, 55, 65, 100, 150, 300 };

	private static Dictionary<string, string> gameDictionary = new Dictionary<string, string>();

	static CommonFunctions()
	{
		for (int n = 0; n < playerUnlockValue.Length; n++)
		{
			gameDictionary["player" + n + "loadingcapacity"] = playerLoadingCapacity[n].ToString();
			gameDictionary["player" + n + "unlockvalue"] = playerUnlockValue[n].ToString();
		}
		for (int d = 0; d < propsCost.Length; d++)
		{
			for (int c = 1; c <= playerUnlockValue.Length; c++)
			{
				gameDictionary["props" + d + "Quantity" + c] = propsQuantity[d][c - 1].ToString();
				gameDictionary["props" + d + "Quantity" + c + "Kids"] = ((propsQuantity[d][c - 1] + 1) / 2).ToString();
			}
			gameDictionary["props" + d + "Cost"] = propsCost[d].ToString();
			gameDictionary["propsexpress" + d + "Cost"] = propsExpressCost[d].ToString();
			gameDictionary["propsexpresskids" + d + "Cost"] = propsExpressKidsCost[d].ToString();
		}
	}

	public static string getGameDictionaryData(string key)
	{
		return gameDictionary[key];
	}

	// Changes the value and saves it
	public static void changeGameDictionary(string key, string value)
	{
		gameDictionary[key] = value;
		PlayerPrefs.SetString(key, value);
	}

	// First start: truck 0 unlocked, the others locked
	public static void savePlayerData()
	{
		for (int n = 0; n < playerUnlockValue.Length; n++)
		{
			changeGameDictionary("player" + n + "locked", n == 0 ? "no" : "yes");
		}
	}

	// First start: level 0 of each express mode open, the others locked
	public static void saveLevelData()
	{
		for (int l = 0; l < totalLevels; l++)
		{
			changeGameDictionary("level" + l + "status", l == 0 ? "1" : "0");
			changeGameDictionary("levelkids" + l + "status", l == 0 ? "1" : "0");
		}
	}

	// Reads the saved values into the dictionary
	public static void getPlayerData()
	{
		for (int n = 0; n < playerUnlockValue.Length; n++)
		{
			gameDictionary["player" + n + "locked"] = PlayerPrefs.GetString("player" + n + "locked");
		}
		for (int l = 0; l < totalLevels; l++)
		{
			gameDictionary["level" + l + "status"] = PlayerPrefs.GetString("level" + l + "status");
			gameDictionary["levelkids" + l + "status"] = PlayerPrefs.GetString("levelkids" + l + "status");
		}
	}

	// Screen rectangle of the transform's renderer as the camera sees it, y from the top of the screen
	public static Rect getBoundingRect(Transform tr, Camera cam)
	{
		Bounds bounds = tr.GetComponent<Renderer>().bounds;
		Vector3 vMin = cam.WorldToScreenPoint(bounds.min);
		Vector3 vMax = cam.WorldToScreenPoint(bounds.max);
		return new Rect(vMin.x, Screen.height - vMax.y, vMax.x - vMin.x, vMax.y - vMin.y);
	}

	public static bool CheckInternetConnection()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
