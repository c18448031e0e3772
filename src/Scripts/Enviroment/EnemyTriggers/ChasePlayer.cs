/*
 * Trigger relay that starts the parent EnemyAI's chase when a Player-tagged collider enters and,
 * only with limitedChasing set, ends it when that collider exits.
 */
using UnityEngine;

public class ChasePlayer : MonoBehaviour
{
    EnemyAI AI;

    [SerializeField] private bool limitedChasing = true;

    private void Awake()
    {
        AI = GetComponentInParent<EnemyAI>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            AI.BeginChase();
        }
    }


    /// <summary>
    /// With limitedChasing off, a chase once begun is not ended here.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Player")&&limitedChasing)
        {
            AI.EndChase();
        }
    }
}
