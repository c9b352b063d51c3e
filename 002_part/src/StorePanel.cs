/*
 * Shows the coin store. Each bundle button logs its choice, starts the matching InAppPurchases
 * call and closes the store by popping it off MenuManager's stack; the cross button closes it
 * without buying.
 */
using UnityEngine;

public class StorePanel : BaseMenu {

	// Use this for initialization
	void Start () {
		UniversalAnalytics.LogScreenView("Store");
	}

	public void OnCrossButtonClicked()
	{
		MenuManager.Instance.PopMenu();
	}


	public void OnCoinsStackButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, "IAP_ITEM_SELECTED", "IAP_COINS_BUNDLE1", 0);

		// The pop follows the purchase call directly, with no check of its outcome.
		InAppPurchases.Instance.purchaseCoinsBundle1();
		MenuManager.Instance.PopMenu();
	}

	public void OnCoinsBagButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, "IAP_ITEM_SELECTED", "IAP_COINS_BUNDLE2", 0);
		
		InAppPurchases.Instance.purchaseCoinsBundle2();
		MenuManager.Instance.PopMenu();
	}

	public void OnCoinsChestButtonClicked()
	{
		UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_INAPP, "IAP_ITEM_SELECTED", "IAP_COINS_BUNDLE3", 0);
		
		InAppPurchases.Instance.purchaseCoinsBundle3();
		MenuManager.Instance.PopMenu();
	}
}
