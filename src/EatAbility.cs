using UnityEngine;

/// <summary>
/// Bites what is edible in its trigger: food, and animals that are dead.
/// </summary>
public class EatAbility : PassiveAbility
{
    public PlayerTriggerCollider triggerCollider;
    public float biteDamage = 10f;

    private Health health;
    private Satiety satiety;

    public override void AbilityStart()
    {
        base.AbilityStart();
        health = GetAbility<Health>();
        satiety = GetAbility<Satiety>();
    }

    public override void Act()
    {
        base.Act();
        foreach (GameObject obj in triggerCollider.collidedObjects.ToArray())
        {
            if (obj == null)
            {
                continue;
            }
            Food food = obj.GetComponentInParent<Food>();
            Animal prey = obj.GetComponent<Animal>();
            if (prey != null)
            {
                Health preyHealth = prey.GetAbility<Health>();
                food = preyHealth != null && preyHealth.Value == 0 ? Food.Check(obj) : null;
            }
            if (food != null)
            {
                // The share eaten by this bite feeds by that share of what the food restores.
                float eaten = food.Eat(this, biteDamage * refreshTime);
                health.Regen(eaten * food.healthRestore);
                satiety.Value += eaten * food.satietyRestore;
            }
        }
    }

    public void Ate(float size)
    {
        LANRIDOR.GameManager gameManager = LANRIDOR.GameManager.Instance;
        gameManager.scores += (int)size;
        gameManager.xp += (int)size;
        gameManager.Save();
    }
}
