/*
 * Component that only holds a public, Inspector-editable array of Spot entries.
 */
using UnityEngine;

public class Formation : MonoBehaviour
{
    public Spot[] spots;
}
