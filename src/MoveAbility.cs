/*
 * On each Act the animal turns by moveDirection.x × rotateSpeed × refreshTime degrees, so
 * rotateSpeed is degrees per second, and then its velocity is set along its new facing.
 */
using UnityEngine;

public class MoveAbility : PassiveAbility
{
    public Vector3 moveDirection;
    public float speedMultiplyer = 1;
    public float moveSpeed = 5;
    public float rotateSpeed = 90;

    public override void Act()
    {
        base.Act();
        Move();
    }

    /// <summary>
    /// Turns by moveDirection.x and runs along forward by moveDirection.z.
    /// </summary>
    protected virtual void Move()
    {
        animal.transform.eulerAngles += Vector3.up * moveDirection.x * rotateSpeed * refreshTime;
        // Replaces the whole velocity, y included, so a z of 0 stops the body.
        animal.rb.velocity = animal.transform.forward * moveDirection.z * moveSpeed * speedMultiplyer;
    }
}
