/*
 * Spawns units for both sides of a battle. SpawnUserOneUnit turns the selected card into a player
 * unit at a given point. It takes health and damage from the unit's saved record and speed from
 * the shared catalogue in GameManager. SpawnEnemyUnit runs a coroutine that builds an enemy and
 * scales its catalogue health and damage by the prefab's level. It then waits the catalogue time,
 * moves the enemy to one of two lanes, starts it walking and calls
 * BotController.StartBotController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpawnController : MonoBehaviour
{
    [Header("CIRCLES")]
    [SerializeField] GameObject prefab_UnitCircle;
    [SerializeField] GameObject prefab_EnemyUnitCircle;

    [Header("OTHER")]
    [SerializeField] private Transform userSpawnPoint;
    [SerializeField] private Transform botSpawnPoint;
    [SerializeField] public CardController unitCard;
    [SerializeField] public GameObject unitPrefab;
    [SerializeField] public GameObject enemyUnitPrefab;
    public int maxLevel;
    [SerializeField] Text textNumberOfUnit;
    [SerializeField] GameManager GameManager;


    // Создание юнита под юзера
    public void SpawnUserOneUnit(Vector3 pos)
    {

        // Does nothing when no card is selected; otherwise the card's game object is destroyed
        // before the unit is created.
        if (unitCard != null)
        {
            unitCard.AddUnit();

            Destroy(unitCard.gameObject);
            GameObject spawnedUnit = Instantiate(unitPrefab, pos, Quaternion.identity, userSpawnPoint);

            Instantiate(prefab_UnitCircle, spawnedUnit.transform.position, Quaternion.identity, spawnedUnit.transform);


            UnitController uc = spawnedUnit.GetComponent<UnitController>();
            spawnedUnit.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Sound");

            // Saved stats are read from the "Units" save, keyed by the sprite name, and the
            // catalogue is searched by the same name for speed. With no catalogue match,
            // LoadStatistic is not called and the prefab's own stats stay.
            UnitSave readingUnit = CI.QuickSave.QuickSaveReader.Create("Units", SaveSettings.GetSaveSettings()).Read<UnitSave>(uc.UnitSprite.name);
            
            for (int i = 0; i < GameManager.AllUnitsInfo.UnitsInfo.Length; i++)
            {
                if (GameManager.AllUnitsInfo.UnitsInfo[i].UnitSprite.name == uc.UnitSprite.name)
                {
                    uc.LoadStatistic(readingUnit.Heart, readingUnit.Damage, GameManager.AllUnitsInfo.UnitsInfo[i].Speed);
                    break;
                }
            }

            Destroy(unitCard);
           
        }
    }
    
    // Спавн под ИИ(монстр)
    public void SpawnEnemyUnit()
    {
        StartCoroutine("_SpawnEnemyUnit");
    }
    IEnumerator _SpawnEnemyUnit()
    {
        int timeToWait = 0;

    
        // The two positions the enemy is moved to after the wait, one picked at random.
        Vector3[] spawnedPos = new Vector3[] { new Vector3(18, 2.5f, 300), new Vector3(40, 2.5f, 300) };
        GameObject spawnedUnit = Instantiate(enemyUnitPrefab, botSpawnPoint.position, Quaternion.identity, botSpawnPoint);


        spawnedUnit.transform.rotation = Quaternion.Euler(spawnedUnit.transform.localRotation.x, 180, spawnedUnit.transform.localRotation.z);


        Instantiate(prefab_EnemyUnitCircle, spawnedUnit.transform.position, Quaternion.identity, spawnedUnit.transform);

        
        UnitController uc = spawnedUnit.GetComponent<UnitController>();
        spawnedUnit.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("Sound");

        // Set right after Instantiate, before the unit's Start runs, so Start tags it EnemyUnit
        // and does not start its movement; StartMoveUnit below does that after the wait.
        uc.isEnemy = true;

       
        for (int i = 0; i < GameManager.AllUnitsInfo.UnitsInfo.Length; i++)
        {
            if (GameManager.AllUnitsInfo.UnitsInfo[i].UnitSprite.name == uc.UnitSprite.name)
            {
                uc.LoadStatistic(GetHeartByLevel(
                    GameManager.AllUnitsInfo.UnitsInfo[i].lvl1_heart, uc.level),
                    GetDamageByLevel(GameManager.AllUnitsInfo.UnitsInfo[i].lvl1_damage, uc.level),
                    GameManager.AllUnitsInfo.UnitsInfo[i].Speed);
                timeToWait = GameManager.AllUnitsInfo.UnitsInfo[i].Time;
                break;
            }
        }

        print("TimeToWait: " + timeToWait);

       
        // The wait comes from the catalogue entry; with no matching entry it stays 0 and the enemy
        // is placed at once.
        yield return new WaitForSeconds(timeToWait);

        spawnedUnit.transform.position = spawnedPos[Random.Range(0, spawnedPos.Length)];
        uc.StartMoveUnit();

        
        BotController.current.StartBotController();
    }

    // Получение хп в зависимости от уровня
    int GetHeartByLevel(int start_heart, int unit_level)
    {
        // Health grows by 11% per level after the first, compounding, then is rounded. Example:
        // start 100 at level 3 goes 100, 111, 123.21 and returns 123. A level of 0 or below skips
        // the loop and returns 10.
        float heart = start_heart;
        for (int i = 0; i < unit_level; i++)
        {
            if(i > 0)
            {
                heart += heart * 0.11f;

                if (i == unit_level - 1)
                {
                    return Mathf.RoundToInt(heart);
                }
            }
            else
            {
                if (i == unit_level - 1)
                {
                    return Mathf.RoundToInt(heart);
                }
            }
        }
        return 10;
    }

    // Получение урона в зависимости от уровня
    int GetDamageByLevel(int start_damage, int unit_level)
    {
        // Same scheme with 10% growth: start 100 at level 3 gives 110, then 121. Level 1 returns
        // the start value, and level 0 or below returns 10.
        float damage = start_damage;
        for (int i = 0; i < unit_level; i++)
        {
            if (i > 0)
            {
                damage += damage * 0.1f;
                if (i == unit_level - 1)
                {
                    return Mathf.RoundToInt(damage);
                }
            }
            else
            {
                if (i == unit_level - 1)
                {
                    return Mathf.RoundToInt(damage);
                }
            }
        }
        return 10;
    }





   
}
