/*
 * Base character component whose Awake hands off to the abstract AddBattleables that each subclass
 * supplies; overriding Awake without calling base skips that step.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Character : MonoBehaviour
{
    [SerializeField] protected GameObject container;
    [SerializeField] protected List<GameObject> InitialBattleablesPf = new List<GameObject>();
    public List<GameObject> battleables = new List<GameObject>();

    public CharacterProfile MyProfile;

    public virtual void Awake()
    {
        AddBattleables();
    }

    public abstract void AddBattleables();
}
