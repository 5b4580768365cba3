/*
 * Applies a hero's queued item during battle. If there is no item or no active event, the method
 * returns early. A use from the stance first spends one copy from the bag and starts that copy's
 * cooldown. The item's effects then run at once, or after the longest effect delay, and a random
 * roll may queue a replicated copy. Only a queued, non-replicated use resets the hero's timer and
 * item cooldown.
 */
using UnityEngine;

using static CustomFunctions;

public class UseItem : MonoBehaviour
{
    public GameManager GM;

    // Applies the hero's queued battle item. fromStance: used straight from the bag (stance), not queued, so it is spent and cooled down here
    public void UseItemInBattle(Hero hero, bool replication = false, bool fromStance = false)
    {
        ItemData itemData = ItemDB.GetItemData(hero.queuedBattleItemID);
        // Without an item or an event, a queued use still resets the battle timer.
        if (itemData.id == 0 || GM.adventureMgr.activeEvent == null)
        {
            if (!fromStance) { hero.ResetBattleTimer(); }
            return;
        }

        if (fromStance)
        {
            Item bagItem = GM.inventoryMgr.GetSpecificItemFromBag(itemData.id);
            // If no copy is left in the bag, the queue is cleared and the item is skipped
            // entirely.
            if (bagItem == null) { hero.queuedBattleItemID = 0; return; }
            bagItem.SetCooldown(GM);
            GM.inventoryMgr.DestroyConsumable(itemData.id, 1, Feature.adventure);
        }

        if (!replication)
        {
            hero.GetBattleSlot(GM.exploreUI).UseItem(itemData);
            hero.metrics.UpdateMetric(MetricType.itemsUsed, 1);
            GM.player.metrics.UpdateMetric(MetricType.itemsUsed, 1);
        }

        // items with a timed effect (bombs) go off together once the longest delay has passed
        float delay = 0;
        foreach (CombatEffect effect in itemData.combatEffects) { if (effect.delay > delay) { delay = effect.delay; } }
        // The target list is cleared before and after the effects so that targets do not carry
        // over from one item to the next.
        GM.combat.combatEffects.charTargetList = null;
        if (delay > 0)
        {
            DelayedCombatEffect delayedEffect = new DelayedCombatEffect(hero, itemData, replication);
            delayedEffect.startingTimeLeft = delay;
            delayedEffect.timeLeft = delay;
            GM.combat.InstantiateDelayedEffect(delayedEffect);
        }
        else
        {
            foreach (CombatEffect effect in itemData.combatEffects)
            {
                if (GM.adventureMgr.activeEvent == null) { break; }
                // Effects flagged replicationExempt run only on the direct use, never on a
                // replicated copy.
                if (effect.replicationExempt && replication) { continue; }
                effect.effectSource = EffectSource.item;
                GM.combat.combatEffects.ExececuteCombatEffect(hero, effect, itemData, null);
                if (effect.carryOverTargets == false) { GM.combat.combatEffects.charTargetList = null; }
            }
        }
        GM.combat.combatEffects.charTargetList = null;

        // Replicated copies never roll again, so at most one copy follows each direct use.
        if (!replication && GetRandomNumber(0, 1) < itemData.replicateChance)
        {
            GM.combat.InstantiateDelayedEffect(new DelayedCombatEffect(hero, itemData, true));
        }

        if (fromStance) { hero.queuedBattleItemID = 0; }
        else if (!replication)
        {
            hero.ResetBattleTimer();
            // Divides by the itemRecoveryTime multiplier: a value of 1.25 turns a 10-second timer
            // into 8.
            hero.curBattleTimer /= (float)GM.GetGlobalModValue(GlobalModTypes.itemRecoveryTime, false, ModType.mult);
            hero.ResetItemCooldown(GM);
        }
    }
}
