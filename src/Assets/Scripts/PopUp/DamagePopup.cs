using System.Collections;
using TMPro;
using UnityEngine;

public class DamagePopup : MonoBehaviour
{
    #region Serializefields
    [SerializeField] private TMP_Text damageText;
    #endregion 

    #region Attributes
    private float maxFontSize;
    private float duration;
    #endregion
    /// <summary>
    /// Sirve para comenzar un pop up de texto con las especificaciones dichas.
    /// Se le pasa la duracion de la animacion completa, los puntos de daño y el tamaño
    /// maximo al que crecera el texto
    /// </summary>
    /// <param name="duration"></param>
    /// <param name="damage"></param>
    /// <param name="maxFontSize"></param>
    public void StartPopUp(float duration, int damage, float maxFontSize)
    {
        //Le ponemos el valor
        damageText.text = damage.ToString();

        this.maxFontSize = maxFontSize;
        damageText.fontSize = maxFontSize / 2; ;
        this.duration = duration;

        transform.localPosition = Vector2.zero;

        StartCoroutine(StartPopupCoroutine());
    }

    /// <summary>
    /// Corrutina que realiza un movimiento lineal hacia arriba y otro hacia
    /// un lado aleatorio en la duracion indicada, a la vez que escala el tamaño
    /// de la letra.
    /// Al finalizar destruye el gameObject.
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartPopupCoroutine()
    {
        float x = Random.Range(-0.4f, 0.4f);
        float initialFontSize = maxFontSize / 2;
        float t = 0;
        Vector3 startpos = transform.localPosition;
        Vector3 endPos = startpos + new Vector3(x, 0.5f, 0);
        //escalamos mediante un bucle
        while (t <= 1.0f)
        {
            t += Time.deltaTime / duration;
            transform.localPosition = Vector3.Slerp(startpos, endPos, t);
            damageText.fontSize = Mathf.Lerp(initialFontSize, maxFontSize, t);
            yield return null;
        }
        //Si acaba , se destruye
        Destroy(gameObject);
    }
}
