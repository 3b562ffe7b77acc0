/*
 * One paint tile in the bike shop. UpdateView, called by LoadPaints after the paint is assigned,
 * fills the price, icon, lock badge and background tint, and a click passes the paint to the
 * parent UIBikeCustomize's PaintSelected.
 */
using UnityEngine;

public class UIBikePaintCustomizeView : MonoBehaviour
{
    public GSBikePaint BikePaint;
    public UILabel Price;
    public UITexture Icon;
    public UISlicedSprite Background;
    public UITexture Locked;

    public void UpdateView()
    {
        if (!BikePaint.IsBought)
        {
            Price.text = "$" + BikePaint.Price;
        }
        else
        {
            Price.text = string.Empty;
        }

        // The icon material is cloned before its texture is set, so changing this tile's texture
        // leaves other users of the source material alone.
        Material mat = ComponentUtils.Clone<Material>(Icon.material);
        mat.name = "CloneMaterial";
        mat.mainTexture = BikePaint.Icon;
        Icon.material = mat;
        // The lock badge is set only when the paint has an unlock component; otherwise it keeps
        // its prefab state.
        if (BikePaint.UnlockComponent)
        {
            this.Locked.gameObject.SetActive(!BikePaint.UnlockComponent.Unlock.IsUnlocked);
        }

        // Owned paints get a translucent white background and unowned ones a translucent black
        // one.
        if (BikePaint.IsBought)
        {
            Background.color = new Color(1, 1, 1, 0.5f);
        }
        else
        {
            Background.color = new Color(0, 0, 0, 0.5f);
        }
    }

    void OnClick()
    {
        ComponentUtils.GetParentComponent<UIBikeCustomize>(this).PaintSelected(BikePaint);
    }
}
