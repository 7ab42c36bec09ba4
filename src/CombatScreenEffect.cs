/*
 * Full-screen effects a super can put over the battle, such as HighNoon's. ShowScreenEffect turns
 * on the effect of that type for the given seconds.
 */
using System.Collections;
using UnityEngine;

public class CombatScreenEffect : MonoBehaviour
{
    #region SINGLETON PATTERN
    static CombatScreenEffect _instance;

    public static CombatScreenEffect Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    [Tooltip("One effect object per CombatScreenEffectType, in the enum's order")]
    public GameObject[] screenEffects;

    /// <summary>
    /// The first instance to wake becomes Instance; any later copy destroys its whole game object,
    /// so Instance keeps pointing at the first one.
    /// </summary>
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
    /// The enum's value is used directly as the array index, so a type whose value is 2 shows
    /// screenEffects[2].
    /// </summary>
    public void ShowScreenEffect(CombatScreenEffectType effectType, float duration)
    {
        int effectIndex = (int)effectType;

        // A type past the array's end or an empty slot logs a warning and shows nothing rather
        // than throwing.
        if (effectIndex >= screenEffects.Length || screenEffects[effectIndex] == null)
        {
            Debug.LogWarning(string.Format("No screen effect assigned for {0}", effectType));
            return;
        }

        StartCoroutine(ShowScreenEffectRoutine(screenEffects[effectIndex], duration));
    }

    IEnumerator ShowScreenEffectRoutine(GameObject screenEffect, float duration)
    {
        screenEffect.SetActive(true);
        // WaitForSeconds counts scaled time, so while the pause menu holds Time.timeScale at 0 the
        // effect stays up until play resumes.
        yield return new WaitForSeconds(duration);
        screenEffect.SetActive(false);
    }
}
