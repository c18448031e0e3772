/*
 * Types out a world object's description lines one character at a time on a text display.
 * StartDescription sets the title, queues every Info entry of the object and then shows the first
 * one. While the display is active, each Space press either finishes the line being typed or moves
 * to the next line, and an empty queue ends the display. The key handler and the typing coroutine
 * share the queue and isCurrentlyTyping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DescriptionSystem : TextDisplayer
{
    private static DescriptionSystem instance;
    public static DescriptionSystem MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<DescriptionSystem>();
            }
            return instance;
        }
    }
    public Queue<WorldObject.Info> descriptionInfo = new Queue<WorldObject.Info>();

    public void StartDescription(WorldObject obj, UnityAction onDescriptionComplete)
    {
        // If a callback is already set it is kept, and the new one is ignored until
        // OnDisplayComplete is null again.
        if(OnDisplayComplete == null)
        {
            OnDisplayComplete = onDescriptionComplete;
        }

        displayActive = true;

        UITitle.text = obj.MyName;
        EnqueueDescription(obj);
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            if(displayActive)
                DequeueDescription();
        }
    }

    public void EnqueueDescription(WorldObject obj)
    {
        EnableDisplay();

        // Clearing first drops any lines left over from an object described earlier.
        descriptionInfo.Clear();
        foreach (WorldObject.Info objInfo in obj.objectInfo)
        {
            descriptionInfo.Enqueue(objInfo);
        }

        DequeueDescription();

    }

    public void DequeueDescription()
    {
        if(isCurrentlyTyping)
        {
            CompleteText();
            StopAllCoroutines();
            isCurrentlyTyping = false;

            return;
        }

        if(descriptionInfo.Count == 0)
        {
            EndDisplay();
            return;
        }

        WorldObject.Info objInfo = descriptionInfo.Dequeue();

        completeText = objInfo.myText;

        StartCoroutine(TypeText(objInfo));
    }

    IEnumerator TypeText(WorldObject.Info info)
    {
        UIText.text = "";

        isCurrentlyTyping = true;
        foreach (char c in info.myText.ToCharArray())
        {
            UIText.text += c;
            // Punctuation sets the pause after each character. In "Hi, you." the comma waits
            // commaDelay, the period waits dotDelay and every other character waits delay.
            if (c.Equals(',') || c.Equals('?') || c.Equals(';'))
            {
                yield return new WaitForSeconds(commaDelay);
            }
            else if (c.Equals('.'))
            {
                yield return new WaitForSeconds(dotDelay);
            }
            else
            {
                yield return new WaitForSeconds(delay);
            }
        }

        isCurrentlyTyping = false;
    }
}
