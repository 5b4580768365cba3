// Stand-in for Unity's UI system (UnityEngine.UI, UnityEngine.EventSystems): components that hold what the code writes.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() => enabled && gameObject.activeInHierarchy;
    }

    public class PointerEventData { }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        float fill = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        internal Graphic targetGraphic;
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        internal override void OnBlank() => targetGraphic = GetComponent<Image>();
        public static Selectable current;
        public void Select() => current = this;
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        float sliderValue;
        public float value { get => sliderValue; set => sliderValue = Mathf.Clamp01(value); }
        public void SetValueWithoutNotify(float input) => value = input;
    }

    // No listeners are wired here (scenes are not written), so setting a value notifies no one.
    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
        public void SetIsOnWithoutNotify(bool value) => isOn = value;
    }

    public class ToggleGroup : UIBehaviour
    {
        // Toggles join a group in the scene file, which is not written: no toggle is in a group here.
        public void SetAllTogglesOff(bool sendCallback = true) { }
    }

    public class ScrollRect : UIBehaviour
    {
        public float horizontalNormalizedPosition;
        public float verticalNormalizedPosition = 1;
    }
}
