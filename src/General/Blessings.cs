/*
 * Holds the saved state of the blessing feature: the active and offered blessing lists, a reset
 * counter, two timers counted in seconds, and two confirmation flags. Slot counts are not stored.
 * They are recomputed on every call from the player's buildings, research, quests, features and
 * purchases, so they follow those sources as they change. UnlockBlessings creates empty lists
 * before it calls blessingMgr's startup setup, so those lists are non-null by the time the setup
 * runs.
 */
using System.Collections.Generic;
using System;

[System.Serializable]
public class Blessings
{
    public List<Blessing> activeBlessings;
    public List<Blessing> availableBlessings; // should always be 3
    public int blessingResets;
    public float blessingResetTimer = 21600; //6hrs
    public float blessingExpireTimer = 43200; // 12hrs
    public bool confirmOfferings = true;
    public bool confirmOfferingReset = true;

    public Blessings()
    {

    }

    /// <summary>
    /// There is no base value, so the total stays 0 until a source contributes. The two
    /// double-valued sources go through Convert.ToInt32, which rounds to the nearest integer (ties
    /// go to even) instead of truncating.
    /// </summary>
    public int CalculateBlessingSlots(GameManager GM)
    {
        int total = 0;
        //Addition
        total += Convert.ToInt32(GM.player.fortress.GetBuilding(40).GetBuildingUpgrade(1).effectAmount); // from the tower
        total += Convert.ToInt32(GM.player.researchLab.GetResearchBonus(105, GM)); // from Blessing research
        total += GM.player.quester.GetQuestUpgrade(700).level; // From quest
        total += GM.player.GetPurchase(190).purchased;
        return total;
    }

    public int CalculateOfferingSlots(GameManager GM)
    {
        // For example, one purchase, a research bonus of 1.0, feature level 5 and upgrade 2 at
        // level 6 give 2+1+1+1+1 = 6.
        int total = 2; //Base
        total += GM.player.GetPurchase(191).purchased; // From Purchase
        total += Convert.ToInt32(GM.player.researchLab.GetResearchBonus(106, GM)); // From Research
        if (GM.player.GetFeature(Feature.blessings).level >= 5)
        {
            total++;
        }
        if (GM.player.fortress.GetBuilding(40).GetBuildingUpgrade(2).level >= 6)
        {
            total++;
        }
        return total;
    }

    public Blessing GetAvailableBlessing(int slot)
    {
        // Returns the first blessing with a matching slot, or null if none matches.
        return availableBlessings.Find(blessing => blessing.slot == slot);
    }

    public void UnlockBlessings(GameManager GM)
    {
        GM.player.GetFeature(Feature.blessings).Unlock(GM, false);
        // These assignments replace any existing lists, so calling this again drops the current
        // active and offered blessings.
        activeBlessings = new();
        availableBlessings = new();
        GM.player.researchLab.UnlockResearch(33, GM, false);
        GM.player.researchLab.UnlockResearch(105, GM, false);
        GM.player.researchLab.UnlockResearch(106, GM, false);
        GM.menuController.CheckButtonUnlocks();
        GM.blessingMgr.SetUpOnStartUp();
    }
}
