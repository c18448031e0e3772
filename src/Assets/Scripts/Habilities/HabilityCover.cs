/*
 * Overlay that covers an ability button during its cooldown, counting down whole seconds on a
 * child text, then hiding itself and invoking a callback. Awake needs a child named "Timer text"
 * and a UIHability above it, whose cooldown replaces the 5-second default.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(CanvasGroup))]
public class HabilityCover : MonoBehaviour
{
    private float cooldown=5f;
    private TMP_Text counterText;
    private CanvasGroup canvasGroup;

    private float counter;
    private int seconds;

    private bool started;

    private void Awake()
    {
        counterText = transform.Find("Timer text").GetComponent<TMP_Text>();
        canvasGroup = this.GetComponent<CanvasGroup>();
        cooldown = this.GetComponentInParent<UIHability>().cooldown;
    }

    private IEnumerator StartCountdownCoroutine(UnityAction onFinish)
    {
        started = true;
        counter = cooldown;
        Show();
        while (counter > 0)
        {
            counter -= Time.deltaTime;
            // Rounds up, so 4.2 seconds left shows 5; once the counter reaches 0 the text keeps
            // its last number until the overlay is hidden.
            seconds = (int)Mathf.Ceil(counter);
            if (seconds > 0)
            {
                counterText.text = seconds.ToString();
            }
            yield return null;
        }
        Hide();
        started = false;
        if (onFinish != null)
        {
            onFinish();
        }
    }

    public void StartCountdown(UnityAction onFinish)
    {
        // A call made while a countdown runs is ignored, and its callback never fires.
        if (!started)
        {
            StartCoroutine(StartCountdownCoroutine(onFinish));
        } 
    }

    void Show()
    {
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
        canvasGroup.interactable = true;
    }

    void Hide()
    {
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
        canvasGroup.interactable = false;
    }
}
