/*
 * An on/off button bound to a UserPrefs option: the saved value loads on Awake, and each toggle
 * flips it, swaps the sprite and saves the new value.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class UIToggleButton : MonoBehaviour
{
	public UserPrefs.Options Option;
	public UISlicedSprite Sprite;
	public string SpriteNameTrue;
	public string SpriteNameFalse;
	private bool state;
	public bool State
	{
		get
		{
			return state;
		}
	}
	
	private void Awake()
	{
		GetSavedState();
		UpdateSpriteImage();
	}
	
	public void OnToggleChange()
	{
		// The state flips first so that both the sprite update and the save see the new value.
		state = !state;
		UpdateSpriteImage();
		
		UserPrefs.Set(Option, state);
		
		print(Option.ToString());
	}
	
	private void GetSavedState()
	{
		state = UserPrefs.Get(Option);
	}
	
	private void UpdateSpriteImage()
	{
		if(state)
		{
			Sprite.spriteName = SpriteNameTrue;
		}
		else
		{
			Sprite.spriteName = SpriteNameFalse;
		}
	}
}
