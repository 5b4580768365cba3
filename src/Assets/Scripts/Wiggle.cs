/*
 * Pulses an image's scale while wiggling is set. StartWiggling sets a countdown, Update steps the
 * scale each frame, and the scale resets to 1 when time runs out. Wiggles moves x and y between
 * minScale and maxScale, reversing each axis once it passes a bound. GrowShrink is a separate
 * uniform grow-then-shrink step that Update does not call.
 */
using UnityEngine;
using UnityEngine.UI;

public class Wiggle : MonoBehaviour
{
    public Image wiggleImage;
    public bool wiggling;
    public float durationLeft;
    public float minScale = .79f;
    public float maxScale = 1.21f;
    public float xSpeed = .05f;
    public float ySpeed = .05f;
    public bool xGrow = true;
    /// <summary>
    /// X starts growing and y starts shrinking, so by default the axes move in opposite directions.
    /// </summary>
    public bool yGrow = false;
    // Start is called before the first frame update
    void Start()
    {
        if (wiggleImage == null)
        {
            wiggleImage = GetComponent<Image>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!wiggling)
            return;

        Wiggles();

        // The countdown runs in seconds of frame time. Once it goes below zero, the scale returns
        // to 1 on x and y.
        durationLeft -= Time.deltaTime;
        if (durationLeft < 0)
        {
            wiggling = false;
            ResetImage();
        }
    }
    public void ResetImage()
    {
        Vector3 localScale = wiggleImage.transform.localScale;
        localScale.x = 1;
        localScale.y = 1;
        // Only x and y are reset; z keeps its value.
        wiggleImage.transform.localScale = localScale;
    }

    public void StartWiggling(float duration = 1)
    {
        durationLeft = duration;
        wiggling = true;
    }

    /// <summary>
    /// Stops at once without calling ResetImage, so the image keeps its current scale.
    /// </summary>
    public void StopWiggling()
    {
        durationLeft = 0;
        wiggling = false;
    }
    /// <summary>
    /// Steps are fixed amounts per frame, so the speed follows the frame rate. A bound is checked
    /// after the step, so the scale can pass it by up to one step. For example, x from 1 at 0.05
    /// per frame reaches 1.25 before reversing.
    /// </summary>
    public void Wiggles()
    {
        Vector3 localScale = wiggleImage.transform.localScale;
        if ( xGrow )
        {
            localScale.x += xSpeed;
            if (localScale.x > maxScale )
            {
                xGrow = !xGrow;
            }
        }
        else
        {
            localScale.x -= xSpeed;
            if (localScale.x < minScale)
            {
                xGrow = !xGrow;
            }
        }
        if (yGrow)
        {
            localScale.y += ySpeed;
            if (localScale.y > maxScale)
            {
                yGrow = !yGrow;
            }
        }
        else
        {
            localScale.y -= ySpeed;
            if (localScale.y < minScale)
            {
                yGrow = !yGrow;
            }
        }

        wiggleImage.transform.localScale = localScale;
    }
    /// <summary>
    /// Grows both axes by xSpeed until x passes maxScale, then shrinks them by twice that amount
    /// per call.
    /// </summary>
    public void GrowShrink()
    {
        Vector3 localScale = wiggleImage.transform.localScale;
        if ( xGrow )
        {
            localScale.x += xSpeed;
            localScale.y += xSpeed;
            if (localScale.x > maxScale )
            {
                xGrow = !xGrow;
            }
        }
        else
        {
            if (localScale.x - xSpeed * 2 < 1f)
            {
                localScale.x = 1;
                localScale.y = 1;
                wiggling = false;
            }
            localScale.x -= xSpeed * 2;
            localScale.y -= xSpeed * 2;
        }
        
        wiggleImage.transform.localScale = localScale;
    }
}
