/*
 * Shows one quest in a slot, including its reward, a progress slider and one of three states: in
 * progress, claimable or turned in. UpdateCompletionPercent computes completionPercent from the
 * inventory or the quest's own progress depending on quest type, clamps it to 1 and picks the
 * state. QuickClaim and ShowQuestDetails rely on that cached percentage, and ShowQuestDetails
 * refreshes it first.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class QuestSlot : MonoBehaviour
{
    public QuestTier tier;
    public GameManager GM;

    public Quest quest;
    public Image questImage;
    public Image rarityImage;
    public Transform completeImage;

    public TMP_Text rewardText;
    public Slider completionSlider;
    public Transform claimText;

    /// <summary>
    /// Fraction done, from 0 to 1, as last computed by UpdateCompletionPercent. QuickClaim reads
    /// this value without recalculating it.
    /// </summary>
    public float completionPercent;


    public void LoadQuest(Quest questToLoad)
    {
        quest = questToLoad;

        questImage.sprite = quest.GetQuestSprite();
        rarityImage.sprite = CustomFunctions.GetRaritySprite(quest.rarity);

        rewardText.text = quest.reward.ToString("n0");

        UpdateCompletionPercent();
    }

    public void QuickClaim()
    {
        if (quest.turnedIn)
            return;

        // This uses the cached value, so a slot not refreshed since the inventory changed can
        // refuse the claim.
        if (completionPercent < 1)
            return;

        // The manager turns in whichever quest is selected, so the selection must be set first.
        GM.questMgr.selectedQuest = quest;
        GM.questMgr.TurnInQuest();
    }

    public void SetAsClaimable()
    {
        completeImage.gameObject.SetActive(false);
        claimText.gameObject.SetActive(true);
        completionSlider.gameObject.SetActive(true);
        questImage.color = Color.white;
    }

    public void SetAsComplete()
    {
        completeImage.gameObject.SetActive(true);
        claimText.gameObject.SetActive(false);
        completionSlider.gameObject.SetActive(false);
        questImage.color = Color.gray;
    }

    public void SetAsInProgress()
    {
        completeImage.gameObject.SetActive(false);
        claimText.gameObject.SetActive(false);
        completionSlider.gameObject.SetActive(true);
        questImage.color = Color.white;
    }

    public void ShowQuestDetails()
    {
        UpdateCompletionPercent();
        GM.questMgr.ShowQuestDetails(quest, tier);
    }

    public void UpdateCompletionPercent()
    {
        // Both early returns leave the slider, the state and completionPercent as they were.
        if (quest == null)
            return;

        //add a zero check to this because consequences are invalid math, we need "progress is complete conditions met"
        if (quest.progressRequired == 0)
            return;

        // A quest already turned in is shown as complete whatever its progress is.
        if(quest.turnedIn == true)
        {
            SetAsComplete();
            return;
        }

        Item temp;

        switch (quest.type)
        {
            case QuestType.material:
            {
                temp = GM.inventoryMgr.GetSpecificItemFromInventory(quest.typeID, ItemType.material);

                if (temp == null)
                    completionPercent = 0;
                else
                {
                    // The held quantity is also pushed into the quest's progress. For example,
                    // holding 30 of 40 required gives 0.75.
                    quest.ApplyProgress(temp.quantity);
                    completionPercent = temp.quantity / (float)quest.progressRequired;
                }
                
                break;
            }
            case QuestType.usable:
            {
                temp = GM.inventoryMgr.GetSpecificItemFromInventory(quest.typeID, ItemType.consumable);

                if (temp == null)
                    completionPercent = 0;
                else
                {
                    quest.ApplyProgress(temp.quantity);
                    completionPercent = temp.quantity / (float)quest.progressRequired;
                }

                break;
            }
            case QuestType.brew:
            case QuestType.distill:
            {
                completionPercent = (float)(quest.currentProgress / quest.progressRequired);
                // Values just under 1 snap to full, so a tiny shortfall (for example 0.996) still
                // makes the quest claimable.
                if (completionPercent > 0.995)
                    completionPercent = 1;
                break;
            }
            case QuestType.equipment:
            {
                // This is all or nothing: one matching piece of equipment with the quest's type id
                // and rarity completes the quest.
                if (GM.inventoryMgr.GetEquipmentFromInventory(quest.typeID, quest.rarity) == null)
                    completionPercent = 0;
                else
                    completionPercent = 1;

                break;
            }
            default:
                completionPercent = (float)(quest.currentProgress / quest.progressRequired);
                break;
        }

        // Having more than required, such as 50 of 40 (1.25), is capped so the slider and the
        // claim check see exactly 1.
        if (completionPercent > 1f)
            completionPercent = 1;

        completionSlider.value = completionPercent;

        // Only exactly 1 counts as claimable, which the clamp and the 0.995 snap help reach.
        if (completionPercent == 1)
            SetAsClaimable();
        else
            SetAsInProgress();
    }
}
