/*
 * Builds artifact definitions. One static method takes an integer id and switches on it. The
 * matching case fills a new ArtifactData with text, an icon sprite loaded through Unity's
 * Resources.Load, bonus settings, charge settings, a level cap, a color list, and a list of
 * per-level UpgradeCost entries, then returns it. Each call allocates fresh objects, so a caller
 * can change the returned record without affecting later lookups. Ids that have no case reach the
 * default branch, which logs a console message and returns null, so callers must check for null
 * before reading any field.
 */
using UnityEngine;
using System.Collections.Generic;


public partial class ArtifactDB
{

    /// <summary>
    /// Resolves an id to its definition with a single switch and keeps no cache or static state;
    /// the only variable shared between statements is the local up. Every branch but default ends
    /// in a return, so no case falls through into the next. Example: GetArtifactData(94) returns a
    /// record with maxLevel 10 and nine UpgradeCost entries, for levels 2 through 10, while
    /// GetArtifactData(95) matches no label, logs, and returns null.
    /// </summary>
    public static ArtifactData GetArtifactData(int id)
    {
        // One scratch variable is reused for every cost row. Reassigning it after Add is harmless:
        // each new UpgradeCost is a separate object, and the list already holds a reference to the
        // previous one, so later assignments never overwrite rows that have been added.
        UpgradeCost up;

        // All case sections share a single declaration space in C#, so each case gives its record
        // a distinct local name (a1, a2 and so on). Reusing a name in two cases would not compile.
        // When adding a case, pick a new local name and end the case with its own return.
        switch (id) {
            // Each level here costs exactly one resource, and the resource type changes from level
            // to level; no item costs are set.
            case 80:
		        ArtifactData a1 = new ArtifactData();
		
		        // The id is written as a literal equal to the case label. Some later cases assign
		        // the parameter id instead; since a case runs only when id equals its label, both
		        // forms store the same number.
		        a1.id = 80;
		        a1.name = "BRAINZ!";
		        a1.desc = "This brain is alive somehow, and it whispers to you in your mind about making the right decisions during events in dungeons.  Nothing weird about any of this.";


		        // The path is a literal and must be edited together with the case label if the id
		        // changes. Resources.Load returns null when no Sprite exists at that path under a
		        // Resources folder, so icon can end up null without the lookup throwing.
		        a1.icon = Resources.Load<Sprite>("Icons/Artifacts/80");

		        // Together, the five bonus fields describe the effect as data: baseBonus 1,
		        // modType mult, an additive method, and a step of .04. The same base, mode and
		        // step also appear for ids 90, 100, 103, 116 and 151.
		        a1.bonusType = GlobalModTypes.dungeonEventSuccess;
		        a1.baseBonus = 1;
                a1.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a1.modType = ModType.mult;
		        a1.bonusIncreaseMethod = IncreaseType.additive;
		        a1.perLevelIncrease = .04;
	
		        // Every case in this switch sets decayRate to 0 explicitly rather than relying on
		        // the field's initial value.
		        a1.decayRate = 0;

		        // A first-level charge of 5 is the lowest in the switch and is shared only with id
		        // 90; the step of 3f is stored as a float literal.
		        a1.chargeForFirstLevel = 5;
		        a1.chargeIncreaseMethod = IncreaseType.additive;
		        a1.chargeIncreaseAmount = 3f;

		        // Cost rows below run from level 2 through level 20, one per level, so the last
		        // row lines up with this cap of 20.
		        a1.maxLevel = 20;
		        a1.colors = new List<ArtifactColor> {ArtifactColor.red, ArtifactColor.blue, ArtifactColor.black};

		        // The list is created before the first Add. Without this line, every Add below
		        // would run against whatever upgradeCosts held after construction.
		        a1.upgradeCosts = new List<UpgradeCost>();

		        // The integer given to UpgradeCost counts up from 2 in every case. No row is built
		        // for 1, so the first level carries no cost entry in this table.
		        up = new UpgradeCost(2);
		        // Only resourceCost is assigned in this case. itemCost keeps whatever the
		        // UpgradeCost constructor gives it.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 10000)};
		        a1.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.wood, 12000)};
		        a1.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.ore, 14000)};
		        a1.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.gems, 16000)};
		        a1.upgradeCosts.Add(up);

		        up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.runestones, 18000)};
		        a1.upgradeCosts.Add(up);

                // Levels 2 through 7 step the amount by 2000 per level (10000, 12000 ... 20000)
                // while rotating through a different base material each time.
                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.prints, 20000)};
		        a1.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        // From level 8 onward the amounts no longer follow the 2000 step. Each level names
		        // a different, rarer resource with its own quantity, such as 1000 here and 500 at
		        // level 10.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.turds, 1000)};
		        a1.upgradeCosts.Add(up);

		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.marketCredits, 2000)};
		        a1.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mathFragments, 500)};
		        a1.upgradeCosts.Add(up);

                up = new UpgradeCost(11);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.QuestCrest, 10)};
		        a1.upgradeCosts.Add(up);

		        up = new UpgradeCost(12);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.ooze, 2500)};
		        a1.upgradeCosts.Add(up);

		        up = new UpgradeCost(13);

		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 10000)};
		        a1.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(14);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 1100)};
		        a1.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(15);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 125)};
		        a1.upgradeCosts.Add(up);

                up = new UpgradeCost(16);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.turds2, 500)};
		        a1.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(17);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.salvage10, 200)};
		        a1.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(18);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.airship4, 250)};
		        a1.upgradeCosts.Add(up);

		        up = new UpgradeCost(19);
		        // garden27 is also required by id 550 at level 28, so stock of this resource is
		        // shared by upgrades of both artifacts.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.garden27, 500)};
		        a1.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(20);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets5, 100)};
		        a1.upgradeCosts.Add(up);


                // Returns the freshly built record. Nothing about it is kept in this class, so the
                // next call for 80 builds a new one.
                return a1;
            // Mullets scale each level. Two extra tiers join as the levels rise: mullets5 from
            // level 3 and item costs from level 7.
            case 90:
                ArtifactData a2 = new ArtifactData();
		
		        // The literal 90 must stay equal to the case label and to the icon path below; all
		        // three are written separately.
		        a2.id = 90;
		        a2.name = "Wild Warthoggy Bank of Ballerness";
		        a2.desc = "This magical money container increases your mullet gain form all sources, of course.";



		        a2.icon = Resources.Load<Sprite>("Icons/Artifacts/90");

		        // Same base, mode and .04 step as id 80, but applied to a different bonusType.
		        a2.bonusType = GlobalModTypes.allMullets;
		        a2.baseBonus = 1;
                a2.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a2.modType = ModType.mult;
		        a2.bonusIncreaseMethod = IncreaseType.additive;
		        a2.perLevelIncrease = .04;
	
		        a2.decayRate = 0;

		        a2.chargeForFirstLevel = 5;
		        a2.chargeIncreaseMethod = IncreaseType.additive;
		        a2.chargeIncreaseAmount = 3f;

		        // Rows run from level 2 to level 12, eleven in all, matching this cap.
		        a2.maxLevel = 12;
		        a2.colors = new List<ArtifactColor> {ArtifactColor.red, ArtifactColor.blue, ArtifactColor.purple};

		        a2.upgradeCosts = new List<UpgradeCost>();

		        // Level 2 is the only row that asks for mullets alone. Every later row adds
		        // mullets5, which grows by 5 per level from 5 at level 3 to 50 at level 12.
		        up = new UpgradeCost(2);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 5000)};
		        a2.upgradeCosts.Add(up);

                // The mullets amounts climb 10000, 25000, 50000, 75000, 100000 and then by 25000
                // per level until 200000 at level 11, ending at 250000 at level 12.
                up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 10000), new Resource(ResourceType.mullets5, 5)};
		        a2.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 25000), new Resource(ResourceType.mullets5, 10)};
		        a2.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 50000), new Resource(ResourceType.mullets5, 15)};
		        a2.upgradeCosts.Add(up);

		        up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 75000), new Resource(ResourceType.mullets5, 20)};
		        a2.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 100000), new Resource(ResourceType.mullets5, 25)};
                // Item costs start here. Item ids are not explained in this code; each is given
                // with a count, and the count is 2 at odd levels and 5 at even levels.
                up.itemCost = new List<Item>{new Item(1400, 2)};
		        a2.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 125000), new Resource(ResourceType.mullets5, 30)};
		        up.itemCost = new List<Item>{new Item(1400, 5)};
		        a2.upgradeCosts.Add(up);

		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 150000), new Resource(ResourceType.mullets5, 35)};
                // The item id advances once every two levels (1400 for levels 7 and 8, 1401 for 9
                // and 10, 1402 for 11 and 12), with the count alternating 2 then 5.
                up.itemCost = new List<Item>{new Item(1401, 2)};
		        a2.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 175000), new Resource(ResourceType.mullets5, 40)};
		        up.itemCost = new List<Item>{new Item(1401, 5)};
		        a2.upgradeCosts.Add(up);

                up = new UpgradeCost(11);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 200000), new Resource(ResourceType.mullets5, 45)};
                up.itemCost = new List<Item>{new Item(1402, 2)};
		        a2.upgradeCosts.Add(up);

		        up = new UpgradeCost(12);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 250000), new Resource(ResourceType.mullets5, 50)};
		        up.itemCost = new List<Item>{new Item(1402, 5)};
		        a2.upgradeCosts.Add(up);


                // Returns the finished record for id 90.
                return a2;
            // This is a flat-mode artifact. The base is 0, and every cost row pairs mullets with
            // five of one item.
            case 94:
                ArtifactData a3 = new ArtifactData();
		
		        a3.id = 94;
		        a3.name = "Six Demon Bag";
		        a3.desc = "This bag makes it so you can store more materials in your inventory.  Don't worry, these are nice demons that just want to help.  They don't eat materials to power up to take over the Universe or anything.";



		        a3.icon = Resources.Load<Sprite>("Icons/Artifacts/94");

		        // For a flat modType the base is 0 rather than 1, and the step is a whole number
		        // (2), unlike the fractional steps of the multiplier cases.
		        a3.bonusType = GlobalModTypes.materialSlot;
                a3.baseBonus = 0;
                a3.modType = ModType.flat;
                a3.upgDisplayType = UpgradeDisplayType.flat;
		        a3.bonusIncreaseMethod = IncreaseType.additive;
		        a3.perLevelIncrease = 2;
	
		        a3.decayRate = 0;

		        // The first-level charge is 8 and the additive step is 5f.
		        a3.chargeForFirstLevel = 8;
		        a3.chargeIncreaseMethod = IncreaseType.additive;
		        a3.chargeIncreaseAmount = 5f;

		        // Rows run from level 2 to level 10, nine entries, matching this cap.
		        a3.maxLevel = 10;
		        a3.colors = new List<ArtifactColor> {ArtifactColor.red, ArtifactColor.blue, ArtifactColor.orange};

		        a3.upgradeCosts = new List<UpgradeCost>();

		        // Every row in this case sets both resourceCost and itemCost, and the item count
		        // is always 5.
		        up = new UpgradeCost(2);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 10000)};
                up.itemCost = new List<Item>{new Item(10100, 5)};
		        a3.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 20000)};
                // From level 3 the item id rises by 100 per level, from 80200 at level 3 to 80900
                // at level 10. Level 2 uses a separate id, 10100.
                up.itemCost = new List<Item>{new Item(80200, 5)};
		        a3.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 30000)};
                up.itemCost = new List<Item>{new Item(80300, 5)};
		        a3.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 40000)};
                up.itemCost = new List<Item>{new Item(80400, 5)};
		        a3.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 50000)};
                up.itemCost = new List<Item>{new Item(80500, 5)};
		        a3.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 60000)};
                up.itemCost = new List<Item>{new Item(80600, 5)};
		        a3.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 70000)};
                up.itemCost = new List<Item>{new Item(80700, 5)};
		        a3.upgradeCosts.Add(up);

		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 80000)};
                up.itemCost = new List<Item>{new Item(80800, 5)};
		        a3.upgradeCosts.Add(up);
		
		        // Mullets rise by 10000 per level through level 9 (80000), then by 20000 to reach
		        // 100000 at level 10.
		        up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 100000)};
		        up.itemCost = new List<Item>{new Item(80900, 5)};
		        a3.upgradeCosts.Add(up);

                // Returns the finished record for id 94.
                return a3;
            // Costs start with mullets alone and add more resource kinds as levels rise, up to
            // three per row.
            case 100:
                ArtifactData a4 = new ArtifactData();
		
		        a4.id = 100;
		        a4.name = "Jade Jar of Beast Blood";
		        a4.desc = "This strange jar is leaking some sort of freaky blood and yet never gets empty.  You can tell that just being around it makes you able to smash stuff better.";



		        a4.icon = Resources.Load<Sprite>("Icons/Artifacts/100");

		        // Same base, mode and .04 step as id 80, applied to a different bonusType.
		        a4.bonusType = GlobalModTypes.damageRegular;
		        a4.baseBonus = 1;
                a4.modType = ModType.mult;
                a4.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a4.bonusIncreaseMethod = IncreaseType.additive;
		        a4.perLevelIncrease = .04;
	
		        a4.decayRate = 0;

		        // A first-level charge of 7 with a 3.5f additive step.
		        a4.chargeForFirstLevel = 7;
		        a4.chargeIncreaseMethod = IncreaseType.additive;
		        a4.chargeIncreaseAmount = 3.5f;

		        a4.maxLevel = 10;
		        a4.colors = new List<ArtifactColor> {ArtifactColor.red, ArtifactColor.blue, ArtifactColor.green};

		        a4.upgradeCosts = new List<UpgradeCost>();

		        // Levels 2 to 4 cost mullets only (10000, 25000, 50000). Level 5 adds wood.
		        up = new UpgradeCost(2);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 10000)};
		        a4.upgradeCosts.Add(up);

                up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 25000)};
		        a4.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 50000)};
		        a4.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 75000), new Resource(ResourceType.wood, 5000)};
		        a4.upgradeCosts.Add(up);

		        up = new UpgradeCost(6);
		        // From level 6 each row adds a base material at 10000 and its tier-2 form at 100,
		        // rotating wood, ore, gems, runestones, prints over levels 6 to 10.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 100000), new Resource(ResourceType.wood, 10000), new Resource(ResourceType.wood2, 100)};
		        a4.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 150000), new Resource(ResourceType.ore, 10000), new Resource(ResourceType.ore2, 100)};
		        a4.upgradeCosts.Add(up);

		        up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 200000), new Resource(ResourceType.gems, 10000), new Resource(ResourceType.gems2, 100)};
		        a4.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 250000), new Resource(ResourceType.runestones, 10000), new Resource(ResourceType.runestones2, 100)};
		        a4.upgradeCosts.Add(up);

                // The last row needs 300000 mullets. Mullets grow by 50000 per level from level 6
                // onward (100000, 150000 ... 300000).
                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 300000), new Resource(ResourceType.prints, 10000), new Resource(ResourceType.prints2, 100)};
		        a4.upgradeCosts.Add(up);

                // Returns the finished record for id 100.
                return a4;
            // Shares its numbers with id 102: base 1.025, step .025, charge 9 plus 3.5, cap 10,
            // and an identical cost table. The two differ in bonusType, colors and text.
            case 101:
                ArtifactData a5 = new ArtifactData();
		
		        a5.id = 101;
		        a5.name = "Curious Creepy Celtic Chimpanzee Crest";
		        a5.desc = "This crest exudes an aura of protection, like the creepy chimpanzee on it will chuck poop at anything that tries to damage you... so you get damaged less, but only by regular attacks!";



		        a5.icon = Resources.Load<Sprite>("Icons/Artifacts/101");

		        a5.bonusType = GlobalModTypes.defendRegular;
		        // The base is 1.025 rather than 1, and the step is .025, so base and step are
		        // equal here. Ids 102 and 110 use the same pair.
		        a5.baseBonus = 1.025;
                a5.modType = ModType.mult;
                a5.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a5.bonusIncreaseMethod = IncreaseType.additive;
		        a5.perLevelIncrease = .025;
	
		        a5.decayRate = 0;

		        // Charge 9 with step 3.5f, identical to id 102.
		        a5.chargeForFirstLevel = 9;
		        a5.chargeIncreaseMethod = IncreaseType.additive;
		        a5.chargeIncreaseAmount = 3.5f;

		        a5.maxLevel = 10;
		        a5.colors = new List<ArtifactColor> {ArtifactColor.red, ArtifactColor.blue, ArtifactColor.white};

		        a5.upgradeCosts = new List<UpgradeCost>();

		        // The cost table from here to the return is written out again verbatim under id
		        // 102. The two are separate list literals, so a change to one does not reach the
		        // other.
		        up = new UpgradeCost(2);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 25000)};
		        a5.upgradeCosts.Add(up);

                up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 50000)};
		        a5.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 75000), new Resource(ResourceType.wood, 5000)};
		        a5.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 100000), new Resource(ResourceType.ore, 5000)};
		        a5.upgradeCosts.Add(up);

		        // Mullets5 appears from level 6 and rises by 5 per level (5 at level 6, up to 25
		        // at level 10).
		        up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 150000), new Resource(ResourceType.gems, 5000), new Resource(ResourceType.mullets5, 5)};
		        a5.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 200000), new Resource(ResourceType.runestones, 5000), new Resource(ResourceType.wood2, 250), new Resource(ResourceType.mullets5, 10)};
		        a5.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 250000), new Resource(ResourceType.prints, 5000), new Resource(ResourceType.ore2, 250), new Resource(ResourceType.mullets5, 15)};
		        a5.upgradeCosts.Add(up);

                up = new UpgradeCost(9);
		        // Level 9 is the first row with six resources, spread over two lines. The
		        // collection initializer simply continues onto the next line.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 300000), new Resource(ResourceType.wood, 10000), new Resource(ResourceType.ore, 10000), 
                    new Resource(ResourceType.gems, 10000), new Resource(ResourceType.gems2, 500), new Resource(ResourceType.mullets5, 20)};
		        a5.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 400000), new Resource(ResourceType.runestones, 10000), new Resource(ResourceType.prints, 10000), 
                    new Resource(ResourceType.prints2, 250), new Resource(ResourceType.turds, 500), new Resource(ResourceType.mullets5, 25)};
		        a5.upgradeCosts.Add(up);

                // Returns the finished record for id 101.
                return a5;
            // The numbers and cost table match id 101. Only bonusType, colors and text differ.
            case 102:
                ArtifactData a6 = new ArtifactData();
		
		        a6.id = 102;
		        a6.name = "Mysterious Mutant Mayan Monkey Medallion";
		        a6.desc = "This medallion exudes an aura of protection, like the mutant monkey on it will chuck poop at anything that tries to damage you... so you get damaged less, but only by skills!";



		        a6.icon = Resources.Load<Sprite>("Icons/Artifacts/102");

		        // Uses a different bonusType from id 101 while keeping the same 1.025 base and
		        // .025 step.
		        a6.bonusType = GlobalModTypes.defendSkill;
		        a6.baseBonus = 1.025;
                a6.modType = ModType.mult;
                a6.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a6.bonusIncreaseMethod = IncreaseType.additive;
		        a6.perLevelIncrease = .025;
	
		        a6.decayRate = 0;

		        a6.chargeForFirstLevel = 9;
		        a6.chargeIncreaseMethod = IncreaseType.additive;
		        a6.chargeIncreaseAmount = 3.5f;

		        a6.maxLevel = 10;
		        // This color list is the main data difference from id 101 apart from bonusType and
		        // text.
		        a6.colors = new List<ArtifactColor> {ArtifactColor.green, ArtifactColor.yellow, ArtifactColor.orange};

		        a6.upgradeCosts = new List<UpgradeCost>();

		        // Identical to id 101's rows from here on. Edit both cases together if the two
		        // tables are meant to stay matched.
		        up = new UpgradeCost(2);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 25000)};
		        a6.upgradeCosts.Add(up);

                up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 50000)};
		        a6.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 75000), new Resource(ResourceType.wood, 5000)};
		        a6.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 100000), new Resource(ResourceType.ore, 5000)};
		        a6.upgradeCosts.Add(up);

		        up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 150000), new Resource(ResourceType.gems, 5000), new Resource(ResourceType.mullets5, 5)};
		        a6.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 200000), new Resource(ResourceType.runestones, 5000), new Resource(ResourceType.wood2, 250), new Resource(ResourceType.mullets5, 10)};
		        a6.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 250000), new Resource(ResourceType.prints, 5000), new Resource(ResourceType.ore2, 250), new Resource(ResourceType.mullets5, 15)};
		        a6.upgradeCosts.Add(up);

                up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 300000), new Resource(ResourceType.wood, 10000), new Resource(ResourceType.ore, 10000), 
                    new Resource(ResourceType.gems, 10000), new Resource(ResourceType.gems2, 500), new Resource(ResourceType.mullets5, 20)};
		        a6.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 400000), new Resource(ResourceType.runestones, 10000), new Resource(ResourceType.prints, 10000), 
                    new Resource(ResourceType.prints2, 250), new Resource(ResourceType.turds, 500), new Resource(ResourceType.mullets5, 25)};
		        a6.upgradeCosts.Add(up);

                // Returns the finished record for id 102.
                return a6;
            // Each level costs 5000 of a different resource plus mullets5, and mullets5 grows by 5
            // per level.
            case 103:
                ArtifactData a7 = new ArtifactData();
		
		        a7.id = 103;
		        a7.name = "Divine Scroll of Training";
		        a7.desc = "This magical scroll will infuse the minds of your foremen with super smartness to help them train faster";



		        a7.icon = Resources.Load<Sprite>("Icons/Artifacts/103");

		        // Same base, mode and .04 step as id 80, applied to a different bonusType.
		        a7.bonusType = GlobalModTypes.foremanLearnSpeed;
		        a7.baseBonus = 1;
                a7.modType = ModType.mult;
                a7.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a7.bonusIncreaseMethod = IncreaseType.additive;
		        a7.perLevelIncrease = .04;
	
		        a7.decayRate = 0;

		        // A first-level charge of 9 with a 4.5f additive step.
		        a7.chargeForFirstLevel = 9;
		        a7.chargeIncreaseMethod = IncreaseType.additive;
		        a7.chargeIncreaseAmount = 4.5f;

		        // Rows run from level 2 to level 16, fifteen entries, matching this cap.
		        a7.maxLevel = 16;
		        a7.colors = new List<ArtifactColor> {ArtifactColor.red, ArtifactColor.blue, ArtifactColor.white};

		        a7.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // The mullets5 amount is 5 × (level − 1): 5 at level 2, 40 at level 9, 75 at level
		        // 16.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 5000), new Resource(ResourceType.mullets5, 5)};
		        a7.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.wood, 5000), new Resource(ResourceType.mullets5, 10)};
		        a7.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.ore, 5000), new Resource(ResourceType.mullets5, 15)};
		        a7.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.gems, 5000), new Resource(ResourceType.mullets5, 20)};
		        a7.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        // The main resource rotates through base tiers up to level 8 (mullets, wood, ore,
		        // gems, ooze, runestones, prints) and then through tier-2 forms from level 9.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.ooze, 5000), new Resource(ResourceType.mullets5, 25)};
		        a7.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.runestones, 5000), new Resource(ResourceType.mullets5, 30)};
		        a7.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.prints, 5000), new Resource(ResourceType.mullets5, 35)};
		        a7.upgradeCosts.Add(up);

                up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 5000), new Resource(ResourceType.mullets5, 40)};
		        a7.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.wood2, 5000), new Resource(ResourceType.mullets5, 45)};
		        a7.upgradeCosts.Add(up);

                up = new UpgradeCost(11);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.ore2, 5000), new Resource(ResourceType.mullets5, 50)};
		        a7.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(12);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.gems2, 5000), new Resource(ResourceType.mullets5, 55)};
		        a7.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(13);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.ooze2, 5000), new Resource(ResourceType.mullets5, 60)};
		        a7.upgradeCosts.Add(up);

		        up = new UpgradeCost(14);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.runestones2, 5000), new Resource(ResourceType.mullets5, 65)};
		        a7.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(15);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.prints2, 5000), new Resource(ResourceType.mullets5, 70)};
		        a7.upgradeCosts.Add(up);

		        up = new UpgradeCost(16);
		        // The final row breaks the 5000 pattern: it asks for 500 turds alongside 75
		        // mullets5.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.turds, 500), new Resource(ResourceType.mullets5, 75)};
		        a7.upgradeCosts.Add(up);


                // Returns the finished record for id 103.
                return a7;
            // Every row costs some mullets and ten of one item, with the item id changing every
            // level.
            case 105:
                ArtifactData a8 = new ArtifactData();
		
		        a8.id = 105;
		        a8.name = "Hooch of the Apocalypse";
		        a8.desc = "This legendary hooch is so powerful that it draws heroes from far and wide causing the tavern to refresh heroes more often.";



		        a8.icon = Resources.Load<Sprite>("Icons/Artifacts/105");

		        // The step of .05 is larger than the .04 used by ids 80 and 90, with the same base
		        // of 1.
		        a8.bonusType = GlobalModTypes.hireHeroRefreshRate;
		        a8.baseBonus = 1;
                a8.modType = ModType.mult;
                a8.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a8.bonusIncreaseMethod = IncreaseType.additive;
		        a8.perLevelIncrease = .05;
	
		        a8.decayRate = 0;

		        a8.chargeForFirstLevel = 6;
		        a8.chargeIncreaseMethod = IncreaseType.additive;
		        a8.chargeIncreaseAmount = 2.5f;

		        // Rows cover levels 2 through 8, seven entries, matching this cap.
		        a8.maxLevel = 8;
		        a8.colors = new List<ArtifactColor> {ArtifactColor.red, ArtifactColor.blue, ArtifactColor.orange};

		        a8.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 5000)};
                // Mullets rise by 5000 per level (5000 at level 2 up to 35000 at level 8), and the
                // item count stays 10 in every row.
                up.itemCost = new List<Item>{new Item(10200, 10)};
		        a8.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 10000)};
                up.itemCost = new List<Item>{new Item(10201, 10)};
		        a8.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 15000)};
                up.itemCost = new List<Item>{new Item(10202, 10)};
		        a8.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 20000)};
                up.itemCost = new List<Item>{new Item(10203, 10)};
		        a8.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 25000)};
                up.itemCost = new List<Item>{new Item(10204, 10)};
		        a8.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 30000)};
                // Levels 2 to 6 use item ids 10200 to 10204 in order. Level 7 switches to 80200
                // and level 8 to 90200.
                up.itemCost = new List<Item>{new Item(80200, 10)};
		        a8.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 35000)};
                up.itemCost = new List<Item>{new Item(90200, 10)};
		        a8.upgradeCosts.Add(up);

                // Returns the finished record for id 105.
                return a8;
            // The only color is green. Each row pairs mullets with 5000 of one rotating material
            // from level 3.
            case 110:
                ArtifactData a9 = new ArtifactData();
		
		        a9.id = 110;
		        a9.name = "Legendary Brick of Building";
		        a9.desc = "This thing just makes building so easy, like parts of the building just snap together like magic which speeds up construction time in the fortress.";



		        a9.icon = Resources.Load<Sprite>("Icons/Artifacts/110");

		        a9.bonusType = GlobalModTypes.buildSpeed;
		        // Base 1.025 with step .025, the same pair as ids 101 and 102.
		        a9.baseBonus = 1.025;
                a9.modType = ModType.mult;
                a9.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a9.bonusIncreaseMethod = IncreaseType.additive;
		        a9.perLevelIncrease = .025;
	
		        a9.decayRate = 0;

		        // A first-level charge of 12 with a 4f step.
		        a9.chargeForFirstLevel = 12;
		        a9.chargeIncreaseMethod = IncreaseType.additive;
		        a9.chargeIncreaseAmount = 4f;

		        a9.maxLevel = 8;
		        // A single-color list. Ids 210, 211 and 501 also have just one color.
		        a9.colors = new List<ArtifactColor> {ArtifactColor.green};

		        a9.upgradeCosts = new List<UpgradeCost>();

		        // Level 2 asks for mullets only.
		        up = new UpgradeCost(2);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 25000)};
		        a9.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        // From level 3 the second resource rotates wood, ore, gems, runestones, ooze,
		        // prints, always at 5000.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 50000), new Resource(ResourceType.wood, 5000)};
		        a9.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 75000), new Resource(ResourceType.ore, 5000)};
		        a9.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 100000), new Resource(ResourceType.gems, 5000)};
		        a9.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 125000), new Resource(ResourceType.runestones, 5000)};
		        a9.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 150000), new Resource(ResourceType.ooze, 5000)};
		        a9.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(8);
		        // Mullets climb by 25000 per level up to 150000 at level 7, then jump by 50000 to
		        // 200000 at level 8.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 200000), new Resource(ResourceType.prints, 5000)};
		        a9.upgradeCosts.Add(up);

                // Returns the finished record for id 110.
                return a9;
            // A flat-mode artifact with base 0 and a step of 20. Every row has five resources,
            // including one salvage tier that climbs with level.
            case 112:
                ArtifactData a10 = new ArtifactData();
		
		        a10.id = 112;
		        a10.name = "MC (Master Construction) Hammer";
		        a10.desc = "This very hip hammer will hop out of your hand if you rap it on a hard surface... because you can't touch it... and it helps your foremen fit more buildings into your cave.";



		        a10.icon = Resources.Load<Sprite>("Icons/Artifacts/112");

                // Flat mode with base 0, as in ids 94, 135, 136, 160 and 200. The step here is 20,
                // the largest flat step in the switch.
                a10.bonusType = GlobalModTypes.buildingSpace;
		        a10.baseBonus = 0;
                a10.modType = ModType.flat;
                a10.upgDisplayType = UpgradeDisplayType.flat;
		        a10.bonusIncreaseMethod = IncreaseType.additive;
		        a10.perLevelIncrease = 20;
	
		        a10.decayRate = 0;

		        // Charge 15 with step 4f, the same pair as id 115.
		        a10.chargeForFirstLevel = 15;
		        a10.chargeIncreaseMethod = IncreaseType.additive;
		        a10.chargeIncreaseAmount = 4f;

		        a10.maxLevel = 10;
		        a10.colors = new List<ArtifactColor> {ArtifactColor.blue, ArtifactColor.black, ArtifactColor.white};

		        a10.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // The row for level L asks for salvage(L−1) at 100, so salvage1 at level 2 and
		        // salvage9 at level 10. Mullets rise by 30000 per level, 30000 at level 2 and
		        // 240000 at level 9.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 30000), new Resource(ResourceType.wood, 5000), new Resource(ResourceType.ore, 3000), new Resource(ResourceType.salvage1, 100), new Resource(ResourceType.turds, 25)};
		        a10.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 60000), new Resource(ResourceType.ore, 5000), new Resource(ResourceType.gems, 3000), new Resource(ResourceType.salvage2, 100), new Resource(ResourceType.turds, 50)};
		        a10.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 90000), new Resource(ResourceType.runestones, 5000), new Resource(ResourceType.prints, 3000), new Resource(ResourceType.salvage3, 100), new Resource(ResourceType.turds, 75)};
		        a10.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 120000), new Resource(ResourceType.ooze, 5000), new Resource(ResourceType.ooze2, 3000), new Resource(ResourceType.salvage4, 100), new Resource(ResourceType.turds, 100)};
		        a10.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 150000), new Resource(ResourceType.ooze, 7500), new Resource(ResourceType.ore2, 5000), new Resource(ResourceType.salvage5, 100), new Resource(ResourceType.turds, 150)};
		        a10.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 180000), new Resource(ResourceType.ooze, 10000), new Resource(ResourceType.gems2, 5000), new Resource(ResourceType.salvage6, 100), new Resource(ResourceType.turds, 200)};
		        a10.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 210000), new Resource(ResourceType.ooze, 12500), new Resource(ResourceType.runestones2, 5000), new Resource(ResourceType.salvage7, 100), new Resource(ResourceType.turds, 300)};
		        a10.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 240000), new Resource(ResourceType.ooze, 15000), new Resource(ResourceType.runestones2, 5000), new Resource(ResourceType.salvage8, 100), new Resource(ResourceType.turds, 400)};
		        a10.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        // The final row moves every column up a tier: mullets2 instead of mullets, turds2
		        // instead of turds, plus ooze2, prints2 and salvage9.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 30000), new Resource(ResourceType.ooze2, 2000), new Resource(ResourceType.prints2, 5000), new Resource(ResourceType.salvage9, 100), new Resource(ResourceType.turds2, 200)};
		        a10.upgradeCosts.Add(up);

                // Returns the finished record for id 112.
                return a10;
            // Mullets rise by 50000 each row, mullets5 by 2, and a gem resource climbs one tier
            // per row.
            case 115:
                ArtifactData a11 = new ArtifactData();
		
		        a11.id = 115;
		        a11.name = "Regal Recharging Ruby";
		        a11.desc = "A strange gem that causes energy to enter into artifacts at a faster rate, so they charge faster and can be upgraded sooner!";



		        a11.icon = Resources.Load<Sprite>("Icons/Artifacts/115");

		        // The bonus step is .05 on a base of 1.
		        a11.bonusType = GlobalModTypes.artChargeAll;
		        a11.baseBonus = 1;
                a11.modType = ModType.mult;
                a11.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a11.bonusIncreaseMethod = IncreaseType.additive;
		        a11.perLevelIncrease = .05;
	
		        a11.decayRate = 0;

		        // A first-level charge of 15 with a 4f step.
		        a11.chargeForFirstLevel = 15;
		        a11.chargeIncreaseMethod = IncreaseType.additive;
		        a11.chargeIncreaseAmount = 4f;

		        a11.maxLevel = 6;
		        a11.colors = new List<ArtifactColor> {ArtifactColor.red, ArtifactColor.yellow, ArtifactColor.orange};

		        a11.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Level 2 asks for mullets and mullets5 only. Gems join from the next row.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 50000), new Resource(ResourceType.mullets5, 2)};
		        a11.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 100000), new Resource(ResourceType.gems, 5000), new Resource(ResourceType.mullets5, 4)};
		        a11.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        // The gem column moves up one tier per row while its amount shrinks: gems 5000,
		        // gems2 750, gems3 150, gems4 50, gems5 10, gems6 2.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 150000), new Resource(ResourceType.gems2, 750), new Resource(ResourceType.mullets5, 6)};
		        a11.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        // Mullets5 is 2 × (level − 1): 2 at level 2, 8 at level 5, 14 at level 8.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 200000), new Resource(ResourceType.gems3, 150), new Resource(ResourceType.mullets5, 8)};
		        a11.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 250000), new Resource(ResourceType.gems4, 50), new Resource(ResourceType.mullets5, 10)};
		        a11.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 300000), new Resource(ResourceType.gems5, 10), new Resource(ResourceType.mullets5, 12)};
		        a11.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 350000), new Resource(ResourceType.gems6, 2), new Resource(ResourceType.mullets5, 14)};
		        a11.upgradeCosts.Add(up);

                // Returns the finished record for id 115.
                return a11;
            // Uses the reduxPercent display type, which ids 182 and 211 also use. Costs combine
            // mullets, mullets5 and 20000 of one base material.
            case 116:
                ArtifactData a12 = new ArtifactData();
		
		        a12.id = 116;
		        a12.name = "Powerstone";
		        a12.desc = "A sweet Dreamcast fighting game, wait, wrong Powerstone.  This is a stone... that has power... to reduce artifact upgrade costs.";



		        a12.icon = Resources.Load<Sprite>("Icons/Artifacts/116");

		        // Same base, mode and .04 step as id 80. Only upgDisplayType differs among those
		        // settings.
		        a12.bonusType = GlobalModTypes.artifactUpgCost;
		        a12.baseBonus = 1;
                a12.modType = ModType.mult;
                a12.upgDisplayType = UpgradeDisplayType.reduxPercent;
		        a12.bonusIncreaseMethod = IncreaseType.additive;
		        a12.perLevelIncrease = .04;
	
		        a12.decayRate = 0;

		        // A first-level charge of 20 with a 5f step.
		        a12.chargeForFirstLevel = 20;
		        a12.chargeIncreaseMethod = IncreaseType.additive;
		        a12.chargeIncreaseAmount = 5f;

		        // A cap of 5, with rows for levels 2 to 5.
		        a12.maxLevel = 5;
		        a12.colors = new List<ArtifactColor> {ArtifactColor.red, ArtifactColor.orange, ArtifactColor.purple};

		        a12.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Mullets are 75000 × (level − 1): 75000, 150000, 225000, 300000. Mullets5 goes
		        // 10, 15, 20, 25.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 75000), new Resource(ResourceType.mullets5, 10)};
		        a12.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        // From level 3 a base material at 20000 is added, rotating wood, ore, gems.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 150000), new Resource(ResourceType.wood, 20000), new Resource(ResourceType.mullets5, 15)};
		        a12.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 225000), new Resource(ResourceType.ore, 20000), new Resource(ResourceType.mullets5, 20)};
		        a12.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 300000), new Resource(ResourceType.gems, 20000), new Resource(ResourceType.mullets5, 25)};
		        a12.upgradeCosts.Add(up);

                // Returns the finished record for id 116.
                return a12;
            // The first of six same-shaped cases (119 to 124). Each boosts one resource and
            // charges that resource plus a higher tier of it.
            case 119:
                ArtifactData a13 = new ArtifactData();
		
		        a13.id = 119;
		        a13.name = "Oddly Oozing Orb of Bowling";
		        a13.desc = "This bowling ball absorbed so much oil over time that it now exudes an aura of ooze and increases your ooze gain";



		        a13.icon = Resources.Load<Sprite>("Icons/Artifacts/119");

		        a13.bonusType = GlobalModTypes.allOoze;
		        // Base 1.05 with step .05, the same pair as ids 120 to 124.
		        a13.baseBonus = 1.05;
                a13.modType = ModType.mult;
                a13.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a13.bonusIncreaseMethod = IncreaseType.additive;
		        a13.perLevelIncrease = .05;
	
		        a13.decayRate = 0;

		        // Charge 12 with step 5f, the same as id 120. Ids 121 to 124 raise one or both of
		        // these numbers.
		        a13.chargeForFirstLevel = 12;
		        a13.chargeIncreaseMethod = IncreaseType.additive;
		        a13.chargeIncreaseAmount = 5f;

		        a13.maxLevel = 10;
		        a13.colors = new List<ArtifactColor> {ArtifactColor.green, ArtifactColor.black};

		        a13.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Each row takes mullets, base ooze growing by 1000 per level, and one higher ooze
		        // tier. Mullets are 25000 × (level − 1) up to level 9.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 25000), new Resource(ResourceType.ooze, 1000), new Resource(ResourceType.ooze2, 100)};
		        a13.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 50000), new Resource(ResourceType.ooze, 2000), new Resource(ResourceType.ooze2, 200)};
		        a13.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 75000), new Resource(ResourceType.ooze, 3000), new Resource(ResourceType.ooze2, 300)};
		        a13.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        // At level 5 the higher tier switches from ooze2 to ooze3 with a smaller count.
		        // Counts run 40, 50, 60 for levels 5 to 7.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 100000), new Resource(ResourceType.ooze, 4000), new Resource(ResourceType.ooze3, 40)};
		        a13.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 125000), new Resource(ResourceType.ooze, 5000), new Resource(ResourceType.ooze3, 50)};
		        a13.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 150000), new Resource(ResourceType.ooze, 6000), new Resource(ResourceType.ooze3, 60)};
		        a13.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        // At level 8 the tier switches to ooze4, with counts 7, 8, 9 for levels 8 to 10.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 175000), new Resource(ResourceType.ooze, 7000), new Resource(ResourceType.ooze4, 7)};
		        a13.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 200000), new Resource(ResourceType.ooze, 8000), new Resource(ResourceType.ooze4, 8)};
		        a13.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        // The final mullets amount jumps by 50000 to 250000 instead of the 25000 step used
		        // up to level 9.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 250000), new Resource(ResourceType.ooze, 9000), new Resource(ResourceType.ooze4, 9)};
		        a13.upgradeCosts.Add(up);

                // Returns the finished record for id 119.
                return a13;
            // Matches id 119's layout with wood in place of ooze.
            case 120:
                ArtifactData a14 = new ArtifactData();
		
		        a14.id = 120;
		        a14.name = "LOG from BLAMMO!";
		        a14.desc = "It's Log, it's Log, it's big it's heavy it's wood.  It's log, it's log, it's better than bad, it's good.";



		        a14.icon = Resources.Load<Sprite>("Icons/Artifacts/120");

		        a14.bonusType = GlobalModTypes.allWood;
		        // Base 1.05 with step .05.
		        a14.baseBonus = 1.05;
                a14.modType = ModType.mult;
                a14.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a14.bonusIncreaseMethod = IncreaseType.additive;
		        a14.perLevelIncrease = .05;
	
		        a14.decayRate = 0;

		        a14.chargeForFirstLevel = 12;
		        a14.chargeIncreaseMethod = IncreaseType.additive;
		        a14.chargeIncreaseAmount = 5f;

		        a14.maxLevel = 10;
		        a14.colors = new List<ArtifactColor> {ArtifactColor.green, ArtifactColor.yellow, ArtifactColor.orange};

		        a14.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Base wood grows by 5000 per level. Wood2 at 1000, 2000, 3000 covers levels 2 to
		        // 4.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 25000), new Resource(ResourceType.wood, 5000), new Resource(ResourceType.wood2, 1000)};
		        a14.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 50000), new Resource(ResourceType.wood, 10000), new Resource(ResourceType.wood2, 2000)};
		        a14.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 75000), new Resource(ResourceType.wood, 15000), new Resource(ResourceType.wood2, 3000)};
		        a14.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        // Wood3 covers levels 5 to 7 at 400, 500, 600.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 100000), new Resource(ResourceType.wood, 20000), new Resource(ResourceType.wood3, 400)};
		        a14.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 125000), new Resource(ResourceType.wood, 25000), new Resource(ResourceType.wood3, 500)};
		        a14.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 150000), new Resource(ResourceType.wood, 30000), new Resource(ResourceType.wood3, 600)};
		        a14.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        // Wood4 covers levels 8 to 10 at 70, 80, 90.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 175000), new Resource(ResourceType.wood, 35000), new Resource(ResourceType.wood4, 70)};
		        a14.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 200000), new Resource(ResourceType.wood, 40000), new Resource(ResourceType.wood4, 80)};
		        a14.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 250000), new Resource(ResourceType.wood, 45000), new Resource(ResourceType.wood4, 90)};
		        a14.upgradeCosts.Add(up);

                // Returns the finished record for id 120.
                return a14;
            // Same layout as id 120 with ore instead of wood, and every amount is identical.
            case 121:
                ArtifactData a15 = new ArtifactData();
		
		        a15.id = 121;
		        a15.name = "Rock of Ages";
		        a15.desc = "A mysterious rock that if you hold it up to your ear, you'll hear the electronic screeching of a non-hearing wild spotted cat... also it increases your ore gain.";



		        a15.icon = Resources.Load<Sprite>("Icons/Artifacts/121");

		        // Base 1.05 with step .05.
		        a15.bonusType = GlobalModTypes.allOre;
		        a15.baseBonus = 1.05;
                a15.modType = ModType.mult;
                a15.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a15.bonusIncreaseMethod = IncreaseType.additive;
		        a15.perLevelIncrease = .05;
	
		        a15.decayRate = 0;

		        // The first-level charge matches id 120 (12), but the step is 6f rather than 5f.
		        a15.chargeForFirstLevel = 12;
		        a15.chargeIncreaseMethod = IncreaseType.additive;
		        a15.chargeIncreaseAmount = 6f;

		        a15.maxLevel = 10;
		        a15.colors = new List<ArtifactColor> {ArtifactColor.blue, ArtifactColor.black, ArtifactColor.white};

		        a15.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // The ore amounts are the same numbers as id 120's wood: 5000 per level, tier 2 at
		        // 1000 × (level − 1) for levels 2 to 4, then tiers 3 and 4.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 25000), new Resource(ResourceType.ore, 5000), new Resource(ResourceType.ore2, 1000)};
		        a15.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 50000), new Resource(ResourceType.ore, 10000), new Resource(ResourceType.ore2, 2000)};
		        a15.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 75000), new Resource(ResourceType.ore, 15000), new Resource(ResourceType.ore2, 3000)};
		        a15.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 100000), new Resource(ResourceType.ore, 20000), new Resource(ResourceType.ore3, 400)};
		        a15.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 125000), new Resource(ResourceType.ore, 25000), new Resource(ResourceType.ore3, 500)};
		        a15.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 150000), new Resource(ResourceType.ore, 30000), new Resource(ResourceType.ore3, 600)};
		        a15.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 175000), new Resource(ResourceType.ore, 35000), new Resource(ResourceType.ore4, 70)};
		        a15.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 200000), new Resource(ResourceType.ore, 40000), new Resource(ResourceType.ore4, 80)};
		        a15.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 250000), new Resource(ResourceType.ore, 45000), new Resource(ResourceType.ore4, 90)};
		        a15.upgradeCosts.Add(up);

                // Returns the finished record for id 121.
                return a15;
            // Same layout for gems, with its own amounts.
            case 122:
                ArtifactData a16 = new ArtifactData();
		
		        a16.id = 122;
		        a16.name = "Gem of Paradise";
		        a16.desc = "Tap this gem for 1 mana of any color... and just by sitting there it increases your gem gain... neat.";



		        a16.icon = Resources.Load<Sprite>("Icons/Artifacts/122");

		        // Base 1.05 with step .05.
		        a16.bonusType = GlobalModTypes.allGems;
		        a16.baseBonus = 1.05;
                a16.modType = ModType.mult;
                a16.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a16.bonusIncreaseMethod = IncreaseType.additive;
		        a16.perLevelIncrease = .05;
	
		        a16.decayRate = 0;

		        // A first-level charge of 14 with a 7f step.
		        a16.chargeForFirstLevel = 14;
		        a16.chargeIncreaseMethod = IncreaseType.additive;
		        a16.chargeIncreaseAmount = 7f;

		        a16.maxLevel = 10;
		        a16.colors = new List<ArtifactColor> {ArtifactColor.green, ArtifactColor.yellow, ArtifactColor.orange};

		        a16.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Base gems are 4000 × (level − 1). Gems2 at 800 × (level − 1) covers levels 2 to
		        // 4.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 25000), new Resource(ResourceType.gems, 4000), new Resource(ResourceType.gems2, 800)};
		        a16.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 50000), new Resource(ResourceType.gems, 8000), new Resource(ResourceType.gems2, 1600)};
		        a16.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 75000), new Resource(ResourceType.gems, 12000), new Resource(ResourceType.gems2, 2400)};
		        a16.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        // Gems3 runs 320, 400, 480, which is 80 × (level − 1) for levels 5 to 7.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 100000), new Resource(ResourceType.gems, 16000), new Resource(ResourceType.gems3, 320)};
		        a16.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 125000), new Resource(ResourceType.gems, 20000), new Resource(ResourceType.gems3, 400)};
		        a16.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 150000), new Resource(ResourceType.gems, 24000), new Resource(ResourceType.gems3, 480)};
		        a16.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        // Gems4 runs 56, 64, 72, which is 8 × (level − 1) for levels 8 to 10.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 175000), new Resource(ResourceType.gems, 28000), new Resource(ResourceType.gems4, 56)};
		        a16.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 200000), new Resource(ResourceType.gems, 32000), new Resource(ResourceType.gems4, 64)};
		        a16.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 250000), new Resource(ResourceType.gems, 36000), new Resource(ResourceType.gems4, 72)};
		        a16.upgradeCosts.Add(up);

                // Returns the finished record for id 122.
                return a16;
            // Same layout for runestones.
            case 123:
                ArtifactData a17 = new ArtifactData();
		
		        a17.id = 123;
		        a17.name = "Mysterious Eye";
		        a17.desc = "This thing is creepy, but it lets your gathers see the strange energy around the runegate better, leading to more runestones acquired";

		        a17.icon = Resources.Load<Sprite>("Icons/Artifacts/123");

		        // Base 1.05 with step .05.
		        a17.bonusType = GlobalModTypes.allRunestones;
		        a17.baseBonus = 1.05;
                a17.modType = ModType.mult;
                a17.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a17.bonusIncreaseMethod = IncreaseType.additive;
		        a17.perLevelIncrease = .05;
	
		        a17.decayRate = 0;

		        // A first-level charge of 15 with an 8f step.
		        a17.chargeForFirstLevel = 15;
		        a17.chargeIncreaseMethod = IncreaseType.additive;
		        a17.chargeIncreaseAmount = 8f;

		        a17.maxLevel = 10;
		        a17.colors = new List<ArtifactColor> {ArtifactColor.blue, ArtifactColor.purple, ArtifactColor.black};

		        a17.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Base runestones are 3000 × (level − 1). Runestones2 is 600 × (level − 1) for
		        // levels 2 to 4.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 25000), new Resource(ResourceType.runestones, 3000), new Resource(ResourceType.runestones2, 600)};
		        a17.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 50000), new Resource(ResourceType.runestones, 6000), new Resource(ResourceType.runestones2, 1200)};
		        a17.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 75000), new Resource(ResourceType.runestones, 9000), new Resource(ResourceType.runestones2, 1800)};
		        a17.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        // Runestones3 is 60 × (level − 1) for levels 5 to 7 (240, 300, 360). Runestones4
		        // is 6 × (level − 1) for levels 8 to 10 (42, 48, 54).
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 100000), new Resource(ResourceType.runestones, 12000), new Resource(ResourceType.runestones3, 240)};
		        a17.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 125000), new Resource(ResourceType.runestones, 15000), new Resource(ResourceType.runestones3, 300)};
		        a17.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 150000), new Resource(ResourceType.runestones, 18000), new Resource(ResourceType.runestones3, 360)};
		        a17.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 175000), new Resource(ResourceType.runestones, 21000), new Resource(ResourceType.runestones4, 42)};
		        a17.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 200000), new Resource(ResourceType.runestones, 24000), new Resource(ResourceType.runestones4, 48)};
		        a17.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 250000), new Resource(ResourceType.runestones, 27000), new Resource(ResourceType.runestones4, 54)};
		        a17.upgradeCosts.Add(up);

                // Returns the finished record for id 123.
                return a17;
            // Same layout for prints.
            case 124:
                ArtifactData a18 = new ArtifactData();
		
		        a18.id = 124;
		        a18.name = "Blue Prince Book";
		        a18.desc = "This punny book will help the Blue Man Group perform Blue Prince, or maybe create more blueprints, one or the other.";



		        a18.icon = Resources.Load<Sprite>("Icons/Artifacts/124");

		        // Base 1.05 with step .05.
		        a18.bonusType = GlobalModTypes.allPrints;
		        a18.baseBonus = 1.05;
                a18.modType = ModType.mult;
                a18.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a18.bonusIncreaseMethod = IncreaseType.additive;
		        a18.perLevelIncrease = .05;
	
		        a18.decayRate = 0;

		        // A first-level charge of 16 with a 9f step, the largest pair among ids 119 to
		        // 124.
		        a18.chargeForFirstLevel = 16;
		        a18.chargeIncreaseMethod = IncreaseType.additive;
		        a18.chargeIncreaseAmount = 9f;

		        a18.maxLevel = 10;
		        a18.colors = new List<ArtifactColor> {ArtifactColor.blue, ArtifactColor.purple, ArtifactColor.black};

		        a18.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Base prints are 2000 × (level − 1). Prints2 is 500 × (level − 1) for levels 2 to
		        // 4. Prints3 is 50 × (level − 1) for levels 5 to 7, and prints4 is 5 × (level − 1)
		        // for levels 8 to 10.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 25000), new Resource(ResourceType.prints, 2000), new Resource(ResourceType.prints2, 500)};
		        a18.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 50000), new Resource(ResourceType.prints, 4000), new Resource(ResourceType.prints2, 1000)};
		        a18.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 75000), new Resource(ResourceType.prints, 6000), new Resource(ResourceType.prints2, 1500)};
		        a18.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 100000), new Resource(ResourceType.prints, 8000), new Resource(ResourceType.prints3, 200)};
		        a18.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 125000), new Resource(ResourceType.prints, 10000), new Resource(ResourceType.prints3, 250)};
		        a18.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 150000), new Resource(ResourceType.prints, 12000), new Resource(ResourceType.prints3, 300)};
		        a18.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 175000), new Resource(ResourceType.prints, 14000), new Resource(ResourceType.prints4, 35)};
		        a18.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 200000), new Resource(ResourceType.prints, 16000), new Resource(ResourceType.prints4, 40)};
		        a18.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 250000), new Resource(ResourceType.prints, 18000), new Resource(ResourceType.prints4, 45)};
		        a18.upgradeCosts.Add(up);

                // Returns the finished record for id 124.
                return a18;
            // Every row costs five resources plus one item. Each column grows linearly to level 9
            // and then jumps at level 10.
            case 126:
                ArtifactData a19 = new ArtifactData();
		
		        a19.id = 126;
		        a19.name = "Absolute One Orb";
		        a19.desc = "A super cold orb that won't even warm up in the sun or when farted on.  Not quite absolute zero, but close.  Helps skills cool down faster, of course.";



		        a19.icon = Resources.Load<Sprite>("Icons/Artifacts/126");

		        // The step of .02 on a base of 1 is the smallest multiplier step in this switch,
		        // shared with id 500.
		        a19.bonusType = GlobalModTypes.skillCooldown;
		        a19.baseBonus = 1;
                a19.modType = ModType.mult;
                a19.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a19.bonusIncreaseMethod = IncreaseType.additive;
		        a19.perLevelIncrease = .02;
	
		        a19.decayRate = 0;

		        // A first-level charge of 25 with a 10f step.
		        a19.chargeForFirstLevel = 25;
		        a19.chargeIncreaseMethod = IncreaseType.additive;
		        a19.chargeIncreaseAmount = 10f;

		        a19.maxLevel = 10;
		        a19.colors = new List<ArtifactColor> {ArtifactColor.blue, ArtifactColor.white};

		        a19.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Through level 9 each column is a multiple of (level − 1): runestones 3000,
		        // prints 2000, salvage8 25, mullets5 5. Level 5 therefore needs 12000, 8000, 100
		        // and 20.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 50000), new Resource(ResourceType.runestones, 3000), new Resource(ResourceType.prints, 2000), new Resource(ResourceType.salvage8, 25), new Resource(ResourceType.mullets5, 5)};
                // The item id stays 80600 in every row, and the count is 2 × (level − 1) through
                // level 9.
                up.itemCost = new List<Item>{new Item(80600, 2)};
		        a19.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 100000), new Resource(ResourceType.runestones, 6000), new Resource(ResourceType.prints, 4000), new Resource(ResourceType.salvage8, 50), new Resource(ResourceType.mullets5, 10)};
                up.itemCost = new List<Item>{new Item(80600, 4)};
		        a19.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 150000), new Resource(ResourceType.runestones, 9000), new Resource(ResourceType.prints, 6000), new Resource(ResourceType.salvage8, 75), new Resource(ResourceType.mullets5, 15)};
                up.itemCost = new List<Item>{new Item(80600, 6)};
		        a19.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 200000), new Resource(ResourceType.runestones, 12000), new Resource(ResourceType.prints, 8000), new Resource(ResourceType.salvage8, 100), new Resource(ResourceType.mullets5, 20)};
                up.itemCost = new List<Item>{new Item(80600, 8)};
		        a19.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        // From level 6 the first column switches from mullets to mullets4: 250, 300, 350,
		        // 400, then 500 at level 10.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 250), new Resource(ResourceType.runestones, 15000), new Resource(ResourceType.prints, 10000), new Resource(ResourceType.salvage8, 125), new Resource(ResourceType.mullets5, 25)};
                up.itemCost = new List<Item>{new Item(80600, 10)};
		        a19.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 300), new Resource(ResourceType.runestones, 18000), new Resource(ResourceType.prints, 12000), new Resource(ResourceType.salvage8, 150), new Resource(ResourceType.mullets5, 30)};
                up.itemCost = new List<Item>{new Item(80600, 12)};
		        a19.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 350), new Resource(ResourceType.runestones, 21000), new Resource(ResourceType.prints, 14000), new Resource(ResourceType.salvage8, 175), new Resource(ResourceType.mullets5, 35)};
                up.itemCost = new List<Item>{new Item(80600, 14)};
		        a19.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 400), new Resource(ResourceType.runestones, 24000), new Resource(ResourceType.prints, 16000), new Resource(ResourceType.salvage8, 200), new Resource(ResourceType.mullets5, 40)};
                up.itemCost = new List<Item>{new Item(80600, 16)};
		        a19.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        // The last row breaks the linear steps: runestones 30000, prints 20000, salvage8
		        // 250, mullets5 50, item count 20.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 500), new Resource(ResourceType.runestones, 30000), new Resource(ResourceType.prints, 20000), new Resource(ResourceType.salvage8, 250), new Resource(ResourceType.mullets5, 50)};
                up.itemCost = new List<Item>{new Item(80600, 20)};
		        a19.upgradeCosts.Add(up);

                // Returns the finished record for id 126.
                return a19;
            // Each row adds one more salvage tier to its cost list, so the lists grow from three
            // to ten resources.
            case 134:
                ArtifactData a20 = new ArtifactData();
		
		        a20.id = 134;
		        a20.name = "Andy the Anvil";
		        a20.desc = "This sentient anvil holds secrets to speeding up the forging process";



		        a20.icon = Resources.Load<Sprite>("Icons/Artifacts/134");

		        // The bonus step is .05 on a base of 1.
		        a20.bonusType = GlobalModTypes.craftingSpeed;
		        a20.baseBonus = 1;
                a20.modType = ModType.mult;
                a20.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a20.bonusIncreaseMethod = IncreaseType.additive;
		        a20.perLevelIncrease = .05;
	
		        a20.decayRate = 0;

		        // A first-level charge of 21 with an 8f step.
		        a20.chargeForFirstLevel = 21;
		        a20.chargeIncreaseMethod = IncreaseType.additive;
		        a20.chargeIncreaseAmount = 8f;

		        a20.maxLevel = 10;
		        a20.colors = new List<ArtifactColor> {ArtifactColor.green, ArtifactColor.white, ArtifactColor.black};

		        a20.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Through level 9, salvage tier k at level L costs 10 × (L − k). Level 2 needs
		        // salvage1 ×10; level 5 needs salvage1 ×40, salvage2 ×30, salvage3 ×20 and
		        // salvage4 ×10.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 50000), new Resource(ResourceType.mullets5, 5), new Resource(ResourceType.salvage1, 10)};
		        a20.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        // Mullets grow by 25000 per level and mullets5 by 5, alongside the salvage list.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 75000), new Resource(ResourceType.mullets5, 10), new Resource(ResourceType.salvage1, 20), new Resource(ResourceType.salvage2, 10)};
		        a20.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 100000), new Resource(ResourceType.mullets5, 15), new Resource(ResourceType.salvage1, 30), new Resource(ResourceType.salvage2, 20), new Resource(ResourceType.salvage3, 10)};
		        a20.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 125000), new Resource(ResourceType.mullets5, 20), new Resource(ResourceType.salvage1, 40), new Resource(ResourceType.salvage2, 30), new Resource(ResourceType.salvage3, 20), new Resource(ResourceType.salvage4, 10)};
		        a20.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 150000), new Resource(ResourceType.mullets5, 25), new Resource(ResourceType.salvage1, 50), new Resource(ResourceType.salvage2, 40), new Resource(ResourceType.salvage3, 30), new Resource(ResourceType.salvage4, 20), new Resource(ResourceType.salvage5, 10)};
		        a20.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        // At level 7 the first column moves to mullets2 (20000, 22500, 25000, then 30000
		        // at level 10).
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 20000), new Resource(ResourceType.mullets5, 30), new Resource(ResourceType.salvage1, 60), new Resource(ResourceType.salvage2, 50), new Resource(ResourceType.salvage3, 40), new Resource(ResourceType.salvage4, 30), new Resource(ResourceType.salvage5, 20), new Resource(ResourceType.salvage6, 10)};
		        a20.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 22500), new Resource(ResourceType.mullets5, 35), new Resource(ResourceType.salvage1, 70), new Resource(ResourceType.salvage2, 60), new Resource(ResourceType.salvage3, 50), new Resource(ResourceType.salvage4, 40), new Resource(ResourceType.salvage5, 30), new Resource(ResourceType.salvage6, 20), new Resource(ResourceType.salvage7, 10)};
		        a20.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 25000), new Resource(ResourceType.mullets5, 40), new Resource(ResourceType.salvage1, 80), new Resource(ResourceType.salvage2, 70), new Resource(ResourceType.salvage3, 60), new Resource(ResourceType.salvage4, 50), new Resource(ResourceType.salvage5, 40), new Resource(ResourceType.salvage6, 30), new Resource(ResourceType.salvage7, 20), new Resource(ResourceType.salvage8, 10)};
		        a20.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        // The final row drops salvage1 and adds salvage9. Its amounts are 90 down to 20,
		        // ten higher than the 10 × (L − k) rule would give.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 30000), new Resource(ResourceType.mullets5, 50), new Resource(ResourceType.salvage2, 90), new Resource(ResourceType.salvage3, 80), new Resource(ResourceType.salvage4, 70), new Resource(ResourceType.salvage5, 60), new Resource(ResourceType.salvage6, 50), new Resource(ResourceType.salvage7, 40), new Resource(ResourceType.salvage8, 30), new Resource(ResourceType.salvage9, 20)};
		        a20.upgradeCosts.Add(up);

                // Returns the finished record for id 134.
                return a20;
            // One of the three cases using GlobalModTypes.unlock (with 136 and 172). Costs are
            // salvage-heavy, and the salvage tiers slide upward each level.
            case 135:
                ArtifactData a21 = new ArtifactData();
		
		        a21.id = 135;
		        a21.name = "Hammer of the Mods";
		        a21.desc = "Normally this is used to ban people from Discord servers, but in this case, when fully charged it will give you another forge slot";



		        a21.icon = Resources.Load<Sprite>("Icons/Artifacts/135");

		        // Unlock type in flat mode, with a base of 0 and a step of .25.
		        a21.bonusType = GlobalModTypes.unlock;
		        a21.baseBonus = 0;
                a21.modType = ModType.flat;
                a21.upgDisplayType = UpgradeDisplayType.flat;
		        a21.bonusIncreaseMethod = IncreaseType.additive;
		        a21.perLevelIncrease = .25;
	
		        a21.decayRate = 0;

		        // A first-level charge of 25 with a 5f step.
		        a21.chargeForFirstLevel = 25;
		        a21.chargeIncreaseMethod = IncreaseType.additive;
		        a21.chargeIncreaseAmount = 5f;

		        // A cap of 5, with rows for levels 2 to 5.
		        a21.maxLevel = 5;
		        a21.colors = new List<ArtifactColor> {ArtifactColor.orange, ArtifactColor.white, ArtifactColor.black};

		        a21.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Salvage entries halve down the tiers in each row, for example 50 then 25 here,
		        // and 200, 100, 50, 25 at level 4.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 50000), new Resource(ResourceType.mullets5, 5), new Resource(ResourceType.salvage1, 50), new Resource(ResourceType.salvage2, 25)};
		        a21.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 100000), new Resource(ResourceType.mullets5, 10), new Resource(ResourceType.salvage1, 100), new Resource(ResourceType.salvage2, 50), new Resource(ResourceType.salvage3, 25)};
		        a21.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        // From level 4 mullets2 replaces mullets. Mullets5 goes 5, 10, 20, 30.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 15000), new Resource(ResourceType.mullets5, 20), new Resource(ResourceType.salvage1, 200), new Resource(ResourceType.salvage2, 100), new Resource(ResourceType.salvage3, 50), new Resource(ResourceType.salvage4, 25)};
		        a21.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 20000), new Resource(ResourceType.mullets5, 30), new Resource(ResourceType.salvage2, 200), new Resource(ResourceType.salvage3, 100), new Resource(ResourceType.salvage4, 50), new Resource(ResourceType.salvage5, 25)};
		        a21.upgradeCosts.Add(up);

                // Returns the finished record for id 135.
                return a21;
            // An unlock-type artifact in flat mode with a step of 1. Each row asks for a sliding
            // window of salvage tiers.
            case 136:
                ArtifactData a22 = new ArtifactData();
		
		        a22.id = 136;
		        a22.name = "The Bucket of Lists";
		        a22.desc = "A strange bucket that allows you to make a bucket list of equipment to craft... or rather, queue up additional equipment to craft";



		        a22.icon = Resources.Load<Sprite>("Icons/Artifacts/136");

		        // Flat unlock with base 0, like id 135, but with a whole-number step of 1.
		        a22.bonusType = GlobalModTypes.unlock;
		        a22.baseBonus = 0;
                a22.modType = ModType.flat;
                a22.upgDisplayType = UpgradeDisplayType.flat;
		        a22.bonusIncreaseMethod = IncreaseType.additive;
		        a22.perLevelIncrease = 1;
	
		        a22.decayRate = 0;

		        // A first-level charge of 24 with a 6f step.
		        a22.chargeForFirstLevel = 24;
		        a22.chargeIncreaseMethod = IncreaseType.additive;
		        a22.chargeIncreaseAmount = 6f;

		        a22.maxLevel = 4;
		        a22.colors = new List<ArtifactColor> {ArtifactColor.yellow, ArtifactColor.white, ArtifactColor.black};

		        a22.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Salvage amounts halve across the window: level 3 needs salvage2 100, salvage3 50
		        // and salvage4 25; level 5 needs salvage5 200 down to salvage8 25.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 50000), new Resource(ResourceType.mullets5, 5), new Resource(ResourceType.salvage1, 50), new Resource(ResourceType.salvage2, 25)};
		        a22.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 100000), new Resource(ResourceType.mullets5, 10), new Resource(ResourceType.salvage2, 100), new Resource(ResourceType.salvage3, 50), new Resource(ResourceType.salvage4, 25)};
		        a22.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 15000), new Resource(ResourceType.mullets5, 20), new Resource(ResourceType.salvage3, 200), new Resource(ResourceType.salvage4, 100), new Resource(ResourceType.salvage5, 50), new Resource(ResourceType.salvage6, 25)};
		        a22.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 20000), new Resource(ResourceType.mullets5, 30), new Resource(ResourceType.salvage5, 200), new Resource(ResourceType.salvage6, 100), new Resource(ResourceType.salvage7, 50), new Resource(ResourceType.salvage8, 25)};
		        a22.upgradeCosts.Add(up);

                // Returns the finished record for id 136.
                return a22;
            // Each row costs mullets, three ooze tiers (two in early rows), mullets5 and ten of
            // one item.
            case 141:
                ArtifactData a23 = new ArtifactData();
		
		        a23.id = 141;
		        a23.name = "Welsh Spring";
		        a23.desc = "This smelly soap really gets those workers ready to work ever harder, but not smarter.";



		        a23.icon = Resources.Load<Sprite>("Icons/Artifacts/141");

		        // The bonus step is .05 on a base of 1.
		        a23.bonusType = GlobalModTypes.workerEffectiveness;
		        a23.baseBonus = 1;
                a23.modType = ModType.mult;
                a23.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a23.bonusIncreaseMethod = IncreaseType.additive;
		        a23.perLevelIncrease = .05;
	
		        a23.decayRate = 0;

		        // A first-level charge of 11 with an 8f step.
		        a23.chargeForFirstLevel = 11;
		        a23.chargeIncreaseMethod = IncreaseType.additive;
		        a23.chargeIncreaseAmount = 8f;

		        a23.maxLevel = 10;
		        a23.colors = new List<ArtifactColor> {ArtifactColor.green, ArtifactColor.yellow, ArtifactColor.white};

		        a23.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Ooze rises by 250 per level, ooze2 by 5, and mullets5 by 5, so level L needs 250
		        // × (L − 1), 5 × (L − 1) and 5 × (L − 1) of them through level 9.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 50000), new Resource(ResourceType.ooze, 250), new Resource(ResourceType.ooze2, 5), new Resource(ResourceType.mullets5, 5)};
                // Every row here asks for ten of one item, with a different id at each level.
                up.itemCost = new List<Item>{new Item(10100, 10)};
		        a23.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 750000), new Resource(ResourceType.ooze, 500), new Resource(ResourceType.ooze2, 10), new Resource(ResourceType.mullets5, 10)};
                up.itemCost = new List<Item>{new Item(10201, 10)};
		        a23.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 1000000), new Resource(ResourceType.ooze, 750), new Resource(ResourceType.ooze2, 15), new Resource(ResourceType.mullets5, 15)};
                up.itemCost = new List<Item>{new Item(10303, 10)};
		        a23.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        // Ooze3 joins from level 5 at 2 and grows by 2 per level up to 10 at level 9, then
		        // 20 at level 10.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 1250000), new Resource(ResourceType.ooze, 1000), new Resource(ResourceType.ooze2, 20), new Resource(ResourceType.ooze3, 2), new Resource(ResourceType.mullets5, 20)};
                up.itemCost = new List<Item>{new Item(10400, 10)};
		        a23.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 1500000), new Resource(ResourceType.ooze, 1250), new Resource(ResourceType.ooze2, 25), new Resource(ResourceType.ooze3, 4), new Resource(ResourceType.mullets5, 25)};
                up.itemCost = new List<Item>{new Item(10502, 10)};
		        a23.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 1750000), new Resource(ResourceType.ooze, 1500), new Resource(ResourceType.ooze2, 30), new Resource(ResourceType.ooze3, 6), new Resource(ResourceType.mullets5, 30)};
                up.itemCost = new List<Item>{new Item(10602, 10)};
		        a23.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 2000000), new Resource(ResourceType.ooze, 1750), new Resource(ResourceType.ooze2, 35), new Resource(ResourceType.ooze3, 8), new Resource(ResourceType.mullets5, 35)};
                up.itemCost = new List<Item>{new Item(10703, 10)};
		        a23.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 2500000), new Resource(ResourceType.ooze, 2000), new Resource(ResourceType.ooze2, 40), new Resource(ResourceType.ooze3, 10), new Resource(ResourceType.mullets5, 40)};
                up.itemCost = new List<Item>{new Item(10803, 10)};
		        a23.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 2750000), new Resource(ResourceType.ooze, 2500), new Resource(ResourceType.ooze2, 50), new Resource(ResourceType.ooze3, 20), new Resource(ResourceType.mullets5, 50)};
                up.itemCost = new List<Item>{new Item(10901, 10)};
		        a23.upgradeCosts.Add(up);

                // Returns the finished record for id 141.
                return a23;
            // Every row asks for mullets2, mullets5 and ten of one item.
            case 150:
                ArtifactData a24 = new ArtifactData();
		
		        a24.id = 150;
		        a24.name = "Mystical Map in a Basic Bland Bottle";
		        a24.desc = "This map is not the map to anywhere, but through its power, you can map to anywhere.  Uh, what?";



		        a24.icon = Resources.Load<Sprite>("Icons/Artifacts/150");

		        // The bonus step is .05 on a base of 1.
		        a24.bonusType = GlobalModTypes.secretMapDiscoveryChance;
		        a24.baseBonus = 1;
                a24.modType = ModType.mult;
                a24.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a24.bonusIncreaseMethod = IncreaseType.additive;
		        a24.perLevelIncrease = .05;
	
		        a24.decayRate = 0;

		        // A first-level charge of 12 with a 7f step.
		        a24.chargeForFirstLevel = 12;
		        a24.chargeIncreaseMethod = IncreaseType.additive;
		        a24.chargeIncreaseAmount = 7f;

		        // Rows run from level 2 to level 12, eleven entries, matching this cap.
		        a24.maxLevel = 12;
		        a24.colors = new List<ArtifactColor> {ArtifactColor.red, ArtifactColor.blue, ArtifactColor.white};

		        a24.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Mullets2 is 2500 × (level − 1) and mullets5 is 5 × (level − 1). Level 12
		        // therefore needs 27500 and 55.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 2500), new Resource(ResourceType.mullets5, 5)};
                // The item id changes every level while the count stays 10.
                up.itemCost = new List<Item>{new Item(1001, 10)};
		        a24.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 5000), new Resource(ResourceType.mullets5, 10)};
                up.itemCost = new List<Item>{new Item(1011, 10)};
		        a24.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 7500), new Resource(ResourceType.mullets5, 15)};
                up.itemCost = new List<Item>{new Item(1031, 10)};
		        a24.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 10000), new Resource(ResourceType.mullets5, 20)};
                up.itemCost = new List<Item>{new Item(1052, 10)};
		        a24.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 12500), new Resource(ResourceType.mullets5, 25)};
                up.itemCost = new List<Item>{new Item(1072, 10)};
		        a24.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 15000), new Resource(ResourceType.mullets5, 30)};
                up.itemCost = new List<Item>{new Item(1092, 10)};
		        a24.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 17500), new Resource(ResourceType.mullets5, 35)};
                up.itemCost = new List<Item>{new Item(1113, 10)};
		        a24.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 20000), new Resource(ResourceType.mullets5, 40)};
                up.itemCost = new List<Item>{new Item(1133, 10)};
		        a24.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 22500), new Resource(ResourceType.mullets5, 45)};
                up.itemCost = new List<Item>{new Item(1153, 10)};
		        a24.upgradeCosts.Add(up);

                up = new UpgradeCost(11);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 25000), new Resource(ResourceType.mullets5, 50)};
                up.itemCost = new List<Item>{new Item(1172, 10)};
		        a24.upgradeCosts.Add(up);

                up = new UpgradeCost(12);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 27500), new Resource(ResourceType.mullets5, 55)};
                up.itemCost = new List<Item>{new Item(1183, 10)};
		        a24.upgradeCosts.Add(up);

                // Returns the finished record for id 150.
                return a24;
            // The cost lists widen with level, from four resources to six. Tiers rise in the last
            // rows.
            case 151:
                ArtifactData a25 = new ArtifactData();
		
		        a25.id = 151;
		        a25.name = "Contrary Clog of Covert Conveyance";
		        a25.desc = "This bizarre enchanted shoe will help you travel faster in secret areas, but nowhere else, weirdly";



		        a25.icon = Resources.Load<Sprite>("Icons/Artifacts/151");

		        // The bonus step is .04 on a base of 1.
		        a25.bonusType = GlobalModTypes.secretMapTravelSpeed;
		        a25.baseBonus = 1;
                a25.modType = ModType.mult;
                a25.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a25.bonusIncreaseMethod = IncreaseType.additive;
		        a25.perLevelIncrease = .04;
	
		        a25.decayRate = 0;

		        // A first-level charge of 15 with a 5f step.
		        a25.chargeForFirstLevel = 15;
		        a25.chargeIncreaseMethod = IncreaseType.additive;
		        a25.chargeIncreaseAmount = 5f;

		        a25.maxLevel = 10;
		        a25.colors = new List<ArtifactColor> {ArtifactColor.purple, ArtifactColor.white, ArtifactColor.black};

		        a25.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Mullets2 is 5000 × (level − 1) and mullets5 is 5 × (level − 1) through level 9.
		        // Ooze2 and wood2 also climb.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 5000), new Resource(ResourceType.mullets5, 5), new Resource(ResourceType.ooze2, 25), new Resource(ResourceType.wood2, 250)};
		        a25.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 10000), new Resource(ResourceType.mullets5, 10), new Resource(ResourceType.ooze2, 50), new Resource(ResourceType.wood2, 500)};
		        a25.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        // Level 4 adds ore2 at 250. Ore2 then grows to 2500 by level 9.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 15000), new Resource(ResourceType.mullets5, 15), new Resource(ResourceType.ooze2, 75), new Resource(ResourceType.wood2, 1000), new Resource(ResourceType.ore2, 250)};
		        a25.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 20000), new Resource(ResourceType.mullets5, 20), new Resource(ResourceType.ooze2, 100), new Resource(ResourceType.wood2, 1500), new Resource(ResourceType.ore2, 500)};
		        a25.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        // Level 6 adds gems2 at 250, bringing the row to six resources.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 25000), new Resource(ResourceType.mullets5, 25), new Resource(ResourceType.ooze2, 150), new Resource(ResourceType.wood2, 2000), new Resource(ResourceType.ore2, 1000), new Resource(ResourceType.gems2, 250)};
		        a25.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 30000), new Resource(ResourceType.mullets5, 30), new Resource(ResourceType.ooze2, 200), new Resource(ResourceType.wood2, 3000), new Resource(ResourceType.ore2, 1500), new Resource(ResourceType.gems2, 500)};
		        a25.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        // At level 8, ooze3 replaces ooze2 at 25, 50, then 100 at level 10.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 35000), new Resource(ResourceType.mullets5, 35), new Resource(ResourceType.ooze3, 25), new Resource(ResourceType.wood2, 4000), new Resource(ResourceType.ore2, 2000), new Resource(ResourceType.gems2, 1000)};
		        a25.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 40000), new Resource(ResourceType.mullets5, 40), new Resource(ResourceType.ooze3, 50), new Resource(ResourceType.wood2, 5000), new Resource(ResourceType.ore2, 2500), new Resource(ResourceType.gems2, 1250)};
		        a25.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        // The final row switches the first column to mullets3 at 5000 and doubles the
		        // wood2, ore2 and gems2 amounts from level 9.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 5000), new Resource(ResourceType.mullets5, 50), new Resource(ResourceType.ooze3, 100), new Resource(ResourceType.wood2, 10000), new Resource(ResourceType.ore2, 5000), new Resource(ResourceType.gems2, 2500)};
		        a25.upgradeCosts.Add(up);

                // Returns the finished record for id 151.
                return a25;
            // Every row asks for the same nine columns: mullets, mullets5 and one each of ooze,
            // wood, ore, gems, runestones, prints and turds. All columns in a row share a tier.
            case 155:
                ArtifactData a26 = new ArtifactData();
		
		        a26.id = 155;
		        a26.name = "Amazing Alchemist Aorb";
		        a26.desc = "A mysterious (a)orb that mysteriously speeds up the process of turning one resource into another, which is a mysterious process.";



		        a26.icon = Resources.Load<Sprite>("Icons/Artifacts/155");

		        // The step of .1 is among the larger multiplier steps here.
		        a26.bonusType = GlobalModTypes.alchTransmuteSpeed;
		        a26.baseBonus = 1;
                a26.modType = ModType.mult;
                a26.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a26.bonusIncreaseMethod = IncreaseType.additive;
		        a26.perLevelIncrease = .1;
	
		        a26.decayRate = 0;

		        // A first-level charge of 11 with a 9f step.
		        a26.chargeForFirstLevel = 11;
		        a26.chargeIncreaseMethod = IncreaseType.additive;
		        a26.chargeIncreaseAmount = 9f;

		        a26.maxLevel = 10;
		        a26.colors = new List<ArtifactColor> {ArtifactColor.blue, ArtifactColor.orange, ArtifactColor.purple};

		        a26.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Levels 2 and 3 use base tiers. The level 3 row is exactly double level 2
		        // (mullets 50000, wood 5000, turds 100, and so on).
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 25000), new Resource(ResourceType.mullets5, 10), new Resource(ResourceType.ooze, 250), new Resource(ResourceType.wood, 2500), new Resource(ResourceType.ore, 2000), 
                    new Resource(ResourceType.gems, 1500), new Resource(ResourceType.runestones, 1000), new Resource(ResourceType.prints, 500), new Resource(ResourceType.turds, 50)};
		        a26.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 50000), new Resource(ResourceType.mullets5, 20), new Resource(ResourceType.ooze, 500), new Resource(ResourceType.wood, 5000), new Resource(ResourceType.ore, 4000), 
                    new Resource(ResourceType.gems, 3000), new Resource(ResourceType.runestones, 2000), new Resource(ResourceType.prints, 1000), new Resource(ResourceType.turds, 100)};
		        a26.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
                // Levels 4 to 8 use tier-2 resources, and each column rises by a fixed amount per
                // level. Ooze2 goes 75, 100, 125, 150, 175, and prints2 goes 150 to 350 in steps
                // of 50.
                up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 5000), new Resource(ResourceType.mullets5, 30), new Resource(ResourceType.ooze2, 75), new Resource(ResourceType.wood2, 750), new Resource(ResourceType.ore2, 600), 
                    new Resource(ResourceType.gems2, 450), new Resource(ResourceType.runestones2, 300), new Resource(ResourceType.prints2, 150), new Resource(ResourceType.turds2, 15)};
		        a26.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
                up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 7500), new Resource(ResourceType.mullets5, 40), new Resource(ResourceType.ooze2, 100), new Resource(ResourceType.wood2, 1000), new Resource(ResourceType.ore2, 800), 
                    new Resource(ResourceType.gems2, 600), new Resource(ResourceType.runestones2, 400), new Resource(ResourceType.prints2, 200), new Resource(ResourceType.turds2, 20)};
		        a26.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
                up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 10000), new Resource(ResourceType.mullets5, 50), new Resource(ResourceType.ooze2, 125), new Resource(ResourceType.wood2, 1250), new Resource(ResourceType.ore2, 1000), 
                    new Resource(ResourceType.gems2, 750), new Resource(ResourceType.runestones2, 500), new Resource(ResourceType.prints2, 250), new Resource(ResourceType.turds2, 25)};
		        a26.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
                up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 12500), new Resource(ResourceType.mullets5, 60), new Resource(ResourceType.ooze2, 150), new Resource(ResourceType.wood2, 1500), new Resource(ResourceType.ore2, 1200), 
                    new Resource(ResourceType.gems2, 900), new Resource(ResourceType.runestones2, 600), new Resource(ResourceType.prints2, 300), new Resource(ResourceType.turds2, 30)};
		        a26.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
                up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 15000), new Resource(ResourceType.mullets5, 70), new Resource(ResourceType.ooze2, 175), new Resource(ResourceType.wood2, 1750), new Resource(ResourceType.ore2, 1400), 
                    new Resource(ResourceType.gems2, 1050), new Resource(ResourceType.runestones2, 700), new Resource(ResourceType.prints2, 350), new Resource(ResourceType.turds2, 35)};
		        a26.upgradeCosts.Add(up);

                up = new UpgradeCost(9);
		        // Levels 9 and 10 move every column to tier 3. Mullets5 keeps its 10-per-level
		        // climb to 80 and 90.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 1750), new Resource(ResourceType.mullets5, 80), new Resource(ResourceType.ooze3, 20), new Resource(ResourceType.wood3, 200), new Resource(ResourceType.ore3, 160), 
                    new Resource(ResourceType.gems3, 120), new Resource(ResourceType.runestones3, 80), new Resource(ResourceType.prints3, 40), new Resource(ResourceType.turds3, 5)};
		        a26.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 2000), new Resource(ResourceType.mullets5, 90), new Resource(ResourceType.ooze3, 25), new Resource(ResourceType.wood3, 225), new Resource(ResourceType.ore3, 180), 
                    new Resource(ResourceType.gems3, 135), new Resource(ResourceType.runestones3, 90), new Resource(ResourceType.prints3, 45), new Resource(ResourceType.turds3, 8)};
		        a26.upgradeCosts.Add(up);

                // Returns the finished record for id 155.
                return a26;
            // A flat-mode artifact with base 0 and a step of 2. Each row costs three resources and
            // twenty of one item.
            case 160:
                ArtifactData a27 = new ArtifactData();
		
		        a27.id = 160;
		        a27.name = "Traditional Traveling Talisman";
		        a27.desc = "A token that allows expedition teams extra points to upgrade themselves for their travels, just as one would expect were one expecting such a thing";



		        a27.icon = Resources.Load<Sprite>("Icons/Artifacts/160");

		        // Flat with base 0 and step 2, the same as id 94.
		        a27.bonusType = GlobalModTypes.expedUpgPoints;
		        a27.baseBonus = 0;
                a27.modType = ModType.flat;
                a27.upgDisplayType = UpgradeDisplayType.flat;
		        a27.bonusIncreaseMethod = IncreaseType.additive;
		        a27.perLevelIncrease = 2;
	
		        a27.decayRate = 0;

		        // A first-level charge of 32 with a 10f step.
		        a27.chargeForFirstLevel = 32;
		        a27.chargeIncreaseMethod = IncreaseType.additive;
		        a27.chargeIncreaseAmount = 10f;

		        a27.maxLevel = 6;
		        a27.colors = new List<ArtifactColor> {ArtifactColor.red, ArtifactColor.orange, ArtifactColor.black};

		        a27.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Mullets2 grows by 5000 per level from 10000. Mullets5 and turds are 10 × (level
		        // − 1) and 50 × (level − 1).
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 10000), new Resource(ResourceType.mullets5, 10), new Resource(ResourceType.turds, 50)};
                // The item id goes 10500, 10501, 10502, 10503, 10504 across levels 2 to 6, with a
                // count of 20 each time.
                up.itemCost = new List<Item>{new Item(10500, 20)};
		        a27.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 15000), new Resource(ResourceType.mullets5, 20), new Resource(ResourceType.turds, 100)};
                up.itemCost = new List<Item>{new Item(10501, 20)};
		        a27.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 20000), new Resource(ResourceType.mullets5, 30), new Resource(ResourceType.turds, 150)};
                up.itemCost = new List<Item>{new Item(10502, 20)};
		        a27.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 25000), new Resource(ResourceType.mullets5, 40), new Resource(ResourceType.turds, 200)};
                up.itemCost = new List<Item>{new Item(10503, 20)};
		        a27.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 30000), new Resource(ResourceType.mullets5, 50), new Resource(ResourceType.turds, 250)};
                up.itemCost = new List<Item>{new Item(10504, 20)};
		        a27.upgradeCosts.Add(up);

                // Returns the finished record for id 160.
                return a27;
            // Costs mix mullets tiers with QuestCrest, marketCredits and a growing count of one
            // item.
            case 162:
                ArtifactData a28 = new ArtifactData();
		
		        a28.id = 162;
		        a28.name = "Roadrunner Feather";
		        a28.desc = "This feather will ensure your expeditions never get caught by a coyote becasue they're going too fast... and maybe an anvil fell on the coyote as well";



		        a28.icon = Resources.Load<Sprite>("Icons/Artifacts/162");

		        // The bonus step is .05 on a base of 1.
		        a28.bonusType = GlobalModTypes.expedSpeed;
		        a28.baseBonus = 1;
                a28.modType = ModType.mult;
                a28.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a28.bonusIncreaseMethod = IncreaseType.additive;
		        a28.perLevelIncrease = .05;
	
		        a28.decayRate = 0;

		        // A first-level charge of 21 with a 12f step.
		        a28.chargeForFirstLevel = 21;
		        a28.chargeIncreaseMethod = IncreaseType.additive;
		        a28.chargeIncreaseAmount = 12f;

		        a28.maxLevel = 5;
		        a28.colors = new List<ArtifactColor> {ArtifactColor.red, ArtifactColor.blue, ArtifactColor.orange};

		        a28.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // QuestCrest runs 2, 4, 8, 10 and marketCredits 25, 50, 100, 200 over levels 2 to
		        // 5. Mullets2 and mullets5 grow linearly, by 5000 and 5 per level.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 5000), new Resource(ResourceType.mullets5, 5), new Resource(ResourceType.QuestCrest, 2), new Resource(ResourceType.marketCredits, 25)};
                // Item 80500 is needed at 3 × (level − 1): 3, 6, 9, 12.
                up.itemCost = new List<Item>{new Item(80500, 3)};
		        a28.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 10000), new Resource(ResourceType.mullets5, 10), new Resource(ResourceType.QuestCrest, 4), new Resource(ResourceType.marketCredits, 50)};
                up.itemCost = new List<Item>{new Item(80500, 6)};
		        a28.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 15000), new Resource(ResourceType.mullets5, 15), new Resource(ResourceType.QuestCrest, 8), new Resource(ResourceType.marketCredits, 100)};
                up.itemCost = new List<Item>{new Item(80500, 9)};
		        a28.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 20000), new Resource(ResourceType.mullets5, 20), new Resource(ResourceType.QuestCrest, 10), new Resource(ResourceType.marketCredits, 200)};
                up.itemCost = new List<Item>{new Item(80500, 12)};
		        a28.upgradeCosts.Add(up);
		// Returns the finished record for id 162. The return sits at a shallower indent, but it
		// still belongs to this case.
		return a28;
            // One of the unlock-type artifacts. This one is in multiplier mode, with a negative
            // base and a percent display.
            case 172:
		        ArtifactData a29 = new ArtifactData();
		
		        a29.id = 172;
		        a29.name = "Orb of Containment";
		        a29.desc = "A magical orb that has some sort of power inside.  Perhaps by charging it up you can open it and unlock whatever power that is.";

		        a29.icon = Resources.Load<Sprite>("Icons/Artifacts/172");

		        // Unlock type, shared with ids 135 and 136, but here paired with ModType.mult.
		        a29.bonusType = GlobalModTypes.unlock;
		        // Of all cases in this switch, only this one has a negative baseBonus (−.25); its
		        // step is .25.
		        a29.baseBonus = -.25;
                // Of all cases here, only this one uses UpgradeDisplayType.percent.
                a29.upgDisplayType = UpgradeDisplayType.percent;
		        a29.modType = ModType.mult;
		        a29.bonusIncreaseMethod = IncreaseType.additive;
		        a29.perLevelIncrease = .25;
	
		        a29.decayRate = 0;

		        // A first-level charge of 50 with an 8f step.
		        a29.chargeForFirstLevel = 50;
		        a29.chargeIncreaseMethod = IncreaseType.additive;
		        a29.chargeIncreaseAmount = 8f;

		        a29.maxLevel = 5;
		        // Only two colors.
		        a29.colors = new List<ArtifactColor> {ArtifactColor.yellow, ArtifactColor.orange};

		        a29.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // The turds column climbs one tier per level while its amount drops: turds 25,
		        // turds2 15, turds3 10, turds4 5.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 10000), new Resource(ResourceType.mullets5, 10), new Resource(ResourceType.turds, 25)};
                // Each row needs two items: 10600 at 10 × (level − 1) and 80600 at 2 × (level −
                // 1).
                up.itemCost = new List<Item>{new Item(10600, 10), new Item(80600, 2)};
		        a29.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 15000), new Resource(ResourceType.mullets5, 20), new Resource(ResourceType.turds2, 15)};
                up.itemCost = new List<Item>{new Item(10600, 20), new Item(80600, 4)};
		        a29.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 20000), new Resource(ResourceType.mullets5, 30), new Resource(ResourceType.turds3, 10)};
                up.itemCost = new List<Item>{new Item(10600, 30), new Item(80600, 6)};
		        a29.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 25000), new Resource(ResourceType.mullets5, 40), new Resource(ResourceType.turds4, 5)};
                up.itemCost = new List<Item>{new Item(10600, 40), new Item(80600, 8)};
		        a29.upgradeCosts.Add(up);
	
		        // Returns the finished record for id 172.
		        return a29;
            // Each row costs mullets2 and mullets5 plus one Equipment object built with
            // Rarity.crappy.
            case 181:
		        ArtifactData a30 = new ArtifactData();
		
		        a30.id = 181;
		        a30.name = "Gleaming Gorilla Blessing Boosting Bulwark";
		        a30.desc = "This shield is completely imbued with the potent power of mullets and causes your blessings to be more powerful as a result";



		        a30.icon = Resources.Load<Sprite>("Icons/Artifacts/181");

		        // The step of .01 is the smallest per-level step in the switch.
		        a30.bonusType = GlobalModTypes.blessingPower;
		        a30.baseBonus = 1;
                a30.modType = ModType.mult;
                a30.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a30.bonusIncreaseMethod = IncreaseType.additive;
		        a30.perLevelIncrease = .01;
	
		        a30.decayRate = 0;

		        // A first-level charge of 32 with a 16f step.
		        a30.chargeForFirstLevel = 32;
		        a30.chargeIncreaseMethod = IncreaseType.additive;
		        a30.chargeIncreaseAmount = 16f;

		        a30.maxLevel = 10;
		        a30.colors = new List<ArtifactColor> {ArtifactColor.red, ArtifactColor.yellow, ArtifactColor.orange};

		        a30.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 5000), new Resource(ResourceType.mullets5, 10)};
                // The item list holds an Equipment instead of an Item. This compiles because
                // Equipment converts to Item. Its integer argument goes 2, 4, 5, 6 ... 11 across
                // levels 2 to 10.
                up.itemCost = new List<Item>{new Equipment(2, Rarity.crappy)};
		        a30.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 10000), new Resource(ResourceType.mullets5, 20)};
                // Mullets2 is 5000 × (level − 1) through level 9 and 50000 at level 10. Mullets5
                // is 10 × (level − 1) through level 9 and 100 at level 10.
                up.itemCost = new List<Item>{new Equipment(4, Rarity.crappy)};
		        a30.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 15000), new Resource(ResourceType.mullets5, 30)};
                up.itemCost = new List<Item>{new Equipment(5, Rarity.crappy)};
		        a30.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 20000), new Resource(ResourceType.mullets5, 40)};
                up.itemCost = new List<Item>{new Equipment(6, Rarity.crappy)};
		        a30.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 25000), new Resource(ResourceType.mullets5, 50)};
                up.itemCost = new List<Item>{new Equipment(7, Rarity.crappy)};
		        a30.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 30000), new Resource(ResourceType.mullets5, 60)};
                up.itemCost = new List<Item>{new Equipment(8, Rarity.crappy)};
		        a30.upgradeCosts.Add(up);

		        up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 35000), new Resource(ResourceType.mullets5, 70)};
                up.itemCost = new List<Item>{new Equipment(9, Rarity.crappy)};
		        a30.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 40000), new Resource(ResourceType.mullets5, 80)};
                up.itemCost = new List<Item>{new Equipment(10, Rarity.crappy)};
		        a30.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 50000), new Resource(ResourceType.mullets5, 100)};
                up.itemCost = new List<Item>{new Equipment(11, Rarity.crappy)};
		        a30.upgradeCosts.Add(up);

                // Returns the finished record for id 181.
                return a30;
            // Uses a reduxPercent display. Each row costs mullets2, mullets5 and 100 of one
            // rotating high-tier resource.
            case 182:
		        ArtifactData a31 = new ArtifactData();
		
		        a31.id = 182;
		        a31.name = "Treacherous Teapot of Woe";
		        a31.desc = "This pleasant fancy teapot makes your blessings cost less, which is nice, especially after several auto-renews...";



		        a31.icon = Resources.Load<Sprite>("Icons/Artifacts/182");

		        // Base 1, mult mode and a .05 step, shown as reduxPercent, like ids 116 and 211.
		        a31.bonusType = GlobalModTypes.blessingCost;
		        a31.baseBonus = 1;
                a31.modType = ModType.mult;
                a31.upgDisplayType = UpgradeDisplayType.reduxPercent;
		        a31.bonusIncreaseMethod = IncreaseType.additive;
		        a31.perLevelIncrease = .05;
	
		        a31.decayRate = 0;

		        // A first-level charge of 26 with a 15f step.
		        a31.chargeForFirstLevel = 26;
		        a31.chargeIncreaseMethod = IncreaseType.additive;
		        a31.chargeIncreaseAmount = 15f;

		        a31.maxLevel = 10;
		        a31.colors = new List<ArtifactColor> {ArtifactColor.blue, ArtifactColor.purple, ArtifactColor.white};

		        a31.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Mullets2 is 5000 × (level − 1) and mullets5 is 10 × (level − 1) in every row.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 5000), new Resource(ResourceType.wood3, 100), new Resource(ResourceType.mullets5, 10)};
		        a31.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        // The middle resource is always 100 and rotates: wood3, ore3, gems3, runestones3,
		        // prints3, ooze3, turds3, then wood4 and ore4 at levels 9 and 10.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 10000), new Resource(ResourceType.ore3, 100), new Resource(ResourceType.mullets5, 20)};
		        a31.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 15000), new Resource(ResourceType.gems3, 100), new Resource(ResourceType.mullets5, 30)};
		        a31.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 20000), new Resource(ResourceType.runestones3, 100), new Resource(ResourceType.mullets5, 40)};
		        a31.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 25000), new Resource(ResourceType.prints3, 100), new Resource(ResourceType.mullets5, 50)};
		        a31.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 30000), new Resource(ResourceType.ooze3, 100), new Resource(ResourceType.mullets5, 60)};
		        a31.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 35000), new Resource(ResourceType.turds3, 100), new Resource(ResourceType.mullets5, 70)};
		        a31.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 40000), new Resource(ResourceType.wood4, 100), new Resource(ResourceType.mullets5, 80)};
		        a31.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 45000), new Resource(ResourceType.ore4, 100), new Resource(ResourceType.mullets5, 90)};
		        a31.upgradeCosts.Add(up);

                // Returns the finished record for id 182.
                return a31;
            // Every row asks for eight columns (a mullets tier, ooze, wood, ore, gems, runestones,
            // prints, mullets5), and the tiers rise as the levels go up.
            case 190:
		        ArtifactData a32 = new ArtifactData();
		
		        a32.id = 190;
		        a32.name = "Eye of Agamoron";
		        a32.desc = "This powerful talisman (should it maybe be talisperson these days?) increases combat XP gain for all heroes";



		        a32.icon = Resources.Load<Sprite>("Icons/Artifacts/190");

                // A step of .1 on a base of 1.
                a32.bonusType = GlobalModTypes.xpHero;
		        a32.baseBonus = 1;
                a32.modType = ModType.mult;
                a32.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a32.bonusIncreaseMethod = IncreaseType.additive;
		        a32.perLevelIncrease = .1;
	
		        a32.decayRate = 0;

		        // A first-level charge of 22 with a 16f step.
		        a32.chargeForFirstLevel = 22;
		        a32.chargeIncreaseMethod = IncreaseType.additive;
		        a32.chargeIncreaseAmount = 16f;

		        a32.maxLevel = 10;
		        a32.colors = new List<ArtifactColor> {ArtifactColor.green, ArtifactColor.orange, ArtifactColor.white};

		        a32.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Levels 2 and 3 use base tiers. The level 3 row doubles every level 2 amount, for
		        // example ooze 250 to 500 and prints 1000 to 2000.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 25000), new Resource(ResourceType.ooze, 250), 
                    new Resource(ResourceType.wood, 10000), new Resource(ResourceType.ore, 10000), new Resource(ResourceType.gems, 5000), 
                    new Resource(ResourceType.runestones, 2500), new Resource(ResourceType.prints, 1000), new Resource(ResourceType.mullets5, 10)};
		        a32.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 50000), new Resource(ResourceType.ooze, 500), 
                    new Resource(ResourceType.wood, 20000), new Resource(ResourceType.ore, 20000), new Resource(ResourceType.gems, 10000), 
                    new Resource(ResourceType.runestones, 5000), new Resource(ResourceType.prints, 2000), new Resource(ResourceType.mullets5, 20)};
		        a32.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        // Levels 4 to 7 switch most columns to tier 2. Mullets5 keeps rising by 10 per
		        // level.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 7500), new Resource(ResourceType.ooze2, 100), 
                    new Resource(ResourceType.wood2, 3000), new Resource(ResourceType.ore2, 3000), new Resource(ResourceType.gems2, 2000), 
                    new Resource(ResourceType.runestones2, 750), new Resource(ResourceType.prints2, 300), new Resource(ResourceType.mullets5, 30)};
		        a32.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 10000), new Resource(ResourceType.ooze2, 150), 
                    new Resource(ResourceType.wood2, 4000), new Resource(ResourceType.ore2, 4000), new Resource(ResourceType.gems2, 2500), 
                    new Resource(ResourceType.runestones2, 1000), new Resource(ResourceType.prints2, 400), new Resource(ResourceType.mullets5, 40)};
		        a32.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 12500), new Resource(ResourceType.ooze2, 200), 
                    new Resource(ResourceType.wood2, 5000), new Resource(ResourceType.ore2, 5000), new Resource(ResourceType.gems2, 3000), 
                    new Resource(ResourceType.runestones2, 1250), new Resource(ResourceType.prints2, 500), new Resource(ResourceType.mullets5, 50)};
		        a32.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 15000), new Resource(ResourceType.ooze2, 250), 
                    new Resource(ResourceType.wood2, 6000), new Resource(ResourceType.ore2, 6000), new Resource(ResourceType.gems2, 3500), 
                    new Resource(ResourceType.runestones2, 1500), new Resource(ResourceType.prints2, 600), new Resource(ResourceType.mullets5, 60)};
		        a32.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        // Levels 8 to 10 move most columns to tier 3. The mullets3 amounts are 1750, 2000
		        // and 2500.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 1750), new Resource(ResourceType.ooze3, 50), 
                    new Resource(ResourceType.wood3, 700), new Resource(ResourceType.ore2, 700), new Resource(ResourceType.gems3, 400), 
                    new Resource(ResourceType.runestones3, 175), new Resource(ResourceType.prints3, 70), new Resource(ResourceType.mullets5, 70)};
		        a32.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 2000), new Resource(ResourceType.ooze3, 100), 
                    new Resource(ResourceType.wood3, 800), new Resource(ResourceType.ore2, 800), new Resource(ResourceType.gems3, 450), 
                    new Resource(ResourceType.runestones3, 200), new Resource(ResourceType.prints3, 80), new Resource(ResourceType.mullets5, 80)};
		        a32.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 2500), new Resource(ResourceType.ooze3, 150), 
                    new Resource(ResourceType.wood3, 900), new Resource(ResourceType.ore2, 900), new Resource(ResourceType.gems3, 500), 
                    new Resource(ResourceType.runestones3, 225), new Resource(ResourceType.prints3, 90), new Resource(ResourceType.mullets5, 90)};
		        a32.upgradeCosts.Add(up);

                // Returns the finished record for id 190.
                return a32;
            // Costs of eight or nine resources, with tiers rising column by column at different
            // levels.
            case 191:
		        ArtifactData a33 = new ArtifactData();
		
		        a33.id = 191;
		        a33.name = "Pendant of Criss Cross Applesauce";
		        a33.desc = "This neat little pendant has everyone want to follow the rules and do their job better, hence it increases class XP gain for all heroes";



		        a33.icon = Resources.Load<Sprite>("Icons/Artifacts/191");

                // A step of .1 on a base of 1.
                a33.bonusType = GlobalModTypes.xpClass;
		        a33.baseBonus = 1;
                a33.modType = ModType.mult;
                a33.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a33.bonusIncreaseMethod = IncreaseType.additive;
		        a33.perLevelIncrease = .1;
	
		        a33.decayRate = 0;

		        // A first-level charge of 19 with a 14f step.
		        a33.chargeForFirstLevel = 19;
		        a33.chargeIncreaseMethod = IncreaseType.additive;
		        a33.chargeIncreaseAmount = 14f;

		        a33.maxLevel = 10;
		        a33.colors = new List<ArtifactColor> {ArtifactColor.yellow, ArtifactColor.white};

		        a33.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Level 2 has no turds. Turds join at level 3 and later move up through turds2 and
		        // turds3.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 20000), new Resource(ResourceType.ooze, 2000), 
                    new Resource(ResourceType.wood, 5000), new Resource(ResourceType.ore, 4000), new Resource(ResourceType.gems, 3000), 
                    new Resource(ResourceType.runestones, 2000), new Resource(ResourceType.prints, 1000), new Resource(ResourceType.mullets5, 20)};
		        a33.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(3);
		        // Mullets2 grows by 20000 per level through level 6 (100000), then 125000 at level
		        // 7.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 40000), new Resource(ResourceType.ooze, 4000), 
                    new Resource(ResourceType.wood, 25000), new Resource(ResourceType.ore, 10000), new Resource(ResourceType.gems, 5000), 
                    new Resource(ResourceType.runestones, 4000), new Resource(ResourceType.prints, 2000), new Resource(ResourceType.turds, 200), new Resource(ResourceType.mullets5, 30)};
		        a33.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 60000), new Resource(ResourceType.ooze, 6000), 
                    new Resource(ResourceType.wood2, 5000), new Resource(ResourceType.ore2, 2000), 
                    new Resource(ResourceType.gems, 10000), new Resource(ResourceType.runestones, 5000), new Resource(ResourceType.prints, 2500), 
                    new Resource(ResourceType.turds, 300), new Resource(ResourceType.mullets5, 40)};
		        a33.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 80000), new Resource(ResourceType.ooze2, 800), 
                    new Resource(ResourceType.wood2, 7500), new Resource(ResourceType.ore2, 3000), new Resource(ResourceType.gems2, 1500), 
                    new Resource(ResourceType.runestones, 8000), new Resource(ResourceType.prints, 4000), new Resource(ResourceType.turds, 400), new Resource(ResourceType.mullets5, 50)};
		        a33.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 100000), new Resource(ResourceType.ooze2, 1000), 
                    new Resource(ResourceType.wood2, 10000), new Resource(ResourceType.ore2, 5000), new Resource(ResourceType.gems2, 2500), 
                    new Resource(ResourceType.runestones2, 1000), new Resource(ResourceType.prints, 5000), new Resource(ResourceType.turds2, 100), new Resource(ResourceType.mullets5, 60)};
		        a33.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 125000), new Resource(ResourceType.ooze2, 1250), 
                    new Resource(ResourceType.wood2, 25000), new Resource(ResourceType.ore2, 6000), new Resource(ResourceType.gems2, 3000), 
                    new Resource(ResourceType.runestones2, 1500), new Resource(ResourceType.prints2, 750), new Resource(ResourceType.turds2, 150), new Resource(ResourceType.mullets5, 70)};
		        a33.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        // At level 8 the first column moves to mullets3 (15000, 20000, 25000).
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 15000), new Resource(ResourceType.ooze2, 1500), 
                    new Resource(ResourceType.wood3, 3000), new Resource(ResourceType.ore2, 10000), new Resource(ResourceType.gems2, 5000), 
                    new Resource(ResourceType.runestones2, 2500), new Resource(ResourceType.prints2, 1250), new Resource(ResourceType.turds2, 250), new Resource(ResourceType.mullets5, 80)};
		        a33.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 20000), new Resource(ResourceType.ooze2, 2000), 
                    new Resource(ResourceType.wood3, 4000), new Resource(ResourceType.ore2, 15000), new Resource(ResourceType.gems2, 7500), 
                    new Resource(ResourceType.runestones2, 3500), new Resource(ResourceType.prints2, 1750), new Resource(ResourceType.turds3, 50), new Resource(ResourceType.mullets5, 90)};
		        a33.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 25000), new Resource(ResourceType.ooze2, 2500), 
                    new Resource(ResourceType.wood3, 5000), new Resource(ResourceType.ore3, 2000), new Resource(ResourceType.gems2, 10000), 
                    new Resource(ResourceType.runestones2, 5000), new Resource(ResourceType.prints2, 2500), new Resource(ResourceType.turds3, 100), new Resource(ResourceType.mullets5, 100)};
		        a33.upgradeCosts.Add(up);

                // Returns the finished record for id 191.
                return a33;
            // Levels 2 to 5 cost a spread of base materials. Levels 6 to 10 switch to a different
            // set: mullets4, salvage, mathFragments, marketCredits, QuestCrest and turds tiers.
            case 192:
		        ArtifactData a34 = new ArtifactData();
		
		        a34.id = 192;
		        a34.name = "Angry Jade Sun Crest";
		        a34.desc = "This crest is so sunny and so angry... and helps heroes get more activity XP when they do activities";



		        a34.icon = Resources.Load<Sprite>("Icons/Artifacts/192");

                // A step of .1 on a base of 1.
                a34.bonusType = GlobalModTypes.xpActivity;
		        a34.baseBonus = 1;
                a34.modType = ModType.mult;
                a34.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a34.bonusIncreaseMethod = IncreaseType.additive;
		        a34.perLevelIncrease = .1;
	
		        a34.decayRate = 0;

		        // A first-level charge of 18 with a 15f step.
		        a34.chargeForFirstLevel = 18;
		        a34.chargeIncreaseMethod = IncreaseType.additive;
		        a34.chargeIncreaseAmount = 15f;

		        a34.maxLevel = 10;
		        a34.colors = new List<ArtifactColor> {ArtifactColor.yellow, ArtifactColor.green, ArtifactColor.white};

		        a34.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Early rows double from level 2 to level 3 in several columns: wood 10000 to
		        // 20000 and gems 4000 to 8000.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 10000), new Resource(ResourceType.ooze, 5000), 
                    new Resource(ResourceType.wood, 10000), new Resource(ResourceType.ore, 5000), new Resource(ResourceType.gems, 4000), 
                    new Resource(ResourceType.runestones, 3000), new Resource(ResourceType.prints, 2000), new Resource(ResourceType.mullets5, 20)};
		        a34.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 20000), new Resource(ResourceType.ooze2, 1000), 
                    new Resource(ResourceType.wood, 20000), new Resource(ResourceType.ore, 10000), new Resource(ResourceType.gems, 8000), 
                    new Resource(ResourceType.runestones, 6000), new Resource(ResourceType.prints, 4000), new Resource(ResourceType.mullets5, 30)};
		        a34.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 30000), new Resource(ResourceType.ooze2, 1500), 
                    new Resource(ResourceType.wood2, 3000), new Resource(ResourceType.ore2, 1500), new Resource(ResourceType.gems2, 1200), 
                    new Resource(ResourceType.runestones, 9000), new Resource(ResourceType.prints, 6000), new Resource(ResourceType.turds, 200), new Resource(ResourceType.mullets5, 40)};
		        a34.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 4000), new Resource(ResourceType.ooze3, 300), 
                    new Resource(ResourceType.wood2, 4000), new Resource(ResourceType.ore2, 2000), new Resource(ResourceType.gems2, 1600), 
                    new Resource(ResourceType.runestones2, 1200), new Resource(ResourceType.prints, 8000), new Resource(ResourceType.turds, 400), new Resource(ResourceType.mullets5, 50)};
		        a34.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        // From level 6 the salvage tier is 2 × (level − 5): salvage2, salvage4, salvage6,
		        // salvage8, salvage10, always at 200.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 500), new Resource(ResourceType.salvage2, 200), 
                    new Resource(ResourceType.mathFragments, 400), new Resource(ResourceType.marketCredits, 1000), new Resource(ResourceType.QuestCrest, 20), 
                    new Resource(ResourceType.turds2, 50), new Resource(ResourceType.mullets5, 60)};
		        a34.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        // In the later rows mathFragments rise by 200, marketCredits by 500 and QuestCrest
		        // by 5 per level. Level 8 therefore needs 800, 2000 and 30.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 600), new Resource(ResourceType.salvage4, 200), 
                    new Resource(ResourceType.mathFragments, 600), new Resource(ResourceType.marketCredits, 1500), new Resource(ResourceType.QuestCrest, 25), 
                    new Resource(ResourceType.turds2, 100), new Resource(ResourceType.mullets5, 70)};
		        a34.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 700), new Resource(ResourceType.salvage6, 200), 
                    new Resource(ResourceType.mathFragments, 800), new Resource(ResourceType.marketCredits, 2000), new Resource(ResourceType.QuestCrest, 30), 
                    new Resource(ResourceType.turds3, 50), new Resource(ResourceType.mullets5, 80)};
		        a34.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 700), new Resource(ResourceType.salvage8, 200), 
                    new Resource(ResourceType.mathFragments, 1000), new Resource(ResourceType.marketCredits, 2500), new Resource(ResourceType.QuestCrest, 35), 
                    new Resource(ResourceType.turds3, 100), new Resource(ResourceType.mullets5, 90)};
		        a34.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 850), new Resource(ResourceType.salvage10, 200), 
                    new Resource(ResourceType.mathFragments, 1200), new Resource(ResourceType.marketCredits, 3000), new Resource(ResourceType.QuestCrest, 40), 
                    new Resource(ResourceType.turds4, 50), new Resource(ResourceType.mullets5, 100)};
		        a34.upgradeCosts.Add(up);

                // Returns the finished record for id 192.
                return a34;
            // Every column grows linearly with level, so each row is a fixed multiple of the level
            // number.
            case 193:
		        ArtifactData a35 = new ArtifactData();
		
		        // The parameter is copied here. It equals 193 whenever this case runs.
		        a35.id = id;
		        a35.name = "Cracked Crystal Cirulean Circle";
		        a35.desc = "Apparently the crack is a good thing, as the enery that leaks from this thing makes your skills level up faster";



		        // The path is built by concatenation: 193.ToString() gives "193", so the path is
		        // "Icons/Artifacts/193". Changing the case label also changes the path.
		        a35.icon = Resources.Load<Sprite>("Icons/Artifacts/" + id.ToString());

                // A step of .1 on a base of 1.
                a35.bonusType = GlobalModTypes.xpSkill;
		        a35.baseBonus = 1;
                a35.modType = ModType.mult;
                a35.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a35.bonusIncreaseMethod = IncreaseType.additive;
		        a35.perLevelIncrease = .1;
	
		        a35.decayRate = 0;

		        // A first-level charge of 15 with a 13f step.
		        a35.chargeForFirstLevel = 15;
		        a35.chargeIncreaseMethod = IncreaseType.additive;
		        a35.chargeIncreaseAmount = 13f;

		        a35.maxLevel = 10;
		        a35.colors = new List<ArtifactColor> {ArtifactColor.blue, ArtifactColor.yellow, ArtifactColor.black};

		        a35.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Each amount is a per-column rate times the level: mullets3 500, ooze2 250, wood2
		        // 500, ore2 250, gems2 200, runestones2 150, prints2 100, mullets5 5. At level 7
		        // this gives 3500, 1750, 3500, 1750, 1400, 1050, 700 and 35, as written below.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 1000), new Resource(ResourceType.ooze2, 500), 
                    new Resource(ResourceType.wood2, 1000), new Resource(ResourceType.ore2, 500), new Resource(ResourceType.gems2, 400), 
                    new Resource(ResourceType.runestones2, 300), new Resource(ResourceType.prints2, 200), new Resource(ResourceType.mullets5, 10)};
		        a35.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 1500), new Resource(ResourceType.ooze2, 750), 
                    new Resource(ResourceType.wood2, 1500), new Resource(ResourceType.ore2, 750), new Resource(ResourceType.gems2, 600), 
                    new Resource(ResourceType.runestones2, 450), new Resource(ResourceType.prints2, 300), new Resource(ResourceType.mullets5, 15)};
		        a35.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 2000), new Resource(ResourceType.ooze2, 1000), 
                    new Resource(ResourceType.wood2, 2000), new Resource(ResourceType.ore2, 1000), new Resource(ResourceType.gems2, 800), 
                    new Resource(ResourceType.runestones2, 600), new Resource(ResourceType.prints2, 400), new Resource(ResourceType.mullets5, 20)};
		        a35.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 2500), new Resource(ResourceType.ooze2, 1250), 
                    new Resource(ResourceType.wood2, 2500), new Resource(ResourceType.ore2, 1250), new Resource(ResourceType.gems2, 1000), 
                    new Resource(ResourceType.runestones2, 750), new Resource(ResourceType.prints2, 500), new Resource(ResourceType.mullets5, 25)};
		        a35.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 3000), new Resource(ResourceType.ooze2, 1500), 
                    new Resource(ResourceType.wood2, 3000), new Resource(ResourceType.ore2, 1500), new Resource(ResourceType.gems2, 1200), 
                    new Resource(ResourceType.runestones2, 900), new Resource(ResourceType.prints2, 600), new Resource(ResourceType.mullets5, 30)};
		        a35.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 3500), new Resource(ResourceType.ooze2, 1750), 
                    new Resource(ResourceType.wood2, 3500), new Resource(ResourceType.ore2, 1750), new Resource(ResourceType.gems2, 1400), 
                    new Resource(ResourceType.runestones2, 1050), new Resource(ResourceType.prints2, 700), new Resource(ResourceType.mullets5, 35)};
		        a35.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 4000), new Resource(ResourceType.ooze2, 2000), 
                    new Resource(ResourceType.wood2, 4000), new Resource(ResourceType.ore2, 2000), new Resource(ResourceType.gems2, 1600), 
                    new Resource(ResourceType.runestones2, 1200), new Resource(ResourceType.prints2, 800), new Resource(ResourceType.mullets5, 40)};
		        a35.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 4500), new Resource(ResourceType.ooze2, 2250), 
                    new Resource(ResourceType.wood2, 4500), new Resource(ResourceType.ore2, 2250), new Resource(ResourceType.gems2, 1800), 
                    new Resource(ResourceType.runestones2, 1350), new Resource(ResourceType.prints2, 900), new Resource(ResourceType.mullets5, 45)};
		        a35.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 5000), new Resource(ResourceType.ooze2, 2500), 
                    new Resource(ResourceType.wood2, 5000), new Resource(ResourceType.ore2, 2500), new Resource(ResourceType.gems2, 2000), 
                    new Resource(ResourceType.runestones2, 1500), new Resource(ResourceType.prints2, 1000), new Resource(ResourceType.mullets5, 50)};
		        a35.upgradeCosts.Add(up);

                // Returns the finished record for id 193.
                return a35;
            // A flat-mode artifact with base 0 and a step of 10. Costs pair resources with one
            // item whose count rises.
            case 200:
		        ArtifactData a36 = new ArtifactData();
		
		        a36.id = 200;
		        a36.name = "Cynical Lute of the Cataclysm";
		        a36.desc = "Despite the name, this lute is rather pleasant and embues all heroes around it with some extra talent... points";



		        a36.icon = Resources.Load<Sprite>("Icons/Artifacts/200");

                // Flat with base 0 and step 10.
                a36.bonusType = GlobalModTypes.talentPoints;
		        a36.baseBonus = 0;
                a36.modType = ModType.flat;
                a36.upgDisplayType = UpgradeDisplayType.flat;
		        a36.bonusIncreaseMethod = IncreaseType.additive;
		        a36.perLevelIncrease = 10;
	
		        a36.decayRate = 0;

		        // A first-level charge of 16 with a 12f step.
		        a36.chargeForFirstLevel = 16;
		        a36.chargeIncreaseMethod = IncreaseType.additive;
		        a36.chargeIncreaseAmount = 12f;

		        a36.maxLevel = 10;
		        a36.colors = new List<ArtifactColor> {ArtifactColor.yellow, ArtifactColor.orange, ArtifactColor.black};

		        a36.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 30000), new Resource(ResourceType.wood, 5000), new Resource(ResourceType.mullets5, 2)};
                // Levels 2 and 3 use item 10050 at counts 5 and 10. Level 4 uses 10051 at 2.
                up.itemCost = new List<Item>{new Item(10050, 5)};
		        a36.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 60000), new Resource(ResourceType.wood, 10000), new Resource(ResourceType.mullets5, 4)};
                up.itemCost = new List<Item>{new Item(10050, 10)};
		        a36.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 90000), new Resource(ResourceType.wood, 15000), new Resource(ResourceType.mullets5, 6)};
                up.itemCost = new List<Item>{new Item(10051, 2)};
		        a36.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 12000), new Resource(ResourceType.wood, 20000), new Resource(ResourceType.mullets5, 8)};
                // From level 5 the item is 99090, at counts 1, 2, 3, 4, 6, 10 for levels 5 to 10.
                up.itemCost = new List<Item>{new Item(99090, 1)};
		        a36.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        // Wood moves up to wood2 from level 6 and to wood3 at level 10, while mullets2
		        // grows.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 15000), new Resource(ResourceType.wood2, 3000), new Resource(ResourceType.mullets5, 10)};
                up.itemCost = new List<Item>{new Item(99090, 2)};
		        a36.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 18000), new Resource(ResourceType.wood2, 3500), new Resource(ResourceType.mullets5, 12)};
                up.itemCost = new List<Item>{new Item(99090, 3)};
		        a36.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 24000), new Resource(ResourceType.wood2, 4000), new Resource(ResourceType.mullets5, 14)};
                up.itemCost = new List<Item>{new Item(99090, 4)};
		        a36.upgradeCosts.Add(up);

                up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 30000), new Resource(ResourceType.wood2, 6000), new Resource(ResourceType.mullets5, 16)};
                up.itemCost = new List<Item>{new Item(99090, 6)};
		        a36.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 40000), new Resource(ResourceType.wood3, 1000), new Resource(ResourceType.mullets5, 20)};
                up.itemCost = new List<Item>{new Item(99090, 10)};
		        a36.upgradeCosts.Add(up);

                // Returns the finished record for id 200.
                return a36;
            // Costs are a mullets tier, runestones and mullets5. Each column moves up a tier
            // partway through.
            case 209:
		        ArtifactData a37 = new ArtifactData();
		
		        a37.id = 209;
		        a37.name = "Silver Signet of the Spiked Stallion";
		        a37.desc = "This coin is so rare that it increases the rarity of everything around it for miles... but only once, and only when something is first found";



		        a37.icon = Resources.Load<Sprite>("Icons/Artifacts/209");

                // The bonus step is .05 on a base of 1.
                a37.bonusType = GlobalModTypes.equipmentRarity;
		        a37.baseBonus = 1;
                a37.modType = ModType.mult;
                a37.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a37.bonusIncreaseMethod = IncreaseType.additive;
		        a37.perLevelIncrease = .05;
	
		        a37.decayRate = 0;

		        // A first-level charge of 25 with a 20f step.
		        a37.chargeForFirstLevel = 25;
		        a37.chargeIncreaseMethod = IncreaseType.additive;
		        a37.chargeIncreaseAmount = 20f;

		        a37.maxLevel = 10;
		        a37.colors = new List<ArtifactColor> {ArtifactColor.white, ArtifactColor.black};

		        a37.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Mullets are 40000 × (level − 1) and runestones 2000 × (level − 1) for levels 2
		        // to 5.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 40000), new Resource(ResourceType.runestones, 2000), new Resource(ResourceType.mullets5, 10)};
		        a37.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 80000), new Resource(ResourceType.runestones, 4000), new Resource(ResourceType.mullets5, 15)};
		        a37.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 120000), new Resource(ResourceType.runestones, 6000), new Resource(ResourceType.mullets5, 20)};
		        a37.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 160000), new Resource(ResourceType.runestones, 8000), new Resource(ResourceType.mullets5, 15)};
		        a37.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        // Level 6 moves mullets to mullets2 (20000 rising to 50000). Level 7 moves
		        // runestones to runestones2 (1200 to 2500).
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 20000), new Resource(ResourceType.runestones, 10000), new Resource(ResourceType.mullets5, 30)};
		        a37.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 25000), new Resource(ResourceType.runestones2, 1200), new Resource(ResourceType.mullets5, 35)};
		        a37.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 30000), new Resource(ResourceType.runestones2, 1600), new Resource(ResourceType.mullets5, 40)};
		        a37.upgradeCosts.Add(up);

                up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 40000), new Resource(ResourceType.runestones2, 2000), new Resource(ResourceType.mullets5, 45)};
		        a37.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 50000), new Resource(ResourceType.runestones2, 2500), new Resource(ResourceType.mullets5, 50)};
		        a37.upgradeCosts.Add(up);

                // Returns the finished record for id 209.
                return a37;
            // The only color is yellow. From level 3, each row asks for five consecutive item ids
            // at ten each.
            case 210:
		        ArtifactData a38 = new ArtifactData();
		
		        a38.id = 210;
		        a38.name = "Charmed Coin of the Serendipitous Stag";
		        a38.desc = "This coin is imbued with pure luck and causes your enemies to get butterfingers and just drop their best stuff more often";



		        a38.icon = Resources.Load<Sprite>("Icons/Artifacts/210");

                // The bonus step is .05 on a base of 1.
                a38.bonusType = GlobalModTypes.dropChanceAll;
		        a38.baseBonus = 1;
                a38.modType = ModType.mult;
                a38.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a38.bonusIncreaseMethod = IncreaseType.additive;
		        a38.perLevelIncrease = .05;
	
		        a38.decayRate = 0;

		        // A first-level charge of 28 with a 19f step.
		        a38.chargeForFirstLevel = 28;
		        a38.chargeIncreaseMethod = IncreaseType.additive;
		        a38.chargeIncreaseAmount = 19f;

		        a38.maxLevel = 10;
		        a38.colors = new List<ArtifactColor> {ArtifactColor.yellow};

		        a38.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 5000), new Resource(ResourceType.mullets5, 5)};
                // Level 2 asks for a single item, 10100, at count 20.
                up.itemCost = new List<Item>{new Item(10100, 20)};
		        a38.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 10000), new Resource(ResourceType.mullets5, 10)};
                // At level L ≥ 3 the five ids are 10000 + 100 × (L − 1) plus 0 to 4. Level 3 gives
                // 10200 to 10204, and level 10 gives 10900 to 10904.
                up.itemCost = new List<Item>{new Item(10200, 10), new Item(10201, 10), new Item(10202, 10), new Item(10203, 10), new Item(10204, 10)};
		        a38.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 15000), new Resource(ResourceType.mullets5, 15)};
                up.itemCost = new List<Item>{new Item(10300, 10), new Item(10301, 10), new Item(10302, 10), new Item(10303, 10), new Item(10304, 10)};
		        a38.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 20000), new Resource(ResourceType.mullets5, 20)};
                up.itemCost = new List<Item>{new Item(10400, 10), new Item(10401, 10), new Item(10402, 10), new Item(10403, 10), new Item(10404, 10)};
		        a38.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 25000), new Resource(ResourceType.mullets5, 25)};
                up.itemCost = new List<Item>{new Item(10500, 10), new Item(10501, 10), new Item(10502, 10), new Item(10503, 10), new Item(10504, 10)};
		        a38.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        // At level 7 the first column moves from mullets2 to mullets3 (3000 rising by
		        // 500). Mullets5 rises by 5 per level throughout.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 3000), new Resource(ResourceType.mullets5, 30)};
                up.itemCost = new List<Item>{new Item(10600, 10), new Item(10601, 10), new Item(10602, 10), new Item(10603, 10), new Item(10604, 10)};
		        a38.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 3500), new Resource(ResourceType.mullets5, 35)};
                up.itemCost = new List<Item>{new Item(10700, 10), new Item(10701, 10), new Item(10702, 10), new Item(10703, 10), new Item(10704, 10)};
		        a38.upgradeCosts.Add(up);

                up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 4000), new Resource(ResourceType.mullets5, 40)};
                up.itemCost = new List<Item>{new Item(10800, 10), new Item(10801, 10), new Item(10802, 10), new Item(10803, 10), new Item(10804, 10)};
		        a38.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 4500), new Resource(ResourceType.mullets5, 45)};
                up.itemCost = new List<Item>{new Item(10900, 10), new Item(10901, 10), new Item(10902, 10), new Item(10903, 10), new Item(10904, 10)};
		        a38.upgradeCosts.Add(up);

                // Returns the finished record for id 210.
                return a38;
            // Uses a reduxPercent display with a single black color. The item column alternates
            // between two ids, and its count grows every level.
            case 211:
		        ArtifactData a39 = new ArtifactData();
		
		        a39.id = 211;
		        a39.name = "Vile Vat of Slimy Skulls";
		        a39.desc = "This uber gross testiment to death actually makes you come back to life more quickly.";



		        a39.icon = Resources.Load<Sprite>("Icons/Artifacts/211");

                // Base 1, mult mode and a .05 step, shown as reduxPercent.
                a39.bonusType = GlobalModTypes.speedRez;
		        a39.baseBonus = 1;
                a39.modType = ModType.mult;
                a39.upgDisplayType = UpgradeDisplayType.reduxPercent;
		        a39.bonusIncreaseMethod = IncreaseType.additive;
		        a39.perLevelIncrease = .05;
	
		        a39.decayRate = 0;

		        // A first-level charge of 27 with a 22f step.
		        a39.chargeForFirstLevel = 27;
		        a39.chargeIncreaseMethod = IncreaseType.additive;
		        a39.chargeIncreaseAmount = 22f;

		        a39.maxLevel = 10;
		        // A single-color list.
		        a39.colors = new List<ArtifactColor> {ArtifactColor.black};

		        a39.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Mullets3 is 500 × (level − 1) through level 9, then 5000. Mullets5 and turds4
		        // follow 5 × (level − 1) until they diverge in the later rows.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 500), new Resource(ResourceType.ooze3, 50), new Resource(ResourceType.turds4, 5), new Resource(ResourceType.mullets5, 5)};
                // Even levels use item 10800 and odd levels use 80500. The count runs 5, 10, 15
                // ... 40, then 50 at level 10.
                up.itemCost = new List<Item>{new Item(10800, 5)};
		        a39.upgradeCosts.Add(up);

		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 1000), new Resource(ResourceType.ooze3, 100), new Resource(ResourceType.turds4, 10), new Resource(ResourceType.mullets5, 10)};
                up.itemCost = new List<Item>{new Item(80500, 10)};
		        a39.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 1500), new Resource(ResourceType.ooze3, 150), new Resource(ResourceType.turds4, 15), new Resource(ResourceType.mullets5, 15)};
                up.itemCost = new List<Item>{new Item(10800, 15)};
		        a39.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 2000), new Resource(ResourceType.ooze3, 200), new Resource(ResourceType.turds4, 20), new Resource(ResourceType.mullets5, 20)};
                up.itemCost = new List<Item>{new Item(80500, 20)};
		        a39.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 2500), new Resource(ResourceType.ooze3, 250), new Resource(ResourceType.turds4, 25), new Resource(ResourceType.mullets5, 25)};
                up.itemCost = new List<Item>{new Item(10800, 25)};
		        a39.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 3000), new Resource(ResourceType.ooze3, 300), new Resource(ResourceType.turds4, 30), new Resource(ResourceType.mullets5, 30)};
                up.itemCost = new List<Item>{new Item(80500, 30)};
		        a39.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 3500), new Resource(ResourceType.ooze3, 350), new Resource(ResourceType.turds4, 40), new Resource(ResourceType.mullets5, 35)};
                up.itemCost = new List<Item>{new Item(10800, 35)};
		        a39.upgradeCosts.Add(up);

                up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 4000), new Resource(ResourceType.ooze3, 500), new Resource(ResourceType.turds4, 50), new Resource(ResourceType.mullets5, 40)};
                // Levels 9 and 10 each add one more single item (1300, then 1301) to the list.
                up.itemCost = new List<Item>{new Item(80500, 40), new Item(1300, 1)};
		        a39.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 5000), new Resource(ResourceType.ooze3, 750), new Resource(ResourceType.turds4, 75), new Resource(ResourceType.mullets5, 50)};
                up.itemCost = new List<Item>{new Item(10800, 50), new Item(1301, 1)};
		        a39.upgradeCosts.Add(up);

                // Returns the finished record for id 211.
                return a39;
            // Each row asks for mullets2, mullets5 and four consecutive item ids at ten each.
            case 220:
		        ArtifactData a40 = new ArtifactData();
		
		        a40.id = 220;
		        a40.name = "Energy Bar of Eternity";
		        a40.desc = "Just being around this energy bar gives your heroes the added focus and energy to study like crazy.  Sounds like a dumb infomercial but it is true!";



		        a40.icon = Resources.Load<Sprite>("Icons/Artifacts/220");

                // The bonus step is .05 on a base of 1.
                a40.bonusType = GlobalModTypes.studySpeed;
		        a40.baseBonus = 1;
                a40.modType = ModType.mult;
                a40.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a40.bonusIncreaseMethod = IncreaseType.additive;
		        a40.perLevelIncrease = .05;
	
		        a40.decayRate = 0;

		        // A first-level charge of 28 with a 23f step.
		        a40.chargeForFirstLevel = 28;
		        a40.chargeIncreaseMethod = IncreaseType.additive;
		        a40.chargeIncreaseAmount = 23f;

		        a40.maxLevel = 10;
		        a40.colors = new List<ArtifactColor> {ArtifactColor.red, ArtifactColor.yellow, ArtifactColor.white};

		        a40.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 7500), new Resource(ResourceType.mullets5, 5)};
                // Item groups come in overlapping pairs: level 2 uses 1090 to 1093 and level 3
                // uses 1092 to 1095, so the two share 1092 and 1093.
                up.itemCost = new List<Item>{new Item(1090, 10), new Item(1091, 10), new Item(1092, 10), new Item(1093, 10)};
		        a40.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 15000), new Resource(ResourceType.mullets5, 10)};
                up.itemCost = new List<Item>{new Item(1092, 10), new Item(1093, 10), new Item(1094, 10), new Item(1095, 10)};
		        a40.upgradeCosts.Add(up);

		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 22500), new Resource(ResourceType.mullets5, 15)};
                up.itemCost = new List<Item>{new Item(1110, 10), new Item(1111, 10), new Item(1112, 10), new Item(1113, 10)};
		        a40.upgradeCosts.Add(up);

		        up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 30000), new Resource(ResourceType.mullets5, 20)};
                up.itemCost = new List<Item>{new Item(1112, 10), new Item(1113, 10), new Item(1114, 10), new Item(1115, 10)};
		        a40.upgradeCosts.Add(up);

		        up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 40000), new Resource(ResourceType.mullets5, 25)};
                // The same pairing repeats at levels 6 and 7 (1051 to 1054, 1053 to 1056) and
                // levels 8 and 9 (1071 to 1074, 1073 to 1076).
                up.itemCost = new List<Item>{new Item(1051, 10), new Item(1052, 10), new Item(1053, 10), new Item(1054, 10)};
		        a40.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 50000), new Resource(ResourceType.mullets5, 30)};
                up.itemCost = new List<Item>{new Item(1053, 10), new Item(1054, 10), new Item(1055, 10), new Item(1056, 10)};
		        a40.upgradeCosts.Add(up);

		        up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 60000), new Resource(ResourceType.mullets5, 35)};
                up.itemCost = new List<Item>{new Item(1071, 10), new Item(1072, 10), new Item(1073, 10), new Item(1074, 10)};
		        a40.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 70000), new Resource(ResourceType.mullets5, 40)};
                up.itemCost = new List<Item>{new Item(1073, 10), new Item(1074, 10), new Item(1075, 10), new Item(1076, 10)};
		        a40.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 80000), new Resource(ResourceType.mullets5, 50)};
                up.itemCost = new List<Item>{new Item(1131, 10), new Item(1132, 10), new Item(1133, 10), new Item(1134, 10)};
		        a40.upgradeCosts.Add(up);

                // Returns the finished record for id 220.
                return a40;
            // An airship resource chain grows by one tier per level, to six tiers.
            case 250:
		        ArtifactData a41 = new ArtifactData();
		
		        a41.id = 250;
		        a41.name = "Wings of the Valkyrye";
		        a41.desc = "These magical wings seem to be made of bread, but they still inexplicably boost your heroes' airship XP gain";



		        a41.icon = Resources.Load<Sprite>("Icons/Artifacts/250");

                // A step of .1 on a base of 1.
                a41.bonusType = GlobalModTypes.xpAirship;
		        a41.baseBonus = 1;
                a41.modType = ModType.mult;
                a41.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a41.bonusIncreaseMethod = IncreaseType.additive;
		        a41.perLevelIncrease = .1;
	
		        a41.decayRate = 0;

		        // A first-level charge of 40 with a 25f step.
		        a41.chargeForFirstLevel = 40;
		        a41.chargeIncreaseMethod = IncreaseType.additive;
		        a41.chargeIncreaseAmount = 25f;

		        a41.maxLevel = 10;
		        a41.colors = new List<ArtifactColor> {ArtifactColor.blue, ArtifactColor.white};

                a41.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Level 2 needs only airship1. Each later level adds the next airship tier up to
		        // airship6 at level 7.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 1000), new Resource(ResourceType.ooze2, 500), new Resource(ResourceType.airship1, 100), new Resource(ResourceType.mullets5, 10)};
		        a41.upgradeCosts.Add(up);

                up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 2000), new Resource(ResourceType.ooze2, 750), new Resource(ResourceType.airship1, 200), 
                    new Resource(ResourceType.airship2, 100), new Resource(ResourceType.mullets5, 20)};
		        a41.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 3000), new Resource(ResourceType.ooze2, 1000), new Resource(ResourceType.airship1, 300), 
                    new Resource(ResourceType.airship2, 150), new Resource(ResourceType.airship3, 75), new Resource(ResourceType.mullets5, 30)};
		        a41.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 4000), new Resource(ResourceType.ooze2, 1500), new Resource(ResourceType.airship1, 400), 
                    new Resource(ResourceType.airship2, 200), new Resource(ResourceType.airship3, 100), new Resource(ResourceType.airship4, 50), new Resource(ResourceType.mullets5, 40)};
		        a41.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        // Within a row each airship tier is about half the one before it, rounded. At
		        // level 6 that gives 600, 300, 150, 75, then 38 for 37.5.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 5000), new Resource(ResourceType.ooze2, 2000), new Resource(ResourceType.airship1, 600), 
                    new Resource(ResourceType.airship2, 300), new Resource(ResourceType.airship3, 150), new Resource(ResourceType.airship4, 75), new Resource(ResourceType.airship5, 38), new Resource(ResourceType.mullets5, 50)};
		        a41.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        // From level 7 all six airship tiers appear in every row. Mullets3 and mullets5
		        // keep growing by 1000 and 10.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 6000), new Resource(ResourceType.ooze2, 2500), new Resource(ResourceType.airship1, 800), 
                    new Resource(ResourceType.airship2, 400), new Resource(ResourceType.airship3, 200), new Resource(ResourceType.airship4, 100), new Resource(ResourceType.airship5, 50),  
                    new Resource(ResourceType.airship6, 25), new Resource(ResourceType.mullets5, 60)};
		        a41.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 7000), new Resource(ResourceType.ooze2, 3000), new Resource(ResourceType.airship1, 1000), 
                    new Resource(ResourceType.airship2, 500), new Resource(ResourceType.airship3, 250), new Resource(ResourceType.airship4, 125), new Resource(ResourceType.airship5, 63),
                    new Resource(ResourceType.airship6, 32), new Resource(ResourceType.mullets5, 70)};
		        a41.upgradeCosts.Add(up);

                up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 8000), new Resource(ResourceType.ooze2, 4000), new Resource(ResourceType.airship1, 1200), 
                    new Resource(ResourceType.airship2, 600), new Resource(ResourceType.airship3, 300), new Resource(ResourceType.airship4, 150), new Resource(ResourceType.airship5, 75), 
                    new Resource(ResourceType.airship6, 38), new Resource(ResourceType.mullets5, 80)};
		        a41.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 10000), new Resource(ResourceType.ooze2, 5000), new Resource(ResourceType.airship1, 1600), 
                    new Resource(ResourceType.airship2, 800), new Resource(ResourceType.airship3, 400), new Resource(ResourceType.airship4, 200), new Resource(ResourceType.airship5, 100), 
                    new Resource(ResourceType.airship6, 50), new Resource(ResourceType.mullets5, 100)};
		        a41.upgradeCosts.Add(up);

                // Returns the finished record for id 250.
                return a41;
                
            // Every column in this table is a fixed multiple of the level number.
            case 300:
		        ArtifactData a42 = new ArtifactData();
		
		        // The parameter is copied. It equals 300 whenever this case runs.
		        a42.id = id;
		        a42.name = "Mask of the Factiontasm";
		        a42.desc = "Maybe you won't want to say you're a bat-person wearing this, but just having it makes being a part of faction better in every way - better benefits and less bad drawbacks";



		        // The concatenated path becomes "Icons/Artifacts/300".
		        a42.icon = Resources.Load<Sprite>("Icons/Artifacts/" + id.ToString());

                // A step of .025 on a base of 1.
                a42.bonusType = GlobalModTypes.factionBoost;
		        a42.baseBonus = 1;
                a42.modType = ModType.mult;
                a42.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a42.bonusIncreaseMethod = IncreaseType.additive;
		        a42.perLevelIncrease = .025;
	
		        a42.decayRate = 0;

		        // A first-level charge of 40 with a 30f step.
		        a42.chargeForFirstLevel = 40;
		        a42.chargeIncreaseMethod = IncreaseType.additive;
		        a42.chargeIncreaseAmount = 30f;

		        a42.maxLevel = 10;
		        a42.colors = new List<ArtifactColor> {ArtifactColor.orange, ArtifactColor.black};

		        a42.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Mullets4 is 100 × level and mullets5 is 5 × level. Level 2 needs 200 and 10;
		        // level 10 needs 1000 and 50.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 200), new Resource(ResourceType.mullets5, 10)};
                // Items 11000 to 11004 are each needed at 5 × level, and 81000 at 3 × level. Level
                // 6 therefore needs 30 of each of the five and 18 of 81000.
                up.itemCost = new List<Item>{new Item(11000, 10), new Item(11001, 10), new Item(11002, 10), new Item(11003, 10), new Item(11004, 10), new Item(81000, 6)};
		        a42.upgradeCosts.Add(up);

                up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 300), new Resource(ResourceType.mullets5, 15)};
                up.itemCost = new List<Item>{new Item(11000, 15), new Item(11001, 15), new Item(11002, 15), new Item(11003, 15), new Item(11004, 15), new Item(81000, 9)};
		        a42.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 400), new Resource(ResourceType.mullets5, 20)};
                up.itemCost = new List<Item>{new Item(11000, 20), new Item(11001, 20), new Item(11002, 20), new Item(11003, 20), new Item(11004, 20), new Item(81000, 12)};
		        a42.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 500), new Resource(ResourceType.mullets5, 25)};
                up.itemCost = new List<Item>{new Item(11000, 25), new Item(11001, 25), new Item(11002, 25), new Item(11003, 25), new Item(11004, 25), new Item(81000, 15)};
		        a42.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 600), new Resource(ResourceType.mullets5, 30)};
                up.itemCost = new List<Item>{new Item(11000, 30), new Item(11001, 30), new Item(11002, 30), new Item(11003, 30), new Item(11004, 30), new Item(81000, 18)};
		        a42.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 700), new Resource(ResourceType.mullets5, 35)};
                up.itemCost = new List<Item>{new Item(11000, 35), new Item(11001, 35), new Item(11002, 35), new Item(11003, 35), new Item(11004, 35), new Item(81000, 21)};
		        a42.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 800), new Resource(ResourceType.mullets5, 40)};
                up.itemCost = new List<Item>{new Item(11000, 40), new Item(11001, 40), new Item(11002, 40), new Item(11003, 40), new Item(11004, 40), new Item(81000, 24)};
		        a42.upgradeCosts.Add(up);

                up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 900), new Resource(ResourceType.mullets5, 45)};
                up.itemCost = new List<Item>{new Item(11000, 45), new Item(11001, 45), new Item(11002, 45), new Item(11003, 45), new Item(11004, 45), new Item(81000, 27)};
		        a42.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 1000), new Resource(ResourceType.mullets5, 50)};
                up.itemCost = new List<Item>{new Item(11000, 50), new Item(11001, 50), new Item(11002, 50), new Item(11003, 50), new Item(11004, 50), new Item(81000, 30)};
		        a42.upgradeCosts.Add(up);

                // Returns the finished record for id 300.
                return a42;

            // Each row costs a mullets tier, mullets5, a three-tier window of diving resources,
            // QuestCrest and marketCredits.
            case 500:
                ArtifactData a43 = new ArtifactData();
		
		        a43.id = 500;
		        a43.name = "Golden Scarab";
		        a43.desc = "The ultimate quest artifact - this magical scarab increases the chance that a new quest will spawn in the place of a completed one";



		        a43.icon = Resources.Load<Sprite>("Icons/Artifacts/500");

                // Step .02 on a base of 1, shared with id 126.
                a43.bonusType = GlobalModTypes.questNewGenChance;
		        a43.baseBonus = 1;
                a43.modType = ModType.mult;
                a43.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a43.bonusIncreaseMethod = IncreaseType.additive;
		        a43.perLevelIncrease = .02;
	
		        a43.decayRate = 0;

		        // A first-level charge of 30 with a 25f step.
		        a43.chargeForFirstLevel = 30;
		        a43.chargeIncreaseMethod = IncreaseType.additive;
		        a43.chargeIncreaseAmount = 25f;

		        // A cap of 9, with rows for levels 2 to 9, eight entries in all.
		        a43.maxLevel = 9;
		        a43.colors = new List<ArtifactColor> {ArtifactColor.yellow, ArtifactColor.orange};

		        a43.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // At level L the diving window is diving(L−1), diving(L), diving(L+1) at 500, 300,
		        // 100. Level 2 uses diving1 to diving3, and level 9 uses diving8 to diving10.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 1000), new Resource(ResourceType.mullets5, 10), new Resource(ResourceType.diving1, 500), 
                    new Resource(ResourceType.diving2, 300), new Resource(ResourceType.diving3, 100), new Resource(ResourceType.QuestCrest, 3), new Resource(ResourceType.marketCredits, 100)};
		        a43.upgradeCosts.Add(up);

                up = new UpgradeCost(3);
		        // QuestCrest is 3 × (level − 1), marketCredits 100 × (level − 1) and mullets5 10 ×
		        // (level − 1). Level 3 needs 6, 200 and 20.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 2000), new Resource(ResourceType.mullets5, 20), new Resource(ResourceType.diving2, 500), 
                    new Resource(ResourceType.diving3, 300), new Resource(ResourceType.diving4, 100), new Resource(ResourceType.QuestCrest, 6), new Resource(ResourceType.marketCredits, 200)};
		        a43.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 4000), new Resource(ResourceType.mullets5, 30), new Resource(ResourceType.diving3, 500), 
                    new Resource(ResourceType.diving4, 300), new Resource(ResourceType.diving5, 100), new Resource(ResourceType.QuestCrest, 9), new Resource(ResourceType.marketCredits, 300)};
		        a43.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 8000), new Resource(ResourceType.mullets5, 40), new Resource(ResourceType.diving4, 500), 
                    new Resource(ResourceType.diving5, 300), new Resource(ResourceType.diving6, 100), new Resource(ResourceType.QuestCrest, 12), new Resource(ResourceType.marketCredits, 400)};
		        a43.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 16000), new Resource(ResourceType.mullets5, 50), new Resource(ResourceType.diving5, 500), 
                    new Resource(ResourceType.diving6, 300), new Resource(ResourceType.diving7, 100), new Resource(ResourceType.QuestCrest, 15), new Resource(ResourceType.marketCredits, 500)};
		        a43.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        // Mullets3 doubles from 1000 to 16000 over levels 2 to 6. Level 7 moves to
		        // mullets4 at 2400, then 3200 and 6400.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 2400), new Resource(ResourceType.mullets5, 60), new Resource(ResourceType.diving6, 500), 
                    new Resource(ResourceType.diving7, 300), new Resource(ResourceType.diving8, 100), new Resource(ResourceType.QuestCrest, 18), new Resource(ResourceType.marketCredits, 600)};
		        a43.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 3200), new Resource(ResourceType.mullets5, 70), new Resource(ResourceType.diving7, 500), 
                    new Resource(ResourceType.diving8, 300), new Resource(ResourceType.diving9, 100), new Resource(ResourceType.QuestCrest, 21), new Resource(ResourceType.marketCredits, 700)};
		        a43.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 6400), new Resource(ResourceType.mullets5, 80), new Resource(ResourceType.diving8, 500), 
                    new Resource(ResourceType.diving9, 300), new Resource(ResourceType.diving10, 100), new Resource(ResourceType.QuestCrest, 24), new Resource(ResourceType.marketCredits, 800)};
		        a43.upgradeCosts.Add(up);

                // Returns the finished record for id 500.
                return a43;

            // The only color is orange. The same sliding diving window as id 500 is used, with an
            // extra slot whose resource changes every two levels.
            case 501:
                ArtifactData a44 = new ArtifactData();
		
		        a44.id = 501;
		        a44.name = "Delightful Diving Amulet";
		        a44.desc = "This glowing amulet illuminates dungeons even from here in the Artifactory, making dungeon dives go faster";



		        a44.icon = Resources.Load<Sprite>("Icons/Artifacts/501");

                // A step of .03 on a base of 1, the same as id 550.
                a44.bonusType = GlobalModTypes.diveSpeed;
		        a44.baseBonus = 1;
                a44.modType = ModType.mult;
                a44.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a44.bonusIncreaseMethod = IncreaseType.additive;
		        a44.perLevelIncrease = .03;
	
		        a44.decayRate = 0;

		        // A first-level charge of 40 with a 32f step.
		        a44.chargeForFirstLevel = 40;
		        a44.chargeIncreaseMethod = IncreaseType.additive;
		        a44.chargeIncreaseAmount = 32f;

		        a44.maxLevel = 10;
		        // A single-color list.
		        a44.colors = new List<ArtifactColor> {ArtifactColor.orange};

		        a44.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // The diving window is diving(L−1) to diving(L+1) at 500, 300, 100 through level
		        // 9. Mullets5 is 10 × (level − 1) through level 9.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 1500), new Resource(ResourceType.wood3, 1000), new Resource(ResourceType.diving1, 500), 
                    new Resource(ResourceType.diving2, 300), new Resource(ResourceType.diving3, 100), new Resource(ResourceType.mathFragments, 100), new Resource(ResourceType.mullets5, 10)};
		        a44.upgradeCosts.Add(up);

                up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 3000), new Resource(ResourceType.wood3, 2000), new Resource(ResourceType.diving2, 500), 
                    new Resource(ResourceType.diving3, 300), new Resource(ResourceType.diving4, 100), new Resource(ResourceType.mathFragments, 200), new Resource(ResourceType.mullets5, 20)};
		        a44.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        // The extra slot holds mathFragments at levels 2 and 3, marketCredits at 4 and 5,
		        // QuestCrest at 6 and 7, and turds5 from level 8.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 4500), new Resource(ResourceType.wood3, 3000), new Resource(ResourceType.diving3, 500), 
                    new Resource(ResourceType.diving4, 300), new Resource(ResourceType.diving5, 100), new Resource(ResourceType.marketCredits, 1000), new Resource(ResourceType.mullets5, 30)};
		        a44.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 6000), new Resource(ResourceType.wood3, 4000), new Resource(ResourceType.diving4, 500), 
                    new Resource(ResourceType.diving5, 300), new Resource(ResourceType.diving6, 100), new Resource(ResourceType.marketCredits, 2000), new Resource(ResourceType.mullets5, 40)};
		        a44.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        // Mullets3 grows by 1500 per level to 7500 at level 6. Wood3 grows by 1000 to
		        // 5000, then both rise faster.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 7500), new Resource(ResourceType.wood3, 5000), new Resource(ResourceType.diving5, 500),
                     new Resource(ResourceType.diving6, 300), new Resource(ResourceType.diving7, 100), new Resource(ResourceType.QuestCrest, 20), new Resource(ResourceType.mullets5, 50)};
		        a44.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 10000), new Resource(ResourceType.wood3, 7500), new Resource(ResourceType.diving6, 500), 
                    new Resource(ResourceType.diving7, 300), new Resource(ResourceType.diving8, 100), new Resource(ResourceType.QuestCrest, 30), new Resource(ResourceType.mullets5, 60)};
		        a44.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 15000), new Resource(ResourceType.wood3, 10000), new Resource(ResourceType.turds5, 5), new Resource(ResourceType.diving7, 500), 
                    new Resource(ResourceType.diving8, 300), new Resource(ResourceType.diving9, 100), new Resource(ResourceType.mullets5, 70)};
		        a44.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 2000), new Resource(ResourceType.wood4, 1500), new Resource(ResourceType.turds5, 10), new Resource(ResourceType.diving8, 500), 
                    new Resource(ResourceType.diving9, 300), new Resource(ResourceType.diving10, 100), new Resource(ResourceType.mullets5, 80)};
		        a44.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        // The final row reorders the window: diving1 at 1000, then diving9 at 500 and
		        // diving10 at 300. Mullets5 is 100.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 2500), new Resource(ResourceType.wood4, 2000), new Resource(ResourceType.turds5, 20), new Resource(ResourceType.diving1, 1000), 
                    new Resource(ResourceType.diving9, 500), new Resource(ResourceType.diving10, 300), new Resource(ResourceType.mullets5, 100)};
		        a44.upgradeCosts.Add(up);

                // Returns the finished record for id 501.
                return a44;
            // The longest table here: rows for levels 2 to 31, each naming the garden tier one
            // below its level.
            case 550:
                ArtifactData a45 = new ArtifactData();
		
		        // The parameter is copied. It equals 550 whenever this case runs.
		        a45.id = id;
		        a45.name = "Miniature Planetoid";
		        a45.desc = "This thing has its own biosphere and if you squint maybe you can even see tiny people going about their lives... eh, whatever, it helps you grow more plants.";



		        // The concatenated path becomes "Icons/Artifacts/550".
		        a45.icon = Resources.Load<Sprite>("Icons/Artifacts/" + id.ToString());

                // A step of .03 on a base of 1.
                a45.bonusType = GlobalModTypes.gardenHarvestAmount;
		        a45.baseBonus = 1;
                a45.modType = ModType.mult;
                a45.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a45.bonusIncreaseMethod = IncreaseType.additive;
		        a45.perLevelIncrease = .03;
	
		        a45.decayRate = 0;

		        // A first-level charge of 50 with a 25f step.
		        a45.chargeForFirstLevel = 50;
		        a45.chargeIncreaseMethod = IncreaseType.additive;
		        a45.chargeIncreaseAmount = 25f;

		        // A cap of 31, with thirty cost rows for levels 2 through 31.
		        a45.maxLevel = 31;
		        a45.colors = new List<ArtifactColor> {ArtifactColor.blue, ArtifactColor.green};

		        a45.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Level L needs garden(L−1) at 2500 and mullets5 at 5 × L. Level 2 needs garden1
		        // and 10, and level 31 needs garden30 and 155.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 100000), new Resource(ResourceType.garden1, 2500), new Resource(ResourceType.mullets5, 10)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 200000), new Resource(ResourceType.garden2, 2500), new Resource(ResourceType.mullets5, 15)};
		        a45.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 300000), new Resource(ResourceType.garden3, 2500), new Resource(ResourceType.mullets5, 20)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 400000), new Resource(ResourceType.garden4, 2500), new Resource(ResourceType.mullets5, 25)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 500000), new Resource(ResourceType.garden5, 2500), new Resource(ResourceType.mullets5, 30)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 600000), new Resource(ResourceType.garden6, 2500), new Resource(ResourceType.mullets5, 35)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 700000), new Resource(ResourceType.garden7, 2500), new Resource(ResourceType.mullets5, 40)};
		        a45.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 800000), new Resource(ResourceType.garden8, 2500), new Resource(ResourceType.mullets5, 45)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 900000), new Resource(ResourceType.garden9, 2500), new Resource(ResourceType.mullets5, 50)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(11);
		        // Mullets tiers change in bands. Mullets is 100000 × (L − 1) for levels 2 to 10.
		        // Mullets2 is 100000 + 10000 × (L − 11) for levels 11 to 20, giving 190000 at
		        // level 20.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 100000), new Resource(ResourceType.garden10, 2500), new Resource(ResourceType.mullets5, 55)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(12);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 110000), new Resource(ResourceType.garden11, 2500), new Resource(ResourceType.mullets5, 60)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(13);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 120000), new Resource(ResourceType.garden12, 2500), new Resource(ResourceType.mullets5, 65)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(14);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 130000), new Resource(ResourceType.garden13, 2500), new Resource(ResourceType.mullets5, 70)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(15);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 140000), new Resource(ResourceType.garden14, 2500), new Resource(ResourceType.mullets5, 75)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(16);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 150000), new Resource(ResourceType.garden15, 2500), new Resource(ResourceType.mullets5, 80)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(17);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 160000), new Resource(ResourceType.garden16, 2500), new Resource(ResourceType.mullets5, 85)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(18);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 170000), new Resource(ResourceType.garden17, 2500), new Resource(ResourceType.mullets5, 90)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(19);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 180000), new Resource(ResourceType.garden18, 2500), new Resource(ResourceType.mullets5, 95)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(20);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 190000), new Resource(ResourceType.garden19, 2500), new Resource(ResourceType.mullets5, 100)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(21);
		        // Mullets3 is 20000 + 1000 × (L − 21) for levels 21 to 30, giving 29000 at level
		        // 30.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 20000), new Resource(ResourceType.garden20, 2500), new Resource(ResourceType.mullets5, 105)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(22);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 21000), new Resource(ResourceType.garden21, 2500), new Resource(ResourceType.mullets5, 110)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(23);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 22000), new Resource(ResourceType.garden22, 2500), new Resource(ResourceType.mullets5, 115)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(24);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 23000), new Resource(ResourceType.garden23, 2500), new Resource(ResourceType.mullets5, 120)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(25);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 24000), new Resource(ResourceType.garden24, 2500), new Resource(ResourceType.mullets5, 125)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(26);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 25000), new Resource(ResourceType.garden25, 2500), new Resource(ResourceType.mullets5, 130)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(27);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 26000), new Resource(ResourceType.garden26, 2500), new Resource(ResourceType.mullets5, 135)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(28);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 27000), new Resource(ResourceType.garden27, 2500), new Resource(ResourceType.mullets5, 140)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(29);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 28000), new Resource(ResourceType.garden28, 2500), new Resource(ResourceType.mullets5, 145)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(30);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 29000), new Resource(ResourceType.garden29, 2500), new Resource(ResourceType.mullets5, 150)};
		        a45.upgradeCosts.Add(up);

                up = new UpgradeCost(31);
		        // Level 31 alone uses mullets4, at 3000.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 3000), new Resource(ResourceType.garden30, 2500), new Resource(ResourceType.mullets5, 155)};
		        a45.upgradeCosts.Add(up);

                // Returns the finished record for id 550.
                return a45;
            // Each row needs an even-numbered garden tier, an ore tier that climbs, mullets and
            // mullets5.
            case 551:
                ArtifactData a46 = new ArtifactData();
		
		        // The parameter is copied. It equals 551 whenever this case runs.
		        a46.id = id;
		        a46.name = "Greater Grinding Galactic Gear";
		        a46.desc = "A mystical gear made of space dust that just speeds up garden bioengineering a bit.  Big whoop.";



		        // The concatenated path becomes "Icons/Artifacts/551".
		        a46.icon = Resources.Load<Sprite>("Icons/Artifacts/" + id.ToString());

                // The bonus step is .05 on a base of 1.
                a46.bonusType = GlobalModTypes.gardenEngineeringSpeed;
		        a46.baseBonus = 1;
                a46.modType = ModType.mult;
                a46.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a46.bonusIncreaseMethod = IncreaseType.additive;
		        a46.perLevelIncrease = .05;
	
		        a46.decayRate = 0;

		        // A first-level charge of 50 with a 30f step.
		        a46.chargeForFirstLevel = 50;
		        a46.chargeIncreaseMethod = IncreaseType.additive;
		        a46.chargeIncreaseAmount = 30f;

		        a46.maxLevel = 10;
		        a46.colors = new List<ArtifactColor> {ArtifactColor.orange, ArtifactColor.black};

		        a46.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Level L needs garden(2 × (L − 1)) at 2000, so garden2 at level 2 and garden18 at
		        // level 10. Mullets is 100000 × (L − 1), and mullets5 is 5 × L.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 100000), new Resource(ResourceType.ore, 50000), new Resource(ResourceType.garden2, 2000), new Resource(ResourceType.mullets5, 10)};
		        a46.upgradeCosts.Add(up);

                up = new UpgradeCost(3);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 200000), new Resource(ResourceType.ore, 100000), new Resource(ResourceType.garden4, 2000), new Resource(ResourceType.mullets5, 15)};
		        a46.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        // The ore column moves up a tier every two levels: ore at levels 2 and 3, ore2 at
		        // 4 and 5, ore3 at 6 and 7, ore4 at 8 and 9, and ore5 at level 10.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 300000), new Resource(ResourceType.ore2, 15000), new Resource(ResourceType.garden6, 2000), new Resource(ResourceType.mullets5, 20)};
		        a46.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 400000), new Resource(ResourceType.ore2, 20000), new Resource(ResourceType.garden8, 2000),  new Resource(ResourceType.mullets5, 25)};
		        a46.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 500000), new Resource(ResourceType.ore3, 2500), new Resource(ResourceType.garden10, 2000), new Resource(ResourceType.mullets5, 30)};
		        a46.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 600000), new Resource(ResourceType.ore3, 3000), new Resource(ResourceType.garden12, 2000), new Resource(ResourceType.mullets5, 35)};
		        a46.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 700000), new Resource(ResourceType.ore4, 350), new Resource(ResourceType.garden14, 2000),  new Resource(ResourceType.mullets5, 40)};
		        a46.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 800000), new Resource(ResourceType.ore4, 400), new Resource(ResourceType.garden16, 2000), new Resource(ResourceType.mullets5, 45)};
		        a46.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 900000), new Resource(ResourceType.ore5, 50), new Resource(ResourceType.garden18, 2000), new Resource(ResourceType.mullets5, 50)};
		        a46.upgradeCosts.Add(up);


                // Returns the finished record for id 551.
                return a46;

            // Each row costs four resources: a mullets tier, one material, a rotating salvage,
            // diving, garden or airship resource, and mullets5.
            case 600:
                ArtifactData a47 = new ArtifactData();
		
		        // The parameter is copied. It equals 600 whenever this case runs.
		        a47.id = id;
		        a47.name = "Grim Granite Gargoyle";
		        a47.desc = "This thing seems almost alive and its menacing glare will help your heroes train faster at the doughjough";



		        // The concatenated path becomes "Icons/Artifacts/600".
		        a47.icon = Resources.Load<Sprite>("Icons/Artifacts/" + id.ToString());

                // The bonus step is .05 on a base of 1.
                a47.bonusType = GlobalModTypes.dojoTrainSpeed;
		        a47.baseBonus = 1;
                a47.modType = ModType.mult;
                a47.upgDisplayType = UpgradeDisplayType.xMultiplier;
		        a47.bonusIncreaseMethod = IncreaseType.additive;
		        a47.perLevelIncrease = .05;
	
		        a47.decayRate = 0;

		        // A first-level charge of 60 with a 35f step, both the highest values in this
		        // switch.
		        a47.chargeForFirstLevel = 60;
		        a47.chargeIncreaseMethod = IncreaseType.additive;
		        a47.chargeIncreaseAmount = 35f;

		        a47.maxLevel = 10;
		        a47.colors = new List<ArtifactColor> {ArtifactColor.blue, ArtifactColor.white, ArtifactColor.black};

		        a47.upgradeCosts = new List<UpgradeCost>();

		        up = new UpgradeCost(2);
		        // Mullets5 is 10 × level in every row, from 20 at level 2 to 100 at level 10.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 400000), new Resource(ResourceType.wood, 100000), new Resource(ResourceType.salvage4, 500), new Resource(ResourceType.mullets5, 20)};
		        a47.upgradeCosts.Add(up);

                up = new UpgradeCost(3);
		        // The third column rotates salvage, diving and garden (salvage4, diving4, garden4,
		        // then salvage6, diving6, garden8, and so on). Level 10 uses airship2.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets, 800000), new Resource(ResourceType.ore, 100000), new Resource(ResourceType.diving4, 300), new Resource(ResourceType.mullets5, 30)};
		        a47.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(4);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 120000), new Resource(ResourceType.gems, 100000), new Resource(ResourceType.garden4, 2000), new Resource(ResourceType.mullets5, 40)};
		        a47.upgradeCosts.Add(up);

                up = new UpgradeCost(5);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets2, 160000), new Resource(ResourceType.runestones, 100000), new Resource(ResourceType.salvage6, 500), new Resource(ResourceType.mullets5, 50)};
		        a47.upgradeCosts.Add(up);

                up = new UpgradeCost(6);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 20000), new Resource(ResourceType.prints, 100000), new Resource(ResourceType.diving6, 300), new Resource(ResourceType.mullets5, 60)};
		        a47.upgradeCosts.Add(up);

                up = new UpgradeCost(7);
		        // Levels 2 to 6 ask for 100000 of a base material. From level 7 it is 50000 of a
		        // tier-2 material, rotating wood, ore, gems, runestones.
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 24000), new Resource(ResourceType.wood2, 50000), new Resource(ResourceType.garden8, 2000), new Resource(ResourceType.mullets5, 70)};
		        a47.upgradeCosts.Add(up);

                up = new UpgradeCost(8);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets3, 28000), new Resource(ResourceType.ore2, 50000), new Resource(ResourceType.salvage8, 500), new Resource(ResourceType.mullets5, 80)};
		        a47.upgradeCosts.Add(up);
		
		        up = new UpgradeCost(9);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 3200), new Resource(ResourceType.gems2, 50000), new Resource(ResourceType.diving8, 300), new Resource(ResourceType.mullets5, 90)};
		        a47.upgradeCosts.Add(up);

                up = new UpgradeCost(10);
		        up.resourceCost = new List<Resource>{new Resource(ResourceType.mullets4, 4000), new Resource(ResourceType.runestones2, 50000), new Resource(ResourceType.airship2, 200), new Resource(ResourceType.mullets5, 100)};
		        a47.upgradeCosts.Add(up);

                // Returns the finished record for id 600.
                return a47;

	        // Any id not listed above ends up here, including negative and zero ids.
	        default:
                // Unity's Debug.Log writes this fixed text to the console. The text does not
                // include the requested id.
                Debug.Log("Looks like I am returning null");
                // Returns null instead of throwing, so a caller that reads fields from the result
                // without a null check will fail with a NullReferenceException.
                return null;
        }
    }
}
