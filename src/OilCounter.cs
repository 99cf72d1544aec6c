/*
 * A serializable fuel meter that refills to maxOil, loses a fixed step on each RemoveOil call, and
 * opens the fuel popup when it is empty.
 */
using System;
using UnityEngine;

[Serializable]
public class OilCounter
{
    public float oil = 50;
    public float maxOil = 50;
    public float addedFloatOil = 10;
    public float removeFloatOIL = 0.02f;

    public float GetOilValue
    {
        get
        {
            return oil;
        }
    }

    public void Initialize()
    {
        oil = maxOil;
    }

    public void AddOilValue()
    {
        oil = maxOil;
    }

    public void RemoveOil()
    {
        oil -= removeFloatOIL;
        if(oil < 0)
        {
            oil = 0;
        }

        // The clamp above makes this exact check reliable; every call made while empty opens the
        // popup again.
        if(oil ==0)
        {
            popup.inst.InitFuel(true);
        }
    }
}
