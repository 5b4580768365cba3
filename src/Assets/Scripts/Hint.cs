using System;

/// <summary>
/// A one-time hint, shown until it is completed
/// </summary>
[Serializable]
public class Hint
{
    public int id;
    public bool completed;

    public Hint()
    {
    }

    public Hint(int id)
    {
        this.id = id;
    }

    public void CompleteHint()
    {
        completed = true;
    }
}
