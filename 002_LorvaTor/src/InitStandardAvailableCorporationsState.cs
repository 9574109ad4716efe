/*
 * Standard variant of the corporation offer that puts the Beginner corporation in front of the
 * drawn ones.
 */
using LorvaTor;
using LorvaTor.Localization;
using LorvaTor.ScreenModule;
using LorvaTor.StateMachine;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
public class InitStandardAvailableCorporationsState : InitAvailableCorporationsState
{
	public InitStandardAvailableCorporationsState() : base()
	{
	}

	protected override List<ECorporationType> GetAvailableCorporations(TM_GameData aGameData)
	{
		List<ECorporationType> lCorporations = base.GetAvailableCorporations(aGameData);

		// Index 0 makes Beginner the first option, so with 2 drawn the player sees 3.
		lCorporations.Insert(0, ECorporationType.Beginner);

		return lCorporations;
	}
}
