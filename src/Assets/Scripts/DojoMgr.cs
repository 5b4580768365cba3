/*
 * Runs the dojo screen. A per-frame timer passes elapsed time to the training slots and refreshes
 * the feature XP bar on a slower cycle. Button handlers assign workers, page through heroes to put
 * on a training item, and open an overlay of current bonuses. InitializeDojo creates the player's
 * dojo data once and then calls SetupOnStartup, which binds training items to slots in order and
 * hides the leftover slots; UpdateTrainers relies on that front-packed order. Worker changes flow
 * through UpdateBonuses, which caches the three multipliers shown in the overlay.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class DojoMgr : MonoBehaviour
{

    public GameManager GM;
    public GameFeature dojoFeature;
    public Building dojoBuilding;
    public Slider dojoSlider;
    public TMP_Text dojoXpText;
    public TMP_Text featureLevelText;
    public TMP_Text workerText;
    public TMP_Text dojoChatText;
    public Transform dojoSlotContainer;
    /// <summary>
    /// Filled in Awake from the container's children; SetupOnStartup binds training items to these
    /// in list order.
    /// </summary>
    public DojoSlot[] dojoSlots;

    /// <summary>
    /// Starts just above zero, so the first training tick comes about ten seconds after the feature
    /// starts running.
    /// </summary>
    public float tickTime = 0.1f;
    readonly private float tickPeriod = 10;
    /// <summary>
    /// Starts 0.8 s short of longTickPeriod, so the XP bar is first refreshed within a second
    /// rather than after a full minute.
    /// </summary>
    public float longTickTime = 59.2f;
    readonly private float longTickPeriod = 60;

    [Header("Feature Overlay")]

    public bool overlayOpen;
    public Transform overlayPanel;
    public TMP_Text trainingHeroesText;
    public TMP_Text overlayBonusesText;
    public Transform activityBox;
    /// <summary>
    /// Paired by index with activityMultText in ToggleOverlay, so the two arrays must come out in
    /// matching order.
    /// </summary>
    Image[] activityImages;
    TMP_Text[] activityMultText;

    [Header("Assign Hero Panel")]

    public Transform assignHeroPanel;
    public Transform dojoHeroSlotContainer;
    public DojoHeroSlot[] dojoHeroSlots;
    public Image trainingItemImage;
    public TMP_Text trainingItemNameText;
    public Image[] trainingEffectImage;
    public Image currentHeroImage;
    public Button removeHeroButton;
    public Toggle hideHeroesToggle;
    public Transform assignHeroPageBox;
    public TMP_Text assignHeroPageText;
    /// <summary>
    /// Zero-based index of the hero page shown; CalculateMaxHeroPage resets it to 0.
    /// </summary>
    public int assignHeroPage = 0;
    /// <summary>
    /// Number of pages, not the last index: with 13 heroes and 6 hero slots this is 3, and valid
    /// pages are 0 to 2.
    /// </summary>
    public int maxHeroPage = 0;

    /// <summary>
    /// Set by ShowAssignHeroPanel; RemoveHero acts on it, so the panel must have been opened first.
    /// </summary>
    public TrainingItem selectedTrainingItem;

    [Header("Cached Bonuses")]

    public float globalTrainingRate = 1;
    public float globalRepairRate = 1;
    public float globalActivityBoost = 1;

    [Header("Cheat Button")]

    public Transform unlockTaskButton;

    void Awake()
    {
        dojoSlots = dojoSlotContainer.GetComponentsInChildren<DojoSlot>();
        dojoHeroSlots = dojoHeroSlotContainer.GetComponentsInChildren<DojoHeroSlot>();

        activityImages = activityBox.GetComponentsInChildren<Image>();
        activityMultText = activityBox.GetComponentsInChildren<TMP_Text>();

        // randomizing the name on load so the tooltip points to unique text
        foreach (Image img in activityImages)
        {
            // Each image's name becomes its key in GM.tooltipPopup.tooltips when ToggleOverlay
            // fills the overlay.
            img.name = CustomFunctions.GetRandomNumber(9184, 185).ToString();
        }
    }

    private void Update()
    {
        // Nothing ticks until the game runs and the dojo feature exists and is unlocked, so time
        // spent locked never counts as training.
        if (!GM.gameIsRunning) return;

        // safety
        {
            if (dojoFeature == null) return;
            if (!dojoFeature.unlocked) return;
        }

        tickTime += Time.deltaTime;
        longTickTime += Time.deltaTime;

        if (tickTime >= tickPeriod)
        {
            // The whole accumulated time, which can be slightly over ten seconds, is passed on
            // before the reset, so the reset loses no training time.
            UpdateTrainers(tickTime);
            tickTime = 0;
        }

        if (longTickTime >= longTickPeriod)
        {
            UpdateXPbar();
            longTickTime = 0;
        }
    }

    public void InitializeDojo()
    {
        // Order matters: the Dojo object must exist before the four training items are unlocked on
        // it, and SetupOnStartup reads it last.
        GM.player.GetFeature(Feature.dojo).Unlock(GM, false);
        GM.player.dojo = new Dojo();

        for (int i = 0; i < 4; i++)
        {
            GM.player.dojo.UnlockNextTrainingItem(GM, true);
        }

        foreach (Hero hero in GM.player.heroes)
        {
            // new execs bug fix: dojo progress is apparently getting initialized as null and dojo wont load
            hero.dojoProgress = new List<DojoProgress>();
        }

        ResearchLab research = GM.player.researchLab;
        // library = 59, dojo = 60

        research.UnlockResearch(60, GM, false);

        // SetupOnStartup is also the path for loaded saves, so new and existing dojos end in the
        // same slot state.
        SetupOnStartup();
    }

    public void SetupOnStartup()
    {
        dojoFeature = GM.player.GetFeature(Feature.dojo);

        GM.player.dojo.UpdateTrainingItems(); // just some safety for those caught in the middle with unlocked activities but no tasks

        dojoBuilding = GM.player.fortress.GetBuilding(BuildingName.dojo);

        // Passing 0 changes no workers but refreshes the worker text, the cached bonuses and the
        // fortress slot.
        AdjustWorkers(0);

        int i = 0;
        foreach (TrainingItem item in GM.player.dojo.trainingItems)
        {
            item.LoadHeroByID(GM);
            // Items fill slots from index 0 in list order; every slot after the last item is
            // hidden in the next loop.
            dojoSlots[i].LoadTrainingItem(item);

            i++;
        }
        for (; i < dojoSlots.Length; i++)
        {
            dojoSlots[i].HideSlot();
        }
    }

    public void ActivateTab()
    {
        BGMcontroller.Instance.SwapMusic(AudioTrack.dojo, GM.player.settings.audioVolume);

        CalculateMaxHeroPage();

        Hint hint = GM.player.GetHint(HintName.dojoWelcome);
        if (!hint.completed)
        {
            GM.GenerateHintBox(ArrowDirection.none, 0, 0, "Welcome to the DoughJough.  Here you will assign your heroes to training tasks to increase their stats and attributes.", "", 740);
            hint.CompleteHint();
        }

        // The page arrows are hidden when all heroes fit on one page (or there are none).
        if (maxHeroPage <= 1)
        {
            assignHeroPageBox.gameObject.SetActive(false);
        }
        else
        {
            assignHeroPageBox.gameObject.SetActive(true);
            SetAssignHeroPage();
        }

        dojoChatText.text = "Welcome to my Doughjough - where baking and training collide!  Put your heroes to the test in extreme baking tasks and get massive GAINZ!";

        foreach (DojoSlot slot in dojoSlots)
        {
            // Only slots whose item is repairing resume the construction animation; DeactivateTab
            // pauses it for every slot that has an item.
            if (slot.trainingItem != null && slot.trainingItem.currentActivity == DojoActivity.repairing)
            {
                slot.underConstAnimation.Unpause();
            }
        }

        if (GM.player.settings.IsEnabled(SettingType.cheatsEnabled))
        {
            unlockTaskButton.gameObject.SetActive(true);
        }
        else
        {
            unlockTaskButton.gameObject.SetActive(false);
        }
    }

    // adjust amount of workers when clicking the plus or minus buttons
    public void AdjustWorkers(int amount)
    {
        // Only +1 and -1 change anything: +1 needs a free fortress worker, and -1 needs at least
        // one assigned worker. Any other value only refreshes the display.
        if (amount == 1)
        {
            if (GM.player.fortress.GetAvailableWorkers(GM) > 0)
            {
                dojoFeature.AddWorker(GM);
            }
        }
        else if (amount == -1)
        {
            if (dojoFeature.assignedWorkers > 0)
            {
                dojoFeature.RemoveWorker(GM);
            }
        }

        GM.headerMgr.UpdateWorkerHeaderText();

        workerText.text = dojoFeature.assignedWorkers.ToString("n0");
        UpdateBonuses();

        GM.fortressMgr.GetBuildingSlot(dojoBuilding.id).UpdateWorkers();
    }

    public void CalculateMaxHeroPage()
    {
        if (hideHeroesToggle.isOn)
        {
            // find out how many heroes are doing training tasks
            int trainingHeroes = 0;
            foreach (TrainingItem trainingItem in GM.player.dojo.trainingItems)
            {
                // An assignedHeroId of 0 or less means the item has no hero.
                if (trainingItem.assignedHeroId > 0) trainingHeroes++;
            }

            // Counts only heroes not on a task: 13 heroes with 2 training and 6 hero slots gives
            // ceil(11 / 6) = 2 pages.
            maxHeroPage = System.Convert.ToInt32(System.Math.Ceiling((double)(GM.player.heroes.Count - trainingHeroes) / dojoHeroSlots.Length));
        }
        else
        {
            maxHeroPage = System.Convert.ToInt32(System.Math.Ceiling((double)GM.player.heroes.Count / dojoHeroSlots.Length));
        }
        // start at page zero
        assignHeroPage = 0;
    }

    public void ChangeHeroDisplayPage(int direction)
    {
        if (direction > 0)
        {
            // Paging wraps. With 3 pages, going forward from page 2 returns to 0, and going back
            // from page 0 goes to 2. Mathf.Max keeps the page at 0 when maxHeroPage is 0.
            if (assignHeroPage >= maxHeroPage - 1)
            {
                assignHeroPage = 0;
            }
            else
            {
                assignHeroPage++;
            }
        }
        else if (direction < 0)
        {
            if (assignHeroPage <= 0)
            {
                assignHeroPage = Mathf.Max(0, maxHeroPage - 1);
            }
            else
            {
                assignHeroPage--;
            }
        }
        SetAssignHeroPage();
        ShowHeroes();
    }

    public void CloseAssignHeroPanel()
    {
        CustomFunctions.HideObject(assignHeroPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));

        Hint hint = GM.player.GetHint(HintName.dojoTrainingProgress);
        if (!hint.completed)
        {
            GM.GenerateHintBox(ArrowDirection.left, -135, 67, "Here you can see what is being trained, the current bonus amount, and how long until the next level.  Each hero has their own progress on each task.", "Look\nHere", 747);
            hint.CompleteHint();
        }
    }

    public void DeactivateTab()
    {
        foreach (DojoSlot slot in dojoSlots)
        {
            if (slot.trainingItem != null)
            {
                slot.underConstAnimation.Pause();
            }
        }
    }

    public void GainFeatureXP(float duration)
    {
        // For example, 1800 seconds gives 3 XP.
        float xpAmount = duration / 600; // 1 xp per 10 minutes

        dojoFeature.GainXP(xpAmount, GM);
    }

    public void RemoveHero()
    {
        selectedTrainingItem.RemoveHero();
        currentHeroImage.color = Color.clear;
        removeHeroButton.gameObject.SetActive(false);

        // Rebinding every slot makes the slot whose hero was removed show its new state.
        SetupOnStartup();
    }

    public void SetAssignHeroPage()
    {
        assignHeroPageText.text = "Page " + assignHeroPage.ToString();
    }

    public void ShowAssignHeroPanel(DojoSlot slot)
    {
        CustomFunctions.ShowObject(assignHeroPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));

        selectedTrainingItem = slot.trainingItem;

        trainingItemImage.sprite = slot.trainingImage.sprite;
        trainingItemNameText.text = slot.trainingItemData.name;

        Hint hint = GM.player.GetHint(HintName.dojoAssignHero);
        if (!hint.completed)
        {
            GM.GenerateHintBox(ArrowDirection.none, 0, 0, "Now you are presented with a list of all your heroes to choose one to assigned to the task", "", 744);
            hint.CompleteHint();
        }

        int i = 0;
        // Up to two effect icons are filled in the order of the item's trained mods, and any
        // unused image is hidden.
        foreach (GlobalModTypes type in slot.trainingItemData.trainedMod)
        {
            trainingEffectImage[i].gameObject.SetActive(true);
            trainingEffectImage[i].sprite = CustomFunctions.GetGlobalModIcon(type);
            i++;
        }
        for (; i < 2; i++)
        {
            trainingEffectImage[i].gameObject.SetActive(false);
        }

        // The avatar sprite is loaded from Resources under "Avatars/" plus the hero's avatar
        // value.
        if (slot.trainingItem.assignedHeroId > 0)
        {
            currentHeroImage.color = Color.white;
            currentHeroImage.sprite = Resources.Load<Sprite>("Avatars/" + slot.trainingItem.assignedHero.avatar.ToString());

            removeHeroButton.gameObject.SetActive(true);
        }
        else
        {
            currentHeroImage.color = Color.clear;
            removeHeroButton.gameObject.SetActive(false);
        }

        ShowHeroes();
    }

    public void ShowHeroes()
    {
        int i = 0;
        int heroOnPage = 0;
        // Index of the first listed hero on this page: with 6 hero slots, page 1 skips the first 6
        // heroes that pass the filter.
        int startHeroId = assignHeroPage * dojoHeroSlots.Length;

        foreach (Hero hero in GM.player.heroes)
        {
            if (i >= dojoHeroSlots.Length) break;
            // Filtered heroes are skipped before heroOnPage is counted, so paging counts only the
            // heroes that can be shown.
            if (hideHeroesToggle.isOn && hero.IsTraining(GM)) continue; // don't show heroes who are already doing training

            // Heroes before the page start are only counted. Loading stops when every hero slot is
            // full, and the unused slots are hidden afterwards.
            if (startHeroId <= heroOnPage)
            {
                dojoHeroSlots[i].LoadHero(hero);
                i++;
            }
            heroOnPage++;
        }
        for (; i < dojoHeroSlots.Length; i++)
        {
            dojoHeroSlots[i].HideSlot();
        }
    }

    public void ToggleOverlay()
    {
        if (overlayOpen)
        {
            CustomFunctions.HideObject(overlayPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        }
        else
        {
            CustomFunctions.ShowObject(overlayPanel.gameObject, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));

            trainingHeroesText.text = GM.heroMgr.GetParty(Activities.dojo).heroes.Count.ToString();
            UpdateBonuses();

            int i = 0;
            // The first hero's activity list serves as the list of all activities, so at least one
            // hero must exist. Only unlocked activities take a slot, packed from index 0, and the
            // unused images are hidden.
            foreach (Activity activity in GM.player.heroes[0].activityProgress)
            {
                if (activity.IsActivityUnlocked(GM))
                {
                    activityImages[i].gameObject.SetActive(true);

                    activityImages[i].sprite = Resources.Load<Sprite>("Icons/Activities/" + activity.activity.ToString());

                    GM.tooltipPopup.tooltips[activityImages[i].name] = "<size=24>" + DisplayConversions.ActivityName(activity.activity) + "</size>";

                    // The multiplier uses globalActivityBoost, which UpdateBonuses refreshed just
                    // above.
                    activityMultText[i].text = DisplayConversions.Xmult(CustomFunctions.GetDojoActivityMult(activity.activity, globalActivityBoost), 2);
                    i++;
                }
            }
            for (; i < activityImages.Length; i++)
            {
                activityImages[i].gameObject.SetActive(false);
            }
        }
        // The flag flips after the panel is shown or hidden, so it always records the state just
        // set.
        overlayOpen = !overlayOpen;
    }

    public void ToggleShowHeroes()
    {
        CalculateMaxHeroPage();
        ShowHeroes();
    }

    public void UpdateBonuses()
    {
        // Each feature level compounds by 2%: level 10 gives 1.02^10 ≈ 1.219.
        float featureMod = Mathf.Pow(1.02f, dojoFeature.level);

        float workerBonus = (float)dojoFeature.GetWorkerBonus(0.0125, GM);
        globalTrainingRate = (float)GM.GetGlobalModValue(GlobalModTypes.dojoTrainSpeed, true, ModType.mult) * featureMod * workerBonus * (float)dojoBuilding.GetBuildingUpgradeEffectAmount(0);
        globalRepairRate = (float)GM.GetGlobalModValue(GlobalModTypes.dojoRepairSpeed, true, ModType.mult) * featureMod * workerBonus * (float)dojoBuilding.GetBuildingUpgradeEffectAmount(2);
        // Unlike the training and repair rates, the activity boost leaves out the worker bonus.
        globalActivityBoost = (float)GM.GetGlobalModValue(GlobalModTypes.dojoActivitySpeed, true, ModType.mult) * featureMod * (float)dojoBuilding.GetBuildingUpgradeEffectAmount(3);

        overlayBonusesText.text = DisplayConversions.Xmult(globalTrainingRate, 2) + "\n" + DisplayConversions.Xmult(globalRepairRate, 2) + "\n" + DisplayConversions.Xmult(globalActivityBoost, 2);
    }

    public int UpdateTrainers(float duration)
    {
        int heroesFinished = 0;
        foreach (DojoSlot slot in dojoSlots)
        {
            // Slots are filled from the front, so the first empty slot ends the loop.
            if (slot.trainingItem == null)
            {
                break;
            }

            // Sums what each slot's ApplyTrainingTime returns for this tick.
            heroesFinished += slot.ApplyTrainingTime(duration);
        }
        return heroesFinished;
    }

    public void UpdateXPbar()
    {
        featureLevelText.text = dojoFeature.level.ToString();

        dojoSlider.value = dojoFeature.GetXpPercentage();
        dojoXpText.text = dojoFeature.GetXpString();
    }

    // Cheat button

    public void UnlockNextTrainingItem()
    {
        // Unlocks one more training item on the player's dojo, passing false where InitializeDojo
        // passes true.
        GM.player.dojo.UnlockNextTrainingItem(GM, false);
    }
}
