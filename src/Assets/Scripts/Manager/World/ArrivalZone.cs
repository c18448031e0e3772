/*
 * On scene start, if the player's stored arrival name equals this zone's arrivalName (which
 * Teleporter sets before a scene change), it resumes the player's movement. It then moves the
 * player to this zone's local position and centres the camera there at z = -10.
 */
using UnityEngine;

public class ArrivalZone : MonoBehaviour
{
    #region Mono

    // Start is called before the first frame update
    void Start()
    {
        PlayerController player = PlayerController.MyInstance;

        if (player.MyArrivalName == arrivalName)
        {
            player.ContinueMoving();
            WorldCamera.MyInstance.transform.localPosition =
                new Vector3(transform.localPosition.x, transform.localPosition.y, -10f);

            player.transform.localPosition = transform.localPosition;
        }
    }

    #endregion

    #region Attributes
    [SerializeField] private string arrivalName;
    #endregion
}
