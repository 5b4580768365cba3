using UnityEngine;

// The scenes that the game loads, numbered as its SceneManager.LoadScene calls mean them. The scene files are not
// written: each builder makes the scene's root object, and the engine stand-in fills its serialized fields.
public static class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterScene(0, "_preload", () =>
        {
            EngineHost.Spawn<BGMcontroller>("__App").gameObject.AddComponent<DDOL>();
        });
        EngineHost.RegisterScene(1, "Title", () => EngineHost.Spawn<Menu>("Menu"));
        EngineHost.RegisterScene(2, "Game", () =>
        {
            EngineHost.Spawn<GameManager>("GameManager");
            // the objects that the code looks up by name (GameObject.Find)
            EngineHost.Spawn<UnityEngine.UI.Image>("ChangeAvatarImage");
            EngineHost.Spawn<UnityEngine.UI.Image>("Hero Detail Image");
            EngineHost.Spawn<TMPro.TextMeshProUGUI>("Hero Name");
        });
    }

    // Starts the game as Unity does: the first scene in the build.
    public static void Start()
    {
        EngineHost.Reset();
        Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        EngineHost.Frame();
    }
}
