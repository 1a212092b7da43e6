/*
 * Plays the built scene through Game's helpers and checks each feature by what it leaves behind:
 * UI values read back as strings, saved prefs and ability fields. Every test begins with
 * Game.Start, which wipes prefs, so no test sees another's saved state, and a second Start inside
 * a test restarts from scratch.
 */
using System.Linq;
using LANRIDOR;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing the game does, played through the scene the example builds.
/// </summary>
public class PlayTests
{
    [Fact]
    public void AbilityUpgradesBuyTheNextLevelAtTheCloudPriceAndSaveItPerSkin()
    {
        // A saved level of 1 gives Health a maximum of 110; one purchase must raise it to level 2,
        // take 100 - 80 = 20 crystals, save the level under the skin-0 key and show 40 as the next
        // price.
        Game.Start("crystals=100 Ability_Health_skin0_level=1");
        Assert.Equal(110, Game.Ability<Health>().maxValue);
        Assert.Equal("[15, 30, 60, 90]", Game.Get("SprintAbility:UpgradableAbility.levelsPrices"));
        Game.Run("show AbilitiesShop", "click Health:UpgradableAbility.Buy");
        Assert.Equal(2, Game.Ability<Health>().level);
        Assert.Equal(80, PlayerPrefs.GetInt("crystals"));
        Assert.Equal(2, PlayerPrefs.GetInt("Ability_Health_skin0_level"));
        Assert.Equal("40", Game.Get("Health:UpgradableAbility.priceText.text"));
        Game.Run("click AbilitiesShop.Upgrade 0");
        Assert.Equal("1", Game.Get("Health:LevelBar.fillImage.fillAmount"));
        Assert.Equal("False", Game.Get("Health:UpgradableAbility.buyButton.activeSelf"));
    }

    [Fact]
    public void AgesShopBuysTheNextAgeAndGrowsThePlayer()
    {
        // With 60 crystals the first age costs 50, leaving 10, which is less than the next price
        // of 100, so the second click must leave selectedAge at 1.
        Game.Start("crystals=60");
        Assert.Equal("50", Game.Run("show AgesShop", "get AgePrice:Text.text"));
        Game.Run("click AgesShop.UpgradeAge");
        Assert.Equal(1.3f, Player.Instance.transform.localScale.x, 3);
        Assert.Equal(10, GameManager.Instance.crystals);
        Assert.Equal(1, PlayerPrefs.GetInt("Customizable_AgeAbility_selected"));
        Assert.Equal("Young", Game.Get("Item0:Text.text"));
        Assert.Equal("100", Game.Get("AgePrice:Text.text"));
        Game.Run("click AgesShop.UpgradeAge");
        Assert.Equal(1, AgesShop.Instance.selectedAge);
    }

    [Fact]
    public void EachAgeItemShowsATurningCopyOfThePlayerWithOnlyItsAge()
    {
        Game.Start();
        Game.Run("show AgesShop", "frames 10");
        foreach (AgesShopItem item in AgesShop.Instance.ageShopItems)
        {
            Mannequin mannequin = item.mannequin;
            Assert.True(mannequin.transform.parent == item.mannequinTarget);
            // Each mannequin must keep exactly one ability, the AgeAbility, and carry no Rigidbody
            // or Player.
            Assert.Equal("AgeAbility", Assert.Single(mannequin.GetComponentsInChildren<Ability>(true)).GetType().Name);
            Assert.Empty(mannequin.GetComponentsInChildren<Rigidbody>(true));
            Assert.Empty(mannequin.GetComponentsInChildren<Player>(true));
            Assert.Same(item.camera.targetTexture, item.skinImage.texture);
            // Expects 30 degrees of yaw per unscaled second; eulerAngles.y wraps into 0 to 360, so
            // this holds only while unscaled time stays under 12 seconds.
            Assert.Equal(30 * Time.unscaledTime, mannequin.transform.eulerAngles.y, 2);
        }
        AgesShopItem first = AgesShop.Instance.ageShopItems[0];
        Texture old = first.skinImage.texture;
        Mannequin.CreateMannequin(first);
        Game.Run("frames 1");
        Assert.True(old == null);
        Assert.Same(first.camera.targetTexture, first.skinImage.texture);
    }

    [Fact]
    public void BotsKeepToTheRingAroundThePlayer()
    {
        Game.Start();
        BotManager manager = BotManager.Instance;
        Assert.Equal(4, manager.bots.Count);
        Assert.Equal(2, Object.FindObjectsOfType(typeof(Animal), false).Count(a => a.name == "Deer(Clone)"));
        // Copied because spawnedTransforms changes as bots respawn.
        var firstPoints = manager.spawnedTransforms.ToList();
        // After 200 frames of walking, every bot must be within 150 units, the spawn-point list
        // must equal the bots' points, and at least one point must be new.
        Game.Run("axis Vertical 1", "frames 200");
        Assert.All(manager.bots, bot => Assert.InRange((bot.transform.position - Player.Instance.transform.position).magnitude, 0, 150));
        Assert.Equal(manager.bots.Select(bot => bot.spawnPoint).OrderBy(p => p.name), manager.spawnedTransforms.OrderBy(p => p.name));
        Assert.Contains(manager.spawnedTransforms, point => !firstPoints.Contains(point));
    }

    [Fact]
    public void CameraRigFollowsWithHalfThePitchAndScalesWithTheAge()
    {
        Game.Start();
        Player.Instance.transform.eulerAngles = new Vector3(40, 0, 0);
        Game.Run("axis Horizontal 1", "frames 20");
        Transform rig = Object.FindObjectOfType<CameraRig>().transform;
        Assert.Equal(Player.Instance.transform.eulerAngles.y, rig.eulerAngles.y, 2);
        Assert.Equal(40, rig.eulerAngles.x, 2);
        Player.Instance.transform.eulerAngles = new Vector3(-30, 0, 0);
        Game.Run("frames 1");
        Assert.Equal(5, rig.eulerAngles.x, 2);
        // The rig must sit at the age model's parent plus (0, 2, 0) turned by the player's
        // rotation.
        Assert.Equal(0, (rig.position - Game.Ability<AgeAbility>().transform.parent.position - Player.Instance.transform.rotation * new Vector3(0, 2, 0)).magnitude, 2);
        // Custom age 2 scales the Arm by 1.6, the factor RuleTests expects on the player for saved
        // age 2.
        Game.Run("click AgeAbility.SetCustom 2");
        Assert.Equal("(1.60, 1.60, 1.60)", Game.Get("Arm:Transform.localScale"));
    }

    [Fact]
    public void CloudBalanceFillsTheFoodPrefabsAndShopParameters()
    {
        // These numbers are expected from the CSV sheets that Game.Start points LANRIDOR_CLOUD at.
        Game.Start();
        Assert.Equal(20, CloudHelper.Instance.foodPrefabs[0].healthRestore);
        Assert.Equal(25, CloudHelper.Instance.foodPrefabs[0].satietyRestore);
        Assert.Equal("50", Game.Get("GameManager.standartReward"));
        Assert.Equal("300", Game.Get("GameManager.paidVersionStartMoney"));
    }

    [Fact]
    public void TouchDragsTurnIntoTheLookVectorEachFrame()
    {
        Game.Start();
        // A 50-pixel drag to the left must give +0.23 on x for that frame only; without a new drag
        // the next frame reads zero.
        Game.Run("touch down 100 100", "touch drag 50 100", "frames 1");
        Assert.Equal("(0.23, 0.00, 0.00)", Game.Get("ControlsPanel.currentVector"));
        Game.Run("frames 1");
        Assert.Equal("(0.00, 0.00, 0.00)", Game.Get("ControlsPanel.currentVector"));
    }

    [Fact]
    public void PlayerSteersByTheJoystickLungesOnAttackAndRestsInTheMenu()
    {
        Game.Start();
        // Axes of 1 and 0.5 must give (0.30, 0, 0.50), weakening only the horizontal input; with
        // no input the super attack must push straight ahead for a time shorter than 20 frames.
        Game.Run("axis Horizontal 1", "axis Vertical 0.5", "frames 1");
        Assert.Equal("(0.30, 0.00, 0.50)", Game.Get("MoveAbility.moveDirection"));
        Game.Run("axis Horizontal 0", "axis Vertical 0", "click SuperAttackAbility.Act", "frames 1");
        Assert.Equal("(0.00, 0.00, 1.00)", Game.Get("MoveAbility.moveDirection"));
        Game.Run("frames 20");
        Assert.Equal("(0.00, 0.00, 0.00)", Game.Get("MoveAbility.moveDirection"));
        Game.Start(scene: 0);
        Assert.All(Player.Instance.abilities, ability => Assert.False(ability.active));
    }

    [Fact]
    public void StatsRegenerateFallHurtAndForceSleep()
    {
        Game.Start();
        Game.Run("click Endurance.Change -50", "frames 20");
        Assert.Equal(60, Game.Ability<Endurance>().Value, 1);
        Game.Run("axis Vertical 1", "frames 20");
        Assert.Equal(60, Game.Ability<Endurance>().Value, 1);
        Game.Run("click Endurance.Change -55");
        Assert.Equal(0.5f, Game.Ability<MoveAbility>().speedMultiplyer);
        Game.Run("axis Vertical 0", "frames 20");
        Assert.Equal(98.5f, Game.Ability<Satiety>().Value, 2);
        Assert.Equal(98.5f, Game.Ability<WaterStat>().Value, 2);
        Game.Ability<Satiety>().Value = 0;
        Game.Ability<WaterStat>().Value = 0;
        Game.Run("frames 20");
        Assert.Equal(100 - 1.3f, Game.Ability<Health>().Value, 1);
        Game.Ability<Sleepinness>().Value = 5.1f;
        Game.Run("frames 40");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void HealthTakesDamageFlashesDiesAndResurrects()
    {
        Game.Start("childsCount=3");
        // After the flash fades, a 5-point regen must leave 75, which is 100 - 30 + 5 if health
        // starts full.
        Game.Run("click Health.ApplyDamage 30 true", "frames 1");
        Assert.True(UIController.Instance.damageFader.color.a > 0);
        Game.Run("frames 10", "click Health.Regen 5");
        Assert.Equal(0, UIController.Instance.damageFader.color.a);
        Assert.Equal(75, Game.Ability<Health>().Value);
        // Killing the cub must lower the saved child count from 3 to 2.
        Assert.Equal("True", Game.Run("click Cub:Health.ApplyDamage 500 true"));
        Assert.Equal(2, PlayerPrefs.GetInt("childsCount"));
        // A dead boar must stay in place 2399 frames after the blow and be gone two frames later,
        // so reading its position then fails.
        Game.Run("click Boar:Health.ApplyDamage 500 true", "frames 2399");
        Assert.Equal("(2.50, 0.00, 3.00)", Game.Get("Boar:Transform.position"));
        Assert.StartsWith("error", Game.Run("frames 2", "get Boar:Transform.position"));
        Game.Run("click Health.ApplyDamage 500 true");
        Assert.Equal("True", Game.Get("LoseScreen:Transform.gameObject.activeSelf"));
        Assert.False(Game.Ability<MoveAbility>().active);
        Game.Run("click Health.Resurrect");
        Assert.Equal(100, Game.Ability<Health>().Value);
        Assert.True(Game.Ability<MoveAbility>().active);
    }

    [Fact]
    public void EatingFoodFeedsScoresAndRemovesIt()
    {
        Game.Start();
        Game.Ability<Satiety>().Value = 50;
        // Walking into the berries for 80 frames must score 5, save 5 xp and raise satiety from 50
        // to 63, then remove the food.
        Game.Run("axis Vertical 1", "frames 80");
        Assert.Equal(5, GameManager.Instance.scores);
        Assert.Equal(5, PlayerPrefs.GetInt("xp"));
        Assert.Equal(63, Game.Ability<Satiety>().Value, 1);
        Assert.StartsWith("error", Game.Get("Berries:Food.progress"));
        Game.Start();
        // Marked infinite, the food must stay; 50 frames of eating and 20 idle must score 10 and
        // reach 87.25 satiety.
        Object.FindObjectOfType<Food>().infinite = true;
        Game.Ability<Satiety>().Value = 50;
        Game.Run("axis Vertical 1", "frames 50", "axis Vertical 0", "frames 20");
        Assert.Equal(10, GameManager.Instance.scores);
        Assert.Equal(87.25f, Game.Ability<Satiety>().Value, 2);
        Assert.NotNull(Object.FindObjectOfType<Food>());
    }

    [Fact]
    public void SleepAtHomeFadesWaitsInRealTimeAndRestores()
    {
        Game.Start();
        Game.Ability<Health>().Value = 40;
        Game.Ability<Sleepinness>().Value = 50;
        // The time scale is 0 while asleep, yet 130 more frames must end the sleep, so the wait
        // cannot rest on scaled time.
        Game.Run("click SleepAbility.Act", "frames 40");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("True", Game.Get("ProgressBar:Transform.gameObject.activeSelf"));
        Assert.False(Game.Ability<MoveAbility>().active);
        Game.Run("frames 130");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(100, Game.Ability<Health>().Value);
        Assert.Equal(100, Game.Ability<Sleepinness>().Value, 0);
        Assert.True(Game.Ability<MoveAbility>().active);
    }

    [Fact]
    public void SprintSpeedsUpDrainsAndLocksWhenSpent()
    {
        Game.Start("crystals=15");
        Game.Run("click SprintAbility.Enable", "axis Vertical 1", "frames 20");
        Assert.Equal(1.5f, Game.Ability<MoveAbility>().speedMultiplyer);
        Assert.Equal(95, Game.Ability<Endurance>().Value, 1);
        // Fifteen crystals, the first entry in sprint's price list, must buy sprint level 1;
        // dropping endurance to 0.5 must lock the button and slow the player to 0.5 within four
        // frames.
        Game.Run("click AbilitiesShop.Upgrade 2", "click Endurance.Change -94.5", "frames 4");
        Assert.Equal(1, Game.Ability<SprintAbility>().level);
        Assert.Equal("False", Game.Get("SprintButton:Button.interactable"));
        Assert.Equal(0.5f, Game.Ability<MoveAbility>().speedMultiplyer);
        Game.Run("axis Vertical 0", "frames 4");
        Assert.Equal("True", Game.Get("SprintButton:Button.interactable"));
    }

    [Fact]
    public void SuperAttackHurtsEnemiesInReachByLevelAndCoolsDown()
    {
        Game.Start();
        Game.Run("axis Horizontal 1", "frames 22", "axis Horizontal 0");
        // A destroyed object is put first in the trigger's list; the attack must pass over it and
        // still reach the boar.
        GameObject gone = new GameObject("Gone");
        Object.DestroyImmediate(gone);
        Game.Ability<SuperAttackAbility>().triggerCollider.collidedObjects.Insert(0, gone);
        Game.Run("click SuperAttackAbility.Act");
        // The first hit must take the boar to 75, shown as a 0.75 bar, and cost 25 endurance.
        Assert.Equal("75", Game.Get("Boar:Health.Value"));
        Assert.Equal("0.75", Game.Get("EnemyHealth:Image.fillAmount"));
        Assert.Equal(75, Game.Ability<Endurance>().Value, 1);
        Assert.Equal("False", Game.Get("SuperAttackButton:Button.interactable"));
        // At level 2 the attack must be ready after 201 frames and take 45 health (75 to 30); with
        // only 20 endurance it must do nothing.
        Game.Ability<SuperAttackAbility>().level = 2;
        Assert.Equal("True", Game.Run("frames 201", "get SuperAttackButton:Button.interactable"));
        Game.Run("click SuperAttackAbility.Act");
        Assert.Equal("30", Game.Get("Boar:Health.Value"));
        Game.Ability<Endurance>().Value = 20;
        Game.Run("click SuperAttackAbility.Act");
        Assert.Equal("30", Game.Get("Boar:Health.Value"));
    }

    [Fact]
    public void SwimmingStartsAtTheDiveButtonInWaterAndEndsOnLeaving()
    {
        Game.Start();
        // After 190 frames the player must be in water with the dive button shown; 200 frames
        // after diving, swimming must end and walking return.
        Game.Run("axis Vertical 1", "frames 190");
        Assert.Equal("True", Game.Get("DiveButton:Transform.gameObject.activeSelf"));
        Game.Run("click SwimAbility.Activate", "click SwimAbility.Up true");
        Assert.False(Game.Ability<MoveAbility>().active);
        Assert.Equal("True", Game.Get("SwimControls:Transform.gameObject.activeSelf"));
        Game.Run("frames 200");
        Assert.False(Game.Ability<SwimAbility>().active);
        Assert.True(Game.Ability<MoveAbility>().active);
    }

    [Fact]
    public void SuperMomFollowsWhenBoughtAndHidesWhenHeldOff()
    {
        Game.Start();
        Assert.Equal("False", Game.Get("SuperMom:Transform.gameObject.activeSelf"));
        PlayerPrefs.SetInt("Ability_SpawnSuperMom_skin0_bought", 1);
        Game.Run("show AbilitiesShop");
        Assert.Equal("True", Game.Get("SuperMom:Transform.gameObject.activeSelf"));
        // Restarted with the pref saved, she must start active with her map mark, count as an
        // ally, keep 4 to 6 units away on the ground plane and hide when the player dies.
        Game.Start("Ability_SpawnSuperMom_skin0_bought=1");
        Animal superMom = Game.Ability<SpawnSuperMom>().superMom.GetComponent<Animal>();
        Assert.True(superMom.gameObject.activeSelf && superMom.mapMark.activeSelf);
        Assert.Contains(superMom.GetAbility<AllyAbility>(), Game.Ability<GetAllysAbility>().allies);
        Game.Run("frames 60");
        Assert.InRange((superMom.transform.position - Player.Instance.transform.position).XZ().magnitude, 4, 6);
        Game.Run("click Health.ApplyDamage 500 true");
        Assert.False(superMom.gameObject.activeSelf);
    }

    [Fact]
    public void CountersShowTheGameOrMenuValues()
    {
        // The game scene shows 0 scores; the menu scene 0 shows the saved 6.
        Game.Start("crystals=7 xp=3");
        Assert.Equal("7 3 0", Game.Get("CrystalsCounter:Text.text") + " " + Game.Get("XpCounter:Text.text") + " " + Game.Get("ScoresCounter:Text.text"));
        Game.Start("crystals=8 xp=4 scores=6", 0);
        Assert.Equal("8 4 6", Game.Get("CrystalsCounter:Text.text") + " " + Game.Get("XpCounter:Text.text") + " " + Game.Get("ScoresCounter:Text.text"));
    }

    [Fact]
    public void DailyRewardShowsTheFirstDay()
    {
        Game.Start();
        Assert.Equal("Day1", Game.Get("Today:Image.sprite"));
    }
}
