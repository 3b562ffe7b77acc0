/*
 * Per-panel settings; Awake turns off legacy OnGUI layout.
 */
using UnityEngine;

public class UIFrame : MonoBehaviour
{
	public float duration;

	public Transform cameraPos;

	public bool hideAdMob;

	private void Awake()
	{
		base.useGUILayout = false;
	}

	protected void Activate()
	{
	}
}
