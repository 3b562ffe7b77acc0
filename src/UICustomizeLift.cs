/*
 * Marker component that UICustomize finds in the scene to reach the lift animation.
 */
using UnityEngine;

public class UICustomizeLift : MonoBehaviour
{
    public UICustomizeLift()
    {
    }
}
