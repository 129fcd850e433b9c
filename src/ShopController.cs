/*
 * Spends crystals on three chest types and converts coins to crystals, reporting each outcome
 * through the Alert held by UnitsUpgrade. Chest prices come in from the button event, and only the
 * balance changes here.
 */
using UnityEngine;

public class ShopController : MonoBehaviour
{
    [SerializeField] private CoinsAndCrystals CoinsAndCrystals;
    [SerializeField] private UnitsUpgrade UnitsUpgrade;

    public void GreatChestButton(int price)
    {
        // TryBuyForCrystals deducts and saves on success, so a true result means the crystals are
        // already spent.
        if (CoinsAndCrystals.TryBuyForCrystals(price))
        {
            UnitsUpgrade.Alert.ShowAlert("You bought GreatChest");
        }
        else
        {
            UnitsUpgrade.Alert.ShowAlert("You do not can buy GreatChest\nNot enough Crystals to buy!");
        }
    }
    public void MagicalChestButton(int price)
    {
        if (CoinsAndCrystals.TryBuyForCrystals(price))
        {
            UnitsUpgrade.Alert.ShowAlert("You bought MagicalChest");
        }
        else
        {
            UnitsUpgrade.Alert.ShowAlert("You do not can buy MagicalChest\nNot enough Crystals to buy!");
        }
    }
    public void MythicalChestButton(int price)
    {
        if (CoinsAndCrystals.TryBuyForCrystals(price))
        {
            UnitsUpgrade.Alert.ShowAlert("You bought MythicalChest");
        }
        else
        {
            UnitsUpgrade.Alert.ShowAlert("You do not can buy MythicalChest\nNot enough Crystals to buy!");
        }
    }


    public void BuyCrystals()
    {
        // The rate is fixed: 100 coins buy 50 crystals. The coins are deducted and committed
        // before the crystals are added in a second commit.
        if (CoinsAndCrystals.TryBuyForCoins(100))
        {
            CoinsAndCrystals.AddCrystals(50, true);
        }
        else
        {
            UnitsUpgrade.Alert.ShowAlert("Not enough coins to buy!");
        }
    }
}
