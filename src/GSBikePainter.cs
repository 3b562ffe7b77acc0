using UnityEngine;

/// <summary>
/// Puts a paint's texture on every renderer of the bike.
/// </summary>
public class GSBikePainter : MonoBehaviour
{
	public void Paint(GSBikePaint paint)
	{
		if (paint == null)
			return;
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
			r.material.mainTexture = paint.Texture;
	}
}
