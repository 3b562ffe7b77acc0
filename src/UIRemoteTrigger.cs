using UnityEngine;
using System.Collections;

/// <summary>
/// Fires fireMethod on target when a click or single touch raycast from cam hits this object's
/// collider.
/// </summary>
public class UIRemoteTrigger : MonoBehaviour 
{
	public GameObject target;
	public string fireMethod;
	public Camera cam;
	
	protected void Awake()
	{	
		useGUILayout = false;
	}
	
	protected void OnEnable()
	{
		StartCoroutine(checkTouch());
	}
	
	IEnumerator checkTouch()
	{
		while(true)
		{
			// While the target is inactive the frame's input is skipped.
			if(!target.activeInHierarchy)
			{
				yield return null;
				continue;
			}
			
			if (Input.GetMouseButtonUp(0)) 
			{
				handleInput(Input.mousePosition);
			}

			// A single touch fires once, when it ends, as the mouse does on release.
			if (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Ended)
			{
				handleInput(Input.touches[0].position);
			}

			yield return null;
		}
	}
	
	private void handleInput(Vector3 pos)
	{
		Ray touchRay = cam.ScreenPointToRay(pos);

		RaycastHit hit;
		Physics.Raycast(touchRay, out hit);

		// If the ray hits nothing, hit.collider is null and matches only when this object has no
		// collider.
		if (hit.collider == collider)
		{
			target.SendMessage(fireMethod);
		}
	}
}
