/*
 * Plain data for one unit slot's name, level, sprite and card progress, filled by UnitButton.
 */
using UnityEngine;

public class Unit
{
    public string UnitName;
    public int UnitLevel;
    public Sprite UnitSprite;
    public int CurrentCardCount;
    public int CardCountToUpgrade;
}
