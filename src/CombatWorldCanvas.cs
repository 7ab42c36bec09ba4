/*
 * Singleton that reparents objects under one of its render layer transforms.
 */
using UnityEngine;

public class CombatWorldCanvas : MonoBehaviour {
    private static CombatWorldCanvas _instance;
    public static CombatWorldCanvas Instance {
        get {
            return _instance;
        }
    }
    public Transform[] renderLayers;
    
    void Awake() {
        if (_instance == null) {
            _instance = this;
        }
        if (_instance != this) {
            Destroy(gameObject);
        }
    }

    public void SetAsParent(Transform t, CombatRenderLayer combatRenderLayer = CombatRenderLayer.Layer0) {
        // The enum's integer value indexes renderLayers, so each enum value needs a matching slot.
        t.SetParent(renderLayers[(int)combatRenderLayer]);
    }
}
