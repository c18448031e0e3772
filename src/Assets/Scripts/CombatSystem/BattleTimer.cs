/*
 * Counts battle time in minutes and seconds while started and writes it to the text each frame.
 * StartTimer resets and starts the count, while StopTimer and ResumeTimer pause and continue it
 * without clearing.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// This class contains the mechanics of the timer
/// </summary>
public class BattleTimer : MonoBehaviour
{
    [SerializeField] TMP_Text timeText;
    float counter; int seconds, minutes; bool started;

    void Awake()
    {
        counter = 00;
        seconds = 0;
        minutes = 0;
        started = false;
    }

    void Update()
    {
        if (started)
        {
            counter += Time.deltaTime;
            // At 60 seconds the counter returns to 0 and minutes rises, so the seconds shown stay
            // within 0–59. Any fraction past 60, such as 0.02 at 60.02, is dropped.
            if (counter >= 60)
            {
                minutes++;
                counter = 0;
            }

            seconds = (int)Mathf.Floor(counter);
            timeText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
        }
    }

    public void StartTimer()
    {
        ResetTimer();
        started = true;
    }

    public void ResetTimer()
    {
        counter = 00;
        seconds = 0;
        minutes = 0;
        timeText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
    }

    public void StopTimer()
    {
        started = false;
    }

    public void ResumeTimer()
    {
        started = true;
    }
}
