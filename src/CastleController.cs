using UnityEngine;

/// <summary>
/// A castle at the end of the lanes; the castle that falls ends the battle.
/// </summary>
public class CastleController : MonoBehaviour
{
    [SerializeField] private int Health;
    [SerializeField] private bool IsBotCastle;
    [SerializeField] private GameManager GameManager;

    public void TakeDamage(int damage)
    {
        Health -= damage;

        // The bot's castle falling is the player's win.
        if (Health <= 0)
        {
            GameManager.EndBattle(IsBotCastle);
        }
    }
}
