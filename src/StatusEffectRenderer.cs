/*
 * Pooled status icon display for a character that cycles through its active status effects. Each
 * icon fades in, stays 0.4 s, fades out, and then the next one is shown. SetupStatusEffectRenderer
 * binds the character and starts the loop, and Despawn stops it before returning to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;

public class StatusEffectRenderer : MonoBehaviour {

    public CanvasGroup canvasGroup;
    public GameObject[] statusEffects;
    public float speed = 10;

    private StatusEffect currentStatusEffect;

    enum RenderState
    {
        FADEIN,
        STAY,
        FADEOUT
    }
    private CombatCharacter character;

    private int index;

    private RenderState renderState;

    public void SetupStatusEffectRenderer(CombatCharacter _character)
    {
        character = _character;
        // The icons take the layer of the character's root so they draw with that character.
        VelvelinTools.SetLayerRecursively(gameObject, character.root.gameObject.layer);

        StopAllCoroutines();

        if (gameObject.activeInHierarchy)
            StartCoroutine("CycleStatusEffectsRoutine");
    }

    /// <summary>
    /// Each pass waits 0.06 s of real time, so fades step at a fixed rate whatever the time scale.
    /// Each step moves alpha by RealTime.deltaTime × speed.
    /// </summary>
    IEnumerator CycleStatusEffectsRoutine()
    {
        HideAllStatuses();
        renderState = RenderState.FADEIN;

        // CycleIndex increments before reading, so the first icon shown is entry 1 of the active
        // list, or entry 0 if only one is active.
        index = 0;
        CycleIndex();

        while (true)
        {
            switch(renderState)
            {
                case RenderState.FADEIN:
                    if(canvasGroup.alpha != 1) {
                        canvasGroup.alpha = Mathf.MoveTowards(canvasGroup.alpha, 1, RealTime.deltaTime * speed);
                    }
                    else {
                        renderState = RenderState.STAY;
                    }
                break;

                case RenderState.STAY:
                    yield return new WaitForSecondsRealtime(0.4f);
                    renderState = RenderState.FADEOUT;
                break;

                case RenderState.FADEOUT:
                    if(canvasGroup.alpha != 0)
                    {
                        canvasGroup.alpha = Mathf.MoveTowards(canvasGroup.alpha, 0, RealTime.deltaTime * speed);
                    }
                    else
                    {
                        HideAllStatuses();
                        CycleIndex();
                        renderState = RenderState.FADEIN;
                    }
                break;
            }
            yield return new WaitForSecondsRealtime(0.06f);
        }
    }

    void CycleIndex()
    {
        // The active list is read again on each cycle, so changes show at the next icon. With
        // three effects the order is 1, 2, 0, 1.
        index = (index + 1) % character.GetActiveStatusEffects().Count;
        currentStatusEffect = character.GetActiveStatusEffects()[index];
        // The icon array is indexed by the StatusEffect value.
        statusEffects[(int)currentStatusEffect].SetActive(true);
    }

    void HideAllStatuses()
    {
        for(int i=0; i<statusEffects.Length; i++)
        {
            statusEffects[i].SetActive(false);
        }
    }

    public void Despawn()
    {
        // The loop is stopped before pooling so it cannot keep running on a despawned object.
        StopAllCoroutines();
        PoolManager.Pools["Effects"].Despawn(transform);
    }
}
