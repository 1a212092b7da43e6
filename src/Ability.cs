using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A part of an animal on its own child object. It is active while nothing holds it off; its object
/// follows that state.
/// </summary>
public class Ability : MonoBehaviour
{
    public Animal animal;
    public int level;
    public float refreshTime = 0.1f;

    private readonly HashSet<object> activators = new HashSet<object>();
    private readonly HashSet<object> deactivators = new HashSet<object>();
    private bool started;

    public bool active { get; private set; }
    public bool playerAbility => animal is Player;
    public bool inMenu => SceneManager.GetActiveScene().buildIndex == 0;

    public T GetAbility<T>() where T : Ability
    {
        return animal.GetAbility<T>();
    }

    public List<T> GetAbilities<T>()
    {
        return animal.abilities.OfType<T>().ToList();
    }

    public virtual void AbilityAwake()
    {
    }

    /// <summary>
    /// Fires OnActivate or OnDeactivate once for the state the sets hold now; from here on each change
    /// of state fires one of them.
    /// </summary>
    public virtual void AbilityStart()
    {
        started = true;
        Apply();
    }

    private void Apply()
    {
        active = IsActive();
        if (active)
        {
            OnActivate();
        }
        else
        {
            OnDeactivate();
        }
    }

    public virtual void Act()
    {
    }

    public virtual void UpdateLevel()
    {
    }

    public virtual bool CheckItem(GameObject item)
    {
        return false;
    }

    public virtual void UncheckItem(GameObject item)
    {
    }

    protected virtual void Update()
    {
    }

    protected virtual bool IsActive()
    {
        return deactivators.Count == 0;
    }

    protected bool HasActivators()
    {
        return activators.Count > 0;
    }

    public void AddDeactivator(object deactivator)
    {
        deactivators.Add(deactivator);
        Refresh();
    }

    public void RemoveDeactivator(object deactivator)
    {
        deactivators.Remove(deactivator);
        Refresh();
    }

    public void AddActivator(object activator)
    {
        activators.Add(activator);
        Refresh();
    }

    public void RemoveActivator(object activator)
    {
        activators.Remove(activator);
        Refresh();
    }

    private void Refresh()
    {
        if (started && active != IsActive())
        {
            Apply();
        }
    }

    protected virtual void OnActivate()
    {
        gameObject.SetActive(true);
    }

    protected virtual void OnDeactivate()
    {
        gameObject.SetActive(false);
    }
}
