/*
 * Fades a UI CanvasGroup in or out over fadeTime seconds with coroutines, or switches it at once.
 * Fade picks the direction from the current alpha: any value above zero hides, and exactly zero
 * shows. The fadingIn and fadingOut flags let a new fade stop a running fade in the other
 * direction, because each loop exits once its own flag is cleared. A repeat call in the same
 * direction runs only onStart. Hidden means alpha 0, raycasts not blocked and not interactable;
 * shown is the reverse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(CanvasGroup))]
public class Fadeable : MonoBehaviour
{
    [SerializeField] private float fadeTime = 0.5f;
    private CanvasGroup canvasGroup;

    private bool fadingIn;
    private bool fadingOut;

    /// <summary>
    /// These compare exactly, so a partly faded group counts as neither shown nor hidden.
    /// </summary>
    public bool IsShown { get => canvasGroup.alpha == 1; }
    public bool IsHidden { get => canvasGroup.alpha == 0; }

    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public void Fade(UnityAction onStart, UnityAction onComplete)
    {
        if (canvasGroup.alpha != 0)
        {
            StartCoroutine(Hide(onStart, onComplete));
        }
        else
        {
            StartCoroutine(Show(onStart, onComplete));
        }
    }

    public void Fade()
    {
        if (canvasGroup.alpha != 0)
        {
            StartCoroutine(Hide(null, null));
        }
        else
        {
            StartCoroutine(Show(null, null));
        }
    }

    public IEnumerator Hide(UnityAction onStart, UnityAction onComplete)
    {
        // Interaction is switched off at once, before the fade, while raycasts stay blocked until
        // the fade ends.
        canvasGroup.interactable = false;

        if (onStart != null)
        {
            onStart();
        }

        // If a hide is already running, only onStart runs for this call and its onComplete is
        // never called.
        if (!fadingOut)
        {
            fadingOut = true;
            fadingIn = false;

            float startAlpha = canvasGroup.alpha;

            float progress = 0;
            // With fadeTime 0.5 at 60 frames a second, progress gains about 0.033 per frame, so
            // the fade lasts about 30 frames; it starts from the current alpha but always takes
            // the full time.
            float rate = 1.0f / fadeTime;
            while (progress < 1.0f)
            {
                // Show clears fadingOut, so a show started during this hide ends this loop on its
                // next frame without calling onComplete.
                if (!fadingOut)
                {
                    yield break;
                }
                if (canvasGroup != null)
                {
                    canvasGroup.alpha = Mathf.Lerp(startAlpha, 0, progress);
                }
                progress += rate * Time.deltaTime;

                yield return null;
            }

            // The last lerp step stops short of 0, so alpha is set exactly here, which IsHidden
            // and Fade rely on.
            canvasGroup.alpha = 0.0f;
            canvasGroup.blocksRaycasts = false;

            fadingOut = false;

            if (onComplete != null)
            {
                onComplete();
            }
        }
    }
    public IEnumerator Show(UnityAction onStart, UnityAction onComplete)
    {
        canvasGroup.interactable = true;

        if (onStart != null)
        {
            onStart();
        }

        if (!fadingIn)
        {
            fadingOut = false;
            fadingIn = true;

            float startAlpha = canvasGroup.alpha;

            float progress = 0;
            float rate = 1.0f / fadeTime;
            while (progress < 1.0f)
            {
                if (!fadingIn)
                {
                    yield break;
                }
                canvasGroup.alpha = Mathf.Lerp(startAlpha, 1.0f, progress);
                progress += rate * Time.deltaTime;

                yield return null;
            }

            canvasGroup.alpha = 1;
            canvasGroup.blocksRaycasts = true;

            fadingIn = false;

            if (onComplete != null)
            {
                onComplete();
            }
        }
    }

    public void FadeInstantly()
    {
        // The component is fetched again here so the instant methods also work when called before
        // Awake has run.
        canvasGroup = GetComponent<CanvasGroup>();

        // Only the flag of the same direction is cleared, so an opposite fade that is still
        // running keeps writing alpha over this change on its next frame.
        if (canvasGroup.alpha != 0)
        {
            canvasGroup.alpha = 0;
            canvasGroup.blocksRaycasts = false;
            fadingOut = false;

            canvasGroup.interactable = false;
        }
        else
        {
            canvasGroup.alpha = 1;
            canvasGroup.blocksRaycasts = true;
            fadingIn = false;

            canvasGroup.interactable = true;
        }
    }

    public void FadeInstantly(UnityAction onComplete)
    {
        canvasGroup = GetComponent<CanvasGroup>();

        if (canvasGroup.alpha != 0)
        {
            canvasGroup.alpha = 0;
            canvasGroup.blocksRaycasts = false;
            fadingOut = false;

            canvasGroup.interactable = false;
        }
        else
        {
            canvasGroup.alpha = 1;
            canvasGroup.blocksRaycasts = true;
            fadingIn = false;

            canvasGroup.interactable = true;
        }

        // onComplete runs straight away, whichever branch was taken.
        if (onComplete != null)
        {
            onComplete();
        }
    }

    public void ShowInstantly()
    {
        canvasGroup = GetComponent<CanvasGroup>();

        if (canvasGroup.alpha == 0)
        {
            canvasGroup.alpha = 1;
            canvasGroup.blocksRaycasts = true;
            fadingIn = false;

            canvasGroup.interactable = true;
        }
    }

    public void HideInstantly()
    {
        canvasGroup = GetComponent<CanvasGroup>();

        if (canvasGroup.alpha != 0)
        {
            canvasGroup.alpha = 0;
            canvasGroup.blocksRaycasts = false;
            fadingOut = false;

            canvasGroup.interactable = false;
        }
    }
}
