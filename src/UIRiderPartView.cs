/*
 * A shop tile for one rider part: UpdateView redraws the price, icon, worn marker, lock and
 * background from the item, and a click passes the item to a parent UICustomize.
 */
using UnityEngine;

public class UIRiderPartView : MonoBehaviour 
{
	public GSRiderPart item;
	public UILabel price;
	public UITexture icon;
	public UISprite current;
	public UISprite background;
	public UISprite Locked;
	public bool selected = false;
	private Material mat;

	public void UpdateView()
	{
		if(!item.IsBought)
		{
			// The price shows only for items not yet bought.
			price.text = item.price.ToString();
		}
		else
		{
			price.text = string.Empty;
		}
		
		// Icon material is cloned once so setting the texture does not change the shared material
		// used by other views.
		if (!mat)
			mat = ComponentUtils.Clone<Material>(icon.material);
		mat.mainTexture = item.icon;
		icon.material = mat;
		current.gameObject.SetActive(item.IsWeared);
		
		// The lock icon is updated only for items that have an unlock component.
		if(item.UnlockComponent)
		{
			Locked.gameObject.SetActive(!item.UnlockComponent.Unlock.IsUnlocked);
		}
		
		// Brightness ranks the state: selected is white, bought is 0.6 grey, and anything else is
		// 0.3 grey.
		if(selected)
		{
			background.color = new Color(1, 1, 1, 1);
		}
		else if(item.IsBought)
		{
			background.color = new Color(0.6f, 0.6f, 0.6f, 1f);
		}
		else
		{
			background.color = new Color(0.3f, 0.3f, 0.3f, 1f);
		}

	}

	private void OnClick()
	{
		ComponentUtils.GetParentComponent<UICustomize>(this).ItemSelected(item);
	}
}
