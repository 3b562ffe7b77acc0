/*
 * A splash screen that loads the main menu once more than 3 seconds have passed since Activate.
 */
using UnityEngine;

public class UISplash : MonoBehaviour
{
	private float startTime = 0;

	private void Activate()
	{
		print("!!!!!!!!!!! start UISplash");
		this.startTime = Time.time;
	}

	private void Update()
	{
		if(Time.time - startTime > 3f)
		{
			UI.instance.LoadMainMenu();
		}
		else
		{
			print("time passed is " + (Time.time - startTime));
		}
	}
}
