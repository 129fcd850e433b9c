/*
 * Runs one unit in battle: movement, target detection, melee attacks and death. Each frame,
 * MoveUnit steps the unit and sphere-casts ahead. A hit on an opposing unit stops movement and
 * starts an AttackEnemy loop repeated with Invoke, and a hit on a Castle starts an AttackCastle
 * loop. SpawnController fills in the stats through LoadStatistic. A unit whose health reaches 0
 * untags itself, plays its death animation and is destroyed two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitController : MonoBehaviour
{
    [SerializeField] public int level = 1; // ~ по умолчанию на всех юнитов 1lvl
    [Header("UnitSprite | Важно")]
    public Sprite UnitSprite; // Иконка юнита | Нужно чтобы загружать характеристики при спавне

    [Header("USER STATISTIC")]
    [SerializeField] public int healthPower;
    [SerializeField] public int attackPower;
    [SerializeField] private float timeToAttack;
    [SerializeField] private int rangeAttack;
    [SerializeField] private int moveSpeed;

    public bool isEnemy;
    

    [SerializeField] private ParticleSystem bloodFX;

    [SerializeField] private Transform target;
    [SerializeField] private UnitController enemy_UC;
    [SerializeField] private CastleController castleController;


    [SerializeField] Animator anim;

    [SerializeField] private AudioSource SFX;

    // For animation
    private const string animStatus = "AnimStatus";
    /// <summary>
    /// Values written to the Animator's integer parameter AnimStatus: 0 run, 1 attack, 2 die.
    /// </summary>
    private const int isRun = 0;
    private const int isAttack = 1;
    private const int isDie = 2;

    RaycastHit hit;

    bool canMove;
    public Vector3 gizmosVector;

    private void Start()
    {
        // Enemy units only get their tag here; their movement starts from StartMoveUnit, which
        // SpawnController calls after the spawn wait.
        if (isEnemy)
        {
            SetEnemyStat();
        }
        else
        {
            // так как в юнит спавнере юнит не создается 
            gameObject.tag = "PlayerUnit";

            StartCoroutine("MoveUnit");
        }
      
    }

    
    
    /// <summary>
    /// Движение юнита
    /// </summary>
    IEnumerator MoveUnit()
    {
        Vector3 moveForward;

        if (isEnemy)
        {
            moveForward = -transform.forward;
        }
        else
        {
            moveForward = transform.forward;
        }

        anim.SetInteger(animStatus, isRun);

        canMove = true;
        while (canMove)
        {

            transform.Translate(moveForward * moveSpeed * Time.deltaTime);

           
            // The sphere's radius is half the unit's local z scale, and it is cast along
            // transform.forward up to rangeAttack; both checks below use the same hit.
            if (Physics.SphereCast(transform.position + gizmosVector, transform.localScale.z / 2, transform.forward, out hit, rangeAttack))
            {
               
                CheckOnEnemy();
                CheckOnCastle();
            }


            yield return null;
        }
    }

    void CheckOnEnemy()
    {
        if (isEnemy)
        {
            if (hit.collider.CompareTag("PlayerUnit"))
            {
                // Clearing canMove ends the loop, and AttackEnemy also stops all coroutines,
                // including this one.
                canMove = false;
                enemy_UC = hit.collider.gameObject.GetComponent<UnitController>();
                AttackEnemy();
            }
        }
        else
        {
            // A player unit reacts only to the EnemyUnit tag, so dead units, which are untagged,
            // do not stop it.
            if (hit.collider.CompareTag("EnemyUnit"))
            {
                canMove = false;
                enemy_UC = hit.collider.gameObject.GetComponent<UnitController>();
                AttackEnemy();
            }
        }
    }
    void CheckOnCastle()
    {
        try
        {
            if (hit.collider.CompareTag("Castle"))
            {
                // Ends movement; nothing in this script restarts it once a castle is found, and
                // AttackCastle then repeats every timeToAttack seconds.
                StopAllCoroutines();
                castleController = hit.collider.gameObject.GetComponent<CastleController>();
                AttackCastle();
            }
        }
        catch { }
    }



    /// <summary>
    /// Запуск метода
    /// </summary>
    public void StartMoveUnit()
    {
        StartCoroutine("MoveUnit");
    }

    private void SetEnemyStat()
    {
        gameObject.tag = "EnemyUnit";
    }


    /// <summary>
    /// Метод загрузки статистики (его же вызывает SpawnController)
    /// </summary>
    public void LoadStatistic(int HP, int attackPower, int moveSpeed)
    { 
        // Overwrites the Inspector values, while timeToAttack and rangeAttack keep the prefab's
        // settings.
        healthPower = HP;
        this.attackPower = attackPower;
        this.moveSpeed = moveSpeed;
    }





    /// <summary>
    /// Атака на Unit 
    /// </summary>
    void AttackEnemy() 
    {
        StopAllCoroutines();

        // Unity's overloaded null check is true once the target's component has been destroyed, so
        // a killed target sends this unit walking again.
        if (enemy_UC != null && enemy_UC.healthPower > 0)
        {
            // Анимация атаки | enum 1
            anim.SetInteger(animStatus, isAttack);

            // Рекурсия для того чтобы атаковался отрят обьект
            Invoke("Damage", timeToAttack);
            // Damage and the next AttackEnemy are both scheduled timeToAttack seconds ahead, so
            // each round deals one hit and then rechecks the target.
            Invoke("AttackEnemy", timeToAttack);
        }
        else
        {
            StopAllCoroutines();
            StartMoveUnit();
        }

    }

    /// <summary>
    /// Атака на Castle
    /// </summary>
    void AttackCastle()
    {
        
            // Анимация атаки | enum 1
            anim.SetInteger(animStatus, isAttack);

            castleController.TakeDamage(attackPower);

       
        Invoke("AttackCastle", timeToAttack);
    }




    /// <summary>
    /// Editor view of the same sphere cast as MoveUnit: red up to the hit, green over the full
    /// range when nothing is hit.
    /// </summary>
    private void OnDrawGizmos()
    {
        RaycastHit hit;

        if (Physics.SphereCast(transform.position + gizmosVector, transform.localScale.z / 2, transform.forward, out hit, rangeAttack))
        {
            Gizmos.color = Color.red;

            Gizmos.DrawRay(transform.position + gizmosVector, transform.forward * hit.distance);

            Gizmos.DrawWireSphere(transform.position + gizmosVector + transform.forward * hit.distance, transform.localScale.z / 2);
        }
        else
        {
            Gizmos.color = Color.green;
            Gizmos.DrawRay(transform.position + gizmosVector, transform.forward * rangeAttack);
        }
    }



    /// <summary>
    /// Метод отвечающий за то что если юниту(врагу) такому то нанестиуронКакойто
    /// </summary>

    public void Damage()
    {
        // Another unit may have killed the target since this hit was scheduled.
        if (enemy_UC != null && enemy_UC.healthPower > 0)
        {
            enemy_UC.TakeDamage(attackPower);
        }
    }

    public void TakeDamage(int damage)
    {
        // Blood
        bloodFX.Play();

        healthPower -= damage;
        SFX.Play();
        // Zero or negative health triggers death; the blood effect and sound still play on the
        // killing hit.
        if(healthPower <= 0)
        {
            DestroyUnit();
        }
    }

    void DestroyUnit()
    {
        StopAllCoroutines();

       
        gameObject.layer = 0;

        // The body stays for 2 seconds; untagged, no unit takes it for an enemy.
        gameObject.tag = "Untagged";

       
        anim.SetInteger(animStatus, isDie);


        // The object stays 2 seconds for the death animation, while Destroy(this) removes this
        // script at the end of the frame.
        Destroy(gameObject, 2f);


        Destroy(this);
    }

}
