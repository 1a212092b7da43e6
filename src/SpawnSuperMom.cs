/*
 * Passive ability that brings in a helper animal. Activation enables the superMom object, places
 * it at an offset of (10, 4, 10) from this one, makes it an ally of this animal and shows its map
 * mark. Deactivation hides the object and its map mark, and nothing happens when superMom is
 * unassigned.
 */
using UnityEngine;

public class SpawnSuperMom : PassiveAbility
{
    public GameObject superMom;

    public override void AbilityStart()
    {
        base.AbilityStart();
    }

    public override void Act()
    {
        base.Act();
    }

    protected override void OnActivate()
    {
        base.Act();
        if (superMom)
        {
            superMom.SetActive(true);
            superMom.transform.position = transform.position + new Vector3(10, 4, 10);
            Animal animal = superMom.GetComponent<Animal>();
            animal.GetAbility<AllyAbility>().SetAlly(this.animal);
            if (animal.mapMark)
            {
                animal.mapMark.SetActive(true);
            }
        }
    }

    protected override void OnDeactivate()
    {
        base.Act();
        if (superMom)
        {
            superMom.SetActive(false);
            Animal animal = superMom.GetComponent<Animal>();
            if (animal.mapMark)
            {
                animal.mapMark.SetActive(false);
            }
        }
    }

    public override void UpdateLevel()
    {
        base.UpdateLevel();
    }
}
