/*
 * Holds the data for two kinds of pop-up notice: a titled message with an importance value and an
 * image given as a resource path or a sprite, and a short message with a sprite and a fade delay.
 */
using UnityEngine;

public class PopUpMessage
{
    public string title;
    public string message;
    public int importance;
    public string customImage;
    public Sprite customSprite;

    public PopUpMessage(string title, string message, int importance, string customImage = "Icons/UI/exclamation", Sprite customSprite = null)
    {
        this.title = title;
        this.message = message;
        this.importance = importance;
        this.customImage = customImage;
        this.customSprite = customSprite;
    }
}

public class ExplorePopUpMessage
{
    public string message;
    public float delayUntilFade;
    public Sprite customImage;
    public ExplorePopUpMessage(string message, Sprite customImage = null, float delayUntilFade = 2f)
    {
        // A null sprite is replaced with the sprite loaded from the same Resources path that
        // PopUpMessage uses as its default image.
        if (customImage == null)
        {   
            this.customImage = Resources.Load<Sprite>("Icons/UI/exclamation");
        }
        else
        {
            this.customImage = customImage;
        }
        this.message = message;
        this.delayUntilFade = delayUntilFade;
    }
}
