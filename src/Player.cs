/*
 * Player singleton that drives its MoveAbility from the cross-platform joystick. An extra Player
 * disables itself instead of initializing. In scene index 0 every ability gets this player as a
 * deactivator. While attackt is above zero it counts down, and forward movement is forced to full.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class Player : Animal
{
    private static Player instance;
    private MoveAbility moveAbility;
    public float attackt;
    [SerializeField]
    private Vector3 joystick;
    public static Player Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Player>();
            }

            return instance;
        }
    }
    private void Awake()
    {
        // A second player skips base.Awake, so Animal setup does not run on it.
        if (instance != null && instance != this)
        {
            Debug.Log("There is more than one player in scene! This 'Player' will be disabled.", gameObject);
            enabled = false;
        }
        else
        {
            instance = this;
            base.Awake();
        }
    }
    private void Start()
    {
        // Only the scene at build index 0 deactivates the abilities.
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            foreach (Ability a in abilities)
            {
                a.AddDeactivator(this);
            }
        }
        moveAbility = GetAbility<MoveAbility>();        
    }
    protected override void Update()
    {
        base.Update();
        joystick = new Vector3(CrossPlatformInputManager.GetAxis("Horizontal"), CrossPlatformInputManager.GetAxis("Vertical"));
        if (attackt > 0)
        {
            attackt -= Time.deltaTime;
            if (attackt < 0)
            {
                attackt = 0;
            }
            // For example, a stick at 0.2 forward while attackt is 0.5 is raised to 1.
            if (joystick.y < 1)
            {
                joystick = new Vector2(joystick.x, 1);
            }
        }
        // Sideways input is scaled to 0.3, the current y of moveDirection is kept, and the stick's
        // y becomes forward movement.
        moveAbility.moveDirection = new Vector3(joystick.x * 0.3f, moveAbility.moveDirection.y, joystick.y);
    }
}
