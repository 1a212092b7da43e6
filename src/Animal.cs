/*
 * Awake caches the first Animator anywhere in the hierarchy, plus this object's Rigidbody and
 * AudioSource. It then gathers every Ability on this object and its children, including inactive
 * ones, points each back at this animal, and indexes them by exact type for GetAbility.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Animal : MonoBehaviour
{
    public List<Ability> abilities;
    public Dictionary<Type, Ability> abilitiesDictionary;
    public List<Ability> collisionCheckers;
    public Animator animator;
    public Rigidbody rb;
    public AudioSource audioSource;
    public int side;
    public float size = 1;
    public GameObject mapMark;

    protected virtual void Awake()
    {
        // Null when no Animator exists in the hierarchy.
        animator = GetComponentsInChildren<Animator>(true).FirstOrDefault();
        rb = GetComponent<Rigidbody>();
        audioSource = GetComponent<AudioSource>();
        InitializeAbilities();
    }

    /// <summary>
    /// Every ability on a child object belongs to this animal; all are awoken before any starts.
    /// </summary>
    protected virtual void InitializeAbilities()
    {
        abilities = new List<Ability>(GetComponentsInChildren<Ability>(true));
        abilitiesDictionary = new Dictionary<Type, Ability>();
        foreach (var ability in abilities)
        {
            ability.animal = this;
            // TryAdd keeps the first ability of each exact type; a second one stays in the list,
            // but GetAbility never returns it.
            abilitiesDictionary.TryAdd(ability.GetType(), ability);
        }
        abilities.ForEach(ability => ability.AbilityAwake());
        abilities.ForEach(ability => ability.AbilityStart());
    }

    /// <summary>
    /// The ability of exactly this type, or null.
    /// </summary>
    public T GetAbility<T>() where T : Ability
    {
        return abilitiesDictionary.TryGetValue(typeof(T), out Ability ability) ? (T)ability : null;
    }

    protected virtual void Update()
    {
    }
}
