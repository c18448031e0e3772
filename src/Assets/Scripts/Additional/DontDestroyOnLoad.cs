/*
 * Keeps this object across scene loads, unless the player controller already reports IsCreated, in
 * which case this copy destroys itself.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    private void Awake()
    {
        if (PlayerController.MyInstance.IsCreated)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.transform.gameObject);
        }
    }
}
