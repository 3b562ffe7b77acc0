/*
 * Coin shop row. On Start, if an item is set, it shows the coin count with a localized word, the
 * icon and the bestseller badge; Buy starts the item's purchase with no callback.
 */
using UnityEngine;

public class UIInappView : MonoBehaviour
{
    public GSInappItem item;

    public UILabel title;

    public UILabel price;

    public UISprite icon;

	public UISprite badge;

    private void Start()
	{
		this.UpdateView();
	}

	private void UpdateView()
	{
		if (this.item != null)
		{
			this.title.text = string.Format("{0}\n{1}", this.item.countNumber, Localizator.Get(LocalizatorStrings.Coins_iap));
			this.icon.spriteName = this.item.spritename;
			this.badge.gameObject.SetActive(this.item.isBestseller);
		}
	}

	private void Buy()
    {
        this.item.Purchase(null);
    }
}
