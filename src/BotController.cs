using UnityEngine;

/// <summary>
/// Sends the bot's units one after another, their level drawn from the player's level band.
/// </summary>
public class BotController : MonoBehaviour
{
    public static BotController current;

    [SerializeField] private LevelManager LevelManager;
    [SerializeField] private UnitSpawner UnitSpawner;
    [SerializeField] private SpawnController SpawnController;

    private void Awake()
    {
        current = this;
    }

    private void Start()
    {
        StartBotController();
    }

    // SpawnController calls this again once the enemy starts moving.
    public void StartBotController()
    {
        int[] levels = LevelManager.SelectCardForBOT();
        GameObject unit = UnitSpawner.listOfUnits[Random.Range(0, UnitSpawner.listOfUnits.Count)];

        // Both numbers of the band are included.
        unit.GetComponent<UnitController>().level = Random.Range(levels[0], levels[1] + 1);
        SpawnController.enemyUnitPrefab = unit;
        SpawnController.SpawnEnemyUnit();
    }
}
