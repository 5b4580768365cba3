/*
 * Drives the overview tab. It fills a fixed set of feature alert boxes from the player's features
 * and keeps a list of general alerts keyed by an integer id. It mirrors those alerts onto a row of
 * images and sets their tooltip text. While the overview tab is the current tab, Update refreshes
 * the boxes and alerts every few seconds, and ActivateTab refreshes them at once along with the
 * progress counters. It also opens a plot review panel with one button per plot entry, and a
 * shared text box whose header and body depend on a string key.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System.Linq;

public class OverviewManager : MonoBehaviour
{
    public GameManager GM;

    //feature Info boxes
    public Transform featureBoxesContainer;
    /// <summary>
    /// Filled in Awake from the container's children in hierarchy order, so the fixed indices 0 to
    /// 16 used in SetupOnStartup depend on that child order.
    /// </summary>
    public FeatureAlertBox[] featureBoxes;

    /// <summary>
    /// Image i shows the general alert whose id is i, so an alert whose id is at or past this
    /// array's length is never displayed.
    /// </summary>
    public Transform[] generalAlertImages;
    [Header("Overview Tab")]
    public List<string> savedPopUpList = new List<string>();
    /// <summary>
    /// Holds at most one entry per id, because AddGeneralAlert updates an existing entry instead of
    /// adding a second one.
    /// </summary>
    public List<Alert> generalAlerts = new List<Alert>();

    public GameObject overviewBox;
    public TextMeshProUGUI overviewTextbox;
    public TextMeshProUGUI overviewTextboxHeader;

    public TextMeshProUGUI ATfragmentText;
    public TextMeshProUGUI DoDText;
    public int NPCsUnlocked;

    public GameObject plotReviewPanel;
    public Transform plotButtonBox;
    public GameObject plotButtonPrefab;

    private readonly float refreshPeriod = 5f;
    /// <summary>
    /// Starts at 3 rather than 0, so the first timed refresh comes about 2 seconds after the
    /// overview tab first becomes current; after that it comes every 5 seconds.
    /// </summary>
    private float refreshTime = 3f;

    private void Awake()
    {
        // GetComponentsInChildren skips inactive children by default, so every box must be active
        // at Awake or the indices in SetupOnStartup shift.
        featureBoxes = featureBoxesContainer.GetComponentsInChildren<FeatureAlertBox>();
    }

    private void Start()
    {
        // A zero duration closes both panels instantly when the scene starts.
        CustomFunctions.HideObject(plotReviewPanel, 0f);
        CustomFunctions.HideObject(overviewBox, 0f);
    }

    /// <summary>
    /// Binds each box to one feature by a fixed index, so it needs at least 17 boxes and a loaded
    /// GM.player. It then refreshes at once, so the tab is correct before the first timed refresh.
    /// </summary>
    public void SetupOnStartup()
    {
        featureBoxes[0].LoadFeature(GM.player.GetFeature(Feature.fortress));
        featureBoxes[1].LoadFeature(GM.player.GetFeature(Feature.tavern));
        featureBoxes[2].LoadFeature(GM.player.GetFeature(Feature.quests));
        featureBoxes[3].LoadFeature(GM.player.GetFeature(Feature.blacksmith));
        featureBoxes[4].LoadFeature(GM.player.GetFeature(Feature.alchemy));
        featureBoxes[5].LoadFeature(GM.player.GetFeature(Feature.armory));
        featureBoxes[6].LoadFeature(GM.player.GetFeature(Feature.artifacts));
        featureBoxes[7].LoadFeature(GM.player.GetFeature(Feature.bazaar));
        featureBoxes[8].LoadFeature(GM.player.GetFeature(Feature.apothecary));
        featureBoxes[9].LoadFeature(GM.player.GetFeature(Feature.expedition));
        featureBoxes[10].LoadFeature(GM.player.GetFeature(Feature.research));
        featureBoxes[11].LoadFeature(GM.player.GetFeature(Feature.blessings));
        featureBoxes[12].LoadFeature(GM.player.GetFeature(Feature.dungeonDiving));
        featureBoxes[13].LoadFeature(GM.player.GetFeature(Feature.library));
        featureBoxes[14].LoadFeature(GM.player.GetFeature(Feature.garden));
        featureBoxes[15].LoadFeature(GM.player.GetFeature(Feature.dojo));
        featureBoxes[16].LoadFeature(GM.player.GetFeature(Feature.relics));

        UpdateFeatureExpBars();
        UpdateGeneralAlerts();
    }

    private void Update()
    {
        // The timer only advances while the overview tab is shown, so time spent on other tabs
        // does not count toward the next refresh.
        if (GM.currentTab == GM.overviewGroup)
        {
            refreshTime += Time.deltaTime;
            if (refreshTime > refreshPeriod)
            {
                UpdateFeatureExpBars();
                UpdateGeneralAlerts();
                // Reset to 0 rather than reduced by the period, so any frame time past 5 seconds
                // is dropped.
                refreshTime = 0f;
            }
        }
    }

    /// <summary>
    /// Does the same refresh as the timer, plus the progress counters, which the timer never
    /// updates. It also switches the music to the overview track.
    /// </summary>
    public void ActivateTab()
    {
        UpdateFeatureExpBars();
        UpdateGeneralAlerts();
        UpdateOverviewProgress();

        BGMcontroller.Instance.SwapMusic(AudioTrack.overview, GM.player.settings.audioVolume);
    }

    /// <summary>
    /// Works as an upsert by id. An existing alert with the same id gets the new text and its
    /// duration reset (30 by default); otherwise a new alert is appended. The images only change on
    /// the next UpdateGeneralAlerts.
    /// </summary>
    public void AddGeneralAlert(int id, string text, float duration = 30f)
    {
        foreach (Alert alert in generalAlerts)
        {
            if (alert.id == id)
            {
                alert.alertText = text;
                alert.durationLeft = duration;
                return;
            }
        }
        generalAlerts.Add(new Alert(id, text, duration));
    }

    /// <summary>
    /// Removes the first alert with this id; an unknown id does nothing.
    /// </summary>
    public void ClearGeneralAlert(int id)
    {
        Alert a = generalAlerts.Find(alert => alert.id == id);
        if (a != null)
        {
            generalAlerts.Remove(a);
        }
    }

    /// <summary>
    /// Returns null when no alert has this id, which UpdateGeneralAlerts treats as hiding the
    /// image.
    /// </summary>
    public Alert GetGeneralAlert(int id)
    {
        return generalAlerts.Find(alert => alert.id == id);
    }

    public void UpdateFeatureExpBars()
    {
        foreach (FeatureAlertBox o in featureBoxes)
        {
            o.UpdateXpBar();
            o.UpdateAlerts();
        }
    }

    /// <summary>
    /// Creates one button per plot progress entry on every call, and ClosePlotBoxPanel destroys
    /// them. Calling the two in pairs therefore leaves exactly one set on screen.
    /// </summary>
    public void ShowPlotBoxPanel()
    {
        CustomFunctions.ShowObject(plotReviewPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));

        foreach (PlotProgress p in GM.player.plotProgress)
        {
            GameObject newPlotSlot = GeneratePlotButtonPrefab();
            newPlotSlot.GetComponent<PlotButtonSlot>().SetUpButton(p, GM);
        }
    }

    public void ClosePlotBoxPanel()
    {
        CustomFunctions.HideObject(plotReviewPanel, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
        // GetComponentsInChildren<Transform> also returns the container's own Transform, so the
        // check below keeps the container and destroys only what sits under it.
        foreach (Transform button in plotButtonBox.GetComponentsInChildren<Transform>())
        {
            if (button != plotButtonBox.transform)
            {
                Destroy(button.gameObject);
            }
        }
    }

    /// <summary>
    /// Reparents with worldPositionStays false, so the instantiated position and rotation are kept
    /// as local values under the button box.
    /// </summary>
    public GameObject GeneratePlotButtonPrefab()
    {
        Vector3 temp = new Vector3(0f, 0f, 1f);
        GameObject n = Instantiate(plotButtonPrefab, temp, Quaternion.identity);
        n.transform.SetParent(plotButtonBox.transform, false);
        return n;
    }

    /// <summary>
    /// Shows the shared text box, then fills the header and body by key: "popups", "thanks",
    /// "devNotes" or "globalBonuses". Any other key shows the box with whatever text it held
    /// before.
    /// </summary>
    public void ShowOverviewTextBox(string which)
    {
        CustomFunctions.ShowObject(overviewBox, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));

        if (which == "popups")
        {
            overviewTextboxHeader.text = "Last 20 Popups";

            StringBuilder sb = new StringBuilder();

            // Reverse<string> with an explicit type argument calls LINQ's Enumerable.Reverse. It
            // yields a reversed sequence and leaves savedPopUpList unchanged, unlike the in-place
            // List.Reverse, so the last entry prints first.
            foreach (var s in savedPopUpList.Reverse<string>())
            {
                sb.AppendLine(s).AppendLine();
            }
            overviewTextbox.text = sb.ToString();
        }
        else if (which == "thanks")
        {
            overviewTextboxHeader.text = "Special Thanks";
            overviewTextbox.text = "ContributorOne - Co-creator of the original Awesome Theory in 2007.  Responsible for much of the lore and original ideas.\n\nContributorTwo - Early Awesome Theory contributor.  Created many art concepts and assets like Mr. Barfy and others.\n\nTesterA, TesterB, TesterC & TesterD - earliest testers and idea generation/discussion people.\n\nTesterE - found 10x more bugs than anyone else (maybe more).\n\nHumble Bundle - almost all of my art assets came from here at very good prices.\n\ngame-icons.net - A decent chunk of the more simple icons I use came from here, an awesome site.";
        }
        else if (which == "devNotes")
        {
            overviewTextboxHeader.text = "Developer Notes";
            overviewTextbox.text = "Currently, the web version will only save for a single person and starting a new game or clearing your cache will wipe out your game.  You can download your save file, but you can't upload it back to the web.  So you can only use this file to continue on the standalone version.  Cloud saving exists on the standalone build but is limited to once a day for now - the purpose is for catastrophic loss prevention.\n\nI have broken saves several times in the past, but I hope to not have to do that again until perhaps before the first real release.  Fingers crossed!\n\nA note on AI - I have used some AI generated images in places.  It is not my first choice - I've bought asset bundles, but sometimes nothing I have will suffice.  My intent is to replace all AI generated images with licensed work by a human if this game ever makes me any money\n\nThere are debug functions available via a button in the settings screen to speed things up.  Feel free to use for testing purposes.\n\nI'm looking forward to your feedback!  Use the Discord button below to join my server and tell me how much the game sucks!";
        }
        else if (which == "globalBonuses")
        {
            // Builds one line per modifier. Mods of type none are skipped, the multiplier shows
            // only above 1, the additive part shows only above 0, and a mod with neither is left
            // out.
            StringBuilder sb = new StringBuilder();

            foreach (GlobalModifier gm in GM.globalMods)
            {
                if (gm.modifier != GlobalModTypes.none)
                {
                    string modName = CustomFunctions.GetGlobalModDescription(gm.modifier);

                    string modTotal = "";
                    // For example, a mult of 1.5 with an add of 10 gives the multiplier text, a
                    // space and "+10", then the description. A mult of 1 with an add of 0 adds no
                    // line.
                    if (gm.GetMultValue(false, GM) > 1d)
                    {
                        modTotal += DisplayConversions.Xmult(gm.GetMultValue(false, GM), 2) + " ";
                    }
                    if (gm.GetAddValue(false, GM) > 0d)
                    {
                        modTotal += "+" + gm.GetAddValue(false, GM).ToString();
                    }

                    if (modTotal != "")
                    {
                        sb.AppendLine(modTotal + " " + modName);
                    }

                }   
            }

            overviewTextboxHeader.text = "Global Modifier Bonus Summary";
            overviewTextbox.text = sb.ToString();
        }
    }

    /// <summary>
    /// Walks the images by index and shows image i only if an alert with id i exists. The alert
    /// text goes into the tooltip table under the image's GameObject name, which is the key a
    /// PopupHolder passes to DisplayInfo on hover.
    /// </summary>
    public void UpdateGeneralAlerts()
    {
        int i = 0;
        foreach (Transform p in generalAlertImages)
        {
            Alert a = GetGeneralAlert(i);
            if (a == null)
            {
                p.gameObject.SetActive(false);
            }
            else
            {
                p.gameObject.SetActive(true);
                GM.tooltipPopup.tooltips[p.name] = a.alertText;
            }
            i++;
        }
    }

    /// <summary>
    /// The fragment counter is set to a fixed string. The NPC counter is read after DisplayNPCs
    /// runs.
    /// </summary>
    public void UpdateOverviewProgress()
    {
        //Fragments of Aether
        ATfragmentText.text = "0 / 42";
        //Do not Disturb
        GM.heroMgr.DisplayNPCs();
        // A local with the field's name; the field itself is not changed. For example, a field
        // value of 5 and 3 heroes shows "8 / 69".
        int NPCsUnlocked = this.NPCsUnlocked + GM.player.heroes.Count;
        DoDText.text = NPCsUnlocked.ToString("n0") + " / 69";
    }

    public void HideOverviewTextBox()
    {
        CustomFunctions.HideObject(overviewBox, 0.5f, GM.player.settings.IsEnabled(SettingType.leanTween));
    }
}


