/*
 * One bike entry: UpdateView, reached by the UpdateView broadcast, shows the title and a price,
 * and a click selects this bike in the parent UIBikeCustomize.
 */
using UnityEngine;

public class UIBikeView : MonoBehaviour
{
    public GSBike item;
    public UILabel price;
    public UILabel title;

    public UIWidget background;

    // Use this for initialization
    void Start()
    {
        useGUILayout = false;
    }

    void UpdateView()
    {
        // Free bikes (price 0 or less) and purchased ones show no price.
        if (item.price <= 0 || item.Purchased)
        {
            this.price.text = string.Empty;
        }
        else
        {
            this.price.text = "$" + item.price;
        }
        this.title.text = item.title;
    }

    void OnClick()
    {
        ComponentUtils.GetParentComponent<UIBikeCustomize>(this).BikeSelected(item);
    }
}
