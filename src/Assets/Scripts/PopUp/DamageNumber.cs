/*
 * Floating damage label hidden at Start through its CanvasGroup alpha, which requires a
 * CanvasGroup on the object. Once damageSet is true, each frame shows damagePoints and rises by
 * damageSpeed units per second. For example, speed 2 over a 0.016 s frame moves it 0.032 units up.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageNumber : MonoBehaviour
{
    public float damageSpeed;
    public float damagePoints;
    public Text damageText;
    public bool damageSet;
    CanvasGroup canvasGroup;

    // Start is called before the first frame update
    void Start()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0f;
    }

    // Update is called once per frame
    void Update()
    {

        if (damageSet)
        {
            canvasGroup.alpha = 1f;
            damageText.text = damagePoints.ToString();
            this.transform.position = new Vector3(
                transform.position.x,
                transform.position.y + (damageSpeed * Time.deltaTime),
                transform.position.z);
        }
    }
}
