/*
 * Fills or clears the text fields of a difficulty description panel, adding a fixed suffix or
 * prefix to each percentage value it is given.
 */
using UnityEngine;
using TMPro;

public class DifficultyTooltip : MonoBehaviour
{
    public TMP_Text description;
    public TMP_Text gold;
    public TMP_Text dmgTaken;
    public TMP_Text dmgDealt;
    public TMP_Text items;
    public TMP_Text locked;

    public void SetTexts(string description, string gold, string dmgTaken, string dmgDealt, string items, bool isLocked)
    {
        this.description.text = description;

        // An empty string leaves its field untouched. When the difficulty is locked, only the
        // description and locked message are written and the stat fields keep their old text, so
        // ClearTexts is what resets them.
        if (!isLocked)
        {
            if(gold != "")
            {
                this.gold.text = gold + "% a la obtencion de oro";
            }
            if (dmgDealt != "")
            {
                this.dmgDealt.text = "Haras " + dmgDealt + "% de daño";
            }
            if (dmgTaken != "")
            {
                this.dmgTaken.text = "Los enemigos te haran " + dmgTaken + "% de daño";
            }
            if (items != "")
            {
                this.items.text = items + "% de aparicion de objetos raros";
            }
        }else
        {
            this.locked.text = "Supera el juego una vez para desbloquear";
        }
    }

    public void ClearTexts()
    {
        this.description.text = "";
        this.gold.text = "";
        this.dmgDealt.text = "";
        this.dmgTaken.text = "";
        this.items.text = "";
        this.locked.text = "";
    }
}
