/*
 * Keeps the HUD black overlay in step with ScreenManager. Showing a screen turns the overlay on,
 * with the chosen HUD elements drawn above it. Hiding a screen turns the overlay off once no
 * popup-layer screen remains. When a hide goes into history, the HUD elements then above the
 * overlay are pushed on a stack, and ShowLastScreen pops them to restore the overlay before
 * reopening the last screen.
 */
using System.Collections;
using System.Collections.Generic;
using LorvaTor.ScreenModule;
using LorvaTor;

public class HUDScreenManager
{
	/// <summary>
	/// Holds one entry per hide made with aAddToHistory true, kept in step with ScreenManager's own
	/// history so that each ShowLastScreen pops the matching set.
	/// </summary>
	private Stack<List<EHudScreenElements>>	m_HUDScreenToAppearAboveOverlayHistory = new Stack<List<EHudScreenElements>>();


	public void	HandleBlackOverlay( List<EHudScreenElements> aHudScreenToAppearAboveOverlay = null )
	{
		// The overlay stays on while any popup-layer screen is still shown.
		if ( ScreenManager.Instance.GetScreensInLayerCount( EScreenLayer.Popup ) == 0 )
		{
			GameManager.Instance.Game.HUD.ShowBlackOverlay( false );
		}
	}


	public BaseScreen	ShowScreen(EScreen aScreen, string aNavAction = "", object aInitInfo = null, List<EHudScreenElements> aHudScreenToAppearAboveOverlay = null)
	{
		GameManager.Instance.Game.HUD.ShowBlackOverlay(true, aHudScreenToAppearAboveOverlay);

		return ScreenManager.Instance.ShowScreen( aScreen, aNavAction, aInitInfo );
	}


	public void	HideScreen( EScreen aScreen, bool aAddToHistory = false, BaseScreen aScreenScript = null, List<EHudScreenElements> aHudScreenToAppearAboveOverlay = null )
	{
		if ( aAddToHistory )
		{
			// The snapshot is taken before the hide and the overlay update that follow it.
			AddHUDElementsAboveOverlayToHistory();
		}

		ScreenManager.Instance.HideScreen( aScreen, aAddToHistory, aScreenScript );

		HandleBlackOverlay( aHudScreenToAppearAboveOverlay );
	}


	public void	HideScreen( BaseScreen aScreenScript, bool aAddToHistory = false )
	{
		if ( aAddToHistory )
		{
			AddHUDElementsAboveOverlayToHistory();
		}

		ScreenManager.Instance.HideScreen( aScreenScript, aAddToHistory );

		HandleBlackOverlay();
	}


	public void		ShowLastScreen()
	{
		// Stack.Pop throws when the stack is empty, so this needs an earlier HideScreen call with
		// aAddToHistory true.
		List<EHudScreenElements> hudScreenToAppearAboveOverlay = m_HUDScreenToAppearAboveOverlayHistory.Pop();
		GameManager.Instance.Game.HUD.ShowBlackOverlay( true, hudScreenToAppearAboveOverlay );

		ScreenManager.Instance.ShowLastScreen();
	}


	//================================================================
	// Private
	//================================================================


	private void	AddHUDElementsAboveOverlayToHistory()
	{
		List<EHudScreenElements> hudScreenToAppearAboveOverlay = GameManager.Instance.Game.HUD.GetHUDElementsAboveOverlay();
		m_HUDScreenToAppearAboveOverlayHistory.Push( hudScreenToAppearAboveOverlay );
	}
}
