/*
 * Lets the player open an object's description by pressing Return while inside this trigger and
 * facing it. The trigger callbacks track whether a collider tagged "Player" is inside. Update
 * checks that flag, that no description is showing, and the facing angle, and only then passes
 * MyObject to DescriptionSystem.StartDescription.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class DescriptionZone : MonoBehaviour
{
    [SerializeField] WorldObject MyObject;
    bool insideObjectZone;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            if (!DescriptionSystem.MyInstance.displayActive && insideObjectZone && IsLookingAt())
            {
                DescriptionSystem.MyInstance.StartDescription(this.MyObject, null);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.CompareTag("Player"))
        {
            insideObjectZone = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.transform.CompareTag("Player"))
        {
            insideObjectZone = false;
        }
    }

    public bool IsLookingAt()
    {
        Vector2 playerDirection = PlayerController.MyInstance.MyLastMovement;
        Vector2 directionToObject = GetDirection(PlayerController.MyInstance.transform.localPosition, this.transform.localPosition);

        // Facing means under 90 degrees between the player's last movement and the direction to
        // this object; moving right (1,0) with the object up-right at (0.7,0.7) gives 45 degrees
        // and passes.
        return Vector2.Angle(playerDirection, directionToObject) < 90;
    }

    private Vector2 GetDirection(Vector2 a, Vector2 b)
    {
        return (b - a).normalized;
    }
}
