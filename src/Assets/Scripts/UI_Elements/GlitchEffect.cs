/*
 * Shakes the object's local position in random jumps for a given time and plays a "glitch" sound
 * on each jump. When the time runs out it puts the object back where it started and calls
 * onComplete. StartGlitch is the entry point, and the coroutine makes one check per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class GlitchEffect : MonoBehaviour
{
    IEnumerator GlitchEffectCoroutine(float duration, float intensity, Vector2 maxOffset, UnityAction onStart, UnityAction onComplete)
    {
        if (onStart != null)
        {
            onStart();
        }

        float durationCount = duration;
        int glitchesCount = 0;
        Vector2 startPosition = GetPosition();
        while (durationCount > 0f)
        {

            // intensity is the chance of a jump each frame; for 0.25 the roll from 0 to 9999 must
            // be below 2500, about one frame in four, and 1 or more jumps every frame.
            if (Random.Range(0, 10000) < 10000 * intensity)
            {
                // Jumps alternate between adding and subtracting a random offset up to maxOffset,
                // so the position stays near the start instead of drifting one way.
                if (glitchesCount % 2 == 0)
                {
                    MoveInstantly(GetPosition() + new Vector2(Random.Range(0f, maxOffset.x), Random.Range(0f, maxOffset.y)));
                }
                else
                {
                    MoveInstantly(GetPosition() - new Vector2(Random.Range(0f, maxOffset.x), Random.Range(0f, maxOffset.y)));
                }

                SFXManager.MyInstance.PlaySound("glitch");

                glitchesCount += 1;
            }

            durationCount -= Time.deltaTime;

            yield return null;
        }

        // Restoring the saved start position clears whatever offset the last jumps left.
        MoveInstantly(startPosition);

        if (onComplete != null)
        {
            onComplete();
        }
    }

    public void StartGlitch(float duration, float intensity, Vector2 maxOffset, UnityAction onStart, UnityAction onComplete)
    {
        StartCoroutine(GlitchEffectCoroutine(duration, intensity, maxOffset, onStart, onComplete));
    }

    public void MoveInstantly(Vector2 endPos)
    {
        transform.localPosition = endPos;
    }

    public Vector2 GetPosition()
    {
        return transform.localPosition;
    }
}
