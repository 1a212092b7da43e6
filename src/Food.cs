/*
 * Makes any object edible and tracks how far it has been eaten. Check finds or adds a Food
 * component. Awake works out a size and collects the non-trigger colliders. Eat advances progress
 * by damage divided by size, and once the food is finished it either removes it or, if infinite,
 * resets it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Food : MonoBehaviour
{
    public bool infinite;
    public float size;
    public float progress;
    public float healthRestore = 15;
    public float satietyRestore = 15;
    public bool isSpecial;
    public bool needToDestroyParent;
    public List<Collider> colliders;
    /// <summary>
    /// Looks on the object itself first and then on its parents. Only when neither has a Food is
    /// one added, taking size and the special flag from an Animal on the same object.
    /// </summary>
    public static Food Check(GameObject target)
    {
        if (target == null)
        {
            return null;
        }
        Food food = target.GetComponent<Food>();
        if (food == null)
        {
            food = target.GetComponentInParent<Food>();
        }
        // Returns null only for a null target.
        if (food == null)
        {
            food = target.AddComponent<Food>();
            Animal animal = target.GetComponent<Animal>();
            if (animal != null)
            {
                food.size = animal.size;
                if (animal.GetAbility<BossAbility>() != null)
                {
                    food.isSpecial = true;
                }
            }
        }
        return food;
    }
    void Awake()
    {
        // If no size is set, it is the sum of the diagonals of all child renderer bounds.
        if (size == 0)
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach (var r in renderers)
            {
                size += r.bounds.size.magnitude;
            }
        }
        colliders = new List<Collider>(GetComponentsInChildren<Collider>());
        // Triggers are dropped so that SetTrigger toggles only the solid colliders; i is stepped
        // back after each removal so the next item is not skipped.
        for (int i = 0; i < colliders.Count; i++)
        {
            if (colliders[i].isTrigger)
            {
                colliders.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Returns how much of the food this bite used up, capped at 1. For example, with size 10,
    /// progress 0.8 and damage 4, progress becomes 1.2 and the call returns 1 - 0.8 = 0.2, and
    /// Ate(10) is called.
    /// </summary>
    public float Eat(EatAbility target, float damage)
    {        
        float begin = progress >= 1 ? 1 : progress;
        // Once progress reaches 1, any further bite returns 0.
        if (progress < 1)
        {
            progress += damage / size;
            if (progress >= 1)
            {
                target.Ate(size);
                if (!infinite)
                {
                    // Moving the object far away takes it out of play at once, while destruction
                    // waits a second.
                    transform.position = Vector3.up * 999999;
                    Destroy(gameObject, 1);
                    // The parent goes a little after the child, and only if this food was its last
                    // child.
                    if (needToDestroyParent && transform.parent.childCount == 1)
                    {
                        Destroy(transform.parent.gameObject, 1.1f);
                    }
                }
                else
                {
                    // Infinite food resets and can be eaten again; this bite still counts up to 1.
                    progress = 0;
                    return 1 - begin;
                }
            }
        }
        float end = progress >= 1 ? 1 : progress;
        return end - begin;
    }
    public void SetTrigger(bool isTrigger)
    {
        foreach (var c in colliders)
        {
            c.isTrigger = isTrigger;
        }
    }
}
