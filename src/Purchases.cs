/*
 * Handles Unity IAP purchase callbacks. A completed product is matched by its id string and turned
 * into a NoAds PlayerPrefs flag or a coin or crystal grant through the CoinsAndCrystals on the
 * same object, and an Alert then reports success. A failed purchase logs the reason and shows a
 * failure alert.
 */
using UnityEngine;
using UnityEngine.Purchasing;

[RequireComponent(typeof(CoinsAndCrystals))]
public class Purchases : MonoBehaviour
{
    CoinsAndCrystals CoinsCrystals;
    [SerializeField] private Alert Alert;

    private void Start()
    {
        CoinsCrystals = GetComponent<CoinsAndCrystals>();
    }

    public void OnPurchaseComplete(Product product)
    {
        if(product.definition.id == "no_ads")
        {
            PlayerPrefs.SetInt("NoAds", 1);
            Debug.Log("No Ads Purchase Complete");
        }
        else if (product.definition.id == "coins_500")
        {
            // Coin grants are ten times the number in the id: coins_500 adds 5000 coins and
            // coins_10000 adds 100000.
            CoinsCrystals.AddCoins(5000, true);
        }
        else if (product.definition.id == "coins_1000")
        {
            CoinsCrystals.AddCoins(10000, true);
        }
        else if (product.definition.id == "coins_3000")
        {
            CoinsCrystals.AddCoins(30000, true);
        }
        else if (product.definition.id == "coins_5000")
        {
            CoinsCrystals.AddCoins(50000, true);
        }
        else if (product.definition.id == "coins_10000")
        {
            CoinsCrystals.AddCoins(100000, true);
        }

        else if (product.definition.id == "crystals_1000")
        {
            // Crystal ids grant exactly the number they name.
            CoinsCrystals.AddCrystals(1000, true);
        }
        else if (product.definition.id == "crystals_2000")
        {
            CoinsCrystals.AddCrystals(2000, true);
        }
        else if (product.definition.id == "crystals_6000")
        {
            CoinsCrystals.AddCrystals(6000, true);
        }
        else if (product.definition.id == "crystals_10000")
        {
            CoinsCrystals.AddCrystals(10000, true);
        }
        else if (product.definition.id == "crystals_20000")
        {
            CoinsCrystals.AddCrystals(20000, true);
        }

        // An id that matches no branch still reaches this log and the success alert without
        // granting anything.
        Debug.Log($"{product.definition.id} Purchase Complete");

        Alert.ShowAlert("The purchase was successful!");
        // AddCoins and AddCrystals already refreshed the texts because they were passed true, so
        // this is a second refresh.
        if(product.definition.id != "no_ads")
            CoinsCrystals.UpdateTexts();
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log($"{product.definition.id} failed to buy: " + reason.ToString());
        Alert.ShowAlert("Failure. Purchase canceled.");
    }
}
