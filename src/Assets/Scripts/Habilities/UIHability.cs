/*
 * Ability button that, when clicked, starts its Attack for the owning Companion if the button is
 * available and the owner has enough overdrive. It then stays locked until its cover countdown
 * finishes. It remembers its starting parent, so a holder can borrow it and later send it back.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIHability : UIButton
{
    public HabilityInfo info;
    
    private Button button;
    private HabilityCover cover;
    [SerializeField] private Attack attack;
    private Companion owner;
    private GameObject holder;
    private bool available = true;

    // Modifiers

    public float attackMultiplier = 1;

    public float cooldown = 10;
    public int overdriveCost;

    private void Awake()
    {
        button = GetComponent<Button>();
        cover = transform.Find("Cover").GetComponent<HabilityCover>();
        owner = GetComponentInParent<Companion>();
        // The parent at Awake time is stored as the home that ReturnToOwner restores.
        holder = this.transform.parent.gameObject;
    }

    public override void Start()
    {
        base.Start();
        button.onClick.AddListener(StartHability);
    }

    void StartHability()
    {
        if (available && owner.GetComponent<OverdriveManager>().HasEnoughOverdrive(overdriveCost))
        {
            attack.StartAttack(owner, this);
            available = false;
            // The cover's countdown callback is the only place that sets availability back to true
            // after a use.
            cover.StartCountdown(() => available = true);
        }
    }

    public void ReturnToOwner()
    {
        transform.parent = holder.transform;
        FormatTransform(transform);
    }

    public void FormatTransform(Transform transform)
    {
        transform.transform.localPosition = new Vector3(transform.transform.localPosition.x, transform.transform.localPosition.y, 0);
        gameObject.transform.localScale = new Vector3(1, 1, 1);
    }
}
