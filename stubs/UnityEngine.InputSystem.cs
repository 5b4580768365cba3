// Stand-in for Unity's Input System package (UnityEngine.InputSystem): action assets; no keyboard is attached, so no action is pressed.
namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        /// <summary>
        /// Always false here; Unity reports the bound control's state.
        /// </summary>
        public bool IsPressed() => false;
    }

    public class InputActionReference : ScriptableObject
    {
        public InputAction action { get; } = new InputAction();
    }
}
