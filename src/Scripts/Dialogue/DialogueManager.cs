/*
 * Shows dialogue lines from a DialogueBase through the inherited TextDisplayer UI, one queued
 * entry per Space press while the display is active. Each entry sets the speaker name, portrait
 * and font, then a coroutine types the text with pauses that depend on punctuation. A press during
 * typing only completes the text, and an empty queue ends the display. A shared instance is found
 * lazily.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DialogueManager : TextDisplayer
{
    private static DialogueManager instance;

    public static DialogueManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<DialogueManager>();
            }
            return instance;   
        }
    }

    public Image dialoguePortrait;

    public Queue<DialogueBase.Info> dialogueInfo = new Queue<DialogueBase.Info>();

    public void StartDialogue(DialogueBase db, UnityAction onDialogueComplete)
    {
        // A completion callback that is already assigned is kept, so a later caller's callback is
        // ignored while one is set.
        if (OnDisplayComplete == null)
        {
            OnDisplayComplete = onDialogueComplete;
        }
        EnqueueDialogue(db);
    }

    public void StartDialogue(DialogueBase db)
    {
        EnqueueDialogue(db);
    }

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && displayActive)
        {
            DequeueDialogue();
        }
    }

    public void EnqueueDialogue(DialogueBase db)
    {
        EnableDisplay();
        // Starting a new dialogue discards any lines still queued from the previous one.
        dialogueInfo.Clear();

        foreach (DialogueBase.Info info in db.dialogueInfo)
        {
            dialogueInfo.Enqueue(info);
        }
        DequeueDialogue();
    }

    public void DequeueDialogue()
    {
        if (isCurrentlyTyping)
        {
            CompleteText();
            StopAllCoroutines();
            isCurrentlyTyping = false;
            return;
        }

        if (dialogueInfo.Count == 0)
        {
            EndDisplay();
            return;
        }

        DialogueBase.Info info = dialogueInfo.Dequeue();

        completeText = info.myText;

        if (info.character.myFont != null)
        {
            UIText.font = info.character.myFont;
        }
        else
        {
            // Speakers without a font fall back to defaultFont, so a previous speaker's font does
            // not carry over.
            UIText.font = defaultFont;
        }

        UITitle.text = info.character.myName;
        dialoguePortrait.sprite = info.character.portrait;

        StartCoroutine(TypeText(info));
    }

    private IEnumerator TypeText(DialogueBase.Info info)
    {
        UIText.text = "";
        isCurrentlyTyping = true;
        foreach (char letter in info.myText.ToCharArray())
        {
            // Unlike the cutscene typer, the letter is shown before the pause, and the voice clip
            // replays on every letter.
            UIText.text += letter;
            if (info.character.myVoice != null)
            {
                SFXManager.MyInstance.PlayVoice(info.character.myVoice);
            }

            if (letter.Equals(',') || letter.Equals('?') || letter.Equals(';'))
            {
                yield return new WaitForSeconds(commaDelay);
            }
            else if (letter.Equals('.'))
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
