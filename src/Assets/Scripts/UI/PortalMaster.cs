/*
 * Runs the cartographer window, where math fragments buy chances to unlock the next overworld,
 * secret or infinity map. UpdateCartographyStuff prices each next map, computes its odds and
 * enables only the buttons the player can afford. Each Unlock method rolls against those odds,
 * spends the fragments and records an attempt whether it wins or not, then refreshes the window
 * and map selection. A 60-second tick adds XP to the portal feature, which raises odds and, while
 * a class passive is active, lowers costs. SetUpOnStartUp caches what the others read, so it must
 * run first.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PortalMaster : MonoBehaviour
{
    #region "Fields"
    /// <summary>
    /// Other classes can access this one
    /// </summary>
    public GameManager GM;

    /// <summary>
    /// Seconds since the last success-bonus tick; it advances only while the game is running.
    /// </summary>
    private float tickTime;
    public TextMeshProUGUI workerAmount;
    public TextMeshProUGUI cartographerChat;
    public TextMeshProUGUI highNormalMapLevel;
    public TextMeshProUGUI highHiddenMap;
    public TextMeshProUGUI highHiddenMapLevel;

    public TextMeshProUGUI highPortalMap;
    public TextMeshProUGUI highPortalMapLevel;

    public UnityEngine.UI.Button normalButton;
    public TextMeshProUGUI normalButtonCostText;
    public TextMeshProUGUI normalButtonSuccessText;
    public UnityEngine.UI.Button specialButton;
    public TextMeshProUGUI specialButtonCostText;
    public TextMeshProUGUI specialButtonSuccessText;
    public UnityEngine.UI.Button impossibleButton;
    public TextMeshProUGUI impossibleButtonCostText;
    public TextMeshProUGUI impossibleSuccessText;

    /// <summary>
    /// Set by UpdateCartographyStuff and charged by the matching Unlock method, so each cost is
    /// whatever the last refresh computed.
    /// </summary>
    public double newNormalMapCost;
    public double specialCost;
    public double impossibleCost;

    public GameObject effectPrefab;
    public Sprite successImage;
    public Sprite failImage;

    //New Map Unlocked Info Panel
    [Header("New Map Unlocked Info Panel")]
    public Transform newMapPanel;
    public Image newMapImage;
    public TMP_Text newMapName;
    public TMP_Text newMapDesc;

    //misc
    public GameFeature portalFeature;
    public Party mapMakingParty;
    public Building portalRoom;
    public BuildingData portalRoomData;
    /// <summary>
    /// Upgrade 1 of the portal room. Once its level is above 0, its effect divides the failure
    /// chance in CalculateMapUnlockOdds.
    /// </summary>
    public BuildingUpgrade buildingUpgradeOdds;
    /// <summary>
    /// Math Fragment Resource
    /// </summary>
    /// <seealso cref="Resource"/>
    private Resource mapFrags;

    private readonly float tickPeriod = 60f;

    /// <summary>
    /// Product of class passive bonuses, recomputed each tick. Any value above 1 turns on the
    /// XP-based cost reduction in UpdateCartographyStuff.
    /// </summary>
    public double classPassiveBonus = 1d;

    /// <summary>
    /// True from ShowCartographerPanel until CloseCartographerWindow.
    /// </summary>
    public bool isOpen = false;

    /// <summary>
    /// Compared against 1 on each successful unlock; when below 1, the feature's XP is reset to 0.
    /// </summary>
    private float oddsBeforeWorkerHeroBonus;

    #endregion

    #region "Functions"

    public void Update()
    {
        if (!GM.gameIsRunning) return;

        tickTime += Time.deltaTime;
        if (tickTime > tickPeriod)
        {
            // Reset to zero rather than reduced by the period, so any time past 60 seconds is
            // dropped.
            tickTime = 0f;
            UpdateSuccessBonus();
        }
    }

    /// <summary>
    /// Caches building 15, its data and upgrade 1, the math fragment resource, the cartographer
    /// feature and the maps party. Every other method reads these. It ends by closing the window
    /// instantly, which also swaps the music back and hides the new-map panel.
    /// </summary>
    public void SetUpOnStartUp()
    {
        portalRoom = GM.player.fortress.GetBuilding(15);
        portalRoomData = GM.fortressMgr.GetBuildingData(15);
        mapFrags  = GM.player.GetResource(ResourceType.mathFragments);
        portalFeature = GM.player.GetFeature(Feature.cartographer);
        mapMakingParty = GM.heroMgr.GetParty(Activities.maps);
        buildingUpgradeOdds = portalRoom.GetBuildingUpgrade(1);

        UpdateWorkerAmount();
        CloseCartographerWindow(true);

        CustomFunctions.HideObject(newMapPanel.gameObject, 0);
    }

    public void AddCartographertWorker()
    {
        portalFeature.AddWorker(GM);
        UpdateWorkerAmount();
    }

    /// <summary>
    /// Returns a success chance from 0 to 1. Bonuses divide the failure chance instead of
    /// multiplying the base success, so they push success toward 1 without passing it. Returns 0
    /// when MapDB has no data for this type and level.
    /// </summary>
    public float CalculateMapUnlockOdds(Map map)
    {
        if(MapDB.GetMapData(map.mapType, map.mapLevel) == null)
        {
            return 0;
        }

        float oddsBase = MapDB.GetMapData(map.mapType, map.mapLevel).baseUnlockChance;
        // Each past attempt adds a shrinking bonus of 0.2, then 0.17, then about 0.1445, and so
        // on. After 2 tries the multiplier is 1.37, and it stays below about 2.33 however many
        // tries are made.
        int numTries = (int)map.metrics.GetMetricValue(MetricType.mapUnlockAttempts);

        float reviewMultiplier = 1f;
        if (numTries > 0)
        {
            float bonus = 0.2f;
            for (int i = 0; i < numTries; i++)
            {
                reviewMultiplier += bonus;
                bonus *= 0.85f;
            }
        }

        // Every 1000 XP adds 1 to this multiplier, so 500 XP gives 1.5.
        float portalFeatureBonus = 1f + (float)portalFeature.XP / 1000f;
        double reductionFactor = 1;

        // Without the upgrade the factor stays 1 and has no effect.
        if(buildingUpgradeOdds.level > 0)
        {
            reductionFactor = buildingUpgradeOdds.effectAmount;
        }

        double globalBonus = GM.GetGlobalModValue(GlobalModTypes.portalSuccessChance, true, ModType.mult);

        // Secret maps also get the discovery-chance modifier multiplied in.
        if(map.mapType == MapType.secret)
        {
            globalBonus *= GM.GetGlobalModValue(GlobalModTypes.secretMapDiscoveryChance, true, ModType.mult);
        }

        double cartBonus = GM.player.TalentBonusRollUp(GM.player.heroes, 7011);

        // Example: a base chance of 0.5, 2 tries (1.37) and 500 XP (1.5), with the other factors
        // at 1, gives 0.5 / 2.055 ≈ 0.243 failure, or about 75.7% success.
        float oddsWithoutBonuses = 1f - oddsBase;

        // A base chance of 1 or more leaves a failure of 0 or less, and the division is skipped.
        if (oddsWithoutBonuses > 0f)
        {
            oddsWithoutBonuses /= (float)reductionFactor * reviewMultiplier * (float)globalBonus * portalFeatureBonus * (float)cartBonus;
        }

        float trueSuccess = 1f - oddsWithoutBonuses;

        // Catches a base chance above 1, which leaves a negative failure and so a success above 1.
        if (trueSuccess > 1f)
        {
            return 1f;
        }
        else
        {
            return trueSuccess;
        }
    }

    /// <summary>
    /// Restores the previous music and hides both the window and the new-map panel. It also ends
    /// the header rotation started in ShowCartographerPanel. With instant set, the window hides
    /// with no tween.
    /// </summary>
    public void CloseCartographerWindow(bool instant = false)
    {
        BGMcontroller.Instance.SwapBack(GM.player.settings.audioVolume);
        float time = 0.5f;
        if (instant) time = 0;
        CustomFunctions.HideObject(GM.cartographerPanel, time, GM.player.settings.IsEnabled(SettingType.leanTween));
        CustomFunctions.HideObject(newMapPanel.gameObject, 0);
        GM.headerMgr.EndSpecialRotation();
        isOpen = false;
    }

    /// <summary>
    /// Returns the map one level above the highest unlocked map of the given type, or null when
    /// MapDB has no data for that level. Infinity maps also give null when the next level is not
    /// currently available, and any other type gives null.
    /// </summary>
    public Map FindNextMapToUnlock(MapType type)
    {
        if (type == MapType.overworld)
        {
            Map highestMap = GetHighestAreaMapLevel();
            // Reads highestMap.mapLevel directly, so this branch relies on at least one overworld
            // map being unlocked.
            if (MapDB.GetMapData(MapType.overworld, highestMap.mapLevel + 1) == null) return null;
            return GM.player.maps.GetMap(MapType.overworld, highestMap.mapLevel + 1);
        }
        else if (type == MapType.secret)
        {
            SecretMap highestHiddenMap = GetHighestHiddenMapLevel();
            // With no secret map unlocked yet, level 1 is the candidate.
            if (highestHiddenMap == null) return GM.player.maps.GetMap(MapType.secret, 1);
            if (MapDB.GetMapData(highestHiddenMap.mapType, highestHiddenMap.mapLevel + 1) == null) return null;
            return GM.player.maps.GetMap(MapType.secret, highestHiddenMap.mapLevel + 1);
        }
        else if (type == MapType.infinity)
        {
            InfinityMap highestPortalMap = GetHighestInfinityPortalLevel();
            if (highestPortalMap == null) return GM.player.maps.GetMap(MapType.infinity, 1);

            //This is for making all currently available maps display so we can see the
            //dif levels instead of just the next level infinity portal.
            MapData mapData = MapDB.GetMapData(highestPortalMap.mapType, highestPortalMap.mapLevel + 1);
            if (mapData == null) return null;
            if (!mapData.currentlyAvailable) return null;

            return GM.player.maps.GetMap(MapType.infinity, highestPortalMap.mapLevel + 1);
        }
        return null;
    }

    /// <summary>
    /// The prefab needs Image and Fade components. The effect is parented under the given button,
    /// shows the success or fail sprite at 250 by 250, and floats up as it fades.
    /// </summary>
    public void GenerateSuccessFailEffect(bool success, Transform parent)
    {
        //generate our new prefab
        Vector3 temp = new Vector3(0f, 0f, 1f);
        GameObject n = Instantiate(effectPrefab, temp, Quaternion.identity);
        n.transform.SetParent(parent, false);
        if (success)
        {
            n.GetComponent<Image>().sprite = successImage;
        }
        else
        {
            n.GetComponent<Image>().sprite = failImage;
        }
        Fade f = n.GetComponent<Fade>();
        f.floatUp = 20f;
        f.FadingImage.rectTransform.sizeDelta = new Vector2(250, 250);
        f.StartFade(GM, true, FadeMode.none, 0, 2);
    }

    /// <summary>
    /// Scans for the highest level among unlocked maps, starting from 0. Only levels above 0 count,
    /// ties keep the first one found, and it returns null when none is unlocked. The two methods
    /// below use the same scan.
    /// </summary>
    public Map GetHighestAreaMapLevel()
    {
        int maxValue = 0;
        Map m = null;
        foreach (Overworld a in GM.player.maps.overworlds)
        {
            if (a.mapLevel > maxValue && a.unlocked)
            {
                m = a;
                maxValue = a.mapLevel;
            }
        }
        return m;
    }

    public SecretMap GetHighestHiddenMapLevel()
    {
        int maxValue = 0;
        SecretMap hm = null;
        foreach (SecretMap a in GM.player.maps.secret)
        {
            if (a.mapLevel > maxValue && a.unlocked)
            {
                hm = a;
                maxValue = a.mapLevel;
            }
        }
        return hm;
    }

    public InfinityMap GetHighestInfinityPortalLevel()
    {
        int maxValue = 0;
        InfinityMap p = null;
        foreach (InfinityMap a in GM.player.maps.infinity)
        {
            if (a.mapLevel > maxValue && a.unlocked)
            {
                p = a;
                maxValue = a.mapLevel;
            }
        }
        return p;
    }

    public void RemoveCartographerWorker()
    {
        portalFeature.RemoveWorker(GM);
        UpdateWorkerAmount();
    }

    /// <summary>
    /// Hint 11 appears on the first opening and is marked done. Hint 135 can only appear on a later
    /// opening, once hint 11 is complete and workers are unlocked. The method then shows the
    /// window, starts the header rotation and refreshes prices and odds.
    /// </summary>
    public void ShowCartographerPanel()
    {
        BGMcontroller.Instance.SwapMusic(AudioTrack.portals, GM.player.settings.audioVolume);

        Hint hint = GM.player.GetHint(11);
        if (!hint.completed)
        {
            GM.GenerateHintBox(ArrowDirection.up, -294f, 210f, "These are math fragments and this shows how many you have.  The portal master needs them to open portals to new areas.", "Look\nHere", 70);
            hint.CompleteHint();
        }
        else if (GM.player.IsUnlocked(Unlocks.workers))
        {
            Hint hint2 = GM.player.GetHint(135);
            if (!hint2.completed)
            {
                GM.GenerateHintBox(ArrowDirection.up, 493f, 124f, "Workers will give a success chance bonus that grows over time & will reset with each success - don't waste the bonus on an already high success try", "Look\nHere", 0);
                hint2.CompleteHint();
            }
        }

        CustomFunctions.ShowObject(GM.cartographerPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        GM.headerMgr.InitiateSpecialRotation(8);
        UpdateCartographyStuff();

        isOpen = true;
    }

    public void ShowNewMapBox(Map map)
    {
        newMapName.text = map.GetData().mapName;
        newMapDesc.text = map.data.mapDesc;
        // Joins the type name and level with no separator, for example Maps/Nodes/secret3 for
        // secret level 3. Resources.Load returns null if no sprite is found there.
        newMapImage.sprite = Resources.Load<Sprite>("Maps/Nodes/" + map.mapType.ToString() + map.mapLevel.ToString());
        CustomFunctions.ShowObject(newMapPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    /// <summary>
    /// The same steps run in all three Unlock methods. A roll below the odds unlocks the map,
    /// fragments are charged either way, and the attempt count grows, which raises later odds
    /// through reviewMultiplier.
    /// </summary>
    public void UnlockImpossibleMap()
    {
        Map newMap = FindNextMapToUnlock(MapType.infinity);

        float odds = CalculateMapUnlockOdds(newMap);
        float rnd = Random.Range(0f, 1f);

        // The roll is in [0, 1], so odds of 0.75 succeed on about three rolls in four.
        if (rnd < odds)
        {
            if (oddsBeforeWorkerHeroBonus < 1f)
            {
                portalFeature.XP = 0;
            }

            newMap.Unlock();
            GenerateSuccessFailEffect(true, impossibleButton.transform);
            ShowNewMapBox(newMap);
        }
        else
        {
            GenerateSuccessFailEffect(false, impossibleButton.transform);
        }
        // Charged after the roll, on success or failure, using the cost from the last refresh.
        GM.player.SpendResource(ResourceType.mathFragments, impossibleCost);
        newMap.metrics.UpdateMetric(MetricType.mapUnlockAttempts, 1);
        UpdateCartographyStuff();
        GM.mapSelectionMgr.DisplayInfinityNodes();
    }

    public void UnlockNormalMap()
    {
        Map newMap = FindNextMapToUnlock(MapType.overworld);

        float odds = CalculateMapUnlockOdds(newMap);
        float rnd = Random.Range(0f, 1f);

        if (rnd < odds)
        {
            if (oddsBeforeWorkerHeroBonus < 1f)
            {
                portalFeature.XP = 0;
            }

            newMap.unlocked = true;
            ShowNewMapBox(newMap);
            GenerateSuccessFailEffect(true, normalButton.transform);
        }
        else
        {
            GenerateSuccessFailEffect(false, normalButton.transform);
        }

        newMap.metrics.UpdateMetric(MetricType.mapUnlockAttempts, 1);
        GM.player.SpendResource(ResourceType.mathFragments, newNormalMapCost);
        UpdateCartographyStuff();
        GM.mapSelectionMgr.DisplayMapNodePage();
    }

    /// <summary>
    /// Unlocks a special or hidden map
    /// </summary>
    public void UnlockSpecialMap()
    {
        Map newMap = FindNextMapToUnlock(MapType.secret);
        float odds = CalculateMapUnlockOdds(newMap);
        float rnd = Random.Range(0f, 1f);

        if (rnd < odds)
        {
            if (oddsBeforeWorkerHeroBonus < 1f)
            {
                portalFeature.XP = 0;
            }

            newMap.unlocked = true;
            GenerateSuccessFailEffect(true, specialButton.transform);
            ShowNewMapBox(newMap);
        }
        else
        {
            GenerateSuccessFailEffect(false, specialButton.transform);
        }
        GM.player.SpendResource(ResourceType.mathFragments, specialCost);
        newMap.metrics.UpdateMetric(MetricType.mapUnlockAttempts, 1);
        UpdateCartographyStuff();
        GM.mapSelectionMgr.DisplayMapNodePage();
    }

    /// <summary>
    /// Main control for Cartographer area - refreshes costs, success chances and buttons
    /// </summary>
    public void UpdateCartographyStuff()
    {
        // Upgrade 0 of the portal room scales all three costs once its level is above 0.
        BuildingUpgrade cost = portalRoom.GetBuildingUpgrade(0);
        double buildingCostReduction = 1;

        if(cost.level > 0)
        {
            buildingCostReduction *= cost.effectAmount;
        }

        double xpReduction = 1;

        // XP lowers costs only while classPassiveBonus is above 1. Costs are then divided by
        // XP/1000 + 1, so 500 XP divides them by 1.5.
        if(classPassiveBonus > 1)
        {
            xpReduction = (portalFeature.XP / 1000) * xpReduction + 1;
        }

        //Normal Maps
        Map newMap = FindNextMapToUnlock(MapType.overworld);
        // With no next map, the label shows the highest unlocked level, the odds read 0%, the cost
        // reads "?" and the button is disabled.
        if (newMap == null)
        {
            highNormalMapLevel.text = GetHighestAreaMapLevel().mapLevel.ToString("n0");
            normalButtonSuccessText.text = "Success Chance:\n0%";
            normalButtonCostText.text = "?";
            normalButton.interactable = false;
        }
        else
        {
            // Level 2 costs 2^1.288 × 5 ≈ 12.2 fragments before the building and XP factors.
            newNormalMapCost = (System.Math.Pow(newMap.mapLevel, 1.288) * 5) * buildingCostReduction / xpReduction;
            // Shows the level below the candidate, which is the highest unlocked level.
            highNormalMapLevel.text = (newMap.mapLevel - 1).ToString("n0");
            normalButtonSuccessText.text = "Success Chance:\n" + CalculateMapUnlockOdds(newMap).ToString("P1");

            // The button is enabled only when the fragments held cover the cost.
            if (mapFrags.amount < newNormalMapCost)
            {
                normalButton.interactable = false;
            }
            else
            {
                normalButton.interactable = true;
            }
            normalButtonCostText.text = newNormalMapCost.ToString("n0");
        }

        //Hidden/Special maps
        Map newSpecialMap = FindNextMapToUnlock(MapType.secret);
        if (newSpecialMap == null)
        {
            highHiddenMapLevel.text = GetHighestHiddenMapLevel().mapLevel.ToString("n0");
            specialButtonSuccessText.text = "Success Chance:\n0%";
            specialButtonCostText.text = "?";
            specialButton.interactable = false;
        }
        else
        {
            highHiddenMapLevel.text = (newSpecialMap.mapLevel - 1).ToString("n0");
            // Level 2 costs 2^1.4 × 25 ≈ 66 fragments before the same two factors.
            specialCost = (System.Math.Pow(newSpecialMap.mapLevel, 1.4) * 25) * buildingCostReduction / xpReduction;
            if (mapFrags.amount < specialCost)
            {
                specialButton.interactable = false;
            }
            else
            {
                specialButton.interactable = true;
            }
            specialButtonCostText.text = specialCost.ToString("n0");
            specialButtonSuccessText.text = "Success Chance:\n" + CalculateMapUnlockOdds(newSpecialMap).ToString("P1");
        }

        //Infinity Maps
        if (GM.player.IsUnlocked(Unlocks.infinityPortals))
        {
            impossibleButton.gameObject.SetActive(true);
            Map impossibleMap = FindNextMapToUnlock(MapType.infinity);
            if (impossibleMap == null)
            {
                highPortalMapLevel.text = GetHighestInfinityPortalLevel().mapLevel.ToString("n0");
                impossibleSuccessText.text = "Success Chance:\n0%";
                impossibleButtonCostText.text = "?";
                impossibleButton.interactable = false;
            }
            else
            {
                highPortalMapLevel.text = (impossibleMap.mapLevel - 1).ToString("n0");
                // Level 4 costs 4^1.5 × 500 = 4000 fragments before the same two factors.
                impossibleCost = (System.Math.Pow(impossibleMap.mapLevel, 1.5) * 500) * buildingCostReduction / xpReduction;
                if (mapFrags.amount < impossibleCost)
                {
                    impossibleButton.interactable = false;
                }
                else
                {
                    impossibleButton.interactable = true;
                }
                impossibleButtonCostText.text = impossibleCost.ToString("n0");
                impossibleSuccessText.text = "Success Chance:\n" + CalculateMapUnlockOdds(impossibleMap).ToString("P1");
            }
        }
        else
        {
            impossibleButton.gameObject.SetActive(false);
        }

        cartographerChat.text = RandGen.GetCartographerTalk();
    }

    /// <summary>
    /// Called every 60 seconds from Update. For example, 2 heroes in the maps party with a talent
    /// bonus of 1, plus 3 workers, add 120 + 0.3 = 120.3 XP. It does not refresh the window, so the
    /// new odds show on the next UpdateCartographyStuff.
    /// </summary>
    public void UpdateSuccessBonus()
    {
        double cartBonus = GM.player.TalentBonusRollUp(GM.player.heroes, 7011, 1);

        portalFeature.XP += mapMakingParty.heroes.Count * 60 * cartBonus;
        portalFeature.XP += portalFeature.assignedWorkers * 0.1;

        // Rebuilt from 1 on each tick as the product of passive bonuses from heroes whose current
        // class id is 2. With no such hero it stays 1.
        classPassiveBonus = 1;

        foreach(Hero h in GM.player.heroes)
        {
            if(h.currentClassID == 2)
            {
                classPassiveBonus *= h.currentClassData.GetPassiveBonus(1, h.currentClass, h);
            }
        }
    }

    /// <summary>
    /// Updates both the label and building slot 15, so the fortress view shows the same worker
    /// count.
    /// </summary>
    public void UpdateWorkerAmount()
    {
        workerAmount.text = portalFeature.assignedWorkers.ToString("n0");
        GM.fortressMgr.GetBuildingSlot(15).UpdateWorkers();
    }

    #endregion
}
