/*
 * Sets this object's local position or scale directly, or eases the position to a target over a
 * number of seconds in a coroutine with optional start and finish callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Moveable : MonoBehaviour
{
    IEnumerator SmoothMoveCoroutine(Vector3 endPos, float seconds, UnityAction onStart, UnityAction onComplete)
    {
        if (onStart != null)
        {
            onStart();
        }


        float t = 0f;
        Vector3 startpos = transform.localPosition;
        while (t <= 1.0f)
        {
            t += Time.deltaTime / seconds;
            // t grows by deltaTime/seconds. SmoothStep clamps t above 1, so the last frame lands
            // exactly on endPos, and applying it twice makes the ease stronger.
            transform.localPosition = Vector3.Lerp(startpos, endPos, Mathf.SmoothStep(0f, 1f, Mathf.SmoothStep(0f, 1f, t)));
            yield return null;
        }

        if (onComplete != null)
        {
            onComplete();
        }
    }

    public void MoveInstantly(Vector3 endPos)
    {
        transform.localPosition = endPos;
    }

    public void ScaleInstantly(Vector3 scale)
    {
        transform.localScale = scale;
    }

    public void SmoothMovement(Vector3 endpos, float seconds, UnityAction onStart, UnityAction onComplete)
    {
        // With zero or negative seconds nothing moves and neither callback runs.
        if (seconds > 0f)
        {
            StartCoroutine(SmoothMoveCoroutine(endpos, seconds, onStart, onComplete));
        }
    }
}
