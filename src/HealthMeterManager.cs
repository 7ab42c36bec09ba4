/*
 * The team's one health pool. Every war pod's hits, heals and abilities move the same meter, which
 * starts as the sum of the pods' max HP. When the meter first reaches zero the whole team goes down
 * through BattleTeamManager.DestroyWarPods, which ends the turn so CombatManager can show the
 * defeat; a revive refills the meter with ResetHealth.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthMeterManager : MonoBehaviour
{
    #region SINGLETON PATTERN
    static HealthMeterManager _instance;

    public static HealthMeterManager Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    [Header("Health Meter")]
    public Image healthFill;
    public Text healthText;

    private int currentHealth;
    private int totalHealth;

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Sets the meter's size and fills it. Called with the team's summed max HP at the start of
    /// combat, and again by the abilities that raise the max HP.
    /// </summary>
    public void InitializeHealthMeter(int maxHealth)
    {
        totalHealth = Mathf.Max(0, maxHealth);
        currentHealth = totalHealth;
        RenderHealth();
    }

    public int GetCurrentHealth()
    {
        return currentHealth;
    }

    public int GetTotalHealth()
    {
        return totalHealth;
    }

    /// <summary>
    /// Current health as a percentage of the total, from 0 to 100; 0 while the meter has no size.
    /// </summary>
    public float GetCurrentHealthPercentage()
    {
        if (totalHealth <= 0)
        {
            return 0f;
        }

        return (float)currentHealth / totalHealth * 100f;
    }

    /// <summary>
    /// Adds the change to the current health, kept between 0 and the total: negative for damage,
    /// positive for heals.
    /// </summary>
    public void UpdateHealth(int healthDelta)
    {
        bool wasAlive = currentHealth > 0;

        currentHealth = Mathf.Clamp(currentHealth + healthDelta, 0, totalHealth);
        RenderHealth();

        // Only the hit that empties the meter takes the team down; later hits find it at 0.
        if (wasAlive && currentHealth <= 0 && BattleTeamManager.Instance)
        {
            BattleTeamManager.Instance.DestroyWarPods();
        }
    }

    /// <summary>
    /// Sets a new total without healing; the current health is cut down to it if it is above.
    /// </summary>
    public void UpdateTotalHealth(int newTotalHealth)
    {
        totalHealth = Mathf.Max(0, newTotalHealth);
        currentHealth = Mathf.Clamp(currentHealth, 0, totalHealth);
        RenderHealth();
    }

    /// <summary>
    /// Refills the meter to its total, as on a revive.
    /// </summary>
    public void ResetHealth()
    {
        currentHealth = totalHealth;
        RenderHealth();
    }

    private void RenderHealth()
    {
        if (healthFill)
        {
            healthFill.fillAmount = totalHealth > 0 ? (float)currentHealth / totalHealth : 0f;
        }

        if (healthText)
        {
            healthText.text = string.Format("{0}/{1}", currentHealth, totalHealth);
        }
    }
}
