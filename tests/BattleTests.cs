/*
 * Drives the battle scene and the level rules through the Play helpers, stepping simulated time
 * with Host.Run or single frames and reading unit, castle and scene state. BattleTests enters the
 * fight from a fresh menu in every case and checks the bot's spawning, card taps, combat between
 * two units, both ways a castle can fall and the fire effect's loop. RuleTests pins the bot's card
 * bands and level rewards at their edge levels and checks how saves are stored on disk.
 */
using System.Linq;
using CI.QuickSave;
using Example;
using RealFireSmoke;
using UnityEngine;
using Xunit;

public class BattleTests : Play
{
    [Fact]
    public void BotSendsScaledEnemiesOneAfterAnother()
    {
        EnterBattle();
        UnitController first = Units(true).Single();
        var row = Scenes.Units.Single(u => u.Name == first.UnitSprite.name);
        Assert.InRange(first.level, 1, 8);
        // The expected health compounds 11% for each level above 1. For example, a level-3 unit
        // with a base of 100 goes 100, 111, 123.21, which rounds to 123.
        float heart = row.Heart;
        for (int i = 1; i < first.level; i++)
        {
            heart += heart * 0.11f;
        }
        Assert.Equal(Mathf.RoundToInt(heart), first.healthPower);

        // It waits its unit's time at the bot's spawn point, then steps into a lane.
        Host.Run(row.Time - 0.3f);
        // EnterBattle already ran 0.2 s, so this check falls 0.1 s before the unit's time and the
        // next one 0.1 s after it.
        Assert.Equal(400, first.transform.position.z);
        Host.Run(0.2f);
        // Compared at zero decimal places, so the unit only has to be near z 300 once it has
        // stepped out.
        Assert.Equal(300, first.transform.position.z, 0);
        // The two lanes use the same x values as the player spawn commands in these cases.
        Assert.Contains(first.transform.position.x, new[] { 18f, 40f });
        Assert.Equal(2, Units(true).Length);
    }

    [Fact]
    public void TappedCardSendsSavedUnitOnce()
    {
        EnterBattle();
        // A spawn request made before any card is tapped places nothing.
        Do("SpawnController", "SpawnUserOneUnit", "18,2.5,100");
        Assert.Empty(Units(false));

        Do("Card1", "CardClicked");
        // The first request after the tap spends the card. The second, in the other lane, finds no
        // card, so exactly one archer remains, at x 18.
        Do("SpawnController", "SpawnUserOneUnit", "18,2.5,100");
        Do("SpawnController", "SpawnUserOneUnit", "40,2.5,100");
        UnitController archer = Units(false).Single();
        Assert.Equal("Archer", archer.UnitSprite.name);
        Assert.Equal((80, 14), (archer.healthPower, archer.attackPower));
        Assert.Equal(18, archer.transform.position.x);
        Assert.Null(Find("Card1"));
    }

    [Fact]
    public void UnitsMeetTradeBlowsAndWinnerWalksOn()
    {
        EnterBattle();
        UnitController enemy = Units(true).Single();
        // Waits out the enemy's unit time so it stands in its lane before the player unit is
        // placed at the same x and z 285, in its path.
        Host.Run(Scenes.Units.Single(u => u.Name == enemy.UnitSprite.name).Time);
        Do("Card0", "CardClicked");
        Do("SpawnController", "SpawnUserOneUnit", $"{enemy.transform.position.x},2.5,285");
        UnitController player = Units(false).Single();

        // Three seconds are allowed for the two to meet. Over the next second neither may move,
        // while both must lose health.
        Host.Run(3f);
        float enemyZ = enemy.transform.position.z, playerZ = player.transform.position.z;
        int enemyHealth = enemy.healthPower, playerHealth = player.healthPower;
        Host.Run(1f);
        Assert.Equal(enemyZ, enemy.transform.position.z);
        Assert.Equal(playerZ, player.transform.position.z);
        Assert.True(enemy.healthPower < enemyHealth && player.healthPower < playerHealth);

        // The loop ends once one side's UnitController compares equal to null through Unity's
        // overloaded operator, while that unit's GameObject stays for the checks below.
        while (enemy != null && player != null)
        {
            Host.Frame();
        }
        UnitController winner = enemy != null ? enemy : player;
        GameObject loser = (enemy != null ? player : enemy).gameObject;
        Assert.Equal(2, loser.GetComponent<Animator>().GetInteger("AnimStatus"));
        // The dying body is no longer an enemy: the winner takes one step from where it fought.
        float winnerZ = winner.transform.position.z;
        Assert.InRange(winnerZ - (enemy != null ? enemyZ : playerZ), -0.2f, 0.2f);
        // The loser's body must still exist 1.9 s after the fight ends and be gone by 2.1 s.
        Host.Run(1.9f);
        Assert.True(loser != null);
        Host.Run(0.2f);
        Assert.True(loser == null);
        Assert.NotEqual(winnerZ, winner.transform.position.z);
    }

    [Fact]
    public void BotCastleFallingPaysLevelAndReturnsToMenu()
    {
        EnterBattle();
        Do("Card0", "CardClicked");
        // One player unit is placed at z 305, just past where enemies step out, and left to walk
        // for 8 s.
        Do("SpawnController", "SpawnUserOneUnit", "18,2.5,305");
        Host.Run(8f);

        Assert.Equal("Menu", Host.SceneName);
        // Level 1 pays 150 coins and 280 crystals (see LevelRewards), so the starting 500 of each
        // becomes 650 and 780, and the level moves to 2.
        Assert.Equal("2", Text("TextLevelNumber"));
        Assert.Equal("650", Text("TextCoinsCount"));
        Assert.Equal("780", Text("TextCrystalsCount"));
    }

    [Fact]
    public void PlayerCastleFallingPaysNothing()
    {
        EnterBattle();
        // A single 60-point hit leaves the battle running. The second hit ends it, and the
        // 100-point hit on the bot castle after that must not turn the result into a win.
        Find("PlayerCastle").GetComponent<CastleController>().TakeDamage(60);
        Assert.Equal("Test_Playground", Host.SceneName);
        Find("PlayerCastle").GetComponent<CastleController>().TakeDamage(60);
        Find("BotCastle").GetComponent<CastleController>().TakeDamage(100);
        Host.Run(0.1f);

        Assert.Equal("Menu", Host.SceneName);
        // Defeat keeps the level at 1 and the 500 starting coins untouched.
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(500, Save("Player").Read<long>("Coins"));
        Assert.Contains("Defeat", Log.ToString());
    }

    [Fact]
    public void FireLightFadesAndLoopRenewsEffect()
    {
        EnterBattle();
        GameObject first = Find("FireEffect(Clone)");
        // With the 0.2 s from EnterBattle, the first effect must be gone within 0.5 s of the
        // battle starting.
        Host.Run(0.3f);
        Assert.True(first == null);

        // The loop makes the next effect 2 s after the first.
        Host.Run(1.6f);
        GameObject second = Find("FireEffect(Clone)");
        Assert.True(second != null);
        Host.Run(0.1f);
        // One frame-step of 0.1 s into the new effect, its light intensity must already lie
        // between 0.1 and 1.9.
        Assert.InRange(second.GetComponent<Light>().intensity, 0.1f, 1.9f);
        // Only one object may carry the loop script, so renewing the effect must not add loops.
        Assert.Single(Host.Objects, go => go.GetComponent<RealFireLoopScript>() != null);
    }
}

public class RuleTests : Play
{
    /// <summary>
    /// Stores the level before the manager exists and runs one frame, so the manager has lived a
    /// frame at that level before the test queries it.
    /// </summary>
    static LevelManager AtLevel(int level)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
        var manager = new GameObject("LevelManager").AddComponent<LevelManager>();
        Host.Frame();
        return manager;
    }

    /// <summary>
    /// Each pair of rows pins both sides of a band edge: 5 and 6 split the 1–8 and 1–10 bands, 601
    /// and 602 split 25–40 and 27–41, and levels 0 and 3501 fall back to 1–2.
    /// </summary>
    [Theory]
    [InlineData(0, 1, 2)]
    [InlineData(5, 1, 8)]
    [InlineData(6, 1, 10)]
    [InlineData(601, 25, 40)]
    [InlineData(602, 27, 41)]
    [InlineData(3500, 50, 60)]
    [InlineData(3501, 1, 2)]
    public void BotBandEdges(int level, int low, int high)
    {
        Assert.Equal(new[] { low, high }, AtLevel(level).SelectCardForBOT());
    }

    /// <summary>
    /// Level 0 pays nothing, while 100 and 101 sit on either side of a step in both currencies.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 0)]
    [InlineData(1, 150, 280)]
    [InlineData(100, 150, 30)]
    [InlineData(101, 225, 39)]
    [InlineData(3001, 3102, 538)]
    public void LevelRewards(int level, int coins, int crystals)
    {
        LevelManager manager = AtLevel(level);
        Assert.Equal((coins, crystals), (manager.LevelCoins(), manager.LevelCrystal()));
    }

    [Fact]
    public void SavesAreUnreadableAndKeepUntouchedKeys()
    {
        Launch();
        string file = System.IO.Path.Combine(QuickSaveGlobalSettings.StorageLocation, "QuickSave", "Player.json");
        // The coin key must not appear as plain text in the saved Player file.
        Assert.DoesNotContain("Coins", System.IO.File.ReadAllText(file));

        // AddCoins changes only the coin key, so crystals keep their starting 500.
        Object.FindObjectOfType<CoinsAndCrystals>().AddCoins(5, false);
        Assert.Equal(505, Save("Player").Read<long>("Coins"));
        Assert.Equal(500, Save("Player").Read<long>("Crystals"));

        Object.FindObjectOfType<UnitsUpgrade>().DeleteUnit("Archer");
        Assert.False(Save("Units").Exists("Archer"));
        // Reading a deleted unit throws instead of returning a default.
        Assert.Throws<QuickSaveException>(() => Save("Units").Read<UnitSave>("Archer"));
    }
}
