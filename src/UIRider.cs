/*
 * Keeps the rider's character config in sync, applying GSApp.Character on Start and any
 * "CharacterConfigChanged" message while enabled.
 */
using System;
using UnityEngine;

public class UIRider : MonoBehaviour 
{
	public GSCharacter character;
	public Transform bikeHolder;

	void Start()
	{
		OnCharacterChange(GSApp.Character);
	}
	
	void OnEnable ()
	{
		Messenger<String>.AddListener("CharacterConfigChanged", OnCharacterChange);
	}
	
	void OnDisable ()
	{
		// Removed on disable, so disabled riders get no updates.
		Messenger<String>.RemoveListener("CharacterConfigChanged", OnCharacterChange);
	}

	public void OnCharacterChange(String newCharacter)
	{
		character.Config = newCharacter;
	}

}
