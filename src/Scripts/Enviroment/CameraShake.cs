/*
 * Singleton that jitters its transform around its resting point for a set time, then puts it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    private static CameraShake instance;

    public static CameraShake MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<CameraShake>();
            }
            return instance;
        }
    }


    private Vector3 originalPos;
    private Coroutine shakeCoroutine;

    private IEnumerator ShakeCoroutine(float duration, float magnitude) 
    {
        // Captured on each shake, so Shake must restore this point before restarting, or the new
        // shake would centre on a displaced spot.
        originalPos = transform.position;

        float elapsed = 0.0f;

        // A duration of 0 or less skips the loop and only restores the position.
        while (elapsed < duration) 
        {
            // Offsets range from -magnitude to +magnitude on x and y; z stays fixed.
            float x = Random.Range(-1f, 1f) * magnitude;
            float y = Random.Range(-1f, 1f) * magnitude;

            transform.position = new Vector3(x + originalPos.x, y + originalPos.y, originalPos.z);
            elapsed += Time.deltaTime;

            yield return null;
        }
        transform.position = originalPos;
        shakeCoroutine = null;
    }

    public void Shake(float duration, float magnitude)
    {
        if (shakeCoroutine != null)
        {
            StopCoroutine(shakeCoroutine);
            transform.position = originalPos;
        }
        shakeCoroutine = StartCoroutine(ShakeCoroutine(duration, magnitude));
    }
}
