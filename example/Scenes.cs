// The game's three scenes, "menu", "levelselection" and "gameplay", as Unity's player would load them:
// plain objects with the scripts attached, no art. Each public field of a script that the scene must set and that
// is not placed by hand gets a plain new object named after the field; by hand stands only what the scripts find by name,
// by parent or by child.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	static readonly string[] goods = { "delCrates", "delCylinders", "delTyres", "delBarrels", "delPipes", "delCargo", "delVendingMachine" };

	public static void register()
	{
		Engine.RegisterScene("menu", buildMenu);
		Engine.RegisterScene("levelselection", buildLevelSelection);
		Engine.RegisterScene("gameplay", buildGameplay);
	}

	// An object of the scene by name, an active one first.
	public static GameObject find(string name)
	{
		return Engine.sceneObjects.Where(o => o.name == name).OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
	}

	static GameObject make(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	// Buttons side by side: a collider, a renderer and an ObserverCollider each.
	static ObserverCollider[] buttons(Transform parent, params string[] names)
	{
		return names.Select((name, i) =>
		{
			GameObject go = make(name, parent, 3 * i);
			go.AddComponent<Collider>();
			go.AddComponent<Renderer>();
			return go.AddComponent<ObserverCollider>();
		}).ToArray();
	}

	// Each popup, named by its field of the script, stands with its buttons under a parent of its own,
	// inactive until shown, at local y 26. Gives the buttons of them all.
	static ObserverCollider[] popups(MonoBehaviour script, Transform parent, params string[][] popupButtons)
	{
		List<ObserverCollider> colliders = new List<ObserverCollider>();
		foreach (string[] names in popupButtons)
		{
			GameObject goPopup = make(names[0], inactive(make(names[0] + "Holder", parent)).transform, 0, 26);
			script.GetType().GetField(names[0]).SetValue(script, goPopup);
			colliders.AddRange(buttons(goPopup.transform, names.Skip(1).ToArray()));
		}
		return colliders.ToArray();
	}

	// The six control buttons of a popup and the plate that marks the chosen one.
	static Transform[] controls()
	{
		Transform trBtnControls1 = find("btnControls1").transform;
		return Enumerable.Range(1, 6).Select(i => find("btnControls" + i).transform).Append(make("plate", trBtnControls1.parent).transform).ToArray();
	}

	static string[] controlsPopup(string name)
	{
		return new[] { name, "btnControls1", "btnControls2", "btnControls3", "btnControls4", "btnControls5", "btnControls6", "btnBackControls" };
	}

	// The public fields still empty: a plain new object named after the field.
	static void fill(MonoBehaviour script, Transform parent)
	{
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;
			if (field.GetValue(script) != null)
			{
				continue;
			}
			if (type == typeof(Material))
			{
				field.SetValue(script, new Material { name = field.Name });
			}
			else if (type == typeof(GameObject))
			{
				field.SetValue(script, make(field.Name, parent));
			}
			else if (type == typeof(Transform))
			{
				field.SetValue(script, make(field.Name, parent).transform);
			}
			else if (typeof(Component).IsAssignableFrom(type))
			{
				MethodInfo addComponent = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type);
				field.SetValue(script, addComponent.Invoke(make(field.Name, parent), null));
			}
		}
	}

	static void buildMenu()
	{
		MenuUI menu = make("scriptMenu", null).AddComponent<MenuUI>();
		Store store = make("scriptStore", null).AddComponent<Store>();
		Transform trGUI = make("GUI", null).transform;

		menu.goMainMenu = make("goMainMenu", trGUI);
		menu.goCarSelection = inactive(make("goCarSelection", trGUI));
		menu.goKidsMode = inactive(make("goKidsMode", trGUI));
		menu.trKidsMode = make("trKidsMode", menu.goKidsMode.transform).transform;
		menu.allColliders = buttons(menu.goMainMenu.transform, "btnPlay", "btnControls", "btnSound", "btnCredits", "btnLeaderBoard", "btnMoreGames", "btnRate")
			.Concat(buttons(menu.goCarSelection.transform, "btnNext", "btnPrev", "btnBack", "btnLoad", "btnStart", "btnStore", "btnCash"))
			.Concat(buttons(menu.goKidsMode.transform, "btnKidsMode")).ToArray();
		menu.allPopupColliders = popups(menu, trGUI,
			new[] { "goPopupPlay", "btnCareer", "btnExpress", "btnExpressKids", "btnPlayOptBack" },
			controlsPopup("goPopupControls"),
			new[] { "goPopupCredits", "btnMore", "btnYinSi", "btnBackCredits" },
			new[] { "goPopupFreeCash", "btnWatchAd", "btnBackCash" },
			new[] { "goPopupWarningCash", "btnWarningFreeCash", "btnWarningStore", "btnWarningBack" },
			new[] { "goPopupUnlockTruck", "btnUnlockProcess", "btnUnlockDone", "btnUnlockBack" },
			new[] { "goPopupCashAdded", "btnAddedCashDone" },
			new[] { "goPopupNoAds", "btnNoAdsOK" });
		foreach (string name in new[] { "Next", "Prev", "Back", "Load", "Start", "Sound", "Cash", "Store", "UnlockBack", "UnlockDone", "UnlockProcess" })
		{
			typeof(MenuUI).GetField("tr" + name).SetValue(menu, find("btn" + name).transform);
		}
		make("lock", menu.trLoad);
		make("load", menu.trLoad);
		menu.trControls = controls();

		store.allColliders = popups(store, trGUI,
			new[] { "goPopupStore", "btnBuyCash5000", "btnBuyCash20000", "btnBuyNoAds", "btnBackStore" },
			new[] { "popupStoreMessage", "btnStoreMsgOK" });
		menu.allPopupColliders = menu.allPopupColliders.Append(find("btnBackStore").GetComponent<ObserverCollider>()).ToArray();

		// Six cars with their seven goods each, normal and kids
		menu.cars = new GameObject[6];
		for (int c = 1; c <= 6; c++)
		{
			menu.cars[c - 1] = make("car" + c, null, 0, 0, -7 * c);
			foreach (string kids in new[] { "", "Kids" })
			{
				GameObject[] deliverables = Enum.GetNames(typeof(MenuUI.DeliveryItem)).Select(item => inactive(make(item + kids, menu.cars[c - 1].transform))).ToArray();
				typeof(MenuUI).GetField("car" + c + "Deliverables" + kids).SetValue(menu, deliverables);
			}
		}

		// The texts, each on the screen or in the popup that shows it, and the sign of a locked truck with its price
		foreach (string name in new[] { "tmEarningAmount", "tmDepositAmount", "tmCashAmount" })
		{
			typeof(MenuUI).GetField(name).SetValue(menu, make(name, menu.goCarSelection.transform).AddComponent<TextMesh>());
		}
		menu.goLock = make("goLock", menu.goCarSelection.transform);
		menu.tmUnlockValue = make("tmUnlockValue", menu.goLock.transform).AddComponent<TextMesh>();
		menu.tmUnlockMsg = make("tmUnlockMsg", menu.goPopupUnlockTruck.transform).AddComponent<TextMesh>();
		store.tmStoreMsg = make("tmStoreMsg", store.popupStoreMessage.transform).AddComponent<TextMesh>();
		store.tmTotalCash = make("tmTotalCash", store.goPopupStore.transform).AddComponent<TextMesh>();

		fill(menu, trGUI);
		fill(store, trGUI);
		menu.goPopupLoading.SetActive(false);
	}

	static void buildLevelSelection()
	{
		levelselection script = make("scriptLevelSelection", null).AddComponent<levelselection>();
		Transform trGUI = make("GUI", null).transform;
		script.allColliders = buttons(trGUI, Enumerable.Range(1, 10).Select(i => "btnLevel" + i).Append("btnBack").ToArray());
		foreach (ObserverCollider coll in script.allColliders.Take(10))
		{
			make("lock", coll.transform);
		}
		fill(script, trGUI);
		script.goPopupLoading.SetActive(false);
	}

	static void buildGameplay()
	{
		gameplay game = make("scriptGameplay", null).AddComponent<gameplay>();
		make("camMain", null, 0, 6, -12).AddComponent<SmoothFollow>();

		// The GUI, far above the road, seen by its own camera
		Transform trGUI = make("GUI", null, 0, 100).transform;
		make("camGUI", trGUI).AddComponent<Camera>().orthographicSize = 10;
		game.allColliders = buttons(trGUI, "btnPause", "btnLeft", "btnRight", "btnAccelerate", "btnBreak");
		foreach (ObserverCollider coll in game.allColliders)
		{
			make("light", coll.transform).AddComponent<Renderer>();
		}
		game.trBtnSteering = make("trBtnSteering", make("Steering", trGUI).transform).transform;
		game.trBtnSteering.localScale = new Vector3(12, 4, 12);
		game.trBtnSteering.gameObject.AddComponent<Renderer>();
		game.allPopupColliders = popups(game, trGUI,
			new[] { "popupPause", "btnPauseBack", "btnPauseControls", "btnPauseRestart", "btnPauseHome" },
			controlsPopup("popupControls"),
			new[] { "popupLevelFailed", "btnLFHome", "btnLFReset", "btnLFLevels" },
			new[] { "popupLevelCleared", "btnLCDone", "btnLCHome" })
			.Concat(buttons(trGUI, "btnReset")).ToArray();
		for (int i = 1; i < 6; i++)
		{
			make("msgBox" + i, game.popupLevelFailed.transform);
		}
		game.trControls = controls();
		game.matSkyBox = new[] { new Material { name = "skybox" } };

		// Ten tracks and ten express levels: a finish ahead on the road, an obstacle beside it
		game.tracks = Enumerable.Range(1, 10).Select(i => level("track" + i)).ToArray();
		game.expressLevels = Enumerable.Range(1, 10).Select(i => level("expressLevel" + i)).ToArray();

		// Six trucks, each with its fourteen goods groups holding the items that it carries
		game.cars = new GameObject[6];
		foreach (string field in goods.Concat(goods.Select(g => g + "Kids")))
		{
			typeof(gameplay).GetField(field).SetValue(game, new GameObject[6]);
		}
		for (int c = 0; c < 6; c++)
		{
			GameObject goCar = game.cars[c] = inactive(make("car" + (c + 1), null));
			goCar.transform.localScale = new Vector3(3, 3, 8);
			goCar.AddComponent<Collider>();
			goCar.AddComponent<Rigidbody>();
			goCar.AddComponent<Car>();
			for (int d = 0; d < goods.Length; d++)
			{
				foreach (string kids in new[] { "", "Kids" })
				{
					GameObject goGroup = inactive(make(goods[d] + kids, goCar.transform));
					((GameObject[])typeof(gameplay).GetField(goods[d] + kids).GetValue(game))[c] = goGroup;
					int qty = int.Parse(CommonFunctions.getGameDictionaryData("props" + d + "Quantity" + (c + 1) + kids));
					for (int i = 0; i < qty; i++)
					{
						GameObject goItem = make("item" + (i + 1), goGroup.transform, 0, 0.25f, -0.4f + 0.8f * (i + 0.5f) / qty);
						goItem.transform.localScale = new Vector3(0.3f, 0.3f, 0.1f);
						goItem.AddComponent<Collider>();
						if (d >= 1 && d <= 3)
						{
							goItem.AddComponent<Collider>();
						}
					}
				}
			}
		}

		fill(game, trGUI);
		game.popupLoading.SetActive(false);
	}

	static GameObject level(string name)
	{
		GameObject goLevel = inactive(make(name, null));
		GameObject goFinish = make("finish", goLevel.transform, 0, 0, 60);
		goFinish.transform.localScale = new Vector3(20, 5, 2);
		goFinish.AddComponent<Collider>().isTrigger = true;
		GameObject goObstacle = make("obstacle", make("obstacles", goLevel.transform).transform, 8, 0, 14);
		goObstacle.transform.localScale = new Vector3(2, 3, 2);
		goObstacle.AddComponent<Collider>();
		return goLevel;
	}
}
