using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-truck fuel, sounds and purchase state, and the prefabs the game spawns; kept across the
/// scene change.
/// </summary>
public class ObjectSaver : MonoBehaviour
{
    public static ObjectSaver Instance;
    public bool NeedDisableEffects;
    public List<OilCounter> oilListAtNumericOnTracktors = new List<OilCounter>();
    public List<truckSound> truckSNDList = new List<truckSound>();
    public List<TruckCall> TruckSelectorList = new List<TruckCall>();
    public GameObject OILPrefab;
    /// <summary>
    /// One target prefab a level, in the order of the choose menu's numbers.
    /// </summary>
    public List<GameObject> targetPrefabs = new List<GameObject>();

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public GameObject GetActualTargetPrefab()
    {
        return targetPrefabs[ChoosemenuHandler.inst.number];
    }
}
