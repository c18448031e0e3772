using UnityEngine;

// Basic structure of an event
// Could be implemented for enemies as well
[RequireComponent(typeof(BoxCollider2D))]
public abstract class EventZone : MonoBehaviour
{
    public int ID;

    private bool activated;

    // If true it shouldn't be avaliable
    public bool IsActivated
    {
        set { activated = value; }
        get { return activated; }
    }
    public virtual void Awake()
    {
        GameData.MyInstance.events.Add(this);
    }

    // At start it may check whether
    // it must be activated or not.
    public virtual void Start()
    {
        if (IsActivated)
        {
            gameObject.SetActive(false);
        }
    }
    private void OnDestroy()
    {
        if (GameData.MyInstance != null)
        {
            GameData.MyInstance.events.Remove(this);
        }
    }
}
[System.Serializable]   // To be written in JSON as an object
public class EventData
{
    public int MyID { get; set; }
    public bool IsAlreadyShown { get; set; }

    public EventData(int ID, bool alreadyShown)
    {
        MyID = ID;
        IsAlreadyShown = alreadyShown;
    }
}
