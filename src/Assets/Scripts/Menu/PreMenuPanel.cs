/*
 * Opening screen. Once it is fully shown, a key press other than the three mouse buttons marks the
 * menu as started and opens the main menu panel. If the menu was already started, Start skips
 * straight to the main menu without an animated fade.
 */
using UnityEngine;

public class PreMenuPanel : MainMenuPanel
{
    private Fadeable myFadeable;

    public override void Awake()
    {
        base.Awake();
        myFadeable = GetComponent<Fadeable>();
    }

    public override void Start()
    {
        base.Start();
        if (GameManager.MyInstance.menuStarted)
        {
            SkipPanel(MenuManager.MyInstance.menuPanel);
        }
    }

    void Update()
    {
        if (Input.anyKeyDown && 
            !Input.GetMouseButtonDown(0) && 
            !Input.GetMouseButtonDown(1) && 
            !Input.GetMouseButtonDown(2) &&
            myFadeable.IsShown)
        {
            GameManager.MyInstance.menuStarted = true;
            ShowMenuPanel();
        }
    }

    private void ShowMenuPanel()
    {
        ShowNextPanel(MenuManager.MyInstance.menuPanel);
    }
}
