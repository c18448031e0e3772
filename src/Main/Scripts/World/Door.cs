/*
 * Opens the door when any collider enters its trigger and closes it when one exits, by toggling
 * the animator's "opened" bool.
 */
using UnityEngine;
public class Door : MonoBehaviour
{
    private Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Open();
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        Close();
    }


    private void Open()
    {
        animator.SetBool("opened", true);
    }

    private void Close()
    {
        animator.SetBool("opened", false);
    }
}
