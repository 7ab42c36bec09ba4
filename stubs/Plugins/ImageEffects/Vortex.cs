// Stands in for the Standard Assets Vortex image effect (UnityStandardAssets.ImageEffects): its settings as plain state, nothing drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Vortex : MonoBehaviour
	{
		public Vector2 radius = new Vector2(0.4f, 0.4f);
		public float angle = 50;
		public Vector2 center = new Vector2(0.5f, 0.5f);
	}
}
