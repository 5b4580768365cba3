/*
 * Fills a plot point's title and description from a fixed table keyed by its ID, and gives it a
 * quote that is the same for every ID.
 */
using System;

/// <summary>
/// The text of one plot point, shown in the plot panel
/// </summary>
[Serializable]
public class PlotPoint
{
    /// <summary>
    /// The ID the text was generated for, kept so the panel can tell plot points apart after
    /// loading.
    /// </summary>
    public int id;
    /// <summary>
    /// Title and description are set together from one pair, so they always belong to the same ID.
    /// </summary>
    public string title;
    public string description;
    public string plotQuote;

    /// <summary>
    /// Each call overwrites all three text fields. Calling it again with another ID fully replaces
    /// the text. The table is sparse: IDs that are not listed, such as 1, 2 or 6, all get the
    /// generic "A Story Continues" pair rather than an error. Adding a new plot point therefore
    /// needs its own case in the switch, or it shows the generic text.
    /// </summary>
    public void GeneratePlotPointDetails(int id)
    {
        // The ID is stored before the lookup, so an unlisted ID is still kept as given even though
        // its text is generic.
        this.id = id;
        (title, description) = id switch
        {
            0 => ("The Turdtorial", "The OMEGA MULLET has chosen you to lead a band of heroes.  Pick the first overworld and start exploring."),
            3 => ("A Fortress of Your Own", "Your heroes found a run-down fortress.  Build and upgrade buildings there to produce resources."),
            4 => ("Into the Dungeon", "Dungeons are explored room by room.  Find the exit and meet its requirements to clear it."),
            5 => ("A Dungeon Entrance", "Your heroes stumbled onto the entrance of a dungeon while exploring."),
            8 => ("A Miniboss Appears", "Tougher than the rest, minibosses guard the later waves of a map."),
            10 => ("The Tunnels", "Clearing the tunnels under the fortress frees up building space and turns up helpers."),
            15 => ("Expeditions", "Send teams of heroes on expeditions to bring back loot while they are away."),
            17 => ("Mullets", "Mullets are the currency of this world.  You will find many kinds of them."),
            20 => ("Offerings", "The OMEGA MULLET accepts offerings in exchange for blessings."),
            21 => ("Offering Housing", "A place to keep your offerings until the OMEGA MULLET wants them."),
            22 => ("A Boss Appears", "Each map ends with a boss.  Defeat it to complete the map."),
            23 => ("Factions", "Factions have noticed you.  Align with one to gain its benefits and suffer its drawbacks."),
            24 => ("The Training Hall", "A new building to train your heroes has been found."),
            25 => ("Skills", "Your heroes can now learn and use skills in combat."),
            28 => ("Fallen Heroes", "Heroes who fall in combat come back after a while.  Nobody stays dead for long here."),
            29 => ("Equipment", "Your heroes can now wear the equipment they find."),
            31 => ("The Treasury", "Research uncovered plans for a treasury in the fortress."),
            33 => ("Talents", "Heroes earn talent points as they level up.  Spend them to make them stronger."),
            34 => ("Classes", "Heroes can now take up classes that shape how they fight."),
            35 => ("The Inventory", "Items your heroes find go to the inventory.  Usables can be taken along in the adventure bag."),
            36 => ("Getting Stronger", "The further you go, the stronger the monsters get.  So should your heroes."),
            37 => ("The Second Battle", "Each wave of a map is a new battle.  Keep going!"),
            38 => ("Interventions", "You can now step into combat yourself with interventions.  They recharge slowly, so use them wisely."),
            41 => ("Workers", "Workers have arrived at the fortress.  Assign them to features to speed them up."),
            42 => ("Awesome Particles", "Doing awesome things earns awesome particles.  Collect them for permanent rewards."),
            43 => ("Resources", "Wood, ore, gems and more: your heroes will gather all kinds of resources."),
            44 => ("The Warehouse", "A building to store more resources has been found."),
            45 => ("The Torchmaster", "A new foreman was found deep in the tunnels."),
            49 => ("The Alchemist", "The alchemist turns resources you have into resources you need."),
            52 => ("The Apothecary", "The apothecary sells, stores, distills and brews usables."),
            54 => ("Infinity Portals", "A portal to endless waves of enemies.  How far can your heroes go?"),
            55 => ("The Bazaar", "The bazaar trades materials and buys what you do not need."),
            57 => ("Queued Builds", "The fortress can now queue up constructions."),
            58 => ("Another Expedition Team", "A new expedition team is ready to go out."),
            59 => ("New Research", "A secret map revealed a new research project."),
            60 => ("One More Expedition Team", "Yet another expedition team is ready to go out."),
            61 => ("A Hidden Building", "A secret map revealed a new building for the fortress."),
            62 => ("The ALPHA MULLET's Trial", "A hero has completed the trial and can now reinmulletate."),
            63 => ("The Harem", "Research has unlocked a new building."),
            64 => ("The Baths", "Research has unlocked a new building."),
            65 => ("The Market", "A new building for the fortress has been found."),
            66 => ("The Armory", "The armorer buys and sells equipment and stores what you want to keep."),
            300 => ("Combat Helpers", "Some heroes can bring helpers into combat."),
            _ => ("A Story Continues", "Something important happened on your adventure."),
        };
        // Set after the switch and independent of the ID, so every plot point shows this same
        // quote.
        plotQuote = "\"Mullets are forever\" - The OMEGA MULLET";
    }
}
