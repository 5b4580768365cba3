/*
 * Runs artifact charging and counts artifact upgrade points. Each ArtifactCharger is a colored
 * slot. When it is enabled, Charge first grants feature XP, then turns seconds into charge through
 * GetChargeRate. That charge either goes to the seated artifact or is banked in storedCharge until
 * LevelUp spends it. Artifactory owns the saved lists of artifacts, chargers and upgrade entries,
 * and adds chargers in a fixed color order. It also totals upgrade points from four sources: the
 * feature level, a global mod, charger levels and building upgrades.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class ArtifactCharger
{
    /// <summary>
    /// Only this id is saved, because artifact and data are not serialized. Charge and
    /// GetChargeRate dereference artifact whenever artifactId is above zero, so the reference must
    /// be set whenever the id is.
    /// </summary>
    public int artifactId;

    [NonSerialized]
    public Artifact artifact;
    [NonSerialized]
    public ArtifactData data;
    public ArtifactColor color;
    public int level;
    public bool enabled;

    public float storedCharge;

    public ArtifactCharger()
    {

    }

    public ArtifactCharger(ArtifactColor color)
    {
        artifactId = 0;
        this.color = color;
    }

    public int Charge(float duration, GameManager GM, bool artifactOnly = false, bool slotOnly = false)
    {
        // 3 - return success and slot charge in progress
        // 2 - return success and max charge filled
        // 1 - return success and charge completed
        // 0 - return success charge in progress
        // -1 - returned error
        if (enabled == false)
        {
            // A disabled charger zeroes its artifact's chargePerSecond and returns before any XP
            // is granted.
            if (artifactId > 0)
            {
                artifact.chargePerSecond = 0;
            }

            return -1;
        }

        // XP uses the unscaled duration: 120 seconds with an upgrade value of 0.5 gives (120 / 60)
        // * 0.5 = 1 XP. It is granted even when the call later returns -1 because artifactOnly is
        // set and the slot is empty.
        double initialXP = (duration / 60) * GM.player.artifactory.GetFeatureUpgrade(200).value;
        GM.artifactMgr.artifactFeature.GainXP(initialXP, GM, GM.artifactMgr.artifactParty);

        float calculatedDuration = GetChargeRate(GM);
        duration *= calculatedDuration;

        // With slotOnly set, charge goes to storedCharge even when an artifact is seated, but the
        // rate was still taken from the artifact path of GetChargeRate.
        if (artifactId > 0 && slotOnly == false)
        {
            artifact.chargePerSecond = calculatedDuration;
            if (artifact.GainCharge(duration, GM) == true)
            {
                return 1;
            }

            return 0;
        } else
        {
            if (artifactOnly == true)
            {
                return -1;
            }

            storedCharge += duration;

            float maxStorage = GetMaxStorage(GM);
            // Only overshooting the cap reports 2; landing exactly on it still returns 3.
            if (storedCharge > maxStorage)
            {
                storedCharge = maxStorage;
                return 2;
            }

            return 3;
        }
    }

    public float GetChargeRate(GameManager GM)
    {
        float calculatedDuration = GM.artifactMgr.currentChargeMultiple;
        if (artifactId > 0)
        {
            // Example with an artifact seated: a level 2 charger with a shared multiple of 0.55
            // and the other factors at 1 gives 0.55 * 1.025^2 ≈ 0.578. If the colors differ and
            // offColorSpeedMult is 1, that rate is halved to ≈ 0.289; at 2 it only loses a
            // quarter.
            calculatedDuration *= (float)GM.artifactMgr.allChargeSpeedMult * UnityEngine.Mathf.Pow(1.025f, level) * (float)GM.artifactMgr.GetColoredChargeSpeedBoost(color);
            if (artifact.GetData().DoesColorMatch(color) == false)
            {
                calculatedDuration *= 1 - (0.5f / (float)GM.artifactMgr.offColorSpeedMult);
            }
        }
        else
        {
            calculatedDuration *= (float)GM.artifactMgr.slotChargeSpeed;
        }

        return calculatedDuration;
    }

    public float GetMaxStorage(GameManager GM)
    {
        // Levels 0 and 1 both use exponent 0. With slotChargeCapacity 1 the cap is 30000 at level
        // 0, 60000 at level 1 and 1.2 * 3 * 30000 = 108000 at level 2. A larger capacity value
        // lowers every cap.
        float lvl = level;
        if (lvl == 0)
        {
            lvl = 1;
        }
        float newMaxStorage = UnityEngine.Mathf.Pow(1.2f, lvl - 1) * (level + 1) * 30000f / (float)GM.artifactMgr.slotChargeCapacity;
        return newMaxStorage;
    }

    public void LevelUp(GameManager GM)
    {
        // Leveling spends the whole store, which raises both the next cap and the 1.025^level
        // factor. The pop-up sprite comes from GM.artifactMgr.selectedChargerSlot, not from this
        // charger.
        if (storedCharge >= GetMaxStorage(GM))
        {
            level++;
            storedCharge = 0;
            GM.PopUpBox("Artifact Charger Leveled Up", "You used the stored charge in that charger to level it up.  It can now store more charge and it will charge up artifacts faster!", 1, Feature.artifacts, "", GM.artifactMgr.selectedChargerSlot.slotImage.sprite);
        }
    }

    public void RemoveArtifact()
    {
        // The guard is on the reference, not the id: when artifact is already null, artifactId is
        // left unchanged.
        if (artifact == null)
        {
            return;
        }

        artifact.chargePerSecond = 0;
        artifactId = 0;
        artifact = null;
        data = null;
    }
}

[Serializable]
public class Artifactory
{
    public List<Artifact> artifacts = new();
    public List<ArtifactCharger> chargers = new();
    public List<FeatureUpgrade> artUpgrades = new();
    public bool confirmUpgrades = true;
    public bool hideMaxArtifacts;
    public bool hideUndiscoveredArtifacts;

    public Artifactory()
    {
    }

    public float CalcCurrentChargeMultiplier(GameManager GM)
    {
        int numActiveChargers = 0;

        foreach (ArtifactCharger charger in chargers)
        {
            if (charger.enabled == true)
            {
                numActiveChargers++;
            }
        }

        // The per-charger share falls as more chargers run, but the combined rate still rises.
        // With the upgrade value at 1, three chargers at 0.4 give 1.2 against 1 for a single
        // charger. One charger takes upgrade 413's value alone, and counts above eight keep the
        // starting 1.
        float newChargeMultiple = 1;
        switch (numActiveChargers)
        {
            case 0:
                return 0;
            case 1:
                return GetFeatureUpgrade(413).value;
            case 2:
                newChargeMultiple = 0.55f;
                break;
            case 3:
                newChargeMultiple = 0.4f;
                break;
            case 4:
                newChargeMultiple = 0.33f;
                break;
            case 5:
                newChargeMultiple = 0.30f;
                break;
            case 6:
                newChargeMultiple = 0.27f;
                break;
            case 7:
                newChargeMultiple = 0.24f;
                break;
            case 8:
                newChargeMultiple = 0.225f;
                break;
        }

        newChargeMultiple *= GetFeatureUpgrade(423).value;

        return newChargeMultiple;
    }

    public void ConfirmAritfactChargeSlots(GameManager GM)
    {
        int numberChargers = GM.player.quester.GetQuestUpgrade(410).level + Convert.ToInt32(GM.player.researchLab.GetResearchBonus(114, GM)) + GM.player.GetPurchase(150).purchased;

        if (GM.artifactMgr.artifactFeature.level >= 3)
        {
            numberChargers += 1;
        }

        // buildings
        numberChargers += Convert.ToInt32(GM.artifactMgr.artifactBuilding.GetBuildingUpgrade(2).effectAmount);

        // At most one charger is added per call.
        if (chargers.Count < numberChargers)
        {
            UnlockNextCharger(GM);
        }
    }

    public Artifact GetArtifact(int id)
    {
        // looks for an owned artifact with the given ID.  returns null if there isn't one.
        return artifacts.Find(artifact => artifact.id == id);
    }

    public double GetArtifactBonus(int id, GameManager GM)
    {
        Artifact artifact = artifacts.Find(artifact => artifact.id == id);
        ArtifactData artifactData = ArtifactDB.GetArtifactData(id);
        // With no owned artifact the neutral value comes back: 0 for flat mods, where adding it
        // changes nothing, and 1 otherwise, where multiplying by it changes nothing. This branch
        // reads the ArtifactDB entry, so the id must exist there.
        if (artifact == null)
        {
            if (artifactData.modType == ModType.flat)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }
        else
        {
            return artifact.GetBonusValue(GM);
        }
    }

    public int GetAvailableUpgPoints(GameManager GM, GameFeature artifactFeature)
    {
        int totalUpgPoints = GetTotalUpgPoints(GM, artifactFeature);

        int spentPoints = 0;
        // Entries created by GetFeatureUpgrade count too. The result goes negative if the total
        // drops below the points already spent.
        foreach (FeatureUpgrade upg in artUpgrades)
        {
            spentPoints += upg.level;
        }

        return totalUpgPoints - spentPoints;
    }

    public ArtifactCharger GetCharger(ArtifactColor color)
    {
        foreach (ArtifactCharger charger in chargers)
        {
            if (charger.color == color)
            {
                return charger;
            }
        }

        return null;
    }

    public FeatureUpgrade GetFeatureUpgrade(int id)
    {
        // A missing entry is created and appended, so this always returns an entry, and merely
        // reading it can grow the saved list.
        FeatureUpgrade fu = artUpgrades.Find(upg => upg.id == id);

        if (fu == null)
        {
            fu = new(FeatureUpgradeData.GetFeatureUpgradeData(Feature.artifacts, id));
            artUpgrades.Add(fu);
        }

        return fu;
    }

    public ArtifactCharger GetRandomChargingArtifact()
    {
        List<ArtifactCharger> _validChargers = new();
        foreach (ArtifactCharger charger in chargers)
        {
            if (charger.enabled == true && charger.artifactId > 0)
            {
                _validChargers.Add(charger);
            }
        }

        if (_validChargers.Count == 0)
        {
            return null;
        }

        return CustomFunctions.GetRandomItemInList(_validChargers);
    }

    public int GetTotalUpgPoints(GameManager GM, GameFeature artifactFeature)
    {
        // Convert.ToInt16 rounds the global mod to the nearest integer, with ties to even, so 2.5
        // counts as 2.
        return GetUpgPointsFromFeature(artifactFeature) + Convert.ToInt16(GM.GetGlobalModValue(GlobalModTypes.artUpgradePoints, true, ModType.flat)) + GetUpgPointsFromChargers() + GetUpgPointsFromBuilding(GM);
    }

    public int GetUpgPointsFromBuilding(GameManager GM)
    {
        int buildingUpgraded = 0;
        foreach (BuildingUpgrade bldgUpgrade in GM.artifactMgr.artifactBuilding.buildingUpgrades)
        {
            // Each upgrade adds its level minus one, and every three of those make a point: levels
            // 3, 2, 1 and 0 add 2 + 1 + 0 = 3, which gives 1 point.
            if (bldgUpgrade.level > 0)
            {
                buildingUpgraded += bldgUpgrade.level - 1;
            }
        }

        if (buildingUpgraded == 0)
        {
            return 0;
        }
        else
        {
            return Convert.ToInt32(Math.Floor((double)buildingUpgraded / 3));
        }
    }

    public int GetUpgPointsFromChargers()
    {
        int chargerLevel = 0;

        foreach (ArtifactCharger charger in chargers)
        {
            chargerLevel += charger.level;
        }

        return chargerLevel;
    }
    public int GetUpgPointsFromFeature(GameFeature artifactFeature)
    {
        int upgradePoints = 0;
        // The feature gives one point per level plus a bonus point every five levels, so level 12
        // gives 12 + 2 = 14.
        upgradePoints += artifactFeature.level;
        upgradePoints += Convert.ToInt16(Math.Floor((double)artifactFeature.level / 5));

        return upgradePoints;
    }

    public ArtifactCharger IsInCharger(int id)
    {
        foreach (ArtifactCharger charger in chargers)
        {
            if (charger.artifactId == id)
            {
                return charger;
            }
        }

        return null;
    }

    public void UnlockArtifactory(GameManager GM)
    {
        // Order: unlock the feature, sort, grant the first six unowned ArtifactDB ids, then add
        // the red charger without a pop-up. SetupOnStartup runs inside UnlockNextCharger and again
        // below.
        GM.player.GetFeature(Feature.artifacts).Unlock(GM);
        UpdateArtifacts(GM);

        // get the starting artifacts
        for (int i = 0; i < 6; i++)
        {
            UnlockNextArtifact();
        }

        UnlockNextCharger(GM);

        GM.artifactMgr.SetupOnStartup();
    }

    public Artifact UnlockNextArtifact(int preferred = 0)
    {
        // A preferred id is used only if it is unowned and exists in ArtifactDB. Otherwise the
        // first unowned id in ArtifactDB order is granted. New artifacts are appended without
        // sorting, and null means every id is owned.
        if (preferred > 0)
        {
            Artifact artifact = GetArtifact(preferred);
            if (artifact == null)
            {
                if (ArtifactDB.GetArtifactData(preferred) != null)
                {
                    artifact = new(preferred);
                    artifacts.Add(artifact);
                    return artifact;
                }
            }
        }

        // loop through all the artifacts and create a copy of the first one we don't have
        List<int> artifactIds = ArtifactDB.GetArtifactIdList();
        foreach (int artifactId in artifactIds)
        {
            Artifact artifact = GetArtifact(artifactId);
            if (artifact == null)
            {
                artifact = new(artifactId);
                artifacts.Add(artifact);
                return artifact;
            }
        }

        return null;
    }

    public void UnlockNextCharger(GameManager GM)
    {
        // The color stays empty for the red charger, which suppresses the pop-up. At eight or more
        // chargers nothing is added, but SetupOnStartup still runs.
        string color = "";
        switch (chargers.Count)
        {
            case 0:
                chargers.Add(new(ArtifactColor.red));
                break;
            case 1:
                chargers.Add(new(ArtifactColor.blue));
                color = "blue";
                break;
            case 2:
                chargers.Add(new(ArtifactColor.green));
                color = "green";
                break;
            case 3:
                chargers.Add(new(ArtifactColor.yellow));
                color = "yellow";
                break;
            case 4:
                chargers.Add(new(ArtifactColor.orange));
                color = "orange";
                break;
            case 5:
                chargers.Add(new(ArtifactColor.purple));
                color = "purple";
                break;
            case 6:
                chargers.Add(new(ArtifactColor.white));
                color = "white";
                break;
            case 7:
                chargers.Add(new(ArtifactColor.black));
                color = "black";
                break;
        }

        if (color  != "")
        {
            GM.PopUpBox("Artifact Charger Unlocked", "You've unlocked the <smallcaps>" + color + "<smallcaps> artifact charging slot!  " + RandGen.GetCongrats(), 3, Feature.artifacts, "Icons/UI/artifacts/" + color, null);
        }

        GM.artifactMgr.SetupOnStartup();
    }

    public void UpdateArtifacts(GameManager GM)
    {
        // Assigns a new list ordered by id to GM.player.artifactory, so references to the old list
        // keep the old order.
        GM.player.artifactory.artifacts = GM.player.artifactory.artifacts.OrderBy(art => art.id).ToList();
    }
}
