using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;
public class TextDisplayer : MonoBehaviour
{
    protected bool isCurrentlyTyping; // is displayer managing to transition a string

    protected string completeText; // local with-format complete text

    public bool displayActive;

    // Inner references

    public GameObject panelBox;

    public TMP_Text UITitle;

    public TMP_Text UIText;

    public TMP_FontAsset defaultFont;


    public float delay = 0.01f;

    public float commaDelay = 0.01f;

    public float dotDelay = 0.01f;
    
    public UnityAction OnDisplayComplete;

    protected void CompleteText()
    {
        UIText.text = completeText;
    }

    protected void EnableDisplay()
    {
        PlayerController.MyInstance.StopMoving();
        panelBox.SetActive(true);
        displayActive = true;
    }

    protected void EndDisplay()    //When we are NOT typing, display is up and there are no other instructions.
    {
        OnDisplayComplete?.Invoke();
        OnDisplayComplete = null;
        PlayerController.MyInstance.ContinueMoving();
        displayActive = false;
        panelBox.SetActive(false);
    }
}
