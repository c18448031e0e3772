/*
 * Runs aiming mode. StartAiming hides the cursor, shows the crosshair image and starts a coroutine
 * that moves the crosshair to the mouse every frame. A left click on a living Troop calls the
 * attack's Shoot and ends aiming, while a right click ends aiming without shooting. The loop's
 * only exit is the crosshair going inactive, which StopAiming causes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AimAttackSystem : MonoBehaviour
{
    private static AimAttackSystem instance;
    /// <summary>
    /// Lazily finds the scene's instance on first access and caches it; it stays null if the scene
    /// has none.
    /// </summary>
    public static AimAttackSystem MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<AimAttackSystem>();
            }
            return instance;
        }
    }

    [SerializeField] Image lookSniper;

    public void StartAiming(Companion attacker, UIHability hability, AimAttack attack)
    {
        StartCoroutine(StartAimingCoroutine(attacker, hability, attack));
    }

    public void StopAiming()
    {
        Cursor.visible = true;
        lookSniper.gameObject.SetActive(false);
    }

    public IEnumerator StartAimingCoroutine(Companion attacker, UIHability hability, AimAttack attack)
    {
        Cursor.visible = false;
        lookSniper.gameObject.SetActive(true);

        // The loop condition doubles as the cancel flag: when StopAiming deactivates the
        // crosshair, the coroutine ends at the next check.
        while (lookSniper.gameObject.activeInHierarchy)
        {
            var cursorPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y));
            cursorPosition.z = 0;
            lookSniper.transform.position = cursorPosition;

            if (Input.GetMouseButtonDown(0))
            {
                // A zero-direction raycast hits only colliders that overlap the clicked point.
                RaycastHit2D rayHit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if(rayHit.collider != null)
                {
                    if(rayHit.collider.GetComponent<Troop>() != null)
                    {
                        if (rayHit.collider.GetComponent<HealthManager>().IsAlive)
                        {
                            attack.Shoot(attacker, hability, rayHit.collider.GetComponent<Troop>());
                            StopAiming();
                        }
                    }
                }
            }
            else if (Input.GetMouseButtonDown(1))
            {
                StopAiming();
            }
            yield return null;

        }

    }
}
