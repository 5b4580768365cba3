/*
 * Runs the faction screen and faction experience. It tracks the player's current faction and the
 * one picked in the list, builds the current and selected panels, charges a scaling join fee on a
 * switch, and grants experience over time. UpdateSelectedFaction must run before ChangeFaction or
 * DisplayBenefit, since both read selectedFaction and selectedFactionData. currentFaction is
 * assigned only by LoadFactionOnStartup and ChangeFaction. UpdateCurrentFaction reads it whenever
 * currentFactionID is not 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FactionManager : MonoBehaviour
{
    public GameManager GM;
    /// <summary>
    /// Faction ids shown in the available list, in display order rather than numeric order; the
    /// i-th id fills the i-th FactionSlot.
    /// </summary>
    List<int> factionList = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 11, 12, 14, 15, 10, 20};
    public Party factionParty;
    public TextMeshProUGUI xpPerHourText;

    public GameObject factionPanel;
    /// <summary>
    /// Set by UpdateSelectedFaction together with selectedFactionData, and read by ChangeFaction
    /// and DisplayBenefit.
    /// </summary>
    public Faction selectedFaction;
    public FactionData selectedFactionData;

    //current faction data
    public Faction currentFaction;
    [Header("Current Faction Box")]
    public Image curFactionImage;
    public TextMeshProUGUI curFactionName;
    public Transform curBenefitBox;
    public Image[] curBenefitImage;
    public TextMeshProUGUI[] curBenefitText;
    public Transform curDrawbackBox;
    public Image[] curDrawbackImage;
    public TextMeshProUGUI[] curDrawbackText;
    public TextMeshProUGUI curFactionLevelText;
    public Slider curFactionExpBar;
    public Transform curFactionLevelBG;

    //selected faction data
    [Header("Selected Faction Box")]
    public Transform selectedFactionBox;
    public Image newFactionImage;
    public TextMeshProUGUI newFactionName;
    public TextMeshProUGUI newFactionDesc;
    public Image[] newBenefitImage;
    public TextMeshProUGUI[] newBenefitText;
    public Image[] newDrawbackImage;
    public TextMeshProUGUI[] newDrawbackText;
    public TextMeshProUGUI newFactionLevelText;
    public Slider newFactionExpBar;
    public InventorySlot joinFeeResBox;
    public Button changeFaction;

    //faction options
    [Header("Available Faction Panel")]
    public Transform availableFactionsPanel;
    public FactionSlot[] availableFactions;

    public Sprite questionMark;

    private void Awake()
    {        
        // Replaces any inspector-assigned array with every FactionSlot under the panel, in
        // hierarchy order. This array bounds how many listed ids can be shown.
        availableFactions = availableFactionsPanel.GetComponentsInChildren<FactionSlot>();
    }

    public void ChangeFaction()
    {
        // The fee is the base join cost times one more than the number of times joined. A base of
        // 100 for a faction joined twice before costs 300.
        Resource joinCost = new Resource(selectedFactionData.joinCost.type, selectedFactionData.joinCost.amount * (selectedFaction.timesJoined+1));
        if (GM.player.CanAffordResource(joinCost))
        {            
            // Payment comes before any state change, so a failed affordability check leaves the
            // current faction untouched.
            GM.player.SpendResource(joinCost.type, joinCost.amount);

            GM.player.currentFactionID = selectedFaction.id;
            selectedFaction.timesJoined++; // the join fee scales with it
            currentFaction = selectedFaction;
            currentFaction.GetData().SetExpNextAndLastAmounts(currentFaction);

            // The panel is rebuilt after currentFaction is reassigned, so it shows the new faction
            // and disables the change button until another pick.
            ShowFactionPanel();

            GM.headerMgr.ShowFactionOnHeader();
        }
        else
        {
            GM.PopUpBox("Faction Alignment Failure", "You can't afford the join cost for that faction, ye dolt!  " + RandGen.GetRejection(), 3, Feature.factions, "Icons/UI/exclamation");
        }
    }

    /// <summary>
    /// Takes elapsed seconds, and the experience granted scales linearly with them. xpPerHourText
    /// shows the same amount rescaled to an hourly rate. Each call also tries to unlock faction 4
    /// once gameTimer passes the threshold; UnlockFaction ignores repeats.
    /// </summary>
    public void GainFactionExp(float duration)
    {
        // The liaise party is fetched on every call, so the party effect and the heroes check
        // below use the current assignment.
        factionParty = GM.heroMgr.GetParty(Activities.liaise);
        double expMod = GM.GetGlobalModValue(GlobalModTypes.xpFaction, true, ModType.mult);
        //total up our total faction exp mods
        float totalFactionMod = 1f;
        //check heroes
        foreach (Hero h in GM.player.heroes)
        {
            // Each hero adds only its multiplier's difference from 1, so the bonuses stack
            // additively. Heroes at 1.2 and 1.5 give 1 + 0.2 + 0.5 = 1.7, not 1.8.
            float tmp = (float)h.GetPropertyValue(GlobalModTypes.xpFaction);
            if(tmp != 1)
                totalFactionMod += tmp - 1;
        }
        //check party effect
        float partyMult = (float)factionParty.CalculatePartyEffect();

        //get base exp change per hour
        double totalExp = duration / 360f * expMod * totalFactionMod * partyMult;

        //gain main loop
        double expDisplay = totalExp;
        if (GM.player.currentFactionID > 0) //if we have a main faction, gain faction exp
            currentFaction.GainExp(totalExp, currentFaction.GetData(), GM);
        // Every faction the player knows gets a tenth of the base amount, and the current
        // faction's tenth is added to the display. Example: duration 36 with all multipliers at 1
        // gives totalExp 0.1. The current faction then gains 0.1 plus 0.01, and the display shows
        // 0.11 × 3600 / 36 = 11.0.
        if (factionParty.heroes.Count > 0) //if we have a main liaison party, gain non-main faction exp
        {
            foreach (Faction f in GM.player.factions)
            {
                FactionData tmpData = FactionDB.GetFactionData(f.id);
                f.GainExp(totalExp / 10f, tmpData, GM);
                if (f.id == GM.player.currentFactionID)
                    expDisplay += totalExp / 10f;
            }
        }

        //convert to estimated per hour amount
        expDisplay *= 3600f / duration;
        //update display
        xpPerHourText.text = expDisplay.ToString("n1");
        //gain missionary unlock
        if (GM.player.gameTimer > CustomFunctions.TimeInSeconds(33, 3, 3, 3))
            GM.factionMgr.UnlockFaction(4);
    }

    /// <summary>
    /// Returns a sprite loaded from Resources for faction ids 5, 8, 12, 14 and 15, and null for any
    /// other id.
    /// </summary>
    public Sprite GetFactionUnlockSprite(int factionID)
    {
        switch (factionID)
        {
            case 5:
                return Resources.Load<Sprite>("Icons/Resources/craftRecipe");
            case 8:
                return Resources.Load<Sprite>("Icons/Resources/Research");
            case 12:
                return Resources.Load<Sprite>("Icons/UI/library/books");
            case 14:
                return Resources.Load<Sprite>("Icons/Garden/1");
            case 15:
                return Resources.Load<Sprite>("Icons/Upgrades/49-1");
            default:
                return null;
        }
    }

    public void HideFactionPanel()
    {
        CustomFunctions.HideObject(factionPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    public void LoadFactionOnStartup()
    {
        // Id 0 means no faction. currentFaction is then left unassigned, and UpdateCurrentFaction
        // shows its empty state instead of reading it.
        if (GM.player.currentFactionID != 0)
        {            
            currentFaction = GM.player.GetFaction(GM.player.currentFactionID);
            currentFaction.GetData().SetExpNextAndLastAmounts(currentFaction);
        }
    }

    public void ShowFactionPanel()
    {
        BGMcontroller.Instance.SwapMusic(AudioTrack.faction, GM.player.settings.audioVolume);
        CustomFunctions.ShowObject(factionPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        UpdateCurrentFaction();
        UpdateAvailableFactionList();
        // The change button stays disabled and the selected box stays hidden until
        // UpdateSelectedFaction runs.
        changeFaction.interactable = false;
        selectedFactionBox.gameObject.SetActive(false);
        // A 0.01-second tick grants a negligible amount but refreshes xpPerHourText, since the
        // display is scaled by 3600 / 0.01.
        GainFactionExp(0.01f);
    }

    public void UpdateCurrentFaction()
    {
        if (GM.player.currentFactionID == 0)
        {
            curFactionImage.sprite = GM.empty;
            curFactionName.text = "No Current Faction";
            curBenefitBox.gameObject.SetActive(false);
            curDrawbackBox.gameObject.SetActive(false);
            curFactionExpBar.gameObject.SetActive(false);
            curFactionLevelBG.gameObject.SetActive(false);
        }
        else
        {
            //set faction basics
            curFactionImage.sprite = currentFaction.GetData().icon;
            curFactionName.text = currentFaction.data.factionName;

            //set current benefits
            curBenefitBox.gameObject.SetActive(true);
            curDrawbackBox.gameObject.SetActive(true);
            // Benefit 0 is always shown. Slots 1 to 4 open at levels 3, 5, 7 and 10 and show a
            // question mark with the required level until then.
            curBenefitImage[0].sprite = CustomFunctions.GetGlobalModIcon(currentFaction.data.benefits[0]);
            GM.tooltipPopup.tooltips[curBenefitImage[0].name] = CustomFunctions.GetGlobalModDescription(currentFaction.data.benefits[0]);
            curBenefitText[0].text = DisplayConversions.Xmult(currentFaction.CalculateBenefitValue(currentFaction.data.basebenefitAmounts[0], GM), 2);

            if (currentFaction.level >= 3)
            {
                curBenefitImage[1].sprite = CustomFunctions.GetGlobalModIcon(currentFaction.data.benefits[1]);
                GM.tooltipPopup.tooltips[curBenefitImage[1].name] = CustomFunctions.GetGlobalModDescription(currentFaction.data.benefits[1]);
                curBenefitText[1].text = DisplayConversions.Xmult(currentFaction.CalculateBenefitValue(currentFaction.data.basebenefitAmounts[1], GM), 2);
            }
            else
            {
                curBenefitImage[1].sprite = questionMark;
                GM.tooltipPopup.tooltips[curBenefitImage[1].name] = "Unlocked at level 3";
                curBenefitText[1].text = "";
            }

            if (currentFaction.level >= 5)
            {
                curBenefitImage[2].sprite = CustomFunctions.GetGlobalModIcon(currentFaction.data.benefits[2]);
                GM.tooltipPopup.tooltips[curBenefitImage[2].name] = CustomFunctions.GetGlobalModDescription(currentFaction.data.benefits[2]);
                curBenefitText[2].text = DisplayConversions.Xmult(currentFaction.CalculateBenefitValue(currentFaction.data.basebenefitAmounts[2], GM), 2);
            }
            else
            {
                curBenefitImage[2].sprite = questionMark;
                GM.tooltipPopup.tooltips[curBenefitImage[2].name] = "Unlocked at level 5";
                curBenefitText[2].text = "";
            }

            if (currentFaction.level >= 7)
            {
                curBenefitImage[3].sprite = CustomFunctions.GetGlobalModIcon(currentFaction.data.benefits[3]);
                // An unlock benefit has no numeric value, so its text is blank and its tooltip
                // comes from unlockTooltip. Here in slot 3 the icon still comes from
                // GetGlobalModIcon, while slot 4 uses GetFactionUnlockSprite.
                if (currentFaction.data.benefits[3] == GlobalModTypes.unlock)
                {
                    curBenefitText[3].text = "";
                    GM.tooltipPopup.tooltips[curBenefitImage[3].name] = currentFaction.data.unlockTooltip;
                }
                else
                {
                    GM.tooltipPopup.tooltips[curBenefitImage[3].name] = CustomFunctions.GetGlobalModDescription(currentFaction.data.benefits[3]);
                    curBenefitText[3].text = DisplayConversions.Xmult(currentFaction.CalculateBenefitValue(currentFaction.data.basebenefitAmounts[3], GM), 2);
                }
            }
            else
            {
                curBenefitImage[3].sprite = questionMark;
                GM.tooltipPopup.tooltips[curBenefitImage[3].name] = "Unlocked at level 7";
                curBenefitText[3].text = "";
            }

            if (currentFaction.level >= 10)
            {
                if (currentFaction.data.benefits[4] == GlobalModTypes.unlock)
                {
                    curBenefitImage[4].sprite = GetFactionUnlockSprite(currentFaction.id);
                    curBenefitText[4].text = "";
                    GM.tooltipPopup.tooltips[curBenefitImage[4].name] = currentFaction.data.unlockTooltip;
                }
                else
                {
                    curBenefitImage[4].sprite = CustomFunctions.GetGlobalModIcon(currentFaction.data.benefits[4]);
                    curBenefitText[4].text = DisplayConversions.Xmult(currentFaction.CalculateBenefitValue(currentFaction.data.basebenefitAmounts[4], GM), 2);
                    GM.tooltipPopup.tooltips[curBenefitImage[4].name] = CustomFunctions.GetGlobalModDescription(currentFaction.data.benefits[4]);
                }
            }
            else
            {
                curBenefitImage[4].sprite = questionMark;
                GM.tooltipPopup.tooltips[curBenefitImage[4].name] = "Unlocked at level 10";
                curBenefitText[4].text = "";
            }

            //set drawbacks
            curDrawbackBox.gameObject.SetActive(true);
            // Exactly three drawbacks are read for each faction, and all three are shown at every
            // level.
            for(int i = 0; i < 3; i++)
            {
                curDrawbackImage[i].sprite = CustomFunctions.GetGlobalModIcon(currentFaction.data.drawbacks[i]);
                GM.tooltipPopup.tooltips[curDrawbackImage[i].name] = CustomFunctions.GetGlobalModDescription(currentFaction.data.drawbacks[i]);
                curDrawbackText[i].text = DisplayConversions.FormatBonusForDisplay(currentFaction.data.drawbacks[i], currentFaction.CalculateDrawbackValue(currentFaction.data.basedrawbackAmounts[i], GM), UpgradeDisplayType.xMultiplier, 2);
            }
            
            //set level markers
            curFactionExpBar.gameObject.SetActive(true);
            // The bar spans from expLast to expNext, with exp as the current position.
            CustomFunctions.SetExpBar(curFactionExpBar, currentFaction.expLast, currentFaction.expNext, currentFaction.exp, true);
            curFactionLevelBG.gameObject.SetActive(true);
            curFactionLevelText.text = currentFaction.level.ToString("n0");
        }
    }

    public void UpdateAvailableFactionList()
    {
        int i = 0;
        // Slot index follows factionList order. GetFaction can return null for a faction the
        // player has not unlocked, and that null is passed to LoadFaction as is.
        foreach(int id in factionList)
        {
            Faction f = GM.player.GetFaction(id);
            FactionData data = FactionDB.GetFactionData(id);
            availableFactions[i].LoadFaction(f, data);
            i++;
        }
        // Slots beyond the 15 listed ids are hidden. Slots within the list are not reactivated
        // here.
        for(; i < availableFactions.Length; i++)
        {
            availableFactions[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// which is a benefit index from 0 to 4. When locked, the level text maps 2, 3 and 4 to 5, 7
    /// and 10, and any other index, including 0 and 1, to 3.
    /// </summary>
    public void DisplayBenefit(int which, bool unlocked)
    {
        if (unlocked)
        {
            if(selectedFactionData.benefits[which] == GlobalModTypes.unlock)
            {
                // Same unlock handling as slot 4 of the current panel: the faction's unlock
                // sprite, its unlockTooltip and no value text.
                newBenefitImage[which].sprite = GetFactionUnlockSprite(selectedFactionData.id);
                GM.tooltipPopup.tooltips[newBenefitImage[which].name] = selectedFactionData.unlockTooltip;
                newBenefitText[which].text = "";
            }
            else
            {
                newBenefitImage[which].sprite = CustomFunctions.GetGlobalModIcon(selectedFactionData.benefits[which]);
                GM.tooltipPopup.tooltips[newBenefitImage[which].name] = CustomFunctions.GetGlobalModDescription(selectedFactionData.benefits[which]);
                // The value goes through FormatBonusForDisplay with the benefit type, whereas the
                // current panel formats benefits with Xmult.
                newBenefitText[which].text = DisplayConversions.FormatBonusForDisplay(selectedFactionData.benefits[which], selectedFaction.CalculateBenefitValue(selectedFactionData.basebenefitAmounts[which], GM), UpgradeDisplayType.xMultiplier, 2);
            }
        }
        else
        {
            string levelReq = "3";
            if (which == 2)
                levelReq = "5";
            else if (which == 3)
                levelReq = "7";
            else if (which == 4)
                levelReq = "10";
            newBenefitImage[which].sprite = questionMark;
            GM.tooltipPopup.tooltips[newBenefitImage[which].name] = "Unlocked at level " + levelReq;
            newBenefitText[which].text = "";
        }
    }

    public void UpdateSelectedFaction(int factionID)
    {
        // Enabled up front and then set again from affordability at the end of this method.
        changeFaction.interactable = true;

        //get faction data
        selectedFactionData = FactionDB.GetFactionData(factionID);
        selectedFaction = GM.player.GetFaction(factionID);
        selectedFactionBox.gameObject.SetActive(true);
        //set faction basics
        newFactionImage.sprite = selectedFactionData.icon;
        newFactionDesc.text = selectedFactionData.description;
        newFactionName.text = selectedFactionData.factionName;
        //set benefits
        //always have level 1 benefit
        DisplayBenefit(0, true);

        //level 3
        if (selectedFaction.level >= 3)
        {
            DisplayBenefit(1, true);
        }
        else
        {
            DisplayBenefit(1, false);
        }

        //level 5
        if (selectedFaction.level >= 5)
        {
            DisplayBenefit(2, true);
        }
        else
        {
            DisplayBenefit(2, false);
        }

        //level 7
        if (selectedFaction.level >= 7)
        {
            DisplayBenefit(3, true);
        }
        else
        {
            DisplayBenefit(3, false);
        }

        //level 10
        if (selectedFaction.level >= 10)
        {
            DisplayBenefit(4, true);
        }
        else
        {
            DisplayBenefit(4, false);
        }

        //drawbacks
        for (int i = 0; i < 3; i++)
        {
            newDrawbackImage[i].sprite = CustomFunctions.GetGlobalModIcon(selectedFactionData.drawbacks[i]);
            GM.tooltipPopup.tooltips[newDrawbackImage[i].name] = CustomFunctions.GetGlobalModDescription(selectedFactionData.drawbacks[i]);
            newDrawbackText[i].text = DisplayConversions.FormatBonusForDisplay(selectedFactionData.drawbacks[i], selectedFaction.CalculateDrawbackValue(selectedFactionData.basedrawbackAmounts[i], GM), UpgradeDisplayType.xMultiplier, 2);
        }
        
        //level markers
        CustomFunctions.SetExpBar(newFactionExpBar, selectedFaction.expLast, selectedFaction.expNext, selectedFaction.exp, true);
        newFactionLevelText.text = selectedFaction.level.ToString("n0");
        //update slot
        Resource joinCost = new Resource(selectedFactionData.joinCost.type, selectedFactionData.joinCost.amount * (selectedFaction.timesJoined + 1));
        // Uses the same scaled fee formula that ChangeFaction charges, so the shown and charged
        // amounts match for the same timesJoined.
        joinFeeResBox.AddResource(joinCost);
        
        // When unaffordable, the box is marked and the button disabled. ChangeFaction still checks
        // again and shows a popup if funds fall short.
        if (!GM.player.CanAffordResource(joinCost))
        {
            joinFeeResBox.CannotAfford();
            changeFaction.interactable = false;
        }
        else
        {
            changeFaction.interactable = true;
        }
    }

    public Faction UnlockFaction(int id)
    {
        // An existing faction is returned unchanged, so repeated calls add no duplicate and show
        // no second popup. Otherwise a new Faction is added to the player's list and announced.
        Faction faction = GM.player.GetFaction(id);
        if(faction == null)
        {
            faction = new Faction(id);
            GM.player.factions.Add(faction);
            GM.PopUpBox("New Faction Contact", "The " + faction.data.factionName + " faction has contacted you and is now available for alignment", 3, Feature.factions, "Icons/Factions/" + faction.data.id);
        }
        return faction;
    }
}
