/*
 * Plain record of a unit's saved level, damage, heart and card counts.
 */
using UnityEngine;

public class UnitSave
{
    public int Level;
    public int Damage;
    public int Heart;
    public int CardCount;
    public int CardCountMax;
}
