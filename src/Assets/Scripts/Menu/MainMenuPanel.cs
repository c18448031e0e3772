/*
 * Base for menu screens that move between one another through MenuManager's panel stack using
 * fades. Opening a panel fades out the current one, then fades in the target, enables its buttons
 * and pushes it. Returning fades out the top panel, pops it, and re-enables and fades in the one
 * beneath, running its onReturn hook first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public abstract class MainMenuPanel : MonoBehaviour
{
    [SerializeField] protected List<MainMenuButton> buttons = new List<MainMenuButton>();
    protected UnityAction onReturn;

    public virtual void Awake()
    {
        foreach (var button in buttons)
        {
            if (!button.dontDisable)
            {
                // After a click on such a button, every button in this panel stays disabled until
                // EnableButons runs.
                button.GetComponent<Button>().onClick.AddListener(DisableButtons);
            }
        }
    }

    public virtual void Start()
    {

    }

    protected void UpdateButton(Button button, bool isEnabled)
    {
        // Turns only the Button component on or off, which stops clicks without hiding the object.
        button.enabled = isEnabled;
    }

    protected void ShowNextPanel(MainMenuPanel panel)
    {
        // The target's fade, button enabling and push all wait until this panel's fade has
        // completed.
        this.FadePanel(() => {
            panel.FadePanel(null);
            panel.EnableButons();
            MenuManager.MyInstance.panelsStack.Push(panel);
        });
    }

    protected void SkipPanel(MainMenuPanel panelToShow)
    {
        // Same sequence as ShowNextPanel, except this panel is hidden without an animated fade.
        this.FadePanelInstantly(() => {
            panelToShow.FadePanel(null);
            panelToShow.EnableButons();
            MenuManager.MyInstance.panelsStack.Push(panelToShow);
        });
    }

    public void ReturnToPreviousPanel()
    {
        Stack<MainMenuPanel> panels = MenuManager.MyInstance.panelsStack;
        DisableButtons();
        panels.Peek().FadePanel(() =>
        {
            // The pop waits for the fade to finish, so the departing panel stays on top while it
            // fades. The stack needs at least two panels here.
            panels.Pop();
            panels.Peek().EnableButons();
            // onReturn lets a revealed panel refresh itself. MenuPanel uses it to recheck its
            // continue button.
            if(panels.Peek().onReturn != null)
            {
                panels.Peek().onReturn();
            }
            panels.Peek().FadePanel(null);
        });
    }

    public void FadePanel(UnityAction onComplete)
    {
        this.GetComponent<Fadeable>().Fade(null, onComplete);
    }

    public void FadePanelInstantly(UnityAction onComplete)
    {
        this.GetComponent<Fadeable>().FadeInstantly(onComplete);
    }
    
    private void DisableButtons()
    {
        foreach (var button in buttons)
        {
            button.Disable();
        }
    }

    public void EnableButons()
    {
        foreach (var button in buttons)
        {
            button.Enable();
        }
    }
}
