/*
 * Runs the talent-tree screen for the selected hero. It draws the slot grid, shows a preview and
 * upgrade panel for the clicked slot, spends talent points on upgrades, and unlocks nodes whose
 * prerequisites are met. DisplayTalentGrid is the entry point: it first calls SetFamilyTooltips so
 * the four family cost multipliers are current, and when fresh it rebuilds every cached slot and
 * runs CheckUnlocks. DisplaySelectedTalent stores the slot, talent and data that
 * UpgradeSelectedTalent and DetermineLevelUpCost read, so a talent must be selected before an
 * upgrade. An upgrade can unlock classes or stances, trigger production or inventory
 * recalculation, and lead into CheckUnlocks, which reloads the grid.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TalentManager : MonoBehaviour
{
    /// <summary>
    /// Update refreshes the reset-cooldown tooltip once per this many seconds rather than every
    /// frame.
    /// </summary>
    readonly public float tickPeriod = 1f;
    /// <summary>
    /// Collects frame time. It is set back to 0 once it passes tickPeriod, so any overshoot is
    /// dropped.
    /// </summary>
    public float tickTime;
    public Talent selectedTalent;
    public TalentData selectedData;
    /// <summary>
    /// DisplaySelectedTalent uses this reference to deselect the previous slot before it stores the
    /// new one.
    /// </summary>
    public TalentSlot selectedTalentSlot;
    public GameManager GM;
    public Transform upgradesContainer;
    /// <summary>
    /// Cached once in Start. GetComponentsInChildren skips inactive children by default, so slots
    /// that are inactive at Start are never part of this array.
    /// </summary>
    TalentSlot[] talentSlots;

    public Transform scrollingContent;

    [Header("Hybrid Wedges")]
    public Transform brawlEngWedge;
    public Transform engRogueWedge;
    public Transform rogueMagusWedge;
    public Transform magusBrawlWedge;

    [Header("Points Panel")]
    public TextMeshProUGUI pointsAvailableText;
    public TextMeshProUGUI pointsInvestedText;
    public Button resetPointsButton;
    public Image resetPointsTimer;

    [Header("Upgrade Cost Panel")]
    public TextMeshProUGUI upgradeCostText;
    public TextMeshProUGUI costAlignmentText;
    public Button upgradeTalentButton;

    [Header("Preview Effect Panel")]
    public GameObject previewEffectPanel;
    public TextMeshProUGUI levelText;
    public TextMeshProUGUI talentNameText;
    public TextMeshProUGUI talentDescText;
    public TextMeshProUGUI talentNextEffectText;
    public TextMeshProUGUI talentQuoteText;

    [Header("Message Box")]
    public GameObject plusOnePrefab;

    [Header("Family Images")]
    public Image brawlerFamily;
    public Image magusFamily;
    public Image rogueFamily;
    public Image engineerFamily;

    /// <summary>
    /// Written by SetFamilyTooltips from the hero's class families and read by
    /// DetermineLevelUpCost. 1 means normal cost and 2 means double.
    /// </summary>
    public float brawlerCostMult = 1, magusCostMult = 1, rogueCostMult = 1, engineerCostMult = 1;

    public void Start()
    {
        talentSlots = upgradesContainer.GetComponentsInChildren<TalentSlot>();
        // Hides the preview panel at once (duration 0) until a slot is selected.
        CustomFunctions.HideObject(previewEffectPanel, 0, false);
    }

    public void Update()
    {
        tickTime += Time.deltaTime;
        if (tickTime > tickPeriod)
        {
            // The cooldown text and the reset button only matter while the talents panel is open,
            // so other panels skip the work.
            if (GM.heroMgr.currentPanel == GM.heroMgr.talentsPanel)
            {
                if (GM.heroMgr.selectedHero.talentResetCountdown <= 0)
                {
                    // Tooltips are keyed by the GameObject name of the timer image, so renaming
                    // that object breaks the lookup.
                    GM.tooltipPopup.tooltips[resetPointsTimer.name] = "Reset Available Now";
                    resetPointsButton.interactable = true;
                }
                else
                {
                    GM.tooltipPopup.tooltips[resetPointsTimer.name] = "Reset Available in:\n" +
                        DisplayConversions.FormatTime_D_H_M_S(GM.heroMgr.selectedHero.talentResetCountdown, 2);
                    // The reset button stays disabled until the countdown reaches 0 or below. This
                    // is the only place shown that re-enables it.
                    resetPointsButton.interactable = false;
                }
            }
            tickTime = 0;
        }
    }

    public void DisplayTalentGrid(bool fresh)
    {
        // Recomputes the family multipliers before any cost is shown, so costs match the hero's
        // current class.
        SetFamilyTooltips();

        // Restores the scroll position saved by SaveGridPos. If none is saved, the panel is hidden
        // and the content slides back to x = 0, y = 0.
        if (GM.heroMgr.selectedHero.talentPosSet)
            LeanTween.move(scrollingContent.gameObject, GM.heroMgr.selectedHero.savedTalentPos, 0.5f);
        else
        {
            CustomFunctions.HideObject(previewEffectPanel, 0, false);
            Vector3 pos = scrollingContent.position;
            pos.x = 0;
            pos.y = 0;
            LeanTween.move(scrollingContent.gameObject, pos, 0.5f);
        }

        if (fresh == true)
        {
            int engineeringLevel = 0;
            // Research 27's level decides how many hybrid wedges are shown. A missing research
            // counts as level 0.
            Research engResearch = GM.player.researchLab.GetResearch(27);

            if (engResearch != null)
                engineeringLevel = engResearch.level;

            // Each threshold reveals one more wedge and unlocks its root talent. For example,
            // level 2 shows the brawl/eng and eng/rogue wedges and unlocks talents 2000 and 4000,
            // and hides the other two wedges.
            if (engineeringLevel >= 1)
            {
                brawlEngWedge.gameObject.SetActive(true);
                GM.heroMgr.selectedHero.GetTalent(2000).Unlock();
            }
            else
                brawlEngWedge.gameObject.SetActive(false);

            if (engineeringLevel >= 2)
            {
                engRogueWedge.gameObject.SetActive(true);
                GM.heroMgr.selectedHero.GetTalent(4000).Unlock();
            }
            else
                engRogueWedge.gameObject.SetActive(false);

            if (engineeringLevel >= 3)
            {
                rogueMagusWedge.gameObject.SetActive(true);
                GM.heroMgr.selectedHero.GetTalent(6000).Unlock();
            }
            else
                rogueMagusWedge.gameObject.SetActive(false);

            if (engineeringLevel >= 4)
            {
                magusBrawlWedge.gameObject.SetActive(true);
                GM.heroMgr.selectedHero.GetTalent(8000).Unlock();
            }
            else
                magusBrawlWedge.gameObject.SetActive(false);

            // Clears the old selection first, because the grid may now belong to a different hero.
            UnselectTalent();

            foreach (TalentSlot slot in talentSlots)
            {
                TalentData data = TalentDB.GetTalentData(slot.slotID);

                // Slots with no database entry are hidden and never get a talent, which means
                // ReloadGrid will skip them.
                if (data == null)
                    slot.gameObject.SetActive(false);
                else
                {
                    Talent talent = GM.heroMgr.selectedHero.GetTalent(slot.slotID);
                    slot.SetUpTalentSlot(GM, talent, data);
                }

            }
            // Runs after every slot is set up. Any unlock makes CheckUnlocks call ReloadGrid,
            // which redraws the slots.
            CheckUnlocks();
        }
        // Point totals are refreshed on both fresh and non-fresh calls.
        UpdateTalentPoints();
    }

    public void DisplaySelectedTalent(TalentSlot slot)
    {
        if (selectedTalentSlot != null)
            selectedTalentSlot.DeselectTalent();
        selectedTalentSlot = slot;
        selectedTalent = slot.talent;
        selectedData = slot.talent.data;

        // A talent counts as maxed when its level is at or above maxLevel. That hides the cost and
        // blocks the upgrade further down.
        bool maxed = false;
        if (selectedTalent.level >= selectedData.maxLevel)
            maxed = true;

        CustomFunctions.ShowObject(previewEffectPanel, 0.5f,
            GM.player.settings.IsEnabled(SettingType.leanTween));

        levelText.text = selectedTalent.level.ToString("n0");
        talentNameText.text = selectedData.talentName;
        talentDescText.text = selectedTalent.GetBonusDisplayString(GM, selectedData, GM.heroMgr.selectedHero, false);
        talentQuoteText.text = selectedData.talentQuote;

        talentNextEffectText.text = "";
        levelText.text = selectedTalent.level.ToString("n0");

        if (selectedData.permanent)
        {
            // A permanent talent has no next level to preview. At level 0 it shows "Unlocked", and
            // once bought it shows "N/A".
            if (selectedTalent.level == 0)
                talentNextEffectText.text = "Unlocked";
            else
                talentNextEffectText.text = "N/A";
        }
        else
            talentNextEffectText.text = selectedTalent.GetBonusDisplayString(GM, selectedData, GM.heroMgr.selectedHero, true);

        // Must run after selectedData is set, because DetermineLevelUpCost reads selectedData. As
        // a side effect it also updates the alignment penalty label.
        int cost = DetermineLevelUpCost(selectedTalent, selectedData);

        // Starts disabled and is enabled only in the affordable branch, so every other case leaves
        // the button off.
        upgradeTalentButton.interactable = false;

        // For a maxed talent the cost is -1. This branch shows "---" in its place and replaces the
        // next-effect text.
        if (maxed)
        {
            GM.tooltipPopup.tooltips[upgradeTalentButton.name] = "That talent is maxed out! No more upgrades for you!";
            upgradeCostText.text = "---";
            talentNextEffectText.text = "Maxxed";
        }
        else if (cost > GM.heroMgr.selectedHero.talentPointsEarned - GM.heroMgr.selectedHero.talentPointsUsed)
        {
            GM.tooltipPopup.tooltips[upgradeTalentButton.name] = "You cannot afford that upgrade ya dunce!";
            upgradeCostText.text = cost.ToString("n0");
        }
        else
        {
            upgradeTalentButton.interactable = true;
            GM.tooltipPopup.tooltips[upgradeTalentButton.name] = "";
            upgradeCostText.text = cost.ToString("n0");
        }

    }

    public GameObject GenerateEffectPrefab(Transform parent)
    {
        // Once parented with worldPositionStays false, the spawn values become the local position,
        // so the effect sits at the parent's origin, one unit forward on z.
        Vector3 spawnPos = new Vector3(0, 0, 1);
        GameObject prefab = Instantiate(plusOnePrefab, spawnPos, Quaternion.identity);
        prefab.transform.SetParent(parent, false);
        return prefab;
    }

    public Hero GetHeroWithLeveledTalent(int talentID, bool onlyCombatants = true)
    {
        List<Hero> heroes;
        // By default only the current adventure party is searched. Passing false searches all of
        // the player's heroes.
        if (onlyCombatants)
            heroes = GM.adventureMgr.adventureParty.heroes;
        else
            heroes = GM.player.heroes;

        foreach (Hero hero in heroes)
        {
            Talent talent = hero.GetTalent(talentID);
            // Returns the first hero in list order whose talent level is above 0, and null if
            // there is none. Locked (negative) and unleveled talents do not count.
            if (talent.level > 0)
                return hero;
        }

        return null;
    }

    public void ReloadGrid()
    {
        foreach (TalentSlot slot in talentSlots)
            if (slot.talent != null)
                slot.SetUpTalentSlot(GM, slot.talent, slot.talent.data);
    }

    public void SaveGridPos()
    {
        // Saved per hero, so each hero reopens the grid at their own scroll position.
        GM.heroMgr.selectedHero.savedTalentPos = scrollingContent.position;
        GM.heroMgr.selectedHero.talentPosSet = true;
    }

    public void UnselectTalent()
    {

        // Clears only the talent and data. selectedTalentSlot is kept, and the next
        // DisplaySelectedTalent deselects it again.
        CustomFunctions.HideObject(previewEffectPanel, 0.5f,
            GM.player.settings.IsEnabled(SettingType.leanTween));

        if (selectedTalentSlot != null)
            selectedTalentSlot.DeselectTalent();
        selectedTalent = null;
        selectedData = null;

        // Clears the upgrade button's tooltip so a stale "maxed" or "cannot afford" message does
        // not linger.
        GM.tooltipPopup.tooltips[upgradeTalentButton.name] = "";
    }

    public void UpgradeSelectedTalent()
    {
        // Needs a current selection, because selectedTalent and selectedData are dereferenced
        // here.
        int cost = DetermineLevelUpCost(selectedTalent, selectedData);
        // Repeats the maxed and affordability checks instead of trusting the button's interactable
        // state.
        if (selectedTalent.level < selectedData.maxLevel && cost <= GM.heroMgr.selectedHero.talentPointsEarned - GM.heroMgr.selectedHero.talentPointsUsed)
        {
            GM.heroMgr.selectedHero.LevelUpTalent(selectedTalent, cost, GM);
            // Redisplays right away so that the permanent-unlock check below sees the new level.
            DisplaySelectedTalent(selectedTalentSlot);

            //Check for Perm Class Unlock
            if (selectedData.permanent && selectedTalent.level == selectedData.maxLevel)
            {
                // Maps a permanent talent's ID to a class or stance ID. This runs only when the
                // talent has just reached its max level.
                switch (selectedTalent.id)
                {
                    case 1045: GM.heroMgr.selectedHero.UnlockClass(6, GM); break;
                    case 1042: GM.heroMgr.selectedHero.UnlockClass(5, GM); break;
                    case 3043: GM.heroMgr.selectedHero.UnlockClass(11, GM); break;
                    case 3045: GM.heroMgr.selectedHero.UnlockClass(12, GM); break;
                    case 5044: GM.heroMgr.selectedHero.UnlockClass(9, GM); break;
                    case 5045: GM.heroMgr.selectedHero.UnlockClass(10, GM); break;
                    case 7045: GM.heroMgr.selectedHero.UnlockClass(7, GM); break;
                    case 7041: GM.heroMgr.selectedHero.UnlockClass(8, GM); break;

                    case 2030: GM.heroMgr.selectedHero.GetStance(5).Unlock(); break;
                    case 4030: GM.heroMgr.selectedHero.GetStance(4).Unlock(); break;
                    case 6030: GM.heroMgr.selectedHero.GetStance(6).Unlock(); break;
                    case 8030: GM.heroMgr.selectedHero.GetStance(7).Unlock(); break;

                    default:
                        break;
                }
            }

            // These talent IDs affect fortress production, so every production value is
            // recalculated. Talent 3023 changes inventory stack limits instead.
            switch (selectedTalent.id)
            {
                case 1000:
                case 1011:
                case 1021:
                case 3000:
                case 3013:
                case 3030:
                case 3040:
                case 3050:
                case 3060:
                case 3070:
                case 5000:
                case 7000:
                    GM.fortressMgr.UpdateAllProduction(); break;

                case 3023:
                    GM.player.inv.CalculateMaxStackSizes(GM); break;
            }

            // Spawns the floating effect on the upgraded slot and fades it in.
            GameObject effectPrefab = GenerateEffectPrefab(selectedTalentSlot.transform);
            effectPrefab.GetComponent<Fade>().StartFade(GM, true, FadeMode.none, 0.25f, 1.5f);

            // CheckUnlocks may unlock new nodes and reload the grid. When it does, the effect text
            // gets an extra note.
            if (CheckUnlocks())
            {
                var text = effectPrefab.GetComponentInChildren<TextMeshProUGUI>();
                text.text += "\n<size=20>unlocked\nnew\ntalents!</size>";
            }

            // Refreshes the slot and panel for the new level, after any ReloadGrid done by
            // CheckUnlocks.
            selectedTalentSlot.SetUpTalentSlot(GM, selectedTalentSlot.talent, selectedTalentSlot.talent.data);
            DisplaySelectedTalent(selectedTalentSlot);
        }
        // Runs even when the upgrade was refused, so the point labels always match the hero.
        UpdateTalentPoints();
    }

    //see if a non owned talent exceeds its unlock requirements
    //return true if any unlocks occur
    public bool CheckUnlocks()
    {
        bool unlocked = false;

        foreach (Talent talent in GM.heroMgr.selectedHero.talents)
            if (talent.level < 0)
            {
                // The data is loaded on demand so its unlock lists can be read. A talent with no
                // data stays locked.
                talent.LoadTalentData();
                bool unlocksMet = true;

                if (talent.data != null)
                {
                    //Check for the required (AND) talents
                    int unlockIndex = 0;
                    // unlockNodeRequired and unlockLevelsRequired are parallel lists. For example,
                    // requirements [1000, 1011] with levels [3, 1] fail if 1011 is below 1, even
                    // when 1000 is at 3.
                    foreach (int requirement in talent.data.unlockNodeRequired)
                    {
                        if (GM.heroMgr.selectedHero.GetTalent(requirement).level < talent.data.unlockLevelsRequired[unlockIndex])
                            unlocksMet = false;
                        unlockIndex++;
                    }

                    //Check the the OR talents
                    if (unlocksMet)
                    {
                        bool optionMet = false;
                        // An empty option list puts no OR condition on the talent, so only the
                        // required nodes matter.
                        if (talent.data.unlockNodeOption.Count == 0)
                            optionMet = true;

                        int optionIndex = 0;
                        // The first option whose level reaches its paired threshold is enough, and
                        // the loop stops there.
                        foreach (int option in talent.data.unlockNodeOption)
                        {
                            if (GM.heroMgr.selectedHero.GetTalent(option).level >= talent.data.unlockLevelsOption[optionIndex])
                            {
                                optionMet = true;
                                break;
                            }
                            optionIndex++;
                        }

                        if (optionMet)
                        {
                            talent.Unlock();
                            unlocked = true;
                        }
                    }
                }
            }
        // Reloads the grid only when something changed, so the slots show their new unlocked
        // state.
        if (unlocked)
            ReloadGrid();

        return unlocked;
    }

    public void ResetTalentPoints()
    {
        // Once the talents are reset, the grid is rebuilt from scratch so wedges, slots and
        // unlocks are recomputed.
        GM.heroMgr.selectedHero.ResetAllTalents(GM, false);
        DisplayTalentGrid(true);
    }

    public void SetFamilyTooltips()
    {
        bool magus = false, brawler = false, rogue = false, engineer = false;
        string equalTip = "'s class is a purely aligned with this class family. Talent costs in this section are normal";
        string closeTip = "'s class is partially aligned with this class family. Talent costs in this section are 25% higher";
        string neutralTip = "'s class is adjacent to this class family. Talent costs in this section are 50% higher";
        string farTip = "'s class is partially opposed with this class family. Talent costs in this section are 75% higher";
        string oppositeTip = "'s class is purely opposed to this class family. Talent costs in this section are doubled";
        // Multipliers that go with the tips above: 1, 1.25, 1.5, 1.75 and 2.
        float equal = 1, close = 1.25f, neutral = 1.5f, far = 1.75f, opposite = 2f;

        foreach (ClassFamily family in GM.heroMgr.selectedHero.currentClassData.family)
        {
            if (family == ClassFamily.Brawler)
                brawler = true;
            else if (family == ClassFamily.Engineer)
                engineer = true;
            else if (family == ClassFamily.Magus)
                magus = true;
            else if (family == ClassFamily.Rogue)
                rogue = true;
        }

        // A class with id 0 gets 1.25 in every family, whatever its family list holds.
        if (GM.heroMgr.selectedHero.currentClass.id == 0)
        {
            GM.tooltipPopup.tooltips[brawlerFamily.name] = GM.heroMgr.selectedHero.name + closeTip;
            GM.tooltipPopup.tooltips[engineerFamily.name] = GM.heroMgr.selectedHero.name + closeTip;
            GM.tooltipPopup.tooltips[magusFamily.name] = GM.heroMgr.selectedHero.name + closeTip;
            GM.tooltipPopup.tooltips[rogueFamily.name] = GM.heroMgr.selectedHero.name + closeTip;
            brawlerCostMult = close;
            magusCostMult = close;
            rogueCostMult = close;
            engineerCostMult = close;
        }
        else if (brawler && !magus && !engineer) // brawlerCostMult
        {
            GM.tooltipPopup.tooltips[brawlerFamily.name] = GM.heroMgr.selectedHero.name + equalTip;
            GM.tooltipPopup.tooltips[engineerFamily.name] = GM.heroMgr.selectedHero.name + neutralTip;
            GM.tooltipPopup.tooltips[magusFamily.name] = GM.heroMgr.selectedHero.name + neutralTip;
            GM.tooltipPopup.tooltips[rogueFamily.name] = GM.heroMgr.selectedHero.name + oppositeTip;
            brawlerCostMult = equal;
            magusCostMult = neutral;
            rogueCostMult = opposite;
            engineerCostMult = neutral;
        }
        else if (brawler && magus)
        {
            GM.tooltipPopup.tooltips[brawlerFamily.name] = GM.heroMgr.selectedHero.name + closeTip;
            GM.tooltipPopup.tooltips[engineerFamily.name] = GM.heroMgr.selectedHero.name + farTip;
            GM.tooltipPopup.tooltips[magusFamily.name] = GM.heroMgr.selectedHero.name + closeTip;
            GM.tooltipPopup.tooltips[rogueFamily.name] = GM.heroMgr.selectedHero.name + farTip;
            brawlerCostMult = close;
            magusCostMult = close;
            rogueCostMult = far;
            engineerCostMult = far;
        }
        else if (brawler && engineer)
        {
            GM.tooltipPopup.tooltips[brawlerFamily.name] = GM.heroMgr.selectedHero.name + closeTip;
            GM.tooltipPopup.tooltips[engineerFamily.name] = GM.heroMgr.selectedHero.name + closeTip;
            GM.tooltipPopup.tooltips[magusFamily.name] = GM.heroMgr.selectedHero.name + farTip;
            GM.tooltipPopup.tooltips[rogueFamily.name] = GM.heroMgr.selectedHero.name + farTip;
            brawlerCostMult = close;
            magusCostMult = far;
            rogueCostMult = far;
            engineerCostMult = close;
        }
        else if (magus && !rogue && !brawler) // magusCostMult
        {
            GM.tooltipPopup.tooltips[brawlerFamily.name] = GM.heroMgr.selectedHero.name + neutralTip;
            GM.tooltipPopup.tooltips[engineerFamily.name] = GM.heroMgr.selectedHero.name + oppositeTip;
            GM.tooltipPopup.tooltips[magusFamily.name] = GM.heroMgr.selectedHero.name + equalTip;
            GM.tooltipPopup.tooltips[rogueFamily.name] = GM.heroMgr.selectedHero.name + neutralTip;
            brawlerCostMult = neutral;
            magusCostMult = equal;
            rogueCostMult = neutral;
            engineerCostMult = opposite;
        }
        else if (magus && rogue)
        {
            GM.tooltipPopup.tooltips[brawlerFamily.name] = GM.heroMgr.selectedHero.name + farTip;
            GM.tooltipPopup.tooltips[engineerFamily.name] = GM.heroMgr.selectedHero.name + farTip;
            GM.tooltipPopup.tooltips[magusFamily.name] = GM.heroMgr.selectedHero.name + closeTip;
            GM.tooltipPopup.tooltips[rogueFamily.name] = GM.heroMgr.selectedHero.name + closeTip;
            brawlerCostMult = far;
            magusCostMult = close;
            rogueCostMult = close;
            engineerCostMult = far;
        }
        else if (rogue && !magus && !engineer) // rogueCostMult
        {
            GM.tooltipPopup.tooltips[brawlerFamily.name] = GM.heroMgr.selectedHero.name + oppositeTip;
            GM.tooltipPopup.tooltips[engineerFamily.name] = GM.heroMgr.selectedHero.name + neutralTip;
            GM.tooltipPopup.tooltips[magusFamily.name] = GM.heroMgr.selectedHero.name + neutralTip;
            GM.tooltipPopup.tooltips[rogueFamily.name] = GM.heroMgr.selectedHero.name + equalTip;
            brawlerCostMult = opposite;
            magusCostMult = neutral;
            rogueCostMult = equal;
            engineerCostMult = neutral;
        }
        else if (rogue && engineer)
        {
            GM.tooltipPopup.tooltips[brawlerFamily.name] = GM.heroMgr.selectedHero.name + farTip;
            GM.tooltipPopup.tooltips[engineerFamily.name] = GM.heroMgr.selectedHero.name + closeTip;
            GM.tooltipPopup.tooltips[magusFamily.name] = GM.heroMgr.selectedHero.name + farTip;
            GM.tooltipPopup.tooltips[rogueFamily.name] = GM.heroMgr.selectedHero.name + closeTip;
            brawlerCostMult = far;
            magusCostMult = far;
            rogueCostMult = close;
            engineerCostMult = close;
        }
        else if (engineer && !rogue && !magus) // engineerCostMult
        {
            GM.tooltipPopup.tooltips[brawlerFamily.name] = GM.heroMgr.selectedHero.name + neutralTip;
            GM.tooltipPopup.tooltips[engineerFamily.name] = GM.heroMgr.selectedHero.name + equalTip;
            GM.tooltipPopup.tooltips[magusFamily.name] = GM.heroMgr.selectedHero.name + oppositeTip;
            GM.tooltipPopup.tooltips[rogueFamily.name] = GM.heroMgr.selectedHero.name + neutralTip;
            brawlerCostMult = neutral;
            magusCostMult = opposite;
            rogueCostMult = neutral;
            engineerCostMult = equal;
        }
    }

    public int DetermineLevelUpCost(Talent talent, TalentData data)
    {
        // A maxed talent returns -1 as a marker. Callers check the maxed state before they use the
        // cost.
        if (talent.level >= data.maxLevel)
            return -1;

        // Base cost grows linearly. For example, firstLvlCost 2 and perLevelCost 1 at level 3 give
        // 2 + 3 = 5.
        int cost = data.firstLvlCost + (data.perLevelCost * talent.level);
        float mult = 1;

        // Reads selectedData rather than the data argument, so the result depends on the current
        // selection. When that id is 0, the cost is scaled by 1.25 first.
        if (selectedData.id == 0)
        {
            mult = 1.25f;
            cost = Mathf.CeilToInt(cost * mult);
        }

        // A single-family talent replaces mult with that family's multiplier. For example, Rogue
        // at 2 turns a base of 5 into 10. A permanent talent keeps the mult it already had (1, or
        // 1.25 from the step above).
        if (selectedData.classFamily.Length == 1)
        {
            if (!data.permanent)
            {
                if (data.classFamily[0] == ClassFamily.Brawler)
                    mult = brawlerCostMult;
                else if (data.classFamily[0] == ClassFamily.Engineer)
                    mult = engineerCostMult;
                else if (data.classFamily[0] == ClassFamily.Magus)
                    mult = magusCostMult;
                else if (data.classFamily[0] == ClassFamily.Rogue)
                    mult = rogueCostMult;
            }

            cost = Mathf.CeilToInt(cost * mult);
        }
        else
        {
            // Each family of a multi-family talent adds half of its own surcharge. Brawler at 1
            // and Magus at 1.5 give 1 + 0 + 0.25 = 1.25, so a base of 5 becomes ceil(6.25) = 7.
            foreach (ClassFamily family in data.classFamily)
            {
                if (!data.permanent)
                {
                    if (family == ClassFamily.Brawler)
                        mult += (brawlerCostMult - 1) * 0.5f;
                    else if (family == ClassFamily.Engineer)
                        mult += (engineerCostMult - 1) * 0.5f;
                    else if (family == ClassFamily.Magus)
                        mult += (magusCostMult - 1) * 0.5f;
                    else if (family == ClassFamily.Rogue)
                        mult += (rogueCostMult - 1) * 0.5f;
                }
            }
            cost = Mathf.CeilToInt(cost * mult);
        }

        // Penalties up to 50% are shown in yellow and anything higher in red.
        if (mult <= 1.5)
            costAlignmentText.color = Color.yellow;
        else
            costAlignmentText.color = Color.red;

        // The label is empty when there is no surcharge. Otherwise it shows mult - 1 as a
        // percentage penalty.
        if (mult <= 1)
            costAlignmentText.text = "";
        else
            costAlignmentText.text = DisplayConversions.Percentage(mult - 1, 0) + " cost penalty";

        return cost;
    }

    public void UnlockInitialTalents(Hero hero)
    {
        // Unlocks the four root talents. The hybrid-wedge roots (2000 to 8000) are unlocked in
        // DisplayTalentGrid instead, depending on research level.
        hero.GetTalent(1000).Unlock();
        hero.GetTalent(3000).Unlock();
        hero.GetTalent(5000).Unlock();
        hero.GetTalent(7000).Unlock();
    }

    public void UpdateTalentPoints()
    {
        // Available points are always earned minus used. Nothing stored holds this value.
        pointsAvailableText.text = (GM.heroMgr.selectedHero.talentPointsEarned - GM.heroMgr.selectedHero.talentPointsUsed).ToString("n0");
        pointsInvestedText.text = GM.heroMgr.selectedHero.talentPointsUsed.ToString("n0");
    }
}
