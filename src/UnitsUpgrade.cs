/*
 * Runs the unit collection and upgrade screen, keeping UI buttons in step with three QuickSave
 * containers: "Units" (a UnitSave per unit, keyed by its sprite name), "SelectedUnits" (keys
 * Selected_0 onward holding unit names) and "Player" (coins and crystals). Start links the buttons
 * back here and calls UnitsPreparation, which seeds saves on first run and builds collection and
 * slot buttons from the unit table. UnitButtonClicked records CurrentUnitButton and opens the
 * control menu; SelectOrCloseUnit, InfoOrUpgradeUnit and UpgradeButton then act on that button, so
 * it must be set first. Unlocks and upgrades rewrite the save, then refresh the buttons showing
 * that unit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CI.QuickSave;

public class UnitsUpgrade : MonoBehaviour
{
    [Header("Links")]
    public Sprite noneUnitSprite; 
    /// <summary>
    /// Context menu opened by UnitButtonClicked and closed by the menu actions; its isOpened flag
    /// lets a second click on the same button close it.
    /// </summary>
    [SerializeField] UnitControllMenu ControllMenu;
    public Alert Alert;
    /// <summary>
    /// Line-up slot buttons; UnitsPreparation fills exactly 8 of them, and on first run the array
    /// length decides how many table units start unlocked and selected.
    /// </summary>
    [SerializeField] UnitButton[] SelectedUnitButtons;
    /// <summary>
    /// Rebuilt by UnitsPreparation from DisabledUnitsButtons in unit-table order, so entries 0 and
    /// 1 are the first two table units.
    /// </summary>
    [SerializeField] List<UnitButton> UnitsButtons;
    /// <summary>
    /// Indexed in step with AllUnitsInfo.UnitsInfo, so it needs at least as many entries as the
    /// table.
    /// </summary>
    [SerializeField] UnitButton[] DisabledUnitsButtons; //for set locked units uiButtons
    /// <summary>
    /// Its "Enabled" bool marks that a collection unit is waiting to be placed in a slot; its
    /// "Show" and "Hide" triggers open and close the upgrade window.
    /// </summary>
    [SerializeField] Animator ApgradeAnimator;

    [Header("UnitInfo")]
    [SerializeField] Image UpgradeUnitImage; 
    [SerializeField] Text UpgradeUnitName; 
    [SerializeField] Text UpgradeUnitLevel;
    [SerializeField] Text TextDamage; 
    [SerializeField] Text TextDamageAfterUpgrade;
    [SerializeField] Text TextHeart; 
    [SerializeField] Text TextHeartAfterUpgrade;
    [SerializeField] Text TextSpeed;
    [SerializeField] Text TextTime;
    [SerializeField] Text TextPrice;
    [SerializeField] Text UpgradePriceText;
    [SerializeField] Button UpgradePriceButton;

    [Header("Upgrade Start Price")]
    [SerializeField] CoinsAndCrystals CoinsCrystals;
    /// <summary>
    /// Upgrade price at level 1; GetPrice multiplies it by 1.5 for each level above that.
    /// </summary>
    [SerializeField] int StartPriceForUpgrade;
    [SerializeField] int StartBuyPrice;
    /// <summary>
    /// Fraction of the current value added on each upgrade, rounded up: damage 10 with 0.25 gains
    /// ceil(2.5) = 3, becoming 13.
    /// </summary>
    [SerializeField] float UpgradeDamage_COEF;
    [SerializeField] float UpgradeHeart_COEF;

    /// <summary>
    /// Unit table found in Start; its entries are matched to saves and buttons by UnitSprite.name,
    /// which is also the save key.
    /// </summary>
    private AllUnitsInfo AllUnitsInfo;

    /// <summary>
    /// True after SelectOrCloseUnit picks an unlocked collection unit; the next UnitButtonClicked
    /// either places that unit in a slot or cancels.
    /// </summary>
    private bool isAnyButtonSelected = false;
    /// <summary>
    /// Button whose menu or upgrade window is open; the menu actions and UpgradeButton read it, so
    /// they rely on a click having set it.
    /// </summary>
    private UnitButton CurrentUnitButton;


    /// <summary>
    /// The back references must exist before any click, and UnitsPreparation reads AllUnitsInfo, so
    /// the lookup runs first.
    /// </summary>
    void Start()
    {
        AllUnitsInfo = FindObjectOfType<AllUnitsInfo>();

        for (int i = 0; i < SelectedUnitButtons.Length; i++)
        {
            SelectedUnitButtons[i].UnitsUpgrade = this;
        }

        for (int i = 0; i < DisabledUnitsButtons.Length; i++)
        {
            DisabledUnitsButtons[i].UnitsUpgrade = this;
        }

        UnitsPreparation();
        // Clears the save of a unit the table no longer holds; a listed unit keeps its save.
        if (!System.Array.Exists(AllUnitsInfo.UnitsInfo, unitInfo => unitInfo.UnitSprite.name == "Grunt")) DeleteUnit("Grunt");
    } 

    /// <summary>
    /// Removes that unit's entry from "Units" and commits at once; buttons are not rebuilt here.
    /// </summary>
    public void DeleteUnit(string UnitName)
    {
        QuickSaveWriter writer = QuickSaveWriter.Create("Units", SaveSettings.GetSaveSettings());
        writer.Delete(UnitName);
        writer.Commit();
    }

    /// <summary>
    /// Writes a level-1 save (1 card of 2, table damage and health) for the table entry whose
    /// sprite name matches, commits, rebuilds the buttons and returns the name; with no match
    /// nothing is written and null comes back, which SelectOrCloseUnit treats as a failed purchase.
    /// </summary>
    public string UnlockNewUnit(string UnitName)
    { 
        QuickSaveWriter writer = QuickSaveWriter.Create("Units", SaveSettings.GetSaveSettings());
        for (int i = 0; i < AllUnitsInfo.UnitsInfo.Length; i++)
        {
           if (AllUnitsInfo.UnitsInfo[i].UnitSprite.name == UnitName)
           {
               UnitSave unitSave = new UnitSave();
               unitSave.CardCountMax = 2;
               unitSave.CardCount = 1;
               unitSave.Level = 1;
               unitSave.Damage = AllUnitsInfo.UnitsInfo[i].lvl1_damage;
               unitSave.Heart = AllUnitsInfo.UnitsInfo[i].lvl1_heart;
               writer.Write(AllUnitsInfo.UnitsInfo[i].UnitSprite.name, unitSave);
               writer.Commit();

               // UnitsPreparation appends to UnitsButtons, so the list must be emptied first or
               // every button would be listed twice.
               UnitsButtons.Clear();
               UnitsPreparation();
               return AllUnitsInfo.UnitsInfo[i].UnitSprite.name;
           }
        }

        return null;
    }

    /// <summary>
    /// Seeds first-run data, then appends one collection button per table entry to UnitsButtons and
    /// fills the 8 slots; callers after Start must clear UnitsButtons first.
    /// </summary>
    private void UnitsPreparation()
    {
        QuickSaveWriter writer = QuickSaveWriter.Create("Units", SaveSettings.GetSaveSettings());
        QuickSaveWriter selectedUnitsWriter = QuickSaveWriter.Create("SelectedUnits", SaveSettings.GetSaveSettings());
        QuickSaveWriter playerSaveWriter = QuickSaveWriter.Create("Player", SaveSettings.GetSaveSettings());

        // The flag lives in PlayerPrefs while the data lives in QuickSave files, so clearing
        // PlayerPrefs alone makes the next call rewrite the starting coins, crystals, units and
        // selection.
        if (!PlayerPrefs.HasKey("FirstSaveComplete"))
        {
            playerSaveWriter.Write("Coins", 500L);
            playerSaveWriter.Write("Crystals", 500L);
            playerSaveWriter.Commit();

            // Slot i receives table entry i, e.g. with 8 slots the first 8 table units start
            // unlocked at level 1 and selected in table order; the table needs at least as many
            // entries as slots.
            for (int i = 0; i < SelectedUnitButtons.Length; i++)
           {
               UnitSave unitSave = new UnitSave();
               unitSave.CardCountMax = 2;
               unitSave.CardCount = 1;
               unitSave.Level = 1;
               unitSave.Damage = AllUnitsInfo.UnitsInfo[i].lvl1_damage;
               unitSave.Heart = AllUnitsInfo.UnitsInfo[i].lvl1_heart;
               writer.Write(AllUnitsInfo.UnitsInfo[i].UnitSprite.name, unitSave);
               selectedUnitsWriter.Write($"Selected_{i}", AllUnitsInfo.UnitsInfo[i].UnitSprite.name);
           }
           writer.Commit();
           selectedUnitsWriter.Commit();
           
           // Set only after both commits, so a run that stops before this point seeds again next
           // time.
           PlayerPrefs.SetInt("FirstSaveComplete", 1);
        }

        var reader = QuickSaveReader.Create("Units", SaveSettings.GetSaveSettings());
        var selectedUnitsReader = QuickSaveReader.Create("SelectedUnits", SaveSettings.GetSaveSettings());

        for(int i = 0; i < AllUnitsInfo.UnitsInfo.Length; i++)
        {
            DisabledUnitsButtons[i].gameObject.SetActive(true);
            // A save entry means the unit is unlocked; without one the button is shown locked with
            // the table price.
            if (reader.Exists(AllUnitsInfo.UnitsInfo[i].UnitSprite.name))
            {
               UnitSave unitSave = reader.Read<UnitSave>(AllUnitsInfo.UnitsInfo[i].UnitSprite.name);
               DisabledUnitsButtons[i].SetInfo(false, AllUnitsInfo.UnitsInfo[i].UnitSprite.name, unitSave.Level, AllUnitsInfo.UnitsInfo[i].UnitSprite, unitSave.CardCount, unitSave.CardCountMax);
               DisabledUnitsButtons[i].Speed = AllUnitsInfo.UnitsInfo[i].Speed;
               DisabledUnitsButtons[i].Time = AllUnitsInfo.UnitsInfo[i].Time;
               DisabledUnitsButtons[i].Price = AllUnitsInfo.UnitsInfo[i].Price;
            }
            else
            {
                DisabledUnitsButtons[i].LockUnit(AllUnitsInfo.UnitsInfo[i].UnitSprite.name, AllUnitsInfo.UnitsInfo[i].UnitSprite, AllUnitsInfo.UnitsInfo[i].Price);
            }

            UnitsButtons.Add(DisabledUnitsButtons[i]);
        }

        // Fixed at 8 slots whatever the array length; an empty stored name clears the slot,
        // otherwise the slot is filled from that unit's save and its table entry.
        for (int i = 0; i < 8; i++)
        {
           SelectedUnitButtons[i].SelectedUnitNumber = i;
           string unitName = selectedUnitsReader.Read<string>($"Selected_{i}");
           if (unitName == "") SelectedUnitButtons[i].Clear();
           else
           {
               UnitSave unitSave = reader.Read<UnitSave>(unitName);
               for (int j = 0; j < AllUnitsInfo.UnitsInfo.Length; j++)
               {
                   if (AllUnitsInfo.UnitsInfo[j].UnitSprite.name == unitName)
                   {
                       SelectedUnitButtons[i].SetInfo(false, unitName, unitSave.Level, AllUnitsInfo.UnitsInfo[j].UnitSprite, unitSave.CardCount, unitSave.CardCountMax);
                       SelectedUnitButtons[i].Speed = AllUnitsInfo.UnitsInfo[j].Speed;
                       SelectedUnitButtons[i].Time = AllUnitsInfo.UnitsInfo[j].Time;
                       SelectedUnitButtons[i].Price = AllUnitsInfo.UnitsInfo[j].Price;
                   }
               }
           }
        }
    }

    /// <summary>
    /// Handles a click on any unit button in three stages: finishing or cancelling a pending
    /// placement, ignoring empty buttons, and toggling the control menu for the clicked button.
    /// </summary>
    public void UnitButtonClicked(bool isEmpty, bool isLocked, Transform parent = null, bool isSelectUnitBut = false, UnitButton unitButton = null)
    {
        // Places the pending unit into the clicked slot; if another slot already shows it, that
        // slot first takes the clicked slot's current unit so no unit appears twice, e.g. slots A,
        // B, C with C pending and slot 0 clicked end as C, B, A, saved as Selected_0 = C and
        // Selected_2 = A.
        if (isAnyButtonSelected && isSelectUnitBut)
        {
            QuickSaveWriter selectedUnitsWriter = QuickSaveWriter.Create("SelectedUnits", SaveSettings.GetSaveSettings());
            for (int i = 0; i < SelectedUnitButtons.Length; i++)
            {
               if (SelectedUnitButtons[i].ThisUnit.UnitName == CurrentUnitButton.ThisUnit.UnitName)
               {
                   // Must run before the clicked slot is overwritten, because it copies that
                   // slot's current unit.
                   SelectedUnitButtons[i].SetInfo(false, SelectedUnitButtons[unitButton.SelectedUnitNumber].ThisUnit.UnitName, SelectedUnitButtons[unitButton.SelectedUnitNumber].ThisUnit.UnitLevel, SelectedUnitButtons[unitButton.SelectedUnitNumber].ThisUnit.UnitSprite, SelectedUnitButtons[unitButton.SelectedUnitNumber].ThisUnit.CurrentCardCount, SelectedUnitButtons[unitButton.SelectedUnitNumber].ThisUnit.CardCountToUpgrade);
                   selectedUnitsWriter.Write($"Selected_{i}", SelectedUnitButtons[unitButton.SelectedUnitNumber].ThisUnit.UnitName);
                   break;
               }
            }
            selectedUnitsWriter.Write($"Selected_{unitButton.SelectedUnitNumber}", CurrentUnitButton.ThisUnit.UnitName);
            selectedUnitsWriter.Commit();

            SelectedUnitButtons[unitButton.SelectedUnitNumber].SetInfo(false, CurrentUnitButton.ThisUnit.UnitName, CurrentUnitButton.ThisUnit.UnitLevel, CurrentUnitButton.ThisUnit.UnitSprite, CurrentUnitButton.ThisUnit.CurrentCardCount, CurrentUnitButton.ThisUnit.CardCountToUpgrade);


            CurrentUnitButton = null;
            ApgradeAnimator.SetBool("Enabled", false);
            isAnyButtonSelected = false;
            return;
        }
        else if (isAnyButtonSelected && !isSelectUnitBut)
        {
            ApgradeAnimator.SetBool("Enabled", false);
            isAnyButtonSelected = false;
            CurrentUnitButton = null;
            return;
        }

        if (isEmpty) return;

        var needOpenMenu = true;

        // Clicking the same button while its menu is open closes the menu; any other click makes
        // the button current and opens the menu for it.
        if (CurrentUnitButton == unitButton && ControllMenu.isOpened)
        {
            ControllMenu.Close();
            needOpenMenu = false;
        }
        else
        {
            CurrentUnitButton = unitButton;
        }

        if (needOpenMenu == true) ControllMenu.Open(!isLocked, isLocked, isSelectUnitBut, parent, CurrentUnitButton.Price);
    }

    /// <summary>
    /// Clears only PlayerPrefs, removing the first-run flag; the QuickSave files stay, so the log
    /// reports their storage folder, which must be removed by hand for a full reset.
    /// </summary>
    public void RemoveAllKeys()
    {
        PlayerPrefs.DeleteAll();
        Debug.Log("Нужно удалить папку QuickSave по пути для полного очищения данных: \n" + QuickSaveGlobalSettings.StorageLocation);
    }

    /// <summary>
    /// Charges GetPrice for the current level in coins, then raises the level in the save and
    /// refreshes the window and each button showing that unit; a failed purchase only shows an
    /// alert.
    /// </summary>
    public void UpgradeButton()
    {
        var isBought = CoinsCrystals.TryBuyForCoins(GetPrice(CurrentUnitButton));
        // Tutorial step 9 is hidden whether or not the purchase succeeds.
        if (TutorialManager.current.GetIndex() == 9) TutorialManager.current.HidePopUp();
        if (isBought)
        {
            QuickSaveReader unitsReader = QuickSaveReader.Create("Units", SaveSettings.GetSaveSettings());
            UnitSave unitSave = unitsReader.Read<UnitSave>(CurrentUnitButton.ThisUnit.UnitSprite.name);
            // For example, 3 cards toward a threshold of 2 become 1 card toward 4; fewer cards are
            // all spent, and the count stays at 0.
            unitSave.CardCount = Mathf.Max(0, unitSave.CardCount - unitSave.CardCountMax);
            // Each upgrade doubles the card threshold: 2, 4, 8 and so on.
            unitSave.CardCountMax *= 2;
            unitSave.Damage += Mathf.CeilToInt(unitSave.Damage * UpgradeDamage_COEF);
            unitSave.Heart += Mathf.CeilToInt(unitSave.Heart * UpgradeHeart_COEF);
            unitSave.Level++;
            QuickSaveWriter unitsWriter = QuickSaveWriter.Create("Units", SaveSettings.GetSaveSettings());
            unitsWriter.Write(CurrentUnitButton.ThisUnit.UnitSprite.name, unitSave);
            unitsWriter.Commit();

            UpgradeUnitName.text = CurrentUnitButton.ThisUnit.UnitSprite.name;
            UpgradeUnitLevel.text = "Level " + unitSave.Level.ToString();
            TextDamage.text = unitSave.Damage.ToString();
            TextHeart.text = unitSave.Heart.ToString();
            // The plus labels preview the next upgrade, computed from the new values.
            TextDamageAfterUpgrade.text = "+" + Mathf.CeilToInt(unitSave.Damage * UpgradeDamage_COEF).ToString();
            TextHeartAfterUpgrade.text = "+" + Mathf.CeilToInt(unitSave.Heart * UpgradeHeart_COEF).ToString();

            // Stored on the button before GetPrice so the price shown is for the next upgrade.
            CurrentUnitButton.ThisUnit.UnitLevel = unitSave.Level;
            UpgradePriceText.text = GetPrice(CurrentUnitButton).ToString();

            // One unit can appear on both a collection button and a slot button, so both lists are
            // searched by sprite name and updated.
            for (int i = 0; i < UnitsButtons.Count; i++)
            {
                if (UnitsButtons[i].ThisUnit.UnitSprite.name == CurrentUnitButton.ThisUnit.UnitSprite.name)
                {
                    UnitsButtons[i].ThisUnit.CardCountToUpgrade = unitSave.CardCountMax;
                    UnitsButtons[i].ThisUnit.CurrentCardCount = unitSave.CardCount;
                    UnitsButtons[i].ThisUnit.UnitLevel = unitSave.Level;
                    UnitsButtons[i].SetButtonInfo();
                }
            }

            for (int i = 0; i < SelectedUnitButtons.Length; i++)
            {
                if (SelectedUnitButtons[i].ThisUnit.UnitSprite.name == CurrentUnitButton.ThisUnit.UnitSprite.name)
                {
                    SelectedUnitButtons[i].ThisUnit.CardCountToUpgrade = unitSave.CardCountMax;
                    SelectedUnitButtons[i].ThisUnit.CurrentCardCount = unitSave.CardCount;
                    SelectedUnitButtons[i].ThisUnit.UnitLevel = unitSave.Level;
                    SelectedUnitButtons[i].SetButtonInfo();
                }
            }
        }
        else
        {
            Alert.ShowAlert("You don't have enough coins!");
        }
    }

    /// <summary>
    /// Opens the upgrade window for CurrentUnitButton. Locked units have no save, so level-1
    /// damage, health, speed and time come from the table entry and the button's level is set to 1;
    /// unlocked units read their save. The upgrade button is disabled for locked units.
    /// </summary>
    public void InfoOrUpgradeUnit()
    {
        if (TutorialManager.current.GetIndex() == 8) TutorialManager.current.ShowNextPopUp();
        ControllMenu.Close();
        ApgradeAnimator.SetTrigger("Show");

        var unitsReader = QuickSaveReader.Create("Units", SaveSettings.GetSaveSettings());
        var unitSave = new UnitSave();
        if (CurrentUnitButton.isLocked == true)
        {
            for (int i = 0; i < AllUnitsInfo.UnitsInfo.Length; i++)
            {
                if (AllUnitsInfo.UnitsInfo[i].UnitSprite.name == CurrentUnitButton.ThisUnit.UnitSprite.name)
                {
                    unitSave.Damage = AllUnitsInfo.UnitsInfo[i].lvl1_damage;
                    unitSave.Heart = AllUnitsInfo.UnitsInfo[i].lvl1_heart;
                    unitSave.Level = 1;

                    CurrentUnitButton.ThisUnit.UnitLevel = 1;
                    CurrentUnitButton.Speed = AllUnitsInfo.UnitsInfo[i].Speed;
                    CurrentUnitButton.Time = AllUnitsInfo.UnitsInfo[i].Time;
                }
            }
        }
        else
        {
             unitSave = unitsReader.Read<UnitSave>(CurrentUnitButton.ThisUnit.UnitSprite.name);
        }

        UpgradeUnitImage.sprite = CurrentUnitButton.ThisUnit.UnitSprite;
        UpgradeUnitName.text = CurrentUnitButton.ThisUnit.UnitSprite.name;
        UpgradeUnitLevel.text = "Level " + CurrentUnitButton.ThisUnit.UnitLevel.ToString();
        TextDamage.text = unitSave.Damage.ToString();
        TextHeart.text = unitSave.Heart.ToString();
        TextDamageAfterUpgrade.text = "+" + Mathf.CeilToInt(unitSave.Damage * UpgradeDamage_COEF).ToString();
        TextHeartAfterUpgrade.text = "+" + Mathf.CeilToInt(unitSave.Heart * UpgradeHeart_COEF).ToString();

        TextSpeed.text = CurrentUnitButton.Speed.ToString();
        TextPrice.text = CurrentUnitButton.Price.ToString() + " c.";
        TextTime.text = CurrentUnitButton.Time.ToString() + "s";
        UpgradePriceText.text = GetPrice(CurrentUnitButton).ToString();

        if (CurrentUnitButton.isLocked) UpgradePriceButton.interactable = false;
        else UpgradePriceButton.interactable = true;
    }

    /// <summary>
    /// Starts from StartPriceForUpgrade at level 1 and multiplies by 1.5 for each further level,
    /// rounding only at the end: with 100, levels 1, 2 and 3 cost 100, 150 and 225. A level below 1
    /// skips the loop and returns the fixed fallback.
    /// </summary>
    private int GetPrice(UnitButton unitButton)
    {
        float price = StartPriceForUpgrade;
        for (int i = 0; i < unitButton.ThisUnit.UnitLevel; i++)
        {
            if (i > 0)
            {
                price = price + price * 0.5f;
                if (i == unitButton.ThisUnit.UnitLevel - 1) return Mathf.RoundToInt(price);
            }
            else if (i == unitButton.ThisUnit.UnitLevel - 1) return Mathf.RoundToInt(price);
        }

        return 101010;
    }

    /// <summary>
    /// Clears CurrentUnitButton, so menu actions need a fresh click; the tutorial then checks steps
    /// 9 and 10.
    /// </summary>
    public void UpgradeUnitWindowClose()
    {
        ApgradeAnimator.SetTrigger("Hide");
        CurrentUnitButton = null;
        TutorialManager.current.CheckOnShow(9);
        TutorialManager.current.CheckOnShow(10);
    }

    /// <summary>
    /// Menu action with three cases: a slot button just closes the menu; a locked unit is bought
    /// with crystals and unlocked, with a refund if UnlockNewUnit finds no table entry; an unlocked
    /// collection unit becomes pending, so the next slot click in UnitButtonClicked places it.
    /// </summary>
    public void SelectOrCloseUnit()
    {
        if (CurrentUnitButton.isSelectedUnitButton == true) ControllMenu.Close();
        else if (CurrentUnitButton.isLocked == true)
        {
            if (CoinsCrystals.TryBuyForCrystals(CurrentUnitButton.Price))
            {
                string UnitName = UnlockNewUnit(CurrentUnitButton.ThisUnit.UnitSprite.name);
                if (UnitName != null)
                {
                    Alert.ShowAlert("You have unlocked a new unit:\n \"" + UnitName + "\"");
                }
                else
                {
                    Alert.ShowAlert("An error occurred. Crystals returned!");
                    CoinsCrystals.AddCrystals(CurrentUnitButton.Price, true);
                }
            }
            else
            {
                Alert.ShowAlert("Not enough Crystals to buy!");
            }
            ControllMenu.Close();
        }
        else
        {
            ApgradeAnimator.SetBool("Enabled", true);
            isAnyButtonSelected = true;
            ControllMenu.Close();
        }
        switch (TutorialManager.current.GetIndex())
        {
            case 6:
                TutorialManager.current.HidePopUp();
                break;
            case 11:
                TutorialManager.current.ShowNextPopUp();
                break;
        }
    }

    /// <summary>
    /// Adds one card to the first two collection units, updating their buttons and writing both
    /// saves in one commit, then copies the new counts to any slot showing either unit.
    /// </summary>
    public void AdminAddCardsButton()
    {
        QuickSaveReader unitsReader = QuickSaveReader.Create("Units", SaveSettings.GetSaveSettings());
        QuickSaveWriter unitsWriter = QuickSaveWriter.Create("Units", SaveSettings.GetSaveSettings());

        UnitSave unitSave1 = unitsReader.Read<UnitSave>(UnitsButtons[0].ThisUnit.UnitSprite.name);
        UnitSave unitSave2 = unitsReader.Read<UnitSave>(UnitsButtons[1].ThisUnit.UnitSprite.name);

        UnitsButtons[0].ThisUnit.CurrentCardCount++;
        UnitsButtons[1].ThisUnit.CurrentCardCount++;
        UnitsButtons[0].SetButtonInfo();
        UnitsButtons[1].SetButtonInfo();
        unitSave1.CardCount = UnitsButtons[0].ThisUnit.CurrentCardCount;
        unitSave2.CardCount = UnitsButtons[1].ThisUnit.CurrentCardCount;
        unitsWriter.Write(UnitsButtons[0].ThisUnit.UnitSprite.name, unitSave1);
        unitsWriter.Write(UnitsButtons[1].ThisUnit.UnitSprite.name, unitSave2);
        unitsWriter.Commit();

        for (int i = 0; i < SelectedUnitButtons.Length; i++)
        {
            if (SelectedUnitButtons[i].ThisUnit.UnitSprite.name == UnitsButtons[0].ThisUnit.UnitSprite.name)
            {
                SelectedUnitButtons[i].ThisUnit.CurrentCardCount = unitSave1.CardCount;
                SelectedUnitButtons[i].SetButtonInfo();
            }
            else if (SelectedUnitButtons[i].ThisUnit.UnitSprite.name == UnitsButtons[1].ThisUnit.UnitSprite.name)
            {
                SelectedUnitButtons[i].ThisUnit.CurrentCardCount = unitSave2.CardCount;
                SelectedUnitButtons[i].SetButtonInfo();
            }
        }
    }

    /// <summary>
    /// Adds coins through CoinsCrystals, passing true as the crystal refund in SelectOrCloseUnit
    /// does.
    /// </summary>
    public void AdminAddCoinsButton(int count)
    {
        CoinsCrystals.AddCoins(count, true);
    }
}
