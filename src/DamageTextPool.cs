/*
 * Pool of the floating numbers shown when a combat character takes a hit, heal or energy change.
 * SpawnDamageText reuses a text that has finished showing (its DamageRenderer hides it) or makes a
 * new one from the template, and places it at the given point.
 */
using System.Collections.Generic;
using UnityEngine;

public class DamageTextPool : MonoBehaviour
{
    #region SINGLETON PATTERN
    static DamageTextPool _instance;

    public static DamageTextPool Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    public GameObject damageTextTemplate;   // Carries a DamageRenderer

    private List<Transform> pooledTexts = new List<Transform>();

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

    public Transform SpawnDamageText(Vector3 position, Quaternion rotation)
    {
        Transform damageText = null;

        for (int i = 0; i < pooledTexts.Count; i++)
        {
            if (pooledTexts[i] && !pooledTexts[i].gameObject.activeSelf)
            {
                damageText = pooledTexts[i];
                break;
            }
        }

        if (damageText == null)
        {
            damageText = Instantiate(damageTextTemplate, transform).transform;
            pooledTexts.Add(damageText);
        }

        damageText.position = position;
        damageText.rotation = rotation;
        damageText.gameObject.SetActive(true);

        return damageText;
    }
}
