/*
 * Eases a RectTransform's y anchored position to a target while keeping x and z; ScrollTo cancels
 * any running scroll before starting a new one.
 */
using System.Collections;
using UnityEngine;

public class ShopScroller : MonoBehaviour {

	private static ShopScroller _instance;
	public static ShopScroller Instance {
		get { return _instance; }
	}

	[SerializeField] private RectTransform rect;
	[SerializeField] private float targetPos;

	private void Awake() {
		if (_instance == null) {
			_instance = this;
		}
		if (_instance != this) {
			Destroy(gameObject);
		}
	}

	[ContextMenu("Test Scroll")]
	public void TestScroll () {
		ScrollTo(targetPos);
	}

	public void ScrollTo (float pos) {
		targetPos = pos;
		StopAllCoroutines();
		StartCoroutine(ScrollRoutine());
	}

	private IEnumerator ScrollRoutine () {
		float time = 0.0f;
		// Each frame lerps from the current position with t = elapsed × 2, so the target is
		// reached at half a second; at one second the routine snaps there and StopAllCoroutines
		// ends the loop.
		var target = new Vector3(rect.anchoredPosition3D.x, targetPos, rect.anchoredPosition3D.z);
		for (; ; ) {
			// Delay the execution by a frame
			yield return null;
			if (time >= 1.0f) {
				this.rect.anchoredPosition3D = target;
				StopAllCoroutines();
			}
			else {
				time = time + RealTime.deltaTime;
				this.rect.anchoredPosition3D = Vector3.Lerp(rect.anchoredPosition3D, target, time * 2.0f);
			}
		}
	}
}
