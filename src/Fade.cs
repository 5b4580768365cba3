/*
 * Drives a short-lived UI effect: StartFade sets up an image, optional text and extra images for a
 * chosen FadeMode, and Update then animates them each frame until they vanish. The FadeMode switch
 * in StartFade picks the sprite, size, offset and motion values (float speeds, acceleration,
 * rotation, grow or shrink) that Update reads. Update fades alpha after an optional delay, then
 * moves, rotates and scales the object; at zero alpha it either destroys the image or calls
 * ResetFade so StartFade can reuse the object. Clickable combat fades can also be clicked
 * automatically through the player's settings, which are passed to the GameManager's combat code.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


/// <summary>
/// The float speeds are in local units per second, grow and shrink change the scale of this
/// component's own transform, and movement and rotation act on FadingImage's transform.
/// </summary>
public class Fade : MonoBehaviour
{
    public GameManager GM;

    public Setting autoClickRoamers;
    public Setting advBoostActive;

    public Image FadingImage;
    public TextMeshProUGUI fadingText;
    public Image[] extraFadingImages;

    public float timeToFade;
    public float timeUntilMoving;

    /// <summary>
    /// Set only by StartFade; Update, Grow, Click, DestroyFadeObject and ResetFade read it to
    /// choose mode-specific behaviour.
    /// </summary>
    public FadeMode fadeMode;
    public float floatUp;
    public float floatDown;
    public float floatRight;
    public float floatLeft;
    /// <summary>
    /// Added to whichever float speeds are active once per frame that they run, not per second, so
    /// motion speeds up with frame rate.
    /// </summary>
    public float moveAcceleration;
    public float growShrinkRate = 1.5f;
    public float shrinkStop = 0.1f;
    public float growStop = 2.0f;

    public bool shrink;
    public bool grow;

    public float rotateAmount;

    /// <summary>
    /// Update does nothing while this is false; StartFade sets it and reaching zero alpha clears
    /// it.
    /// </summary>
    public bool fading;
    public bool clickable;
    public float fadingDelayLeft;
    public float movingDelayLeft;

    public bool doNotDestroy = false;

    /// <summary>
    /// Accumulates boosted time for the auto-click roll; StartFade zeroes it for every new fade.
    /// </summary>
    public float clickCheckTime;
    public float clickCheckInterval = 1.0f;

    public void Awake()
    {
        // Restores full visibility and unit scale of the image, whatever state the prefab was
        // saved in.
        FadingImage.gameObject.SetActive(true);
        FadingImage.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void Update()
    {
        if (fading)
        {
            // Only clickable fades roll for auto-clicks, and only they have these two settings
            // fetched at the end of StartFade.
            if (clickable && autoClickRoamers.IsEnabled())
            {
                // The explore boost speed scales the timer, so with a multiplier of 2 the 1.0
                // second interval is reached after about 0.5 real seconds.
                clickCheckTime += Time.deltaTime * GM.player.settings.GetExploreBoostSpeed(advBoostActive.IsEnabled());
                
                if (clickCheckTime > clickCheckInterval)
                {
                    // Each interval gives a 15% chance of a click; the timer resets either way.
                    if (CustomFunctions.GetRandomNumber(0.0, 1.0) < 0.15)
                    {
                        Click();
                    }

                    clickCheckTime = 0.0f;
                    // A frame that rolls for a click skips fading, movement and scaling entirely.
                    return;
                }
            }

            // If there is some fading delay, wait for it to pass
            if (fadingDelayLeft > 0.0f)
            {
                // The fade delay does not block movement: motion below still runs during it unless
                // movingDelayLeft holds it back.
                fadingDelayLeft -= Time.deltaTime;
            }
            else
            {
                // fade out
                Color newColor = FadingImage.color;
                // Alpha drops by a fixed share per second, so with timeToFade 1.5 a fully opaque
                // image reaches zero 1.5 seconds after the delay ends.
                newColor.a -= Time.deltaTime / timeToFade;
                FadingImage.color = newColor;

                // fade out extra images
                if (extraFadingImages != null)
                {
                    foreach (Image image in extraFadingImages)
                    {
                        // Extra images copy the whole colour of FadingImage, not only its alpha,
                        // so their tint is overwritten each frame.
                        image.color = newColor;
                    }
                }

                // fade out text
                if (fadingText != null)
                {
                    // newColor is reused here, so when text exists the end-of-fade check below
                    // tests the text's alpha rather than the image's.
                    newColor = fadingText.color;
                    newColor.a -= Time.deltaTime / timeToFade;
                    fadingText.color = newColor;
                }

                // if no longer visible, delete FadingImage
                if (newColor.a <= 0.0f)
                {
                    fading = false;

                    // Objects marked doNotDestroy are kept and reset so a later StartFade can play
                    // them again.
                    if (!doNotDestroy)
                    {
                        Object.Destroy(FadingImage.gameObject);
                    }
                    else
                    {
                        ResetFade();
                    }

                    return;
                }
            }

            // Stops movement, rotation and scaling for the delay; only cheevePopupBox sets this in
            // StartFade, with 5 seconds.
            if (movingDelayLeft > 0.0f)
            {
                movingDelayLeft -= Time.deltaTime;
                return;
            }

            // move up
            if (floatUp > 0.0f)
            {
                FloatUpwards();
            }
            else if (floatDown > 0.0f)
            {
                FloatDownwards();
            }

            if (floatRight > 0.0f)
            {
                FloatRight();
            }
            else if (floatLeft > 0.0f)
            {
                FloatLeft();
            }

            // rotate
            if (rotateAmount != 0.0f)
            {
                Rotate();
            }

            // scale
            if (grow)
            {
                Grow();
            }
            else if (shrink)
            {
                Shrink();
            }
        }
    }

    /// <summary>
    /// Ends the effect at once rather than waiting for Update to reach zero alpha; popup boxes
    /// first write 2.95 into the GameManager's popUpTickTime.
    /// </summary>
    public void DestroyFadeObject()
    {
        if (fadeMode == FadeMode.popupBox)
        {
            GM.popUpTickTime = 2.95f;
        }

        Object.Destroy(FadingImage.gameObject);
    }

    /// <summary>
    /// Arms the object for a new effect; fadeDelayTime holds the fade before alpha starts dropping
    /// and timeToFade sets how long the drop takes.
    /// </summary>
    public void StartFade(GameManager GM, bool centered, FadeMode whichMode = FadeMode.none, float fadeDelayTime = 0, float timeToFade = 1.5f)
    {
        this.GM = GM;

        // Clears motion and scale values left from an earlier run; it runs before fadeMode is
        // replaced, so its combatStartGrower check sees the previous mode.
        ResetFade();

        clickCheckTime = 0.0f;

        fadeMode = whichMode;
        FadingImage.gameObject.SetActive(true);
        fading = true;
        this.timeToFade = timeToFade;
        fadingDelayLeft = fadeDelayTime;

        // Random.Range with int bounds excludes the upper bound, so randNum is 1 to 5; it picks
        // the hit bubble sprite and the text offset for hit mode.
        int randNum = Random.Range(1, 6);

        Color fadingColor;
        Vector3 fadingPosition;

        // Uncentred effects are scattered within 30 units of the parent origin on each axis; the
        // mode offsets below are added to that random spot.
        if (!centered)
        {
            fadingPosition = FadingImage.transform.localPosition;
            fadingPosition.x = Random.Range(-30.0f, 30.0f);
            fadingPosition.y = Random.Range(-30.0f, 30.0f);
            FadingImage.transform.localPosition = fadingPosition;

            // text hit
            if (fadeMode == FadeMode.hit)
            {
                if (randNum == 1)
                {
                    ModifyObjectPosition(fadingText.gameObject, -10.0f, -9.0f);
                }
                else if (randNum == 2)
                {
                    ModifyObjectPosition(fadingText.gameObject, -2.0f, -4.0f);
                }
                else if (randNum == 3)
                {
                    ModifyObjectPosition(fadingText.gameObject, -1.0f, -6.0f);
                }
                else if (randNum == 5)
                {
                    ModifyObjectPosition(fadingText.gameObject, -10.0f, -5.0f);
                }
                else if (randNum == 6)
                {
                    ModifyObjectPosition(fadingText.gameObject, -23.0f, -14.0f);
                }
            }
        }
        else
        {
            // Centred effects start at the origin with z set to 1.
            fadingPosition = new Vector3(0.0f, 0.0f, 1f);
            FadingImage.transform.localPosition = fadingPosition;
        }

        // Each case only changes the values it names; anything else keeps the defaults written by
        // ResetFade, such as a 0.9 grow or shrink rate.
        switch (fadeMode)
        {
            case FadeMode.attack:
                ModifyObjectPosition(FadingImage.gameObject, 0.0f, 100.0f);
                break;
            case FadeMode.buff:
                FadingImage.rectTransform.sizeDelta = new Vector2(70f, 70f);
                ModifyObjectPosition(FadingImage.gameObject, 30.0f, 45.0f);
                break;
            case FadeMode.canx:
                FadingImage.sprite = CustomFunctions.GetGlobalModIcon(GlobalModTypes.chanceCanx);
                FadingImage.rectTransform.sizeDelta = new Vector2(140f, 140f);
                break;
            case FadeMode.cheevePopupBox:
                ModifyObjectPosition(FadingImage.gameObject, 166f, 266f);
                // The achievement popup waits 5 seconds before both fading and rising, then climbs
                // at 15 units per second.
                floatUp = 15.0f;
                movingDelayLeft = 5.0f;
                fadingDelayLeft = 5.0f;
                break;
            case FadeMode.cleanse:
                FadingImage.sprite = Resources.Load<Sprite>("Icons/Battle/cleanse");
                fadingText.color = Color.black;
                break;
            case FadeMode.combatStartGrower:
                // Grows at 25 scale units per second until the scale passes 100.
                grow = true;
                growStop = 100.0f;
                growShrinkRate = 25.0f;
                break;
            case FadeMode.cooldownBad:
                FadingImage.sprite = Resources.Load<Sprite>("Icons/Battle/CooldownUp");
                ModifyObjectPosition(FadingImage.gameObject, 0.0f, -85.0f);
                break;
            case FadeMode.cooldownGood:
                FadingImage.sprite = Resources.Load<Sprite>("Icons/Battle/CooldownDown");
                ModifyObjectPosition(FadingImage.gameObject, 0.0f, -85.0f);
                break;
            case FadeMode.cooldownItem:
                FadingImage.sprite = Resources.Load<Sprite>("Icons/Bonuses/itemCooldown");
                ModifyObjectPosition(FadingImage.gameObject, 0.0f, -85.0f);
                break;
            case FadeMode.crit:
                FadingImage.sprite = Resources.Load<Sprite>("Icons/Battle/crit");
                fadingText.fontSize = 16f;
                growStop = 1.0f;
                growShrinkRate = 2.0f;
                grow = true;
                fadingText.color = Color.black;
                break;
            case FadeMode.dead:
                FadingImage.sprite = Resources.Load<Sprite>("Icons/Battle/dead");
                FadingImage.rectTransform.sizeDelta = new Vector2(140f, 140f);
                break;
            case FadeMode.delay:
                FadingImage.sprite = Resources.Load<Sprite>("Icons/Battle/delay");
                FadingImage.rectTransform.sizeDelta = new Vector2(140f, 140f);
                ModifyObjectPosition(fadingText.gameObject, 0.0f, -75.0f);
                break;
            case FadeMode.dodge:
                FadingImage.sprite = CustomFunctions.GetGlobalModIcon(GlobalModTypes.chanceDodge);
                floatRight = 20f;
                break;
            case FadeMode.element:
                FadingImage.rectTransform.sizeDelta = new Vector2(30f, 30f);
                grow = true;
                growShrinkRate = 2.0f;
                growStop = 3.0f;
                break;
            case FadeMode.executeCombatAttack:
                FadingImage.sprite = Resources.Load<Sprite>("Icons/Roamers/combatAttack");
                FadingImage.rectTransform.sizeDelta = new Vector2(100f, 100f);

                // Falls at 75 to 82 units per second, gaining 22 to 25 more on each frame it
                // moves.
                floatDown = (float)CustomFunctions.GetRandomNumber(75, 82);
                moveAcceleration = (float)CustomFunctions.GetRandomNumber(22, 25);
                
                fadingPosition = FadingImage.transform.localPosition;
                // These random values are offsets added to the current position, not absolute
                // coordinates, so the final spot also includes the earlier scatter.
                fadingPosition.x = Random.Range(-520.0f, 520.0f);
                fadingPosition.y = Random.Range(210.0f, 240.0f);
                ModifyObjectPosition(FadingImage.gameObject, fadingPosition.x, fadingPosition.y);

                if (CustomFunctions.GetRandomNumber(0.0, 1.0) < 0.5)
                {
                    rotateAmount = Random.Range(-240.0f, -150.0f);
                }
                else
                {
                    rotateAmount = Random.Range(150.0f, 240.0f);
                }
                
                break;
            case FadeMode.executeCombatBomb:
            case FadeMode.executeCombatDodge:
            case FadeMode.executeCombatCrit:
                if(fadeMode == FadeMode.executeCombatCrit)
                    FadingImage.sprite = Resources.Load<Sprite>("Icons/Roamers/combatCrit");
                else if(fadeMode == FadeMode.executeCombatBomb)
                    FadingImage.sprite = Resources.Load<Sprite>("Icons/Roamers/combatBomb");
                else
                    FadingImage.sprite = CustomFunctions.GetGlobalModIcon(GlobalModTypes.chanceDodge);
                FadingImage.rectTransform.sizeDelta = new Vector2(75f, 75f);
                grow = true;
                growShrinkRate = 1.0f;

                double rand = CustomFunctions.GetRandomNumber(0.0, 1.0);
                // With one roll, 40% of effects fall, 40% rise and 20% stay level; the second roll
                // splits right, left and none the same way.
                if (rand < 0.4)
                {
                    floatDown = Random.Range(30.0f, 50.0f);
                }
                else if (rand < 0.8)
                {
                    floatUp = Random.Range(30.0f, 50.0f);
                }

                rand = CustomFunctions.GetRandomNumber(0.0, 1.0);
                if (rand < 0.4)
                {
                    floatRight = Random.Range(30.0f, 50.0f);
                }
                else if (rand < 0.8)
                {
                    floatLeft = Random.Range(30.0f, 50.0f);
                }

                // Float speeds start at 30 to 50 and gain 12 to 40 on each frame they run, so
                // these effects speed up quickly.
                moveAcceleration = Random.Range(12.0f, 40.0f);


                fadingPosition = FadingImage.transform.localPosition;
                fadingPosition.x = Random.Range(-480.0f, 480.0f);
                fadingPosition.y = Random.Range(-50.0f, 50.0f);
                ModifyObjectPosition(FadingImage.gameObject, fadingPosition.x, fadingPosition.y);

                // Spin direction is a coin toss, with 90 to 180 degrees per second either way.
                if (CustomFunctions.GetRandomNumber(0.0, 1.0) < 0.5)
                {
                    rotateAmount = Random.Range(-180.0f, -90.0f);
                }
                else
                {
                    rotateAmount = Random.Range(90.0f, 180.0f);
                }
                break;
            case FadeMode.explode:
                FadingImage.sprite = Resources.Load<Sprite>("Icons/Status/explode");
                FadingImage.rectTransform.sizeDelta = new Vector2(160f, 160f);
                break;
            case FadeMode.exploreMessage:
                ModifyObjectPosition(FadingImage.gameObject, -741, -281f);
                floatUp = 18f;
                break;
            case FadeMode.heal:
                FadingImage.sprite = Resources.Load<Sprite>("Icons/Roamers/CombatHeal");
                ModifyObjectPosition(FadingImage.gameObject, 0.0f, -75.0f);
                floatUp = 20.0f;
                break;
            case FadeMode.helperAttack:
                ModifyObjectPosition(FadingImage.gameObject, 0.0f, 50.0f);
                break;
            case FadeMode.hit:
                FadingImage.sprite = Resources.Load<Sprite>("Icons/Battle/hitbubble" + randNum.ToString());
                fadingText.fontSize = 16f;
                growStop = 1.0f;
                growShrinkRate = 3.0f;
                grow = true;
                fadingText.color = Color.white;
                break;
            case FadeMode.popupBox:
                ModifyObjectPosition(FadingImage.gameObject, -640.0f, -400.0f);
                floatUp = 20.0f;
                break;
            case FadeMode.rez:
                FadingImage.sprite = CustomFunctions.GetGlobalModIcon(GlobalModTypes.speedRez);
                FadingImage.rectTransform.sizeDelta = new Vector2(140f, 140f);
                floatUp = 20.0f;
                break;
            case FadeMode.skill:
                ModifyObjectPosition(fadingText.gameObject, 0.0f, 66.0f);
                FadingImage.rectTransform.sizeDelta = new Vector2(110f, 110f);
                ModifyObjectPosition(FadingImage.gameObject, 0.0f, 24.0f);
                break;
            case FadeMode.splash:
                FadingImage.sprite = Resources.Load<Sprite>("Icons/Battle/splash");
                fadingText.color = Color.white;
                break;
            case FadeMode.stance:
                FadingImage.rectTransform.sizeDelta = new Vector2(300f, 300f);
                shrink = true;
                break;
            case FadeMode.status:
                FadingImage.rectTransform.sizeDelta = new Vector2(70f, 70f);
                ModifyObjectPosition(FadingImage.gameObject, -30.0f, 45.0f);
                break;
            case FadeMode.thorns:
                FadingImage.sprite = Resources.Load<Sprite>("Icons/Status/thorns");
                FadingImage.rectTransform.sizeDelta = new Vector2(140f, 140f);
                break;
            case FadeMode.combatAttack:
            case FadeMode.combatBomb:
            case FadeMode.combatCanx:
            case FadeMode.combatCrit:
            case FadeMode.combatDefend:
            case FadeMode.combatDelay:
            case FadeMode.combatDodge:
            case FadeMode.combatHeal:
            case FadeMode.combatSkillCooldown:
            case FadeMode.combatItemCooldown:
            case FadeMode.combatNegStatus:
            case FadeMode.combatPosStatus:
                // Modes without a dedicated sprite load one from Icons/Roamers named after the
                // enum value, so combatAttack loads Icons/Roamers/combatAttack.
                FadingImage.sprite = fadeMode == FadeMode.combatItemCooldown ? Resources.Load<Sprite>("Icons/Bonuses/itemCooldown") :
                                     fadeMode == FadeMode.combatDodge ? CustomFunctions.GetGlobalModIcon(GlobalModTypes.chanceDodge) :
                                     fadeMode == FadeMode.combatCanx ? CustomFunctions.GetGlobalModIcon(GlobalModTypes.chanceCanx) :
                                     fadeMode == FadeMode.combatPosStatus ? Resources.Load<Sprite>("Icons/Battle/buff") :
                                     fadeMode == FadeMode.combatDefend ? Resources.Load<Sprite>("Icons/Battle/defend") :
                                     Resources.Load<Sprite>("Icons/Roamers/" + whichMode.ToString());
                
                FadingImage.rectTransform.sizeDelta = new Vector2(250f, 250f);
                
                // Shrinks at the 0.9 rate from ResetFade, so from scale 1 it reaches the 0.2 stop
                // after about 0.89 seconds.
                shrink = true;
                shrinkStop = 0.2f;
                // SetCombatPosition replaces the position set above instead of offsetting it.
                SetCombatPosition();
                clickable = true;
                break;
            case FadeMode.combatAir:
            case FadeMode.combatEarth:
            case FadeMode.combatFire:
            case FadeMode.combatLightning:
            case FadeMode.combatWater:
                if (fadeMode == FadeMode.combatFire)
                {
                    FadingImage.sprite = Resources.Load<Sprite>("Icons/Elements/fire");
                }
                else if (fadeMode == FadeMode.combatAir)
                {
                    FadingImage.sprite = Resources.Load<Sprite>("Icons/Elements/air");
                }
                else if (fadeMode == FadeMode.combatEarth)
                {
                    FadingImage.sprite = Resources.Load<Sprite>("Icons/Elements/earth");
                }
                else if (fadeMode == FadeMode.combatLightning)
                {
                    FadingImage.sprite = Resources.Load<Sprite>("Icons/Elements/lightning");
                }
                else if (fadeMode == FadeMode.combatWater)
                {
                    FadingImage.sprite = Resources.Load<Sprite>("Icons/Elements/water");
                }
                FadingImage.rectTransform.sizeDelta = new Vector2(250f, 250f);
                
                shrink = true;
                shrinkStop = 0.2f;
                SetCombatPosition();
                clickable = true;
                break;
        }

        // set its alpha to 255 (visible)
        fadingColor = FadingImage.color;
        // Every fade starts fully opaque, which Update's alpha countdown relies on.
        fadingColor.a = 1.0f;
        FadingImage.color = fadingColor;

        if (extraFadingImages != null)
        {
            foreach (Image image in extraFadingImages)
            {
                image.color = fadingColor;
            }
        }

        if (fadingText != null)
        {
            fadingColor = fadingText.color;
            fadingColor.a = 1.0f;
            fadingText.color = fadingColor;
        }

        if (clickable)
        {
            // Update reads these two settings whenever the fade is clickable, so they are fetched
            // here for those fades only.
            advBoostActive = GM.player.settings.GetSetting(SettingType.advBoostActive);
            autoClickRoamers = GM.player.settings.GetSetting(SettingType.autoClickRoamers);
        }
    }

    /// <summary>
    /// Places the image at an absolute random point within 400 units across and 100 units up or
    /// down of the parent origin.
    /// </summary>
    public void SetCombatPosition()
    {
        Vector3 fadingPosition = FadingImage.transform.localPosition;
        fadingPosition.x = Random.Range(-400.0f, 400.0f);
        fadingPosition.y = Random.Range(-100.0f, 100.0f);
        FadingImage.transform.localPosition = fadingPosition;
    }

    /// <summary>
    /// Adds to the object's current local position rather than setting it.
    /// </summary>
    public void ModifyObjectPosition(GameObject obj, float x, float y)
    {
        Vector3 fadingPosition = obj.transform.localPosition;
        fadingPosition.x += x;
        fadingPosition.y += y;
        obj.transform.localPosition = fadingPosition;
    }

    /// <summary>
    /// Moves by the current speed, then raises that speed by moveAcceleration for the next frame;
    /// the three methods below work the same way on their own axes.
    /// </summary>
    public void FloatUpwards()
    {
        Vector3 fadingPosition = FadingImage.transform.localPosition;
        fadingPosition.y += floatUp * Time.deltaTime;

        floatUp += moveAcceleration;

        FadingImage.transform.localPosition = fadingPosition;
    }
    public void FloatDownwards()
    {
        Vector3 fadingPosition = FadingImage.transform.localPosition;
        fadingPosition.y -= floatDown * Time.deltaTime;

        floatDown += moveAcceleration;

        FadingImage.transform.localPosition = fadingPosition;
    }
    public void FloatRight()
    {
        Vector3 fadingPosition = FadingImage.transform.localPosition;
        fadingPosition.x += floatRight * Time.deltaTime;

        floatRight += moveAcceleration;

        FadingImage.transform.localPosition = fadingPosition;
    }
    public void FloatLeft()
    {
        Vector3 fadingPosition = FadingImage.transform.localPosition;
        fadingPosition.x -= floatLeft * Time.deltaTime;

        floatLeft += moveAcceleration;

        FadingImage.transform.localPosition = fadingPosition;
    }

    /// <summary>
    /// Shrink calls this with 0.25 when its shrink ends, so a roamer that has finished shrinking
    /// keeps drifting more slowly.
    /// </summary>
    public void ReduceMoveSpeed(float mult)
    {
        if (floatDown > 0.0f)
        {
            floatDown *= mult;
        }
        if (floatLeft > 0.0f)
        {
            floatLeft *= mult;
        }
        if (floatRight > 0.0f)
        {
            floatRight *= mult;
        }
        if (floatDown > 0.0f)
        {
            floatDown *= mult;
        }
    }

    public void Rotate()
    {
        FadingImage.transform.Rotate(0.0f, 0.0f, rotateAmount * Time.deltaTime, Space.Self);
    }

    public void Grow()
    {
        // Grows all three axes at growShrinkRate per second; the check below stops growth on the
        // first frame the x scale passes growStop.
        transform.localScale += new Vector3(growShrinkRate * Time.deltaTime, growShrinkRate * Time.deltaTime, growShrinkRate * Time.deltaTime);
        if (transform.localScale.x > growStop)
        {
            grow = false;

            if (fadeMode == FadeMode.hit)
            {
                // Hit text is set to white again when the bubble finishes growing.
                fadingText.color = Color.white;
            }
        }
    }

    public void SetScale(Transform objectToScale, float scaleToSet)
    {
        Vector3 tempscale = objectToScale.transform.localScale;
        tempscale.x = scaleToSet;
        tempscale.y = scaleToSet;
        tempscale.z = scaleToSet;
        objectToScale.transform.localScale = tempscale;
    }

    public void Shrink()
    {
        // Shrinks x and y only, leaving z unchanged, and stops once x drops below shrinkStop.
        transform.localScale -= new Vector3(growShrinkRate * Time.deltaTime, growShrinkRate * Time.deltaTime, 0.0f);
        if (transform.localScale.x < shrinkStop)
        {
            shrink = false;

            ReduceMoveSpeed(0.25f);
        }
    }

    public void Click()
    {
        // Auto-clicks from Update and any direct calls reach combat only for fades that StartFade
        // marked clickable.
        if (clickable)
        {
            GM.combat.ClickCombatRoamer(this, fadeMode);
        }
    }

    public void ResetFade()
    {
        floatUp = 0.0f;
        floatDown = 0.0f;
        floatRight = 0.0f;
        floatLeft = 0.0f;
        moveAcceleration = 0.0f;
        shrink = false;
        grow = false;
        growShrinkRate = 0.9f;
        shrinkStop = 0.1f;
        growStop = 2.0f;
        rotateAmount = 0.0f;
        // With fading cleared, Update leaves the object idle until StartFade runs again; the fade
        // and move delays are not touched here.
        fading = false;
        clickable = false;

        if (fadeMode == FadeMode.combatStartGrower)
        {
            // A grower that is being reset goes back to zero scale so it can grow from nothing
            // next time.
            SetScale(transform, 0.0f);
        }
    }
}
