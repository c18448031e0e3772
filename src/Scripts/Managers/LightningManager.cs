/*
 * Cached scene singleton that switches post-processing on or off through one referenced object.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class LightningManager : MonoBehaviour
{
    private static LightningManager instance;
    public static LightningManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<LightningManager>();
            }
            return instance;
        }
    }

    [SerializeField] GameObject postProcessObj;

    public void SetPostprocess(bool active)
    {
        // Only the first effect setting in the PostProcessVolume's profile is toggled, and the
        // referenced object needs that component.
        postProcessObj.GetComponent<PostProcessVolume>().profile.settings[0].active = active;
    }
}
