/*
 * One floating combat number from the DamageTextPool. SetupDamageRenderer writes the value in the
 * style of its render type: heals and energy boosts with a plus, energy drains with a minus,
 * damage as a plain number. After lifeTime seconds it hides itself, which returns it to the pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageRenderer : MonoBehaviour
{
    public Text damageLabel;
    public Animator anim;
    public float lifeTime = 1f;

    [Tooltip("Text color per DamageRenderType, in the enum's order")]
    public Color[] renderColors =
    {
        Color.white,                    // NORMAL
        new Color(1f, 0.6f, 0f),        // CRITICAL
        Color.red,                      // WARNING
        Color.green,                    // HEAL
        Color.cyan,                     // ENERGYBOOST
        new Color(0.7f, 0.3f, 1f),      // ENERGYDRAIN
        new Color(1f, 0.92f, 0.016f),   // EFFECTIVE
        Color.gray                      // MAXED
    };

    void OnDisable()
    {
        CancelInvoke();
    }

    /// <summary>
    /// The value is signed as the hit left it: negative for damage and drains, positive for heals
    /// and boosts.
    /// </summary>
    public void SetupDamageRenderer(int damage, DamageRenderType renderType)
    {
        if (damage > 0)
        {
            damageLabel.text = string.Format("+{0}", damage);
        }
        else if (renderType == DamageRenderType.ENERGYDRAIN)
        {
            damageLabel.text = string.Format("-{0}", Mathf.Abs(damage));
        }
        else
        {
            damageLabel.text = Mathf.Abs(damage).ToString();
        }

        int colorIndex = (int)renderType;
        if (colorIndex < renderColors.Length)
        {
            damageLabel.color = renderColors[colorIndex];
        }

        anim.Play("ShowDamage", -1, 0f);

        CancelInvoke("Hide");
        Invoke("Hide", lifeTime);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }
}
