/*
 * Drives one unit slot button in three states: empty, locked (half opacity, with a price) and
 * unlocked (level text and a full slider). SetInfo, Clear and LockUnit fill the Unit data and the
 * UI. Click passes the slot's state to UnitsUpgrade and advances some tutorial steps. UnitsUpgrade
 * must be set before Clear runs, because Clear reads its none sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitButton : MonoBehaviour
{   
    /// <summary>
    /// Created inline so the setters can write to it before Start runs.
    /// </summary>
    [HideInInspector] public Unit ThisUnit = new Unit();
    [HideInInspector] public bool isEmpty = true;
    [HideInInspector] public bool isLocked = true;

    [HideInInspector] public UnitsUpgrade UnitsUpgrade;

    [SerializeField] private Text TextCardCount;
    [SerializeField] private Text TextLevel;
    [SerializeField] private Image UnitImage;
    [SerializeField] private Slider Slider;
    public bool isSelectedUnitButton;
    [HideInInspector] public int SelectedUnitNumber;
    [HideInInspector] public int Speed;
    [HideInInspector] public int Time;
    public int Price;
    Image ImageComponent;

    void Start()
    {
        ImageComponent = GetComponent<Image>();
    }

    public void SetInfo(bool Empty, string Name = null, int Level = 0, Sprite sprite = null, int cardCount = 0, int maxCardCount = 0)
    {
        if (Empty)
        {
            Clear();
        }
        else
        {
            ThisUnit.UnitName = Name;
            ThisUnit.UnitLevel = Level;
            ThisUnit.UnitSprite = sprite;
            ThisUnit.CurrentCardCount = cardCount;
            ThisUnit.CardCountToUpgrade = maxCardCount;
            // ImageComponent is null until Start runs, so an earlier call skips the colour reset.
            if (ImageComponent != null)
            {
                ImageComponent.color = Color.white;
            }
            Slider.gameObject.SetActive(true);
            TextLevel.gameObject.SetActive(true);

            SetButtonInfo();
        }
    }

    public void SetButtonInfo()
    {
        TextCardCount.fontStyle = FontStyle.Bold;
        TextCardCount.resizeTextMaxSize = 28;
        // The selected-row button reads Selected and every other filled button reads Unlocked; the
        // card counts stored in ThisUnit are not displayed by this method.
        if (isSelectedUnitButton)
        {
            TextCardCount.text = "Selected";
        }
        else
        {
            TextCardCount.text = "Unlocked";
        }
        TextLevel.text = "Level " + ThisUnit.UnitLevel;

        UnitImage.sprite = ThisUnit.UnitSprite;

        // The slider is pinned full at 2 of 2 whatever CurrentCardCount holds.
        Slider.maxValue = 2;
        Slider.value = 2;
        // Both flags are cleared, so calling SetButtonInfo makes the slot an unlocked unit.
        isLocked = false;
        isEmpty = false;
    }


    public void Clear()
    {
        ThisUnit.UnitName = "";
        ThisUnit.UnitLevel = 0;
        ThisUnit.UnitSprite = UnitsUpgrade.noneUnitSprite;
        ThisUnit.CurrentCardCount = 0;
        ThisUnit.CardCountToUpgrade = 0;

        TextCardCount.text = "";
        TextLevel.text = "";

        UnitImage.sprite = UnitsUpgrade.noneUnitSprite;

        // Clear leaves isLocked and the image alpha untouched, so a slot cleared after LockUnit
        // stays locked and half transparent as well as empty.
        Slider.maxValue = 100;
        Slider.value = 0;
        isEmpty = true;
        Slider.gameObject.SetActive(false);
        TextLevel.gameObject.SetActive(false);
    }

    public void LockUnit(string UnitName, Sprite UnitSprite, int NewPrice)
    {
        ThisUnit.UnitName = UnitName;
        ThisUnit.UnitLevel = 0;
        ThisUnit.UnitSprite = UnitSprite;
        ThisUnit.CurrentCardCount = 0;
        ThisUnit.CardCountToUpgrade = 0;

        Price = NewPrice;

        UnitImage.sprite = ThisUnit.UnitSprite;

        // LockUnit can run before Unity calls Start, so it calls Start itself to fetch the Image
        // component before setting alpha to 0.5.
        if(ImageComponent == null)
        {
            Start();
        }
        ImageComponent.color = new Color(1, 1, 1, 0.5f);
        isEmpty = false;
        isLocked = true;
        Slider.gameObject.SetActive(false);
        TextLevel.gameObject.SetActive(false);
    }

    public void Click()
    {
        UnitsUpgrade.UnitButtonClicked(isEmpty, isLocked, transform, isSelectedUnitButton, this);
        // UnitButtonClicked runs first. After that, tutorial steps 5, 7 and 10 move to the next
        // popup, step 12 hides it, and any other step ignores the click.
        switch (TutorialManager.current.GetIndex())
            {
                case 5:
                    TutorialManager.current.ShowNextPopUp();
                    break;
                case 7:
                    TutorialManager.current.ShowNextPopUp();
                    break;
                case 10:
                    TutorialManager.current.ShowNextPopUp();
                    break;
                case 12:
                    TutorialManager.current.HidePopUp();
                    break;
            }
    }
}
