using UnityEngine;
using UnityEngine.UI;
using CI.QuickSave;

/// <summary>
/// A card of the battle hand for one lineup slot; a selected card's unit is spawned by a tap on the field.
/// </summary>
public class CardController : MonoBehaviour
{
    [SerializeField] private int SlotNumber;
    [SerializeField] private SpawnController SpawnController;
    [SerializeField] private UnitSpawner UnitSpawner;

    private GameObject unitPrefab;

    private void Start()
    {
        string unitName = QuickSaveReader.Create("SelectedUnits", SaveSettings.GetSaveSettings()).Read<string>($"Selected_{SlotNumber}");

        // Пустой слот - карты нет
        if (unitName == "")
        {
            Destroy(gameObject);
            return;
        }

        foreach (GameObject unit in UnitSpawner.listOfUnits)
        {
            Sprite sprite = unit.GetComponent<UnitController>().UnitSprite;
            if (sprite.name == unitName)
            {
                unitPrefab = unit;
                GetComponent<Image>().sprite = sprite;
                break;
            }
        }
    }

    public void CardClicked()
    {
        SpawnController.unitCard = this;
    }

    public void AddUnit()
    {
        SpawnController.unitPrefab = unitPrefab;
    }
}
