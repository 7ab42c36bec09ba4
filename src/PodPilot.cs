/*
 * Loops a random left or right dance animation, making a new pick after 0 to 2.5 seconds while the
 * object is active.
 */
using UnityEngine;

public class PodPilot : MonoBehaviour
{
  public Animator anim;

  void Start()
  {
    Dance();     
  }

  void Dance()
  {
    if (gameObject.activeInHierarchy)
    {
      int randDir = UnityEngine.Random.Range(0, 2);

      if (randDir == 0)
      {
        anim.Play("LeftDance");
      }
      else
      {
        anim.Play("RightDance");
      }

      // Once the object is inactive the chain stops, and Start does not run again when it is
      // re-enabled.
      Invoke("Dance", UnityEngine.Random.Range(0.0f, 2.5f));
    }

  }
}
