/*
 * Keeps the player's coin and crystal balances as long values in a QuickSave store named "Player"
 * and mirrors them into two UI texts. Each change reads the current value with a new reader,
 * writes the new total with a writer and commits it. UpdateTexts then reads the store again.
 * Purchases and ShopController call the add and buy methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsAndCrystals : MonoBehaviour
{
    [SerializeField] private Text TextCoinsCount;
    [SerializeField] private Text TextCrystalsCount;
    [SerializeField] private bool NeedUpdateTextsOnStart;

    void Start()
    {
        if (NeedUpdateTextsOnStart)
        {
            UpdateTexts();
        }
    }

    public void UpdateTexts()
    {
        var saveFile = CI.QuickSave.QuickSaveReader.Create("Player", SaveSettings.GetSaveSettings());

        // A missing key leaves that text unchanged instead of showing zero.
        if (saveFile.Exists("Coins"))
        {
            TextCoinsCount.text = saveFile.Read<long>("Coins").ToString();
        }

        if (saveFile.Exists("Crystals"))
        {
            TextCrystalsCount.text = saveFile.Read<long>("Crystals").ToString();
        }
    }

    public void AddCoins(long count, bool needUpdateText)
    {
        var writer = CI.QuickSave.QuickSaveWriter.Create("Player", SaveSettings.GetSaveSettings());

        // Example: 200 stored coins plus a count of 50 writes 250.
        long coins = CI.QuickSave.QuickSaveReader.Create("Player", SaveSettings.GetSaveSettings()).Read<long>("Coins") + count;
        writer.Write("Coins", coins);
        writer.Commit();
        // With false, the texts keep their old values until something calls UpdateTexts.
        if (needUpdateText)
        {
            UpdateTexts();
        }
    }

    public void AddCrystals(long count, bool needUpdateText)
    {
        var writer = CI.QuickSave.QuickSaveWriter.Create("Player", SaveSettings.GetSaveSettings());

        long crystals = CI.QuickSave.QuickSaveReader.Create("Player", SaveSettings.GetSaveSettings()).Read<long>("Crystals") + count;
        writer.Write("Crystals", crystals);
        writer.Commit();

        if (needUpdateText)
        {
            UpdateTexts();
        }
    }

    public bool TryBuyForCoins(long price)
    {
        var writer = CI.QuickSave.QuickSaveWriter.Create("Player", SaveSettings.GetSaveSettings());

        long coins = CI.QuickSave.QuickSaveReader.Create("Player", SaveSettings.GetSaveSettings()).Read<long>("Coins");
        // An equal balance is enough: 100 coins with a price of 100 leaves 0. A smaller balance
        // returns false and writes nothing.
        if (coins < price)
        {
            return false;
        }

        coins -= price;
        writer.Write("Coins", coins);
        writer.Commit();
        // Unlike AddCoins, a successful purchase always refreshes both texts.
        UpdateTexts();

        return true;
    }

    public bool TryBuyForCrystals(long price)
    {
        var writer = CI.QuickSave.QuickSaveWriter.Create("Player", SaveSettings.GetSaveSettings());

        long crystals = CI.QuickSave.QuickSaveReader.Create("Player", SaveSettings.GetSaveSettings()).Read<long>("Crystals");
        // The same rule as for coins: the balance must be at least the price, or nothing is
        // written.
        if (crystals < price)
        {
            return false;
        }

        crystals -= price;
        writer.Write("Crystals", crystals);
        writer.Commit();
        UpdateTexts();

        return true;
    }

}
