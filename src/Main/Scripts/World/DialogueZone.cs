using UnityEngine;

public class DialogueZone : EventZone   // Some parts of world give context
                                        // They are often activated by player, obtaining the dialogue
                                        // Or automatically when a condition is reached
{
    [SerializeField]
    private DialogueBase db;            // Its database, contains the dialog to show

    [SerializeField]
    private bool playOnStart;           // If the event must be activated when loaded

    public override void Awake()
    {
        base.Awake();                   // Awake called to give ID to the instance
    }

    public override void Start()
    {
        base.Start();

        if (playOnStart && !IsActivated)  // If it's the first time this event is initialized in
                                          // the scene, play the dialogue at start
        {
            ShowDialogue(db);     
        }
    }
    public void OnCollisionEnter2D(Collision2D collision)
    {
        if(db!=null && collision.transform.CompareTag("Player") && !playOnStart)
        {
            ShowDialogue(db);
        }
    }

    public void ShowDialogue(DialogueBase db)
    {
        DialogueManager.MyInstance.StartDialogue(db, () =>
        {
            IsActivated = true;
            gameObject.SetActive(false);
        });                           // Show the dialogue to the player
    }
}
