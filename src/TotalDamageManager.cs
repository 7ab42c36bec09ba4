/*
 * Shows a running damage total for the turn and feeds the same damage, negated, into
 * CombatManager.AddScore. When a turn ends, an open counter reports its total to
 * PlayerActionTracker and plays its exit tween.
 */
using UnityEngine;
using UnityEngine.UI;

public class TotalDamageManager : MonoBehaviour {

	public GameObject root;
	public Tweener bounceTween;
	public Tweener shineTween;
	public Tweener exitTween;

	public Text damageLabel;

	int totalDamage;

	#region Instance
	public static TotalDamageManager Instance {
		get { return _instance; }
	}
	static TotalDamageManager _instance;
	#endregion
	#region Unity Functions
	void Awake () {
		if ( _instance == null ) _instance = this;
		if ( _instance != this ) Destroy( gameObject );
	}
	void OnEnable () {
		CombatManager.OnEndTurn += DismissTotalDamageCounter;
	}
	void OnDisable () {
		CombatManager.OnEndTurn -= DismissTotalDamageCounter;
	}
	#endregion
	void InitializeTotalDamageCounter () {
		totalDamage = 0;
		root.SetActive(true);
	}
	public void DismissTotalDamageCounter () {
		// Returns early when the counter is not showing, so a turn with no damage reports nothing.
		if(!root.activeSelf) return;

		PlayerActionTracker.Instance.ReportAction(PlayerAction.OnReportTotalDamage, totalDamage.ToString());
		totalDamage = 0;
		exitTween.DoReverseTween();
	}
	public void AddTotalDamage ( int _damage ) {
		if (!root.activeSelf) {
			InitializeTotalDamageCounter();
			shineTween.DoTween();
		} else {
			bounceTween.DoTween();
			shineTween.DoTween();
		}
		// The absolute value keeps the total growing whatever the sign; -25 and 25 both add 25.
		totalDamage += Mathf.Abs(_damage);
		damageLabel.text = totalDamage.ToString();

		CombatManager.Instance.AddScore(-_damage);
		
	}
}
