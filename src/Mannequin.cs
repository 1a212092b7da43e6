/*
 * Builds rotating display copies of the player for shop items. The first call clones the Player
 * into a new Mannequin and removes the Player component. Later calls clone that first mannequin,
 * or reuse the item's own mannequin. Each mannequin is placed at its item's camera child and
 * rendered by that camera into a new 256x256 texture, which the item's image shows. Initialize
 * strips physics and all abilities except customization, then runs Animal setup. Update turns the
 * model using unscaled time.
 */
using System.Collections.Generic;
using UnityEngine;

public class Mannequin : Animal
{
    /// <summary>
    /// The first mannequin serves as the template for later clones, and its scale is applied to
    /// every mannequin.
    /// </summary>
    protected static Mannequin mainMannequin;
    public CustomizeAbillity mainCustomize;
    public RenderTexture texture;
    public new Camera camera;

    public static Mannequin CreateMannequin(ShopItem shopItem)
    {
        Mannequin mannequin;
        if (mainMannequin == null)
        {         
            mannequin = new GameObject("Mannequin", typeof(Mannequin)).GetComponent<Mannequin>();
            Player player = Instantiate(Player.Instance, mannequin.transform);
            player.transform.Set(mannequin.transform);
            player.transform.localScale = Vector3.one;
            mannequin.transform.localScale = Vector3.one;
            player.mapMark = null;
            // Removed immediately so the copy is not another Player by the time the steps below
            // run.
            DestroyImmediate(player);
            shopItem.mannequin = mannequin;
            mainMannequin = shopItem.mannequin;
        }
        else if (shopItem.mannequin == null)
        {
            // A clone of the template placed at the item, kept on the item so later calls reuse
            // it.
            mannequin = shopItem.mannequin = Instantiate(mainMannequin, shopItem.transform.position, Quaternion.identity);
        }
        else
        {
            mannequin = shopItem.mannequin;
            // Initialize makes a new texture below; the old one was this item's alone.
            Destroy(mannequin.texture);
        }
        // The camera is created once per item, and its first child is where the mannequin is
        // placed.
        if (shopItem.mannequinTarget == null)
        {
            shopItem.camera = Instantiate(GamePrefabs.Instance.mannequinCamera, shopItem.transform).GetComponent<Camera>();
            shopItem.mannequinTarget = shopItem.camera.transform.GetChild(0);
            shopItem.camera.transform.localPosition = shopItem.camera.transform.localPosition.YZ();
        }
        mannequin.transform.Set(shopItem.mannequinTarget, false, true);
        mannequin.transform.localScale = mainMannequin.transform.localScale;
 
        mannequin.camera = shopItem.camera;
        mannequin.Initialize();
        
        if (shopItem.skinImage == null || mannequin.texture == null)
        {
            Debug.Log(shopItem.name + shopItem.transform.parent.name + shopItem.transform.parent.parent.name);
        }

        shopItem.skinImage.texture = mannequin.texture;

        return mannequin;
    }

    /// <summary>
    /// Left empty so Animal setup does not run on creation. Initialize calls base.Awake itself
    /// after the stripping.
    /// </summary>
    protected override void Awake()
    {
    }

    public void Initialize()
    {
        // Moving renderers to the "Shop" layer and rendering into a texture keeps this model on
        // the shop camera's image.
        Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
        foreach (Renderer renderer in renderers)
        {
            renderer.gameObject.layer = LayerMask.NameToLayer("Shop");
        }

        texture = new RenderTexture(256, 256, 16);
        camera.targetTexture = texture;
        {
            List<UnityEngine.Object> toDestroy = new List<UnityEngine.Object>();
            toDestroy.AddRange(GetComponentsInChildren<Rigidbody>(true));
            toDestroy.AddRange(GetComponentsInChildren<Collider>(true));
            {
                List<Ability> removableAbilities = new List<Ability>(GetComponentsInChildren<Ability>(true));
                for (int i = 0; i < removableAbilities.Count; i++)
                {
                    // Customization abilities are kept and pointed at this mannequin; every other
                    // ability is destroyed.
                    if (removableAbilities[i] as CustomizeAbillity)
                    {
                        removableAbilities[i].animal = this;
                        removableAbilities.RemoveAt(i);
                        i--;
                    }
                }
                toDestroy.AddRange(removableAbilities.ToArray());
                foreach (UnityEngine.Object o in toDestroy)
                {
                    // Destroyed immediately so that the component lookup in InitializeAbilities,
                    // reached through base.Awake, no longer finds them.
                    DestroyImmediate(o);
                }
                base.Awake();
                animator.updateMode = AnimatorUpdateMode.UnscaledTime;
                animator.SetFloat("moveForward", 1f);
                transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// Registers no collision checkers. The dictionary keeps the first ability of each type, and
    /// every ability gets AbilityAwake before any gets AbilityStart.
    /// </summary>
    protected override void InitializeAbilities()
    {
        collisionCheckers = new List<Ability>();
        abilities = new List<Ability>(GetComponentsInChildren<Ability>(true));
        foreach (var ability in abilities)
        {
            ability.animal = this;
        }
        abilitiesDictionary = new Dictionary<System.Type, Ability>();
        foreach (var ability in abilities)
        {
            if (!abilitiesDictionary.ContainsKey(ability.GetType()))
            {
                abilitiesDictionary.Add(ability.GetType(), ability);
            }
        }
        foreach (var ability in abilities)
        {
            ability.AbilityAwake();
        }
        foreach (var ability in abilities)
        {
            ability.AbilityStart();
        }
    }
    /// <summary>
    /// Applies the pose at once when re-enabled, but only after Initialize has set up the animator.
    /// </summary>
    void OnEnable()
    {
        if (animator != null)
        {
            Update();
        }
    }
    protected override void Update()
    {
        // Spins 30 degrees per second of unscaled time, so it keeps turning with the game paused;
        // at 12 seconds it has turned 360.
        transform.eulerAngles = Vector3.up * 30 * Time.unscaledTime;
        animator.SetFloat("moveForward", 0.3f);
    }
}
