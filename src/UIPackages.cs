/*
 * Package list. Activate replaces the grid's tiles with one clone per product package and
 * repositions the grid. ItemClick passes the package to the level list. It then opens the levels
 * or the bike customization when the package is available; otherwise it starts billing for the
 * package's unlock ID.
 */
using System;
using UnityEngine;

public class UIPackages : MonoBehaviour
{
    public UIPackageItem item;

    public UIGrid grid;

	public UIBikeCustomize BikeCustomize;

    public UILevels levels;

	protected void Activate()
    {
		foreach (UIButton oldButton in this.grid.GetComponentsInChildren<UIButton>())
		{
            DestroyImmediate(oldButton.gameObject);
		}
		foreach (PackageInfo info in ProductInfo.Instance.packages)
        {
            UIPackageItem packageItem = ComponentUtils.Clone(this.item);
            packageItem.info = info;
            packageItem.transform.parent = this.grid.transform;
            packageItem.transform.localPosition = Vector3.zero;
            packageItem.transform.localScale = Vector3.one;
		}
        this.grid.Reposition();
    }

    public void ItemClick(PackageInfo info)
    {
        this.levels.package = info;

        //menu处理计费001
        if (info.IsBought || info.unlock.cmID == "001")
        {
            //menu处理计费001
            if (info.unlock.cmID == "001")
            {
                // A package whose unlock ID is "001" counts as playable without a purchase; its
                // unlock is marked bought here and the playing flag is set.
                GSApp.IsPlayingNorway = true;
                info.unlock.IsBought = true;
            }
            else
            {
                GSApp.IsPlayingNorway = false;
            }

			// Without that bike, bike customization opens first, flagged as opened from package
			// selection.
			if (GSApp.IsCoolestBikeBought())
			{
				UI.instance.ShowPanel(this.levels);
			}
			else
			{
				this.BikeCustomize.OpenFromPackageSelect = true;
				UI.instance.ShowBikeCustomization(false);
			}
        }
        else
        {
            CmBillingAndroid.Instance.DoBilling(true, false, info.unlock.cmID, "CMBillingLevels", "OnBillingResult");
        }
    }
}
