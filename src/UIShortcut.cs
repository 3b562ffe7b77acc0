/*
 * Pressing the shortcut key sends fireMethod to this GameObject; by default, Escape sends OnClick.
 */
using UnityEngine;

public class UIShortcut : MonoBehaviour 
{
	public KeyCode shortcut = KeyCode.Escape;
	public string fireMethod = "OnClick";
	
	void Update()
	{
		if(Input.GetKeyDown(shortcut))
		{
			gameObject.SendMessage(fireMethod);
		}
	}
}
