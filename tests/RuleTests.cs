/*
 * Checks the core rules directly on abilities after Game.Start: when abilities switch on, how
 * stats clamp and signal low and normal, how upgrades are priced and saved, and which age comes
 * next.
 */
using LANRIDOR;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the game rests on: ability activation, stat bounds, shop prices and ages.
/// </summary>
public class RuleTests
{
    [Fact]
    public void AbilitiesAreActiveOnlyWithNoDeactivatorAndActiveOnesNeedAnActivator()
    {
        Game.Start();
        SprintAbility sprint = Game.Ability<SprintAbility>();
        Assert.False(sprint.active || sprint.gameObject.activeSelf);
        // A key added twice needs only one removal, and removing a key never added changes
        // nothing.
        sprint.AddDeactivator("shop");
        sprint.AddDeactivator("shop");
        sprint.RemoveDeactivator(sprint);
        Assert.False(sprint.active);
        sprint.RemoveDeactivator("shop");
        Assert.True(sprint.active && sprint.gameObject.activeSelf);

        SleepAbility sleep = Game.Ability<SleepAbility>();
        // Sleep starts active and turns off while walking; unlike sprint, its GameObject stays
        // active and only its button hides.
        Assert.True(sleep.active);
        Game.Run("axis Vertical 1", "frames 20");
        Assert.False(sleep.active);
        Assert.True(sleep.gameObject.activeSelf);
        Assert.False(sleep.button.gameObject.activeSelf);
    }

    [Fact]
    public void StatsStayInBoundsAndFireLowAndNormalStrictlyInTurn()
    {
        Game.Start();
        Endurance endurance = Game.Ability<Endurance>();
        MoveAbility move = Game.Ability<MoveAbility>();
        // 500 clamps to 100; passing through 0 to 5 must halve move speed, and 50 then 60 must
        // restore 1.
        endurance.Value = 500;
        Assert.Equal(100, endurance.Value);
        endurance.Value = -5;
        endurance.Value = 5;
        Assert.Equal(0.5f, move.speedMultiplyer);
        endurance.Value = 50;
        endurance.Value = 60;
        Assert.Equal(1, move.speedMultiplyer);
    }

    [Fact]
    public void UpgradesAreRefusedWhenShortAndCappedBySkinWithBaseUpgrade()
    {
        Game.Start("crystals=5");
        Game.Run("click AbilitiesShop.Upgrade 1");
        Assert.Equal(0, Game.Ability<Endurance>().level);
        Assert.Equal(5, GameManager.Instance.crystals);

        // The setup hook sets baseUpgrade before the first frame, so saved level 1 shows as 2; two
        // clicks with 100 crystals must buy only level 3, for 40, and keep the saved level at 2.
        Game.Start("crystals=100 Ability_Endurance_skin0_level=1", setup: () => ((AbilitiesShop)Object.FindObjectsOfType(typeof(AbilitiesShop), true)[0]).baseUpgrade = true);
        Assert.Equal(2, Game.Ability<Endurance>().level);
        Game.Run("click AbilitiesShop.Upgrade 1", "click AbilitiesShop.Upgrade 1");
        Assert.Equal(3, Game.Ability<Endurance>().level);
        Assert.Equal(60, GameManager.Instance.crystals);
        Assert.Equal(2, PlayerPrefs.GetInt("Ability_Endurance_skin0_level"));
    }

    [Fact]
    public void SavedAgeAppliesAtStartAndTheNextAgeWrapsToTheOwnedFirst()
    {
        // Saved age 2 gives scale 1.6; with ages 1 and 2 owned, the next age must wrap to the
        // first, the Cub, at scale 1.
        Game.Start("Customizable_AgeAbility_selected=2 Customizable_AgeAbility_1_bought=1 Customizable_AgeAbility_2_bought=1");
        Assert.Equal(1.6f, Player.Instance.transform.localScale.x, 3);
        Game.Run("show AgesShop", "click AgesShop.UpgradeAge");
        Assert.Equal(1, Player.Instance.transform.localScale.x, 3);
        Assert.Equal("True", Game.Get("Grow:Transform.gameObject.activeSelf"));
        Assert.Equal("Cub", Game.Get("Item0:Text.text"));
    }
}
