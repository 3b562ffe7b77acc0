/*
 * Fail panel fields plus a fade coroutine. When sound is enabled, the coroutine lowers the audio
 * listener volume linearly from 1 toward 0 over five seconds, so it reads 0.6 after two seconds.
 */
using System.Collections;
using UnityEngine;

public partial class UIFail : MonoBehaviour
{
	public AudioClip[] goods;

	public AudioClip[] bads;

    [HideInInspector]
    public GSRideController controller;

	public UILabel title;

    private IEnumerator fade()
    {
        float time = 0f;
        while (time < 5f)
        {
            if (UserPrefs.Get(UserPrefs.Options.Sound))
            {
                AudioListener.volume = 1f - (time / 5f);
            }
            yield return new WaitForEndOfFrame();
            time += Time.deltaTime;
        }
        yield break;
    }
}
