using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    #region Serializefields
    [SerializeField] private CanvasGroup panelCanvasGroup;
    #endregion

    #region Properties
    public bool IsPaused
    {
        get { return panelCanvasGroup.alpha != 0; }
    }
    #endregion

    private void Update()
    {
        //Comprobamos si se esta pulsando el botón de escape
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            //Y comprobamos si está en marcha
            if (!IsPaused)
            {
                Pause();
            }
            else
            {
                Continue();
            }
        }
    }


    public void Continue()
    {
        //Deshabilitamos el panel, y reanudamos el juego.
        HidePanel();

        Time.timeScale = 1;
    }

    private void Pause()
    {
        //Habilitamos el panel, y detenemos el juego.
        ShowPanel();

        Time.timeScale = 0;
    }

    /// <summary>
    /// Regresa al menú principal
    /// </summary>
    public void ReturnToMenu()
    {
        Continue();
        SceneChanger.MyInstance.ReturnToMenu();
    }

    /// <summary>
    /// Los dos siguientes metodos hacen " lo mismo " hacen que el panel al que le pertecenen
    /// haga visible o invisible el panel.
    /// </summary>
    #region EnableDisableCanvasGroup
    private void ShowPanel()
    {
        panelCanvasGroup.alpha = 1;
        panelCanvasGroup.interactable = true;
        panelCanvasGroup.blocksRaycasts = true;
    }

    private void HidePanel()
    {
        panelCanvasGroup.alpha = 0;
        panelCanvasGroup.interactable = false;
        panelCanvasGroup.blocksRaycasts = false;
    }
    #endregion
}
