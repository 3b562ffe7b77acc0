/*
 * A rate prompt where every choice returns to the main panel.
 */
using UnityEngine;

public class UIRate : MonoBehaviour
{
	public UIMenu main;
	public UIRate()
	{
	}
	
	void Start ()
	{
		useGUILayout = false;
	}
	
	private void RateNow()
	{
		UI.instance.RateNow();
		UI.instance.ShowPanel(main);
	}
	
	private void AskMeLater()
	{
		// Only this choice resets GSApp.LaunchCount to 0.
		GSApp.LaunchCount = 0;
		
		UI.instance.ShowPanel(main);
	}
	
	private void NoThanks()
	{
		UI.instance.ShowPanel(main);
	}
}
