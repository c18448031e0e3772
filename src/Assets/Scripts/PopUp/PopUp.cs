using UnityEngine;
using UnityEngine.Events;

//Requires:
//Fadeable
[RequireComponent(typeof(Fadeable))]
public abstract class PopUp : MonoBehaviour
{
    [SerializeField] private string MyName;
    protected Fadeable myFadeable;

    // Start is called before the first frame update
    public virtual void Start()
    {
        myFadeable = GetComponent<Fadeable>();
    }

    //FUNCIONES PARA LA SECUENCIA DE ANIMACION

    /// <summary>
    /// Funcion que realiza la animacion dos veces
    /// </summary>
    /// <param name="onComplete"></param>
    public void FadeTwice(UnityAction onComplete)
    {
        myFadeable.Fade(null, () =>
        {
            myFadeable.Fade(null, onComplete);
        });
    }

    /// <summary>
    /// Funcion que realiza la animacion una vez
    /// </summary>
    /// <param name="onComplete"></param>
    public void FadeOnce(UnityAction onComplete)
    {
        myFadeable.Fade(null, onComplete);
    }

    /// <summary>
    /// Pone el estado de la animacion de manera invertida e instantanea
    /// </summary>
    public void FadeInstantly()
    {
        myFadeable.FadeInstantly();
    }

    void OnEnable()
    {
        //Anadimos este popup a la lista
        PopUpSystem.MyInstance.AddPopUp(MyName, this);
    }

    void OnDisable()
    {
        if (PopUpSystem.MyInstance != null)
        {
            PopUpSystem.MyInstance.RemovePopUp(MyName);
        }
    }

}
