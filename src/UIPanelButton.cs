/*
 * Button that shows its target panel through the UI singleton when clicked.
 */
using UnityEngine;

public class UIPanelButton : MonoBehaviour
{
	public UIPanel target;

	protected void OnClick()
	{
		UI.instance.ShowPanel(this.target);
	}
}
