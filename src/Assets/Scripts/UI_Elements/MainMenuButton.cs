/*
 * Switches the attached Button component's interactable state off or on.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuButton : UIButton
{
    [SerializeField] public bool dontDisable;

    public void Disable()
    {
        GetComponent<Button>().interactable = false;
    }

    public void Enable()
    {
        GetComponent<Button>().interactable = true;
    }
}
