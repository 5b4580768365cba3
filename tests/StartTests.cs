/*
 * Tests check that a new game starts with fixed starting resources and a single hero in the
 * adventure party. They also check that a save reloads through the title screen as the same
 * player, that time away is credited as offline progress on load, and that backups appear in the
 * load menu under their labels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewGameBeginsWithWhatStartNewGameGives()
    {
        // The name given to the new game becomes the player's username.
        GameManager GM = Play.NewGame("Bob");

        Assert.Equal("Bob", GM.player.username);
        Assert.Equal(10, GM.player.GetResource(ResourceType.mullets).amount);
        Assert.Equal(1, GM.player.GetResource(ResourceType.mullets5).amount);
        Assert.Equal(1, GM.player.GetResource(ResourceType.mullets6).amount);
        Hero starter = Assert.Single(GM.player.heroes);
        Assert.Contains(starter, GM.adventureMgr.adventureParty.heroes);
        Assert.Equal(GM.exploreGroup, GM.currentTab);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SavedGameLoadsBackTheSamePlayer()
    {
        GameManager GM = Play.NewGame("Bob");
        // The plot box is closed before anything else is changed.
        EngineHost.Find<PlotPanel>().CloseBox();
        GM.player.GainResource(ResourceType.wood, 123, GM);
        GM.player.heroes[0].level = 7;

        GameManager loaded = GM.ReloadThroughTitle();

        Assert.NotSame(GM, loaded);
        Assert.Equal("Bob", loaded.player.username);
        Assert.Equal(123, loaded.player.GetResource(ResourceType.wood).amount);
        Assert.Equal(10, loaded.player.GetResource(ResourceType.mullets).amount);
        Assert.Equal(7, Assert.Single(loaded.player.heroes).level);
        // After loading, the party holds the same hero object as the player's list.
        Assert.Same(loaded.player.heroes[0], loaded.adventureMgr.adventureParty.heroes[0]);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TimeAwayFromASaveGivesOfflineProgressOnLoad()
    {
        GameManager GM = Play.NewGame();
        EngineHost.Find<PlotPanel>().CloseBox();
        float boost = GM.player.settings.advBoostTimeLeft;

        // 3605 seconds away show as "1h".
        GameManager loaded = GM.ReloadThroughTitle(3605);

        Assert.StartsWith("You were offline for 1h", loaded.offlineTimeText.text);
        // 3605 seconds away add about 360 seconds of adventure boost, about a tenth, checked
        // between 350 and 370.
        Assert.InRange(loaded.player.settings.advBoostTimeLeft - boost, 350, 370);
        loaded.CloseOfflineProgress();
        Assert.False(loaded.offlineProgressPanel.activeSelf);

        // the only hero idles: nobody explores while away
        loaded.heroMgr.heroPanel.GetComponentsInChildren<HeroManagerSlot>()[0].ShowMyDetails();
        loaded.heroMgr.SwitchHeroDetailsPanel("activity");
        // Only shown activity boxes are searched, for the idle one.
        loaded.heroMgr.activityBoxes.First(b => b.gameObject.activeSelf && b.activity.activity == Activities.idle).SelectActivity();
        Assert.Equal(0, loaded.heroMgr.GetParty(Activities.adventure).GetPartySize());
        // 605 seconds show as "10m".
        loaded = loaded.ReloadThroughTitle(605);
        Assert.StartsWith("You were offline for 10m", loaded.offlineTimeText.text);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void BackupSavesAreListedUnderTheirLabels()
    {
        GameManager GM = Play.NewGame("Bob");
        EngineHost.Find<PlotPanel>().CloseBox();
        GM.backupSaveInputLabel.text = "mybk";
        GM.SaveBackup();
        GM.backupSaveInputLabel.text = ""; // no label: the time of the backup
        GM.SaveBackup();
        // The unlabeled backup is expected under the current epoch time, read after both saves.
        string time = GM.gameEpochTime.ToString();
        GM.ReturnToMainMenu();
        // One second of engine time is run so the main menu is built before its boxes are read.
        EngineHost.Run(1);
        SaveGameBox[] boxes = EngineHost.Find<Menu>().saveLoadPage.saveBoxContainer.GetComponentsInChildren<SaveGameBox>(true);
        // Viewing backups turns the same boxes into the backup list, so the array is read again.
        boxes.First(box => box.save != null).ViewBackupSaves();
        string[] labels = boxes.Where(box => box.save != null).Select(box => box.usernameLabel.text + " " + box.usernameText.text).ToArray();
        // Both lists are sorted, so the order of the boxes doesn't matter.
        Assert.Equal(new[] { "Backup Label: " + time, "Backup Label: mybk" }.OrderBy(l => l), labels.OrderBy(l => l));
    }
}
