/*
 * Holds one alert's id, its text and its remaining duration, which defaults to 30 when none is
 * given.
 */
using UnityEngine;
using System;

[Serializable]
public class Alert
{
    public int id;
    public string alertText;
    public float durationLeft;

    public Alert()
    {
        
    }
    public Alert(int id, string text, float duration = 30)
    {
        this.id = id;
        alertText = text;
        durationLeft = duration;
    }

}
