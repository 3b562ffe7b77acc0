/*
 * Message dialog whose Ok hides it, tells the UI to hide the message panel, then calls the
 * optional handler.
 */
using System;
using UnityEngine;

public class UIMessage : MonoBehaviour
{
	public UILabel title;

	public UILabel text;

	public UIPanel prev;

	public Action handler;

	protected void Ok()
	{
		base.gameObject.SetActive(false);
		UI.instance.HideMessagePanel();
		if (this.handler != null)
		{
			this.handler();
		}
	}
}
