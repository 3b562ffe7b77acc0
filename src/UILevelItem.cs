/*
 * Level tile that UpdateItem fills from its LevelInfo. It shows a one-based number, best time and
 * points or a dash when none is recorded, three star sprites from the bonus flags, the package
 * colour, the cup state and the lock markers. A click forwards the level to the nearest UILevels
 * parent.
 */
using UnityEngine;

public class UILevelItem : MonoBehaviour
{
    public LevelInfo info;

    public UILabel title;

    public UILabel time;

    public UILabel points;

    public UISlicedSprite locking;

    public UISlicedSprite pay;

    public UISlicedSprite background;

	public GameObject passed;

    public UISlicedSprite[] stars;

    public UISlicedSprite cup;

    public void UpdateItem()
    {
        // index is zero-based, so index 0 shows as 1.
        this.title.text = (info.index + 1).ToString();

        // Zero means no record, so the label shows a dash; otherwise a time of 1234.5 shows as
        // 1,234.50.
        if (this.info.BestTime > 0f)
        {
            this.time.text = this.info.BestTime.ToString("#,##0.00");
        }
        else
        {
            this.time.text = "-";
        }
        if (this.info.BestPoints > 0)
        {
            this.points.text = this.info.BestPoints.ToString("#,##0");
        }
        else
        {
            this.points.text = "-";
        }
        if (this.info.Stars.IsSet(GSBonusPositions.First))
        {
            this.stars[0].spriteName = "star_yes";
        }
        else
        {
            this.stars[0].spriteName = "star_no";
        }
        if (this.info.Stars.IsSet(GSBonusPositions.Second))
        {
            this.stars[1].spriteName = "star_yes";
        }
        else
        {
            this.stars[1].spriteName = "star_no";
        }
        if (this.info.Stars.IsSet(GSBonusPositions.Third))
        {
            this.stars[2].spriteName = "star_yes";
        }
        else
        {
            this.stars[2].spriteName = "star_no";
        }

        this.background.color = info.package.packageColor;

        if (this.info.IsClearVictory)
        {
            this.cup.spriteName = "cup_on";
        }
        else
        {
            this.cup.spriteName = "cup_no";
        }

        // The pay marker is hidden in every branch, and the lock shows unless the level is both
        // bought and playable.
        if (!this.info.IsBought)
        {
            this.pay.gameObject.SetActive(false);
            this.locking.gameObject.SetActive(true);
        }
        else
        {
            if (!this.info.CanPlay)
            {
                this.pay.gameObject.SetActive(false);
                this.locking.gameObject.SetActive(true);
            }
            else
            {
                this.pay.gameObject.SetActive(false);
                this.locking.gameObject.SetActive(false);
            }
        }

		// passed is visible exactly when the lock is hidden.
		passed.SetActive(this.info.CanPlay && this.info.IsBought);
    }

    protected void OnClick()
    {
        ComponentUtils.GetParentComponent<UILevels>(this).ItemClick(this.info);
    }
}
