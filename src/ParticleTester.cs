/*
 * Bobs the object on a sine wave in y around offset, in edit mode too; x and z stay 0.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleTester : MonoBehaviour {

	public float amplitude = 1;
	public float frequency = 1;
	public float offset = 1;

	Vector3 pos = Vector3.zero;

	void Update()
	{
		pos.y = Mathf.Sin(Time.time * frequency) * amplitude + offset;
		transform.position = pos;
	}
}
