/*
 * Shop row for a rider part. UpdateView shows the title, price, icon and whichever of the buy and
 * sell buttons the item allows. Buy and Sell change money and ownership, then send ItemChanged up
 * the hierarchy.
 */
using UnityEngine;

public class UIItemView : MonoBehaviour
{
    public GSRiderPart item;

    public UIAtlas atlas;

    public UILabel title;

    public UILabel price;

    public UISprite icon;

    public UIButton buy;

    public UIButton sell;

    private void Start()
	{
		base.useGUILayout = false;
		this.UpdateView();
	}

	private void UpdateView()
	{
		if (this.item != null)
		{
			this.title.text = this.item.title;
			int shownPrice = this.item.price;
			// Owned items show half price, which is what Sell credits; for example price 101 shows 50.
			if (this.item.IsBought)
			{
				shownPrice = this.item.price / 2;
			}
			// A price of zero or less leaves the label empty.
			if (shownPrice > 0)
			{
				this.price.text = shownPrice.ToString();
			}
			else
			{
				this.price.text = string.Empty;
			}
			this.icon.atlas = this.atlas;
			this.icon.spriteName = this.item.gameObject.name;
			this.sell.gameObject.SetActive(this.item.CanSell());
			this.buy.gameObject.SetActive(this.item.CanBuy());
		}
	}

	private void Sell()
	{
		if (this.item.CanSell())
		{
			// The sale happens only inside the confirmation callback, and it credits BackPrice.
			UI.instance.Quest(string.Empty, Localizator.Get(LocalizatorStrings.SellItemRequest), delegate()
			{
				GSApp.Moneys += this.item.BackPrice;
				this.item.IsBought = false;
				base.SendMessageUpwards("ItemChanged", SendMessageOptions.DontRequireReceiver);
			}, false);
		}
	}

	private void Buy()
	{
		if (this.item.CanBuy())
		{
			// With too little money, the player is offered more coins instead; ItemChanged is
			// still sent in both branches.
			if (GSApp.Moneys < this.item.price)
			{
				UI.instance.Quest(string.Empty, Localizator.Get(LocalizatorStrings.BuyMoreCoinsRequest), delegate()
				{
					UI.instance.GetMoreCoins();
				}, false);
			}
			else
			{
				GSApp.Moneys -= this.item.price;
				this.item.IsBought = true;
			}
			base.SendMessageUpwards("ItemChanged", SendMessageOptions.DontRequireReceiver);
		}
	}

	private void Wear()
	{
		// Hands the item to the nearest UICustomize parent.
		ComponentUtils.GetParentComponent<UICustomize>(this).ItemSelected(this.item);
	}
}
