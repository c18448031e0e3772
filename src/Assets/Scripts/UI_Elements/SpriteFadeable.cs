/*
 * Fades a SpriteRenderer's alpha in or out over fadeTime seconds with coroutines, or switches it
 * at once, keeping the colour's RGB. Fade hides when alpha is above zero and shows when it is
 * exactly zero. fadingIn and fadingOut let a fade in one direction stop a running fade in the
 * other. A repeat call in the same direction runs only onStart. Unlike the CanvasGroup fader, it
 * changes no interaction or raycast state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteFadeable : MonoBehaviour
{
    [SerializeField] private float fadeTime = 0.5f;
    private SpriteRenderer spriteRenderer;

    private bool fadingIn;
    private bool fadingOut;

    public bool IsShown { get => spriteRenderer.color.a == 1; }
    public bool IsHidden { get => spriteRenderer.color.a == 0; }

    /// <summary>
    /// The renderer is taken in Start, so Fade and the properties must not be used before Start;
    /// the instant methods fetch it themselves.
    /// </summary>
    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void Fade(UnityAction onStart, UnityAction onComplete)
    {
        if (!IsHidden)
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
        if (!IsHidden)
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
        if (onStart != null)
        {
            onStart();
        }

        if (!fadingOut)
        {
            fadingOut = true;
            fadingIn = false;

            // Starting from the current alpha means a reversed half-done show fades from that
            // point, but still over the full fadeTime.
            float startAlpha = spriteRenderer.color.a;

            float progress = 0;
            float rate = 1.0f / fadeTime;
            while (progress < 1.0f)
            {
                // A Show started meanwhile clears fadingOut, ending this loop on its next frame,
                // and this call's onComplete then never runs.
                if (!fadingOut)
                {
                    yield break;
                }
                if (spriteRenderer != null)
                {
                    // Color is a struct, so a new one is built from the old RGB and the lerped
                    // alpha; at progress 0.5 from alpha 1 the alpha is 0.5.
                    spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, Mathf.Lerp(startAlpha, 0, progress));
                }
                progress += rate * Time.deltaTime;

                yield return null;
            }

            // The loop stops before alpha reaches exactly 0, so it is set here; IsHidden compares
            // exactly and Fade depends on it.
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0);

            fadingOut = false;

            if (onComplete != null)
            {
                onComplete();
            }
        }
    }
    public IEnumerator Show(UnityAction onStart, UnityAction onComplete)
    {
        if (onStart != null)
        {
            onStart();
        }

        // If a show is already running, only onStart runs for this call and its onComplete is
        // never called.
        if (!fadingIn)
        {
            fadingOut = false;
            fadingIn = true;

            float startAlpha = spriteRenderer.color.a;

            float progress = 0;
            float rate = 1.0f / fadeTime;
            while (progress < 1.0f)
            {
                if (!fadingIn)
                {
                    yield break;
                }
                spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, Mathf.Lerp(startAlpha, 1f, progress));
                progress += rate * Time.deltaTime;

                yield return null;
            }

            // As in Hide, alpha is set exactly to 1 so that IsShown holds after the fade.
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 1);

            fadingIn = false;

            if (onComplete != null)
            {
                onComplete();
            }
        }
    }

    /// <summary>
    /// Only the flag of the same direction is cleared, so an opposite fade that is still running
    /// keeps writing alpha over this change.
    /// </summary>
    public void FadeInstantly()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();

        if (!IsHidden)
        {
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0);
            fadingOut = false;
        }
        else
        {
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 1);
            fadingIn = false;
        }
    }

    public void ShowInstantly()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();

        if (IsHidden)
        {
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 1);
            fadingIn = false;
        }
    }

    public void HideInstantly()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();

        if (!IsHidden)
        {
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0);
            fadingOut = false;
        }
    }
}
