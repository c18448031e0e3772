using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.Events;

//Requires:
//Nada
public class PopUpSystem : MonoBehaviour
{

    #region Static
    private static PopUpSystem instance;
    public static PopUpSystem MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<PopUpSystem>();
            }
            return instance;
        }
    }
    #endregion


    //Atributos
    private Dictionary<string, PopUp> popUps = new Dictionary<string, PopUp>();



    //METODOS

    /// <summary>
    /// Añade un popup al diccionario
    /// </summary>
    /// <param name="name"></param>
    /// <param name="popUp"></param>
    public void AddPopUp(string name, PopUp popUp)
    {
        if (!popUps.ContainsKey(name))
        {
            popUps.Add(name, popUp);
        }
    }

    /// <summary>
    /// Borra un popup del diccionario
    /// </summary>
    /// <param name="name"></param>
    public void RemovePopUp(string name)
    {
        if (popUps.ContainsKey(name))
        {
            popUps.Remove(name);
        }
    }

    /// <summary>
    /// Devuelve el popup en cuestion del diccionario
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public PopUp GetPopUp(string name)
    {

        if (popUps.ContainsKey(name))
        {
            return popUps[name];
        }
        Debug.Log("No existe el popup " + name);
        return null;
    }
}
