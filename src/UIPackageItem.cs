/*
 * Package tile. Start fills the title, image, colour and total score from info, which must be set
 * before Start runs. A score of zero or less shows a dash. Clicks go to the nearest UIPackages.
 */
using UnityEngine;

public class UIPackageItem : MonoBehaviour
{
    [HideInInspector]
    public PackageInfo info;

    public UILabel title;

	public UISlicedSprite image;

    public UISlicedSprite background;

	public UILabel scores;

	protected void Start()
	{
		this.title.text = Localizator.Get(this.info.title);
		this.image.spriteName = this.info.spriteName;
		this.background.color = this.info.packageColor;
		int totalScores = this.info.CalculateScores();
		if (totalScores > 0)
		{
			this.scores.text = totalScores.ToString("#,##0");
		}
		else
		{
			this.scores.text = "-";
		}
	}

	protected void OnClick()
	{
		ComponentUtils.GetParentComponent<UIPackages>(this).ItemClick(this.info);
	}
}
