using UnityEngine.UI;

public class AttackAbility : Ability
{
    public Image enemyHealth;

    /// <summary>
    /// Shows the attacked enemy's share of health left, from 0 to 1.
    /// </summary>
    public void ShowEnemyHealth(float fraction)
    {
        enemyHealth.fillAmount = fraction;
    }
}
