/*
 * Scene-wide helper reached through a lazily cached MyInstance. It scales instantiated UI objects
 * by the ratio of a 3840x2160 reference resolution to the current screen. It also runs one of two
 * callbacks, depending on whether a given key or some other key was pressed this frame.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameTools : MonoBehaviour
{
    private static GameTools instance;
    public static GameTools MyInstance
    {
        get
        {
            // The scene is searched again whenever the cached reference is null, for example after
            // the object has been destroyed.
            if (instance == null)
            {
                instance = FindObjectOfType<GameTools>();
            }
            return instance;
        }
    }

    public Vector2 ScaleFactor()
    {
        Vector2 result;

        Vector2 currentResolution;
        currentResolution.x = Screen.width;
        currentResolution.y = Screen.height;


        // On a 1920x1080 screen both factors are 2, so sizeDelta doubles; screens larger than the
        // reference give factors below 1.
        result.x = 3840 / currentResolution.x;
        result.y = 2160 / currentResolution.y;

        return result;
    }

    public GameObject InstantiateObject(GameObject obj, Transform parent)
    {
        GameObject result = Instantiate(obj, parent);

        // This overload scales without checking for a RectTransform, while the overload below
        // skips scaling when there is none.
        result.GetComponent<RectTransform>().sizeDelta *= ScaleFactor();

        return result;
    }

    public GameObject InstantiateObject(GameObject obj, Vector3 position, Transform parent)
    {
        GameObject result = Instantiate(obj, position, Quaternion.identity, parent);


        if (result.GetComponent<RectTransform>() != null)
        {
            result.GetComponent<RectTransform>().sizeDelta *= ScaleFactor();
        }

        return result;
    }

    public void KeyPressedAction(KeyCode keyCode, UnityAction onPressed, UnityAction onNotPressed)
    {
        if (Input.GetKeyDown(keyCode))
        {
            // With a null onPressed, a press of keyCode does nothing and onNotPressed is not
            // called either.
            if (onPressed != null)
            {
                onPressed();
                return;
            }
        }
        else if (Input.anyKeyDown)
        {
            // onNotPressed fires for any other key pressed this frame, but mouse buttons are
            // ignored.
            if (!Input.GetKeyDown(keyCode) && !Input.GetMouseButtonDown(0) && !Input.GetMouseButtonDown(1) && !Input.GetMouseButtonDown(2))
            {
                if (onNotPressed != null)
                {
                    onNotPressed();
                }
            }

        }
    }
}
