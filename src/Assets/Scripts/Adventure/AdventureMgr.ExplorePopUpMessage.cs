/// <summary>
/// Holds one exploration pop-up: its message text, an image to show with it, and the delay before
/// it fades.
/// </summary>
public class ExplorePopUpMessage
{
    public string message;
    public Sprite customImage;
    public float delayUntilFade;
    public ExplorePopUpMessage(string message, Sprite image, float delayUntilFade)
    {
        this.message = message;
        this.customImage = image;
        this.delayUntilFade = delayUntilFade;

    }
}
