/*
 * Runs the menu's store. FetchProducts hands Billing the three product names with productsFetched
 * and showMessage as callbacks; productsFetched shows the store popup with the saved cash, and
 * showMessage puts returned text in the message popup. Each button turns to the selected material
 * on press and back on release, and the release picks its action by the collider's name. Popups
 * slide between local y 26 and 1, with their holder switched on before opening and off after
 * closing.
 */
using UnityEngine;
/// <summary>
/// The in-app store: packs of cash and no ads, sold through the billing service.
/// </summary>
public class Store : MonoBehaviour
{
	// Buttons Colliders
	public ObserverCollider[] allColliders;

	// Game Objects
	public GameObject goPopupStore;
	public GameObject popupStoreMessage;

	// Text Mesh
	public TextMesh tmStoreMsg;
	public TextMesh tmTotalCash;

	// Materials
	public Material matBtnStoreNormal;
	public Material matBtnStoreSel;

	// Products: packs of cash, and no ads
	private string[] strProducts = { "cash5000", "cash20000", "noads" };

	// Popup Time
	float popupCloseTime = 0.5f;
	float popupOpenTime = 1f;

	private MenuUI objMenu;

	void Start()
	{
		objMenu = FindObjectOfType<MenuUI>();
		foreach (ObserverCollider coll in allColliders)
		{
			coll.TouchDown += processButtonsDown;
			coll.TouchUp += processButtonsUp;
		}
	}

	public void FetchProducts()
	{
		Billing.fetchProducts(strProducts, productsFetched, showMessage);
	}

	void productsFetched(string[] products)
	{
		tmTotalCash.text = "$ " + PlayerPrefs.GetInt("totalcash");
		showPopup(goPopupStore);
	}

	public void processButtonsDown(ObserverTouch source)
	{
		source.TouchCollider.GetComponent<Renderer>().material = matBtnStoreSel;
	}

	public void processButtonsUp(ObserverTouch source)
	{
		source.TouchCollider.GetComponent<Renderer>().material = matBtnStoreNormal;
		switch (source.TouchCollider.name)
		{
			case "btnBackStore":
				closePopup(goPopupStore);
				break;
			case "btnBuyCash5000":
				Billing.purchase("cash5000", purchased, showMessage);
				break;
			case "btnBuyCash20000":
				Billing.purchase("cash20000", purchased, showMessage);
				break;
			case "btnBuyNoAds":
				Billing.purchase("noads", purchased, showMessage);
				break;
			case "btnStoreMsgOK":
				closePopup(popupStoreMessage);
				break;
		}
	}

	void purchased(string product)
	{
		if (product == "noads")
		{
			showPopup(objMenu.goPopupNoAds);
		}
		else
		{
			// The amount is the text after the prefix, so "cash20000" adds 20000.
			objMenu.AddCash(int.Parse(product.Substring("cash".Length)));
		}
	}

	void showMessage(string strMsg)
	{
		tmStoreMsg.text = "Sorry!\n" + strMsg;
		showPopup(popupStoreMessage);
	}

	void showPopup(GameObject goPopup)
	{
		// The popup's parent is its holder, so the holder must be active first or the popup stays
		// hidden while it slides up from y 26.
		goPopup.transform.parent.gameObject.SetActive(true);
		iTween.MoveTo(goPopup, iTween.Hash("y", 1f, "time", popupOpenTime, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
	}

	void closePopup(GameObject goPopup)
	{
		// iTween calls doAnim on this object with the popup once the slide ends, so the holder
		// goes inactive only after the popup is off screen.
		iTween.MoveTo(goPopup, iTween.Hash("y", 26, "time", popupCloseTime, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "doAnim", "oncompleteparams", goPopup, "oncompletetarget", this.gameObject));
	}

	// The menu takes taps again once the store is closed
	void doAnim(GameObject obj)
	{
		obj.transform.parent.gameObject.SetActive(false);
		// Closing just the message popup while the store is open keeps blnPopup set; the menu
		// takes taps again only once the store's holder is off too.
		if (!goPopupStore.transform.parent.gameObject.activeSelf)
		{
			objMenu.blnPopup = false;
		}
	}
}
