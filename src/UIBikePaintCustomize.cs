/*
 * Inspector-only holder of a paint view template, the bike customize screen and a grid.
 */
using UnityEngine;

public class UIBikePaintCustomize : MonoBehaviour
{
    public UIBikePaintCustomizeView ViewSource;
    public UIBikeCustomize BikeCustomize;
    public UIGrid Grid;
}
