/*
 * Swimming movement that replaces normal movement while in water. Water-layer objects reported by
 * the trigger are tracked in waterObjects. Being in water shows the dive button, Activate starts
 * swimming, and leaving the last water object deactivates it. While swimming, gravity is off, the
 * listed abilities are suspended, and Move drives velocity and tilt from the joystick.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwimAbility : MoveAbility
{
	[Header("Fly")]
	public bool activeAtStart;
	public PlayerTriggerCollider trigger;
	private MoveAbility move;
	public GameObject diveButton;
	public GameObject controls;
	public List<Ability> abilitiesToDeactivate;
	private int waterLayer;

	[SerializeField, ColorBackground(ColorBackground.ColorType.DebugOnly)]
	private List<GameObject> waterObjects;

	private float currentSwimSpeed;
	public float swimSpeed = 3f;
	private bool swimForward;
	public float rotateAngles = 30f;

	public override void AbilityAwake()
	{
		base.AbilityAwake();
		waterObjects = new List<GameObject>();
	}

	public override void AbilityStart()
	{
		move = GetAbility<MoveAbility>();
		if (!activeAtStart)
		{
			AddDeactivator(this);
		}

		base.AbilityStart();
		trigger.itemCheckers.Add(this);
		waterLayer = LayerMask.NameToLayer("Water");
	}

	protected override void OnActivate()
	{
		base.OnActivate();
		animal.rb.useGravity = false;
		foreach (var ability in abilitiesToDeactivate)
		{
			ability.AddDeactivator(this);
		}
		animal.animator.SetInteger("moveType", -1);
		CheckButtons();

	}

	protected override void Move()
	{
	    // Swim speed eases toward swimSpeed while Up(true) holds and back toward 0 otherwise, so
	    // strokes speed up and coast down smoothly.
	    currentSwimSpeed = Mathf.Lerp(currentSwimSpeed, swimForward ? swimSpeed : 0, Time.deltaTime * 4f);
	    // The input axes are remapped so the joystick's vertical axis drives rising and sinking
	    // and its horizontal axis drives turning.
	    Vector3 direction = new Vector3(move.moveDirection.x, move.moveDirection.z, move.moveDirection.y);
		direction.z = swimForward ? 1 : 0;
		Vector3 forward = animal.transform.forward.XZ();
		Vector3 horizontalVelocity = forward.normalized * currentSwimSpeed * moveSpeed;
		Vector3 upVelocity = Vector3.up * direction.y * swimSpeed;
		Vector3 velocity = (horizontalVelocity + upVelocity) * speedMultiplyer;
	    animal.transform.eulerAngles += Vector3.up * direction.x * rotateSpeed * refreshTime;
	    Vector3 rot = animal.transform.eulerAngles;
	    // Angles above 180 are made negative so the lerp tilts the short way; for example, 350
	    // becomes -10.
	    if (rot.x > 180)
	    {
	        rot.x -= 360;
	    }
	    if (rot.z > 180)
	    {
	        rot.z -= 360;
	    }
	    // Full upward input with rotateAngles 30 aims the pitch at -30 degrees, and turning input
	    // rolls the body the same way.
	    Vector3 newRot = Vector3.Lerp(rot, animal.transform.eulerAngles.Y()
            - Vector3.right * direction.y * rotateAngles
            - Vector3.forward * direction.x * rotateAngles, refreshTime * 4f);

	    animal.transform.eulerAngles = newRot;
		animal.rb.velocity = velocity;
	}

	protected override void OnDeactivate()
	{
		base.OnDeactivate();
		animal.rb.useGravity = true;
        // Swim state is reset so the next dive starts from rest.
        swimForward = false;
	    currentSwimSpeed = 0;
		foreach (var ability in abilitiesToDeactivate)
		{
			ability.RemoveDeactivator(this);
		}

		CheckButtons();

	}

	void CheckButtons()
	{
		if (inMenu)
		{
			return;
		}
		if (playerAbility)
		{
			if (active)
			{
				diveButton.SetActive(false);
				controls.SetActive(true);
			}
			else
			{
				controls.SetActive(false);
				if (waterObjects.Count > 0)
				{
					diveButton.SetActive(true);
				}
				else
				{
					diveButton.SetActive(false);
				}
			}
		}
	}

	public override bool CheckItem(GameObject item)
	{
		if (item.layer == waterLayer)
		{
			waterObjects.Add(item);
			CheckButtons();
			return true;
		}
		return false;
	}

	public override void UncheckItem(GameObject item)
	{
		if (item.layer == waterLayer)
		{
			waterObjects.Remove(item);
			// Leaving the last water object suspends swimming.
			if (waterObjects.Count == 0)
			{
				AddDeactivator(this);
			}
			CheckButtons();
		}
	}

	public void Up (bool up)
	{
		swimForward = up;
	}

	public void Activate()
	{
		RemoveDeactivator(this);
	}
}
