using System.Collections;
using UnityEngine;

public class UIFail : MonoBehaviour
{
    public UIPanel game;

    public UIPanel menu;

    public UnityEngine.AudioClip music;

	public UnityEngine.AudioClip[] goods;

	public UnityEngine.AudioClip[] bads;

    [HideInInspector]
    public Transform target;

    [HideInInspector]
    public GSRideController controller;

	public UILabel title;

	protected void Activate()
    {
        // Clearing checkpoint data makes the next load start from the beginning, not from a
        // checkpoint.
        GSRideController.checkpointData = null;

		// Time is set back to normal speed in case the ride slowed or paused it.
		UnityEngine.Time.timeScale = 1f;
		Music.PlayMusic(this.music);
	}

    private IEnumerator fade()
    {
        float time = 0f;
        while (time < 5f)
        {
            if (UserPrefs.Get(UserPrefs.Options.Sound))
            {
                // Fades master volume from 1 to 0 over 5 s, for example 0.5 at 2.5 s, only when
                // sound is enabled.
                AudioListener.volume = 1f - (time / 5f);
            }
            yield return new WaitForEndOfFrame();
            time += UnityEngine.Time.deltaTime;
        }
        yield break;
    }

    private void Exit()
    {
        GSRideController.checkpointData = null;
        UI.instance.LoadMainMenu();
    }

    private void Restart()
    {
        GSRideController.checkpointData = null;
        UI.instance.ReloadLevel();
    }
}
