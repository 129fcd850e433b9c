using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the unit table kept from the menu and ends the battle: a win pays the level's rewards
/// and raises the level, then the menu loads.
/// </summary>
public class GameManager : MonoBehaviour
{
    public AllUnitsInfo AllUnitsInfo;
    [SerializeField] private LevelManager LevelManager;
    [SerializeField] private CoinsAndCrystals CoinsAndCrystals;

    private bool isBattleOver;

    private void Awake()
    {
        // Таблица юнитов, которую меню сохраняет через DontDestroyOnLoad
        AllUnitsInfo = FindObjectOfType<AllUnitsInfo>();
    }

    public void EndBattle(bool isWin)
    {
        if (isBattleOver) return;
        isBattleOver = true;

        if (isWin)
        {
            // Rewards come from the level that was played.
            int coins = LevelManager.LevelCoins();
            int crystals = LevelManager.LevelCrystal();
            CoinsAndCrystals.AddCoins(coins, false);
            CoinsAndCrystals.AddCrystals(crystals, false);
            PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel") + 1);
            Debug.Log("Victory! +" + coins + " coins, +" + crystals + " crystals");
        }
        else
        {
            Debug.Log("Defeat");
        }

        SceneManager.LoadScene("Menu");
    }
}
