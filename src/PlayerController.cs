/*
 * Handles aiming and firing for the war pod whose turn it is. EnableAttack takes a pod, shows the
 * cursor and starts the aim line. A press on PlayerCursor calls SetEngaged(true); after that,
 * LateUpdate turns the pod's barrel toward the pointer each frame, and Update fires when the first
 * touch ends. Fire raises OnFire, makes the pod attack and calls DisableAttack, which clears the
 * pod and stops the line, panic mode and all coroutines. While the pod has the PANIC effect, a
 * coroutine jitters the aim point.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class PlayerController : MonoBehaviour
{
    #region SINGLETON PATTERN
    static PlayerController _instance;

    public static PlayerController Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    [HideInInspector]public bool isActiveAndReady;
    [SerializeField]private PlayerCursor playerCursor;
    [SerializeField]private GameObject playerCursorCanvas;
    public LineDotEmitter lineDotEmitter;
    public GameObject panicModePanel;

    public float angleLimit = 70f;
    public float rotationSpeed = 20f;
    public CombatCharacter warPod;

    private Vector3 inputPos;

    public bool isEngaged;
    private bool isOutOfBounds;

    LineMode lineMode = LineMode.Ricochet;

    /// <summary>
    /// Used to store extra bounce values per attack
    /// </summary>
    private int _extraBounces;

    /// <summary>
    /// Used to store attack multiplier per attack
    /// </summary>
    private float _energyMultiplier = 1f;

    public delegate void FireEvent(CombatCharacter _warPod);
    public static event FireEvent OnFire;

    /// <summary>
    /// RicochetShot adds this to its vaporize threshold.
    /// </summary>
    public int extraBounces { get { return _extraBounces; } }
    public float energyMultiplier { get { return _energyMultiplier; } }

    private Vector2 panicOffset = Vector2.zero;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        if (_instance != this)
        {
            Destroy(gameObject);
        }

        // Each instance starts with no extra bounces and a multiplier of 1.
        ResetAttackBonuses();
    }

    private void ResetAttackBonuses()
    {
        print("Resetting Attack bonuses");
        _extraBounces = 0;
        _energyMultiplier = 1f;
    }

    private void OnDestroy()
    {
        PlayerActionTracker.OnPlayerAction -= OnPlayerEvent;
    }

    public void EnableAttack(CombatCharacter _warPod)
    {
        isActiveAndReady = true;
        // Lets pause and unpause hide and restore the cursor. DisableAttack and OnDestroy remove
        // the handler.
        PlayerActionTracker.OnPlayerAction += OnPlayerEvent;
        playerCursor.EnableCursor(_warPod.combatData.colorType);
        playerCursorCanvas.SetActive(true);
        warPod = _warPod;
        CombatManager.Instance.SetLastActiveWarPod(warPod);
        SetEngaged(false);

        // Players at or below the handicap progress get the Ricochet aim line; everyone else gets
        // the Long one.
        if (PlayerDataManager.Instance.GetPlayerProgress() <= GameSettings.maxProgressRicochetHandicap)
            lineMode = LineMode.Ricochet;
        else
            lineMode = LineMode.Long;

        lineDotEmitter.StartLineDotEmitter(warPod.root, warPod.combatData.colorType,false,lineMode);
    }

    public void DisableAttack()
    {
        isActiveAndReady = false;
        PlayerActionTracker.OnPlayerAction -= OnPlayerEvent;
        playerCursor.DisableCursor();
        playerCursorCanvas.SetActive(false);
        warPod = null;
        lineDotEmitter.StopLineDotEmitter();
        StopPanicMode();
        StopAllCoroutines();
    }

    private void OnPlayerEvent(PlayerAction action, params string[] param)
    {
        // Pause handling only applies in the scene named Game.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Game")
        {
            if (action == PlayerAction.OnPauseGame && playerCursor)
            {
                playerCursor.DisableCursor();
            }
            else if (action == PlayerAction.OnUnPauseGame && playerCursor && warPod)
            {
                playerCursor.EnableCursor(warPod.combatData.colorType);
            }
        }
    }

    private void Update()
    {
        // Input is ignored unless the time scale is exactly 1.
        if (warPod != null && Time.timeScale == 1f)
        {
                FireController();
        }
    }

    private void LateUpdate()
    {
        // Aiming runs in LateUpdate, after any Update this frame that fired and cleared warPod, so
        // it is guarded again here.
        if (warPod != null && Time.timeScale == 1f)
        {
                AimController();
        }
    }

    public void SetEngaged(bool state)
    {
        isEngaged = state;

        if (state)
        {
            lineDotEmitter.StartLineDotEmitter(warPod.root, warPod.combatData.colorType,true,lineMode);
            CheckPanicMode();
        }
        else
        {
            playerCursor.ResetCursorPosition();
        }
    }

    private void AimController()
    {
        if(DialogMenu.Instance.dialogState == DialogState.Active)
        {
            // While a dialog shows in one of these four modes, aiming is frozen.
            if (DialogMenu.Instance.interactionMode == DialogInteractionMode.Clear || DialogMenu.Instance.interactionMode == DialogInteractionMode.Dimmed || DialogMenu.Instance.interactionMode == DialogInteractionMode.MaskScreen || DialogMenu.Instance.interactionMode == DialogInteractionMode.MaskSpot)
            {
                return;
            }
        }

        if (isEngaged)
        {
                // The depth passed is the negated z of the camera's parent, and that is the
                // distance from the camera at which the pointer is projected into the world.
                inputPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Camera.main.transform.parent.position.z * -1));

                inputPos.x += panicOffset.x;
                inputPos.y += panicOffset.y;

            // Rotate the barrel
            Vector3 differenceVector = inputPos - warPod.attachmentRoot.position;
            differenceVector.Normalize();
            // Subtracting 90 makes 0 mean straight up. A target above gives 0, one to the left
            // gives 90, one to the right gives -90, and any point below the pod gives less than
            // -90.
            float rotationangle = Mathf.Atan2(differenceVector.y, differenceVector.x) * Mathf.Rad2Deg - 90f;

            //Check for valid angle
            if (rotationangle < -90 || rotationangle > 90)
            {
                SetEngaged(false);
                isOutOfBounds = true;
                lineDotEmitter.StopLineDotEmitter();
                return;
            }
            else if (rotationangle < -angleLimit || rotationangle > angleLimit)
            {
                isOutOfBounds = false;
                lineDotEmitter.StartLineDotEmitter(warPod.root, warPod.combatData.colorType,true,lineMode);
            }

            isOutOfBounds = false;

            rotationangle = Mathf.Clamp(rotationangle, -angleLimit, angleLimit);

            //Rotation lerp for better feel
            lineDotEmitter.transform.rotation = Quaternion.Lerp(warPod.attachmentRoot.rotation, Quaternion.Euler(0f, 0f, rotationangle), Time.deltaTime * rotationSpeed);
            warPod.attachmentRoot.rotation = lineDotEmitter.transform.rotation;
        }
    }

    private void FireController()
    {
        // Firing reacts only to touch input: it fires when the first touch ends while the pod is
        // engaged and in bounds.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if (isEngaged && !isOutOfBounds)
                {
                    Fire();
                    SetEngaged(false);
                }
            }
        }
    }

    private void Fire()
    {
        // Listeners hear of the shot before the pod attacks and before warPod is cleared.
        if(OnFire != null)
        {
            OnFire(warPod);
        }

        warPod.Attack();
        warPod = null;
        StopAllCoroutines();
        lineDotEmitter.StopLineDotEmitter();
        DisableAttack();
        StopPanicMode();
    }

    private void CheckPanicMode()
    {
        // Runs on each engage. A panicked pod shows the panel and starts a jitter coroutine;
        // otherwise panic mode is stopped.
        if (warPod.HasStatusEffect(StatusEffect.PANIC))
        {
            panicModePanel.SetActive(true);
            StartCoroutine(PanicRoutine());
        }
        else
        {
            StopPanicMode();
        }
    }

    /// <summary>
    /// Every 0.1 seconds picks a new offset of up to 2 units on each axis, which AimController adds
    /// to the pointer position.
    /// </summary>
    private IEnumerator PanicRoutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            panicOffset.x = Random.Range(-2f, 2f);
            panicOffset.y = Random.Range(-2f, 2f);
        }
    }

    private void StopPanicMode()
    {
        // This stops every coroutine on this component, not only the panic one.
        StopAllCoroutines();
        panicModePanel.SetActive(false);
        panicOffset = Vector2.zero;
    }

    /// <summary>
    /// The shown code resets this value and the multiplier only in Awake, so each stays set until
    /// changed again.
    /// </summary>
    public void SetExtraBounces(int bounceCount)
    {
        _extraBounces = bounceCount;
    }

    public void SetEnergyMultiplier(float multiplier)
    {
        _energyMultiplier = multiplier;
    }
}
