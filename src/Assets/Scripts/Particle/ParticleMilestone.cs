/*
 * Represents one reward tier unlocked by owning enough particles, carrying the text shown to the
 * player and the global modifier category the reward belongs to. All the work happens in the
 * constructor: it stores the threshold, marks the tier reached when the owned count meets or
 * exceeds it, and fills the description, award message and bonus type from a fixed table keyed by
 * the exact threshold. Only values listed in that table get text and a category. Any other value
 * leaves both strings null and bonusType at the enum's default value, while reached is still
 * computed.
 */
using UnityEngine;
using System.Linq;
using TMPro;


public class ParticleMilestone
{
    /// <summary>
    /// Threshold for this tier, set by the constructor. The same number is the key that selected
    /// the table entry, so changing it afterwards does not change the description or bonus type.
    /// </summary>
    public int particlesRequired = 0;
    public string bonusDesc;
    public string awardMsg;
    /// <summary>
    /// Fixed at construction from the owned count passed in. Nothing in this class updates it
    /// later, so a tier built with too few particles stays false until outside code sets it or a
    /// new milestone is built.
    /// </summary>
    public bool reached = false;
    /// <summary>
    /// Category of global modifier this tier grants. Several tiers share
    /// GlobalModTypes.intervention, so for those tiers only bonusDesc and awardMsg tell which
    /// intervention is granted.
    /// </summary>
    public GlobalModTypes bonusType;

    /// <summary>
    /// particlesOwned is used only for the reached check and is not stored anywhere.
    /// </summary>
    public ParticleMilestone(int particlesReqd, int particlesOwned)
    {
        particlesRequired = particlesReqd;
        // The comparison is inclusive: with 100 required, owning exactly 100 marks the tier
        // reached, while 99 does not.
        if (particlesOwned >= particlesReqd)
            reached = true;
        else
            reached = false;

        // Matching is on the exact value, not a range. For example, 150 matches no case even
        // though it lies between the 100 and 200 tiers. Thresholds step by 100 up to 1000, by 250
        // from 1000 to 4000, and by 500 from 4000 to 6500, followed by a single tier at 12000.
        switch (particlesReqd)
        {
            // No numeric amount is stored here. The percentage in bonusDesc is display text only,
            // and the class records just the category through bonusType.
            case 100:
                bonusDesc = "-5% hiring hero cost";
                awardMsg = "Heroes cost 5% less to hire!  You still smell like feet, though.";
                bonusType = GlobalModTypes.heroHireCost;
                break;
            case 200:
                bonusDesc = "A new Intervention: Definite Defenzor";
                awardMsg = "You now have access to a new intervention!  Intervene wisely!";
                bonusType = GlobalModTypes.intervention;
                break;
            case 300:
                bonusDesc = "+5% construction speed";
                awardMsg = "Buildings now take 5% less time to build and upgrade!  Thank the OMEGA MULLET, those things take too long!";
                bonusType = GlobalModTypes.buildSpeed;
                break;
            case 400:
                bonusDesc = "A new Intervention: Rain of Death";
                awardMsg = "You now have access to a new intervention!  Don't waste it!";
                bonusType = GlobalModTypes.intervention;
                break;
            case 500:
                bonusDesc = "-5% blacksmith upgrade costs";
                awardMsg = "Upgrade costs at the blacksmith are now 5% less!  Better go make your junk less bad, stat!";
                bonusType = GlobalModTypes.blacksmithAllCosts;
                break;
            case 600:
                bonusDesc = "+5% Hero XP";
                awardMsg = "Your heroes now get 5% more XP from killing monsters and stuff. You are cooking with fire now!";
                bonusType = GlobalModTypes.xpHero;
                break;
            case 700:
                bonusDesc = "+5% artifact charge speed";
                awardMsg = "Artifacts take 5% less time to charge!  Happy day!!";
                bonusType = GlobalModTypes.artChargeAll;
                break;
            case 800:
                bonusDesc = "A new Intervention: Evilest Eye";
                awardMsg = "You now have access to a new intervention!  Don't let it go to your head!";
                bonusType = GlobalModTypes.intervention;
                break;
            case 900:
                bonusDesc = "+5% expedition speed";
                awardMsg = "Expedition teams will now travel 5% faster!  Better get a move on!";
                bonusType = GlobalModTypes.expedSpeed;
                break;
            case 1000:
                bonusDesc = "+5% Intervention Point recharge speed";
                awardMsg = "Your intervention points will now charge 5% faster!  Time to stick your nose in!";
                bonusType = GlobalModTypes.interventionPointRegen;
                break;
            case 1250:
                bonusDesc = "+5% research speed";
                awardMsg = "Your research efforts will now proceed 5% faster!  Get your discovery on!";
                bonusType = GlobalModTypes.researchSpeed;
                break;
            case 1500:
                bonusDesc = "A new Intervention: Instant Pre-Workout";
                awardMsg = "You now have access to a new intervention!  Do it for the right reasons!";
                bonusType = GlobalModTypes.intervention;
                break;
            case 1750:
                bonusDesc = "-5% alchemy cost";
                awardMsg = "Your alchemist can now convert resources 5% cheaper!  Neat-o cheeto!";
                bonusType = GlobalModTypes.alchAllCost;
                break;
            case 2000:
                bonusDesc = "+5% blessing duration";
                awardMsg = "Your blessings will last 5% longer!  What a blessed blessing!";
                bonusType = GlobalModTypes.blessingDuration;
                break;
            // This tier reads as a flat +100 rather than a percentage, but like the others it is
            // recorded only as a bonusType category.
            case 2250:
                bonusDesc = "+100 building space";
                awardMsg = "You can now build more building in your fortress!  Better get building!";
                bonusType = GlobalModTypes.buildingSpace;
                break;
            case 2500:
                bonusDesc = "+5% dungeon diving speed";
                awardMsg = "Your heroes will dive into dungeons faster!  Are the Olympics next?";
                bonusType = GlobalModTypes.diveSpeed;
                break;
            case 2750:
                bonusDesc = "+5% feature XP";
                awardMsg = "Now your features will get better faster!  Faster better!  Better better!  Faster faster!";
                bonusType = GlobalModTypes.xpFeature;
                break;
            case 3000:
                bonusDesc = "A new Intervention: Shockwave";
                awardMsg = "You now have access to a new intervention!  Your farts smell less bad!";
                bonusType = GlobalModTypes.intervention;
                break;
            case 3250:
                bonusDesc = "+5% study speed";
                awardMsg = "Your heroes will study in the library 5% faster!  Speed reading time!";
                bonusType = GlobalModTypes.studySpeed;
                break;
            case 3500:
                bonusDesc = "-5% infinity portal entry cost";
                awardMsg = "Now entering infinity portals costs 5% less!  What a deal!";
                bonusType = GlobalModTypes.infPortalEntryCost;
                break;
            case 3750:
                bonusDesc = "+5% quest rarity";
                awardMsg = "Now your quests have a 5% better chance to be more rare!  Legendarily good!";
                bonusType = GlobalModTypes.questRarity;
                break;
            case 4000:
                bonusDesc = "+5% bioengineering speed";
                awardMsg = "Now you discover new plants fasterer than before!  Yay plants!";
                bonusType = GlobalModTypes.gardenEngineeringSpeed;
                break;
            // This is another flat amount (+20) rather than a percentage, and it is still stored
            // only as the talentPoints category.
            case 4500:
                bonusDesc = "+20 hero talent points";
                awardMsg = "Now all heroes have more (but still barely any) talent!  Awesomely adroit!";
                bonusType = GlobalModTypes.talentPoints;
                break;
            case 5000:
                bonusDesc = "+5% faction XP";
                awardMsg = "Now your faction will gain XP slightly faster!  What the Faction?!";
                bonusType = GlobalModTypes.xpFaction;
                break;
            case 5500:
                bonusDesc = "+5% Doughjough task speed";
                awardMsg = "Now your dojo tasks will get complete a little faster!  Breadtastic!";
                bonusType = GlobalModTypes.dojoTrainSpeed;
                break;
            case 6000:
                bonusDesc = "A new Intervention: Purificationization";
                awardMsg = "You now have access to a new intervention!  You are now less ugly!";
                bonusType = GlobalModTypes.intervention;
                break;
            case 6500:
                bonusDesc = "+5% Class XP";
                awardMsg = "Now your heroes will gain class levels slightly faster!  Pretty classy!";
                bonusType = GlobalModTypes.xpClass;
                break;
            // The final tier sits far above 6500. Counts in between, such as 7000 or 10000, are
            // not thresholds and fall through to default.
            case 12000:
                bonusDesc = "A new Intervention: Avatar of Obliteration";
                awardMsg = "You now have access to a new intervention!  Holy crap this one is stronk!";
                bonusType = GlobalModTypes.intervention;
                break;
            // Unlisted thresholds keep bonusDesc and awardMsg null and leave bonusType at its
            // default, so code that displays them must handle that case.
            default:
                break;
        }
    }
}
