/*
 * Cached scene singleton that refers to the main menu panels. In Awake it starts the menu music
 * named by musicName and seeds the panel history.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    private static MenuManager instance;
    public static MenuManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<MenuManager>();
            }
            return instance;
        }
    }

    #region Main panels
    public MainMenuPanel preMenuPanel;
    public MainMenuPanel menuPanel;
    public MainMenuPanel loadsPanel;
    public MainMenuPanel profilePanel;
    public MainMenuPanel difficultyPanel;





    #endregion
    [SerializeField] string musicName;

    //Stores the history of menus
    public Stack<MainMenuPanel> panelsStack = new Stack<MainMenuPanel>();

    private void Awake()
    {
        SFXManager.MyInstance.PlayMusic(musicName);

        // The pre-menu panel is pushed first, so it sits at the bottom of the history stack.
        panelsStack.Push(preMenuPanel);
    }
}
