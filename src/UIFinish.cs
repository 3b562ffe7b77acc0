/*
 * Drives the level-finish screen. Activate clears the shared checkpoint data, restores normal time
 * scale, starts the finish music and launches the animate coroutine. That coroutine resets the
 * labels and the star and cup sprites, drops the assigned controller, then runs its steps one
 * after another: time, distance points and coins count up, stars light, then scores and total
 * money count up. Exit, Restart, Next, Shop and Upgrade each clear the static checkpoint data
 * before handing navigation to the UI singleton.
 */
using System.Collections;
using UnityEngine;

public class UIFinish : MonoBehaviour
{
    public UIPanel game;

    public UIPanel menu;

    public AudioClip music;

	public AudioClip[] goods;

	public AudioClip[] bads;

    public GSRideController controller;

    public UILabel time;

    public UILabel points;

    public UILabel scores;

    public UILabel coins;

    public UILabel moneys;

    public UISlicedSprite[] stars;

    public UISlicedSprite cup;

    public UILabel rank;

	public UIAdvice advice;

    private Vector3 position;

	public UIButton videoShare;

    public void Activate()
    {
        GSRideController.checkpointData = null;
		Time.timeScale = 1f;
		Music.PlayMusic(this.music);
		LevelInfo currentLevel = UI.CurrentLevel;
		advice.currentLevel = currentLevel;
        if (ProductInfo.Instance.IsShowAd)
        {
            rank.text = Localizator.Get(LocalizatorStrings.Finish);
        }
        else
        {
            rank.text = string.Empty;
        }

		base.StartCoroutine(this.animate());
        GSRideController.checkpointData = null;
    }

	public void Exit()
	{
        GSRideController.checkpointData = null;
		UI.instance.LoadMainMenu();
	}

	public void Restart()
	{
		GSRideController.checkpointData = null;
		UI.instance.ReloadLevel();
	}

    public void Next()
    {
        GSRideController.checkpointData = null;
		// When the advice panel reports something to show, it is shown instead and the next-level
		// check is skipped.
		if (advice.Check())
		{
			UI.instance.ShowPanel(advice);
		}
		else
		{
			UI.instance.CheckNextLevel(UI.CurrentLevel);
		}
    }

    private IEnumerator animate()
    {
        this.time.text = 0.ToString("#,##0.00");
        this.points.text = "0";
        this.scores.text = "0";
        this.coins.text = "0";
        this.moneys.text = "0";
        this.position = Camera.main.transform.position + Vector3.up * 5f;
        // Later steps read results through the static GSRideController.instance, not through this
        // field, which is nulled here.
        Destroy(this.controller);
		this.controller = null;
        foreach (UISlicedSprite star in this.stars)
        {
            star.spriteName = "star_no";
        }
        this.cup.spriteName = "cup_no";
        // Each yield on StartCoroutine waits for the nested coroutine to finish, so the counters
        // run in sequence rather than together.
        yield return base.StartCoroutine(this.animateState());
        yield return base.StartCoroutine(this.animateTextValue(this.time, GSRideController.instance.distanceTime, "{0:#,##0.00}", 1f, 0f));
        yield return base.StartCoroutine(this.animateTextValue(this.points, GSRideController.instance.distancePoints, "{0:#,##0}", 1f, 0f));
        yield return base.StartCoroutine(this.animateTextValue(this.coins, GSRideController.instance.Coins, "{0:#,##0}", 1f, 0f));
        yield return base.StartCoroutine(this.animateStars());
        yield return base.StartCoroutine(this.animateTextValue(this.scores, ProductInfo.Instance.CalculateScores(), "{0:#,##0}", 1f, 0f));
        yield return base.StartCoroutine(this.animateTextValue(this.moneys, GSApp.Moneys, "{0:#,##0}", 1f, 0f));
        yield break;
    }

    /// <summary>
    /// Waits a single frame before the counters start.
    /// </summary>
    private IEnumerator animateState()
    {
        yield return 0;
        yield break;
    }

    /// <summary>
    /// Each earned star, and the cup on a clear ride, lights up and then pauses 0.33 seconds.
    /// Unearned stars are set to off with no pause. The stars array needs at least three entries.
    /// </summary>
    private IEnumerator animateStars()
    {
        if (GSRideController.instance.distanceBonus.IsSet(GSBonusPositions.First))
        {
            this.stars[0].spriteName = "star_yes";
			yield return new WaitForSeconds(0.33f);
        }
        else
        {
            this.stars[0].spriteName = "star_no";
        }
        if (GSRideController.instance.distanceBonus.IsSet(GSBonusPositions.Second))
        {
			this.stars[1].spriteName = "star_yes";
			yield return new WaitForSeconds(0.33f);
        }
        else
        {
			this.stars[1].spriteName = "star_no";
        }
        if (GSRideController.instance.distanceBonus.IsSet(GSBonusPositions.Third))
        {
			this.stars[2].spriteName = "star_yes";
			yield return new WaitForSeconds(0.33f);
        }
        else
        {
			this.stars[2].spriteName = "star_no";
        }
        if (GSRideController.instance.distanceClear)
        {
			this.cup.spriteName = "cup_on";
			yield return new WaitForSeconds(0.33f);
        }
        yield break;
    }

    /// <summary>
    /// Counts a label from 0 to value by sampling Lerp each frame. With value 250 and duration 1,
    /// the label shows about 250 × 0.5 = 125 at half a second. The loop exits before time reaches
    /// duration, so the final line writes the exact value. A duration of zero or less skips the
    /// loop and writes the value at once.
    /// </summary>
    private IEnumerator animateTextValue(UILabel label, float value, string format, float duration, float delay = 0)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        float time = 0f;
        while (time < duration)
        {
            label.text = string.Format(format, Mathf.Lerp(0f, value, time / duration));
            yield return new WaitForEndOfFrame();
            time += Time.deltaTime;
        }
        label.text = string.Format(format, value);
        yield break;
    }

    private void Shop()
    {
        GSRideController.checkpointData = null;
        UI.instance.ShowCustomization(false);
    }

    private void Upgrade()
    {
        GSRideController.checkpointData = null;
        UI.instance.ShowUpgrade();
    }

	private void VideoShare()
	{
	}
}
