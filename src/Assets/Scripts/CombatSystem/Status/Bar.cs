/*
 * Base for status bars. Each frame Flash checks the bar's x scale: at or below the threshold
 * percent, the bar sprite toggles between white and its original color, and above it the original
 * color is restored. Subclasses must assign bar before Update runs.
 */
using UnityEngine;

public abstract class Bar : MonoBehaviour
{
    protected Transform bar;

    private int flashCounter = 1;
    [Header("Flash settings")]
    [SerializeField] int minHealthPercentageToFlash;
    private Color defaultColor;
    bool flashingIn = false;
    [SerializeField] int colorChangedDuration;
    int colorChangedDurationCounter = 0;

    public virtual void Awake()
    {
        defaultColor = transform.Find("Bar").transform.Find("BarSprite").GetComponent<SpriteRenderer>().color;
    }

    public virtual void Update()
    {
        Flash();
    }

    public void Flash()
    {
        // Scale 0.2 gives 20, so a threshold of 25 makes the bar flash.
        if (bar.localScale.x  * 100 <= minHealthPercentageToFlash)
        {
            // The colors swap once every colorChangedDuration frames; with a duration of 10, they
            // swap when the counter reaches 10, 20, 30 and so on.
            if (flashCounter % colorChangedDuration == 0)
            {
                if (flashingIn)
                {
                    bar.GetComponentInChildren<SpriteRenderer>().color = Color.white;
                    flashingIn = false;
                }
                else
                {
                    bar.GetComponentInChildren<SpriteRenderer>().color = defaultColor;
                    flashingIn = true;
                }
            }
            flashCounter++;
        }
        else
        {
            if(flashCounter != 0)
            {
                bar.GetComponentInChildren<SpriteRenderer>().color = defaultColor;
                flashCounter = 0;
                colorChangedDurationCounter = 0;
            }
        }
    }
}
