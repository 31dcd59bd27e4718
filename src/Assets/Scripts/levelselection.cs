/*
 * Shows the level buttons of the chosen express mode, each with a lock sign when its status entry
 * in CommonFunctions is "0" ("levelkids" entries for ExpressKids, "level" ones otherwise).
 * Releasing an open level stores its index in selectedLevel and loads gameplay, and btnBack loads
 * the menu.
 */
using UnityEngine;
/// <summary>
/// Level selection of the express modes.
/// </summary>
public class levelselection : MonoBehaviour
{
	// Buttons Colliders
	public ObserverCollider[] allColliders;

	public GameObject goPopupLoading;

	public static int selectedLevel = 0;

	void Start()
	{
		foreach (ObserverCollider coll in allColliders)
		{
			coll.TouchUp += processButtonsUp;
			if (coll.name.StartsWith("btnLevel"))
			{
				coll.transform.Find("lock").gameObject.SetActive(isLocked(levelOf(coll.name)));
			}
		}
	}

	// btnLevel1 is level 0
	private int levelOf(string strName)
	{
		// For example, "btnLevel10" gives 9.
		return int.Parse(strName.Substring("btnLevel".Length)) - 1;
	}

	private bool isLocked(int level)
	{
		string strMode = (MenuUI.playMode == MenuUI.PlayModes.ExpressKids) ? "levelkids" : "level";
		return CommonFunctions.getGameDictionaryData(strMode + level + "status") == "0";
	}

	public void processButtonsUp(ObserverTouch source)
	{
		string strName = source.TouchCollider.name;
		if (strName == "btnBack")
		{
			goPopupLoading.SetActive(true);
			Application.LoadLevel("menu");
		}
		else if (strName.StartsWith("btnLevel") && !isLocked(levelOf(strName)))
		{
			// Locked levels fall through here and do nothing.
			selectedLevel = levelOf(strName);
			goPopupLoading.SetActive(true);
			Application.LoadLevel("gameplay");
		}
	}
}
