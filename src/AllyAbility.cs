/*
 * SetAlly registers this animal once in the leader's GetAllysAbility, and from then on each Act
 * steers its Rigidbody toward the leader on the ground plane.
 */
using UnityEngine;

/// <summary>
/// Once an ally, it follows its leader, keeping within followDistance.
/// </summary>
public class AllyAbility : PassiveAbility
{
    public bool isAlly;
    public Animal leader;
    public float followDistance = 5f;
    public float followSpeed = 6f;

    public void SetAlly(Animal leader)
    {
        this.leader = leader;
        GetAllysAbility getAllysAbility = leader.GetAbility<GetAllysAbility>();
        // Re-registering the same ally neither duplicates it nor raises alliesCount again.
        if (!getAllysAbility.allies.Contains(this))
        {
            getAllysAbility.allies.Add(this);
            getAllysAbility.alliesCount++;
        }
        isAlly = true;
    }

    public override void Act()
    {
        base.Act();
        if (isAlly && leader)
        {
            Vector3 toLeader = (leader.transform.position - animal.transform.position).XZ();
            // Height is ignored and vertical velocity is zeroed: a leader 8 away gives speed 6
            // toward it, and one 3 away stops the ally.
            animal.rb.velocity = toLeader.magnitude > followDistance ? toLeader.normalized * followSpeed : Vector3.zero;
        }
    }
}
