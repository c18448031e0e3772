/*
 * A toggleable utilities panel: Interact switches between an expanded layout that shows every
 * option button and a reduced one that hides them. The state is read from the panel image's height
 * rather than stored, so the heights set by Expand and Reduce must stay consistent with the
 * threshold in IsExpanded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UtilitiesBar : MonoBehaviour
{
    private static UtilitiesBar instance;

    /// <summary>
    /// Lazily finds the scene's bar on first use and caches it.
    /// </summary>
    public static UtilitiesBar MyInstance 
    { 
        get
        {
            if(instance == null)
            {
                instance = FindObjectOfType<UtilitiesBar>();
            }
            return instance;
        }
    }

    [SerializeField]
    private Image image;
    [SerializeField]
    private GameObject downExpandButton;
    [SerializeField]
    private List<GameObject> utilites = new List<GameObject>();    // Option buttons menu. 
                                                                   // They will be hidden if no expanded and show if expanded

    public bool IsExpanded
    {
        get
        {
            // The reduced height is exactly 431.66, so any greater height, such as the expanded
            // 1966.8, counts as expanded.
            return image.rectTransform.sizeDelta.y > 431.66f;
        }
    }

    private void Awake()
    {
        // With an authored height of 431.66 or less this expands the bar, otherwise it reduces it.
        Interact();
    }

    private void Expand()
    {
        image.rectTransform.sizeDelta = new Vector2(image.rectTransform.sizeDelta.x, 1966.8f);
        image.transform.localPosition = new Vector2(image.transform.localPosition.x, 15.4f);
        downExpandButton.transform.localPosition = new Vector2(downExpandButton.transform.localPosition.x, -898.4f);

        for(int i=0;i<utilites.Count;i++)
        {
            utilites[i].SetActive(true);                  // Enable all the buttons
        }
    }

    private void Reduce()
    {
        image.rectTransform.sizeDelta = new Vector2(image.rectTransform.sizeDelta.x, 431.66f);
        image.transform.localPosition = new Vector2(image.transform.localPosition.x, 782.97f);
        downExpandButton.transform.localPosition = new Vector2(downExpandButton.transform.localPosition.x, 624);
        for(int i=0;i<utilites.Count;i++)
        {
            utilites[i].SetActive(false);                 // Disable all the buttons 
        }
    }

    public void Interact()
    {
        if(IsExpanded)
        {
            Reduce();
        }
        else
        {
            Expand();
        }

    }
    
}
