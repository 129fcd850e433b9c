/*
 * Maps the player's saved level to per-level values: a two-number range for the bot's card
 * selection, a coin reward and a crystal reward. Start reads Level once from the PlayerPrefs key
 * "CurrentLevel", and every method then branches on this cached value. A level saved later is not
 * seen until the component starts again. Each method is a fixed table of level bands, and a level
 * outside every band falls back to a default: the range {1, 2} or a reward of 0.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Serialized so it shows in the Inspector, but Start overwrites it, so any call made before
    /// Start runs uses whatever value was set in the Inspector.
    /// </summary>
    [SerializeField] private int Level;

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 when the key is missing, so with no saved level every table
    /// below falls to its out-of-range default.
    /// </summary>
    private void Start()
    {
        // текущий уровень
        Level = PlayerPrefs.GetInt("CurrentLevel");
    }

    // Метод который возвращает 2 числа
    public int[] SelectCardForBOT()
    {
        // Builds a fresh array on each call, so callers may change it freely. The default {1, 2}
        // is kept only when Level is below 1 or above 3500, since the bands cover 1 to 3500
        // without gaps. Example: Level 30 falls in 26–45 and gives {4, 12}. In every band the
        // first number is lower than the second, and the second never decreases from one band to
        // the next, while the first sometimes drops.
        int[] levelRange = new int[2] { 1, 2};

        // currentLevel меняется в зависимсоти сколько уровней игрок прошел
        switch (Level)
        {

            // The guards do not overlap, so at most one case matches and its array replaces the
            // default.
            case int n when (n >= 1 && n <= 5):
                levelRange = new int[2] { 1, 8 };
                break;

            case int n when (n >= 6 && n <= 10):
                levelRange = new int[2] { 1, 10 };
                break;

            case int n when (n >= 11 && n <= 25):
                levelRange = new int[2] { 3, 11 };
                break;

            case int n when (n >= 26 && n <= 45):
                levelRange = new int[2] { 4, 12 };
                break;

            case int n when (n >= 46 && n <= 65):
                levelRange = new int[2] { 3, 15 };
                break;

            case int n when (n >= 66 && n <= 85):
                levelRange = new int[2] { 6, 15 };
                break;

            case int n when (n >= 86 && n <= 105):
                levelRange = new int[2] { 4, 17 };
                break;

            case int n when (n >= 106 && n <= 130):
                levelRange = new int[2] { 7, 20 };
                break;

            case int n when (n >= 131 && n <= 155):
                levelRange = new int[2] { 7, 21 };
                break;

            case int n when (n >= 156 && n <= 180):
                levelRange = new int[2] { 9, 24 };
                break;

            case int n when (n >= 181 && n <= 205):
                levelRange = new int[2] { 11, 25 };
                break;

            case int n when (n >= 206 && n <= 235):
                levelRange = new int[2] { 12, 27 };
                break;

            case int n when (n >= 236 && n <= 265):
                levelRange = new int[2] { 11, 28 };
                break;

            case int n when (n >= 266 && n <= 300):
                levelRange = new int[2] { 15, 29 };
                break;

            case int n when (n >= 301 && n <= 335):
                levelRange = new int[2] { 16, 31 };
                break;

            case int n when (n >= 336 && n <= 365):
                levelRange = new int[2] { 17, 32 };
                break;

            case int n when (n >= 366 && n <= 400):
                levelRange = new int[2] { 18, 35 };
                break;

            case int n when (n >= 401 && n <= 435):
                levelRange = new int[2] { 17, 36 };
                break;

            // Here the lower bound drops to 10 while the upper keeps rising to 37; the next band
            // goes back up to 19.
            case int n when (n >= 436 && n <= 470):
                levelRange = new int[2] { 10, 37 };
                break;

            case int n when (n >= 471 && n <= 500):
                levelRange = new int[2] { 19, 38 };
                break;

            case int n when (n >= 501 && n <= 550):
                levelRange = new int[2] { 22, 39 };
                break;

            // This band ends at 601 and the next starts at 602, so these two are 51 and 49 levels
            // wide rather than 50 each.
            case int n when (n >= 551 && n <= 601):
                levelRange = new int[2] { 25, 40 };
                break;

            case int n when (n >= 602 && n <= 650):
                levelRange = new int[2] { 27, 41 };
                break;

            case int n when (n >= 651 && n <= 700):
                levelRange = new int[2] { 28, 42 };
                break;

            case int n when (n >= 701 && n <= 750):
                levelRange = new int[2] { 29, 43 };
                break;

            case int n when (n >= 751 && n <= 800):
                levelRange = new int[2] { 30, 44 };
                break;

            // From level 801 on, every band spans 100 levels, and the lower bound moves up and
            // down between bands: 35 here, 31 at 901–1000, 35 again at 1001–1100.
            case int n when (n >= 801 && n <= 900):
                levelRange = new int[2] { 35, 44 };
                break;

            case int n when (n >= 901 && n <= 1000):
                levelRange = new int[2] { 31, 45 };
                break;

            case int n when (n >= 1001 && n <= 1100):
                levelRange = new int[2] { 35, 45 };
                break;

            case int n when (n >= 1101 && n <= 1200):
                levelRange = new int[2] { 32, 46 };
                break;

            case int n when (n >= 1201 && n <= 1300):
                levelRange = new int[2] { 37, 46 };
                break;

            case int n when (n >= 1301 && n <= 1400):
                levelRange = new int[2] { 33, 47 };
                break;

            case int n when (n >= 1401 && n <= 1500):
                levelRange = new int[2] { 38, 47 };
                break;

            case int n when (n >= 1501 && n <= 1600):
                levelRange = new int[2] { 32, 48 };
                break;

            case int n when (n >= 1601 && n <= 1700):
                levelRange = new int[2] { 39, 48 };
                break;

            case int n when (n >= 1701 && n <= 1800):
                levelRange = new int[2] { 37, 49 };
                break;

            case int n when (n >= 1801 && n <= 1900):
                levelRange = new int[2] { 40, 50 };
                break;

            case int n when (n >= 1901 && n <= 2000):
                levelRange = new int[2] { 35, 51 };
                break;

            case int n when (n >= 2001 && n <= 2100):
                levelRange = new int[2] { 42, 51 };
                break;

            case int n when (n >= 2101 && n <= 2200):
                levelRange = new int[2] { 36, 52 };
                break;

            case int n when (n >= 2201 && n <= 2300):
                levelRange = new int[2] { 43, 52 };
                break;

            case int n when (n >= 2301 && n <= 2400):
                levelRange = new int[2] { 37, 53 };
                break;

            case int n when (n >= 2401 && n <= 2500):
                levelRange = new int[2] { 44, 53 };
                break;

            case int n when (n >= 2501 && n <= 2600):
                levelRange = new int[2] { 40, 53 };
                break;

            case int n when (n >= 2601 && n <= 2700):
                levelRange = new int[2] { 41, 54 };
                break;

            case int n when (n >= 2701 && n <= 2800):
                levelRange = new int[2] { 44, 54 };
                break;

            case int n when (n >= 2801 && n <= 2900):
                levelRange = new int[2] { 39, 55 };
                break;

            case int n when (n >= 2901 && n <= 3000):
                levelRange = new int[2] { 45, 55 };
                break;

            case int n when (n >= 3001 && n <= 3100):
                levelRange = new int[2] { 46, 56 };
                break;

            case int n when (n >= 3101 && n <= 3200):
                levelRange = new int[2] { 47, 57 };
                break;

            case int n when (n >= 3201 && n <= 3300):
                levelRange = new int[2] { 48, 58 };
                break;

            case int n when (n >= 3301 && n <= 3400):
                levelRange = new int[2] { 44, 59 };
                break;

            // Last band: level 3501 and above matches no case and returns the {1, 2} default.
            case int n when (n >= 3401 && n <= 3500):
                levelRange = new int[2] { 50, 60 };
                break;
        }

        return levelRange;
    }

    // Количество коинов за 1 уровень
    public int LevelCoins()
    {
        // Coin reward for the current Level, taken from bands that widen from 100 to 500 levels.
        // Every level from 3001 up gets the top value of 3102, and Level 0 or below matches no
        // branch and returns 0. Example: Level 650 falls in 501–700 and gives 494.
        int coins = 0;



        // The boundaries match those in LevelCrystal, so coin and crystal rewards change tier at
        // the same levels.
        if (Level >= 1 && Level <= 100)
        {
            coins = 150;
        }
        else if (Level >= 101 && Level <= 200)
        {
            coins = 225;
        }
        else if (Level >= 201 && Level <= 300)
        {
            coins = 293;
        }
        else if (Level >= 301 && Level <= 500)
        {
            coins = 380;
        }
        else if (Level >= 501 && Level <= 700)
        {
            coins = 494;
        }
        else if (Level >= 701 && Level <= 1000)
        {
            coins = 643;
        }
        else if (Level >= 1001 && Level <= 1200)
        {
            coins = 835;
        }
        else if (Level >= 1201 && Level <= 1500)
        {
            coins = 1086;
        }
        else if (Level >= 1501 && Level <= 2000)
        {
            coins = 1412;
        }
        else if (Level >= 2001 && Level <= 2500)
        {
            coins = 1835;
        }
        else if (Level >= 2501 && Level <= 3000)
        {
            coins = 2386;
        }
        else if (Level >= 3001)
        {
            coins = 3102;
        }


        return coins;
    }


    public int LevelCrystal()
    {
        // Crystal reward for the current Level, on the same bands as LevelCoins except level 1,
        // which is handled first. Level 0 or below returns 0, and from 3001 up the value stays at
        // 538. Example: Level 1250 gives 188.
        int crystals = 0;

        // Level 1 returns 280 at once, far more than the 30 given for levels 2–100, so the band
        // chain below starts at 2.
        if(Level == 1)
        {
            crystals = 280;
            return crystals;
        }

        if (Level >= 2 && Level <= 100)
        {
            crystals = 30;
        }
        else if (Level >= 101 && Level <= 200)
        {
            crystals = 39;
        }
        else if (Level >= 201 && Level <= 300)
        {
            crystals = 51;
        }
        else if (Level >= 301 && Level <= 500)
        {
            crystals = 66;
        }
        else if (Level >= 501 && Level <= 700)
        {
            crystals = 86;
        }
        else if (Level >= 701 && Level <= 1000)
        {
            crystals = 111;
        }
        else if (Level >= 1001 && Level <= 1200)
        {
            crystals = 145;
        }
        else if (Level >= 1201 && Level <= 1500)
        {
            crystals = 188;
        }
        else if (Level >= 1501 && Level <= 2000)
        {
            crystals = 245;
        }
        else if (Level >= 2001 && Level <= 2500)
        {
            crystals = 318;
        }
        else if (Level >= 2501 && Level <= 3000)
        {
            crystals = 414;
        }
        else if (Level >= 3001)
        {
            crystals = 538;
        }

        return crystals;
    }

}
