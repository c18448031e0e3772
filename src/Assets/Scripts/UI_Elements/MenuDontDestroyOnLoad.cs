/*
 * Keeps this object across scene loads while SceneChanger reports IsCreated as false, and destroys
 * it otherwise.
 */
using UnityEngine;

public class MenuDontDestroyOnLoad : MonoBehaviour
{
    void Start()
    {
        if (!SceneChanger.MyInstance.IsCreated)
        {
            DontDestroyOnLoad(transform.gameObject);
        }
        else
        {
            Destroy(transform.gameObject);
        }
    }
}
