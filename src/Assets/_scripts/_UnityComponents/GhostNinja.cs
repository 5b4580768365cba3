/*
 * A short-lived floating image that drifts and fades on a fixed tick and, when clicked, moves the
 * player's wipeout timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class GhostNinja : MonoBehaviour
{
    public GameManager GM;

    private Image ghostNinja;
    private Button button;
    public Sprite angelWings;
    public Sprite deadImage;
    public float x_vel;
    public float y_vel;
    public float timeToFade;
    public string mode; // subtract, add

    private float tickTime;
    private readonly float tickPeriod = 0.05f;

    void Start()
    {
        ghostNinja = GetComponent<Image>();
        button = GetComponent<Button>();

        // Below 0.16 (about 16%) gives the angel wings image and subtract mode; above 0.88 (about
        // 12%) gives the dead image and add mode. Anything in between keeps the existing image,
        // mode and button state.
        float chance = Random.Range(0f, 1f);

        if (chance < 0.16) // Lucky!
        {
            ghostNinja.sprite = angelWings;
            mode = "subtract";
            button.interactable = true;
        }
        else if (chance > 0.88f) // Unlucky!
        {
            ghostNinja.sprite = deadImage;
            mode = "add";
            button.interactable = true;
        }

        x_vel = Random.Range(-10f, 10f);
        y_vel = Random.Range(0.1f, 10f);
        timeToFade = Random.Range(1.5f, 6f);
    }

    void Update()
    {

        tickTime += Time.deltaTime;

        // Runs once 0.05 seconds have built up. Alpha drops by the built-up time over timeToFade,
        // so with timeToFade 2, each 0.05 tick removes 0.025. Movement is per tick, not per
        // second.
        if (tickTime >= tickPeriod)
        {
            Color c = ghostNinja.color;
            c.a -= tickTime / timeToFade;
            ghostNinja.color = c;

            if (c.a <= 0)
            {
                Destroy(ghostNinja.gameObject);
            }

            Vector3 pos = ghostNinja.transform.localPosition;
            pos.y += y_vel;
            pos.x += x_vel;
            ghostNinja.transform.localPosition = pos;

            tickTime = 0;
        }
    }

    public void ClickMe()
    {
        if (mode == "add")
        {
            GM.player.wipeoutTimer += 5;
        }
        else if (mode == "subtract")
        {
            GM.player.wipeoutTimer -= 20f;
        }

        // At zero or below, the wipeout panel is hidden and the adventure setup is rerun.
        if (GM.player.wipeoutTimer <= 0)
        {
            CustomFunctions.HideObject(GM.adventureMgr.wipeoutPanel.gameObject, 0.25f, GM.player.settings.IsEnabled(SettingType.leanTween));
            GM.adventureMgr.SetUpOnStartup();
        }

        Destroy(ghostNinja.gameObject);
    }

 }
