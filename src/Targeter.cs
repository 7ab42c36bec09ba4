/*
 * Tracks the enemy or block the player selected and shows a cursor and level label on it. For
 * targets that are not blocks, it also shows the effective damage percent for four elements.
 * Selecting the same target again clears it. The cursor is also cleared at turn end, and after an
 * enemy is destroyed if the current target's root is inactive. Event subscriptions follow the
 * enabled state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Targeter : MonoBehaviour
{
    #region SINGLETON PATTERN
    static Targeter _instance;

    public static Targeter Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    [SerializeField]private Transform targetCursor;
    [SerializeField]private Text levelLabel;
    [SerializeField]private Animator anim;

    [SerializeField]private RectTransform statRoot;

    [SerializeField]private Text burnLabel;
    [SerializeField]private Text cryoLabel;
    [SerializeField]private Text shockLabel;
    [SerializeField]private Text acidLabel;

    private TileCharacter currentTarget;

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

    void OnEnable()
    {
        SpawnManager.OnEnemyDestroyed += OnEnemyDestroyed;
        CombatManager.OnEndTurn += DeactivateCursor;
    }

    void OnDisable()
    {
        SpawnManager.OnEnemyDestroyed -= OnEnemyDestroyed;
        CombatManager.OnEndTurn -= DeactivateCursor;
    }

    void OnDestroy()
    {
        SpawnManager.OnEnemyDestroyed -= OnEnemyDestroyed;
        CombatManager.OnEndTurn -= DeactivateCursor;
    }

    public void SetTarget(TileCharacter selectedTarget)
    {
        // Selection only works while the player can attack or a dialog is active.
        if (PlayerController.Instance.isActiveAndReady || DialogMenu.Instance.dialogState == DialogState.Active)
        {
            if (currentTarget == selectedTarget)
            {
                DeactivateCursor();
                return;
            }

            currentTarget = selectedTarget;


            targetCursor.gameObject.SetActive(true);

            // Parented to the target's center so it follows the target, then moved down by the
            // target's health bar offset.
            targetCursor.SetParent(currentTarget.center);
            targetCursor.position = currentTarget.center.position;
            targetCursor.Translate(0f, currentTarget.healthBarOffset * -1f, 0f, Space.World);

            levelLabel.text = string.Format("LV {0}", currentTarget.GetCharacterLevel());

            anim.Play("ShowTargetCursor", -1, 0f);

            AudioManager.Instance.Play("event:/Combat/SetTarget");

            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnTargetEnemy);

            RenderEnemyStats(selectedTarget);
        }
    }

    private void RenderEnemyStats(TileCharacter target)
    {
        // Blocks hide the stat panel.
        bool showStats = !target.CompareTag("Block");

        statRoot.gameObject.SetActive(showStats);

        if (!showStats)
            return;

        // The effective percent is 100 minus the net resistance, rounded up: a resist of 25.5
        // gives 75, and a resist of -20 gives 120.
        int burnEffective = Mathf.CeilToInt(100f - target.GetNetBurnResist());
        int cryoEffective = Mathf.CeilToInt(100f - target.GetNetCryoResist());
        int shockEffective = Mathf.CeilToInt(100f - target.GetNetShockResist());
        int acidEffective = Mathf.CeilToInt(100f - target.GetNetAcidResist());

        burnLabel.text = string.Format("<color={0}>{1}%</color>",GetColorTag(burnEffective), burnEffective);
        cryoLabel.text = string.Format("<color={0}>{1}%</color>",GetColorTag(cryoEffective), cryoEffective);
        shockLabel.text = string.Format("<color={0}>{1}%</color>",GetColorTag(shockEffective), shockEffective);
        acidLabel.text = string.Format("<color={0}>{1}%</color>",GetColorTag(acidEffective), acidEffective);

        statRoot.transform.localPosition = Vector3.zero;

        // Places the panel half the target's col to the right of the target and row units below
        // it.
        Vector3 offset = new Vector3(target.col / 2f, -target.row, 0f);

        statRoot.transform.position = target.transform.position + offset;
    }

    private string GetColorTag(int effectiveValue)
    {
        // 0 or less is red, over 100 is cyan, 1 to 99 is yellow, and exactly 100 is white.
        if (effectiveValue <= 0)
            return "red";
        else if (effectiveValue > 100)
            return "cyan";
        else if (effectiveValue < 100)
            return "yellow";
        else
            return "white";
    }

    public TileCharacter GetTarget()
    {
        return currentTarget;
    }

    private void OnEnemyDestroyed(GameObject enemy)
    {
        // Checks the current target, not the destroyed object passed in, and clears the cursor
        // once that target's root is inactive.
        if (currentTarget != null && !currentTarget.root.gameObject.activeSelf)
        {
            DeactivateCursor();
        }
    }

    public void DeactivateCursor()
    {
        // Does nothing while the cursor is hidden. Parenting it back to this object takes it out
        // of the target's hierarchy.
        if (targetCursor.gameObject.activeSelf)
        {
            currentTarget = null;

            targetCursor.SetParent(transform);

            targetCursor.gameObject.SetActive(false);

            AudioManager.Instance.Play("event:/Combat/UnsetTarget");
        }
    }
}
