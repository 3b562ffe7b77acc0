/*
 * Runs the level-failed screen. Activate counts failures, plays the fail music and crowd sound,
 * starts a camera that follows the rider, and on every third failure offers a purchase prompt
 * whose wording depends on an earlier purchase flag. It also picks between the normal buttons and
 * an invite panel, and the remaining methods restart from a checkpoint, start over, exit or open
 * upgrades. _failCount is kept per level and only rises in shadow races, while failCount counts
 * every activation.
 */
using System.Collections;
using UnityEngine;

public partial class UIFail : MonoBehaviour
{
    /// <summary>
    /// Reset to 0 whenever Activate sees a loaded level different from _failLevel.
    /// </summary>
    private static int _failCount = 0;

    public AudioClip music;
    public AudioClip[] crowd;
    public UIButton restart;
    public UIPanel game;
    public UIPanel menu;
    public UIButton videoShare;
    public Transform target;
    public UIPanel upgradePanel;
    
    /// <summary>
    /// True while a purchase prompt is pending; an Activate during that time skips the prompt and
    /// clears the flag.
    /// </summary>
    private bool isShowingBuy150K = false;
    private static int failCount = 0; // count of fail, with picking up the coin option
    
    [SerializeField]
    private GameObject _buttons, _invite;

    static string _failLevel = null;
    public void Activate()
    {
        if (_failLevel != Application.loadedLevelName)
        {
            _failLevel = Application.loadedLevelName;
            _failCount = 0;
        }
        if (GSApp.isPlayingAgainstShadow)
        {
            _failCount++;
            print("!!!!! fail count is " + _failCount);
        }
        failCount++;
        print("!!!!!!!!!!!!!!!! Active failUI , fail count is " + failCount);
        Music.PlayMusic(this.music);
        SfxQueue.PlayClipAtPoint(this.crowd, this.target.transform.position);
        
        // Restart is offered only when checkpoint data exists; Restart reloads and keeps it, while
        // StartOver clears it first.
        this.restart.gameObject.SetActive(GSRideController.checkpointData != null);
        StartCoroutine(this.updateCamera(this.target));
        
        if (!isShowingBuy150K)
        {
            isShowingBuy150K = true;
            // A prompt appears when failCount is a multiple of 3. Answering lowers it by one, so
            // after the third failure and an answer it is 2, and the next failure brings it back
            // to 3 and shows a prompt again.
            if (failCount%3 == 0 && !GSApp.didUserBuyNorway)
            {
                UI.instance.Quest(
                    string.Empty,
                    Localizator.Get(LocalizatorStrings.advice10),
                    delegate(bool res)
                        {
                            isShowingBuy150K = false;
                            --failCount;
                            if (res)
                            {
                                CmBillingAndroid.Instance.DoBilling (true, false, "001", "CMBillingLevels","OnBillingResult");
                            }
                        }, false);
            }
            else if (failCount%3 == 0 && GSApp.didUserBuyNorway)
            {
                UI.instance.Quest(
                    string.Empty,
                    Localizator.Get(LocalizatorStrings.advice9),
                    delegate(bool res)
                    {
                        isShowingBuy150K = false;
                        --failCount;
                        if (res)
                        {
                            CmBillingAndroid.Instance.DoBilling(true, true, "010", "CMBilling",
                                                                          "OnBillingResult");
                        }
                    }, false);
            }
        }
        else
        {
            isShowingBuy150K = false;
        }

        if (showInvite())
        {
            _buttons.gameObject.SetActive(false);
            _invite.gameObject.SetActive(true);
        }
        else
        {
            _buttons.gameObject.SetActive(true);
            _invite.gameObject.SetActive(false);
        }
	}

    bool showInvite()
    {
        print("!!!!! show invite lunch count " + GSApp.TotalLaunches);
        // The invite replaces the buttons only when the launch count is a multiple of 3,
        // IsCurrentBikeIsCoolest is false, and this level's shadow-race fail count is a positive
        // multiple of 8, such as 8 or 16.
        if (GSApp.TotalLaunches%3 == 0 && !GSApp.IsCurrentBikeIsCoolest() && _failCount > 0 && _failCount%8 == 0)
        {
            return true;
        }
        return false;
    }

    void SkipInvite()
    {
        _buttons.gameObject.SetActive(true);
        _invite.gameObject.SetActive(false);
    }

    protected void OnDisable()
    {
        // Stops the camera-follow coroutine, whose loop otherwise keeps running as long as the
        // camera and target exist.
        base.StopAllCoroutines();
    }

	public void Restart()
	{
        UI.instance.ReloadLevel();
	}

    public void StartOver()
    {
        GSRideController.checkpointData = null;
        UI.instance.ReloadLevel();
    }

	public void Exit()
	{
        Messenger.Invoke("OnForceLevelExit");
        GSRideController.checkpointData = null;
        UI.instance.LoadMainMenu();
	}

	/// <summary>
	/// Each fixed step eases the camera toward a point offset by (3, 2, 0) from the target and
	/// turns it to face the target with an extra 25° yaw; the position factor Time.fixedDeltaTime *
	/// 3 is 0.06 at the default 0.02 s step.
	/// </summary>
	private IEnumerator updateCamera(Transform target)
	{
		Vector3 offset = new Vector3(3f, 2f, 0f);
		Camera mainCamera = Camera.main;
		Transform cameraTransform = mainCamera.transform;
		Quaternion rot = Quaternion.AngleAxis(25f, Vector3.up);
		while (cameraTransform && target)
		{
			Vector3 newPos = target.position + offset;
			cameraTransform.position = Vector3.Lerp(cameraTransform.position, newPos, Time.fixedDeltaTime * 3);
			Quaternion newRot = Quaternion.LookRotation(target.position - cameraTransform.position) * rot;
			cameraTransform.rotation = Quaternion.Lerp(cameraTransform.rotation, newRot, Time.fixedDeltaTime);
			yield return new WaitForFixedUpdate();
		}
	}
    
    void Upgrade(){
        GSRideController.checkpointData = null;
        // The current level is captured before the upgrade screen opens, and the callback reloads
        // it from scratch because the checkpoint was cleared.
        LevelInfo levelInfo = UI.CurrentLevel;
        UI.instance.uprgade.Callback = 
            delegate{
                UI.instance.LoadLevel(levelInfo);
            };
        UI.instance.ShowUpgrade();
    }
    
    void VideoShare(){
    }
}
