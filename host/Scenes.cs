using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The scenes that the game loads, numbered as its SceneManager.LoadScene calls mean them. The scene files are not
// written: each builder makes the scene's root object, and the engine stand-in fills its serialized fields.
public static class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterScene(0, "_preload", () =>
        {
            // BGMcontroller sits on __App, which is made in scene 0, before the title or game
            // scene loads.
            EngineHost.Spawn<BGMcontroller>("__App").gameObject.AddComponent<DDOL>();
        });
        EngineHost.RegisterScene(1, "Title", () => EngineHost.Spawn<Menu>("Menu"));
        EngineHost.RegisterScene(2, "Game", () =>
        {
            SetSceneValues(EngineHost.Spawn<GameManager>("GameManager"));
            // the objects that the code looks up by name (GameObject.Find)
            EngineHost.Spawn<UnityEngine.UI.Image>("ChangeAvatarImage");
            EngineHost.Spawn<UnityEngine.UI.Image>("Hero Detail Image");
            EngineHost.Spawn<TMPro.TextMeshProUGUI>("Hero Name");
        });
    }

    // Starts the game as Unity does: the first scene in the build.
    public static void Start()
    {
        EngineHost.Reset();
        Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        EngineHost.Frame();
    }

    // What the game scene's file sets on its objects, before they wake: slot and node ids, a slot's feature or
    // location, a box's type, and how many slots a table holds, each taken from the code's own data.
    static void SetSceneValues(GameManager GM)
    {
        // trees and grids: one slot or node per entry of their data
        Children<TalentSlot, int>(GM.heroMgr.talentManager.upgradesContainer, Ids(0, 10000, id => TalentDB.GetTalentData(id) != null), (s, id) => s.slotID = id);
        Children<ClassSlot, int>(GM.heroMgr.classManager.classSlotsBox, Ids(0, 100, id => ClassDB.GetClass(id) != null), (s, id) => s.slotID = id);
        foreach ((Transform tree, Feature feature) in new[] { (GM.fortressMgr.upgradeNodeContainer, Feature.fortress),
            (GM.artifactMgr.upgradeNodeContainer, Feature.artifacts), (GM.relicMgr.upgradeNodeContainer, Feature.relics),
            (GM.blacksmithMgr.upgradeNodeContainer, Feature.blacksmith) })
            Children<FeatureUpgradeNode, int>(tree, Ids(1, 10000, id => FeatureUpgradeData.GetFeatureUpgradeData(feature, id)?.name != null), (n, id) => n.upgradeID = id);
        // There is one node per DiverUpgradeTypes value, and its id is the enum's numeric value.
        Children<DiverUpgradeNode, int>(GM.dungeonDiverMgr.upgradeNodeContainer, Enum.GetValues(typeof(DiverUpgradeTypes)).Cast<int>(), (n, id) => n.upgradeID = id);
        // The lookup must return a map of the type asked for. An id that yields a map of another
        // type makes no node.
        Children<MapNode, int>(GM.mapSelectionMgr.tunnelNodeHolder, Ids(1, 100, w => MapDB.GetMapData(MapType.tunnel, w)?.mapType == MapType.tunnel), (n, w) => n.world = w);
        Children<MapNode, int>(GM.mapSelectionMgr.infinityNodeHolder, Ids(1, 100, w => MapDB.GetMapData(MapType.infinity, w)?.mapType == MapType.infinity), (n, w) => n.world = w);
        // Only types whose value is above `any` get a box.
        Children<ExpedTypeBox, ExpedType>(GM.expeditionMgr.typeBoxContainer, Values<ExpedType>().Where(t => t > ExpedType.any), (b, t) => b.type = t);
        // the fortress: every building in its slot, each taking 10 of the fortress's space (100 at first)
        Keep(GM.fortressMgr.buildingSlots, 0);
        // Keep(…, 0) above destroys every old entry, and Object.Destroy takes effect at the end of
        // the frame. The list is then replaced with the new slots, one per building id.
        GM.fortressMgr.buildingSlots = new List<BuildingSlot>(Children<BuildingSlot, int>(GM.fortressMgr.buildingSlotContainer, BuildingDB.GetBuildingIdList(),
            (s, id) => { s.buildingId = id; s.buildingSpaceUsed = 10; }));
        // Range(0, 10) gives slots 0 to 9.
        Children<ResProdSlot, int>(GM.fortressMgr.resProdSlotContainer, Enumerable.Range(0, 10), (s, i) => s.slot = i); // Division of Labor's most
        foreach (CostBoxSimple box in GM.fortressMgr.costBoxContainer.GetComponentsInChildren<CostBoxSimple>()) box.boxLocation = Feature.fortress;
        // the lab's team slots; the available projects show 25 a page (ResearchManager.UpdateAvailableResearches)
        foreach (ResearchSlot slot in GM.researchMgr.currentResearchSlots) slot.slotType = ResearchSlotType.active;
        Children<ResearchSlot>(GM.researchMgr.availableResearchBox, 25);
        // the offering slots: 2, one bought (191), three researched (106), one at shrine level 5, one from its upgrade
        Children<OfferingSlot, int>(GM.blessingMgr.offeringBox, Enumerable.Range(0, 8), (s, i) => s.slot = i);
        // the tab buttons, each showing its tab once its feature is open (big buttons carry a name: MenuButton.CheckUnlock)
        Children<MenuButton, (CanvasGroup tab, Feature feature, bool big)>(GM.menuController.menuButtonContainer, new[] {
            (GM.overviewGroup, Feature.none, false), (GM.heroesGroup, Feature.none, false), (GM.exploreGroup, Feature.adventure, false),
            (GM.inventoryGroup, Feature.inventory, true), (GM.fortressGroup, Feature.fortress, true), (GM.expeditionGroup, Feature.expedition, true),
            (GM.researchGroup, Feature.research, true), (GM.blessingsGroup, Feature.blessings, true), (GM.blacksmithGroup, Feature.blacksmith, true),
            (GM.artifactsGroup, Feature.artifacts, true), (GM.libraryGroup, Feature.library, true), (GM.gardenGroup, Feature.garden, true),
            (GM.dojoGroup, Feature.dojo, true), (GM.relicGroup, Feature.relics, false), (GM.marketplaceGroup, Feature.marketplace, true),
            (GM.factionGroup, Feature.factions, false), (GM.dungeonDiveGroup, Feature.dungeonDiving, true), (GM.settingsGroup, Feature.none, false) },
            (b, v) => (b.target, b.requiredFeature, b.bigButton) = v);
        // the settings tab holds a box per setting; the map window has its own two auto-run boxes
        Children<SettingsBox, SettingType>(GM.settingsMgr.settingsBoxContainer, Values<SettingType>().Where(t => t != SettingType.Unknown
            && t != SettingType.autoRunOverworld && t != SettingType.autoRunSecret), (b, t) => b.settingType = t);
        // These two setting types are left out of the settings boxes above and are set only on the
        // map window's toggles.
        GM.mapSelectionMgr.autoRunOverworldToggle.settingType = SettingType.autoRunOverworld;
        GM.mapSelectionMgr.autoRunSecretMapsToggle.settingType = SettingType.autoRunSecret;
        // the prestige boxes, grouped as PrestigeUpgradeBox prices them: stats, properties, elements, damage and defence
        PresitgeMgr prestige = GM.presitgeMgr;
        // Each range is inclusive and follows the enums' numeric values. A type whose value falls
        // between from and to lands in that box, wherever it is declared.
        foreach ((Transform box, PrestigeUpgradeType from, PrestigeUpgradeType to) in new[] {
            (prestige.statBoxContainer, PrestigeUpgradeType.damage, PrestigeUpgradeType.luck),
            (prestige.propBoxContainer, PrestigeUpgradeType.chanceCrit, PrestigeUpgradeType.talentPoints),
            (prestige.elementBoxContainer, PrestigeUpgradeType.air, PrestigeUpgradeType.water),
            (prestige.damageBoxContainer, PrestigeUpgradeType.damageRegular, PrestigeUpgradeType.speedHealing) })
            Children<PrestigeUpgradeBox, PrestigeUpgradeType>(box, Values<PrestigeUpgradeType>().Where(t => t >= from && t <= to), (b, t) =>
            {
                b.upgradeType = t;
                // Enum.TryParse leaves its out value at the type's default when no member has that
                // name. An upgrade type with no like-named stat or element therefore gets the
                // default one.
                Enum.TryParse(t.ToString(), out b.stat);
                Enum.TryParse(t.ToString(), out b.element);
            });
        prestige.passiveUpgBox.upgradeType = PrestigeUpgradeType.passive;

        // tables of a fixed size: the battle's seven enemies (ExploreUI.PopulateEnemies), the five explore sliders
        // (AdventureMgr.SetMapSliderZone), the seven upgrade points (BazaarMgr.CalculateUpgradePointCost), the shelf of 18
        // artifacts (ArtifactMgr.GetPageCount), the garden's 10 plots at most and its troll page of 12, pages of 10
        // achievements and of 30 items (a new game holds 24), the bag's 6
        GM.exploreUI.enemyBattleSlots = Keep(GM.exploreUI.enemyBattleSlots, 7);
        GM.adventureMgr.exploreProgressSlider = Keep(GM.adventureMgr.exploreProgressSlider, 5);
        GM.bazaarMgr.upgPointCostBoxes = Keep(GM.bazaarMgr.upgPointCostBoxes, 7);
        GM.apothecaryMgr.upgPointCostBoxes = Keep(GM.apothecaryMgr.upgPointCostBoxes, 7);
        Children<ArtifactSlot>(GM.artifactMgr.artifactShelf.transform, 18);
        Children<GardenPlotBox>(GM.gardenMgr.gardenPlotContainer, 10);
        Children<GardenUpgradeSlot>(GM.gardenMgr.upgradeBoxContainer, 12);
        Children<TMPro.TextMeshProUGUI>(GM.cheevMgr.cheevBoxContainer, 10);
        Children<UnityEngine.UI.Image>(GM.cheevMgr.cheevIconContainer, 10);

        // where each box of items sits, which decides what a click on it does (InventorySlot.UseItem, StoreSellSlot)
        InventoryUI ui = GM.inventoryUI;
        // The index is not used. Only the count of slots and the box's location matter.
        foreach ((Transform box, int size, Feature location) in new[] { (ui.exploreBagBox, 6, Feature.exploreBagSlots),
            (ui.consumableBox, 30, Feature.inventory), (ui.equipBox, 30, Feature.inventory), (ui.materialsBox, 30, Feature.inventory),
            (ui.specialBox, 30, Feature.inventory) })
            Children<InventorySlot, int>(box, Enumerable.Range(0, size), (s, i) => s.slotLocation = location);
        ApothecaryManager apothecary = GM.apothecaryMgr;
        ArmoryMgr armory = GM.armoryMgr;
        BazaarMgr bazaar = GM.bazaarMgr;
        // These slots are not created here. Only the ones already under each box get a location,
        // and only if they are active, since GetComponentsInChildren skips inactive children by
        // default.
        foreach ((Transform box, Feature location) in new[] { (apothecary.donateSlotContainer, Feature.apothecary),
            (apothecary.storageBoxContainer, Feature.apothecary), (apothecary.inventoryStorageDisplayContainer, Feature.adventure),
            (apothecary.distillerInventoryContainer, Feature.apothecary), (apothecary.brewingItemSelectionContainer, Feature.apothecary),
            (apothecary.databaseItemContainer, Feature.consumableSlots), (bazaar.databaseItemContainer, Feature.materialSlots),
            (armory.equipmentSellContainer, Feature.tavern), (armory.equipmentDisplayContainer, Feature.armory),
            (armory.storageBoxContainer, Feature.cartographer), (GM.blacksmithMgr.equipContainer, Feature.blacksmith) })
            foreach (InventorySlot slot in box.GetComponentsInChildren<InventorySlot>()) slot.slotLocation = location;
        foreach (InventorySlot slot in new[] { apothecary.selectedDonateItemSlot, apothecary.selectedStorageItemSlot, apothecary.selectedDistillerItemSlot })
            slot.slotLocation = Feature.apothecary;
        foreach ((Transform box, Feature feature) in new[] { (armory.sellSlotBox, Feature.armory), (bazaar.storeSellSlotContainer, Feature.bazaar),
            (bazaar.donateSlotContainer, Feature.bazaar), (apothecary.storeSellSlotContainer, Feature.apothecary) })
            foreach (StoreSellSlot slot in box.GetComponentsInChildren<StoreSellSlot>()) slot.feature = feature;
    }

    // A container's children as the scene lays them out: one slot (a prefab instance) for each value.
    static T[] Children<T, V>(Transform container, IEnumerable<V> values, Action<T, V> set) where T : Component
    {
        // Select is lazy, so ToArray is what makes the slots. Callers that drop the result still
        // get every child, created in the order of values.
        return values.Select(value => { T slot = EngineHost.AddChild<T>(container); set(slot, value); return slot; }).ToArray();
    }

    /// <summary>
    /// These are plain slots with no field set. A count of 3 makes children for 0, 1 and 2.
    /// </summary>
    static T[] Children<T>(Transform container, int count) where T : Component => Children<T, int>(container, Enumerable.Range(0, count), (slot, i) => { });

    // The first count elements of a serialized table: the stand-in's blank surplus goes.
    static T[] Keep<T>(IEnumerable<T> table, int count) where T : Component
    {
        // Object.Destroy is deferred to the end of the frame. The array returned holds only the
        // first count entries, in table order.
        foreach (T surplus in table.Skip(count)) UnityEngine.Object.Destroy(surplus.gameObject);
        return table.Take(count).ToArray();
    }

    /// <summary>
    /// Both ends are included. Ids(1, 100, f) tests the 100 ids from 1 to 100 and keeps, in rising
    /// order, those that f accepts.
    /// </summary>
    static IEnumerable<int> Ids(int first, int last, Func<int, bool> exists) => Enumerable.Range(first, last - first + 1).Where(exists);

    /// <summary>
    /// Enum.GetValues returns the members sorted by value, not by declaration order.
    /// </summary>
    static IEnumerable<T> Values<T>() => Enum.GetValues(typeof(T)).Cast<T>();
}
