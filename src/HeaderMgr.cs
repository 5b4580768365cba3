/*
 * Drives the header strip. It shows or hides the particle, worker, resource and faction areas
 * based on the player's unlocks, and cycles the resource strip through tabs of six ResourceBox
 * slots. Update counts rotationTime up to rotationPeriod and calls InitiateRotation, which hides
 * every container and starts a short transitionTime. When that countdown ends, RotateResources
 * shows the next container and fills its boxes. InitiateSpecialRotation pins the strip to a
 * special tab and sets flags that stop the timed cycle until EndSpecialRotation clears them, and a
 * nonzero lockedHeaderTab in the settings also stops the cycle. SetupOnStartup has to run before
 * rotation works, because it caches the unlock flags that InitiateRotation and
 * UpdateWorkerHeaderText test.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using UnityEngine;

public class HeaderMgr : MonoBehaviour
{
    public GameManager GM;

    public readonly float rotationPeriod = 15.0f; //Time between rotations on the Resource Header
    /// <summary>
    /// Seconds counted since the last tab appeared. Update only adds to it while no transition is
    /// pending, and Start and EndSpecialRotation preset it close to rotationPeriod so that the next
    /// rotation comes soon.
    /// </summary>
    private float rotationTime = 0;

    /// <summary>
    /// Countdown in seconds between hiding the containers and RotateResources showing the new tab;
    /// zero or below means no transition is pending.
    /// </summary>
    private float transitionTime = 0;
    /// <summary>
    /// Set by InitiateSpecialRotation. It blocks every unforced rotation until EndSpecialRotation
    /// clears it.
    /// </summary>
    private bool rotationTabLocked = false;

    /// <summary>
    /// -1 means no special tab. In RotateResources, 9, 10 and 11 select the blacksmith, diving and
    /// garden containers, and any other value is used as a tab index on the standard strip, with 8
    /// also setting particlesAvailable.
    /// </summary>
    int specialRotation = -1;

    //Faction Area
    public Image factionIcon;
    public Transform noFactionLabel;

    [Header("Header Boxes")]
    public Transform particleContainer;
    public ResourceBox particleBox;
    public Transform workerContainer;
    public TextMeshProUGUI workerText;

    [Header("Standard Resources")]
    public Transform resourcesContainer;
    ResourceBox[] resourceBoxes;
    /// <summary>
    /// Index of the tab on display: 0 to 7 belong to the timed cycle, while 8 to 11 are reached
    /// only through specialRotation.
    /// </summary>
    int currentTab;

    /// <summary>
    /// Only its Count (8) is read in this class, as the wrap point for currentTab. The resource
    /// shown for each tab index is decided by the second switch in RotateResources, not by this
    /// order.
    /// </summary>
    readonly List<ResourceBasicType> typesList = new List<ResourceBasicType>
    { 
        ResourceBasicType.mullets, 
        ResourceBasicType.wood, 
        ResourceBasicType.ooze, 
        ResourceBasicType.ore, 
        ResourceBasicType.gems, 
        ResourceBasicType.runestones, 
        ResourceBasicType.blueprints, 
        ResourceBasicType.turds 
    };

    /// <summary>
    /// While true, Update returns at once, so the header stays on the special tab. RotateResources
    /// sets it once a special tab is showing.
    /// </summary>
    public bool specialOpen = false;

    [Header("Special Resources")]
    public Transform blacksmithContainer;
    public Transform divingContainer;
    public Transform gardenContainer;

    //PARTICLE PANEL
    [Header("Particle Panel")]
    public Resource particles;
    public Transform particlePanel;
    public Transform milestoneBox;
    public ParticleMilestoneRow[] particleMilestoneRows;

    //ROTATION BOX
    [Header("Rotation Area")]
    public Transform rotationBox;
    public Image rotationLockImage;

    //IMAGES
    [Header("Cached Images")]
    public Sprite locked;
    public Sprite unlocked;

    //Cached Unlocks
    [Header("Cached Unlocks")]
    bool particle;
    bool workers;
    bool mullets;
    bool resources;

    private void Start()
    {
        // The true argument includes inactive children, since resourcesContainer may be hidden.
        // RotateResources indexes slots 0 to 5, so the container needs at least six ResourceBox
        // children.
        resourceBoxes = resourcesContainer.GetComponentsInChildren<ResourceBox>(true);
        // Starting on the last standard tab makes the first RotateResources wrap to tab 0.
        // Example: 7 plus 1 is 8, which equals typesList.Count, so currentTab becomes 0.
        currentTab = typesList.Count - 1;
        // Update rotates once rotationTime exceeds 15, so starting at 14.5 brings the first tab up
        // about half a second after the game starts running.
        rotationTime = 14.5f;
        // A saved locked tab is restored at once through the forced rotation in
        // EndSpecialRotation. That rotation does nothing unless SetupOnStartup has already cached
        // the resources unlock.
        if (GM.player.settings.lockedHeaderTab > 0)
            EndSpecialRotation();
    }

    // Update is called once per frame
    void Update()
    {
        if (!GM.gameIsRunning) return;

        // A special tab stays put: no countdown and no rotation happen until EndSpecialRotation
        // clears specialOpen.
        if (specialOpen) return;

        // While a transition is pending, rotationTime does not advance. When the countdown crosses
        // zero, RotateResources shows the new content and the frame ends there.
        if (transitionTime > 0)
        {
            transitionTime -= Time.deltaTime;
            if (transitionTime <= 0)
            {
                RotateResources();
                return;
            }
        }
        else
            rotationTime += Time.deltaTime;

        // A lock, whether from the settings or from a special rotation, stops the timed cycle,
        // though a transition already pending above still completes.
        if (GM.player.settings.lockedHeaderTab > 0 || rotationTabLocked) return;

        // The test is strictly greater than, so with the 15 second period a rotation starts on the
        // first frame after 15 seconds have passed.
        if (rotationTime > rotationPeriod)
        {
            InitiateRotation();
            // RotateResources zeroes this again when the tab appears, and rotationTime does not
            // grow during the transition, so each 15 seconds count from when a tab is shown.
            rotationTime = 0;
        }
    }

    /// <summary>
    /// Reads the unlock state once and caches it in the four flags, then sets each header area's
    /// visibility. Later unlocks are not picked up until this is called again. The mullets unlock
    /// governs both the resource strip and the rotation lock box, while the resources unlock
    /// governs whether InitiateRotation does anything.
    /// </summary>
    public void SetupOnStartup()
    {
        particle = GM.player.IsUnlocked(Unlocks.particles);
        workers = GM.player.IsUnlocked(Unlocks.workers);
        mullets = GM.player.IsUnlocked(Unlocks.mullets);
        resources = GM.player.IsUnlocked(Unlocks.resources);

        if (particle)
        {
            particleContainer.gameObject.SetActive(true);
            particleBox.AssignResource(GM.player.GetResource(ResourceType.particles), 1.0f, false);
        }
        else
            particleContainer.gameObject.SetActive(false);

        if (workers)
            workerContainer.gameObject.SetActive(true);
        else
            workerContainer.gameObject.SetActive(false);

        if (mullets)
        {
            resourcesContainer.gameObject.SetActive(true);
            rotationBox.gameObject.SetActive(true);
        }
        else
        {
            resourcesContainer.gameObject.SetActive(false);
            rotationBox.gameObject.SetActive(false);
        }

        // The lock icon follows the saved setting, and any value above 0 counts as locked.
        if (GM.player.settings.lockedHeaderTab > 0)
            rotationLockImage.sprite = locked;
        else
            rotationLockImage.sprite = unlocked;

        ShowFactionOnHeader();
    }

    /// <summary>
    /// Leaves a special tab. It clears the special state, shows the rotation lock box again and, if
    /// a tab is locked in the settings, forces a rotation back to it. Example: a saved value of 4
    /// sets currentTab to 2, and the increment in RotateResources brings it to 3, which is the tab
    /// LockOrUnlock stored as 3 plus 1. A saved value for a tab of 8 or more lands on tab 0,
    /// because RotateResources wraps any index that reaches typesList.Count.
    /// </summary>
    public void EndSpecialRotation()
    {
        specialRotation = -1;
        rotationTabLocked = false;
        specialOpen = false;
        CustomFunctions.ShowObject(rotationBox.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));

        if (GM.player.settings.lockedHeaderTab > 0)
        {
            currentTab = GM.player.settings.lockedHeaderTab - 2;
            InitiateRotation(true);
        }

        // With no locked tab, setting the timer to 12 of the 15 second period brings the next
        // timed rotation about three seconds later. With a locked tab, Update never reaches that
        // check.
        rotationTime = 12.0f;
    }

    /// <summary>
    /// Starts a tab change by hiding all four containers and arming transitionTime. The swap itself
    /// happens in RotateResources once Update has counted the delay down. forced lets
    /// EndSpecialRotation bypass both locks, but not a missing resources unlock.
    /// </summary>
    public void InitiateRotation(bool forced = false)
    {
        if (!resources) return;

        if (rotationTabLocked && !forced) return;

        if (GM.player.settings.lockedHeaderTab > 0 && !forced) return;

        // 0.6 is longer than the 0.5 passed to each HideObject call, so the hides get their full
        // duration before RotateResources shows new content.
        transitionTime = 0.6f;
        CustomFunctions.HideObject(resourcesContainer.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        CustomFunctions.HideObject(blacksmithContainer.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        CustomFunctions.HideObject(gardenContainer.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        CustomFunctions.HideObject(divingContainer.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    /// <summary>
    /// Requests a special tab. specialOpen is cleared so Update keeps running long enough to count
    /// the transition down, while rotationTabLocked blocks the timed cycle. RotateResources then
    /// sets specialOpen once the special tab is up. The rotation lock box stays hidden meanwhile,
    /// and unlike InitiateRotation this method does not check the resources unlock.
    /// </summary>
    public void InitiateSpecialRotation(int speicalId)
    {
        specialOpen = false;
        specialRotation = speicalId;
        rotationTabLocked = true;
        CustomFunctions.HideObject(rotationBox.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        transitionTime = 0.6f;
        CustomFunctions.HideObject(resourcesContainer.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        CustomFunctions.HideObject(blacksmithContainer.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        CustomFunctions.HideObject(gardenContainer.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        CustomFunctions.HideObject(divingContainer.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }

    /// <summary>
    /// Toggles the saved locked tab. Locking stores currentTab plus 1 because 0 is read everywhere
    /// as unlocked, so tab 0 is kept as 1. EndSpecialRotation later subtracts 2, and its forced
    /// rotation adds 1 back.
    /// </summary>
    public void LockOrUnlock()
    {
        if (GM.player.settings.lockedHeaderTab > 0)
            GM.player.settings.lockedHeaderTab = 0;
        else
            GM.player.settings.SetLockedHeaderTab(currentTab + 1);

        if (GM.player.settings.lockedHeaderTab > 0)
            rotationLockImage.sprite = locked;
        else
            rotationLockImage.sprite = unlocked;
    }

    /// <summary>
    /// Runs when a transition ends. The first switch picks which container to show and which tab
    /// index to use, and the second fills the six resource slots for that index.
    /// </summary>
    public void RotateResources()
    {
        rotationTime = 0;

        bool particlesAvailable = false;

        switch (specialRotation)
        {
            case 9:
                // Special containers take the place of the resource strip, which stays hidden from
                // InitiateSpecialRotation onward. specialOpen then freezes Update, so no timed
                // rotation brings the strip back.
                blacksmithContainer.gameObject.ShowObject(0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                currentTab = 9;
                specialOpen = true;
                break;
            case 10:
                divingContainer.gameObject.ShowObject(0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                currentTab = 10;
                specialOpen = true;
                break;
            //gardens
            case 11:
                gardenContainer.gameObject.ShowObject(0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
                currentTab = 11;
                specialOpen = true;
                break;
            default:
                resourcesContainer.gameObject.ShowObject(0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));

                // Advances the timed cycle and wraps at typesList.Count, so tabs run 0 to 7 and
                // then back to 0.
                currentTab++;
                if (currentTab >= typesList.Count)
                    currentTab = 0;

                // Any special value other than 9 to 11 overrides the advanced index, so the
                // standard strip shows that tab and the header freezes on it.
                if (specialRotation != -1)
                {
                    currentTab = specialRotation;
                    specialOpen = true;

                    // Tab 8 is reached only through this branch, so its slots 1 and 2 receive true
                    // whenever it is shown.
                    if(specialRotation ==  8)
                        particlesAvailable = true;
                }
                break;
        }

        // Each standard tab puts a base resource in slot 0 and five numbered variants in slots 1
        // to 5. Tabs 9 to 11 match no case and leave the slots untouched, since their own
        // containers are shown instead.
        switch (currentTab)
        {            
            // Tab 0 is the only standard tab that leaves out the false argument on slots 4 and 5.
            case 0:
                resourceBoxes[0].AssignResource(GM.player.GetResource(ResourceType.mullets), 1.0f);
                resourceBoxes[1].AssignResource(GM.player.GetResource(ResourceType.mullets2), 1.0f, false);
                resourceBoxes[2].AssignResource(GM.player.GetResource(ResourceType.mullets3), 1.0f, false);
                resourceBoxes[3].AssignResource(GM.player.GetResource(ResourceType.mullets4), 1.0f, false);
                resourceBoxes[4].AssignResource(GM.player.GetResource(ResourceType.mullets5), 1.0f);
                resourceBoxes[5].AssignResource(GM.player.GetResource(ResourceType.mullets6), 1.0f);
                break;
            case 1:
                resourceBoxes[0].AssignResource(GM.player.GetResource(ResourceType.ooze), 1.0f);
                resourceBoxes[1].AssignResource(GM.player.GetResource(ResourceType.ooze2), 1.0f, false);
                resourceBoxes[2].AssignResource(GM.player.GetResource(ResourceType.ooze3), 1.0f, false);
                resourceBoxes[3].AssignResource(GM.player.GetResource(ResourceType.ooze4), 1.0f, false);
                resourceBoxes[4].AssignResource(GM.player.GetResource(ResourceType.ooze5), 1.0f, false);
                resourceBoxes[5].AssignResource(GM.player.GetResource(ResourceType.ooze6), 1.0f, false);
                break;
            case 2:
                resourceBoxes[0].AssignResource(GM.player.GetResource(ResourceType.wood), 1.0f);
                resourceBoxes[1].AssignResource(GM.player.GetResource(ResourceType.wood2), 1.0f, false);
                resourceBoxes[2].AssignResource(GM.player.GetResource(ResourceType.wood3), 1.0f, false);
                resourceBoxes[3].AssignResource(GM.player.GetResource(ResourceType.wood4), 1.0f, false);
                resourceBoxes[4].AssignResource(GM.player.GetResource(ResourceType.wood5), 1.0f, false);
                resourceBoxes[5].AssignResource(GM.player.GetResource(ResourceType.wood6), 1.0f, false);
                break;
            case 3:
                resourceBoxes[0].AssignResource(GM.player.GetResource(ResourceType.ore), 1.0f);
                resourceBoxes[1].AssignResource(GM.player.GetResource(ResourceType.ore2), 1.0f, false);
                resourceBoxes[2].AssignResource(GM.player.GetResource(ResourceType.ore3), 1.0f, false);
                resourceBoxes[3].AssignResource(GM.player.GetResource(ResourceType.ore4), 1.0f, false);
                resourceBoxes[4].AssignResource(GM.player.GetResource(ResourceType.ore5), 1.0f, false);
                resourceBoxes[5].AssignResource(GM.player.GetResource(ResourceType.ore6), 1.0f, false);
                break;
            case 4:
                resourceBoxes[0].AssignResource(GM.player.GetResource(ResourceType.gems), 1.0f);
                resourceBoxes[1].AssignResource(GM.player.GetResource(ResourceType.gems2), 1.0f, false);
                resourceBoxes[2].AssignResource(GM.player.GetResource(ResourceType.gems3), 1.0f, false);
                resourceBoxes[3].AssignResource(GM.player.GetResource(ResourceType.gems4), 1.0f, false);
                resourceBoxes[4].AssignResource(GM.player.GetResource(ResourceType.gems5), 1.0f, false);
                resourceBoxes[5].AssignResource(GM.player.GetResource(ResourceType.gems6), 1.0f, false);
                break;
            case 5:
                resourceBoxes[0].AssignResource(GM.player.GetResource(ResourceType.runestones), 1.0f);
                resourceBoxes[1].AssignResource(GM.player.GetResource(ResourceType.runestones2), 1.0f, false);
                resourceBoxes[2].AssignResource(GM.player.GetResource(ResourceType.runestones3), 1.0f, false);
                resourceBoxes[3].AssignResource(GM.player.GetResource(ResourceType.runestones4), 1.0f, false);
                resourceBoxes[4].AssignResource(GM.player.GetResource(ResourceType.runestones5), 1.0f, false);
                resourceBoxes[5].AssignResource(GM.player.GetResource(ResourceType.runestones6), 1.0f, false);
                break;
            case 6:
                resourceBoxes[0].AssignResource(GM.player.GetResource(ResourceType.prints), 1.0f);
                resourceBoxes[1].AssignResource(GM.player.GetResource(ResourceType.prints2), 1.0f, false);
                resourceBoxes[2].AssignResource(GM.player.GetResource(ResourceType.prints3), 1.0f, false);
                resourceBoxes[3].AssignResource(GM.player.GetResource(ResourceType.prints4), 1.0f, false);
                resourceBoxes[4].AssignResource(GM.player.GetResource(ResourceType.prints5), 1.0f, false);
                resourceBoxes[5].AssignResource(GM.player.GetResource(ResourceType.prints6), 1.0f, false);
                break;
            case 7:
                resourceBoxes[0].AssignResource(GM.player.GetResource(ResourceType.turds), 1.0f);
                resourceBoxes[1].AssignResource(GM.player.GetResource(ResourceType.turds2), 1.0f, false);
                resourceBoxes[2].AssignResource(GM.player.GetResource(ResourceType.turds3), 1.0f, false);
                resourceBoxes[3].AssignResource(GM.player.GetResource(ResourceType.turds4), 1.0f, false);
                resourceBoxes[4].AssignResource(GM.player.GetResource(ResourceType.turds5), 1.0f, false);
                resourceBoxes[5].AssignResource(GM.player.GetResource(ResourceType.turds6), 1.0f, false);
                break;
            // Tab 8 shows three other resources, empties slots 3 and 4, and repeats the last
            // mullet variant in slot 5.
            case 8:
                resourceBoxes[0].AssignResource(GM.player.GetResource(ResourceType.mathFragments), 1.0f);
                resourceBoxes[1].AssignResource(GM.player.GetResource(ResourceType.marketCredits), 1.0f, particlesAvailable);
                resourceBoxes[2].AssignResource(GM.player.GetResource(ResourceType.QuestCrest), 1.0f, particlesAvailable);
                resourceBoxes[3].ClearResource();
                resourceBoxes[4].ClearResource();
                resourceBoxes[5].AssignResource(GM.player.GetResource(ResourceType.mullets6), 1.0f);
                break;
        }
    }

    /// <summary>
    /// Shows the faction icon only when factions are unlocked. The tooltip text is stored in the
    /// shared tooltip dictionary under the icon object's name, so renaming that object changes the
    /// key.
    /// </summary>
    public void ShowFactionOnHeader()
    {
        bool factions = GM.player.IsUnlocked(Unlocks.factions);
        if (!factions)
        {
            factionIcon.gameObject.SetActive(false);
            return;
        }

        factionIcon.gameObject.SetActive(true);
        if (GM.player.currentFactionID != 0) //Due to having an ID of 0, this is false for none. Due to allowing SetActive to be called multiple times without worry, placing it in the check is superfluouous.
        {
            noFactionLabel.gameObject.SetActive(false);
            factionIcon.sprite = GM.factionMgr.currentFaction.GetData().icon;
            GM.tooltipPopup.tooltips[factionIcon.name] = GM.factionMgr.currentFaction.GetData().factionName + "\n" + GM.factionMgr.currentFaction.GetData().description;
        }
        else
        {
            noFactionLabel.gameObject.SetActive(true);
            factionIcon.sprite = GM.empty;
            GM.tooltipPopup.tooltips[factionIcon.name] = "You are not a member of any faction. Going rogue, I guess? That could be smart, but since this is you we're talking about, I'm guessing it is dumb.";
        }
    }

    /// <summary>
    /// Rewrites the three-line worker readout: idle workers, total workers, then the fortress
    /// maximum. Idle workers turn the first number red and raise general alert 3, while zero idle
    /// workers turn it green and clear that same alert, so each call leaves the alert matching the
    /// current count. Does nothing before SetupOnStartup has cached the workers unlock.
    /// </summary>
    public void UpdateWorkerHeaderText()
    {
        if (!workers) return;

        string color = "green";
        int workersAvailable = GM.player.fortress.GetAvailableWorkers(GM);
        if (workersAvailable > 0)
            color = "red";

        // Example: 2 idle out of 5 workers with a maximum of 8 gives the red-tagged 2, then 5,
        // then 8, each on its own line.
        workerText.text = "<color=" + color + ">" + workersAvailable.ToString() + "</color>" + "\n" + GM.player.fortress.workers.ToString() + "\n" + GM.fortressMgr.maxWorkers.ToString();

        if(workersAvailable > 0)        
            GM.overviewMgr.AddGeneralAlert(3, "You have " + workersAvailable.ToString() + " worker" + CustomFunctions.PluralOrNot(workersAvailable) + " sitting around doing nothing!", 30);        
        else
            GM.overviewMgr.ClearGeneralAlert(3);
    }

}
