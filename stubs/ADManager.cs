// Stand-in for the game's gateway to its ad and publisher services (interstitial ads, a rewarded video,
// the customer-service page and the privacy policy), which are not rebuilt: each call logs what it would show.
using UnityEngine;

public class ADManager
{
	public static ADManager instance = new ADManager();

	// An interstitial ad.
	public void ShowChaPing()
	{
		Debug.Log("ADManager: interstitial ad");
	}

	// An interstitial ad over a panel.
	public void OnPanelCha()
	{
		Debug.Log("ADManager: interstitial ad over the panel");
	}

	// A rewarded video: once played, the menu rewards the player.
	public void GameVideo()
	{
		Debug.Log("ADManager: rewarded video played");
		Object.FindObjectOfType<MenuUI>().GameVideoCallBack();
	}

	// The customer-service page.
	public void KeFu()
	{
		Debug.Log("ADManager: customer-service page");
	}

	// The privacy policy.
	public void YinSi()
	{
		Debug.Log("ADManager: privacy policy page");
	}
}
