/*
 * A difficulty choice in the main menu. Hovering fills the difficulty panel's tooltip with this
 * option's texts. Clicking plays a tick, starts the panel's freeze sequence and saves the profile
 * at the current save path, using this GameObject's name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DifficultyButton : MainMenuButton, IPointerEnterHandler, IPointerExitHandler
{
    [TextArea(1, 4)]
    [SerializeField] private string description;
    [SerializeField] private string gold;
    [SerializeField] private string dmgTaken;
    [SerializeField] private string dmgDealt;
    [SerializeField] private string itemsRate;

    [SerializeField] private bool isLocked;



    DifficultyPanel difficultyPanel;

    public void Awake()
    {
        // This runs in Awake, so the panel is set before Start and before any pointer event. The
        // as-cast gives null unless the menu's panel is a DifficultyPanel.
        this.difficultyPanel = MenuManager.MyInstance.difficultyPanel as DifficultyPanel;
    }

    public override void Start()
    {
        base.Start();

        buttonComp.onClick.AddListener(() =>
        {
            SFXManager.MyInstance.PlaySound("tick");
            difficultyPanel.FreezeEnviroment();
            SaveManager.MyInstance.ProfileSave(GameManager.MyInstance.GetCurrentSavePath(), this.name);
        });
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        difficultyPanel.difficultyToolip.GetComponent<DifficultyTooltip>().SetTexts(description, gold, dmgTaken, dmgDealt, itemsRate, isLocked);
        difficultyPanel.difficultyToolip.GetComponent<Fadeable>().FadeInstantly();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        difficultyPanel.difficultyToolip.GetComponent<DifficultyTooltip>().ClearTexts();
        difficultyPanel.difficultyToolip.GetComponent<Fadeable>().FadeInstantly();
    }

}
