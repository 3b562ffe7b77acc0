/*
 * A click passes this group to a parent UICustomize's GroupSelected.
 */
using UnityEngine;

public class UIRiderPartGroup : MonoBehaviour 
{
	public GSRiderPart.Group group;
	public UISprite splash;
	
	private void OnClick()
	{
		ComponentUtils.GetParentComponent<UICustomize>(this).GroupSelected(group);
	}
}
