/*
 * Tracks one research project's progress toward its next level and computes the bonus it grants.
 * The project is identified by id, and its static definition is fetched lazily through GetData and
 * cached in a non-serialized field, so after loading a save the cache starts empty and is refilled
 * on first use. ResearchTeam.AdvanceResearch subtracts effort from effortRequiredLeft. When that
 * reaches zero or below, CompleteResearch raises the level, rescales the effort for the next
 * level, refreshes feature bonuses and runs any side effect tied to the id. GetBonus turns the
 * level into a number that GenerateBonusDisplayString formats and ResearchLab.GetResearchBonus
 * returns to callers.
 */
using System;
using TMPro;
using UnityEngine;


[Serializable]
public class Research
{
    public int id;
    public int level;
    /// <summary>
    /// Total effort for the current level. effortRequiredLeft counts down from it and can go below
    /// zero by the overshoot of the last tick, which CompleteResearch carries into the next level.
    /// </summary>
    public double effortRequired;
    public double effortRequiredLeft;
    public double totalFundingConsumed;

    /// <summary>
    /// Cache of the definition, empty after deserialization; read it through GetData rather than
    /// directly.
    /// </summary>
    [NonSerialized] public ResearchData data;
    /// <summary>
    /// -1 marks the project as not held in a slot; CompleteResearch at max level and
    /// ResearchTeam.ClearResearch both put it back to -1.
    /// </summary>
    public int slot = -1;


    /// <summary>
    /// Leaves every field at its default; data stays null until GetData runs.
    /// </summary>
    public Research()
    {

    }


    /// <summary>
    /// GetData must run before data.effortRequired is read, so a new project starts at level 0 with
    /// both effort fields equal to the base cost.
    /// </summary>
    public Research(int id)
    {
        this.id = id;
        GetData();
        effortRequired = data.effortRequired;
        effortRequiredLeft = data.effortRequired;
    }


    /// <summary>
    /// Runs once per milestone, when effortRequiredLeft has dropped to zero or below. offline only
    /// hides the ordinary milestone popup; the maxed-out popup still appears.
    /// </summary>
    public void CompleteResearch(GameManager GM, bool offline = false)
    {
        GetData();
        // The level rises first so the max-level check, the bonus refresh and the id side effects
        // all see the new level.
        level++;
        GM.player.GainResource(ResourceType.particles, 1, GM);

        // At max level the effort is not refilled, so effortRequiredLeft stays at or below zero
        // and AdvanceResearch stops on its level check.
        if (level >= data.maxLevel)
        {
            slot = -1;
        }
        else
        {
            // Example: effortRequired 100, multiplier 1.5, left at -5 after the final tick;
            // effortRequired becomes 150 and left becomes 145, so the overshoot is kept.
            effortRequired *= data.effortMultPerLevel;
            effortRequiredLeft += effortRequired;
        }
        // Bonuses are recomputed after the level change so the new value takes effect immediately.
        GM.UpdateFeatureBonuses(CustomFunctions.GetRequiredFeatureUpdate(GetData().bonusType));


        // These side effects run on every completion of the matching id, not only on the first
        // level.
        switch (id)
        {
            case 16:                //accessory slots
                GM.player.inv.ConfirmItemSlots(GM, true, true, true, true);
                break;
            case 18:                //weapon slots
                GM.player.inv.ConfirmItemSlots(GM, false, false, true, true);
                break;
            case 19:                //armor slots
                GM.player.inv.ConfirmItemSlots(GM, false, true, true, true);
                break;
            case 20:                //misc item slots
                GM.player.inv.ConfirmItemSlots(GM, false, false, false, true);
                break;

            case 26:            //expand skill loadouts
                GM.skillMgr.CalculateNumLoadoutSlots();
                break;
            case 28:            //more expeditions
                GM.player.expeditions.numAvailableExpeditions++;
                break;
            case 29:            //forge clusters
                GM.blacksmithMgr.SetUpOnStartup();
                break;
            case 44:            //mass production
                GM.fortressMgr.UpdateBuildingSpace();
                break;
            case 100:           //unlock Treasury
                {
                    GM.fortressMgr.GetBuildingSlot(6).UnlockBuilding();
                    GM.GeneratePlotBox(31);
                    break;
                }
            case 101:           //unlock Offerings research
                {
                    GM.player.researchLab.UnlockResearch(102, GM);
                    GM.GeneratePlotBox(20);
                    break;
                }
            case 102:           //unlock Offerings housing
                {
                    GM.GeneratePlotBox(21);
                    break;
                }
            case 103:           //unlock Skills r aka skill pages
                {
                    GM.skillMgr.SetupOnStartup();
                    break;
                }
            case 104:           //unlock Skills upgradessssss
                {
                    GM.player.researchLab.UnlockResearch(11, GM);
                    GM.player.researchLab.UnlockResearch(12, GM);
                    GM.player.researchLab.UnlockResearch(13, GM);
                    GM.researchMgr.SetupOnStartup();
                    break;
                }
            case 105:           //unlock Blessings r
                {
                    GM.blessingMgr.SetUpOnStartUp();
                    break;
                }
            case 106:           //unlock Blessings housing
                {
                    GM.blessingMgr.SetUpOnStartUp();
                    break;
                }
            case 107:           //unlock Research teams upgrades
                {
                    GM.researchMgr.pendingTeamUnlock = true;
                    GM.player.researchLab.UnlockResearch(108, GM);
                    GM.researchMgr.SetupOnStartup();
                    break;
                }
            case 108:           //unlock Research teams unlock
                {
                    GM.researchMgr.pendingTeamUnlock = true;
                    GM.researchMgr.SetupOnStartup();
                    break;
                }
            case 109:           //unlock additional Expedition Teams
                {
                    GM.expeditionMgr.DeployNewExpeditionTeam();
                    break;
                }
            case 112:           //unlock forge clusters
                {
                    GM.blacksmithMgr.SetUpOnStartup();
                    GM.player.researchLab.UnlockResearch(113, GM);       //also unlock forge housing
                    break;
                }
            case 113:           //unlock forge clusters
                {
                    GM.blacksmithMgr.SetUpOnStartup();
                    break;
                }
            case 114:           //unlock artifacts
                {
                    GM.artifactMgr.SetupOnStartup();
                    break;
                }
            case 115:           //unlock additional hero slots r
                {
                    GM.heroMgr.CalculateMaxHeroes();
                    GM.heroMgr.RepopulateHeroSlots();
                    GM.player.researchLab.UnlockResearch(116, GM);
                    GM.heroMgr.SetUpOnStartup();
                    break;
                }
            case 116:           //unlock additional hero slots renown
                {
                    GM.heroMgr.CalculateMaxHeroes();
                    GM.heroMgr.RepopulateHeroSlots();
                    GM.heroMgr.SetUpOnStartup();
                    break;
                }
            case 118:           //Alchemist additional vat
                {
                    GM.player.alchemist.UnlockNextVat(GM);
                    break;
                }
            case 119:           //unlock additional distiller, impatience intensifies
                {
                    GM.player.apothecary.UnlockNextDistiller(GM);
                    GM.apothecaryMgr.UpdateDistillers();
                    break;
                }
            case 120:           //unlock Illusory Ring Gang faction
                {
                    GM.factionMgr.UnlockFaction(8);
                    break;
                }
            case 122:           //unlock Harem
                {
                    GM.fortressMgr.GetBuildingSlot(7).UnlockBuilding();
                    GM.GeneratePlotBox(63);
                    break;
                }
            case 123:           //unlock Baths
                {
                    GM.fortressMgr.GetBuildingSlot(8).UnlockBuilding();
                    GM.GeneratePlotBox(64);
                    break;
                }

        }


        // level > 1 means a project whose maxLevel is 1 never shows this popup; it falls through
        // to the milestone popup instead, or to no popup when offline.
        if (level == data.maxLevel && level > 1)
        {
            GM.PopUpBox("Project Maxed Out", "The project " + data.name + " has reached its final milestone!  " + RandGen.GetCongrats() + "  Now you need to go start another project", 3, Feature.research, "", data.icon);
            slot = -1;
        }
        else if (!offline)
        {
            GM.PopUpBox("Project Milestone Reached", "Research project " + data.name + " has reached a milestone!  " + data.completionMessage, 1, Feature.research, "", data.icon);
        }

    }


    /// <summary>
    /// Unlock-type bonuses are always shown as a percentage with no decimals, whatever displayType
    /// says. For percent, a bonus of 1.25 is passed on as 0.25. For reduxPercent, a bonus of 1.25
    /// is passed on as 1/1.25 = 0.8.
    /// </summary>
    public string GenerateBonusDisplayString(GameManager GM)
    {
        GetData();

        if (data.bonusType == GlobalModTypes.unlock)
            return DisplayConversions.Percentage(GetBonus(GM), 0);

        switch (data.displayType)
        {
            case UpgradeDisplayType.flat:
                {
                    return GetBonus(GM).ToString("n0");
                }
            case UpgradeDisplayType.percent:
                {
                    return DisplayConversions.Percentage(GetBonus(GM) - 1f, 1);
                }
            case UpgradeDisplayType.time:
                {
                    return DisplayConversions.FormatTime_D_H_M_S((float)GetBonus(GM), 2);
                }
            case UpgradeDisplayType.xMultiplier:
                {
                    return DisplayConversions.Xmult(GetBonus(GM), 2);
                }
            case UpgradeDisplayType.reduxPercent:
                {
                    return DisplayConversions.Percentage(1 / GetBonus(GM), 1);
                }
            default:
                {
                    return "Borked!";
                }
        }
    }

    
    /// <summary>
    /// Flat mods return 0 when neutral and mult mods return 1, so callers can add or multiply the
    /// result without checks. researchPowerBonus scales only the part above the neutral value.
    /// </summary>
    public double GetBonus(GameManager GM)
    {
        GetData();

        switch (data.modType)
        {
            case ModType.flat:
                {
                    if (level == 0)
                        return 0;

                    // Only the additive method produces a flat bonus; any other method yields 0.
                    if(data.bonusIncreaseMethod== IncreaseType.additive)
                        return level * data.perLevelIncrease * GM.researchMgr.researchPowerBonus;
                    else
                        return 0;
                }
            case ModType.mult:
                {
                    if (level == 0)
                        return 1;

                    double multiplier;

                    switch (data.bonusIncreaseMethod)
                    {
                        case IncreaseType.additive:
                            {
                                // Example: level 3, perLevelIncrease 0.1, power bonus 1 gives 3 ×
                                // 0.1 + 1 = 1.3.
                                return level * data.perLevelIncrease * GM.researchMgr.researchPowerBonus + 1;
                            }
                        case IncreaseType.multiplicative:
                            {
                                // Compounds per level: level 3 with 0.1 gives 1.1^3 = 1.331, so
                                // the result is 0.331 × power bonus + 1.
                                multiplier = 1;
                                for (int i = 0; i < level; i++)
                                {
                                    multiplier *= 1 + data.perLevelIncrease;
                                }
                                return (multiplier - 1) * GM.researchMgr.researchPowerBonus + 1;
                            }
                        case IncreaseType.exponential:
                            {
                                // Level 1 gives 1.1 for an increase of 0.1. Each further level
                                // raises the running value to the power 1.1, so level 2 gives
                                // 1.1^1.1 ≈ 1.1105.
                                multiplier = 1+data.perLevelIncrease;
                                for (int i = 1; i < level; i++)
                                {
                                    multiplier = Math.Pow(multiplier, 1 + data.perLevelIncrease);
                                }
                                return (multiplier-1) * GM.researchMgr.researchPowerBonus + 1;
                            }
                        default:
                            {
                                return 1;
                            }
                    }
                }
            default:
                {
                    return 1;
                }
        }
    }


    /// <summary>
    /// A null lookup is not cached, so every later call queries ResearchDB again.
    /// </summary>
    public ResearchData GetData()
    {
        if (data == null)
            data = ResearchDB.GetResearchData(id);
        return data;
    }


    /// <summary>
    /// Applies a possibly changed definition. The cost is rebuilt as base × mult^level (base 100,
    /// mult 2, level 2 gives 400). Remaining effort is clamped down to the new cost but never
    /// raised, so progress already made is kept.
    /// </summary>
    public void UpdateEffort(ResearchData data)
    {
        this.data = data;
        effortRequired = data.effortRequired;
        for (int i = 0; i < level; i++)
        {
            effortRequired *= data.effortMultPerLevel;
        }
        if (effortRequiredLeft > effortRequired)
            effortRequiredLeft = effortRequired;
    }
}
