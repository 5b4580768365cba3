/*
 * Tracks one game feature's unlock state, level, cumulative XP and assigned workers, and drives
 * that feature's progression. XP arrives through GainXP, which applies level, global, building,
 * talent and party modifiers and then calls LevelUp as many times as the total allows. LevelUp
 * moves the level thresholds forward and fires feature-specific unlocks, pop-ups and faction
 * unlocks. The two threshold setters compute the same cost series one level apart, and a threshold
 * of 0 is treated as not yet computed and rebuilt on demand. Alerts are kept per feature and keyed
 * by id.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// This is used to contain unlocked features
/// </summary>
[System.Serializable]
public class GameFeature
{
    /// <summary>
    /// Selects which branch of LevelUp, ReturnDisplayName and ReturnDisplayDesc applies, and which
    /// activity GetTalentXpBonus matches heroes against.
    /// </summary>
    public Feature type;
    public bool unlocked;
    public int level;
    /// <summary>
    /// Cumulative XP across all levels. It is not reset on level-up, so progress within a level is
    /// measured against XPforLastLevel.
    /// </summary>
    public double XP;
    /// <summary>
    /// XP total at which the current level began. A value of 0 makes GetXpPercentage and
    /// GetXpString recompute it.
    /// </summary>
    public double XPforLastLevel;
    /// <summary>
    /// XP total needed for the next level. A value of 0, as left by the parameterless constructor,
    /// triggers SetXPforNextLevel before use.
    /// </summary>
    public double XPforNextLevel;
    /// <summary>
    /// Count of workers on this feature, kept at or above zero by AddWorker and RemoveWorker, and
    /// read by GetWorkerBonus.
    /// </summary>
    public int assignedWorkers;
    public Metrics metrics = new Metrics();
    /// <summary>
    /// Serializers that honor NonSerialized do not persist this field, so alerts are not saved with
    /// the rest of the feature.
    /// </summary>
    [System.NonSerialized] public List<Alert> alerts = new List<Alert>();

    /// <summary>
    /// Starts a feature at level 0 with the first threshold at 1000 XP and an empty metric list.
    /// </summary>
    public GameFeature(Feature type)
    {
        this.type = type;
        level = 0;
        XP = 0;
        XPforLastLevel = 0;
        XPforNextLevel = 1000;
        metrics.metrics = new List<Metric>();
    }

    /// <summary>
    /// Leaves the thresholds at 0, which the XP methods detect and recompute lazily.
    /// </summary>
    public GameFeature()
    { }

    /// <summary>
    /// Keeps at most one alert per id. A matching id has its text and remaining duration
    /// overwritten in place, and the method returns before anything is added.
    /// </summary>
    public void AddAlert(int id, string text, float duration = 30)
    {
        foreach(Alert test in alerts)
        {
            if (test.id == id)
            {
                test.alertText = text;
                test.durationLeft = duration;
                return;
            }
        }

        alerts.Add(new Alert(id, text, duration));
    }

    /// <summary>
    /// Assigns a worker only when the fortress reports at least one free, then refreshes the header
    /// count. Otherwise it does nothing.
    /// </summary>
    public void AddWorker(GameManager GM)
    {
        if (GM.player.fortress.GetAvailableWorkers(GM) > 0)
        {
            assignedWorkers++;
            GM.headerMgr.UpdateWorkerHeaderText();
        }
    }

    /// <summary>
    /// Removes only the first alert with the id. A missing id is ignored.
    /// </summary>
    public void ClearAlert(int id)
    {
        Alert alert = alerts.Find(alert => alert.id == id);
        if(alert != null)
        {
            alerts.Remove(alert);
        }
    }

    /// <returns>true when they level up</returns>
    public bool GainXP(double amount, GameManager GM, Party featureParty = null)
    {
        // The penalty compounds per level above 30, e.g. level 31 keeps 97% of the amount and
        // level 35 keeps 0.97^5 ≈ 85.9%.
        if(level > 30)
        {
            amount *= Math.Pow(0.97, level - 30); //every level above 30 degrades XP by another 3%
        }

        // A NaN total would never satisfy the level-up comparison and would break the progress
        // display, so it falls back to the start of the current level.
        if (double.IsNaN(XP))
        {
            XP = this.XPforLastLevel;
        }

        // This runs after the level penalty, so a NaN amount becomes a flat 1 before the
        // multipliers are applied.
        if (double.IsNaN(amount))
        {
            amount = 1;
        }

        bool leveledUp = false;
        // Without this recompute, a zero threshold would be met by any XP total.
        if(XPforNextLevel == 0)
        {
            SetXPforNextLevel();
        }

        // Multiplier is the global feature-XP mod times the track building's upgrade effect at
        // index 4, then times the summed hero talent bonus.
        double xpMod = GM.GetGlobalModValue(GlobalModTypes.xpFeature, false, ModType.mult) * GM.player.fortress.GetBuilding((int)Buildings.track).GetBuildingUpgradeEffectAmount(4, false);
        xpMod *= GetTalentXpBonus(GM);
        double partyBonus = 1;
        // The party's relic charges by the same fully modified amount that is added to XP, cast to
        // float.
        if(featureParty != null)
        {
            partyBonus = featureParty.CalculatePartyXpBonus();
            featureParty.GainRelicCharge(RelicChargeMode.featureXP, (float)(amount * xpMod * partyBonus), GM);
        }

        XP += amount * xpMod * partyBonus;
        // A single large gain can cross several thresholds. Each LevelUp raises XPforNextLevel, so
        // the loop ends once XP falls below the new threshold.
        while(XP >= XPforNextLevel)
        {
            LevelUp(GM);
            leveledUp = true;
        }

        // Only one pop-up is shown per call, reporting the final level even after multiple
        // level-ups.
        if(leveledUp)
        {
            GM.PopUpBox("Feature Level Gained", "The " + CustomFunctions.GetFeatureDisplayName(type) + " leveled up!  It is now level " + level.ToString() + "!", 2, type, "", CustomFunctions.GetFeatureIcon(type));
        }
        return leveledUp;
    }

    public Alert GetAlert(int id)
    {
        return alerts.Find(alert => alert.id == id);
    }

    /// <summary>
    /// Fraction of the current level completed, e.g. at level 3 (last 2500, next ≈ 5479) an XP
    /// total of 4000 gives 1500 / 2979 ≈ 0.50.
    /// </summary>
    public float GetXpPercentage()
    {
        if (XPforNextLevel == 0)
        {
            SetXPforNextLevel();
        }

        if (XPforLastLevel == 0)
        {
            SetXPforLastLevel();
        }

        return (float)((XP - XPforLastLevel) / (XPforNextLevel - XPforLastLevel));
    }

    /// <summary>
    /// Shows progress within the current level against that level's span, both formatted by
    /// Display_KMBT rather than as raw totals.
    /// </summary>
    public string GetXpString()
    {
        if (XPforNextLevel == 0)
        {
            SetXPforNextLevel();
        }

        if (XPforLastLevel == 0)
        {
            SetXPforLastLevel();
        }

        return DisplayConversions.Display_KMBT(XP - XPforLastLevel) + " / " + DisplayConversions.Display_KMBT(XPforNextLevel - XPforLastLevel);
    }

    /// <summary>
    /// Talent 5060 bonuses stack additively, with each hero adding its value minus 1, so two heroes
    /// at 1.1 give 1.2. Heroes on the feature's own activity use GetTalentBonus instead of the
    /// cached calculatedValue.
    /// </summary>
    public double GetTalentXpBonus(GameManager GM)
    {
        double bonus = 1;
        Activities activity = CustomFunctions.GetActivityAssociatedWithFeature(type);
        foreach(Hero pizza in GM.player.heroes)
        {
            if(pizza.activity != activity) //we're not assigned to the associated activity
            {
                bonus += pizza.GetTalent(5060).calculatedValue - 1;
            }
            else
            {
                bonus += pizza.GetTalent(5060).GetTalentBonus(pizza, false, 1, false) - 1;
            }
        }

        return bonus;
    }

    /// <summary>
    /// Each extra worker contributes 94% of the previous one, e.g. 0.1 per worker with 3 workers
    /// sums to 0.1 + 0.094 + 0.08836 = 0.28236. That sum is scaled by the global
    /// worker-effectiveness mod and then 1 is added, so zero workers yield exactly 1.
    /// </summary>
    public double GetWorkerBonus(double perWorkerBonus, GameManager GM)
    {
        double bonus = 0;
        for(int i = 0; i < assignedWorkers; i++)
        {
            bonus += perWorkerBonus;
            perWorkerBonus *= .94;
        }
        return 1 + bonus * GM.GetGlobalModValue(GlobalModTypes.workerEffectiveness, false, ModType.mult);
    }

    /// <summary>
    /// Rebuilds the start threshold from scratch. For level 1 and above it equals what
    /// SetXPforNextLevel gives for the previous level, e.g. level 3 gives 1000 + 1500 = 2500, which
    /// matches level 2's next threshold. At level 0 it stays 0.
    /// </summary>
    public void SetXPforLastLevel()
    {
        XPforLastLevel = 0;
        if(level >= 1)
        {
            XPforLastLevel += 1000;
        }
        // The loop stops at level - 2 so the sum lags the next-level series by exactly one term.
        for(int i = 1; i < level - 1; i++)
        {
            if(i == 1)
            {
                XPforLastLevel += 1500;
            }
            else
            {
                XPforLastLevel += Math.Pow(i, 1.575) * 1000;
            }
            // From index 50 onward the whole running total is multiplied by 1.1 after each term,
            // so costs grow geometrically on top of the power curve.
            if (i >= 50)
            {
                XPforLastLevel *= 1.1;
            }
        }
    }

    /// <summary>
    /// Sums 1000 plus one term per index below the level. Index 0 adds 0, index 1 adds 1500, and
    /// later indexes add i^1.575 × 1000, e.g. level 3 gives 1000 + 0 + 1500 + 2979 ≈ 5479.
    /// </summary>
    public void SetXPforNextLevel()
    {
        XPforNextLevel = 1000;
        for (int i = 0; i < level; i++)
        {
            if (i == 1)
            {
                XPforNextLevel += 1500;
            }
            else
            {
                XPforNextLevel += Math.Pow(i, 1.575) * 1000;
            }
            if(i >= 50)
            {
                XPforNextLevel *= 1.1;
            }
        }
    }

    /// <summary>
    /// The order matters: the level is raised first, then the old next threshold becomes the new
    /// start, then the next threshold is rebuilt for the new level. Every check in the switch below
    /// sees the new level.
    /// </summary>
    public void LevelUp(GameManager GM)
    {
        level++;
        XPforLastLevel = XPforNextLevel;

        SetXPforNextLevel();

        // Stays 0 unless a branch chooses a faction mod type. Only positive values reach
        // UnlockFaction.
        int faction = 0;

        //custom unlocks per feature
        switch (type)
        {
            case Feature.alchemy:
                //unlock a new alchemy tub
                if (level == 5)
                {
                    GM.player.alchemist.UnlockNextVat(GM);
                    GM.PopUpBox("Alchemizer Unlocked", "You have unlocked another alchemizer at the Alchemist!  Now you can turn more of crappy resources into other crappy resources!", 3, type, "Icons/UI/marketplace/alchemizer", null);
                }
                break;

            case Feature.apothecary:
                // The apothecary's upgrade points are refreshed on every level, not only at the
                // unlock levels 1, 3, 5 and 7.
                if(level == 1)
                {
                    GM.apothecaryMgr.CheckButtons();
                    GM.PopUpBox("Distilling Unlocked", "You can now distill usables at the Apothecary!  Head to the Apothecary to learn more!", 3, type, "Icons/UI/apothecary/distiller", null);
                }
                if (level == 3)
                {
                    GM.apothecaryMgr.CheckButtons();
                    GM.PopUpBox("Brewing Unlocked", "You can now brew usables at the Apothecary!  Head to the Apothecary to learn more!", 3, type, "Icons/UI/apothecary/distiller", null);
                }
                if (level == 5)
                {
                    GM.player.apothecary.UnlockNextDistiller(GM);
                    GM.PopUpBox("Distiller Unlocked", "You have unlocked another distiller at the Apothecary!  Now you can make more of your usables more or less garbage!", 3, type, "Icons/UI/apothecary/distiller", null);
                }
                if (level == 7)
                {
                    GM.player.apothecary.UnlockNextBrewer(GM);
                    GM.PopUpBox("Brewer Unlocked", "You have unlocked another brewer at the Apothecary!  Now you can brew more garbage usables!", 3, type, "Icons/UI/apothecary/brew", null);
                }

                GM.apothecaryMgr.UpdateUpgradePoints();
                break;

            case Feature.artifacts:
                if (level == 3)
                {
                    GM.player.artifactory.UnlockNextCharger(GM);
                }

                // Because this uses >=, the faction unlock is requested again on every level from
                // 10 upward.
                if (level >= 10)
                {
                    faction = (int)GlobalModTypes.cowboy;
                }

                GM.artifactMgr.UpdateUpgradePoints();
                break;

            case Feature.bazaar:
                switch (level)
                {
                    case 3:
                        GM.PopUpBox("New Disposal Ooze", "You can now dispose of materials into a higher tier ooze!", 3, type, "", CustomFunctions.GetResourceSprite(ResourceType.ooze2));
                        break;
                    case 5:
                        GM.PopUpBox("New Disposal Ooze", "You can now dispose of materials into a higher tier ooze!", 3, type, "", CustomFunctions.GetResourceSprite(ResourceType.ooze3));
                        break;
                    case 7:
                        GM.PopUpBox("New Disposal Ooze", "You can now dispose of materials into a higher tier ooze!", 3, type, "", CustomFunctions.GetResourceSprite(ResourceType.ooze4));
                        break;
                    case 10:
                        GM.PopUpBox("New Disposal Ooze", "You can now dispose of materials into a higher tier ooze!", 3, type, "", CustomFunctions.GetResourceSprite(ResourceType.ooze5));
                        break;
                    case 14:
                        GM.PopUpBox("New Disposal Ooze", "You can now dispose of materials into a higher tier ooze!", 3, type, "", CustomFunctions.GetResourceSprite(ResourceType.ooze6));
                        break;
                }
                GM.bazaarMgr.UpdateUpgradePoints();
                break;

            case Feature.blacksmith:
                // Unlike the other factions, the blacksmith's is requested only at exactly level
                // 10.
                if (level == 10)
                {
                    faction = (int)GlobalModTypes.blackSmith;
                }

                // Research unlocks use >= thresholds, so they are re-sent on every later level
                // while the research feature is unlocked.
                if (GM.player.GetFeature(Feature.research).unlocked)
                {
                    if(level >= 3)
                    {
                        GM.player.researchLab.UnlockResearch((int)UnlockableResearch.forgeHammerGrade3, GM, false);
                    }
                    if (level >= 4)
                    {
                        GM.player.researchLab.UnlockResearch((int)UnlockableResearch.refinerGrade2, GM, false);
                    }
                    if (level >= 8)
                    {
                        GM.player.researchLab.UnlockResearch((int)UnlockableResearch.refinerGrade3, GM, false);
                    }
                    if (level >= 9)
                    {
                        GM.player.researchLab.UnlockResearch((int)UnlockableResearch.forgeAnvilGrade4, GM, false);
                    }
                }

                GM.blacksmithMgr.UpdateBlacksmithUpgradePoints();
                break;

            case Feature.blessings:
                if (level == 5)
                {
                    GM.PopUpBox("Offering Slot Unlocked", "That blessing level just unlocked an new offering slot!", 3, type, "Icons/Resources/blessing", null);
                    GM.blessingMgr.SetUpOnStartUp();
                }
                if (level >= 10)
                {
                    faction = (int)GlobalModTypes.blessingFac;
                }
                break;

            case Feature.dungeonDiving:
                if(level >= 20)
                {
                    faction = (int)GlobalModTypes.diver;
                }
                break;

            case Feature.expedition:
                // A new expedition team is deployed only at exactly level 3.
                if (level == 3)
                {
                    GM.expeditionMgr.DeployNewExpeditionTeam();
                }
                if(level == 4)
                {
                    GM.PopUpBox("New Expedition Type Available", "You can now undertake expeditions to find rare treasure!", 3, type, "Icons/Expedition/treasure", null);
                }
                if (level == 10)
                {
                    GM.PopUpBox("New Expedition Type Available", "You can now undertake expeditions to burge blacksmithing bastions looking for new crafting recipes", 3, type, "Icons/Expedition/craftRecipe", null);
                }
                if(level == 15)
                {
                    GM.PopUpBox("New Expedition Type Available", "You can now undertake expeditions to find airships parts in the back of random trucks!", 3, type, "Icons/Expedition/airshipParts", null);
                }

                if (level >= 10)
                {
                    faction = (int)GlobalModTypes.expedition;
                }
                break;

            case Feature.fortress:
                if(level >= 5)
                {
                    GM.player.researchLab.UnlockResearch((int)UnlockableResearch.barracksExpander, GM, false);
                }
                if (level >= 10)
                {
                    faction = (int)GlobalModTypes.fortress;
                }
                break;

            case Feature.library:
                // Books unlock at levels 4, 6, 8, 12 and 15. Level 5 only announces a new
                // expedition type.
                switch (level)
                {
                    case 4:
                        GM.player.library.UnlockNextBook(GM, 0, false);
                        break;
                    case 5:
                        GM.PopUpBox("New Expedition Type Available", "You can now undertake expeditions to old tombs in hopes you can find some good stuff!", 3, type, "Icons/Expedition/tomb", null);
                        break;
                    case 6:
                        GM.player.library.UnlockNextBook(GM, 0, false);
                        break;
                    case 8:
                        GM.player.library.UnlockNextBook(GM, 0, false);
                        break;
                    case 12:
                        GM.player.library.UnlockNextBook(GM, 0, false);
                        break;
                    case 15:
                        GM.player.library.UnlockNextBook(GM, 0, false);
                        break;
                }
                if (level >= 10)
                {
                    faction = (int)GlobalModTypes.library;
                }
                break;

            case Feature.garden:
                // A troll upgrade is attempted on every level from 2 through 50, except levels 4,
                // 5, 10, 15 and 20, which grant their own reward instead.
                bool check = true;
                if(level < 2)
                {
                    check = false;
                }
                if(level == 4)
                {
                    check = false;
                    GM.PopUpBox("New Expedition Type Available", "You can now undertake expeditions to raid old barns and steal plants!", 3, type, "Icons/Expedition/barn", null);
                }
                if(level == 5 || level == 10)
                {
                    check = false;
                    GM.player.garden.UnlockNextPlot(GM);
                    GM.PopUpBox("Garden Plot Unlocked", "That garden level unlocked another garden plot.  Go plant stuff!", 3, type, "Icons/UI/Garden/dirtPlot", null);
                }
                if(level == 15)
                {
                    check = false;
                    GM.player.researchLab.UnlockResearch((int)UnlockableResearch.wildPlants, GM, false);
                }
                if(level == 20)
                {
                    faction = (int)GlobalModTypes.garden;
                    check = false;
                }
                if(level > 50) //after level 50 no more trolls are unlocked
                {
                    check = false;
                }

                if (check)
                {
                    int result = GM.player.garden.UnlockNextUpgrade();
                    // A non-positive result means no troll was unlocked. A positive one also names
                    // the icon path used in the pop-up.
                    if (result > 0)
                    {
                        GM.PopUpBox("Troll Discovered", "A new troll has found its way to the garden - go feed it!", 3, type, "Icons/Garden/" + result.ToString(), null);
                    }
                }
                break;

            case Feature.quests:
                // Crest reward scales with the new level, e.g. reaching level 6 grants 30.
                GM.player.GainResource(ResourceType.QuestCrest, level * 5, GM);
                GM.PopUpBox("Quest Crests Acquired", "That Quest level earned you some bonus Quest Crests!  Maybe now you can afford that shiny new upgrade!", 2, type, "Icons/Resources/questCrest", null);
                break;

            case Feature.research:
                // The funding cap is recalculated on every research level before any
                // grade-specific unlock.
                GM.player.researchLab.CalculateFundingCap(GM);
                switch (level)
                {
                    case 2:
                        GM.player.researchLab.UnlockResearch((int)UnlockableResearch.ascensionGrade1, GM, false);
                        break;
                    case 4:
                        GM.player.researchLab.UnlockResearch((int)UnlockableResearch.ascensionGrade2, GM, false);
                        break;
                    case 8:
                        GM.player.researchLab.UnlockResearch((int)UnlockableResearch.ascensionGrade3, GM, false);
                        break;
                }
                // Grade 4 needs both level 15 or higher and purchase 82 bought, so it is re-sent
                // on each later level once both hold.
                if(level >= 15 && GM.player.GetPurchase(82).purchased > 0)
                {
                    GM.player.researchLab.UnlockResearch((int)UnlockableResearch.ascensionGrade4, GM, false);
                }
                break;
            case Feature.dojo:
                if(level >= 10) {
                    faction = (int)GlobalModTypes.dojo;
                }
                break;
        }
        
        //start up a new faction, if needed
        if (faction > 0 && GM.player.IsUnlocked(Unlocks.factions))
        {
            GM.factionMgr.UnlockFaction(faction);
        }
    }

    /// <summary>
    /// Never lets the count drop below zero. The header is refreshed only when a worker was
    /// actually removed.
    /// </summary>
    public void RemoveWorker(GameManager GM)
    {
        if (assignedWorkers > 0)
        {
            assignedWorkers--;
            GM.headerMgr.UpdateWorkerHeaderText();
        }
    }

    /// <summary>
    /// Types without a listed description, including dojo, return an empty string.
    /// </summary>
    public string ReturnDisplayDesc()
    {
        if (type == Feature.airships)
            return "Sail contraptions through the sky that should not fly";
        if (type == Feature.artifacts)
            return "Charge and upgrade artifacts that provide special powers";
        if (type == Feature.blacksmith)
            return "Salvage, upgrade, and craft equipment";
        if (type == Feature.blessings)
            return "Offer gifts to the OMEGA mullet in exchange for temporary boosts";
        if (type == Feature.expedition)
            return "Go on trips for a variety of loot";
        if (type == Feature.adventure)
            return "Explore areas and clear them of monsters";
        if (type == Feature.fortress)
            return "Construct and upgrade buildings";
        if (type == Feature.library)
            return "Read stuff to learn how to be awesome";
        if (type == Feature.marketplace)
            return "Buy your way to success";
        if (type == Feature.research)
            return "Science your way to victory";
        return "";
    }

    /// <summary>
    /// Types without a listed name return an empty string.
    /// </summary>
    public string ReturnDisplayName()
    {
        string name;
        switch (type)
        {
            case Feature.airships:
                name = "Airships";
                break;
            case Feature.artifacts:
                name = "Artifacts";
                break;
            case Feature.blacksmith:
                name = "Blacksmith";
                break;
            case Feature.blessings:
                name = "Blessings";
                break;
            case Feature.dojo:
                name = "DoughJough";
                break;
            case Feature.expedition:
                name = "Expeditions";
                break;
            case Feature.adventure:
                name = "Adventuring";
                break;
            case Feature.fortress:
                name = "Fortress";
                break;
            case Feature.library:
                name = "Library";
                break;
            case Feature.marketplace:
                name = "Marketplace";
                break;
            case Feature.research:
                name = "Research";
                break;
            default:
                name = "";
                break;
        }

        return name;
    }

    /// <summary>
    /// Repeat unlocks are ignored unless reunlockAllowed is set. Either way, a performed unlock
    /// refreshes the menu's button unlock state.
    /// </summary>
    public void Unlock(GameManager GM, bool reunlockAllowed = false)
    {
        if (unlocked && !reunlockAllowed) 
        { 
            return;
        }
        unlocked = true;
        GM.menuController.CheckButtonUnlocks();
    }
}
