/*
 * Shows one bestiary entry: the enemy's sprite is loaded from Resources by id, then shown in
 * colour with an active details button and its real name as tooltip once killed, or as a black
 * silhouette otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeastiarySlot : MonoBehaviour {
    public EnemyData enemy;
    public Image enemyImage;
    public Button loadDetailsButton;
    public BestiaryManager bestiaryManager;
    public TooltipPopup tooltipPopup;

    public void LoadSlot(int kills) {
        enemyImage.sprite = Resources.Load<Sprite>("Enemies/" + enemy.id);
        // Any positive kill count reveals the entry; zero or a negative count keeps it hidden.
        if (kills > 0) {
            enemyImage.color = Color.white;
            loadDetailsButton.interactable = true;
            tooltipPopup.tooltips[name] = enemy.name;
        }
        else {
            enemyImage.color = Color.black;
            loadDetailsButton.interactable = false;
            tooltipPopup.tooltips[name] = "??????";
        }
    }

    public void LoadDetails() {
        bestiaryManager.LoadBeastiaryDetails(enemy);
    }
}
