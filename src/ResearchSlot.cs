/*
 * Drives one research slot in one of two modes. An active slot shows a ResearchTeam: its current
 * research, progress, time left, worker count, upgrade levels and resource pools. An available
 * slot shows a Research the player can pick, with a description and a tooltip giving the expected
 * duration for the selected team. Tooltip text is kept in GM.tooltipPopup.tooltips under the names
 * of researchImage and tipImage, which Start sets. For active slots, LoadResearchTeam must supply
 * the team before SetUpOnStart, which hides the slot when no team is set. Several update methods
 * then read researchTeam without checking it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ResearchSlot : MonoBehaviour
{
    public GameManager GM;
    /// <summary>
    /// Reset to null in Awake and set only by LoadResearchTeam.
    /// </summary>
    private ResearchTeam researchTeam;
    public GameObject researchSlot;
    public int slotNumber;
    public TextMeshProUGUI levelText;
    public Image researchImage;
    public Button ManageTeamBtn;
    public Slider progressBar;
    public ResearchSlotType slotType;
    public int slotID;
    public TextMeshProUGUI teamNameText;
    public TextMeshProUGUI teamLevelText;
    public List<TextMeshProUGUI> upgradeLevelsText;
    /// <summary>
    /// Shown by UpdateTeamDisplay when lab funding is zero or less; only ClearResearch hides it
    /// again.
    /// </summary>
    public Transform noFundingLabel;
    public List<Transform> resPoolBox;
    public List<Slider> resPoolSliders;
    public List<TMP_Text> resPoolText;
    public TextMeshProUGUI workerAmount;
    public Image maxTypeResource;
    public Image maxTierResource;
    public Wiggle wiggle;
    public TextMeshProUGUI timeLeft;
    /// <summary>
    /// Tracks whether the manage button is flagged red; AlertUpgradeAvailable sets it and
    /// AlertCancel clears it.
    /// </summary>
    public bool hasAvailableUpgradePoints;
    /// <summary>
    /// Used only in available mode; active slots read the team's research instead.
    /// </summary>
    public Research research;
    public TextMeshProUGUI descText;
    public Image tipImage;

    public void Awake()
    {
        researchTeam = null;
    }

    /// <summary>
    /// Object names serve as tooltip keys, so they are set here before the load methods write
    /// entries under them.
    /// </summary>
    public void Start()
    {
        if (tipImage != null)
        {
            tipImage.gameObject.name = Random.Range(2f, 3f).ToString();
        }
        if (slotType == ResearchSlotType.available)
        {
            researchImage.gameObject.name = Random.Range(5f, 6f).ToString();
        }
    }

    public void AlertUpgradeAvailable()
    {
        ManageTeamBtn.GetComponent<Image>().color = Color.red;
        hasAvailableUpgradePoints = true;
    }

    public void AlertCancel()
    {
        ManageTeamBtn.GetComponent<Image>().color = Color.white;
        hasAvailableUpgradePoints = false;
    }

    /// <summary>
    /// Stops the team's research if there is a team, then blanks the icon, level, tooltip, progress
    /// bar and wiggle; the optional parts are checked for null.
    /// </summary>
    public void ClearResearch()
    {
        if (researchTeam != null)
        {
            researchTeam.ClearResearch();
            noFundingLabel.gameObject.SetActive(false);
        }
        researchImage.color = Color.clear;
        GM.tooltipPopup.tooltips[researchImage.name] = "";
        levelText.text = "";
        if (progressBar != null)
        {
            progressBar.gameObject.SetActive(false);
        }
        if (wiggle != null)
        {
            wiggle.StopWiggling();
        }
    }

    public ResearchTeam GetTeam()
    {
        return researchTeam;
    }
    
    /// <summary>
    /// The progress value is one minus the share of effort left: with 200 required and 50 left it
    /// is 0.75.
    /// </summary>
    public void LoadResearch(Research research)
    {
        ResearchData data = research.GetData();
        researchImage.color = Color.white;
        ManageTeamBtn.interactable = true;
        researchImage.sprite = research.data.icon;
        levelText.text = research.level.ToString() + "/" + research.data.maxLevel.ToString();
        if (progressBar != null)
        {
            progressBar.gameObject.SetActive(true);
            progressBar.value = 1f - ((float)research.effortRequiredLeft / (float)research.effortRequired);
        }
        GM.tooltipPopup.tooltips[researchImage.name] = "<size=22>" + research.data.name + "</size>\n" + research.data.desc;
        // In active mode, research id 0 means no research, so the slot is cleared instead of
        // starting it on the team.
        if (slotType == ResearchSlotType.active)
        {
            if (research.id == 0)
            {
                ClearResearch();
                return;
            }
            researchTeam.StartResearch(research);
            // With no effort rate yet, the team is advanced by 0.1 seconds without effect, which
            // looks meant to fill in effortPerSec before the time-left division.
            if (researchTeam.effortPerSec == 0)
            {
                researchTeam.AdvanceResearch(0.1f, false);
            }
            // Time left is effort left divided by effort per second: 300 effort at 5 per second
            // gives 60 seconds.
            timeLeft.text = DisplayConversions.FormatTime_D_H_M_S((float)research.effortRequiredLeft / researchTeam.effortPerSec, 2);
        }
        else  //if available, display description and expected duration
        {
            this.research = research;
            // Unlock-type research shows its own short description; other bonus types use the
            // shared description for that modifier.
            if (research.data.bonusType == GlobalModTypes.unlock)
            {
                descText.text = research.data.shortDesc;
            }
            else
            {
                descText.text = CustomFunctions.GetGlobalModDescription(research.data.bonusType);
            }
            if (tipImage != null)
            {
                // The estimated rate is the selected team's drain per second, times its pool
                // count, times the manager's efficiency bonus; 120 effort at 2 × 3 × 1 gives 20
                // seconds.
                GM.tooltipPopup.tooltips[tipImage.name] = "Expected duration for next level with selected team:\n<size=24><b>" + DisplayConversions.FormatTime_D_H_M_S((float)research.effortRequiredLeft / (GM.researchMgr.selectedTeam.GetDrainPerSecond() * GM.researchMgr.selectedTeam.resourcePools.Count * GM.researchMgr.researchEffBonus), 2) 
                    + "</b></size>";
            }
        }  
    }

    public void LoadResearchTeam(ResearchTeam team)
    {
        researchTeam = team;
        // The team receives GM here so that its own methods can reach the managers.
        researchTeam.GM = GM;
    }
     
    /// <summary>
    /// Only active slots are set up. A slot without a team is hidden and stops early, so the update
    /// calls below always have a team.
    /// </summary>
    public void SetUpOnStart()
    {
        if (slotType != ResearchSlotType.active)
        {
            return;
        }
        if (researchTeam == null)
        {
            researchSlot.SetActive(false);
            return;
        }
        else
        {
            researchSlot.SetActive(true);
        }
        
        teamNameText.text = "Team " + researchTeam.GetTeamDisplayName();
        teamLevelText.text = researchTeam.level.ToString("n0");
        // With no research, effortPerSec falls back to the team's drain rate; otherwise the
        // research is fetched from the lab by id and loaded into the team.
        if (researchTeam.researchID == 0) //no research
        {
            ClearResearch();
            researchTeam.effortPerSec = researchTeam.GetDrainPerSecond();
        }
        else
        {
            researchTeam.LoadResearch(GM.player.researchLab.GetResearch(researchTeam.researchID));
            researchImage.sprite = researchTeam.research.GetData().icon;
            GM.tooltipPopup.tooltips[researchImage.name] = "<size=22>" + researchTeam.research.data.name + "</size>\n" + researchTeam.research.data.desc + "\n\nClick here for more info.";
            levelText.text = researchTeam.research.level.ToString() + "/" + researchTeam.research.data.maxLevel.ToString();
        }
        UpdateWorkerAmount();
        UpdateTeamDisplay();
        UpdateUpgradeLevels();
        UpdateResourcePools();

    }

    /// <summary>
    /// Active slots ignore clicks until both a team and its research exist; available slots open
    /// their own research.
    /// </summary>
    public void ShowResearchDetailsPanel()
    {
        if (slotType == ResearchSlotType.active)
        {
            if (researchTeam == null)
            {
                return;
            }
            if (researchTeam.research == null)
            {
                return;
            }
            GM.researchMgr.ShowResearchDetailsPanel(researchTeam.research);
        }
        else
        {
            GM.researchMgr.ShowResearchDetailsPanel(research);
        }
    }

    public void ShowTeamDetailsPanel()
    {
        GM.researchMgr.ShowTeamDetailsPanel(researchTeam);
    }
    
    /// <summary>
    /// One box per team pool, filled as amount over the shared pool cap, and the leftover boxes are
    /// hidden. The three lists need at least as many entries as there are pools.
    /// </summary>
    public void UpdateResourcePools()
    {
        int index = 0;

        foreach (ResourcePool pool in researchTeam.resourcePools)
        {
            resPoolBox[index].gameObject.SetActive(true);
            float cap = researchTeam.GetPoolCap();
            resPoolSliders[index].value = pool.amount / cap;
            resPoolText[index].text = pool.amount.ToString("n0") + "/" + DisplayConversions.Display_KMBT(cap); 
            index++;
        }
        for (int a = index; a < resPoolBox.Count; a++)
        {
            resPoolBox[a].gameObject.SetActive(false);
        }
    }

    public void UpdateTeamDisplay()
    {
        // Research that is missing or at max level clears the slot, so progress is drawn only for
        // research still under way.
        if (slotType == ResearchSlotType.active)
        {
            if (researchTeam.research == null)
            {
                ClearResearch();
                return;
            }
            if (researchTeam.research.level >= researchTeam.research.data.maxLevel)
            {
                ClearResearch();
                return;
            }
            levelText.text = researchTeam.research.level.ToString() + "/" + researchTeam.research.data.maxLevel.ToString();
            // A zero rate shows "INFINITY" instead of dividing, and then the resource pools are
            // not redrawn.
            if (researchTeam.effortPerSec == 0)
            {
                timeLeft.text = "INFINITY";
            }
            else
            {
                timeLeft.text = DisplayConversions.FormatTime_D_H_M_S((float)researchTeam.research.effortRequiredLeft / researchTeam.effortPerSec, 2);
                UpdateResourcePools();
            }
            progressBar.value = 1f - ((float)researchTeam.research.effortRequiredLeft / (float)researchTeam.research.effortRequired);
            if (GM.player.researchLab.funding <= 0)
            {
                noFundingLabel.gameObject.SetActive(true);
            }
        }
        else //available
        {
            progressBar.value = 1f - ((float)research.effortRequiredLeft / (float)research.effortRequired);
            levelText.text = research.level.ToString() + "/" + research.data.maxLevel.ToString();
        }
    }

    /// <summary>
    /// Expects at least four level texts and at least six upgrade levels. Entries 4 and 5 choose
    /// the two resource icons, and the tier icon depends on both.
    /// </summary>
    public void UpdateUpgradeLevels()
    {
        for (int u = 0; u < 4; u++)
        {
            upgradeLevelsText[u].text = researchTeam.upgradeLevels[u].ToString("n0");
        }
        maxTypeResource.sprite = GM.researchMgr.SetUpgrade4Icon(researchTeam.upgradeLevels[4]);
        maxTierResource.sprite = GM.researchMgr.SetUpgrade5Icon(researchTeam.upgradeLevels[4], researchTeam.upgradeLevels[5]);
    }

    public void UpdateWorkerAmount()
    {
        workerAmount.text = researchTeam.assignedWorkers.ToString("n0");
    }
}
