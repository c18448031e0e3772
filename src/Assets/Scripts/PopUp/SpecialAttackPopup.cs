using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


//Requires:
//Nada
[RequireComponent(typeof(Image))]
public class SpecialAttackPopup : PopUp
{
    #region Serializefields
    [SerializeField] private Vector3 endPos;
    #endregion

    #region Attributes
    private Vector3 startPos;
    #endregion

    public override void Start()
    {
        base.Start();
        startPos = transform.localPosition;
    }

    public void StartPopUp(Sprite startSprite, RuntimeAnimatorController animController, UnityAction onAttack)
    {
        //Guardamos los componentes de imagen y animator
        Sprite initialSprite = GetComponent<Image>().sprite;
        Animator myAnimator = GetComponent<Animator>();
        myAnimator.runtimeAnimatorController = animController;
        Moveable moveable = GetComponent<Moveable>();
        Fadeable fadeable = GetComponent<Fadeable>();

        fadeable.FadeInstantly();
        //Movemos este objeto hacia arriba el espacio definido
        moveable.SmoothMovement(endPos, 1, () =>
        {
            //Comenzamos la animacion y realizamos el efecto de la magia (ya programado)
            myAnimator.SetBool("Started", true);
        }, () =>
        {
            onAttack.Invoke();

            //Fadeamos el objeto y volvemos a su estado original
            fadeable.Fade(null, () =>
            {
                myAnimator.SetBool("Started", false);
                moveable.MoveInstantly(startPos);
            });
        });
    }
}
