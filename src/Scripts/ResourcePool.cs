/*
 * Holds one slurry amount; DrainSlurry returns how much it actually removed, never more than held,
 * and leaves zero when short.
 */
using System;
using UnityEngine;

[Serializable]
public class ResourcePool
{
    public float amount;

    public ResourcePool()
    {

    }


    public void AddResource(float amount)
    {
        this.amount += amount;
    }


    public float DrainSlurry(float amount)
    {
        if (amount > this.amount)
        {
            amount = this.amount;
            this.amount = 0;
        }
        else
            this.amount -= amount;

        return amount;
    }
}
