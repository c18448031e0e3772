/*
 * Keeps one player object alive across scene loads and moves it from raw axis input. Awake keeps
 * the first PlayerController and destroys later copies. FixedUpdate turns input into Rigidbody2D
 * velocity and Animator parameters. Other code can freeze or resume movement through CanMove, or
 * restore position and facing from PlayerData. The facing vector lastMovement is shared by input,
 * the idle animation parameters and save loading.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private static PlayerController instance;
    [SerializeField] private float speed;
    private bool walking;
    /// <summary>
    /// The starting facing of (0, -1) points down, so the idle animation faces down before any
    /// input arrives.
    /// </summary>
    private Vector2 lastMovement = new Vector2(0, -1);
    private bool created;
    private string nextPlaceName = "";
    private bool canMove = true;
    
    private Animator animator;
    private Rigidbody2D rb;

    private string arrivalName;


    public static PlayerController MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<PlayerController>();
            }
            return instance;
        }
    }

    public Vector2 MyLastMovement
    {
        get
        {
            return lastMovement;
        }

        set
        {
            lastMovement = value;
        }
    }

    public string MyNextPlaceName
    {
        get
        {
            return nextPlaceName;
        }

        set
        {
            this.nextPlaceName = value;
        }
    }

    public bool IsCreated { get => created; set => created = value; }
    public bool CanMove { get => canMove; set => canMove = value; }
    public string MyArrivalName { get => arrivalName; set => arrivalName = value; }

    void Awake()
    {
        this.SetDestroyOnLoad();
    }

    void Start()
    {
        animator = this.GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        created = true;
    }

    /// <summary>
    /// MyInstance gives the cached or first-found PlayerController. For the first player that is
    /// itself, with created still false, so it survives scene loads. Once its Start has run, a
    /// player in a newly loaded scene copies created == true from it and destroys itself.
    /// </summary>
    private void SetDestroyOnLoad()
    {
        created = MyInstance.created;
        if (!created)
        {
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void FixedUpdate()
    {
        // While movement is off, the body is halted and Walking is cleared on every physics step,
        // so the character stops at once and plays idle.
        if (!CanMove)
        {
            rb.velocity = Vector2.zero;
            animator.SetBool("Walking", false);
            return;
        }
        walking = false;
        // Either axis past 0.5 counts as walking. Normalizing keeps diagonals from being faster:
        // input (1, 1) becomes about (0.707, 0.707) before it is scaled by speed and
        // Time.deltaTime.
        if (Mathf.Abs(Input.GetAxisRaw("Horizontal")) > 0.5f || Mathf.Abs(Input.GetAxisRaw("Vertical")) > 0.5f)
        {
            walking = true;
            lastMovement = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
            rb.velocity = lastMovement.normalized * speed * Time.deltaTime;
        }
        if (!walking)
        {
            rb.velocity = Vector2.zero;
        }
        animator.SetFloat("Horizontal", Input.GetAxisRaw("Horizontal"));
        animator.SetFloat("Vertical", Input.GetAxisRaw("Vertical"));
        animator.SetBool("Walking", walking);
        // lastMovement only changes while walking, so these parameters keep the last direction and
        // the idle pose faces where the player last moved.
        animator.SetFloat("LastHorizontal", lastMovement.x);
        animator.SetFloat("LastVertical", lastMovement.y);
    }

    public void StopMoving()
    {
        this.CanMove = false;
    }

    public void ContinueMoving()
    {
        this.CanMove = true;
    }

    public void LoadPosAndDir(PlayerData playerData)
    {

        Vector3 pos = new Vector3(playerData.MyPos_x, playerData.MyPos_y, playerData.MyPos_z);
        Vector2 dir = new Vector2(playerData.MyDir_x, playerData.MyDir_y);
        this.transform.localPosition = pos;
        this.MyLastMovement = dir;
    }
}
