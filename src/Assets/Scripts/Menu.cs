/*
 * Runs the title scene. Start sets a default volume once per run and lists the saves. StartNewGame
 * fills DataStorage for a fresh game and arms a short delay, and Update counts that delay down and
 * then loads scene 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

// The title scene: new game, the saves on disk, volume and the skip-offline flag, then the game scene.
public class Menu : MonoBehaviour
{
    public double gameEpochTime;
    public Image loadingImage;
    public float loadDelayTime;
    public SaveLoadPage saveLoadPage;
    public TMP_InputField usernameInput;
    public TextMeshProUGUI messageText;

    static bool volumeSet; // the volume last set stays through the title; 0.5 until one is set

    void Start()
    {
        // The clock starts from the current epoch and Update advances it by frame time, so no
        // clock re-read is needed while the title stays open.
        gameEpochTime = Epoch.Current();
        if (!volumeSet) { DataStorage.Volume = 0.5f; volumeSet = true; }
        saveLoadPage.LoadSaveBoxes();
    }

    void Update()
    {
        gameEpochTime += Time.deltaTime;

        // A positive delay means a load is pending; the scene loads on the frame the delay reaches
        // 0 or below.
        if (loadDelayTime > 0)
        {
            loadDelayTime -= Time.deltaTime;

            if (loadDelayTime <= 0)
                SceneManager.LoadScene(2);
        }
    }

    public void StartNewGame()
    {
        string username = usernameInput.text.Trim();

        // Names that are empty after trimming, or that hold a character not allowed in file names,
        // are rejected.
        if (username == "" || username.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
        {
            messageText.text = "Please enter a valid name";
            return;
        }

        DataStorage.Username = username;
        DataStorage.StarterHero = new Hero(null, true);
        DataStorage.Save = null;
        DataStorage.TimeStamp = gameEpochTime;
        CustomFunctions.ShowObject(loadingImage.gameObject, 0.4f);
        // The delay lets the loading image start showing before Update loads the scene.
        loadDelayTime = .5f;
    }

    public void ChangeVolume(float volume)
    {
        DataStorage.Volume = volume;
        if (BGMcontroller.Instance != null)
            BGMcontroller.Instance.ChangeVolume(volume);
    }

    public void ToggleSkipOfflineTime(bool skip)
    {
        DataStorage.SkipOfflineTime = skip;
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
