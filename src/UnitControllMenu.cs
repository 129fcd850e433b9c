/*
 * Positions and animates one shared action menu under whichever unit button opened it. A call from
 * the same parent while the menu is open closes it. Otherwise Open relabels and recolours the two
 * buttons from the unit's state, reparents the menu, places it at fixed pixel offsets and fires
 * the Open trigger. Start must run first, because it caches the Animator and both button texts.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class UnitControllMenu : MonoBehaviour
{
    Animator Animator;

    [SerializeField] private Button InfoOrUpgradeButton;
    [SerializeField] private Button SelectOrUnselectButton;
    [SerializeField] private Image InfoOrUpgradeImg;
    [SerializeField] private Sprite SpriteInfo;
    [SerializeField] private Sprite SpriteUpgrade;

    [SerializeField] private Image BuyOrSelectImg;
    [SerializeField] private Sprite SpriteSelect;
    [SerializeField] private Sprite SpriteBuy;

    /// <summary>
    /// Index 0 colours Info, 1 colours Upgrade and Select, 2 colours Close and 3 colours Buy; Open
    /// uses all four.
    /// </summary>
    [SerializeField] private Color[] Colors = new Color[4];

    Text TextInfoUpgradeButton;
    Text TextSelectUnselectButton;

    [HideInInspector] public bool isOpened;

    void Start()
    {
        Animator = GetComponent<Animator>();
        TextInfoUpgradeButton = InfoOrUpgradeButton.GetComponentInChildren<Text>();
        TextSelectUnselectButton = SelectOrUnselectButton.GetComponentInChildren<Text>();
    }

    public void Open(bool canUpgrade, bool isLocked, bool isSelectUnitBut, Transform parent, int Price = -1)
    {
        // For the selected-row button the menu is a child of parent, so a repeat click closes it.
        // Other buttons parent the menu to parent.parent, so this check does not match them and
        // Open runs again.
        if(this.transform.parent == parent && isOpened)
        {
            Close();
        }
        else
        {
            if (canUpgrade)
            {
                TextInfoUpgradeButton.text = "Upgrade";
                InfoOrUpgradeButton.image.color = Colors[1];
                InfoOrUpgradeImg.sprite = SpriteUpgrade;
            }
            else
            {
                TextInfoUpgradeButton.text = "Info";
                InfoOrUpgradeButton.image.color = Colors[0];
                InfoOrUpgradeImg.sprite = SpriteInfo;
            }

            // The selected-row case is checked before isLocked, so such a button shows Close even
            // when locked.
            if (isSelectUnitBut)
            {
                TextSelectUnselectButton.text = "Close";
                SelectOrUnselectButton.image.color = Colors[2];
                BuyOrSelectImg.sprite = SpriteSelect;
            }
            else if (isLocked)
            {
                // N0 adds group separators; for example 1500 becomes "Buy 1,500" in an English
                // culture. The default Price of -1 shows "Buy -1".
                TextSelectUnselectButton.text = "Buy " + Price.ToString("N0");
                SelectOrUnselectButton.image.color = Colors[3];
                BuyOrSelectImg.sprite = SpriteBuy;
            }
            else
            {
                TextSelectUnselectButton.text = "Select";
                SelectOrUnselectButton.image.color = Colors[1];
                BuyOrSelectImg.sprite = SpriteSelect;
            }

            if (isSelectUnitBut)
            {
                if (this.transform.parent != parent)
                {
                    this.transform.SetParent(parent);
                }
                // Under its own button, the menu sits at a fixed local offset of 245 below.
                this.transform.localPosition = new Vector2(0, -245);
            }
            else
            {
                // Other buttons share a layout parent, so the menu becomes their sibling and is
                // offset from the button's local position: 201 below for locked units and 242
                // below for unlocked ones.
                if (this.transform.parent != parent.parent)
                {
                    this.transform.SetParent(parent.parent);
                }

                if(isLocked)
                {
                    this.transform.localPosition = new Vector2(parent.localPosition.x, parent.localPosition.y - 201);
                }
                else
                {
                    this.transform.localPosition = new Vector2(parent.localPosition.x, parent.localPosition.y - 242);
                }
            }

            isOpened = true;
            Animator.SetTrigger("Open");
        }
    }

    public void Close()
    {
        // Close only clears the flag and fires the trigger; the menu keeps its parent and
        // position.
        isOpened = false;
        Animator.SetTrigger("Close");
    }
}
