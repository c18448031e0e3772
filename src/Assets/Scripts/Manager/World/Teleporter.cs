using UnityEngine;

/// <summary>
/// Any 2D trigger entry, not only the player's, stores arrivalName on the player, stops the
/// player's movement and starts a faded transition to nextScene. The matching ArrivalZone in the
/// new scene then places the player.
/// </summary>
public class Teleporter : MonoBehaviour
{
    #region Serializefields
    [SerializeField] private string nextScene;
    [SerializeField] private string arrivalName;
    #endregion

    #region Mono

    private void OnTriggerEnter2D(Collider2D collision)
    {
        PlayerController player = PlayerController.MyInstance;
        player.MyArrivalName = arrivalName;

        player.StopMoving();
        SceneChanger.MyInstance.ChangeScene(nextScene);
    }

    #endregion
}
