using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the host's own scene building, as a user does, in a fresh save folder.
public static class Play
{
    /// <summary>
    /// Each call makes a new empty folder under the temp path and points the save path at it, so no
    /// test loads another test's saves. That path is shared by all tests, which is why they run one
    /// at a time.
    /// </summary>
    public static string NewSaveFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "ati-tests", Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        Application.persistentDataPath = dir;
        return dir;
    }

    public static GameManager NewGame(string username = "Tester")
    {
        NewSaveFolder();
        Scenes.Start();
        Menu title = EngineHost.Find<Menu>();
        title.usernameInput.text = username;
        title.StartNewGame();
        EngineHost.Run(1);
        return EngineHost.Find<GameManager>();
    }
}

public static class PlayExtensions
{
    // Back to the title screen (the game saves), where time may pass, then that save, the most played one, is loaded.
    public static GameManager ReloadThroughTitle(this GameManager GM, float secondsOnTitle = 1)
    {
        GM.ReturnToMainMenu();
        EngineHost.Run(secondsOnTitle);
        Menu title = EngineHost.Find<Menu>();
        // Empty save boxes have no save; of the rest, the one with the longest game time is
        // loaded.
        title.saveLoadPage.saveBoxContainer.GetComponentsInChildren<SaveGameBox>(true)
            .Where(box => box.save != null).OrderBy(box => box.save.player.gameTimer).Last().LoadSavedGame();
        EngineHost.Run(1);
        return EngineHost.Find<GameManager>();
    }

    // What the third world's second battle does when it brings workers.
    public static void UnlockWorkers(this GameManager GM)
    {
        GM.player.Unlock(Unlocks.workers);
        GM.player.fortress.workers = 3;
        GM.headerMgr.SetupOnStartup();
        GM.fortressMgr.GetBuildingSlot(500).UnlockBuilding();
        GM.fortressMgr.UpdateWorkerText();
    }
}
