/*
 * Runs a bestiary screen. It opens and closes the panel along with a music swap, fills a grid of
 * enemy slots with one map's roster, and fills a details panel for a single enemy.
 * LoadBeastiaryPanel shows the panel with every slot hidden. LoadWorld then activates one slot per
 * roster id and passes it the player's kill count. LoadBeastiaryDetails writes the chosen enemy's
 * resistances, skills, rewards, drops, special properties, stats, kill metrics and the unlocked
 * maps where it appears. Hover text is not drawn here: it is written into
 * GM.tooltipPopup.tooltips, keyed by the name of each image's GameObject, so those names must be
 * unique.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BestiaryManager : MonoBehaviour
{
    public GameManager GM;
    public GameObject beastiaryPanel;

    [Header("Beastiary")]
    public Transform enemyPanel;
    /// <summary>
    /// Start replaces this array, so anything assigned in the inspector is discarded once the scene
    /// starts.
    /// </summary>
    public BeastiarySlot[] beastiarySlots;
    public TextMeshProUGUI selectEnemyText;
    public Transform familyContent;
    public Transform enemyContent;

    [Header("Beastiary Details")]
    public GameObject beastiaryDetailsPanel;
    public Image beastiaryEnemyImage;
    public TextMeshProUGUI beastiaryEnemyDescription;

    [Header("Elements Box")]
    public TMP_Text[] elementValues;

    [Header("Special Properties Box")]
    public Image[] propertyImage;
    public TextMeshProUGUI[] propertyChance;

    [Header("Stats Box")]
    public TextMeshProUGUI[] statRanges;

    [Header("Reward Box")]
    public TextMeshProUGUI mulletRange;
    public TextMeshProUGUI XpRange;

    [Header("Material Boxes")]
    public Transform[] materialBox;
    public Image[] materialImage;
    public TextMeshProUGUI[] materialChance;

    [Header("Skill Box Grid")]
    public Image[] skillImage;
    public TextMeshProUGUI[] skillName;
    public TextMeshProUGUI[] skillDescription;

    public TextMeshProUGUI killStatsText;

    [Header("Maps Found Images")]
    public Image overworldImage;
    public Image dungeonImage;
    public Image secretImage;
    public Image tunnelImage;
    public Image infinityImage;

    /// <summary>
    /// Set true by LoadBeastiaryPanel and false by HideBeastiaryPanel; nothing in this class reads
    /// it.
    /// </summary>
    public bool isOpen;
    public void Start()
    {
        // GetComponentsInChildren leaves out inactive objects by default, so only slots that are
        // active under enemyPanel when Start runs are collected.
        beastiarySlots = enemyPanel.GetComponentsInChildren<BeastiarySlot>();
    }

    /// <summary>
    /// Builds labels in the form "level - name" (a level-3 map named Cave gives "3 - Cave") for
    /// each unlocked map of the given type whose data includes the enemy's id. Labels follow the
    /// order of the player's map list, and any other map type returns an empty list.
    /// </summary>
    public List<string> GetMapList(MapType mapType, EnemyData enemy)
    {
        List<string> mapList = new List<string>();
        switch (mapType)
        {
            case MapType.overworld:
                foreach (Map m in GM.player.maps.overworlds)
                {
                    if (m.unlocked)
                    {
                        // GetData is called before m.data is read, and a map whose data is still
                        // null is skipped instead of being queried for enemies.
                        m.GetData();
                        if (m.data != null)
                        {
                            if (m.GetData().HasEnemy(enemy.id))
                                mapList.Add(m.mapLevel.ToString() + " - " + m.data.mapName);
                        }
                    }
                }
                break;
            case MapType.dungeon:
                foreach (Map m in GM.player.maps.dungeons)
                {
                    if (m.unlocked)
                    {
                        m.GetData();
                        if (m.data != null)
                        {
                            if (m.GetData().HasEnemy(enemy.id))
                                mapList.Add(m.mapLevel.ToString() + " - " + m.data.mapName);
                        }
                    }
                }
                break;
            case MapType.secret:
                foreach (Map m in GM.player.maps.secret)
                {
                    if (m.unlocked)
                    {
                        m.GetData();
                        if (m.data != null)
                        {
                            if (m.GetData().HasEnemy(enemy.id))
                                mapList.Add(m.mapLevel.ToString() + " - " + m.data.mapName);
                        }
                    }
                }
                break;
            case MapType.tunnel:
                foreach (Map m in GM.player.maps.tunnels)
                {
                    if (m.unlocked)
                    {
                        m.GetData();
                        if (m.data != null)
                        {
                            if (m.GetData().HasEnemy(enemy.id))
                                mapList.Add(m.mapLevel.ToString() + " - " + m.data.mapName);
                        }
                    }
                }
                break;
            case MapType.infinity:
                foreach (Map m in GM.player.maps.infinity)
                {
                    if (m.unlocked)
                    {
                        m.GetData();
                        if (m.data != null)
                        {
                            if (m.GetData().HasEnemy(enemy.id))
                                mapList.Add(m.mapLevel.ToString() + " - " + m.data.mapName);
                        }
                    }
                }
                break;
        }

        return mapList;
    }
    /// <summary>
    /// Swaps to the bestiary music track at the player's volume and marks the screen open. The
    /// panel fades in over half a second, and the leanTween setting is passed in to choose whether
    /// it animates.
    /// </summary>
    public void LoadBeastiaryPanel()
    {
        BGMcontroller.Instance.SwapMusic(AudioTrack.beastiary, GM.player.settings.audioVolume);
        isOpen = true;
        CustomFunctions.ShowObject(beastiaryPanel, .5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        // Every slot starts hidden, so the grid stays empty until LoadWorld fills it.
        foreach (BeastiarySlot slot in beastiarySlots)
        {
            slot.gameObject.SetActive(false);
        }
        

        // Sets the y coordinate of both scroll contents' world positions to 0 and keeps x and z,
        // so each list reopens at the same scroll point.
        Vector3 enemyPos = enemyContent.position;
        enemyPos.y = 0;
        enemyContent.position = enemyPos;
        Vector3 familyPos = familyContent.position;
        familyPos.y = 0;
        familyContent.position = familyPos;
    }
    /// <summary>
    /// Reverses LoadBeastiaryPanel: SwapBack returns to the previous music and the panel hides over
    /// half a second.
    /// </summary>
    public void HideBeastiaryPanel()
    {
        BGMcontroller.Instance.SwapBack(GM.player.settings.audioVolume);
        CustomFunctions.HideObject(beastiaryPanel, .5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        isOpen = false;
    }
    /// <summary>
    /// Fills slots from MapType.dungeon data for the given level, whatever kind of map the caller
    /// has in mind, and first moves the enemy list back to y 0.
    /// </summary>
    public void LoadWorld(int mapLevel)
    {
        Vector3 enemyPos = enemyContent.position;
        enemyPos.y = 0;
        enemyContent.position = enemyPos;
        MapData data = MapDB.GetMapData(MapType.dungeon, mapLevel);
        // The constructor copies enemiesEncountered, so adding bosses here leaves the map data
        // unchanged. Order is regular enemies, then mini-bosses, then bosses, and an id found in
        // two lists gets two slots.
        List<int> list = new List<int>(data.enemiesEncountered);
        foreach (int boss in data.miniBossesEncountered)
        {
            list.Add(boss);
        }
        foreach (int boss in data.boss)
        {
            list.Add(boss);
        }

        int i = 0;
        foreach (int id in list)
        {
            // Stops once slots run out: with 8 slots and 10 ids, ids 0 to 7 are shown and the
            // method returns before the trailing loop.
            if (i >= beastiarySlots.Length || beastiarySlots[i] == null)
                return;
            BeastiarySlot slot = beastiarySlots[i];
            slot.gameObject.SetActive(true);
            slot.enemy = EnemyDB.GetEnemyData(id);
            EnemyKillInfo info = GM.player.GetBeastiaryEntry(id, GM);
            // An enemy with no bestiary entry shows 0 kills. Otherwise the metric value is cast to
            // int, which drops any fraction.
            int kills = 0;
            if(info != null)
            kills = (int)info.metrics.GetMetricValue(MetricType.kills);
            slot.LoadSlot(kills);
            i++;
        }
        // Hides slots left over from a larger earlier roster: 5 ids and 8 slots hides indices 5 to
        // 7.
        for (int j = i; j < beastiarySlots.Length; j++)
        {
            beastiarySlots[j].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the details panel and fills each box from the EnemyData and the player's metrics for
    /// that enemy. The sprite is loaded from Resources at "Enemies/" plus the id.
    /// </summary>
    public void LoadBeastiaryDetails(EnemyData enemy)
    {
        CustomFunctions.ShowObject(beastiaryDetailsPanel, .5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        beastiaryEnemyImage.sprite = Resources.Load<Sprite>("Enemies/" + enemy.id);
        // The prompt label shows the enemy's name while details are open; HideBeastiaryDetails
        // restores the prompt.
        selectEnemyText.text = enemy.name;
        beastiaryEnemyDescription.text = enemy.desc;
        // Each resistance is formatted with both flags false, in the same fixed element order the
        // elementValues array expects.
        elementValues[0].text = DisplayConversions.FormatResistanceValue(enemy.GetElementalResistanceValue(Element.air), false, false);
        elementValues[1].text = DisplayConversions.FormatResistanceValue(enemy.GetElementalResistanceValue(Element.awesome), false, false);
        elementValues[2].text = DisplayConversions.FormatResistanceValue(enemy.GetElementalResistanceValue(Element.earth), false, false);
        elementValues[3].text = DisplayConversions.FormatResistanceValue(enemy.GetElementalResistanceValue(Element.fire), false, false);
        elementValues[4].text = DisplayConversions.FormatResistanceValue(enemy.GetElementalResistanceValue(Element.holy), false, false);
        elementValues[5].text = DisplayConversions.FormatResistanceValue(enemy.GetElementalResistanceValue(Element.lightning), false, false);
        elementValues[6].text = DisplayConversions.FormatResistanceValue(enemy.GetElementalResistanceValue(Element.pizza), false, false);
        elementValues[7].text = DisplayConversions.FormatResistanceValue(enemy.GetElementalResistanceValue(Element.stupid), false, false);
        elementValues[8].text = DisplayConversions.FormatResistanceValue(enemy.GetElementalResistanceValue(Element.@void), false, false);
        elementValues[9].text = DisplayConversions.FormatResistanceValue(enemy.GetElementalResistanceValue(Element.water), false, false);

        int i = 0;
        
        // A skill id of 0 ends the list, so skills after the first zero are not shown.
        foreach (int skill in enemy.skillId)
        {
            if (skill == 0)
                break;
            SkillData skillData = GM.combat.GetSkillData(skill);
            skillImage[i].gameObject.SetActive(true);
            skillImage[i].sprite = skillData.icon;
            skillName[i].text = skillData.skillName;
            skillDescription[i].text = skillData.description;
            i++;
        }

        // Hides the images for unused skill rows through index 3; an enemy with two skills hides
        // rows 2 and 3.
        while (i < 4)
        {
            skillImage[i].gameObject.SetActive(false);
            i++;
        }

        

        // "n2" gives two decimals with group separators, so a base reward of 1.5 shows as "1.50x".
        mulletRange.text = enemy.baseMulletsReward.ToString("n2") + "x";
        XpRange.text = enemy.baseExpReward.ToString("n2") + "x";

        i = 0;
        Item item;
        // An Item with quantity 1 is built for each drop only to read its image and build its
        // tooltip.
        foreach (Drop drop in enemy.dropTable.drops)
        {
            item = new Item(drop.itemID, 1);

            materialBox[i].gameObject.SetActive(true);
            materialImage[i].sprite = item.GetData().image;
            // dropChance is a fraction: 0.125 times 100 with "n1" shows as "12.5%".
            materialChance[i].text = (drop.dropChance * 100d).ToString("n1") + "%";

            // The tooltip is stored under the image object's name, so a later write to the same
            // name overwrites it.
            GM.tooltipPopup.tooltips[materialImage[i].name] = item.BuildItemTooltop(GM, false, false, false);
            i++;
            // Stops once every material box is used, even if more drops remain.
            if (i >= materialBox.Length)
                break;
        }

        // Hides boxes that have no drop this time, so earlier contents don't stay visible.
        while (i < materialBox.Length)
        {
            materialBox[i].gameObject.SetActive(false);
            i++;
        }

        i = 0;
        foreach (SpecialProperty modifier in enemy.specialProperties)
        {
            
            propertyImage[i].gameObject.SetActive(true);
            propertyImage[i].sprite = CustomFunctions.GetGlobalModIcon(modifier.bonus);
            // A value of 0.25 shows as "25%"; "n0" rounds to a whole percent.
            propertyChance[i].text = (modifier.value * 100d).ToString("n0") + "%";

            GM.tooltipPopup.tooltips[propertyImage[i].name] = CustomFunctions.GetGlobalModDescription(modifier.bonus) ;
            i++;
        }
        // Hides property icons from the first unused index through 5.
        while (i < 6)
        {
            propertyImage[i].gameObject.SetActive(false);
            i++;
        }

        // Each of the five map types gets its own tooltip: a heading and one line per matching
        // unlocked map, or a fixed message when none match.
        List<string> mapList;

        mapList = GetMapList(MapType.overworld, enemy);
        if (mapList.Count > 0)
        {
            // For example, two matching overworlds give the heading followed by "1 - A\n2 - B\n",
            // with a trailing newline after the last entry.
            string tooltip = enemy.name + " can be found in these unlocked overworlds:\n";
            foreach(string name in mapList)
            {
                tooltip += name + "\n";
            }
            GM.tooltipPopup.tooltips[overworldImage.name] = tooltip;
        }
        else
        {
            GM.tooltipPopup.tooltips[overworldImage.name] = "Found in no overworld maps that you've unlocked!";
        }

        mapList = GetMapList(MapType.dungeon, enemy);
        if (mapList.Count > 0)
        {
            string tooltip = enemy.name + " can be found in these dungeons:\n";
            foreach (string name in mapList)
            {
                tooltip += name + "\n";
            }
            GM.tooltipPopup.tooltips[dungeonImage.name] = tooltip;
        }
        else
        {
            GM.tooltipPopup.tooltips[dungeonImage.name] = "Found in no dungeons that you've unlocked!";
        }

        mapList = GetMapList(MapType.secret, enemy);
        if (mapList.Count > 0)
        {
            string tooltip = enemy.name + " can be found in these secret areas:\n";
            foreach (string name in mapList)
            {
                tooltip += name + "\n";
            }
            GM.tooltipPopup.tooltips[secretImage.name] = tooltip;
        }
        else
        {
            GM.tooltipPopup.tooltips[secretImage.name] = "Found on no secret maps that you've unlocked!";
        }

        mapList = GetMapList(MapType.tunnel, enemy);
        if (mapList.Count > 0)
        {
            string tooltip = enemy.name + " was found in these tunnels:\n";
            foreach (string name in mapList)
            {
                tooltip += name + "\n";
            }
            GM.tooltipPopup.tooltips[tunnelImage.name] = tooltip;
        }
        else
        {
            GM.tooltipPopup.tooltips[tunnelImage.name] = "Found in no tunnels that you've unlocked!";
        }

        mapList = GetMapList(MapType.infinity, enemy);
        if (mapList.Count > 0)
        {
            string tooltip = enemy.name + " can be found in these infinity portals:\n";
            foreach (string name in mapList)
            {
                tooltip += name + "\n";
            }
            GM.tooltipPopup.tooltips[infinityImage.name] = tooltip;
        }
        else
        {
            GM.tooltipPopup.tooltips[infinityImage.name] = "Found in no infinity portals that you've unlocked!";
        }
        #region Yeah, it's ugly.
        // Each multiplier goes through DisplayConversions.Xmult with 2, written in the index order
        // that statRanges is laid out in.
        statRanges[0].text = DisplayConversions.Xmult(enemy.damage, 2);
        statRanges[1].text = DisplayConversions.Xmult(enemy.block, 2);
        statRanges[2].text = DisplayConversions.Xmult(enemy.maxHPmult, 2);
        statRanges[3].text = DisplayConversions.Xmult(enemy.agiMult, 2);
        statRanges[4].text = DisplayConversions.Xmult(enemy.atkMult, 2);
        statRanges[5].text = DisplayConversions.Xmult(enemy.defMult, 2);
        statRanges[6].text = DisplayConversions.Xmult(enemy.intMult, 2);
        statRanges[7].text = DisplayConversions.Xmult(enemy.sptMult, 2);
        statRanges[8].text = DisplayConversions.Xmult(enemy.perMult, 2);
        statRanges[9].text = DisplayConversions.Xmult(enemy.aptMult, 2);
        statRanges[10].text = DisplayConversions.Xmult(enemy.lukMult, 2);
        statRanges[11].text = DisplayConversions.Xmult(enemy.mulMult, 2);
        #endregion
        EnemyKillInfo killInfo = GM.player.GetBeastiaryEntry(enemy.id, GM);

        // Writes five lines in a fixed order: attacks, kills, overkills and crits landed as whole
        // numbers, then damage taken in the compact form from Display_KMBT.
        killStatsText.text = killInfo.metrics.GetMetricValue(MetricType.attacks).ToString("n0") + "\n"
            + killInfo.metrics.GetMetricValue(MetricType.kills).ToString("n0") + "\n"
            + killInfo.metrics.GetMetricValue(MetricType.overkills).ToString("n0") + "\n"
            + killInfo.metrics.GetMetricValue(MetricType.critsLanded).ToString("n0") + "\n"
            + DisplayConversions.Display_KMBT(killInfo.metrics.GetMetricValue(MetricType.damageTaken));
    }
    /// <summary>
    /// Restores the "Select Enemy" prompt and hides the details panel with the same half-second,
    /// setting-dependent animation used to show it.
    /// </summary>
    public void HideBeastiaryDetails()
    {
        selectEnemyText.text = "Select Enemy";
        CustomFunctions.HideObject(beastiaryDetailsPanel, .5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }
}
