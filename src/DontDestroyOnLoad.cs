/*
 * Keeps the first instance of this object alive across scene loads and destroys later copies. Its
 * AllUnitsInfo is enabled only on the instance that is kept.
 */
using UnityEngine;

[RequireComponent(typeof(AllUnitsInfo))]
public class DontDestroyOnLoad : MonoBehaviour
{
    public static DontDestroyOnLoad dontDestroy;
    AllUnitsInfo allUnitsInfo;

    void Start()
    {
        if (dontDestroy == null)
        {
            allUnitsInfo = GetComponent<AllUnitsInfo>();
            dontDestroy = this;

            DontDestroyOnLoad(gameObject);
            allUnitsInfo.enabled = true;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
