/// <summary>
/// An alert's ID, text and time left, which starts at the given duration.
/// </summary>
public class Alert
{
    public Alert(int id, string alertText, float duration)
    {
        this.id = id;
        this.alertText = alertText;
        durationLeft = duration;
    }

    public int id;
    public string alertText;
    public float durationLeft;
}
