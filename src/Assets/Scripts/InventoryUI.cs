/*
 * Fills the inventory tab's slot pages from the player's item lists. Awake gathers each box's
 * slots once; UpdateUI then picks, for one item type, the list, current page, capacity and paging
 * controls from the inventory manager and hands them to Fill. Fill shows one page of items, clears
 * or locks the other slots, and sets the page counter and arrows.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;

//Shows the player's items on the inventory tab's slot pages.
public class InventoryUI : MonoBehaviour
{
    public GameManager GM;
    public Transform exploreBagBox;
    public Transform consumableBox;
    public Transform equipBox;
    public Transform materialsBox;
    public Transform specialBox;
    public InventorySlot[] exploreBagSlots;
    public InventorySlot[] consumableSlots;
    public InventorySlot[] equipSlots;
    public InventorySlot[] materialsSlots;
    public InventorySlot[] specialSlots;

    void Awake()
    {
        // The call without an argument skips inactive objects, so slots inactive at Awake are left
        // out of the arrays.
        exploreBagSlots = exploreBagBox.GetComponentsInChildren<InventorySlot>();
        consumableSlots = consumableBox.GetComponentsInChildren<InventorySlot>();
        equipSlots = equipBox.GetComponentsInChildren<InventorySlot>();
        materialsSlots = materialsBox.GetComponentsInChildren<InventorySlot>();
        specialSlots = specialBox.GetComponentsInChildren<InventorySlot>();
    }

    public void UpdateUI(ItemType type, bool exploreBag = false)
    {
        Inventory inv = GM.inventoryMgr;
        switch (type)
        {
            case ItemType.equipment:
                IList equipment = GM.player.inv.equipment;
                if (inv.currentFilter != EquipSlot.none)
                {
                    // FindAll returns a new list, so paging and counts apply to the filtered
                    // equipment only.
                    equipment = GM.player.inv.equipment.FindAll(e => e.GetData().slot == inv.currentFilter);
                }
                Fill(equipSlots, equipment, inv.currentEquipPage, inv.invEquipSize, inv.equipPageText, inv.nextEquipPageButton, inv.prevEquipPageButton);
                break;
            case ItemType.material:
                Fill(materialsSlots, GM.player.inv.materials, inv.currentMaterialPage, inv.invMaterialSize, inv.matPageText, inv.nextMatPageButton, inv.prevMatPageButton);
                break;
            case ItemType.special:
                // Special items have no fixed size: capacity is the larger of items held and slot
                // count, so with 3 items and 8 slots, slots 3–7 are cleared, not locked.
                Fill(specialSlots, GM.player.inv.special, inv.currentSpecialPage, Math.Max(GM.player.inv.special.Count, specialSlots.Length), inv.specialPageText, inv.nextSpecialPageButton, inv.prevSpecialPageButton);
                break;
            default:
                if (exploreBag)
                {
                    Fill(exploreBagSlots, GM.player.inv.advBag, inv.currentBagPage, inv.invBagSize, inv.bagPageText, inv.nextBagPageButton, inv.prevBagPageButton);
                    // Only slots that Fill gave an item get their cooldown refreshed.
                    foreach (InventorySlot slot in exploreBagSlots)
                    {
                        if (slot.item != null) slot.UpdateCooldown();
                    }
                }
                else
                {
                    Fill(consumableSlots, GM.player.inv.consumables, inv.currentConsumePage, inv.invConsumableSize, inv.consumePageText, inv.nextConsumePageButton, inv.prevConsumePageButton);
                }
                break;
        }
    }

    // one page of items; slots past the inventory's size are locked
    void Fill(InventorySlot[] slots, IList items, int page, int capacity, TMP_Text pageText, Transform next, Transform prev)
    {
        int first = page * slots.Length;
        for (int i = 0; i < slots.Length; i++)
        {
            int index = first + i;
            // Every slot is reactivated, because nothing in the loop deactivates one.
            slots[i].gameObject.SetActive(true);
            if (index < items.Count) slots[i].AddItem((Item)items[index]);
            else
            {
                slots[i].ClearSlot();
                // E.g. capacity 25 with 20 slots: on page 1, indices 20–24 are cleared and 25–39
                // are also locked.
                if (index >= capacity) slots[i].LockSlot();
            }
        }

        // This is the ceiling of the larger of capacity and item count over the slot count, never
        // below 1. E.g. capacity 45, 30 items, 20 slots: (45 + 19) / 20 = 3 pages.
        int pages = Math.Max(1, (Math.Max(capacity, items.Count) + slots.Length - 1) / Math.Max(1, slots.Length));
        pageText.text = (page + 1) + " / " + pages;
        // Both arrows show together whenever there is more than one page, whatever the current
        // page is.
        next.gameObject.SetActive(pages > 1);
        prev.gameObject.SetActive(pages > 1);
    }
}
