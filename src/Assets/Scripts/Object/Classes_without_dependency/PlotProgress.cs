/*
 * Serializable record pairing a plot point id with an unlocked flag that CompletePlotPoint sets to
 * true.
 */
using System;

[Serializable]
public class PlotProgress
{
    public int id;
    public bool unlocked;

    public PlotProgress(int id)
    {
        this.id = id;
    }

    public PlotProgress()
    {
    }

    public void CompletePlotPoint()
    {
        unlocked = true;
    }
}
