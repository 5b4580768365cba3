/*
 * Moves this object to the mouse's screen position every frame.
 */
using UnityEngine;

public class FollowMousePosition : MonoBehaviour
{
    private void LateUpdate()
    {
        transform.position = Input.mousePosition;
    }
}
