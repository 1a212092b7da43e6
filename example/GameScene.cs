/*
 * Load hands Build to Simulation.LoadScene as a callback, and Build creates every object in code.
 * It makes a Canvas root for the UI, an inactive Assets root for templates, three Age assets, and
 * the player with each ability on its own child. Index 0 then adds only a MenuManager, and any
 * other index calls BuildGame to add the world, the managers and the shops. Both paths end by
 * adding the counter labels. The helpers Go, Add, Label and Animal create an object with its
 * components and parent it under the given transform, and every cross-reference is wired by
 * assigning fields directly.
 */
using System;
using System.Collections.Generic;
using LANRIDOR;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds in code the scene that Unity would load, with its fields set as the editor would have saved
/// them: 1 is the game, 0 the menu. Blank placeholders stand for the art.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Any buildIndex other than 0 builds the game.
    /// </summary>
    public static void Load(int buildIndex)
    {
        Simulation.LoadScene(buildIndex, () => Build(buildIndex));
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the new object's identity local transform, so
    /// it sits exactly on its parent; a null parent leaves it at the scene root.
    /// </summary>
    static GameObject Go(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>
    /// The component is created from the GameObject constructor's type list and then fetched back;
    /// position defaults to the zero vector, which places the object on its parent.
    /// </summary>
    static T Add<T>(string name, Transform parent, Vector3 position = default) where T : Component
    {
        GameObject go = Go(name, parent, typeof(T));
        go.transform.localPosition = position;
        return go.GetComponent<T>();
    }

    static Text Label(string name, Transform parent)
    {
        return Add<Text>(name, parent);
    }

    /// <summary>
    /// Every animal gets the same four components. Each ability type becomes a child named after
    /// the type, because Animal collects its abilities from its children. Side is 1 for the wolf
    /// and boar and 0 for the deer, cub and SuperMom in BuildGame.
    /// </summary>
    static GameObject Animal(string name, Transform parent, int side, Vector3 position, params Type[] abilities)
    {
        GameObject go = Go(name, parent, typeof(Animal), typeof(Rigidbody), typeof(BoxCollider), typeof(Animator));
        go.transform.localPosition = position;
        go.GetComponent<Animal>().side = side;
        foreach (Type ability in abilities)
        {
            Go(ability.Name, go.transform, ability);
        }
        return go;
    }

    static void Build(int buildIndex)
    {
        // A plain object with no Canvas component; it only groups the UI pieces.
        Transform ui = new GameObject("Canvas").transform;
        Transform assets = new GameObject("Assets").transform;
        // Inactive, so the templates under it stay dormant until copied; Program.Find also skips
        // anything whose root is named Assets.
        assets.gameObject.SetActive(false);

        var ages = new List<Age>();
        // List order is the age index: AgeAbility selects by index and Grow adds one, so Cub
        // (scale 1) grows to Young (1.3) and then Adult (1.6).
        foreach (var (name, scale) in new[] { ("Cub", 1f), ("Young", 1.3f), ("Adult", 1.6f) })
        {
            Age age = ScriptableObject.CreateInstance<Age>();
            age.name = name;
            age.scale = scale;
            ages.Add(age);
        }

        GameObject playerObject = Go("Player", null, typeof(Rigidbody), typeof(BoxCollider), typeof(Animator), typeof(AudioSource), typeof(Player));
        Transform player = playerObject.transform;
        Add<Renderer>("Model", player);
        // The trigger sits 1.5 ahead on local z with size 3 by 2 by 4, so it covers x −1.5 to 1.5
        // and z −0.5 to 3.5 around the player; the eat, sleep, super attack and swim abilities all
        // share this one PlayerTriggerCollider.
        BoxCollider triggerBox = Add<BoxCollider>("Trigger", player);
        triggerBox.isTrigger = true;
        triggerBox.center = new Vector3(0, 0, 1.5f);
        triggerBox.size = new Vector3(3, 2, 4);
        PlayerTriggerCollider trigger = triggerBox.gameObject.AddComponent<PlayerTriggerCollider>();

        // Local helper that puts each ability on its own child of the player, named by its type.
        T Ability<T>() where T : Ability => Add<T>(typeof(T).Name, player);
        MoveAbility move = Ability<MoveAbility>();
        Ability<Health>();
        Ability<Satiety>();
        Ability<WaterStat>();
        Ability<Endurance>();
        Ability<Sleepinness>();
        GetAllysAbility allies = Ability<GetAllysAbility>();
        AttackAbility attack = Ability<AttackAbility>();
        // The enemy health bar lives under the UI root, not under the player.
        attack.enemyHealth = Add<Image>("EnemyHealth", ui);
        EatAbility eat = Ability<EatAbility>();
        eat.triggerCollider = trigger;
        AgeAbility ageAbility = Ability<AgeAbility>();
        ageAbility.ages = ages;

        SleepAbility sleep = Ability<SleepAbility>();
        sleep.button = Add<Button>("SleepButton", ui);
        sleep.sleepSprite = new Sprite();
        sleep.triggerCollider = trigger;

        SprintAbility sprint = Ability<SprintAbility>();
        sprint.button = Add<Button>("SprintButton", ui);
        // Four values rising by 0.25, from 1.5 to 2.25.
        sprint.perLevelSpeedMultipliers = new[] { 1.5f, 1.75f, 2f, 2.25f };
        // Created at the scene root and hidden; SprintAbility holds the reference.
        sprint.speedUpParticles = Go("SpeedUpParticles", null);
        sprint.speedUpParticles.SetActive(false);

        SuperAttackAbility superAttack = Ability<SuperAttackAbility>();
        superAttack.button = Add<Button>("SuperAttackButton", ui);
        // The cooldown sits on the button's own object and points back at it; SetTimer turns
        // interactable off until Time.time reaches the ready time.
        superAttack.buttonCoolDown = superAttack.button.gameObject.AddComponent<ButtonCoolDown>();
        superAttack.buttonCoolDown.button = superAttack.button;
        superAttack.triggerCollider = trigger;

        SwimAbility swim = Ability<SwimAbility>();
        swim.trigger = trigger;
        swim.diveButton = Go("DiveButton", ui, typeof(Button));
        swim.controls = Go("SwimControls", ui);
        // The move, eat, attack and sprint abilities made above go into SwimAbility's
        // abilitiesToDeactivate, so they must exist before this line.
        swim.abilitiesToDeactivate = new List<Ability> { move, eat, attack, sprint };
        SpawnSuperMom spawnSuperMom = Ability<SpawnSuperMom>();

        // The rig sits 2 above the player's origin, pitched 20 degrees down. Its camera child sits
        // 3 above and 8 behind the rig, and the age scaler gets that camera's transform plus the
        // player's AgeAbility.
        CameraRig rig = Add<CameraRig>("CameraRig", player, new Vector3(0, 2, 0));
        rig.transform.localRotation = Quaternion.Euler(20, 0, 0);
        CameraRigAgeScaler scaler = rig.gameObject.AddComponent<CameraRigAgeScaler>();
        scaler.ageAbility = ageAbility;
        scaler.objectToScale = Add<Camera>("Arm", rig.transform, new Vector3(0, 3, -8)).transform;

        // Under the reward object: a Today image plus three day images named Day1 to Day3, each
        // given a new sprite of the same name.
        GameObject daily = Go("DailyReward", ui, typeof(DailyReward));
        DailyReward dailyReward = daily.GetComponent<DailyReward>();
        dailyReward.todayImage = Add<Image>("Today", daily.transform);
        dailyReward.dayImages = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            dailyReward.dayImages[i] = Add<Image>("Day" + (i + 1), daily.transform);
            dailyReward.dayImages[i].sprite = new Sprite { name = "Day" + (i + 1) };
        }

        var counters = new List<CounterType> { CounterType.Crystals, CounterType.Xp, CounterType.Scores };
        // Only index 0 is the menu; the game branch also receives the player parts that it wires
        // to other objects.
        if (buildIndex == 0)
        {
            new GameObject("MenuManager", typeof(MenuManager));
        }
        else
        {
            BuildGame(ui, assets, player, trigger, ages, allies, spawnSuperMom);
        }
        // Runs after the branch, so both menu and game get one label per counter, such as
        // CrystalsCounter, with a Text and a CounterUpdater on the same object.
        foreach (CounterType type in counters)
        {
            Go(type + "Counter", ui, typeof(Text), typeof(CounterUpdater)).GetComponent<CounterUpdater>().counterType = type;
        }
    }

    static void BuildGame(Transform ui, Transform assets, Transform player, PlayerTriggerCollider trigger, List<Age> ages, GetAllysAbility allies, SpawnSuperMom spawnSuperMom)
    {
        // The berries template is size 5 and gets its collider after creation. The next lines copy
        // it to the world 15 ahead of the player, at the root so the copy is active, and rename
        // the copy to drop Unity's (Clone) suffix. The CloudHelper food list keeps the template,
        // not the copy.
        Food berries = Add<Food>("Berries", assets);
        berries.size = 5;
        berries.gameObject.AddComponent<BoxCollider>();
        Object.Instantiate(berries.gameObject, new Vector3(0, 0, 15), Quaternion.identity).name = "Berries";

        // Wolf and deer templates: a side 1, size 3 bot with Health, and a side 0 animal with no
        // abilities; GamePrefabs lists them below.
        GameObject wolf = Animal("Wolf", assets, 1, Vector3.zero, typeof(Health));
        wolf.AddComponent<Bot>();
        wolf.GetComponent<Animal>().size = 3;
        GameObject deer = Animal("Deer", assets, 0, Vector3.zero);
        // The mannequin camera template sits at (1, 1, −3), with a Target child 3 ahead along its
        // local z.
        GameObject mannequinCamera = Go("MannequinCamera", assets, typeof(Camera));
        mannequinCamera.transform.localPosition = new Vector3(1, 1, -3);
        Go("Target", mannequinCamera.transform).transform.localPosition = new Vector3(0, 0, 3);

        GamePrefabs prefabs = new GameObject("GamePrefabs", typeof(GamePrefabs)).GetComponent<GamePrefabs>();
        prefabs.bots = new[] { wolf.GetComponent<Bot>() };
        prefabs.allys = new[] { deer };
        prefabs.mannequinCamera = mannequinCamera;

        GameManager gameManager = new GameObject("GameManager", typeof(GameManager)).GetComponent<GameManager>();
        // The lose screen starts hidden; GameManager.Lose shows it.
        gameManager.loseScreen = Go("LoseScreen", ui);
        gameManager.loseScreen.SetActive(false);
        CloudHelper cloud = new GameObject("CloudHelper", typeof(CloudHelper)).GetComponent<CloudHelper>();
        cloud.loadFoodParameters = true;
        cloud.foodPrefabs.Add(berries);
        new GameObject("PseudoPhysicsHelper", typeof(PseudoPhysicsHelper));
        Go("Controls", ui, typeof(ControlsPanel));

        // The lake is a trigger on the Water layer, centred 60 ahead and sized 40 by 4 by 20, so
        // it spans x −20 to 20 and z 50 to 70; the den at the origin is a solid 4-unit box tagged
        // Home.
        GameObject lake = Go("Lake", null, typeof(BoxCollider));
        lake.layer = LayerMask.NameToLayer("Water");
        lake.transform.localPosition = new Vector3(0, 0, 60);
        lake.GetComponent<BoxCollider>().size = new Vector3(40, 4, 20);
        lake.GetComponent<BoxCollider>().isTrigger = true;
        GameObject den = Go("Den", null, typeof(BoxCollider));
        den.tag = "Home";
        den.GetComponent<BoxCollider>().size = new Vector3(4, 4, 4);

        // SuperMom starts inactive at the root with a MapMark child, and SpawnSuperMom keeps the
        // reference.
        GameObject superMom = Animal("SuperMom", null, 0, Vector3.zero, typeof(Health), typeof(AllyAbility));
        superMom.GetComponent<Animal>().mapMark = Go("MapMark", superMom.transform);
        superMom.SetActive(false);
        spawnSuperMom.superMom = superMom;
        Animal("Boar", null, 1, new Vector3(2.5f, 0.5f, 3), typeof(Health));
        // The cub's ChildAbility is fetched with inactive objects included and pointed at the
        // player's GetAllysAbility.
        Animal("Cub", null, 0, new Vector3(-6, 0, -6), typeof(Health), typeof(AllyAbility), typeof(ChildAbility))
            .GetComponentsInChildren<ChildAbility>(true)[0].parent = allies;

        BotManager bots = new GameObject("BotManager", typeof(BotManager)).GetComponent<BotManager>();
        bots.wayPointsContainer = new GameObject("WayPoints").transform;
        // Eight waypoints on a circle of radius 120, one every 45 degrees: i = 0 gives (0, 0,
        // 120), and i = 2 gives angle π/2 and (120, 0, 0).
        for (int i = 0; i < 8; i++)
        {
            float angle = i * MathF.PI / 4;
            Go("Point" + i, bots.wayPointsContainer).transform.localPosition = new Vector3(MathF.Sin(angle), 0, MathF.Cos(angle)) * 120;
        }
        bots.allysPointsContainer = new GameObject("AllyPoints").transform;
        Go("AllyPoint", bots.allysPointsContainer).transform.localPosition = new Vector3(10, 0, -10);
        bots.maxActiveBots = 4;
        bots.allysCount = 2;

        UIController controller = new GameObject("UIController", typeof(UIController)).GetComponent<UIController>();
        controller.damageFader = Add<Image>("DamageFader", ui);
        // Both faders start fully transparent, white for damage and black for the full fade, and
        // the progress bar starts hidden.
        controller.damageFader.color = new Color(1, 1, 1, 0);
        controller.fader = Add<Image>("Fader", ui);
        controller.fader.color = new Color(0, 0, 0, 0);
        controller.progressBar = Add<Image>("ProgressBar", ui);
        controller.progressBar.gameObject.SetActive(false);

        SkinsShop skins = Add<SkinsShop>("Skins", ui);
        skins.skins = new[] { new SkinsShop.Skin { minValue = 1, maxValue = 3 } };

        AbilitiesShop abilities = Add<AbilitiesShop>("Abilities", ui);
        abilities.useCloudData = true;
        // Each row's object name and abilityTypeName match the type names that Build gives the
        // player's ability children. Every row costs 10, 20 and 40 across its levels, and the
        // bar's fill image sits on the bar's own object.
        string[] upgradable = { "Health", "Endurance", "SprintAbility", "SuperAttackAbility" };
        for (int i = 0; i < upgradable.Length; i++)
        {
            UpgradableAbility row = Add<UpgradableAbility>(upgradable[i], abilities.transform);
            row.abilityTypeName = upgradable[i];
            row.nameText = Label("Name", row.transform);
            row.levelsPrices = new[] { 10, 20, 40 };
            row.bar = Add<LevelBar>("Bar", row.transform);
            row.bar.fillImage = row.bar.gameObject.AddComponent<Image>();
            row.buyButton = Go("Buy", row.transform, typeof(Button));
            row.priceText = Label("Price", row.transform);
        }
        // SpawnSuperMom gets a single price of 100 and no level bar.
        BuyableAbility buyable = Add<BuyableAbility>("SpawnSuperMom", abilities.transform);
        buyable.abilityTypeName = "SpawnSuperMom";
        buyable.buyButton = Go("Buy", buyable.transform, typeof(Button));
        buyable.priceText = Label("Price", buyable.transform);
        buyable.price = 100;

        AgesShop agesShop = Add<AgesShop>("Ages", ui);
        agesShop.customizeName = "AgeAbility";
        // The player's AgeAbility is found with inactive children included, and age i costs 50·i:
        // Cub 0, Young 50, Adult 100, each described by its name.
        agesShop.ageAbility = player.GetComponentsInChildren<AgeAbility>(true)[0];
        agesShop.ageItems = new AgesShop.AgeItem[ages.Count];
        for (int i = 0; i < ages.Count; i++)
        {
            agesShop.ageItems[i] = new AgesShop.AgeItem { age = ages[i], price = 50 * i, description = ages[i].name };
        }
        // Two preview items, placed at x 0 and 10 and y −100 under the shop.
        agesShop.ageShopItems = new AgesShopItem[2];
        for (int i = 0; i < 2; i++)
        {
            AgesShopItem item = Add<AgesShopItem>("Item" + i, agesShop.transform, new Vector3(10 * i, -100, 0));
            item.ageName = Label("Name", item.transform);
            item.descriptionText = Label("Description", item.transform);
            item.skinImage = Add<RawImage>("Preview", item.transform);
            agesShop.ageShopItems[i] = item;
        }
        agesShop.buttonBuy = Go("BuyAge", agesShop.transform, typeof(Button));
        agesShop.buttonGrow = Go("Grow", agesShop.transform, typeof(Button));
        agesShop.priceText = Label("AgePrice", agesShop.transform);

        // UIController holds the three shops in this order, and all of them start hidden.
        controller.shopPanels = new ShopPanel[] { skins, abilities, agesShop };
        foreach (ShopPanel panel in controller.shopPanels)
        {
            panel.gameObject.SetActive(false);
        }
    }
}
