/*
 * Animates an Image by stepping through the current sprite list, one sprite every spritePerFrame
 * rendered frames, so the speed follows the frame rate rather than time. Playback starts on
 * sprites. ChangeAction switches to a named list and restarts it; an unknown name blanks the image
 * and pauses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Plays a list of sprites on an Image, one frame every spritePerFrame frames; actions switch the list.
public class ImageAnimation : MonoBehaviour
{
    public List<Sprite> sprites = new List<Sprite>();
    public List<Sprite> idle = new List<Sprite>();
    public List<Sprite> walk = new List<Sprite>();
    public List<Sprite> run = new List<Sprite>();
    public List<Sprite> prep = new List<Sprite>();
    public List<Sprite> grow = new List<Sprite>();
    public List<Sprite> engineer = new List<Sprite>();
    public int spritePerFrame = 6;
    public bool loop = true;
    public bool hideOnEnd;
    public bool paused;
    private List<Sprite> currentSpriteList;
    private int index;
    private int frame;
    private Image image;

    void Awake()
    {
        image = GetComponent<Image>();
        currentSpriteList = sprites;
    }

    void Update()
    {
        // Without loop, playback stops once index passes the end, and the last sprite stays on
        // screen.
        if (paused || currentSpriteList.Count == 0 || (!loop && index >= currentSpriteList.Count))
        {
            return;
        }

        frame++;
        if (frame < spritePerFrame)
        {
            return;
        }

        image.sprite = currentSpriteList[index];
        frame = 0;
        index++;
        if (index >= currentSpriteList.Count)
        {
            if (loop) index = 0;
            // hideOnEnd deactivates the object at the end of the list even when loop is set.
            if (hideOnEnd) gameObject.SetActive(false);
        }
    }

    public void ChangeAction(string action)
    {
        currentSpriteList = action switch
        {
            "idle" => idle, "walk" => walk, "run" => run, "prep" => prep, "grow" => grow, "engineer" => engineer, _ => null
        };
        if (currentSpriteList == null)
        {
            // An empty list, instead of null, keeps the Count check in Update from failing while
            // the image is blanked.
            currentSpriteList = new List<Sprite>();
            image.color = Color.clear;
            Pause();
            return;
        }
        image.color = Color.white;
        Restart();
    }

    public void Pause()
    {
        paused = true;
    }

    public void Unpause()
    {
        paused = false;
    }

    public void Restart()
    {
        index = 0;
        // Setting frame to spritePerFrame makes the very next Update show the first sprite instead
        // of waiting a full step.
        frame = spritePerFrame;
        paused = false;
    }
}
