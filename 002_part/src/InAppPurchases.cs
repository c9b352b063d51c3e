using UnityEngine;

/// <summary>
/// Coin bundles bought through the app store's billing; coins are given only for a paid purchase.
/// </summary>
public class InAppPurchases : Singleton<InAppPurchases>
{
    #region -- COINS BUNDLES --

    public void purchaseCoinsBundle1()
    {
        PurchaseCoins("coins_bundle_1", 500);
    }

    public void purchaseCoinsBundle2()
    {
        PurchaseCoins("coins_bundle_2", 1500);
    }

    public void purchaseCoinsBundle3()
    {
        PurchaseCoins("coins_bundle_3", 5000);
    }

    // Method to ask billing for a product and pay out its coins
    private void PurchaseCoins(string productId, int coins)
    {
        if (Billing.Purchase(productId))
            Singleton<GameManager>.Instance.player.UpdatePlayerScore(coins);
    }
    #endregion
}
