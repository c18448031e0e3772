/*
 * Menu button that shows its pointer object while the cursor is over it. The pointer is hidden
 * again when the cursor leaves or the button is clicked. This adds to the base MainMenuButton
 * behaviour.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuButton : MainMenuButton, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private GameObject pointer;
    
    public override void Start()
    {
        base.Start();
        buttonComp.onClick.AddListener(DeactivatePointer);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        ActivatePointer();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        DeactivatePointer();
    }

    private void ActivatePointer()
    {
        pointer.SetActive(true);
    }

    private void DeactivatePointer()
    {
        pointer.SetActive(false);
    }
}
