/*
 * Keeps the player's alchemy vats and running totals of the resources converted from and to. Each
 * conversion step reports into AddToResourceMetrics, which merges amounts per resource type;
 * GetResourceConversionSum adds up one of the two lists. ConfirmNumberOfVats compares the vat
 * count with an allowance built from purchases, research and feature level. When the count is
 * short, it adds one vat through UnlockNextVat, which is capped by the alchemy manager's slot
 * count.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class Alchemist
{
        public Resource previousContents;
        public ResourceType previousTarget;

        public List<Resource> resourcesConvertedFrom = new List<Resource>();
        public List<Resource> resourcesConvertedTo = new List<Resource>();

        public List<AlchemyVat> alchemyVats = new List<AlchemyVat>();

        public float exchRateUpdateCountdownTimer = 300;

        /// <summary>
        /// Starts with one vat, so a new alchemist has a vat before any unlock runs.
        /// </summary>
        public Alchemist()
        {
                alchemyVats.Add(new AlchemyVat());
        }

        public void AddToResourceMetrics(bool convertedTo, ResourceType resType, double amount)
        {
                // Entries of type none and NaN amounts are dropped, so one bad conversion step
                // cannot turn a running total into NaN.
                if (resType == ResourceType.none)
                {
                        return;
                }

                if (Double.IsNaN(amount))
                {
                        return;
                }

                List<Resource> metricList;
                if (convertedTo)
                {
                        metricList = resourcesConvertedTo;
                }
                else
                {
                        metricList = resourcesConvertedFrom;
                }

                bool alreadyExits = false;
                // The loop does not stop at the first match, so if the list holds the same type
                // twice, each of those entries receives the amount.
                foreach (Resource res in metricList)
                {
                        if (res.type == resType)
                        {
                                res.amount += amount;
                                alreadyExits = true;
                        }
                }

                if (!alreadyExits)
                {
                        Resource newRes = new Resource(resType, amount);
                        metricList.Add(newRes);
                }
        }

        public void ConfirmNumberOfVats(GameManager GM)
        {
                GameFeature alchFeature = GM.player.GetFeature(Feature.alchemy);

                if (alchFeature.unlocked)
                {
                        // Convert.ToInt32 rounds the research bonus to the nearest integer, with
                        // ties going to even. For example, 2 purchases, a bonus of 1 and feature
                        // level 5 allow 1 + 2 + 1 + 1 = 5 vats.
                        int vatsAllowed = 1 + GM.player.GetPurchase(156).purchased + Convert.ToInt32(GM.player.researchLab.GetResearchBonus(118, GM));

                        if (alchFeature.level >= 5)
                        {
                                vatsAllowed++;
                        }

                        // Adds at most one vat per call, so a gap of several vats closes over
                        // several calls.
                        if (GM.player.alchemist.alchemyVats.Count < vatsAllowed)
                        {
                                GM.player.alchemist.UnlockNextVat(GM);
                        }
                }
        }

        public double GetResourceConversionSum(bool convertedFrom = true)
        {
                double total = 0;
                if (convertedFrom)
                {
                        foreach (Resource res in resourcesConvertedFrom)
                        {
                                total += res.amount;
                        }
                }
                else
                {
                        foreach (Resource res in resourcesConvertedTo)
                        {
                                total += res.amount;
                        }
                }

                return total;
        }

        public bool UnlockNextVat(GameManager GM)
        {
                // The vat list cannot outgrow the slot array. After adding a vat, SetupOnStartup
                // is rerun; when every slot is already taken, the method returns false.
                if (alchemyVats.Count < GM.alchemyMgr.alchemizerSlot.Length)
                {
                        alchemyVats.Add(new AlchemyVat());
                        GM.alchemyMgr.SetupOnStartup();
                        return true;
                }
                return false;
        }
}
