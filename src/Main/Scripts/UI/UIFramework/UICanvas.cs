/*
 * Keeps the canvas's world camera set to the current main camera, refreshing it each time a scene
 * starts.
 */
using UnityEngine;

public class UICanvas : MonoBehaviour
{
    private void RefreshCamera()
    {
        GetComponent<Canvas>().worldCamera = Camera.main;
    }

    private void OnEnable()
    {
        SceneChanger.MyInstance.onSceneStarted += RefreshCamera;
    }

    private void OnDisable()
    {
        // Skips unsubscribing when no scene changer instance exists.
        if(SceneChanger.MyInstance != null)
        {
            SceneChanger.MyInstance.onSceneStarted -= RefreshCamera;
        }
    }
}
