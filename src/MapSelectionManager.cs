/*
 * Drives the map selection screen. It switches between overworld pages, tunnel nodes and infinity
 * nodes, fills a details panel for the map a node selects, and opens drops and statistics side
 * panels beside that panel. SetupOnStartup and LoadMapSelectionWindow prepare the party and the
 * node pages. ShowMapDetails stores the chosen map in GM.adventureMgr.selectedMap, which
 * UpdateMapDropsPanel and UpdateMapStatsPanel then read, and CloseMapDetails clears it.
 * currentMapTypeDisplay is shared state: the Switch methods set it, and SetMapAccessButtons and
 * UpdateHeaderLabels branch on it, so it must be assigned before those two run.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MapSelectionManager : MonoBehaviour
{
    public GameManager GM;
    /// <summary>
    /// Seconds between mini hero refreshes in Update. At about 60 frames per second, 1.10 means a
    /// refresh roughly every 66 frames.
    /// </summary>
    private readonly float tickPeriod = 1.10f;
    /// <summary>
    /// Collects frame time in Update and is set back to zero after each refresh, so any time beyond
    /// tickPeriod is dropped rather than carried into the next tick.
    /// </summary>
    private float tickTime = 0;
    /// <summary>
    /// One-based overworld page index. Page p starts at map number (p - 1) * 3 + 1, so page 2
    /// starts at map 4.
    /// </summary>
    public int mapPage = 1;
    /// <summary>
    /// Gates the Update tick. LoadMapSelectionWindow sets it to true.
    /// </summary>
    public bool mapSelectionWindowOpen = false;
    /// <summary>
    /// Tracks which node set is showing. The Switch methods hide the holder for this value before
    /// replacing it, and SetMapAccessButtons and UpdateHeaderLabels branch on it.
    /// </summary>
    public MapType currentMapTypeDisplay = MapType.overworld;
    /// <summary>
    /// Adventure party fetched from the hero manager on startup and on each window load.
    /// ShowMapDetails blocks entry when this party has no heroes.
    /// </summary>
    public Party exploreParty;

    [Header("Header")]
    public Button prevAreaButton;
    public TextMeshProUGUI nextAreaLabel;
    public Button nextAreaButton;
    public TextMeshProUGUI prevAreaLabel;

    [Header("Main Window")]
    public Transform tunnelsButton;
    public Transform infinityButton;
    public Transform comboButton;
    public Transform newPortalsButton;
    public Transform overworldNodeHolder;
    public Transform returnToAdventuringButton;
    /// <summary>
    /// Overworld nodes are assigned in the inspector, unlike the tunnel and infinity nodes that
    /// Awake collects from their holders.
    /// </summary>
    public MapNode[] mapNodes;
    public Transform tunnelNodeHolder;
    public MapNode[] tunnelNodes;
    public Transform infinityNodeHolder;
    public MapNode[] infinityNodes;
    public Transform cantEnterMapTipImage;
    public SettingsBox autoRunSecretMapsToggle;
    public SettingsBox autoRunOverworldToggle;

    [Header("Map Details Panel")]
    public Transform mapDetailsPanel;
    public TextMeshProUGUI mapNameText;
    public TextMeshProUGUI mapLevelText;
    public TextMeshProUGUI enemyDamageText;
    public TextMeshProUGUI enemyBlockText;
    public TextMeshProUGUI enemyStatsText;
    public Transform mapModsTipImage;
    public TextMeshProUGUI mapDescText;
    public TextMeshProUGUI mapZonesText;
    public TextMeshProUGUI mapSizeText;
    public TextMeshProUGUI mapCompletionsText;
    public Transform mapRewardsInfoBox;
    public TextMeshProUGUI platMulletRewardsText;
    public TextMeshProUGUI dragMulletRewardsText;
    public Image mapRewardUnlockImage;
    public Button enterAreaButton;
    public Image enterAreaButtonImage;
    public TextMeshProUGUI enterAreaButtonText;
    public Transform regularMapInfoBox; //the box that houses everything from the map modifiers down

    [Header("Secret Details Only")]
    public Transform mapModificationsBox;
    /// <summary>
    /// ShowMapDetails indexes up to five of these by position, so the array needs at least five
    /// images.
    /// </summary>
    public Image[] mapModifierImages;

    [Header("Dungeon and Tunnel Details Only")]
    public Transform dungeonMapInfoBox;
    public TMP_Text dungeonCompletionsText;
    public TextMeshProUGUI dimensionsDungeonText;
    public TextMeshProUGUI floorsDungeonText;
    public TextMeshProUGUI tilesDungeonText;
    public TextMeshProUGUI explorationDungeonText;
    public TextMeshProUGUI killsDungeonText;
    public TextMeshProUGUI bossKillDungeonText;
    public Image dungeonCoolDownImage;

    [Header("Tunnel Only")]
    public TextMeshProUGUI spaceAwardedText;
    public Transform clearedText;

    [Header("Infinity Details Only")]
    public Transform infinityMapInfoBox;
    public TextMeshProUGUI enemyPowerIncPerMinText;
    public TextMeshProUGUI InfinityHighestWaveText;
    public TMP_Text perWaveFirstBonusText;
    public TMP_Text perWaveRepeatBonusText;
    public Image perWaveFirstBonusImage;
    public Image perWaveRepeatBonusImage;
    /// <summary>
    /// Indexed in step with unlockThresholdText and the selected map's thresholdDescription, with
    /// one entry per wave threshold.
    /// </summary>
    public Image[] unlockThresholdImage;
    public TextMeshProUGUI[] unlockThresholdText;
    public CostBoxSimple costToEnterBox;

    [Header("Map Drops Panel")]
    public Transform mapDropsPanel;
    public Transform consumableFoundBox;
    public InventorySlot[] consumablesFoundBoxes;
    public Transform materialsFoundBox;
    public InventorySlot[] materialsFoundBoxes;
    public Transform equipmentFoundBox;
    public InventorySlot[] equipmentFoundBoxes;

    [Header("Map Stats Panel")]
    public Transform mapStatsPanel;
    public TextMeshProUGUI mapStatisticsText;
    public Transform mobsContainer;
    public InventorySlot[] mobsBoxes;

    [Header("Cached Sprites")]
    public Sprite complete;
    public Sprite incomplete;
    public Sprite overworldSprite;
    public Sprite dungeonSprite;
    public Sprite secretSprite;
    public Sprite infinitySprite;
    public Sprite tunnelSprite;

    /// <summary>
    /// Replaces the slot and node arrays with the components found under each container, in
    /// hierarchy order. GetComponentsInChildren without includeInactive skips objects that are
    /// inactive at this moment, so a slot disabled before Awake is left out of its array and never
    /// gets filled.
    /// </summary>
    private void Awake()
    {
        consumablesFoundBoxes = consumableFoundBox.GetComponentsInChildren<InventorySlot>();
        materialsFoundBoxes = materialsFoundBox.GetComponentsInChildren<InventorySlot>();
        equipmentFoundBoxes = equipmentFoundBox.GetComponentsInChildren<InventorySlot>();
        mobsBoxes = mobsContainer.GetComponentsInChildren<InventorySlot>();
        tunnelNodes = tunnelNodeHolder.GetComponentsInChildren<MapNode>();
        infinityNodes = infinityNodeHolder.GetComponentsInChildren<MapNode>();
    }

    private void Update()
    {
        if (mapSelectionWindowOpen)
        {
            // Time.deltaTime is scaled frame time, so the tick slows or stops along with
            // Time.timeScale.
            tickTime += Time.deltaTime;
            if (tickTime >= tickPeriod)
            {
                GM.exploreUI.UpdateMiniHeroes();
                tickTime = 0f;
            }
        }
    }

    /// <summary>
    /// Runs the first-time setup of the screen. It refreshes the adventure party, sets the header
    /// labels, hides the combo button, shows the overworld page and loads the saved states of both
    /// auto run toggles.
    /// </summary>
    public void SetupOnStartup()
    {
        exploreParty = GM.heroMgr.GetParty(Activities.adventure);
        UpdateHeaderLabels();
        comboButton.gameObject.SetActive(false);
        // currentMapTypeDisplay still holds its overworld default here, so this call hides neither
        // the tunnel holder nor the infinity holder. It only shows the overworld holder, resets
        // the access buttons and lays out the current page.
        SwitchToRegularMaps();
        autoRunSecretMapsToggle.LoadSetting();
        autoRunOverworldToggle.LoadSetting();
    }

    /// <summary>
    /// Moves to the next overworld page only when that page's first map exists and is unlocked.
    /// With mapPage 1, mapNumStart is 4. If map 4 is locked, the page stays the same but the labels
    /// refresh and the panels close. If map 4 is null, the method returns before anything closes.
    /// </summary>
    public void AdvancePage()
    {
        int mapNumStart = (mapPage * 3) + 1;
        Map mapCheck = GM.player.maps.GetMap(MapType.overworld, mapNumStart);
        if (mapCheck == null)
        {
            return;
        }
        if (mapCheck.unlocked == true)
        {
            mapPage++;
            DisplayMapNodePage();
        }
        UpdateHeaderLabels();
        // Closing the details also clears the selected map, so the drops and stats panels cannot
        // keep showing data for a map from the old page.
        CloseMapDetails();
        CloseMapStats();
        CloseMapDrops();
    }

    /// <summary>
    /// Estimates area size by summing each wave's effort, where wave i counts as 1 + 1.1 * i times
    /// baseWaveEffort, then dividing the sum by 200. For baseWaveEffort 200 and 2 waves the total
    /// is 200 + 420 = 620, which gives "3.1 sq km". Zero waves give "0.0 sq km".
    /// </summary>
    public string CalculateMapSize(MapData mapData)
    {
        double total = 0.0;
        for (int i = 0; i < mapData.waves; i++)
        {
            total += mapData.baseWaveEffort * (1.0 + (i * 1.10));
        }
        return (total / 200.0).ToString("n1") + " sq km";
    }

    /// <summary>
    /// Collapses the details panel horizontally over half a second, clears
    /// GM.adventureMgr.selectedMap, deselects every overworld node, then closes the two side
    /// panels. UpdateMapDropsPanel and UpdateMapStatsPanel read selectedMap, so they should only
    /// run after a later ShowMapDetails sets it again.
    /// </summary>
    public void CloseMapDetails()
    {
        LeanTween.scaleX(mapDetailsPanel.gameObject, 0.00f, 0.50f).setEase(LeanTweenType.easeInOutSine);
        GM.adventureMgr.selectedMap = null;
        // Only overworld nodes are reset here. Tunnel and infinity nodes keep their current state.
        foreach (MapNode mapNode in mapNodes)
        {
            mapNode.ShrinkAll();
            mapNode.selectedMap = MapType.none;
        }
        CloseMapDrops();
        CloseMapStats();
    }

    /// <summary>
    /// Only tweens the scale to zero. The panel's slots keep their contents until the next
    /// ShowMapDrops refills them.
    /// </summary>
    public void CloseMapDrops()
    {
        LeanTween.scaleX(mapDropsPanel.gameObject, 0.00f, 0.50f).setEase(LeanTweenType.easeInOutSine);
    }

    /// <summary>
    /// Like CloseMapDrops, this leaves the stats text in place until ShowMapStats rewrites it.
    /// </summary>
    public void CloseMapStats()
    {
        LeanTween.scaleX(mapStatsPanel.gameObject, 0.00f, 0.50f).setEase(LeanTweenType.easeInOutSine);
    }

    /// <summary>
    /// Shows one node per infinity portal. A node whose world has no map data, or whose data is not
    /// currently available, is deactivated. Every other node is loaded from the player's map record
    /// for that world.
    /// </summary>
    public void DisplayInfinityNodes()
    {
        foreach (MapNode mapNode in infinityNodes)
        {
            MapData data = MapDB.GetMapData(MapType.infinity, mapNode.world);
            if (data == null)
            {
                mapNode.gameObject.SetActive(false);
                continue;
            }
            if (data.currentlyAvailable == false)
            {
                mapNode.gameObject.SetActive(false);
                continue;
            }
            // Both lookups use the node's world number: MapDB supplies the availability flag and
            // the player's maps supply the record the node loads.
            mapNode.LoadInfinityMap(GM.player.maps.GetMap(MapType.infinity, mapNode.world));
        }
    }

    /// <summary>
    /// Lays out the current overworld page, where node i shows map (mapPage - 1) * 3 + 1 + i. On
    /// page 2 with highestMapAvailable 5, nodes 0 and 1 load maps 4 and 5, and node 2 is
    /// deactivated because 6 exceeds the limit.
    /// </summary>
    public void DisplayMapNodePage()
    {
        int mapnumber = ((mapPage - 1) * 3) + 1;
        for (int i = 0; i < mapNodes.Length; i++)
        {
            if ((mapnumber + i) > GM.player.maps.highestMapAvailable)
            {
                mapNodes[i].gameObject.SetActive(false);
                continue;
            }
            mapNodes[i].LoadMaps(mapnumber + i);
        }
    }

    /// <summary>
    /// Unlocks the first tunnel on every call, so tunnel 1 is unlocked whenever the tunnel view
    /// opens. The other nodes go through the same data and availability filter as
    /// DisplayInfinityNodes.
    /// </summary>
    public void DisplayTunnelNodes()
    {
        GM.player.maps.GetMap(MapType.tunnel, 1).Unlock();
        foreach (MapNode mapNode in tunnelNodes)
        {
            MapData data = MapDB.GetMapData(MapType.tunnel, mapNode.world);
            if (data == null)
            {
                mapNode.gameObject.SetActive(false);
                continue;
            }
            if (data.currentlyAvailable == false)
            {
                mapNode.gameObject.SetActive(false);
                continue;
            }
            mapNode.LoadTunnelMap(GM.player.maps.GetMap(MapType.tunnel, mapNode.world));
        }
    }

    /// <summary>
    /// Builds the stats panel text as ten lines: progress, then fastest, previous and total run
    /// time, then offline time, then kills, experience, equipment, usable and material drops, each
    /// shown as a total and an hourly rate. Every branch appends the same number of lines, so each
    /// line position always holds the same statistic.
    /// </summary>
    public string FormatMapStats(Map map)
    {
        StringBuilder sb = new StringBuilder();
        double runDurationTotal = map.metrics.GetMetricValue(MetricType.durationTotal);
        double fastestRun = map.metrics.GetMetricValue(MetricType.durationBest);
        double previousRun = map.metrics.GetMetricValue(MetricType.durationLast);
        
        double timeAwayOffline = map.metrics.GetMetricValue(MetricType.durationOffline);
        
        // A total duration of 1.0 or less counts as never attempted. A map whose highest completed
        // wave equals its wave count reads "Complete"; with 4 of 10 waves done it reads "Wave 4 of
        // 10".
        if (runDurationTotal > 1.0)
        {
            if (map.highestWaveCompleted == map.GetData().waves)
            {
                sb.AppendLine("Complete");
            }
            else
            {
                sb.AppendLine("Wave " + map.highestWaveCompleted + " of " + map.GetData().waves);
            }
            sb.AppendLine(DisplayConversions.FormatTime_D_H_M_S((float)fastestRun, 3));
            sb.AppendLine(DisplayConversions.FormatTime_D_H_M_S((float)previousRun, 3));
            sb.AppendLine(DisplayConversions.FormatTime_D_H_M_S((float)runDurationTotal, 3));
        }
        else
        {
            sb.AppendLine("Never Attempted");
            sb.AppendLine("Never Attempted");
            sb.AppendLine("Never Attempted");
            sb.AppendLine("0s");
        }
        // Offline time is reported on its own line whether or not any run has been recorded.
        if (timeAwayOffline > 1.0)
        {
            sb.AppendLine(DisplayConversions.FormatTime_D_H_M_S((float)timeAwayOffline, 3));
        }
        else
        {
            sb.AppendLine("0s");
        }
        
        // This test uses > 0 rather than the > 1.0 above, so a total of 0.5 prints "Never
        // Attempted" above yet still shows rates here. Requiring a positive total keeps the
        // divisions below from dividing by zero.
        if (runDurationTotal > 0)
        {
            double kills = map.metrics.GetMetricValue(MetricType.kills);
            // Each rate is the metric divided by the total run duration, then passed to Production
            // with the per-hour setting. For example, 360 kills over a total of 3600 gives a ratio
            // of 0.1 before that conversion.
            sb.Append(DisplayConversions.Display_KMBT(kills)).Append(" | ").AppendLine(DisplayConversions.Production(kills / runDurationTotal, TimePerSettings.perHour));
            double exp = map.metrics.GetMetricValue(MetricType.exp);
            sb.Append(DisplayConversions.Display_KMBT(exp)).Append(" | ").AppendLine(DisplayConversions.Production(exp / runDurationTotal, TimePerSettings.perHour));
            double equipDrops = map.metrics.GetMetricValue(MetricType.equipmentDropped);
            sb.Append(DisplayConversions.Display_KMBT(equipDrops)).Append(" | ").AppendLine(DisplayConversions.Production(equipDrops / runDurationTotal, TimePerSettings.perHour));
            double usableDrops = map.metrics.GetMetricValue(MetricType.usablesDropped);
            sb.Append(DisplayConversions.Display_KMBT(usableDrops)).Append(" | ").AppendLine(DisplayConversions.Production(usableDrops / runDurationTotal, TimePerSettings.perHour));
            double matDrops = map.metrics.GetMetricValue(MetricType.matsDropped);
            sb.Append(DisplayConversions.Display_KMBT(matDrops)).Append(" | ").AppendLine(DisplayConversions.Production(matDrops / runDurationTotal, TimePerSettings.perHour));
        }
        else
        {
            sb.AppendLine("0");
            sb.AppendLine("0");
            sb.AppendLine("0");
            sb.AppendLine("0");
            sb.AppendLine("0");
        }
        return sb.ToString();
    }

    /// <summary>
    /// Prepares the window each time it opens. It shows the tunnel and infinity buttons by unlock
    /// state, refreshes the party, starts the Update tick, lays out the current overworld page, and
    /// refreshes the mini heroes at once instead of waiting for the first tick.
    /// </summary>
    public void LoadMapSelectionWindow()
    {
        if (GM.player.GetFeature(Feature.fortress).unlocked == true)
        {
            tunnelsButton.gameObject.SetActive(true);
        }
        else
        {
            tunnelsButton.gameObject.SetActive(false);
        }

        if (GM.player.IsUnlocked(Unlocks.infinityPortals) == true)
        {
            infinityButton.gameObject.SetActive(true);
        }
        else
        {
            infinityButton.gameObject.SetActive(false);
        }

        exploreParty = GM.heroMgr.GetParty(Activities.adventure);
        mapSelectionWindowOpen = true;
        DisplayMapNodePage();
        GM.exploreUI.UpdateMiniHeroes();

        // The new portals button needs both the fortress feature and fortress building 15 above
        // level 0. The feature check comes first, so GetBuilding is only reached once the fortress
        // is unlocked.
        if (GM.player.GetFeature(Feature.fortress).unlocked == false)
        {
            newPortalsButton.gameObject.SetActive(false);
        }
        else
        {
            if (GM.player.fortress.GetBuilding(15).level > 0)
            {
                newPortalsButton.gameObject.SetActive(true);
            }
            else
            {
                newPortalsButton.gameObject.SetActive(false);
            }
        }

        // This hint only fires once overworld map 1 has been completed. Until then it stays
        // pending and is checked again on every window load.
        Hint stopAdventurer = GM.player.GetHint(42);
        if (stopAdventurer.completed == false)
        {
            if (GM.player.maps.GetMap(MapType.overworld, 1).mapComplete == true)
            {
                GM.GenerateHintBox(ArrowDirection.downLeft, -238f, -101f, "By default, the adventure party will grind maps repeatedly for XP and resources.  Turn this off to have them stop and chill once a map is complete.", "Look\nHere", 0);
                stopAdventurer.CompleteHint();
            }
        }
    }

    /// <summary>
    /// Steps back one page unless already on page 1. It then relays out the nodes, refreshes the
    /// labels and closes the panels, so no details from the old page stay open.
    /// </summary>
    public void PreviousPage()
    {
        if (mapPage == 1)
        {
            return;
        }
        mapPage = mapPage - 1;        
        DisplayMapNodePage();
        UpdateHeaderLabels();
        CloseMapDetails();
        CloseMapStats();
        CloseMapDrops();
    }

    /// <summary>
    /// Shows the buttons that lead to the other views and hides the one for the current view. In
    /// the overworld view the combo button hides, and tunnels and infinity follow their unlocks. In
    /// the tunnel view combo shows and tunnels hides. In the infinity view combo and tunnels show
    /// and infinity hides. The dungeon case leaves every button as it was.
    /// </summary>
    public void SetMapAccessButtons()
    {
        switch (currentMapTypeDisplay)
        {
            case MapType.overworld:
                comboButton.gameObject.SetActive(false);
                if (GM.player.GetFeature(Feature.fortress).unlocked == false)
                {
                    tunnelsButton.gameObject.SetActive(false);
                }
                else
                {
                    tunnelsButton.gameObject.SetActive(true);
                }
                if (GM.player.IsUnlocked(Unlocks.infinityPortals) == false)
                {
                    infinityButton.gameObject.SetActive(false);
                }
                else
                {
                    infinityButton.gameObject.SetActive(true);
                }
                break;
            case MapType.tunnel:
                comboButton.gameObject.SetActive(true);
                tunnelsButton.gameObject.SetActive(false);
                if (GM.player.IsUnlocked(Unlocks.infinityPortals) == false)
                {
                    infinityButton.gameObject.SetActive(false);
                }
                else
                {
                    infinityButton.gameObject.SetActive(true);
                }
                break;
            case MapType.infinity:
                comboButton.gameObject.SetActive(true);
                tunnelsButton.gameObject.SetActive(true);
                infinityButton.gameObject.SetActive(false);

                break;
            case MapType.dungeon:
                break;
        }
    }

    /// <summary>
    /// Fills and opens the details panel for one map, decides whether it can be entered, and
    /// records it as GM.adventureMgr.selectedMap for the drops and stats panels. loadDetailsOnLeft
    /// picks the screen side the panel grows from. ShowMapDrops and ShowMapStats read the resulting
    /// pivot to open on the opposite side.
    /// </summary>
    public void ShowMapDetails(Map selectedMap, bool loadDetailsOnLeft)
    {
        
        // 1) Hints
        Hint mapDetailExplain = GM.player.GetHint(40);
        if (mapDetailExplain.completed == false)
        {
            GM.GenerateHintBox(ArrowDirection.right, 0f, -50f, "This is the area details pane.  It shows all the information you'd ever like to know about any particular area.", "Look\nHere", 10);
            mapDetailExplain.CompleteHint();
        }
        Hint enemyDifferential = GM.player.GetHint(41);
        // The dungeon hint waits until overworld map 1 has at least one completion and a dungeon
        // is the map being viewed.
        if (enemyDifferential.completed == false && GM.player.maps.GetMap(MapType.overworld, 1).metrics.GetMetricValue(MetricType.completions) >= 1.0 && selectedMap.GetData().mapType == MapType.dungeon)
        {
            GM.GenerateHintBox(ArrowDirection.right, 11f, -108f, "Dungeons have tougher enemies than overworlds and work completely differently, hence the different info here", "Look\nHere", 30);
            enemyDifferential.CompleteHint();
        }


        RectTransform panelRT = this.mapDetailsPanel.GetComponent<RectTransform>();

        // The pivot is placed on the panel's outer edge, so the scaleX tween below grows the panel
        // from that edge: x -762 on the left or x 756 on the right.
        if (loadDetailsOnLeft)
        {
             Vector2 pivot = panelRT.pivot;
            pivot.x = 0f;
            pivot.y = 0.5f;
            panelRT.pivot = pivot;

            Vector3 pos = this.mapDetailsPanel.gameObject.transform.localPosition;
            pos.x = -762f;
            this.mapDetailsPanel.gameObject.transform.localPosition = pos;
        }
        else
        {
            Vector2 pivot = panelRT.pivot;
            pivot.x = 1f;
            pivot.y = 0.5f;
            panelRT.pivot = pivot;

            Vector3 pos = this.mapDetailsPanel.gameObject.transform.localPosition;
            pos.x = 756f;
            this.mapDetailsPanel.gameObject.transform.localPosition = pos;
        }
        // Stored before any field is filled, so the side panels can read this map once they are
        // opened.
        GM.adventureMgr.selectedMap = selectedMap;
        LeanTween.scaleX(this.mapDetailsPanel.gameObject, 1f, 0.50f).setEase(LeanTweenType.easeInOutSine);
        // These base values are written for every map type. The secret branch below overwrites the
        // stats, damage and block texts with scaled figures.
        mapLevelText.text = selectedMap.mapLevel.ToString("n0");
        enemyDamageText.text = selectedMap.GetData().baseDamage.ToString("n1");
        enemyBlockText.text = selectedMap.data.baseBlock.ToString("n1");
        enemyStatsText.text = selectedMap.data.baseEnemyStats.ToString("n0");
        mapNameText.text = selectedMap.data.mapName;
        mapDescText.text = selectedMap.data.mapDesc;

        // The modifier tooltip is keyed by the tip image's GameObject name, so renaming that
        // object in the scene detaches the text. Values above 2.0 print as "Complete", so 3.0
        // reads "Complete ..." while 0.25 is formatted through Percentage.
        if (selectedMap.data.defaultEnemyProperties.Count == 0)
        {
            GM.tooltipPopup.tooltips[mapModsTipImage.name] = "None";
        }
        else
        {
            string str = "All Enemies Have:\n\n";
            foreach (SpecialProperty specialProperty in selectedMap.data.defaultEnemyProperties)
            {
                if (specialProperty.value > 2.0)
                {
                    str = str + "Complete ";
                }
                else
                {
                    str = str + DisplayConversions.Percentage(specialProperty.value, 0) + " ";
                }
                str = str + CustomFunctions.GetGlobalModDescription(specialProperty.bonus) + "\n\n";
            }
            GM.tooltipPopup.tooltips[mapModsTipImage.name] = str;
        }

        mapZonesText.text = "Number of zones: " + selectedMap.data.waves.ToString("n0");
        mapSizeText.text = "Area size: " + CalculateMapSize(selectedMap.data);
        mapCompletionsText.text = "# Completions: " + selectedMap.metrics.GetMetricValue(MetricType.completions).ToString("n0");
        dragMulletRewardsText.text = selectedMap.CalculateDragonMulletCompletionReward(true).ToString("n0");
        double platMullets = selectedMap.CalculatePlatMulletCompletionReward(true);
        // Rewards at or above the map level use the large-number formatter, and smaller rewards
        // keep decimals. At level 10, a reward of 0.05 shows "0.05" and 3.27 shows "3.3".
        if (platMullets >= selectedMap.mapLevel)
        {
            platMulletRewardsText.text = DisplayConversions.ConvertNumberForDisplay(platMullets);
        }
        else
        {
            if (platMullets < 0.1)
            {
                platMulletRewardsText.text = platMullets.ToString("n2");
            }
            else
            {
                platMulletRewardsText.text = platMullets.ToString("n1");
            }
        }
        // Convert.ToInt32 rounds to the nearest whole number with ties to even, so a completion
        // count of 0.5 or less rounds to 0 and shows the reward unlock image.
        if (Convert.ToInt32(selectedMap.metrics.GetMetricValue(MetricType.completions)) == 0)
        {
            mapRewardUnlockImage.gameObject.SetActive(true);
        }
        else
        {
            mapRewardUnlockImage.gameObject.SetActive(false);
        }
        // Each failing check below clears okToEnter and overwrites failmessage. When several
        // checks fail, the last one reached supplies the tooltip, so the party and map-override
        // checks after the switch win over any type-specific reason.
        bool okToEnter = true;
        string failmessage = "";

        switch (selectedMap.data.mapType)
        {
            case (MapType.dungeon):
            case (MapType.tunnel):
                dungeonMapInfoBox.gameObject.SetActive(true);
                regularMapInfoBox.gameObject.SetActive(false);
                infinityMapInfoBox.gameObject.SetActive(false);
                mapModificationsBox.gameObject.SetActive(false);
                mapRewardsInfoBox.gameObject.SetActive(true);
                dimensionsDungeonText.text = "Max Dimensions:  " + selectedMap.data.max_x + " x " + selectedMap.data.max_y;
                floorsDungeonText.text = "Floors:  " + selectedMap.data.floors;
                // The tile range runs from the minimum fill to the full grid. A 10 x 10 map over 3
                // floors with minPercentageCellsPerFloor 0.5 shows "150 - 300".
                tilesDungeonText.text = "Total Tiles:  " + ((selectedMap.data.max_x * selectedMap.data.max_y * selectedMap.data.floors * selectedMap.data.minPercentageCellsPerFloor).ToString("n0") + " - " + (selectedMap.data.max_x * selectedMap.data.max_y * selectedMap.data.floors).ToString("n0"));
                explorationDungeonText.text = "Exploration Required:  " + DisplayConversions.Percentage(selectedMap.data.explorePrecentRequired, 0);
                killsDungeonText.text = "Kills Required:  " + selectedMap.data.killsRequired.ToString("n0");
                if (selectedMap.data.bossKillRequired == true)
                {
                    bossKillDungeonText.text = "Boss Kill Required:  Yes";
                }
                else
                {
                    bossKillDungeonText.text = "Boss Kill Required:  No";
                }
                // Dungeons and tunnels share the layout above, and this branch only sets what
                // differs. Dungeon entry is blocked while the cooldown is above zero.
                if (selectedMap.mapType == MapType.dungeon)
                {
                    dungeonCompletionsText.text = "Completions: " + selectedMap.metrics.GetMetricValue(MetricType.completions).ToString();
                    dungeonCoolDownImage.gameObject.SetActive(true);
                    clearedText.gameObject.SetActive(false);
                    enterAreaButtonText.text = "Dive Into Dungeon";
                    enterAreaButtonImage.sprite = dungeonSprite;
                    spaceAwardedText.text = "";
                    float timeOnCoolDown = selectedMap.ConvertToDungeon().cooldown;
                    if (timeOnCoolDown > 0f)
                    {
                        okToEnter = false;
                        failmessage = "You cannot enter this dungeon again until the cooldown time has expired!";
                        GM.tooltipPopup.tooltips[dungeonCoolDownImage.name] = "Dungeon available in\n" + DisplayConversions.FormatTime_D_H_M_S(timeOnCoolDown, 2);
                    }
                    else
                    {
                        okToEnter = true;
                        GM.tooltipPopup.tooltips["DungeonCooldownImage"] = "Dungeon available right meow!";
                    }
                }
                else//tunnel
                {
                    dungeonCompletionsText.text = "";
                    dungeonCoolDownImage.gameObject.SetActive(false);
                    enterAreaButtonText.text = "Clear Tunnel";
                    enterAreaButtonImage.sprite = tunnelSprite;
                    // A cleared tunnel blanks the requirement texts, hides the rewards box and
                    // blocks entry. The space reward is only revealed after clearing; before that
                    // it shows "???".
                    if (selectedMap.mapComplete == true)
                    {
                        dimensionsDungeonText.text = "";
                        floorsDungeonText.text = "";
                        tilesDungeonText.text = "";
                        explorationDungeonText.text = "";
                        killsDungeonText.text = "";
                        bossKillDungeonText.text = "";
                        clearedText.gameObject.SetActive(true);
                        okToEnter = false;
                        spaceAwardedText.text = "Space Awarded: " + selectedMap.data.spaceAwarded;
                        failmessage = "You can only clear each tunnel once!  After that there are no enemies and you're putting buildings there, duh!";
                        mapRewardsInfoBox.gameObject.SetActive(false);
                    }
                    else
                    {
                        spaceAwardedText.text = "Space Awarded: ???";
                        clearedText.gameObject.SetActive(false);
                    }
                }
                break;
            case (MapType.secret):
                Hint notice = GM.player.GetHint(4100);
                if (notice.completed == false)
                {
                    GM.GenerateHintBox(ArrowDirection.right, 0f, -50f, "Secret maps are different - they will have 1 or more map modifiers that add to the challenge and enemies get stronger each time you complete it", "Look\nHere", 2200);
                    notice.CompleteHint();
                }
                dungeonMapInfoBox.gameObject.SetActive(false);
                regularMapInfoBox.gameObject.SetActive(true);
                infinityMapInfoBox.gameObject.SetActive(false);
                enterAreaButtonText.text = "Scout Secret Area";
                enterAreaButtonImage.sprite = secretSprite;
                mapModificationsBox.gameObject.SetActive(true);

                // CalcEnemyStatIncr runs before the scaled stat texts below, which read
                // GM.adventureMgr.secretEnemyStatBonus after that call.
                selectedMap.ConvertToHiddenMap().CalcEnemyStatIncr(GM);
                mapRewardsInfoBox.gameObject.SetActive(true);
                // Stats scale by the full bonus, damage by half of the bonus above 1, and block by
                // a quarter of it. With a bonus of 1.5, base stats 100 show 150, base damage 10
                // shows 12.5 and base block 4 shows 4.5.
                enemyStatsText.text = (selectedMap.data.baseEnemyStats * GM.adventureMgr.secretEnemyStatBonus).ToString("n0");
                enemyDamageText.text = (((selectedMap.data.baseDamage * ((GM.adventureMgr.secretEnemyStatBonus - 1.0) / 2.0)) + selectedMap.data.baseDamage)).ToString("n1");
                enemyBlockText.text = (((selectedMap.data.baseBlock * ((GM.adventureMgr.secretEnemyStatBonus - 1.0) / 4.0)) + selectedMap.data.baseBlock)).ToString("n1");

                mapModificationsBox.gameObject.SetActive(true);

                // Each modifier gets an icon and a tooltip by index, so a map cannot carry more
                // modifiers than mapModifierImages holds. The party-size modifiers are checked
                // against the adventure manager's party here, before the general empty-party
                // check.
                for (int i = 0; i < selectedMap.data.mapModifier.Count; i++)
                {
                    mapModifierImages[i].gameObject.SetActive(true);
                    mapModifierImages[i].sprite = CustomFunctions.GetMapModIcon(selectedMap.data.mapModifier[i]);
                    GM.tooltipPopup.tooltips[mapModifierImages[i].name] = CustomFunctions.GetMapModDesc(selectedMap.data.mapModifier[i], selectedMap.data.modifierValue[i]);
                    //little bit of lookahead to make sure party size is OK
                    if (selectedMap.data.mapModifier[i] == MapModifier.only4heroes)
                    {
                        if (GM.adventureMgr.adventureParty.heroes.Count > 4)
                        {
                            okToEnter = false;
                            failmessage = "You have more than 4 heroes in your adventure party!  This map requires 4 or fewer.";
                        }
                    }
                    if (selectedMap.data.mapModifier[i] == MapModifier.only3heroes)
                    {
                        if (GM.adventureMgr.adventureParty.heroes.Count > 3)
                        {
                            okToEnter = false;
                            failmessage = "You have more than 3 heroes in your adventure party!  This map requires 3 or fewer.";
                        }
                    }
                    if (selectedMap.data.mapModifier[i] == MapModifier.only2heroes)
                    {
                        if (GM.adventureMgr.adventureParty.heroes.Count > 2)
                        {
                            okToEnter = false;
                            failmessage = "You have more than 2 heroes in your adventure party!  This map requires 2 or fewer.";
                        }
                    }
                    if (selectedMap.data.mapModifier[i] == MapModifier.only1hero)
                    {
                        if (GM.adventureMgr.adventureParty.heroes.Count > 1)
                        {
                            okToEnter = false;
                            failmessage = "You have more than 1 hero in your adventure party!  This map requires only 1 hero.";
                        }
                    }
                }
                // Hides the unused modifier images up to a fixed count of five. With 2 modifiers,
                // images 2, 3 and 4 are hidden.
                for (int i = selectedMap.data.mapModifier.Count; i < 5; i++)
                {
                    mapModifierImages[i].gameObject.SetActive(false);
                }
                break;
            case (MapType.overworld):
                dungeonMapInfoBox.gameObject.SetActive(false);
                regularMapInfoBox.gameObject.SetActive(true);
                infinityMapInfoBox.gameObject.SetActive(false);
                mapModificationsBox.gameObject.SetActive(false);
                enterAreaButtonText.text = "Explore Overworld";
                enterAreaButtonImage.sprite = overworldSprite;
                // This early true is not final: okToEnter, checked at the end of the method, sets
                // interactable again.
                enterAreaButton.interactable = true;
                mapRewardsInfoBox.gameObject.SetActive(true);
                break;
            case (MapType.infinity):
                dungeonMapInfoBox.gameObject.SetActive(false);
                infinityMapInfoBox.gameObject.SetActive(true);
                regularMapInfoBox.gameObject.SetActive(false);
                mapRewardsInfoBox.gameObject.SetActive(false);
                enemyPowerIncPerMinText.text = "Enemy Power Increase per Battle: " + DisplayConversions.Xmult(selectedMap.data.powerIncreasePerBattle, 2);
                InfinityHighestWaveText.text = "Highest Battle Completed: " + selectedMap.highestWaveCompleted.ToString("n0");
                perWaveFirstBonusText.text = DisplayConversions.Display_KMBT(selectedMap.data.perNewBattleBonus.amount);
                perWaveFirstBonusImage.sprite = CustomFunctions.GetResourceSprite(selectedMap.data.perNewBattleBonus.type);
                perWaveRepeatBonusText.text = DisplayConversions.Display_KMBT(selectedMap.data.perRepeatBattleBonus.amount);
                perWaveRepeatBonusImage.sprite = CustomFunctions.GetResourceSprite(selectedMap.data.perRepeatBattleBonus.type);
                int count = 0;
                // Each threshold uses the same index into the images, the texts and
                // thresholdDescription, so waveThresholds must not outnumber any of them. A
                // threshold of 50 shows the complete sprite when the highest wave is 60, and the
                // incomplete sprite when it is 40.
                foreach (int threshold in selectedMap.data.waveThresholds)
                {
                    unlockThresholdImage[count].gameObject.SetActive(true);
                    if (selectedMap.highestWaveCompleted >= threshold)
                    {
                        unlockThresholdImage[count].sprite = complete;
                    }
                    else
                    {
                        unlockThresholdImage[count].sprite = incomplete;
                    }
                    unlockThresholdText[count].text = "Battle " + threshold + ": " + selectedMap.data.thresholdDescription[count];
                    count++;
                }
                // Images past the last threshold are hidden, so a map with fewer thresholds shows
                // no leftovers from a previously viewed map.
                for (int i = count; i < unlockThresholdImage.Length; i++)
                {
                    unlockThresholdImage[i].gameObject.SetActive(false);
                }
                enterAreaButtonText.text = "Probe Infinity";
                enterAreaButtonImage.sprite = infinitySprite;
                InfinityPortal infPrt = selectedMap.ConvertToInfinityPortal();
                double mapCost = infPrt.GetCostToEnter(GM);
                // A cartographer passive above 1 divides the cost by 1 + XP / 1000 * bonus. With
                // XP 2000 and a bonus of 1.5 the divisor is 4, so a cost of 100 drops to 25.
                if (GM.fortressMgr.cartographer.classPassiveBonus > 1.0)
                {
                    mapCost = mapCost / ((((GM.fortressMgr.cartographer.portalFeature.XP / 1000.0) * GM.fortressMgr.cartographer.classPassiveBonus)) + 1.0);
                }
                // A false result from costToEnterBox.AddResourceCost blocks entry with the
                // affordability message.
                if (costToEnterBox.AddResourceCost(new Resource(ResourceType.mathFragments, mapCost)) == false)
                {
                    okToEnter = false;
                    failmessage = "You cannot afford the map fragments to enter the infinity portal!";
                }
                break;
        }
        // Uses exploreParty, so this check reflects the party fetched at the last startup or
        // window load.
        if (exploreParty.heroes.Count <= 0)
        {
            okToEnter = false;
            failmessage = "You have to have at least 1 hero set to adventuring before you can enter a map, genius!";
        }
        if (GM.adventureMgr.mapWindowOverride == true)
        {
            okToEnter = false;
            failmessage = "You're currently already in a map!  Flee that map if you want to enter a different one, doi!";
        }
        
        // On success the tooltip is cleared, so a reason left from a previously viewed map does
        // not linger.
        if (okToEnter == false)
        {            
            enterAreaButton.interactable = false;                        
            cantEnterMapTipImage.gameObject.SetActive(true);
            GM.tooltipPopup.tooltips[cantEnterMapTipImage.name] = failmessage;
        }
        else
        {
            enterAreaButton.interactable = true;
            cantEnterMapTipImage.gameObject.SetActive(false);
            GM.tooltipPopup.tooltips[cantEnterMapTipImage.name] = "";
        }
    }

    /// <summary>
    /// Opens the drops panel on the side opposite the details panel. A details pivot of 1 means the
    /// details panel sits on the right, so drops get pivot 0 at x -762; otherwise drops get pivot 1
    /// at x 756. The stats panel is closed first because both panels use those same positions.
    /// </summary>
    public void ShowMapDrops()
    {
        CloseMapStats();
        if (mapDetailsPanel.GetComponent<RectTransform>().pivot.x == 1f)
        {
            Vector2 pivot = mapDropsPanel.GetComponent<RectTransform>().pivot;
            pivot.x = 0f;
            pivot.y = 0.5f;
            mapDropsPanel.GetComponent<RectTransform>().pivot = pivot;
            Vector3 localPosition = mapDropsPanel.gameObject.transform.localPosition;
            localPosition.x = -762f;
            mapDropsPanel.gameObject.transform.localPosition = localPosition;
        }
        else
        {
            Vector2 pivot = mapDropsPanel.GetComponent<RectTransform>().pivot;
            pivot.x = 1f;
            pivot.y = 0.5f;
            mapDropsPanel.GetComponent<RectTransform>().pivot = pivot;
            Vector3 localPosition = mapDropsPanel.gameObject.transform.localPosition;
            localPosition.x = 756f;
            mapDropsPanel.gameObject.transform.localPosition = localPosition;
        }

        LeanTween.scaleX(mapDropsPanel.gameObject, 1.00f, 0.50f).setEase(LeanTweenType.easeInOutSine);
        // Fills the slots from GM.adventureMgr.selectedMap, so ShowMapDetails must have selected a
        // map before this runs.
        UpdateMapDropsPanel();
    }

    /// <summary>
    /// Mirrors ShowMapDrops for the stats panel. Drops are closed first since both panels open in
    /// the same slot opposite the details panel.
    /// </summary>
    public void ShowMapStats()
    {
        CloseMapDrops();
        if (mapDetailsPanel.GetComponent<RectTransform>().pivot.x == 1f)
        {
            Vector2 pivot = mapStatsPanel.GetComponent<RectTransform>().pivot;
            pivot.x = 0f;
            pivot.y = 0.5f;
            mapStatsPanel.GetComponent<RectTransform>().pivot = pivot;
            Vector3 localPosition = mapStatsPanel.gameObject.transform.localPosition;
            localPosition.x = -762f;
            mapStatsPanel.gameObject.transform.localPosition = localPosition;
        }
        else
        {
            Vector2 pivot = mapStatsPanel.GetComponent<RectTransform>().pivot;
            pivot.x = 1f;
            pivot.y = 0.5f;
            mapStatsPanel.GetComponent<RectTransform>().pivot = pivot;
            Vector3 localPosition = mapStatsPanel.gameObject.transform.localPosition;
            localPosition.x = 756f;
            mapStatsPanel.gameObject.transform.localPosition = localPosition;
        }
        LeanTween.scaleX(mapStatsPanel.gameObject, 1f, 0.50f).setEase(LeanTweenType.easeInOutSine);
        UpdateMapStatsPanel();
    }

    /// <summary>
    /// Hides the holder that the current view uses, shows the infinity holder, then records the new
    /// view before SetMapAccessButtons and UpdateHeaderLabels read it. The hide and show calls get
    /// a half-second duration and the player's leanTween setting.
    /// </summary>
    public void SwitchToInfinityPortals()
    {
        if (currentMapTypeDisplay == MapType.tunnel)
        {
            CustomFunctions.HideObject(tunnelNodeHolder.gameObject, 0.50f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else if (currentMapTypeDisplay == MapType.overworld)
        {
            CustomFunctions.HideObject(overworldNodeHolder.gameObject, 0.50f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        CustomFunctions.ShowObject(infinityNodeHolder.gameObject, 0.50f, GM.player.settings.IsEnabled(SettingType.leanTween));
        currentMapTypeDisplay = MapType.infinity;
        SetMapAccessButtons();
        DisplayInfinityNodes();
        UpdateHeaderLabels();
    }

    /// <summary>
    /// Follows the same hide, show and record sequence for the overworld view. If the view is
    /// already overworld, nothing is hidden and the page is simply laid out again.
    /// </summary>
    public void SwitchToRegularMaps()
    {
        if (currentMapTypeDisplay == MapType.tunnel)
        {
            CustomFunctions.HideObject(tunnelNodeHolder.gameObject, 0.50f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else if (currentMapTypeDisplay == MapType.infinity)
        {
            CustomFunctions.HideObject(infinityNodeHolder.gameObject, 0.50f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        CustomFunctions.ShowObject(overworldNodeHolder.gameObject, 0.50f, GM.player.settings.IsEnabled(SettingType.leanTween));
        currentMapTypeDisplay = MapType.overworld;
        SetMapAccessButtons();
        DisplayMapNodePage();
        UpdateHeaderLabels();
    }

    /// <summary>
    /// Follows the same sequence for tunnels. UpdateHeaderLabels leaves both labels untouched in
    /// the tunnel view, so calling it before DisplayTunnelNodes does not change the result.
    /// </summary>
    public void SwitchToTunnels()
    {
        if (currentMapTypeDisplay == MapType.overworld)
        {
            CustomFunctions.HideObject(overworldNodeHolder.gameObject, 0.50f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else if (currentMapTypeDisplay == MapType.infinity)
        {
            CustomFunctions.HideObject(infinityNodeHolder.gameObject, 0.50f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        CustomFunctions.ShowObject(tunnelNodeHolder.gameObject, 0.50f, GM.player.settings.IsEnabled(SettingType.leanTween));
        currentMapTypeDisplay = MapType.tunnel;
        SetMapAccessButtons();
        UpdateHeaderLabels();
        DisplayTunnelNodes();
    }

    /// <summary>
    /// Forwards only to the overworld nodes; tunnel and infinity nodes are not refreshed here.
    /// </summary>
    public void UpdateDefaultButtons()
    {
        foreach(MapNode mapNode in mapNodes)
        {
            mapNode.UpdateDefaultButton();
        }
    }

    /// <summary>
    /// Only the overworld view changes the labels. Tunnel, dungeon and infinity leave them as they
    /// were, and any other type hides both. Next Page shows only when the first map of the next
    /// page exists and is unlocked and the current page is not 3; on page 2 that means map 7 must
    /// be unlocked.
    /// </summary>
    public void UpdateHeaderLabels()
    {
        
        switch (currentMapTypeDisplay)
        {
            case (MapType.overworld):
                if (mapPage == 1)
                {
                    this.prevAreaLabel.gameObject.SetActive(false);
                }
                else
                {
                    this.prevAreaLabel.gameObject.SetActive(true);
                    this.prevAreaLabel.text = "Prev Page";
                }
                // Each early return below skips the final activation, which leaves Next Page
                // hidden.
                Map map = GM.player.maps.GetMap(MapType.overworld, (mapPage * 3) + 1);
                if (map == null)
                {
                    nextAreaLabel.gameObject.SetActive(false);
                    return;
                }
                if (map.unlocked == false)
                {
                    nextAreaLabel.gameObject.SetActive(false);
                    return;
                }
                if (mapPage == 3)
                {
                    nextAreaLabel.gameObject.SetActive(false);
                    return;
                }
                this.nextAreaLabel.gameObject.SetActive(true);
                this.nextAreaLabel.text = "Next Page";
                break;
            case (MapType.tunnel):
                break;
            case (MapType.dungeon):
                break;
            case (MapType.infinity):
                break;
            default:
                this.nextAreaLabel.gameObject.SetActive(false);
                this.prevAreaLabel.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Fills three groups of slots from the selected map's drop tables: consumables, materials and
    /// equipment. Each group fills its slots in order, stops when it runs out of slots, and
    /// deactivates the leftovers. Items the player has acquired at least once are shown as known;
    /// the rest go through AddUnknownBrewIngedient.
    /// </summary>
    public void UpdateMapDropsPanel()
    {
        int count = 0;

        foreach (Drop usableDrop in GM.adventureMgr.selectedMap.data.usableDrops.drops)
        {
            if (count >= consumablesFoundBoxes.Length)
            {
                break;
            }
            consumablesFoundBoxes[count].gameObject.SetActive(true);
            ItemData item = ItemDB.GetItemData(usableDrop.itemID);
            // Acquisition is checked with the consumable item type here; the material and
            // equipment groups below check their own types.
            if (GM.player.inv.GetItemMetrics(usableDrop.itemID).TotalAcquired(ItemType.consumable) > 0)
            {
                consumablesFoundBoxes[count].AddDatabaseConsumable(item);
            }
            else
            {
                consumablesFoundBoxes[count].AddUnknownBrewIngedient(item);
            }
            count++;
        }
        while (count < consumablesFoundBoxes.Length)
        {
            consumablesFoundBoxes[count].gameObject.SetActive(false);
            count++;
        }
        count = 0;
        // Materials combine the list built by BuildMaterialDropList with every matDrops item.
        // Duplicate ids are not removed, so an id in both lists takes two slots.
        List<int> mats = GM.adventureMgr.selectedMap.data.BuildMaterialDropList();

        foreach(Drop matDrop in GM.adventureMgr.selectedMap.data.matDrops.drops)
        {
            mats.Add(matDrop.itemID);
        }

        foreach (int id in mats)
        {
            if (count >= materialsFoundBoxes.Length)
            {
                break;
            }
            materialsFoundBoxes[count].gameObject.SetActive(true);

            ItemData matdata = ItemDB.GetItemData(id);

            if (GM.player.inv.GetItemMetrics(id).TotalAcquired(ItemType.material) > 0)
            {
                materialsFoundBoxes[count].AddFoundInMapMaterial(matdata);
            }
            else
            {
                materialsFoundBoxes[count].AddUnknownBrewIngedient(matdata);
            }
            count++;
        }
        while (count < materialsFoundBoxes.Length)
        {
            materialsFoundBoxes[count].gameObject.SetActive(false);
            count++;
        }
        count = 0;
        foreach (Drop equipDrop in GM.adventureMgr.selectedMap.data.equipDrops.drops)
        {
            if (count >= equipmentFoundBoxes.Length)
            {
                break;
            }
            equipmentFoundBoxes[count].gameObject.SetActive(true);

            ItemData item = ItemDB.GetItemData(equipDrop.itemID);

            if (GM.player.inv.GetItemMetrics(equipDrop.itemID).TotalAcquired(ItemType.equipment) > 0)
            {
                // Acquired equipment is shown through AddDatabaseConsumable, the same call used
                // for known consumables.
                equipmentFoundBoxes[count].AddDatabaseConsumable(item);
            }
            else
            {
                equipmentFoundBoxes[count].AddUnknownBrewIngedient(item);
            }
            count++;
        }
        while (count < equipmentFoundBoxes.Length)
        {
            equipmentFoundBoxes[count].gameObject.SetActive(false);
            count++;
        }
    }

    /// <summary>
    /// Appends id only if the list does not already hold it, and returns the same list object, so
    /// callers can reassign the result or ignore it. With [5, 7], adding 7 leaves the list
    /// unchanged and adding 9 gives [5, 7, 9]. Each call scans the whole list, so the cost grows
    /// with its length.
    /// </summary>
    public List<int> AddToEnemyList(List<int> list, int id)
    {
        foreach(int listID in list)
        {
            if (listID == id)
            {
                return list;
            }
        }
        list.Add(id);
        return list;
    }

    /// <summary>
    /// Writes the stats text, then gathers distinct enemy ids in first-seen order: regular enemies,
    /// mini bosses, each boss's minions followed by that boss, then rare enemies. Slots fill in
    /// that order up to mobsBoxes.Length; ids beyond that are dropped and spare slots are hidden.
    /// </summary>
    public void UpdateMapStatsPanel()
    {
        mapStatisticsText.text = FormatMapStats(GM.adventureMgr.selectedMap);
        List<int> enemyIDs = new List<int>();

        foreach (int enemyID in GM.adventureMgr.selectedMap.data.enemiesEncountered)
        {
            enemyIDs = AddToEnemyList(enemyIDs, enemyID);
        }
        foreach (int minibossID in GM.adventureMgr.selectedMap.data.miniBossesEncountered)
        {
            enemyIDs = AddToEnemyList(enemyIDs, minibossID);
        }
        foreach (int bossID in GM.adventureMgr.selectedMap.data.boss)
        {
            // Minion ids come from EnemyDB for each boss, so every boss id listed on the map needs
            // enemy data there.
            foreach(int minionID in EnemyDB.GetEnemyData(bossID).minionID)
            {
                enemyIDs = AddToEnemyList(enemyIDs, minionID);
            }
            enemyIDs = AddToEnemyList(enemyIDs, bossID);
        }
        foreach (Drop rare in GM.adventureMgr.selectedMap.data.rareEnemies.drops)
        {
            // Rare enemies are stored as drop entries, so their itemID field is used as the enemy
            // id here.
            enemyIDs = AddToEnemyList(enemyIDs, rare.itemID);
        }
        int count = 0;
        foreach (int id in enemyIDs)
        {
            if (count >= mobsBoxes.Length)
            {
                break;
            }
            mobsBoxes[count].AddEnemy(EnemyDB.GetEnemyData(id));
            count++;
        }
        while (count < mobsBoxes.Length)
        {
            mobsBoxes[count].gameObject.SetActive(false);
            count++;
        }
    }
}
