/*
 * Copies the player's local position onto this object every frame.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    void Update()
    {
        transform.localPosition = PlayerController.MyInstance.transform.localPosition;
    }
}
