/*
 * In-game HUD that also acts as the ride controller's input source. Activate sets itself as
 * GSRideController.instance's input, caches a UIButtonTrigger for each control button, and answers
 * the IGSInput queries from their pressed flags. It arranges the controls from user preferences
 * and screen size. It then starts two polling coroutines that refresh the time label and the
 * progress bar until the controller reference is null. Fail and finish messages arrive through the
 * Messenger while the HUD is enabled. Their handlers only store a deferred action, which Update
 * runs once to show the matching panel.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIGame : MonoBehaviour, IGSInput
{
	public UIButton jump;

	public UIButton tiltLeft;

	public UIButton tiltRight;

	public UIButton throttle;

	public UIButton brake;

	public UILabel time;

	public UILabel coinLabel;

	public Transform LeftButtons;

	public Transform RightButtons;

	public UIProgress progress;

	private GSRideController controller;

	public UIFail fail;

	public UIFinish finish;
	
	public UIPause PausePanel;
	
	public Transform JumpPosAccel;

	public Transform JumpPosButtons;

	public Transform[] scaleable;

	private Action updateHandler;

	private UIButtonTrigger throttleTrigger;

	private UIButtonTrigger brakeTrigger;

	private UIButtonTrigger tiltRightTrigger;

	private UIButtonTrigger tiltLeftTrigger;

	private UIButtonTrigger jumpTrigger;

    private Vector3 plusCoinOrg;

    /// <summary>
    /// These read the cached triggers, so Activate must have run first; before that the trigger
    /// fields are null.
    /// </summary>
    bool IGSInput.IsThrottlePressed()
	{
		return this.throttleTrigger.pressed;
	}

	bool IGSInput.IsBrakePressed()
	{
		return this.brakeTrigger.pressed;
	}

	bool IGSInput.IsJumpPressed()
	{
		return this.jumpTrigger.pressed;
	}

	bool IGSInput.IsTiltLeftPressed()
	{
		return this.tiltLeftTrigger.pressed;
	}

	bool IGSInput.IsTiltRightPressed()
	{
		return this.tiltRightTrigger.pressed;
	}

	protected void Activate()
	{
		// With large buttons on, both button groups scale by 1.25; otherwise they keep unit scale.
		Vector3 buttonScale = (!UserPrefs.Get(UserPrefs.Options.LargeButton)) ? Vector3.one : (Vector3.one * 1.25f);
        this.RightButtons.localScale = buttonScale;
        this.LeftButtons.localScale = buttonScale;
		this.controller = GSRideController.instance;
		this.controller.input = this;
		this.coinLabel.text = this.controller.Coins.ToString();
		this.throttleTrigger = this.throttle.GetComponent<UIButtonTrigger>();
		this.throttleTrigger.pressed = false;
		this.brakeTrigger = this.brake.GetComponent<UIButtonTrigger>();
		this.brakeTrigger.pressed = false;
		this.tiltRightTrigger = this.tiltRight.GetComponent<UIButtonTrigger>();
		this.tiltRightTrigger.pressed = false;
		this.tiltLeftTrigger = this.tiltLeft.GetComponent<UIButtonTrigger>();
		this.tiltLeftTrigger.pressed = false;
		this.jumpTrigger = this.jump.GetComponent<UIButtonTrigger>();
		this.jumpTrigger.pressed = false;
		// Accelerometer steering hides the tilt buttons and moves jump to the accelerometer layout
		// spot.
		if (UserPrefs.Get(UserPrefs.Options.Accelerometer))
		{
			this.tiltLeftTrigger.gameObject.SetActive(false);
			this.tiltRightTrigger.gameObject.SetActive(false);
			this.jump.transform.localPosition = this.JumpPosAccel.localPosition;
		}
		else
		{
			this.tiltLeftTrigger.gameObject.SetActive(true);
			this.tiltRightTrigger.gameObject.SetActive(true);
			this.jump.transform.localPosition = this.JumpPosButtons.localPosition;
		}
		// This compares screen width in inches against 7. For example, 1536 pixels at 200 dpi
		// gives 7.68, so the scaleable controls shrink to 0.8.
		if (Screen.width / Screen.dpi > 7f)
		{
			foreach (Transform control in this.scaleable)
			{
				control.localScale = Vector3.one * 0.8f;
			}
		}
		this.progress.Initialize(this.controller.GetCheckpointPositions());
		base.StartCoroutine(this.updateText());
		base.StartCoroutine(this.updateProgress());
	}

	private void OnEnable()
	{
		Messenger<Transform>.AddListener("Fail", this.controllerFailed);
		Messenger<GSRideController>.AddListener("ControllerFinished", this.controllerFinished);
	}

	private void OnDisable()
	{
		Messenger<Transform>.RemoveListener("Fail", this.controllerFailed);
		Messenger<GSRideController>.RemoveListener("ControllerFinished", this.controllerFinished);
		// Stopping coroutines here also ends the polling loops and any coin animation while the
		// HUD is disabled.
		base.StopAllCoroutines();
	}

	private void Update()
	{
		// The action runs once and is cleared, so a message handled outside Update shows its panel
		// from the next Update call.
		if (this.updateHandler != null)
		{
			this.updateHandler();
			this.updateHandler = null;
		}
	}
	
	private void OnApplicationPause(bool isPaused)
	{
		if (isPaused)
		{	
			UI.instance.ShowPanel(this.PausePanel);
		}
	}

    public void ChangeCoinsLabel(int from, int to)
    {
        base.StartCoroutine(C_AnimateCoinsValue(from, to));
    }

	private IEnumerator updateText()
	{
		while (this.time != null && this.controller != null)
		{
			this.time.text = string.Format("{0:0.00}", this.controller.distanceTime);
			yield return new WaitForSeconds(0.2f);
		}
		yield break;
	}

	private IEnumerator updateProgress()
	{
		while (this.controller != null)
		{
			this.progress.UpdateProgress(this.controller.distanceProgress, this.controller.shadowProgress);
			yield return new WaitForSeconds(0.1f);
		}
		yield break;
	}

    /// <summary>
    /// Counts the coin label from one value to another over one second, flooring each step. For
    /// example, 10 to 20 shows 15 at half a second. The last line writes the exact end value.
    /// </summary>
    private IEnumerator C_AnimateCoinsValue(int from, int to)
    {
        float time = 0f;
        float duration = 1f;
        while (time < duration)
        {
            coinLabel.text = Mathf.FloorToInt(Mathf.Lerp(from, to, time / duration)).ToString();
            yield return new WaitForEndOfFrame();
            time += Time.deltaTime;
        }
        coinLabel.text = to.ToString();
    }

	private void controllerFailed(Transform target)
    {
        // A fail that arrives after the ride has finished is ignored, so the finish panel is not
        // replaced.
        if (!GSRideController.instance.IsFinished)
		{
			this.updateHandler = delegate
			{
				this.fail.target = target;
				UI.instance.ShowPanel(this.fail);
			};
		}
    }

	private void controllerFinished(GSRideController controller)
	{
		// A later message overwrites any action that Update has not run yet.
		this.updateHandler = delegate
		{
			this.finish.controller = controller;
			UI.instance.ShowPanel(this.finish);
		};
	}

	private void Restart()
	{
		// Restores normal time scale and full listener volume, which the fail fade lowers, before
		// reloading.
		Time.timeScale = 1f;
        AudioListener.volume = 1f;
        GSRideController.checkpointData = null;
		UI.instance.ReloadLevel();
	}
}
