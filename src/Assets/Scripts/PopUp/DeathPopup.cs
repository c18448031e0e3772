using UnityEngine;
using UnityEngine.Events;

public class DeathPopup : PopUp
{
    /// <summary>
    /// Vuelve al menu principal presionando el botón
    /// </summary>
    public void ReturnToMenu()
    {
        FadeOnce(() => SceneChanger.MyInstance.ReturnToMenu());
    }
}
