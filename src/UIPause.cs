/*
 * Runs the pause panel: Activate freezes game time and mutes audio, and Exit, Continue and Upgrade
 * restore both before moving on.
 */
using UnityEngine;

public class UIPause : MonoBehaviour
{
	public UIButton restart;
	public UIPanel menu;
	public UIPanel game;
	public UIButton videoShare;
	
	protected void Activate()
	{
		Time.timeScale = 0;
		AudioListener.volume = 0;
	}

	public void Exit()
	{
		Messenger.Invoke("OnForceLevelExit");
		GSRideController.checkpointData = null;
		Time.timeScale = 1;
		AudioListener.volume = 1;
		UI.instance.LoadMainMenu();
	}
	
	public void Restart()
	{
		GSRideController.instance.Restart();
	}
	
	public void Continue()
	{
		Time.timeScale = 1;
		AudioListener.volume = 1;
		UI.instance.ShowPanel(game);
	}
	
	private void Upgrade()
	{
		GSRideController.checkpointData = null;
		LevelInfo levelInfo = UI.CurrentLevel;
		// The level is captured now so that UIUpgrade's Back reloads it once the player leaves the
		// upgrade screen.
		UI.instance.uprgade.Callback = () => 
		{
			UI.instance.LoadLevel(levelInfo);
		};
		UI.instance.ShowUpgrade();
		Time.timeScale = 1;
		AudioListener.volume = 1;
	}
	
	private void VideoShare()
	{

	}
}
