/*
 * Drives the menu scene as a player would. Each case launches the game on its own save folder,
 * sends named button and field commands through Do, and checks the shown texts, the active
 * windows, PlayerPrefs and the Player, Units and SelectedUnits saves. The cases cover the
 * first-launch wallet and lineup, the nickname, window navigation, volume, the shop and store,
 * unit info, upgrades, unlocks and lineup swaps, the admin helpers, the tutorial, the level-ten
 * dialog and loading into battle. Launch can be called again to restart on the same saves, and the
 * nickname and dialog cases rely on this.
 */
using System.Linq;
using CI.QuickSave;
using Example;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void FirstLaunchGrantsWalletAndStarterLineup()
    {
        Launch();

        // A new save starts with 500 coins, 500 crystals, level 1 and the name window open.
        Assert.Equal("500", Text("TextCoinsCount"));
        Assert.Equal("500", Text("TextCrystalsCount"));
        Assert.Equal("1", Text("TextLevelNumber"));
        Assert.True(Find("EnterNameWindow").activeSelf);
        // The first eight unit rows are owned at level 1 and fill the selected slots in the same
        // order. The Dragon is not owned, and its button is locked.
        for (int i = 0; i < 8; i++)
        {
            Assert.Equal(1, Save("Units").Read<UnitSave>(Scenes.Units[i].Name).Level);
            Assert.Equal(Scenes.Units[i].Name, Save("SelectedUnits").Read<string>($"Selected_{i}"));
        }
        Assert.False(Save("Units").Exists("Dragon"));
        Assert.True(Find("DisabledUnitsButtons8").GetComponent<UnitButton>().isLocked);
    }

    [Fact]
    public void NicknameIsShownAndKept()
    {
        Launch();
        Do("MenuController", "EnterNameFieldValueChanged", "Alice Smith");
        Do("MenuNavigationButtons", "CloseEnterNameWindow");
        Assert.Equal("Alice Smith", Text("TextNickname"));

        // A second launch on the same saves shows the stored name and keeps the name window
        // closed.
        Launch();
        Assert.Equal("Alice Smith", Text("TextNickname"));
        Assert.False(Find("EnterNameWindow").activeSelf);
    }

    [Fact]
    public void EachWindowOpensAloneAndBackReturns()
    {
        Launch();
        var windows = new[] { ("ButtonPlayerProfile", "PlayerRatingWindow"), ("ButtonArmy", "UnitsWindow"), ("ButtonShop", "ShopWindow"), ("ButtonSettings", "SettingsWindow"), ("ButtonFreeChest", "FreeChestWindow") };
        foreach (var (button, window) in windows)
        {
            Do("MenuNavigationButtons", button);
            // Only the window just opened may be active. Each opening also hides the main screen
            // and lifts the coins panel to y 485, and Back lowers it again to 330.
            Assert.Equal(new[] { window }, windows.Select(w => w.Item2).Where(w => Find(w).activeSelf));
            Assert.False(Find("MainScreenWindow").activeSelf);
            Assert.Equal(485, ((RectTransform)Find("CoinsTransform").transform).anchoredPosition.y);
        }

        Do("MenuNavigationButtons", "ButtonBack");
        Assert.DoesNotContain(windows, w => Find(w.Item2).activeSelf);
        Assert.True(Find("MainScreenWindow").activeSelf);
        Assert.Equal(330, ((RectTransform)Find("CoinsTransform").transform).anchoredPosition.y);
    }

    [Fact]
    public void SliderSavesVolumeAndSetsAudioSource()
    {
        Launch();
        Do("MenuNavigationButtons", "ButtonSettings");
        // The Sound value lands in PlayerPrefs and on the Sound source. Music is checked only on
        // its source.
        Do("SliderSound", "value", "0.3");
        Do("SliderMusic", "value", "0.6");

        Assert.Equal(0.3f, PlayerPrefs.GetFloat("Sound"));
        Assert.Equal(0.3f, Find("Sound").GetComponent<AudioSource>().volume);
        Assert.Equal(0.6f, Find("Music").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void ShopSellsChestsAndCrystalsOnlyWhenAffordable()
    {
        Launch();
        Do("MenuNavigationButtons", "ButtonShop");
        // The great chest costs 100 crystals, leaving 400. That is too few for the 600 mythical
        // chest, and the failed buy charges nothing.
        Do("ShopController", "GreatChestButton", "100");
        Assert.Equal("You bought GreatChest", Text("textMessageComponent"));
        Do("ShopController", "MythicalChestButton", "600");
        Assert.Equal("You do not can buy MythicalChest\nNot enough Crystals to buy!", Text("textMessageComponent"));
        Assert.Equal("400", Text("TextCrystalsCount"));

        // BuyCrystals trades 100 coins for 50 crystals, so 500 coins and 400 crystals become 400
        // and 450.
        Do("ShopController", "BuyCrystals");
        Assert.Equal("400", Text("TextCoinsCount"));
        Assert.Equal("450", Text("TextCrystalsCount"));
        // A negative admin amount drops coins to 50, below the 100 a crystal purchase needs. The
        // refused purchase then leaves both saved amounts as they were.
        Do("UnitsUpgrade", "AdminAddCoinsButton", "-350");
        Do("ShopController", "BuyCrystals");
        Assert.Equal("Not enough coins to buy!", Text("textMessageComponent"));
        Assert.Equal(50, Save("Player").Read<long>("Coins"));
        Assert.Equal(450, Save("Player").Read<long>("Crystals"));
    }

    [Fact]
    public void StoreRefusesUntilTheTestMakesItPay()
    {
        Launch();
        Do("MenuNavigationButtons", "ButtonShop");
        // The store refuses purchases until IAPButton.storePays is set, and a refusal leaves the
        // coins at 500.
        Do("coins_500", "Purchase");
        Assert.Equal("Failure. Purchase canceled.", Text("textMessageComponent"));
        Assert.Equal("500", Text("TextCoinsCount"));

        IAPButton.storePays = true;
        Do("coins_500", "Purchase");
        Do("no_ads", "Purchase");
        // coins_500 adds 5000 coins, taking 500 to 5500, and no_ads sets the NoAds flag.
        Assert.Equal("5500", Text("TextCoinsCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
        Assert.Equal("The purchase was successful!", Text("textMessageComponent"));
    }

    [Fact]
    public void UnitInfoShowsSavedStatsOrLockedLevelOneFigures()
    {
        Launch();
        Do("MenuNavigationButtons", "ButtonArmy");
        // Button 0 holds the owned Swordsman. The panel shows its stats, its next-level gains and
        // a 100-coin upgrade price, with the button enabled.
        Do("DisabledUnitsButtons0", "Click");
        Do("UnitsUpgrade", "InfoOrUpgradeUnit");
        Assert.Equal(new[] { "Swordsman", "Level 1", "20", "+5", "120", "+24", "5", "3s", "100" },
            new[] { "UpgradeUnitName", "UpgradeUnitLevel", "TextDamage", "TextDamageAfterUpgrade", "TextHeart", "TextHeartAfterUpgrade", "TextSpeed", "TextTime", "UpgradePriceText" }.Select(Text));
        Assert.True(Find("UpgradePriceButton").GetComponent<Button>().interactable);

        // Button 9 holds the unowned Titan. It shows level-one figures and a 2000-coin price,
        // while upgrading stays disabled.
        Do("DisabledUnitsButtons9", "Click");
        Do("UnitsUpgrade", "InfoOrUpgradeUnit");
        Assert.Equal(new[] { "Titan", "Level 1", "60", "600", "2000 c." }, new[] { "UpgradeUnitName", "UpgradeUnitLevel", "TextDamage", "TextHeart", "TextPrice" }.Select(Text));
        Assert.False(Find("UpgradePriceButton").GetComponent<Button>().interactable);
    }

    [Fact]
    public void UpgradeTakesGrowingPriceAndSavesStats()
    {
        Launch();
        Do("MenuNavigationButtons", "ButtonArmy");
        Do("DisabledUnitsButtons0", "Click");
        Do("UnitsUpgrade", "InfoOrUpgradeUnit");
        // Three upgrades cost 100, 150 and 225 coins, each 1.5 times the last, so 500 falls to
        // 400, 250 and 25. The next price, 337.5, is shown as 338 and is more than the 25 left.
        foreach (string coins in new[] { "400", "250", "25" })
        {
            Do("UnitsUpgrade", "UpgradeButton");
            Assert.Equal(coins, Text("TextCoinsCount"));
        }
        Do("UnitsUpgrade", "UpgradeButton");
        Assert.Equal("You don't have enough coins!", Text("textMessageComponent"));

        UnitSave swordsman = Save("Units").Read<UnitSave>("Swordsman");
        // The third upgrade saves level 4 with its damage and heart and clears the card count.
        // Both the owned-unit button and the lineup button show the new level.
        Assert.Equal((4, 40, 208, 0), (swordsman.Level, swordsman.Damage, swordsman.Heart, swordsman.CardCount));
        Assert.Equal("Level 4", Text("DisabledUnitsButtons0.TextLevel"));
        Assert.Equal("Level 4", Text("SelectedUnitButtons0.TextLevel"));
        Assert.Equal("338", Text("UpgradePriceText"));
    }

    [Fact]
    public void UnlockTakesCrystalsOnlyWhenAffordable()
    {
        Launch();
        Do("MenuNavigationButtons", "ButtonArmy");
        Do("DisabledUnitsButtons8", "Click");
        // Unlocking the Dragon costs 400 crystals, taking 500 to 100. The Titan is then
        // unaffordable, so it is neither charged nor saved.
        Assert.Equal("Buy 400", Text("SelectOrUnselectButton.Text"));
        Do("UnitsUpgrade", "SelectOrCloseUnit");
        Assert.Equal("100", Text("TextCrystalsCount"));
        Assert.Equal(1, Save("Units").Read<UnitSave>("Dragon").Level);
        Assert.Equal("Unlocked", Text("DisabledUnitsButtons8.TextCardCount"));

        Do("DisabledUnitsButtons9", "Click");
        Do("UnitsUpgrade", "SelectOrCloseUnit");
        Assert.Equal("Not enough Crystals to buy!", Text("textMessageComponent"));
        Assert.False(Save("Units").Exists("Titan"));
        Assert.Equal("100", Text("TextCrystalsCount"));
    }

    [Fact]
    public void LineupTakesUnitOrSwapsOneAlreadyIn()
    {
        Launch();
        Do("MenuNavigationButtons", "ButtonArmy");
        // Buying the Dragon, selecting it and then tapping slot 3 puts it in that slot.
        Do("DisabledUnitsButtons8", "Click");
        Do("UnitsUpgrade", "SelectOrCloseUnit");
        Do("DisabledUnitsButtons8", "Click");
        Do("UnitsUpgrade", "SelectOrCloseUnit");
        Do("SelectedUnitButtons3", "Click");
        // Selecting the Archer, which is already in the lineup, raises the slot-picking animator.
        // Tapping slot 0 lowers it and swaps the two, moving the Swordsman into slot 1.
        Do("DisabledUnitsButtons1", "Click");
        Do("UnitsUpgrade", "SelectOrCloseUnit");
        Assert.True(Find("ApgradeAnimator").GetComponent<Animator>().GetBool("Enabled"));
        Do("SelectedUnitButtons0", "Click");
        Assert.False(Find("ApgradeAnimator").GetComponent<Animator>().GetBool("Enabled"));

        Assert.Equal(new[] { "Archer", "Swordsman", "Spearman", "Dragon" }, Enumerable.Range(0, 4).Select(i => Save("SelectedUnits").Read<string>($"Selected_{i}")));
        Assert.Equal("Dragon", Find("SelectedUnitButtons3").GetComponent<UnitButton>().ThisUnit.UnitName);
        Assert.Equal("Swordsman", Find("SelectedUnitButtons1").GetComponent<UnitButton>().ThisUnit.UnitName);
    }

    [Fact]
    public void AdminButtonsAddCardsAndCoinsAndClearPrefs()
    {
        Launch();
        // The admin card button leaves card counts of 2, 2 and 1 on the first three units. The
        // coin button adds its amount without touching crystals.
        Do("UnitsUpgrade", "AdminAddCardsButton");
        Do("UnitsUpgrade", "AdminAddCoinsButton", "1000");
        Assert.Equal(2, Save("Units").Read<UnitSave>("Swordsman").CardCount);
        Assert.Equal(2, Save("Units").Read<UnitSave>("Archer").CardCount);
        Assert.Equal(1, Save("Units").Read<UnitSave>("Spearman").CardCount);
        Assert.Equal("1500", Text("TextCoinsCount"));
        Assert.Equal(500, Save("Player").Read<long>("Crystals"));

        // RemoveAllKeys clears PlayerPrefs and writes the save folder path to the console, which
        // Log captures.
        Do("UnitsUpgrade", "RemoveAllKeys");
        Assert.False(PlayerPrefs.HasKey("CurrentLevel"));
        Assert.Contains(QuickSaveGlobalSettings.StorageLocation, Log.ToString());
    }

    [Fact]
    public void TutorialFollowsThePlayersSteps()
    {
        Launch();
        // The first pop-up shows at launch. The shop visit, the closed alert and three manual
        // steps bring step 4 up when the army window opens.
        Assert.True(Find("popUps0").activeSelf);
        Do("MenuNavigationButtons", "ButtonShop");
        Do("ShopController", "MythicalChestButton", "600");
        Do("Alert", "HideAlert");
        Do("TutorialManager", "ShowNextPopUp");
        Do("TutorialManager", "ShowNextPopUp");
        Do("TutorialManager", "ShowNextPopUp");
        Do("MenuNavigationButtons", "ButtonArmy");
        Assert.True(Find("popUps4").activeSelf);
        Do("TutorialManager", "CheckTutorialOnScroll");
        // Scrolling and tapping unit 0 bring up step 6. Selecting the unit then hides the tutorial
        // canvas and every pop-up from 0 to 13.
        Do("DisabledUnitsButtons0", "Click");
        Assert.True(Find("popUps6").activeSelf);
        Do("UnitsUpgrade", "SelectOrCloseUnit");
        Assert.False(Find("canvas").activeSelf);
        Assert.DoesNotContain(Enumerable.Range(0, 14), i => Find("popUps" + i).activeSelf);

        // Step 7 shows once the next alert is closed, not when it opens.
        Do("MenuNavigationButtons", "ButtonShop");
        Do("ShopController", "MythicalChestButton", "600");
        Assert.False(Find("popUps7").activeSelf);
        Do("Alert", "HideAlert");
        Assert.True(Find("popUps7").activeSelf);
    }

    [Fact]
    public void ReviewIsAskedForAtLevelTenOnly()
    {
        // The two launches differ only in the stored level, and 0.1 s is allowed for the dialog
        // message to reach the log.
        PlayerPrefs.SetInt("CurrentLevel", 9);
        Launch();
        Host.Run(0.1f);
        Assert.DoesNotContain("Review dialog shown", Log.ToString());

        PlayerPrefs.SetInt("CurrentLevel", 10);
        Launch();
        Host.Run(0.1f);
        Assert.Contains("Review dialog shown", Log.ToString());
    }

    [Fact]
    public void BattleButtonShowsLoadingAndKeepsUnitTable()
    {
        Launch();
        AllUnitsInfo table = Object.FindObjectOfType<AllUnitsInfo>();
        // While the menu is still loaded, each frame records the progress text. It steps through
        // 0, 33, 66 and 100 percent before the battle scene takes over.
        Do("MenuNavigationButtons", "ButtonBattle");
        string shown = "";
        while (Host.SceneName == "Menu")
        {
            shown += Text("TEXT_LoadingProgress") + ";";
            Host.Frame();
        }
        Assert.Equal("Loading... 0%;Loading... 33%;Loading... 66%;Loading... 100%;", shown);
        Assert.Equal("Test_Playground", Host.SceneName);
        // The AllUnitsInfo found in the menu must be the same instance the battle's GameManager
        // holds, so the unit table survives the scene change.
        Assert.Same(table, Object.FindObjectOfType<GameManager>().AllUnitsInfo);
    }
}
