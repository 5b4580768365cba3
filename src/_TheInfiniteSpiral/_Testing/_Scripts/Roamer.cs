/*
 * Drives one clickable UI icon that drifts, spins and pulses inside a fixed rectangle and grants a
 * random reward when it is clicked. StartRoamer picks a type, either a weighted random type or one
 * passed in, sets the sprite and launches the icon from a random point. Update then moves it each
 * frame, bouncing it off the bounds, and can click it by itself when the auto-click setting is on.
 * ClickRoamer records metrics, hides the icon through StopRoamer and applies the type's effect. It
 * then posts one explore message, except for types that post their own or none. The started flag
 * is the state that links these steps: StartRoamer sets it, StopRoamer clears it, and Update does
 * nothing while it is false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Roamer : MonoBehaviour
{
    public GameManager GM;

    /// <summary>
    /// Both settings are fetched again from the player's settings on every StartRoamer call, so
    /// anything assigned here beforehand is replaced at start.
    /// </summary>
    public Setting autoClickRoamers;
    public Setting advBoostActive;

    public Image roamerImage;

    /// <summary>
    /// Set by StartRoamer and read by ClickRoamer to choose the effect, by NewVelocity for the
    /// particle speed bonus, and by Update to decide whether the roamer accelerates.
    /// </summary>
    public RoamerType type;

    /// <summary>
    /// Written only when StartRoamer is given RoamerType.random. A roamer started with an explicit
    /// type keeps the level from its previous start, and ClickRoamer uses that level for blacksmith
    /// materials, explore time and treasure.
    /// </summary>
    public int roamerLevel;

    /// <summary>
    /// Roaming bounds in the local coordinates of the image's transform. Start points are drawn
    /// inside them, and Update starts a bounce once the position is outside them.
    /// </summary>
    private readonly float roamingXmin = -724;
    private readonly float roamingXmax = 718;
    private readonly float roamingYmin = -262;
    private readonly float roamingYmax = 262;

    private float startX;
    private float startY;
    private float velocityX;
    private float velocityY;
    /// <summary>
    /// Spin in degrees per second around Z. It keeps this small starting value until the first
    /// NewVelocity call, which replaces it with a magnitude of 50–249 and a random sign.
    /// </summary>
    private float rotation3 = 1.5f;
    /// <summary>
    /// latGrow and vertGrow start opposite, so Wiggle first widens the icon while it shrinks it
    /// vertically.
    /// </summary>
    private bool latGrow = true;
    private bool vertGrow = false;
    /// <summary>
    /// Gates all of Update. StartRoamer sets it last, after everything else is ready. StopRoamer
    /// clears it, which freezes the icon where it is.
    /// </summary>
    private bool started;
    /// <summary>
    /// Set to true in ClickRoamer after StopRoamer. StartRoamer sets it back to false, which
    /// includes the resupply restart made during the click itself.
    /// </summary>
    public bool clicked = false;
    /// <summary>
    /// Grows toward .04 while a non-resupply roamer moves. It is reset only in StopRoamer, not in
    /// StartRoamer.
    /// </summary>
    private float acceleration;

    /// <summary>
    /// Shown when the chosen effect has nothing to act on: no charging artifact, no dive, no
    /// expedition, or no usable research team.
    /// </summary>
    public Sprite nope;
    public Sprite mullet;
    public Sprite monster;
    public Sprite cooldown;
    public Sprite HP;
    public Sprite particle;
    public Sprite treasure;
    public Sprite newEvent;
    public Sprite exploreSpeed;
    public Sprite buff;
    public Sprite damage;
    public Sprite fragment;
    public Sprite crate;
    public Sprite fang;
    public Sprite potion;
    public Sprite equipment;
    public Sprite blacksmith;
    public Sprite chargeArtifact;
    public Sprite garden;
    public Sprite combatRewards;
    public Sprite medTent;
    public Sprite animal;
    public Sprite banner;
    public Sprite turret;
    public Sprite totem;
    public Sprite diver;
    public Sprite research;
    public Sprite cart;


    /// <summary>
    /// Must hold at least one sprite for resupply roamers. Random.Range(0, 0) returns 0, which is
    /// then out of range for an empty array.
    /// </summary>
    public Sprite[] resupplyIcons;

    /// <summary>
    /// The auto-click timer counts up in boosted time. With a boost speed of 2, a check happens
    /// about every half real second.
    /// </summary>
    public float clickCheckInterval = 1;
    public float clickCheckTime = 0;

    // Update is called once per frame
    void Update()
    {
        // A stopped or clicked roamer neither moves nor auto-clicks until StartRoamer runs again.
        if (started)
        {
            if (autoClickRoamers.IsEnabled())
            {
                // Time.deltaTime is scaled by the explore boost speed, so a faster boost makes the
                // checks come sooner.
                clickCheckTime += Time.deltaTime * GM.player.settings.GetExploreBoostSpeed(advBoostActive.IsEnabled());
                if (clickCheckTime > clickCheckInterval)
                {
                    // Each check rolls once against .1866 and clicks only when the roll is below
                    // it. A click calls StopRoamer, which clears started, so later frames stop
                    // here.
                    if (CustomFunctions.GetRandomNumber(0, 1) < .1866)
                        ClickRoamer();
                    // The timer resets and the frame returns whether or not a click happened. On
                    // check frames the icon skips movement, rotation and wiggle.
                    clickCheckTime = 0;
                    return;
                }
            }

            Vector3 newPosition = roamerImage.transform.localPosition;

            // These factors are drawn every frame but only used when a bounce flips a velocity
            // back inward.
            float nudge1 = (float)CustomFunctions.GetRandomNumber(.85, 1.15);
            float nudge2 = (float)CustomFunctions.GetRandomNumber(.85, 1.15);

            // While the icon is outside on an axis, NewVelocity rerolls that axis on every frame
            // until the icon is back inside. Each reroll also changes the spin. If the new speed
            // already points inward it is kept as is. If it points outward it is flipped and
            // scaled by nudge1, and the other axis is scaled by nudge2. Example: x = -730 and a
            // roll of -180 with nudge1 = 1.1 gives velocityX = 198.
            if (newPosition.x < roamingXmin || newPosition.x > roamingXmax)
            {
                velocityX = NewVelocity();
                if (newPosition.x < roamingXmin && velocityX < 0)
                {
                    velocityX = Mathf.Abs(velocityX) * nudge1;
                    velocityY *= nudge2;
                }
                else if (newPosition.x > roamingXmax && velocityX > 0)
                {
                    velocityX *= -1 * nudge1;
                    velocityY *= nudge2;
                }
            }
            // Same bounce for the vertical bounds. Because both checks can run in one frame, a
            // corner hit rerolls both axes.
            if (newPosition.y < roamingYmin || newPosition.y > roamingYmax)
            {
                velocityY = NewVelocity();
                if (newPosition.y < roamingYmin && velocityY < 0)
                {
                    velocityY = Mathf.Abs(velocityY) * nudge1;
                    velocityX *= nudge2;
                }
                else if (newPosition.y > roamingYmax && velocityY > 0)
                {
                    velocityY *= -1 * nudge1;
                    velocityX *= nudge2;
                }
            }

            // The bounds are tested before this step, so one frame of movement can carry the icon
            // past a bound. The next frame then corrects it.
            newPosition.x += velocityX * Time.deltaTime;
            newPosition.y += velocityY * Time.deltaTime;

            // Acceleration is applied after the position step, so it changes speed for the next
            // frame. It is skipped while acceleration is still 0 right after a stop.
            if (acceleration > 0)
                ApplyAcceleration();
            // At .015 per second it takes about 2.7 seconds to pass the .04 cap. Resupply roamers
            // never build acceleration, so after a stop they keep a constant speed.
            if (type != RoamerType.resupplyMinigame && acceleration < .04f)
            {
                acceleration += (.015f * Time.deltaTime);
            }

            roamerImage.transform.localPosition = newPosition;
            // Space.World rotates around the world Z axis, spinning the icon in place. It turns by
            // rotation3 degrees per second.
            roamerImage.transform.Rotate(0, 0, rotation3 * Time.deltaTime, Space.World);
            // Wiggle steps by a fixed amount per frame rather than by deltaTime, so the pulse rate
            // follows the frame rate.
            Wiggle();
        }
    }

    public void StartRoamer(RoamerType whatType)
    {
        // Both settings are read fresh here, so Update's auto-click uses the player's current
        // choice.
        advBoostActive = GM.player.settings.GetSetting(SettingType.advBoostActive);
        autoClickRoamers = GM.player.settings.GetSetting(SettingType.autoClickRoamers);
        // Turns clicks back on, because StopRoamer disabled raycasts and the button.
        gameObject.GetComponent<Image>().raycastTarget = true;
        gameObject.GetComponent<Button>().interactable = true;
        if (whatType == RoamerType.random)
        {
            // The level is the map level plus a bonus for the map type: +1 for dungeon, +2 for
            // secret, +3 for tunnel, and +0 for any other type. Example: a level-5 secret map
            // gives roamerLevel 7.
            roamerLevel = GM.adventureMgr.curMap.mapLevel;

            switch (GM.adventureMgr.curMap.mapType)
            {
                case MapType.dungeon:
                    roamerLevel += 1;
                    break;
                case MapType.secret:
                    roamerLevel += 2;
                    break;
                case MapType.tunnel:
                    roamerLevel += 3;
                    break;
            }


            // This list is a weighted pool, and a type added twice takes two slots. At roamerLevel
            // 1 there are twelve slots, two for each of six types. At level 4 with blacksmith
            // unlocked there are 12 + 4 + 2 = 18.
            List<RoamerType> possibleTypes = new List<RoamerType>();
            for (int a = 0; a < 2; a++)
                possibleTypes.Add(RoamerType.HP);
            for (int a = 0; a < 2; a++)
                possibleTypes.Add(RoamerType.treasure);
            for (int a = 0; a < 2; a++)
                possibleTypes.Add(RoamerType.mullets);
            for (int a = 0; a < 2; a++)
                possibleTypes.Add(RoamerType.exploreSpeed);
            for (int a = 0; a < 2; a++)
                possibleTypes.Add(RoamerType.buff);
            for (int a = 0; a < 2; a++)
                possibleTypes.Add(RoamerType.combatRewards);

            if (roamerLevel >= 2)
            {
                possibleTypes.Add(RoamerType.monster);
                for (int a = 0; a < 2; a++)
                    possibleTypes.Add(RoamerType.mapFragment);
                possibleTypes.Add(RoamerType.damage);
            }

            if (roamerLevel >= 4)
            {
                // Feature-gated types join the pool only once the feature is unlocked. The ungated
                // type in the same tier is added regardless.
                if (GM.player.GetFeature(Feature.blacksmith).unlocked)
                {
                    possibleTypes.Add(RoamerType.blackmithMats);
                }
                possibleTypes.Add(RoamerType.cooldown);
            }

            if (roamerLevel >= 5)
            {
                if (GM.player.GetFeature(Feature.artifacts).unlocked)
                {
                    possibleTypes.Add(RoamerType.artifactCharge);
                }
                possibleTypes.Add(RoamerType.newEvent);
            }

            if (roamerLevel >= 6)
            {
                if (GM.player.GetFeature(Feature.expedition).unlocked)
                {
                    possibleTypes.Add(RoamerType.exped);
                }
                for (int a = 0; a < 2; a++)
                    possibleTypes.Add(RoamerType.material);
            }

            if (roamerLevel >= 7)
            {
                if (GM.player.GetFeature(Feature.research).unlocked)
                {
                    possibleTypes.Add(RoamerType.research);
                }
                possibleTypes.Add(RoamerType.medicalTent);
            }

            if (roamerLevel >= 8)
            {
                if (GM.player.GetFeature(Feature.dungeonDiving).unlocked)
                {
                    possibleTypes.Add(RoamerType.diver);
                }
                for (int a = 0; a < 2; a++)
                    possibleTypes.Add(RoamerType.statusEffect);
            }

            if (roamerLevel >= 9)
            {
                if (GM.player.GetFeature(Feature.garden).unlocked)
                {
                    possibleTypes.Add(RoamerType.garden);
                }
                for (int a = 0; a < 2; a++)
                    possibleTypes.Add(RoamerType.consumable);
                possibleTypes.Add(RoamerType.turret);
            }

            if (roamerLevel >= 10)
            {
                possibleTypes.Add(RoamerType.equipment);
                possibleTypes.Add(RoamerType.banner);
            }
            if (roamerLevel >= 11)
            {
                possibleTypes.Add(RoamerType.particle);
            }
            if (roamerLevel >= 12)
            {
                possibleTypes.Add(RoamerType.animal);
            }
            // This tier needs roamerLevel 99, so the random pick offers totem only on very high
            // levels.
            if (roamerLevel >= 99)
            {
                possibleTypes.Add(RoamerType.totem);
            }

            type = CustomFunctions.GetRandomItemInList(possibleTypes);
        }
        else
        {
            type = whatType;
        }

        // Maps each type to its sprite. Types without a case here, such as totem, keep whatever
        // sprite the image already had.
        switch (type)
        {
            case RoamerType.animal:
                roamerImage.sprite = animal;
                break;
            case RoamerType.banner:
                roamerImage.sprite = banner;
                break;
            case RoamerType.combatRewards:
                roamerImage.sprite = combatRewards;
                break;
            case RoamerType.cooldown:
                roamerImage.sprite = cooldown;
                break;
            case RoamerType.artifactCharge:
                roamerImage.sprite = chargeArtifact;
                break;
            case RoamerType.buff:
                roamerImage.sprite = buff;
                break;
            case RoamerType.damage:
                roamerImage.sprite = damage;
                break;
            case RoamerType.diver:
                roamerImage.sprite = diver;
                break;
            case RoamerType.exped:
                roamerImage.sprite = cart;
                break;
            case RoamerType.exploreSpeed:
                roamerImage.sprite = exploreSpeed;
                break;
            case RoamerType.garden:
                roamerImage.sprite = garden;
                break;
            case RoamerType.HP:
                roamerImage.sprite = HP;
                break;
            case RoamerType.medicalTent:
                roamerImage.sprite = medTent;
                break;
            case RoamerType.monster:
                roamerImage.sprite = monster;
                break;
            case RoamerType.mullets:
                roamerImage.sprite = mullet;
                break;
            case RoamerType.newEvent:
                roamerImage.sprite = newEvent;
                break;
            case RoamerType.particle:
                roamerImage.sprite = particle;
                break;
            case RoamerType.research:
                roamerImage.sprite = research;
                break;
            case RoamerType.treasure:
                roamerImage.sprite = treasure;
                break;
            case RoamerType.mapFragment:
                roamerImage.sprite = fragment;
                break;
            case RoamerType.consumable:
                roamerImage.sprite = crate;
                break;
            case RoamerType.material:
                roamerImage.sprite = fang;
                break;
            case RoamerType.statusEffect:
                roamerImage.sprite = potion;
                break;
            case RoamerType.turret:
                roamerImage.sprite = turret;
                break;
            case RoamerType.equipment:
                roamerImage.sprite = equipment;
                break;
            case RoamerType.blackmithMats:
                roamerImage.sprite = blacksmith;
                break;
            case RoamerType.resupplyMinigame:
                // Random.Range with ints excludes its upper bound, so this returns a valid index
                // from 0 to Length-1.
                int maxRange = resupplyIcons.Length;
                roamerImage.sprite = resupplyIcons[UnityEngine.Random.Range(0, maxRange)];
                break;
        }

        // Restores visibility, because StopRoamer sets the color to clear to hide the icon.
        roamerImage.color = Color.white;

        // Random.Range with floats includes both ends, so the start can land exactly on a bound.
        // Update only bounces when the position is strictly outside.
        startX = UnityEngine.Random.Range(roamingXmin, roamingXmax);
        startY = UnityEngine.Random.Range(roamingYmin, roamingYmax);

        Vector3 newPosition = roamerImage.transform.localPosition;
        newPosition.x = this.startX;
        newPosition.y = this.startY;
        roamerImage.transform.localPosition = newPosition;

        // Each axis gets its own random speed and sign, so launch directions vary. The second
        // call's spin is the one that sticks.
        velocityX = NewVelocity();
        velocityY = NewVelocity();
        clicked = false;
        // Set last so that Update never runs movement on a half-configured roamer.
        started = true;
    }

    public void ClickRoamer()
    {
        string desc = "";
        // Defaults to the roamer's own sprite. Cases that set no image, such as animal, banner or
        // consumable-free paths, show this in the message.
        Sprite img = roamerImage.sprite;

        Party heroes = GM.heroMgr.GetParty(Activities.adventure);
        // The default target for single-hero effects. Some cases draw their own hero from
        // adventureParty instead.
        Hero target = heroes.RandomPartyHero(false, false);


        // Disabled at once, before any other work, so a second click on the same icon is ignored.
        gameObject.GetComponent<Button>().interactable = false;

        PlotProgress findingMulletProgress = GM.player.GetPlotProgress(101);
        if (findingMulletProgress.unlocked == false)
        {
            // Shows plot progress 101 the first time any roamer is clicked, as long as it is still
            // locked.
            GM.GeneratePlotBox(findingMulletProgress.id, true, false, true);
        }

        GM.player.metrics.UpdateMetric(MetricType.roamers, 1);
        // Streak tracking: a click of the same type as roamerLast adds 1 to the streak, and a
        // different type restarts it at 1. Resupply clicks never write roamerLast or reset the
        // streak. They add to it only if roamerLast already holds the resupply value.
        if ((int)this.type == (int)GM.player.metrics.GetMetricValue(MetricType.roamerLast))
        {
            GM.player.metrics.UpdateMetric(MetricType.roamerStreak, 1);
        }
        else
        {
            if (this.type != RoamerType.resupplyMinigame)
            {
                GM.player.metrics.SetMetricValue(MetricType.roamerLast, (int)this.type);
                GM.player.metrics.SetMetricValue(MetricType.roamerStreak, 1);
            }
        }

        GM.cheevMgr.CheckCheevProgress(100100, 0);
        GM.cheevMgr.CheckCheevProgress(100090, 0);

        GM.player.quester.ApplyQuestProgress(QuestType.clickRoamers, 1);
        // Must come before the effect switch. The resupply case may call StartRoamer again, and a
        // later StopRoamer would hide the restarted icon.
        StopRoamer();
        clicked = true;

        // This is the plain map level without the map-type bonus, unlike roamerLevel. Consumable,
        // fragment, material and mullet amounts use it.
        int effectiveLevel = GM.adventureMgr.curMap.mapLevel;

        bool isMessage = false;
        // A multiplier applied to most effects below. Particles, research and newEvent ignore it.
        double globalModifier = GM.GetGlobalModValue(GlobalModTypes.roamerBoost, true, ModType.mult);
        switch (this.type)
        {
            case RoamerType.animal:
                target = GM.adventureMgr.adventureParty.RandomPartyHero(false, false);
                desc = "An animal has come to fight at your side for a bit!  " + RandGen.GetExclamation();
                // The summon strength is .6 times the modifier. Medical tents use .1, and banners
                // and turrets .6.
                CombatEffect animalEffect = new CombatEffect(CombatEffectType.summonAnimal, TargetType.self, .6 * globalModifier);
                GM.combat.combatEffects.ExececuteCombatEffect(target, animalEffect, null, null);
                break;
            case RoamerType.artifactCharge:
                ArtifactCharger chargingArtifact = GM.player.artifactory.GetRandomChargingArtifact();
                if (chargingArtifact != null)
                {
                    // The charge is 120–180 times the modifier. Without a charging artifact the
                    // player gets the nope icon and no effect.
                    float amt = (float)CustomFunctions.GetRandomNumber(120, 180) * (float)globalModifier;
                    chargingArtifact.Charge(amt, GM);
                    img = chargeArtifact;
                    desc = "One of your artifacts just got a bit of charge!  " + RandGen.GetExclamation();
                }
                else
                {
                    img = nope;
                    desc = "That would have charged an artifact, but you have none charging!  " + RandGen.GetInsult();
                }

                break;
            case RoamerType.banner:
                desc = "You found a banner just laying around!  Erect that thing and inspire your heroes!";
                target = GM.adventureMgr.adventureParty.RandomPartyHero(false, false);
                CombatEffect bannerEffect = new CombatEffect(CombatEffectType.summonBanner, TargetType.self, .6 * globalModifier);
                GM.combat.combatEffects.ExececuteCombatEffect(target, bannerEffect, null, null);
                break;
            case RoamerType.blackmithMats:
                // Another weighted pool. Lower salvage tiers get more slots, and higher tiers
                // unlock at level thresholds that skip 13, 15, 17, 19 and 21. At roamerLevel 4
                // there are 11 slots, 6 of them salvage1. At 10 there are 36. From 22 up there are
                // 50.
                List<ResourceType> blackmithCraftmats = new List<ResourceType>();
                for (int a = 0; a < 6; a++)
                    blackmithCraftmats.Add(ResourceType.salvage1);
                for (int a = 0; a < 5; a++)
                    blackmithCraftmats.Add(ResourceType.salvage2);
                if (this.roamerLevel >= 5)
                {
                    for (int a = 0; a < 5; a++)
                        blackmithCraftmats.Add(ResourceType.salvage3);
                }
                if (this.roamerLevel >= 6)
                {
                    for (int a = 0; a < 5; a++)
                        blackmithCraftmats.Add(ResourceType.salvage4);
                }
                if (this.roamerLevel >= 7)
                {
                    for (int a = 0; a < 4; a++)
                        blackmithCraftmats.Add(ResourceType.salvage5);
                }
                if (this.roamerLevel >= 8)
                {
                    for (int a = 0; a < 4; a++)
                        blackmithCraftmats.Add(ResourceType.salvage6);
                }
                if (this.roamerLevel >= 9)
                {
                    for (int a = 0; a < 4; a++)
                        blackmithCraftmats.Add(ResourceType.salvage7);
                }
                if (this.roamerLevel >= 10)
                {
                    for (int a = 0; a < 3; a++)
                        blackmithCraftmats.Add(ResourceType.salvage8);
                }
                if (this.roamerLevel >= 11)
                {
                    for (int a = 0; a < 3; a++)
                        blackmithCraftmats.Add(ResourceType.salvage9);
                }
                if (this.roamerLevel >= 12)
                {
                    for (int a = 0; a < 3; a++)
                        blackmithCraftmats.Add(ResourceType.salvage10);
                }
                if (this.roamerLevel >= 14)
                {
                    for (int a = 0; a < 2; a++)
                        blackmithCraftmats.Add(ResourceType.salvage11);
                }
                if (this.roamerLevel >= 16)
                {
                    for (int a = 0; a < 2; a++)
                        blackmithCraftmats.Add(ResourceType.salvage12);
                }
                if (this.roamerLevel >= 18)
                {
                    for (int a = 0; a < 2; a++)
                        blackmithCraftmats.Add(ResourceType.salvage13);
                }
                if (this.roamerLevel >= 20)
                {
                    blackmithCraftmats.Add(ResourceType.salvage14);
                }
                if (this.roamerLevel >= 22)
                {
                    blackmithCraftmats.Add(ResourceType.salvage15);
                }

                ResourceType rT = blackmithCraftmats[UnityEngine.Random.Range(0, blackmithCraftmats.Count)];
                // The base amount is drawn between 5 and 10 + roamerLevel. Higher tiers are then
                // scaled down, while salvage1 and salvage2 keep the full roll. Example: level 10,
                // a roll of 12 and salvage8 gives 12 × .60 = 7.2 before the modifier.
                double rA = CustomFunctions.GetRandomNumber(5, 10 + this.roamerLevel);
                switch (rT)
                {
                    case ResourceType.salvage3:
                        rA *= .95; break;
                    case ResourceType.salvage4:
                        rA *= .90; break;
                    case ResourceType.salvage5:
                        rA *= .80; break;
                    case ResourceType.salvage6:
                        rA *= .75; break;
                    case ResourceType.salvage7:
                        rA *= .70; break;
                    case ResourceType.salvage8:
                        rA *= .60; break;
                    case ResourceType.salvage9:
                        rA *= .55; break;
                    case ResourceType.salvage10:
                        rA *= .50; break;
                    case ResourceType.salvage11:
                        rA *= .45; break;
                    case ResourceType.salvage12:
                        rA *= .35; break;
                    case ResourceType.salvage13:
                        rA *= .30; break;
                    case ResourceType.salvage14:
                        rA *= .25; break;
                    case ResourceType.salvage15:
                        rA *= .20; break;
                }
                Resource drop = new Resource(rT, rA * globalModifier);
                // The icon is loaded by resource name from Resources. Resources.Load returns null
                // when no sprite exists at that path.
                img = Resources.Load<Sprite>("Icons/Resources/" + drop.type.ToString());
                desc = "+ " + drop.amount.ToString("n0") + " " + drop.DisplayName() + ". " + RandGen.GetExclamation();
                GM.player.GainResource(drop, GM);
                // Gained resources are also added to the current map's reward tally.
                GM.adventureMgr.curMap.AddToResourceRewards(drop);
                break;
            case RoamerType.buff:

                // This roll decides who gets the buff. Below .15 it goes to the whole party
                // through the player, otherwise to the single target.
                double chance = CustomFunctions.GetRandomNumber(0, 1);
                Buff randomBuff = new Buff(GlobalModTypes.random, 0, 0, 1, EffectSource.roamer, UpgradeDisplayType.xMultiplier);
                randomBuff.RandomBuff(GM, true, globalModifier);
                img = CustomFunctions.GetGlobalModIcon(randomBuff.buff);


                if (chance < 0.15f)
                {
                    GM.player.AddBuff(randomBuff, true, GM);
                    // modAmount is a multiplier, so 1 is subtracted for display. Example: 1.12
                    // shows as 12% with P0.
                    desc = "All Heroes: +" + (randomBuff.modAmount - 1).ToString("P0") + " " + CustomFunctions.GetGlobalModDescription(randomBuff.buff) + " for the next battle";
                }
                else
                {
                    target.AddBuff(randomBuff, GM);
                    desc = target.name + ": " + (randomBuff.modAmount - 1).ToString("P0") + " " + CustomFunctions.GetGlobalModDescription(randomBuff.buff) + " for the next battle";
                }

                break;

            case RoamerType.consumable:
                
                // The second argument uses integer division. Example: effectiveLevel 7 passes 3.
                ItemData randomConsumable = GM.inventoryMgr.GetRandomConsumable(effectiveLevel, (int)(effectiveLevel / 2));
                img = randomConsumable.image;
                desc = "+1 - " + RandGen.GetExclamation();
                Item gainedConsumable = new Item(randomConsumable.id, 1);
                GM.inventoryMgr.GainItem(gainedConsumable, false, Feature.library, false);

                GM.adventureMgr.curMap.metrics.UpdateMetric(MetricType.usablesDropped, 1);
                break;
            case RoamerType.combatRewards:
                double chance3 = CustomFunctions.GetRandomNumber(0, 1);
                Buff combatRewardsBuff;
                // Three bands on one roll. Below .10 it is combatRewards, from .10 to .60 it is
                // combatMullets, and the rest is combatOoze. Only the upper bounds of amount and
                // duration are multiplied by the modifier; the lower bounds stay fixed.
                if (chance3 < .10)
                {
                    combatRewardsBuff = new Buff(GlobalModTypes.combatRewards, CustomFunctions.GetRandomNumber(1.1, 1.2 * globalModifier), (float)CustomFunctions.GetRandomNumber(60, 180 * globalModifier), 0, EffectSource.roamer, UpgradeDisplayType.xMultiplier);
                }
                else if (chance3 < .60)
                {
                    combatRewardsBuff = new Buff(GlobalModTypes.combatMullets, CustomFunctions.GetRandomNumber(1.1, 1.25 * globalModifier), (float)CustomFunctions.GetRandomNumber(75, 210 * globalModifier), 0, EffectSource.roamer, UpgradeDisplayType.xMultiplier);
                }
                else
                {
                    combatRewardsBuff = new Buff(GlobalModTypes.combatOoze, CustomFunctions.GetRandomNumber(1.1, 1.22 * globalModifier), (float)CustomFunctions.GetRandomNumber(70, 200 * globalModifier), 0, EffectSource.roamer, UpgradeDisplayType.xMultiplier);
                }

                GM.player.AddBuff(combatRewardsBuff, true, GM);
                img = CustomFunctions.GetGlobalModIcon(combatRewardsBuff.buff);

                desc = "+" + (combatRewardsBuff.modAmount - 1).ToString("P0") + " " + CustomFunctions.GetGlobalModDescription(combatRewardsBuff.buff) + " for " + combatRewardsBuff.buffDuration.ToString("F0") + "s";


                break;

            case RoamerType.cooldown:

                double chance1 = CustomFunctions.GetRandomNumber(0, 1);
                // The upper bound scales with the modifier. The party-wide branch below cuts the
                // amount to a third, so .12 becomes about .04 per hero.
                double cdAmount = CustomFunctions.GetRandomNumber(.05, .15 * globalModifier);
                if (chance1 < .10)
                {
                    cdAmount *= .33;
                    foreach (Hero h in heroes.heroes)
                    {
                        h.CooldownSkill((float)cdAmount, 0, false, false);
                        // Each cooldown is mirrored in the explore UI so the displayed skill
                        // timers match the heroes.
                        GM.exploreUI.CooldownCharacterSkills(h, cdAmount);
                    }
                    desc = "Erbody had some skills cooled down - " + RandGen.GetExclamation();
                }
                else
                {
                    target.CooldownSkill((float)cdAmount, 0, false, false);
                    GM.exploreUI.CooldownCharacterSkills(target, cdAmount);
                    desc = target.name + " cooled down some skills - " + RandGen.GetExclamation();
                }

                break;

            case RoamerType.damage:


                // The hit is 15% of the target's effective max HP times the modifier. Example: 400
                // max HP at modifier 1 deals 60.
                double damage = target.GetEffectiveStat(Stats.maxHP, GM) * .15 * globalModifier;
                target.TakeDamage(damage, 2, DamageSource.roamer, GM);
                img = Resources.Load<Sprite>("Icons/battle/hitbubble2");
                desc = target.name + ": " + damage.ToString("n0") + " damage. " + RandGen.GetInsult();

                break;
            case RoamerType.diver:

                DiveInstance dive = GM.player.dungeonDivers.GetRandomDive();
                if (dive != null)
                {
                    // Dive progress is 120–180 times the modifier. With no dive the player gets
                    // the nope icon.
                    float progress = (float)CustomFunctions.GetRandomNumber(120, 180) * (float)globalModifier;
                    dive.AdvanceProgress(progress, GM);
                    desc = "You sped " + dive.hero.name + "'s dive along a little bit!  " + RandGen.GetExclamation();
                    img = diver;
                }
                else
                {
                    desc = "You have no divers to speed along the way!  " + RandGen.GetInsult();
                    img = nope;
                }

                break;

            case RoamerType.equipment:


                // The drop is picked from the current map's equipment table at the map's effective
                // level.
                Equipment newEquipment = new Equipment(GM.adventureMgr.curMap.GetData().equipDrops.GetRandomDrop(), GM, GM.adventureMgr.curMap.GetEffectiveMapLevel(false), 1, 1, 1, false);
                desc = "You found a " + newEquipment.GetData().name + " floating around! " + RandGen.GetExclamation();

                GM.inventoryMgr.GainItem(newEquipment, false, Feature.library, false);
                GM.adventureMgr.curMap.metrics.UpdateMetric(MetricType.equipmentDropped, 1);

                img = newEquipment.GetData().image;

                break;

            case RoamerType.exped:

                ExpeditionTeam exped = GM.player.expeditions.GetRandomTeam();
                // Only the team's expedition is tested for null before advancing it by 120–180
                // times the modifier.
                if (exped.expedition != null)
                {
                    exped.AdvanceExpedition((float)CustomFunctions.GetRandomNumber(120, 180) * (float)globalModifier, GM);
                    img = cart;
                    desc = "An expedition made a bit of faster progress becasue you clicked on a thing!  " + RandGen.GetExclamation();
                }
                else
                {
                    img = nope;
                    desc = "No expeditions are current running!  What a turd sandwich!";
                }
                break;
            case RoamerType.exploreSpeed:
                // Float overload, so both ends are inclusive. Example: roamerLevel 5 at modifier 1
                // gives 13–26 seconds of boost.
                float exploreTime = UnityEngine.Random.Range(13, (21 + roamerLevel) * (float)globalModifier);
                GM.adventureMgr.CheckExploreBoost(exploreTime);
                desc = "+" + exploreTime.ToString("n0") + " seconds of faster exploring - " + RandGen.GetExclamation();
                img = exploreSpeed;

                break;
            case RoamerType.garden:

                // The result is floored to a whole plant id from 1 up to the highest unlocked
                // plant.
                int plantID = Convert.ToInt16(Math.Floor(CustomFunctions.WeightedRange(1, GM.player.garden.highestUnlockedPlant, 2)));
                ResourceType plantResource = PlantData.GetPlantData(plantID).type;
                // The amount uses the player's current map level, divided by plantID × .4, so
                // later plants give less. Example: level 10, a roll of 20 and plant 5 gives 20 / 2
                // = 10. Plant 1 divides by .4, which multiplies by 2.5.
                double amount = CustomFunctions.GetRandomNumber(GM.player.maps.curMapLevel, GM.player.maps.curMapLevel * 3) / (plantID * .4) * globalModifier;
                GM.player.GainResource(plantResource, amount, GM);
                img = Resources.Load<Sprite>("Icons/Resources/" + plantResource.ToString());
                desc = "+" + amount.ToString("n0") + " - " + RandGen.GetExclamation();

                break;
            case RoamerType.HP:
                double chance2 = CustomFunctions.GetRandomNumber(0, 1);
                // Below .10 every hero heals 5–11% each. Otherwise one target heals 8–15%.
                // RestoreHpPercent's return value feeds the UI.
                if (chance2 < .10)
                {
                    foreach (Hero h in heroes.heroes)
                    {
                        double amount1 = h.RestoreHpPercent(CustomFunctions.GetRandomNumber(.05, .11) * globalModifier);
                        GM.exploreUI.HealCharacter(h, amount1);
                    }
                    desc = "All your peeps got healed some - " + RandGen.GetExclamation();
                }
                else
                {
                    double amount1 = target.RestoreHpPercent(CustomFunctions.GetRandomNumber(.08, .15) * globalModifier);
                    GM.exploreUI.HealCharacter(target, amount1);
                    desc = target.name + " got some healing action - " + RandGen.GetExclamation();
                }
                img = HP;
                break;
            case RoamerType.mapFragment:

                // The fragment count is 1 to effectiveLevel + 1, times the modifier.
                double genFragments = CustomFunctions.GetRandomNumber(1, effectiveLevel + 1) * globalModifier;
                GM.player.GainResource(ResourceType.mathFragments, genFragments, GM);
                desc = "+" + genFragments.ToString("n0") + " - " + RandGen.GetExclamation();
                img = fragment;
                GM.adventureMgr.curMap.AddToResourceRewards(new Resource(ResourceType.mathFragments, genFragments));


                break;
            case RoamerType.material:

                // The material is drawn from two levels below the current map level up to the
                // current level.
                ItemData mat = GM.inventoryMgr.GetRandomMaterial(effectiveLevel - 2, effectiveLevel, globalModifier);
                img = mat.image;
                // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
                // one. So 2.5 gives 2 and 3.5 gives 4.
                int gainAmount = Convert.ToInt32(CustomFunctions.GetRandomNumber(1, 4) * globalModifier);
                desc = "+" + gainAmount.ToString() + " - " + RandGen.GetExclamation();
                Item addMat = new Item(mat.id, gainAmount);
                GM.inventoryMgr.GainItem(addMat, false, Feature.library, false);
                GM.adventureMgr.curMap.metrics.UpdateMetric(MetricType.matsDropped, gainAmount);
                break;
            case RoamerType.medicalTent:
                desc = "You found a medical tent just laying around!  " + RandGen.GetExclamation();
                img = medTent;
                target = GM.adventureMgr.adventureParty.RandomPartyHero(false, false);
                CombatEffect healEffect = new CombatEffect(CombatEffectType.summonMedical, TargetType.self, .1 * globalModifier);
                GM.combat.combatEffects.ExececuteCombatEffect(target, healEffect, null, null);
                break;
            case RoamerType.monster:

                desc = "Monster fighting time!  " + RandGen.GetExclamation();
                img = monster;
                // The message is posted here, before the event starts, and isMessage stops a
                // second one at the end.
                GM.adventureMgr.ExploreMessage(desc, img, 2);
                GM.adventureMgr.StartEvent(EventType.enemies, (1.1 * globalModifier));
                isMessage = true;

                break;
            case RoamerType.mullets:
                // The amount grows with the square of effectiveLevel - 1. Level 1 would give 0, so
                // .75 is used instead, a factor of .5625. Example: level 5 gives 4² = 16, and a
                // roll of 12 gives 192 before the modifier.
                float mult = effectiveLevel - 1;
                if (mult == 0)
                    mult = .75f;
                double amount2 = (CustomFunctions.GetRandomNumber(9, 18) * Mathf.Pow(mult, 2) * globalModifier);
                // The return value of GainResource replaces the rolled amount, so the reward tally
                // and the message both use it.
                amount2 = GM.player.GainResource(ResourceType.mullets, amount2, GM);
                GM.adventureMgr.curMap.AddToResourceRewards(new Resource(ResourceType.mullets, amount2));
                img = mullet;
                desc = "+" + amount2.ToString("n0") + " - " + RandGen.GetExclamation();

                break;

            case RoamerType.newEvent:

                // No explore message is posted for this type, since isMessage is set and desc
                // stays empty.
                GM.adventureMgr.StartEvent(EventType.random, 1);
                isMessage = true;

                break;
            case RoamerType.particle:
                // A flat single particle that ignores roamerLevel and the modifier.
                GM.player.GainResource(ResourceType.particles, 1, GM);
                desc = "+1 - " + RandGen.GetExclamation();
                img = particle;
                break;

            case RoamerType.research:

                ResearchTeam randomTeam = GM.researchMgr.GetRandomCurrentResearchTeam();
                if (randomTeam != null)
                {
                    // Progress needs a current team that still has slurry. Its 120–180 is not
                    // scaled by the modifier.
                    if (randomTeam.GetTotalSlurry() > 0)
                    {
                        randomTeam.AdvanceResearch((float)CustomFunctions.GetRandomNumber(120, 180), false);
                        img = research;
                        desc = "One of your projects had a sudden burst of progress!  Progressalicious!";
                    }
                    else
                    {
                        img = nope;
                        desc = "A project WAS going to have a burst of progress, but the team was out of slurry!  Turds upon turds!";
                    }
                }
                else
                {
                    img = nope;
                    desc = "A project WAS going to have a burst of progress, but you are not doing any research.  What are you thinking?!";
                }

                break;
            case RoamerType.resupplyMinigame:
                // Each click takes 3 × modifier off the map's resupply timer. While time remains
                // the roamer restarts itself, which clears clicked and shows a new icon. Map types
                // other than overworld and secret change nothing but still post a message.
                switch (GM.adventureMgr.curMap.mapType)
                {
                    case MapType.overworld:
                        Overworld thisMap = GM.adventureMgr.curMap.ConvertToOverworld();
                        thisMap.resupplyTimeLeft -= (3 * (float)globalModifier);
                        if (thisMap.resupplyTimeLeft > 0)
                            StartRoamer(RoamerType.resupplyMinigame);
                        break;
                    case MapType.secret:
                        SecretMap thisMap2 = GM.adventureMgr.curMap.ConvertToHiddenMap();
                        thisMap2.resupplyTimeLeft -= 3 * (float)globalModifier;
                        if (thisMap2.resupplyTimeLeft > 0)
                            StartRoamer(RoamerType.resupplyMinigame);
                        break;
                }
                desc = RandGen.GetResupply(GM.adventureMgr.adventureParty.RandomPartyHero(false, false).name);
                int maxRange = resupplyIcons.Length;
                img = resupplyIcons[UnityEngine.Random.Range(0, maxRange)];
                break;

            case RoamerType.statusEffect:

                // The duration is 60 × modifier × 0.8–1.2 × ln(mulletude). Example: mulletude
                // about 20.1 gives ln 3, so 144–216 s at modifier 1. A mulletude of 1 gives 0, and
                // values below 1 give a negative time.
                float randomTime = (60f * (float)globalModifier * UnityEngine.Random.Range(.8f, 1.2f) * (float)Math.Log(target.GetEffectiveStat(Stats.mulletude, GM)));
                StatusEffect randomEffect = target.RandomBattleStatusEffect(true, GM, randomTime);
                img = UnityEngine.Resources.Load<Sprite>("Icons/Status/" + randomEffect.statusEffect.ToString());
                desc = "+ " + randomTime.ToString("n0") + " seconds for " + target.name + ". " + RandGen.GetExclamation();

                break;
            case RoamerType.treasure:

                // The treasure uses roamerLevel, which includes the map-type bonus, rather than
                // effectiveLevel.
                Resource gState = GM.player.GainRandomResource(GM, this.roamerLevel, globalModifier);
                img = Resources.Load<Sprite>("Icons/Resources/" + gState.type.ToString());
                desc = "+" + gState.amount.ToString("n0") + " - " + RandGen.GetExclamation();
                GM.adventureMgr.curMap.AddToResourceRewards(gState);
                break;

            case RoamerType.turret:
                desc = "You found a turret you can use!  " + RandGen.GetExclamation();
                img = turret;
                Hero thrashBuddy5 = GM.adventureMgr.adventureParty.RandomPartyHero(false, false);
                CombatEffect turretEffect = new CombatEffect(CombatEffectType.summonTurret, TargetType.self, .6 * globalModifier);
                GM.combat.combatEffects.ExececuteCombatEffect(thrashBuddy5, turretEffect, null, null);
                break;

        }
        // This is the single shared message for most types. Monster posts its own, and newEvent
        // posts none.
        if (!isMessage)
            GM.adventureMgr.ExploreMessage(desc, img, 2);
    }
    /// <summary>
    /// This makes the roamer invisible and inert without deactivating it. Raycasts are turned off
    /// as well so the clear image stops taking pointer input. The position is kept until the next
    /// StartRoamer moves it.
    /// </summary>
    public void StopRoamer()
    {
        gameObject.GetComponent<Button>().interactable = false;
        gameObject.GetComponent<Image>().raycastTarget = false;
        acceleration = 0;
        started = false;
        roamerImage.color = Color.clear;
    }

    /// <summary>
    /// This has a side effect: it also rerolls rotation3, so each bounce and each start changes the
    /// spin.
    /// </summary>
    public float NewVelocity()
    {
        rotation3 = UnityEngine.Random.Range(50, 250);
        if (CustomFunctions.GetRandomNumber(0, 1) < .5)
        {
            rotation3 *= -1;
        }
        // The int overload gives 100–249, and particle roamers move 25% faster, up to 311.25. The
        // sign is then chosen at random, so the result is never closer to zero than 100.
        float speed = UnityEngine.Random.Range(100, 250);
        if (type == RoamerType.particle)
        {
            speed = speed * 1.25f;
        }
        if (CustomFunctions.GetRandomNumber(0, 1) < .5)
        {
            speed *= -1;
        }
        return speed;
    }

    /// <summary>
    /// This adds acceleration × deltaTime to each axis's speed magnitude while keeping its
    /// direction. A velocity of exactly 0 is pushed negative.
    /// </summary>
    public void ApplyAcceleration()
    {
        if (velocityX > 0)
            velocityX += acceleration * Time.deltaTime;
        else
            velocityX -= acceleration * Time.deltaTime;

        if (velocityY > 0)
            velocityY += acceleration * Time.deltaTime;
        else
            velocityY -= acceleration * Time.deltaTime;
    }

    /// <summary>
    /// Each axis moves between about .82 and 1.18 and reverses once it crosses a limit. The step
    /// sizes differ, .025 against .022, so the width and height pulses drift out of phase.
    /// </summary>
    public void Wiggle()
    {
        Vector3 scale = roamerImage.transform.localScale;

        if (latGrow)
        {
            scale.x += .025f;
            // The check runs after the step, so the scale peaks just above 1.18 before it turns
            // back.
            if (scale.x > 1.18f)
            {
                latGrow = !latGrow;
            }
        }
        else
        {
            scale.x -= .025f;
            if (scale.x < .82f)
            {
                latGrow = !latGrow;
            }
        }

        if (vertGrow)
        {
            scale.y += .022f;
            if (scale.y > 1.18f)
            {
                vertGrow = !vertGrow;
            }
        }
        else
        {
            scale.y -= .022f;
            if (scale.y < .82f)
            {
                vertGrow = !vertGrow;
            }
        }

        // The modified copy is written back, because a Vector3 read from localScale is a copy.
        roamerImage.transform.localScale = scale;
    }
}
