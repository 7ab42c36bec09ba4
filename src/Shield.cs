/*
 * Drives the shield display: it copies the parent's position once, shows the shield value and
 * picks the normal or Juno colours for the label and tween. UpdateShield changes only the number,
 * and DespawnShield returns the object to the Effects pool.
 */
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;

public class Shield : MonoBehaviour
{
  public Text shieldValueLabel = null;
  [SerializeField] Tweener tweener = null;
  
  [Header("Normal")]
  [SerializeField] Color normalStartColor;
  [SerializeField] Color normalEndColor;
  [SerializeField] Color normalTextColor;
  
  [Header("Juno")]
  [SerializeField] Color junoStartColor;
  [SerializeField] Color junoEndColor;
  [SerializeField] Color junoTextColor;

  public void InitializeShield(Transform parent, int shieldValue, bool? junoShield = false)
  {
    // Only the position is copied here; no parent is set.
    transform.position = parent.position;
    shieldValueLabel.text = shieldValue.ToString();

    if (junoShield.Value)
    {
      shieldValueLabel.color = junoTextColor;
      tweener.startColor = junoStartColor;
      tweener.endColor = junoEndColor;
    }
    else
    {
      shieldValueLabel.color = normalTextColor;
      tweener.startColor = normalStartColor;
      tweener.endColor = normalEndColor;
    }

  }

  public void UpdateShield(int shieldValue)
  {
    shieldValueLabel.text = shieldValue.ToString();
  }

  public void DespawnShield()
  {
    PoolManager.Pools["Effects"].Despawn(transform);
  }
}
