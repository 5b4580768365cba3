/*
 * Runs hero hiring at the tavern. Update gathers real time into one-second ticks while the game
 * runs and takes it off the tavern feature's durationCurrent metric, which holds the countdown.
 * When the countdown reaches zero, RefreshHeroesToHire replaces the player's availableHeroes with
 * a new bunch and restarts the countdown. The panel methods read that list, and SelectHero and
 * HireHero act on selectedHero, which is cleared whenever the list is rebuilt. SetUpOnStartup has
 * to run before Update or the panel methods, because they read tavernFeature and tavernBuilding,
 * which are set there.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//The tavern (building 13): heroes wait here to be hired until the next bunch shows up.
public class Tavern : MonoBehaviour
{
    public GameManager GM;
    public bool isOpen;

    /// <summary>
    /// Time is added to tickTime each frame, and the countdown work runs only once tickTime reaches
    /// tickPeriod.
    /// </summary>
    readonly float tickPeriod = 1f;
    float tickTime;
    /// <summary>
    /// GetRefreshTime divides this by the tavern's refresh speed.
    /// </summary>
    readonly float baseRefreshTime = 14400f; // 4 hours between new bunches of heroes

    [NonSerialized] public GameFeature tavernFeature;
    [NonSerialized] public Building tavernBuilding;
    [NonSerialized] public Hero selectedHero;

    [Header("Tavern Panel")]
    public Transform heroSlotContainer;
    /// <summary>
    /// The order of the slots matches the order of availableHeroes, so slot i shows hero i and
    /// SelectHero(i) picks it.
    /// </summary>
    private Button[] heroSlots;
    public TextMeshProUGUI refreshTimerText;
    public TextMeshProUGUI rarityOddsText;
    public TextMeshProUGUI barkeepChat;
    public TextMeshProUGUI throwOutCostText;
    public TextMeshProUGUI heroCountText;

    [Header("Selected Hero")]
    public Transform selectedHeroBox;
    public Image selectedHeroAvatar;
    public Image selectedHeroRarity;
    public TextMeshProUGUI selectedHeroName;
    public TextMeshProUGUI selectedHeroStats;
    public TextMeshProUGUI hireCostText;
    public Button hireButton;

    void Awake()
    {
        // The slots are collected only once, here. The default overload skips children that are
        // inactive at this point.
        heroSlots = heroSlotContainer.GetComponentsInChildren<Button>();
    }

    public void SetUpOnStartup(bool newTavern = true)
    {
        tavernFeature = GM.player.GetFeature(Feature.tavern);
        tavernBuilding = GM.player.fortress.GetBuilding(13);
        // An existing tavern keeps its saved bunch and countdown. A new bunch is rolled, with a
        // reset timer, only for a new tavern or an empty list.
        if (newTavern || GM.player.availableHeroes.Count == 0)
        {
            RefreshHeroesToHire(true);
        }
        // Closing instantly with isOpen still false hides the panel without a tween and without
        // swapping the music back.
        CloseTavernPanel(true);
    }

    void Update()
    {
        if (GM.gameIsRunning)
        {
            tickTime += Time.deltaTime;
        }

        // All of the accumulated time is passed on, not just tickPeriod. A 1.3 s frame takes 1.3 s
        // off the countdown.
        if (tickTime < tickPeriod)
        {
            return;
        }

        // Before the tavern is built, tickTime is still reset at the end, so no time is banked for
        // later.
        if (tavernBuilding != null && tavernBuilding.level > 0)
        {
            DecrementTavernTime(tickTime);
            if (isOpen)
            {
                refreshTimerText.text = DisplayConversions.FormatTime_D_H_M_S((float)TimeLeft());
            }
        }
        tickTime = 0;
    }

    double TimeLeft()
    {
        return tavernFeature.metrics.GetMetricValue(MetricType.durationCurrent);
    }

    public float GetRefreshTime()
    {
        // The refresh speed multiplies the building's upgrade effect by the global refresh mod.
        // For example, 1.5 × 2 = 3 gives 14400 / 3 = 4800 s between bunches.
        double speed = tavernBuilding.GetBuildingUpgradeEffectAmount(2, false) * GM.GetGlobalModValue(GlobalModTypes.hireHeroRefreshRate, true, ModType.mult);
        return (float)(baseRefreshTime / speed);
    }

    /// <returns>how many new heroes showed up</returns>
    public int DecrementTavernTime(float duration)
    {
        // A single call with a large duration still brings only one bunch. Any overshoot below
        // zero is thrown away, because the refresh sets a fresh countdown.
        double timeLeft = TimeLeft() - duration;
        tavernFeature.metrics.SetMetricValue(MetricType.durationCurrent, timeLeft);
        if (timeLeft > 0)
        {
            return 0;
        }

        // The result is the size of the new bunch. It is 0 while the countdown is still running.
        RefreshHeroesToHire(true);
        tavernFeature.AddAlert(1, "New heroes showed up at the tavern", 30);
        GM.PopUpBox("New Heroes", "A new bunch of heroes just showed up at the tavern looking for work!", 1, Feature.tavern, "Icons/Resources/Hero");
        return GM.player.availableHeroes.Count;
    }

    public void RefreshHeroesToHire(bool resetTimer)
    {
        GM.player.availableHeroes.Clear();
        // The bunch size comes from upgrade 1's effect amount. A tavern at level 0 gets 4 heroes.
        int count = tavernBuilding.level > 0 ? Convert.ToInt32(tavernBuilding.GetBuildingUpgrade(1).effectAmount) : 4;
        for (int i = 0; i < count; i++)
        {
            Hero hero = new Hero(GM);
            hero.activity = Activities.idle;
            GM.player.availableHeroes.Add(hero);
        }
        if (resetTimer)
        {
            // When resetTimer is false, the countdown is left as it is.
            tavernFeature.metrics.SetMetricValue(MetricType.durationCurrent, GetRefreshTime());
        }
        // The old Hero objects are gone from the list, so any selection of one of them is dropped.
        selectedHero = null;
        if (isOpen)
        {
            UpdateHeroesAvailableForHirePanel();
        }
    }

    /// <returns>cumulative chances for each rarity from crappy up to the tavern's highest</returns>
    public List<double> DetermineHeroRarityOdds()
    {
        // The highest rarity is upgrade 0's effect amount, or 1 before the tavern is built. One
        // entry is returned for each rarity from 0 up to that value.
        int maxRarity = tavernBuilding != null && tavernBuilding.level > 0 ? Convert.ToInt32(tavernBuilding.GetBuildingUpgrade(0).effectAmount) : 1;
        // Each rarity is weighted as step to the power r, and the cap of 0.9 keeps every rarity
        // rarer than the one below it. With step 0.35 and a highest rarity of 1, the weights are 1
        // and 0.35, the total is 1.35, and the odds come out as 0.741 and 1.
        double step = Math.Min(0.9, 0.35 * GM.GetGlobalModValue(GlobalModTypes.heroRarity, true, ModType.mult));
        List<double> weights = new List<double>();
        double total = 0;
        for (int r = 0; r <= maxRarity; r++)
        {
            weights.Add(Math.Pow(step, r));
            total += weights[r];
        }

        List<double> odds = new List<double>();
        double running = 0;
        foreach (double w in weights)
        {
            running += w / total;
            odds.Add(running);
        }
        // The last entry is forced to exactly 1 so that rounding cannot leave a gap above the top
        // rarity.
        odds[odds.Count - 1] = 1;
        return odds;
    }

    public double GetHireCost(Hero hero)
    {
        // The cost grows 1.5× with each owned hero and with the square of the rarity's step above
        // crappy, then is divided by the hire-cost mod. With 3 heroes and a rarity one above
        // crappy: 100 × 2.25 × 4 = 900.
        return Math.Ceiling(100 * Math.Pow(1.5, GM.player.heroes.Count - 1) * Math.Pow((int)hero.heroRarity - (int)Rarity.crappy + 1, 2) / GM.GetGlobalModValue(GlobalModTypes.heroHireCost, true, ModType.mult));
    }

    public double GetThrowOutCost()
    {
        // The bought metric counts throw-outs, so the cost doubles each time: 250, 500, 1000, and
        // so on.
        return Math.Ceiling(250 * Math.Pow(2, tavernFeature.metrics.GetMetricValue(MetricType.bought)));
    }

    public void ShowTavernPanel()
    {
        if (tavernBuilding == null || tavernBuilding.level <= 0)
        {
            GM.PopUpMessage("Build the tavern first!");
            return;
        }
        // The music switches to the tavern track here. CloseTavernPanel swaps it back only if the
        // panel was open.
        BGMcontroller.Instance.SwapMusic(AudioTrack.tavern, GM.player.settings.audioVolume);
        CustomFunctions.ShowObject(GM.tavernPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        isOpen = true;
        // Opening the panel clears the new-heroes alert that DecrementTavernTime raises.
        tavernFeature.ClearAlert(1);
        barkeepChat.text = "Welcome to the tavern!  Take your pick of these fine... uh... heroes.";
        UpdateHeroesAvailableForHirePanel();

        Hint hint = GM.player.GetHint(3002);
        // The hint is marked completed right away, so it shows only on the first visit.
        if (!hint.completed)
        {
            GM.GenerateHintBox(ArrowDirection.up, -180, 120, "These heroes are available for hire.  Click one to see their details.", "Look\nHere", 90);
            hint.CompleteHint();
        }
    }

    public void CloseTavernPanel(bool instant)
    {
        if (isOpen)
        {
            BGMcontroller.Instance.SwapBack(GM.player.settings.audioVolume);
        }
        CustomFunctions.HideObject(GM.tavernPanel, instant ? 0 : 0.5f, !instant && GM.player.settings.IsEnabled(SettingType.leanTween));
        isOpen = false;
    }

    public void UpdateHeroesAvailableForHirePanel()
    {
        List<Hero> heroes = GM.player.availableHeroes;
        for (int i = 0; i < heroSlots.Length; i++)
        {
            // Slots past the end of the list are hidden. Heroes beyond the number of slots get no
            // slot.
            heroSlots[i].gameObject.SetActive(i < heroes.Count);
            if (i < heroes.Count)
            {
                heroSlots[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Avatars/" + heroes[i].avatar);
                heroSlots[i].GetComponentInChildren<TextMeshProUGUI>().text = heroes[i].name + "\n" + heroes[i].heroRarity;
            }
        }

        List<double> odds = DetermineHeroRarityOdds();
        string oddsText = "";
        for (int i = 0; i < odds.Count; i++)
        {
            // The odds list is cumulative, so each rarity's own chance is its entry minus the one
            // before it. Enum arithmetic on crappy gives the name of the i-th rarity.
            oddsText += (Rarity.crappy + i) + ": " + DisplayConversions.Percentage(odds[i] - (i == 0 ? 0 : odds[i - 1])) + "\n";
        }
        rarityOddsText.text = oddsText;
        refreshTimerText.text = DisplayConversions.FormatTime_D_H_M_S((float)TimeLeft());
        throwOutCostText.text = GetThrowOutCost().ToString("n0");
        heroCountText.text = GM.player.heroes.Count + " / " + GM.heroMgr.maxHeroes;

        // If the selected hero is still in the list, SelectHero redraws its box. Its newPick is
        // false then, so the barkeep's line stays the same.
        if (selectedHero == null || !heroes.Contains(selectedHero))
        {
            selectedHero = null;
            CustomFunctions.HideObject(selectedHeroBox.gameObject);
        }
        else
        {
            SelectHero(heroes.IndexOf(selectedHero));
        }
    }

    public void SelectHero(int index)
    {
        // An index outside the current list is ignored, which covers slots left over from a
        // smaller bunch.
        if (index < 0 || index >= GM.player.availableHeroes.Count)
        {
            return;
        }
        // The barkeep only gets a new quip when a different hero is picked, not when the same one
        // is redrawn.
        bool newPick = selectedHero != GM.player.availableHeroes[index];
        selectedHero = GM.player.availableHeroes[index];
        CustomFunctions.ShowObject(selectedHeroBox.gameObject);
        selectedHeroAvatar.sprite = Resources.Load<Sprite>("Avatars/" + selectedHero.avatar);
        selectedHeroRarity.sprite = CustomFunctions.GetRaritySprite(selectedHero.heroRarity);
        selectedHeroName.text = selectedHero.name;
        string stats = "";
        foreach (Stat stat in selectedHero.stats)
        {
            stats += stat.stat + ": " + stat.baseValue.ToString("n0") + "\n";
        }
        selectedHeroStats.text = stats;

        double cost = GetHireCost(selectedHero);
        hireCostText.text = cost.ToString("n0");
        // The button needs both enough mullets and free roster room. HireHero checks both again
        // because they can change after the box is drawn.
        hireButton.interactable = GM.player.CanAffordResource(new Resource(ResourceType.mullets, cost)) && GM.player.heroes.Count < GM.heroMgr.maxHeroes;
        if (newPick)
        {
            barkeepChat.text = RandGen.GetSelectedHeroQuip();
        }
    }

    public void HireHero()
    {
        if (selectedHero == null)
        {
            return;
        }
        if (GM.player.heroes.Count >= GM.heroMgr.maxHeroes)
        {
            GM.PopUpMessage("You have no room for more heroes!");
            return;
        }
        double cost = GetHireCost(selectedHero);
        if (!GM.player.CanAffordResource(new Resource(ResourceType.mullets, cost)))
        {
            GM.PopUpMessage("Not enough mullets!");
            return;
        }

        // The hero leaves availableHeroes and only then gets an id and hire time and joins the
        // roster. The party, talents, activities and stats are set up after it is in the roster.
        GM.player.SpendResource(ResourceType.mullets, cost);
        Hero hero = selectedHero;
        GM.player.availableHeroes.Remove(hero);
        hero.id = CustomFunctions.GetUniqueHeroID(GM.player);
        hero.hireDateTime = Epoch.Current();
        hero.activity = Activities.idle;
        GM.player.heroes.Add(hero);
        GM.heroMgr.AddHeroToParty(hero);
        hero.InitializeTalents(GM);
        hero.BuildActivityList();
        hero.UpdateModifiedStats(GM);
        GM.heroMgr.RepopulateHeroSlots();
        GM.cheevMgr.CheckCheevProgress(505, 1);
        // The tavern feature gains XP equal to a tenth of the price paid.
        tavernFeature.GainXP(cost / 10, GM, GM.heroMgr.GetParty(Activities.tavern));
        GM.PopUpBox("Hero Hired", "You hired " + hero.name + "!  Go give them something to do.", 1, Feature.tavern, "Avatars/" + hero.avatar);

        // The hired hero is no longer available, so the selection is cleared before the panel is
        // redrawn.
        selectedHero = null;
        UpdateHeroesAvailableForHirePanel();
    }

    public void TipBarkeep()
    {
        // The tip grows 10% per tavern feature level. Level 0 costs 10, and level 10 costs
        // ceil(25.94) = 26.
        double tip = Math.Ceiling(10 * Math.Pow(1.1, tavernFeature.level));
        if (!GM.player.CanAffordResource(new Resource(ResourceType.mullets, tip)))
        {
            barkeepChat.text = "No mullets, no gossip.";
            return;
        }
        GM.player.SpendResource(ResourceType.mullets, tip);
        // The rumor level is at least 1, even for a tavern feature at level 0.
        barkeepChat.text = RandGen.GetRumor(Math.Max(1, tavernFeature.level));
    }

    public void ThrowOutHeroes()
    {
        double cost = GetThrowOutCost();
        if (!GM.player.CanAffordResource(new Resource(ResourceType.mullets, cost)))
        {
            GM.PopUpMessage("Not enough mullets!");
            return;
        }
        GM.player.SpendResource(ResourceType.mullets, cost);
        // The counter goes up before the refresh, so the next throw-out costs twice as much. The
        // refresh also restarts the countdown.
        tavernFeature.metrics.UpdateMetric(MetricType.bought, 1);
        RefreshHeroesToHire(true);
        barkeepChat.text = "And stay out!  ...New ones will be in shortly.";
    }
}
