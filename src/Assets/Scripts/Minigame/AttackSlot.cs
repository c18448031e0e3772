/*
 * One key slot in the attack minigame. It holds the expected KeyCode and tints its required Image
 * yellow for a correct answer or red for a wrong one.
 */
using UnityEngine;
using UnityEngine.UI;

//Requires:
//Nada
[RequireComponent(typeof(Image))]
public class AttackSlot : MonoBehaviour
{
    public KeyCode code;

    public void Correct()
    {
        GetComponent<Image>().color = Color.yellow;
    }
    public void Incorrect()
    {
        GetComponent<Image>().color = Color.red;
    }
}
