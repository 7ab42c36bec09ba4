/*
 * Animates one RectTransform's vertical anchored position toward a target, keeping x and z.
 * ScrollTo stops any running scroll before starting a new one, so only the latest target is
 * followed.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine;

public class HeroPanelScroller : MonoBehaviour
{
	private static HeroPanelScroller _instance;

	[SerializeField]
	private RectTransform rect;

	[SerializeField]
	private float targetPos;

	public static HeroPanelScroller Instance
	{
		get
		{
			return _instance;
		}
	}

	private void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		if (_instance != this)
		{
			Object.Destroy(base.gameObject);
		}
	}

	[ContextMenu("Test Scroll")]
	public void TestScroll()
	{
		ScrollTo(targetPos);
	}

	public void ScrollTo(float pos)
	{
		targetPos = pos;
		StopAllCoroutines();
		StartCoroutine(ScrollRoutine());
	}

	private IEnumerator ScrollRoutine()
	{
		float time = 0f;
		Vector3 target = new Vector3(rect.anchoredPosition3D.x, targetPos, rect.anchoredPosition3D.z);
		while (true)
		{
			yield return null;
			if (time >= 1f)
			{
				rect.anchoredPosition3D = target;
				StopAllCoroutines();
				break;
			}
			time += RealTime.deltaTime;
			// Each step lerps from the current position; Lerp clamps time * 2, so the target is
			// reached at time 0.5 and set exactly once time reaches 1.
			rect.anchoredPosition3D = Vector3.Lerp(rect.anchoredPosition3D, target, time * 2f);
		}
	}
}
