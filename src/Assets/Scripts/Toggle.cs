/*
 * Returns the first Toggle that is on among this object and its active children, else null.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleController : MonoBehaviour
{
    public Toggle GetSelectedToggle() {
        foreach (Toggle toggle in GetComponentsInChildren<Toggle>()) {
            if (toggle.isOn) {
                return toggle;
            }
        }

        return null;
    }
}
