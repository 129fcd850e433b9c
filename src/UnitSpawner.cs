/*
 * Holds an Inspector-set list of unit prefabs and has no methods.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitSpawner : MonoBehaviour
{
    [SerializeField]
    public List<GameObject> listOfUnits = new List<GameObject>();
}
