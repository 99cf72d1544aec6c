using System.Collections.Generic;
using Brasavik.Game.Shared;
using UnityEngine;

/// <summary>
/// Rewards and prices; kept across the scene change, since targets in the game scene pay from it.
/// </summary>
public class GlobalObserver : MonoBehaviour
{
    public static GlobalObserver inst;
    public List<RANDO> randoList = new List<RANDO>();
    public List<CoastLock> coastList = new List<CoastLock>();

    void Awake()
    {
        inst = this;
        DontDestroyOnLoad(gameObject);
    }

    public RANDO GetRANDO(RANDOType type)
    {
        return randoList.Find(r => r.type == type);
    }

    public int GetCoastValue(CoastLockType type)
    {
        return coastList.Find(c => c.type == type).value;
    }
}
