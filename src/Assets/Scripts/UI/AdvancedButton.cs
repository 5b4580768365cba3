using UnityEngine.UI;

// The slots' select button: a Button (its Image and interactable) that the slot prefabs use
public class AdvancedButton : Button
{
}
