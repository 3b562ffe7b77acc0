/*
 * A tutorial hint that destroys itself if a tutorial was ever shown, or, for accelerometerOnly
 * hints, if accelerometer control is off. Otherwise it waits for a "RemoveTutorial" message.
 */
using UnityEngine;

public class UITutorial : MonoBehaviour 
{
	public bool accelerometerOnly;
	public bool affectedByButtonSize;
	
	private void OnEnable()
	{
		if(GSApp.HasEverTutorialShow)
		{
			Destroy(gameObject);
			return;
		}

		if(affectedByButtonSize && UserPrefs.Get(UserPrefs.Options.LargeButton))
		{
			transform.localScale = Vector3.one * 0.75f;
		}

		bool accelerometer = UserPrefs.Get(UserPrefs.Options.Accelerometer);
		if(accelerometerOnly && !accelerometer)
		{
			Destroy(gameObject);
			return;
		}

		Messenger.AddListener("RemoveTutorial", DestroyTutorial);
	}

	private void OnDisable()
	{
		Messenger.RemoveListener("RemoveTutorial", DestroyTutorial);
	}

	private void DestroyTutorial()
	{
		Destroy(gameObject);
		// Setting this flag makes later OnEnable calls destroy hints straight away.
		GSApp.HasEverTutorialShow = true;
	}
}
