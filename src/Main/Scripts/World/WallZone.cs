using UnityEngine;

// Event which maintains a wall until player interacts with it
// Not every walls are WallZone since some of them do not need to
// be disabled given its nature.
[RequireComponent(typeof(SpriteFadeable))]
public class WallZone : EventZone
{
    [SerializeField]
    private WorldObject MyObject;

    private bool insideObjectZone; 

    public override void Start()
    {
        base.Start();
    }

    public override void Awake()
    {
        base.Awake();
    }

    // The player gets the object's description if it presses Return after approaching
    // and looking at the object; L unlocks the wall
    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Return) && insideObjectZone && IsLookingAt())
        {
            DescriptionSystem.MyInstance.StartDescription(MyObject, null);
        }

        if(Input.GetKeyDown(KeyCode.L))
        {
            Unlock();
        }
    }

    // A system to know when the player is being close to a certain wall
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.transform.CompareTag("Player"))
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

    public void Unlock()
    {
        GetComponent<SpriteFadeable>().Fade(null, () =>   // Remove the wall by fading it out
        {
            IsActivated = true;
            gameObject.SetActive(false);
        });
    }

    public bool IsLookingAt() // Check if our player is looking at the object we try to interact with
    {
        Vector2 playerDir = PlayerController.MyInstance.MyLastMovement;
        Vector2 obstacleDir = GetDirection(PlayerController.MyInstance.transform.localPosition, transform.localPosition);
        float angle = Vector2.Angle(playerDir, obstacleDir);
        return angle < 90;
    }

    private Vector2 GetDirection(Vector2 a, Vector2 b)                                     // Direction from the player to the object
    {
        return (b-a).normalized;
    }
}
