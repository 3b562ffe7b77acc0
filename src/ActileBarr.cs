/*
 * Destroys the object assigned to barBar when any collider enters this object's trigger.
 */
using UnityEngine;
public class ActileBarr : MonoBehaviour
{

  public GameObject barBar;

  private void OnTriggerEnter(Collider other)
  {
    // Unity treats an unassigned or already destroyed object as false, so a second trigger entry
    // does nothing.
    if (barBar)
    {
      Destroy(barBar);
    }
  }
}
