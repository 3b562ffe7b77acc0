/*
 * Info panel; Support opens the product's support URL.
 */
using UnityEngine;

public class UIInfo : MonoBehaviour
{
	private void Start()
	{
		base.useGUILayout = false;
	}

	private void Support()
	{
		Application.OpenURL(ProductInfo.Instance.supportUrl);
	}
}
