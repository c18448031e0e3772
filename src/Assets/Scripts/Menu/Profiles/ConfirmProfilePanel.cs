/*
 * Shared yes/no dialog found by a scene search. A caller sets its title and the two click actions,
 * then calls Fade.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;

public class ConfirmProfilePanel : MonoBehaviour
{
    private static ConfirmProfilePanel instance;
    [SerializeField] private TMP_Text title;
    [SerializeField] private Button yesButton;
    [SerializeField] private Button noButton;

    public static ConfirmProfilePanel MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<ConfirmProfilePanel>();
            }
            return instance;
        }
    }

    public void SetComponents(string title, UnityAction onYesClick, UnityAction onNoClick)
    {
        this.title.text = title;

        // Clearing first means only the latest caller's actions run. Otherwise actions from
        // earlier uses would pile up and all fire on one click.
        this.yesButton.onClick.RemoveAllListeners();
        this.yesButton.onClick.AddListener(onYesClick);
        
        this.noButton.onClick.RemoveAllListeners();
        this.noButton.onClick.AddListener(onNoClick);
    }

    public void Fade()
    {
        gameObject.GetComponent<Fadeable>().Fade(null, null);
        
    }
}
