/*
 * Shows one resource's amount in a UI box that hides itself until the resource has ever been
 * gained. AssignResource binds the resource and may force the box to stay visible. Update polls
 * the amount every updateFrequency seconds. HideThis sets that interval to zero, so a hidden box
 * stops polling. ShowThis turns it back on. HideThis does nothing while the box is marked
 * non-hideable.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ResourceBox : MonoBehaviour
{
    public GameManager GM;
    public Resource resource;
    public Image image;
    public Image frame;
    public TextMeshProUGUI text;
    public Button button;
    public float updateFrequency;
    private float tickTime;

    /// <summary>
    /// hideable false turns HideThis into a no-op; only a forced AssignResource sets it false.
    /// </summary>
    private bool hidden = true;
    private bool hideable = true;

    private bool showEvenIfNeverGained;

    private void Start()
    {

        text.text = "0";
    }

    public void Update()
    {
        // An interval of zero or less turns polling off; HideThis relies on this to stop hidden
        // boxes from updating.
        if (updateFrequency <= 0) return;

        tickTime += Time.deltaTime;

        if (tickTime > updateFrequency)
        {
            UpdateAmountDisplayed();
            tickTime = 0;
        }
    }

    public void AssignResource(Resource res, float updateFreq = 0.5f, bool makeSureThisShows = false)
    {
        ShowThis(updateFreq);
        showEvenIfNeverGained = makeSureThisShows;

        // Forcing display also keeps HideThis from hiding the box, even while the amount is zero.
        if (makeSureThisShows)
        {
            hideable = false;
        }
        else
        {
            hideable = true;
        }

        resource = res;
        image.color = Color.white;
        image.sprite = CustomFunctions.GetResourceSprite(resource.type);
        image.name = resource.type.ToString();
        UpdateAmountDisplayed();
    }

    public void ClearResource()
    {
        // hideable is reset before HideThis so that a forced box can still be hidden once cleared.
        resource = null;
        text.text = "";
        hideable = true;
        HideThis();
    }

    public void UpdateAmountDisplayed()
    {
        if (resource == null)
        {
            HideThis();
            return;
        }

        // Never-gained resources hide unless forced: gainedAllTime of 0 hides, 1 passes.
        if (resource.gainedAllTime <= 0 && showEvenIfNeverGained == false)
        {
            HideThis();
            return;
        }

        // Market credits show as soon as this point is reached, even at an amount of zero.
        if (resource.type == ResourceType.marketCredits)
        {
            ShowThis(updateFrequency);
            text.text = DisplayConversions.Display_KMBT(resource.amount);
            return;
        }

        // Other resources re-show only when hidden and above zero; otherwise the text updates
        // without changing visibility.
        if (hidden == true && resource.amount > 0)
        {
            ShowThis(updateFrequency);
        }
        text.text = DisplayConversions.Display_KMBT(resource.amount);
    }

    public void HideThis()
    {
        if (hideable == false)
        {
            return;
        }
        CustomFunctions.HideObject(this.gameObject, 0, false);
        updateFrequency = 0;
        hidden = true;
    }

    public void ShowThis(float updateFreq)
    {
        CustomFunctions.ShowObject(this.gameObject, 0, false);
        updateFrequency = updateFreq;
        hidden = false;
    }
}
