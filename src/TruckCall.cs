/*
 * One truck's number, price class and lock state, as listed in ObjectSaver.TruckSelectorList.
 */
using System;
using Brasavik.Game.Shared;
using UnityEngine;

[Serializable]
public class TruckCall
{
    public int numerickValue;
    public CoastLockType thisCoastLockType;
    public bool lockedAtStart = true;
    [HideInInspector]
    public GameObject UnlockObject;

    /// <summary>
    /// A bought truck stays unlocked in PlayerPrefs.
    /// </summary>
    public bool isLock
    {
        get
        {
            return lockedAtStart && !MyUtils.LoadBool("truckBought" + numerickValue);
        }
        set
        {
            // Stores the inverse, so setting isLock to false saves the bought flag as true.
            MyUtils.SaveBool("truckBought" + numerickValue, !value);
        }
    }
}
