/*
 * A yes/no dialog that returns to prev and then calls handler with the answer.
 */
using System;
using UnityEngine;

public class UIQuestion : MonoBehaviour
{
	public Action<bool> handler;
	public UILabel title;
	public UILabel text;
	public UIPanel prev;
	public bool dontCloseOnAgree = false;
	
	public void Yes()
	{
		press(true);
	}
	
	public void No()
	{
		press(false);
	}
	
	private void press(bool res)
	{
		// The dialog stays open only on Yes, and only when dontCloseOnAgree is set.
		if(!dontCloseOnAgree || !res) UI.instance.ShowPanel(prev);
		if(handler != null) handler(res);
	}
}
