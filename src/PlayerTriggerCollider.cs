using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the objects in the trigger and lets the abilities in itemCheckers check each one as it
/// enters and leaves.
/// </summary>
public class PlayerTriggerCollider : MonoBehaviour
{
    public List<Ability> itemCheckers;
    public List<GameObject> collidedObjects;

    void OnTriggerEnter(Collider other)
    {
        collidedObjects.Add(other.gameObject);
        foreach (Ability checker in itemCheckers)
        {
            checker.CheckItem(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        collidedObjects.Remove(other.gameObject);
        foreach (Ability checker in itemCheckers)
        {
            checker.UncheckItem(other.gameObject);
        }
    }
}
