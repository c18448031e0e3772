using TMPro;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Sets the popup text and plays its fade twice before calling onComplete.
/// </summary>
public class EventPopup : PopUp
{
    [SerializeField] private TMP_Text TMPText;

    public void StartPopUp(string text, UnityAction onComplete)
    {
        TMPText.text = text;

        FadeTwice(onComplete);
    }
}
