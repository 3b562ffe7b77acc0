/*
 * Coin shop panel. Activate broadcasts UpdateView, destroys the previous item views in the grid,
 * clones one view per in-app item not marked hideInShop, and repositions the grid. The money label
 * refreshes on each MoneysChanged message while the panel is enabled.
 */
using UnityEngine;

public class UIInapp : MonoBehaviour
{
	public UIInappView viewSource;

	public Transform freeButtonSource;

	public UIGrid grid;

	public UILabel moneysLabel;

	public GameObject back;

	public GameObject earnForFree;

	private void OnEnable()
	{
		Messenger.AddListener("MoneysChanged", this.moneysChanged);
	}

	private void OnDisable()
	{
		Messenger.RemoveListener("MoneysChanged", this.moneysChanged);
	}

	private void moneysChanged()
	{
		this.UpdateView();
	}

	private void Activate()
	{
		base.gameObject.BroadcastMessage("UpdateView");
		foreach (UIInappView oldView in this.grid.GetComponentsInChildren<UIInappView>())
		{
            DestroyImmediate(oldView.gameObject);
		}
		int orderNumber = 0;
		foreach (GSInappItem item in ProductInfo.Instance.inappItems)
		{
			if (item.hideInShop)
			{
				continue;
			}
			orderNumber++;
			UIInappView view = ComponentUtils.Clone(this.viewSource);
			view.item = item;
			// The prefix is the two-digit visible order, such as "03", counted over shown items
			// only, so hidden items leave no gap.
			view.name = string.Format("{0,2:00} {1}", orderNumber, view.name);
			view.transform.parent = this.grid.transform;
			view.transform.localScale = Vector3.one;
			view.transform.localPosition = Vector3.zero;
			view.transform.localRotation = Quaternion.identity;
		}
		this.earnForFree.gameObject.SetActive(false);
		this.grid.Reposition();
	}

	private void UpdateView()
	{
		this.moneysLabel.text = GSApp.Moneys.ToString();
	}

	private void Back()
	{
		UI.instance.ShowPanel(this.back);
	}

	protected void EarnForFree()
	{
	}

	private void GetMoreCoins()
	{
		UI.instance.GetMoreCoins();
	}
}
