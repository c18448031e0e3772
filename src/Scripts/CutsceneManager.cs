/*
 * Plays the serialized cutscene as a queue of text-and-image entries, typing each entry's text
 * letter by letter with an optional voice clip. A Space press first finishes a line that is still
 * typing, and only a later press moves on. Once the queue is empty, the next press loads
 * nextSceneName through SceneChanger. isCurrentlyTyping links the typing coroutine to the input
 * handling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CutsceneManager : MonoBehaviour
{
    [SerializeField] private float delay = 0.05f;
    [SerializeField] private Text cutsceneText;
    [SerializeField] private Image cutsceneImage;
    [SerializeField] private string nextSceneName = "World";

    private Queue<CutsceneBase.Info>cutsceneInfo = new Queue<CutsceneBase.Info>();

    private string completeText;
    private bool isCurrentlyTyping;

    [SerializeField] private CutsceneBase cutscene;

    // Start is called before the first frame update
    private void Start()
    {
        StartCutscene(cutscene);
    }

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            DequeueCutscene();
        }
    }

    private void StartCutscene(CutsceneBase cb)
    {
        EnqueueCutscene(cb);
    }

    private void EnqueueCutscene(CutsceneBase cb)
    {
        // Any entries left from an earlier cutscene are dropped.
        cutsceneInfo.Clear();

        foreach (CutsceneBase.Info info in cb.cutscene)
        {
            cutsceneInfo.Enqueue(info);
        }

        DequeueCutscene();
    }

    private void DequeueCutscene()
    {
        // Skipping shows the full text and halts both the typing coroutine and the voice. It
        // leaves the queue untouched, so the next press advances.
        if (isCurrentlyTyping)
        {
            CompleteText();
            StopAllCoroutines();
            SFXManager.MyInstance.StopVoice();
            isCurrentlyTyping = false;
            return;
        }
        if (cutsceneInfo.Count == 0)
        {
            EndCutscene();
            return;
        }

        CutsceneBase.Info info = cutsceneInfo.Dequeue();

        completeText = info.myText;

        cutsceneImage.sprite = info.myImage;

        StartCoroutine(TypeText(info));
    }

    private void CompleteText()
    {
        cutsceneText.text = completeText;
    }

    private void EndCutscene()
    {
        SceneChanger.MyInstance.ChangeScene(nextSceneName);
    }

    private IEnumerator TypeText(CutsceneBase.Info info)
    {
        cutsceneText.text = "";
        isCurrentlyTyping = true;
        if (info.mySoundClip!=null)
        {
            SFXManager.MyInstance.PlayVoice(info.mySoundClip);
        }
        // Each letter waits before it appears, and a comma waits twice as long. With a delay of
        // 0.05, "Hi, yo" takes 5 x 0.05 + 0.1 = 0.35 s.
        foreach (char letter in info.myText.ToCharArray())
        {
            if (letter.Equals(','))
            {
                yield return new WaitForSeconds(delay*2);
            }
            else
            {
                yield return new WaitForSeconds(delay);
            }
            cutsceneText.text += letter;
        }
        isCurrentlyTyping = false;
    }

}
