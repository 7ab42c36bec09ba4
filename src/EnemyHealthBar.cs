/*
 * Text-only health display that follows its target at a vertical offset and copies its scale each
 * LateUpdate. It starts hidden until ToggleVisibility(true).
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealthBar : MonoBehaviour {
    public Text healthText;
    Transform target;
    float offset = 0.0f;
    Vector3 targetPosition;

    public void SetupEnemyHealthBar(Transform _target, float _offset, float _width, int maxHp) {
        if (CombatWorldCanvas.Instance) {
            CombatWorldCanvas.Instance.SetAsParent(transform, CombatRenderLayer.Layer0);
        }
        target = _target;
        offset = _offset;
        healthText.text = maxHp.ToString();
        ToggleVisibility(false);
    }

    public void ToggleVisibility(bool isVisible) {
        healthText.enabled = isVisible;
    }

    public void UpdateHealthBar(int hp, int maxHp) {
        healthText.text = hp.ToString();
    }

    /// <summary>
    /// With the target at y 2 and the TileCharacter default offset of -0.45, the bar sits at y
    /// 1.55.
    /// </summary>
    private Vector3 GetTargetPosition() {
        targetPosition = target.position;
        targetPosition.y += offset;
        return targetPosition;
    }

    private void LateUpdate() {
        transform.position = GetTargetPosition();
        transform.localScale = target.localScale;
    }
}
