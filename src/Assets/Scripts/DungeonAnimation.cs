/*
 * Animates a dungeon party icon on a UI Image, one sprite at a time. Update moves to the next
 * sprite in currentSpriteList every spritePerFrame calls. ChangeAction swaps the list by direction
 * code, or pauses on the idle sprite. The loop, destroyOnEnd and hideOnEnd flags decide what
 * happens at the end of the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DungeonAnimation : MonoBehaviour
{
    public List<Sprite> currentSpriteList = new List<Sprite>();
    public List<Sprite> walkNorth = new List<Sprite>();
    public List<Sprite> walkEast = new List<Sprite>();
    public List<Sprite> walkSouth = new List<Sprite>();
    public List<Sprite> walkWest = new List<Sprite>();
    public Sprite idle;
    public Sprite tent;
    public int spritePerFrame;
    public bool destroyOnEnd;
    public bool hideOnEnd;
    public bool loop = true;
    public bool paused;
    private int index;
    private Image image;
    private int frame;

    void Awake()
    {
        image = GetComponent<Image>();
        currentSpriteList = walkNorth;
        // Awake overrides any inspector value, so each sprite is held for three Update calls.
        spritePerFrame = 3;
    }

    void Update()
    {
        if (paused == true)
        {
            return;
        }

        if (loop == false)
        {
            // A non-looping animation stops here once index has passed the last sprite.
            if (index == currentSpriteList.Count)
            {
                return;
            }
        }

        frame++;

        // With spritePerFrame at 3, the sprite changes on every third Update call.
        if (frame < spritePerFrame)
        {
            return;
        }

        image.sprite = currentSpriteList[index];
        frame = 0;
        index++;

        if (index >= currentSpriteList.Count)
        {
            if (loop == true)
            {
                index = 0;
            }

            if (destroyOnEnd == true)
            {
                Destroy(gameObject);
            }

            if (hideOnEnd == true)
            {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Direction codes match the door flags: 1 north, 2 east, 4 south, 8 west, and 0 idle. Any
    /// other code keeps the current list but still restarts it from its first sprite.
    /// </summary>
    public void ChangeAction(int direction)
    {
        switch (direction)
        {
            case 0:
                Pause();
                image.sprite = idle;
                break;
            case 1:
                Unpause();
                currentSpriteList = walkNorth;
                break;
            case 2:
                Unpause();
                currentSpriteList = walkEast;
                break;
            case 4:
                Unpause();
                currentSpriteList = walkSouth;
                break;
            case 8:
                Unpause();
                currentSpriteList = walkWest;
                break;
        }
        if (direction != 0) image.sprite = currentSpriteList[0];
        index = 0;
        frame = 0;
    }

    public void Pause()
    {
        paused = true;
    }

    public void Unpause()
    {
        paused = false;
        // Presetting frame to 6 lets the next Update change sprite at once whenever spritePerFrame
        // is 7 or less. ChangeAction resets frame to 0 right after calling this.
        frame = 6;
    }

    public void Restart()
    {
        index = 0;
        frame = 0;
        paused = false;
    }

    public void SetTentMode()
    {
        image.sprite = tent;
    }

    public void SetWalkMode()
    {
        image.sprite = idle;
    }
}
