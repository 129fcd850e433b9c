/*
 * Holds an inspector-filled array of per-unit stats; the header says unit names come from the
 * names of their sprites.
 */
using UnityEngine;

public class AllUnitsInfo : MonoBehaviour
{
    [Header("!!! За названия юнитов отвечают названия их картинок !!!")]
    public UnitInfo[] UnitsInfo;

    void Start()
    {
        
    }
}

[System.Serializable]
public class UnitInfo
{
    /// <summary>
    /// This field is private but serialized, so only the inspector sets it.
    /// </summary>
    [SerializeField] private string UnitName;
    public Sprite UnitSprite;
    public int Speed;
    public int Time;
    public int Price;
    public int lvl1_damage;
    public int lvl1_heart;
}
