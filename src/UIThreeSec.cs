/*
 * Adds an attention pulse to a UI element. Awake uses showCondition to decide whether the pulse
 * counts as already shown. While it is not shown, OnEnable plays the glow animation; OnDisable
 * restores the glow's alpha and scale and the element's own scale.
 */
using UnityEngine;
using System.Collections;

public class UIThreeSec : MonoBehaviour 
{
	public float ratio = 1.5f;
	public UIWidget glow;

	public ShowCondition showCondition;

	private bool shown = false;
	
	private Transform _transform;
	private float defaultAlpha;
	private Vector3 defaultScale;

	protected void Awake()
	{
		useGUILayout = false;

		_transform = transform;

		switch(showCondition)
		{
			case ShowCondition.facebookTip:
			{
				if(!GSApp.ShouldFacebookTipAppear)
				{
					shown = true;
				}
				break;
			}

			case ShowCondition.moneyTip:
			{
				if(!GSApp.ShouldAddMoreCoinsAppear)
				{
					shown = true;
				}
				break;
			}

			// Skipped when auto-connect is on. Otherwise it animates for the first 3 races and
			// then on every tenth race after that, such as 13 and 23 but not 14.
			case ShowCondition.fbOnFinish:
			{
				if (GSApp.FacebookAutoConnect) 
				{
					shown = true;
					break;
				}

				if (GSApp.TotalRaces <= 3) 
				{
					break;
				}

				if((GSApp.TotalRaces - 3) % 10 != 0)
				{
					shown = true;
					break;
				}

				break;
			}
			case ShowCondition.Default:
			{
				shown = false;
				break;
			}
		}

		// These defaults are captured before any animation runs, because fadeFromTo scales
		// relative to them.
		defaultAlpha = glow.alpha;
		defaultScale = glow.transform.localScale;
	}
	
	protected void OnEnable()
	{
		if(!shown)
		{
			StartCoroutine(animateGlow());
		}
		else
		{
			OnDisable();
		}
	}
	
	protected void OnDisable()
	{
		glow.alpha = defaultAlpha;
		glow.transform.localScale = defaultScale;
		
		gameObject.transform.localScale = Vector3.one;
	}
	
	private IEnumerator animateGlow()
	{
		yield return new WaitForSeconds(1f);

		Rotation rot = glow.gameObject.AddComponent<Rotation>();
		rot.localy = true;
		rot.speed = 45;
		rot.axis = new Vector3(0, 0, 1);
		// Marking it shown here stops later enables from replaying the animation.
		shown = true;

		// Plays five pulses, each growing to ratio in 0.2 s, shrinking back in 0.4 s, then resting
		// for 1 s.
		for(int i = 0; i < 5; i++)
		{
			yield return StartCoroutine(fadeFromTo(1, ratio, 0.2f));
			yield return StartCoroutine(fadeFromTo(ratio, 1, 0.4f));
			yield return new WaitForSeconds(1f);
		}
	}
	
	private IEnumerator fadeFromTo(float start, float end, float dur)
	{
		float time = 0;
        while(time < dur)
        {
			time += Time.deltaTime;
            glow.alpha = Mathf.Lerp(start * defaultAlpha, end * defaultAlpha, time/dur);
			glow.transform.localScale = defaultScale * Mathf.Lerp(start, end, time/dur);
			_transform.localScale = Vector3.one * Mathf.Lerp(start, end, time/dur);
			yield return null;
        }
		
        // Snaps the glow to its exact end values, while the element's own scale keeps its last
        // step.
        glow.alpha = Mathf.Lerp(start * defaultAlpha, end * defaultAlpha, 1);
		glow.transform.localScale = defaultScale * Mathf.Lerp(start, end, 1);
	}
}
