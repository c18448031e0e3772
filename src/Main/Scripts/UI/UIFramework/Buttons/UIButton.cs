/*
 * Base for buttons that play the "tick" sound on each click.
 */
using UnityEngine;
using UnityEngine.UI;
public abstract class UIButton : MonoBehaviour
{
    protected Button buttonComp;

    /// <summary>
    /// Overrides must call base.Start to keep the sound.
    /// </summary>
    public virtual void Start()
    {
        buttonComp = GetComponent<Button>();
        buttonComp.onClick.AddListener(()=>
        {
            SFXManager.MyInstance.PlaySound("tick");
        });
    }
}
