/*
 * Runs each player's production one at a time, in GenerationPlayerOrder. BeginState sets
 * m_ReadyForProductionAnimation after a short delay, or at once on reload. Update then starts
 * ExecutePlayerProductionPhase for the next player not yet handled. That call chains
 * TransferEnergyToHeat, ProduceResources and OnPlayerProductionPhaseComplete through callbacks,
 * which fire when their DOTween sequences finish or at once when reloading.
 * m_HandlingPlayerProductionPhase blocks Update while one chain runs. m_PlayerProductionIncreased
 * records who is done, so PlayerReadyCount can advance.
 */
using System.Collections.Generic;

using DG.Tweening;

using LorvaTor;
using LorvaTor.Audio;
using LorvaTor.Localization;
using LorvaTor.StateMachine;

using UnityEngine;
using UnityEngine.Serialization;

// A TM_StateMachine Phase that handles the whole production of the current generation.
public class ProductionPhase : TM_Phase
{
    /// <summary>
    /// Passed as the duration argument of the callout shown when production switches to a new
    /// player.
    /// </summary>
    [SerializeField]
    private float m_ChangePlayerCalloutDuration = 2.0f;
    /// <summary>
    /// Set from the start of a player's chain until OnPlayerProductionPhaseComplete. While it is
    /// set, Update starts nothing, so two players' productions never overlap.
    /// </summary>
    private bool m_HandlingPlayerProductionPhase;
    /// <summary>
    /// Keyed by player local ID and filled from GenerationPlayerOrder. Update's lookup therefore
    /// needs every ID in that order to be present.
    /// </summary>
    private Dictionary<int, bool> m_PlayerProductionIncreased;

    /// <summary>
    /// Gate on Update. Set true by the 1.5 s tween callback in BeginState, or immediately when
    /// reloading.
    /// </summary>
    private bool m_ReadyForProductionAnimation;
    /// <summary>
    /// Counts the players whose production is finished. It also serves as the index into
    /// GenerationPlayerOrder of the player Update handles next.
    /// </summary>
    public int PlayerReadyCount { get; private set; }

    protected override void InitializeData( IServiceProvider aServiceProvider )
    {
        base.InitializeData( aServiceProvider );

        TM_Game game = aServiceProvider.GetCurrentGame();

        m_ReadyForProductionAnimation = false;
        m_HandlingPlayerProductionPhase = false;
        
        PlayerReadyCount = 0;
        // retrieve the generation order
        List<int> generationOrder = game.GameInfo.GenerationPlayerOrder;

        // all players start with false, as they have not received their bonus for the new generation.
        m_PlayerProductionIncreased = new Dictionary<int, bool>( generationOrder.Count );
        for( int i = 0; i < generationOrder.Count; i++ )
        {
            int playerID = generationOrder[i];
            m_PlayerProductionIncreased[playerID] = false;
        }
    }

    /// <summary>
    /// With m_ReadyForProductionAnimation false, Update returns before it reaches the dictionary
    /// nulled below.
    /// </summary>
    protected override void CleanData()
    {
        base.CleanData();

        m_ReadyForProductionAnimation = false;
        m_HandlingPlayerProductionPhase = false;

        PlayerReadyCount = 0;

        m_PlayerProductionIncreased = null;
    }

    protected override void BeginState( IServiceProvider aServiceProvider )
    {
        base.BeginState( aServiceProvider );

        TM_Game game = aServiceProvider.GetCurrentGame();
        HUDScreen hudScreen = game.HUD;

        // Useful if we are loading a save game that was saved while ProductionPhase was running. 
        // Avoids graphical issues and smoothens the production and starting corp transition.
        if( game.GameFlow.IsReloadingGame )
        {
            // On reload the HUD elements are not hidden and there is no pause, so production
            // starts on the next Update.
            m_ReadyForProductionAnimation = true;
        }

        else
        {
            // Hide items on the HUDScreen.
            hudScreen.HideSpecificHudElements( new List<EHudScreenElements> { EHudScreenElements.ActionButtons, EHudScreenElements.GlobalParameters } );

            // We initialize the animation after a small pause so that the player can read.
            DOTween.Sequence().AppendInterval( 1.5f ).
                    AppendCallback( () => { m_ReadyForProductionAnimation = true; } );

            // Disable the Cards Pile Buttons
            hudScreen.TopActionButtons.EnableButtons( false );
        }

        Debug.Log( "Entered the Production Phase" );
        hudScreen.PlayerTabs.ResetAllPlayerTabs( false );
    }

    /// <summary>
    /// Example with order [2,0,1]: count 0 gives player 2, whose chain starts. Later frames skip
    /// while the chain runs. After completion, the next frame sees player 2 marked done and raises
    /// the count to 1, so every player needs at least two passes here.
    /// </summary>
    public override void Update()
    {
        if( !m_ReadyForProductionAnimation )
        {
            return;
        }

        TM_Game game = GetCurrentGame();
        TM_GameInfo gameInfo = game.GameInfo;

        // run this block asynchronously until all players have resolved the production phase
        if( !m_HandlingPlayerProductionPhase &&
            PlayerReadyCount < gameInfo.GetPlayerCount() )
        {
            // Needs GenerationPlayerOrder to hold at least GetPlayerCount() entries.
            int playerID = gameInfo.GenerationPlayerOrder[PlayerReadyCount];
            if( m_PlayerProductionIncreased[playerID] )
            {
                PlayerReadyCount++;
            }
            else
            {
                HUD_PlayerTab hudTab = game.HUD.PlayerTabs.GetHudPlayer( playerID );
                // Clears the tab's indicator and panels before ExecutePlayerProductionPhase shows
                // the production status.
                hudTab.HidePlayerTurnIndicator();
                hudTab.HidePannels();

                ExecutePlayerProductionPhase( playerID );
            }
        }
    }

    private void ExecutePlayerProductionPhase( int aPlayerLocalID )
    {
        // Set first so the following frames of Update cannot start another player before this
        // chain ends.
        m_HandlingPlayerProductionPhase = true;

        TM_Game game = GetCurrentGame();

        EPlayerColor color = game.GameData.GetPlayerBoardData( aPlayerLocalID ).PlayerColor;
        string playerColorName = GameManager.Instance.DataSet.ColorBank.GetPlayerColorDefinition( color ).GetLocalizedName();

        HUDScreen hudScreen = game.HUD;

        string callOutMessage = string.Format( LocalizationInterface.GetLocalizedText( "GameMessage/PlayerTurnBar" ), playerColorName );
        hudScreen.Callout.Show( callOutMessage, true, m_ChangePlayerCalloutDuration, color );

        HUD_PlayerTab hudPlayer = hudScreen.PlayerTabs.GetHudPlayer( aPlayerLocalID );

        hudPlayer.ShowPlayerTurnIndicator();
        hudPlayer.SetStatus( HUD_PlayerTab.EPlayerTabStatus.ProductionPhase );

        // The tray is bound to this player before the transfers, because both later steps take
        // their resource animations from PlayerTray.
        hudScreen.PlayerTray.Initialize( aPlayerLocalID );

        TransferEnergyToHeat( aPlayerLocalID, () =>
        {
            ProduceResources( aPlayerLocalID, () =>
            {
                OnPlayerProductionPhaseComplete( aPlayerLocalID );
            } );
        } );
    }

    /// <summary>
    /// Moves all energy into heat, then calls aCallback. Example: energy 5 and heat 3 become energy
    /// 0 and heat 8.
    /// </summary>
    private void TransferEnergyToHeat( int aPlayerLocalID, System.Action aCallback )
    {
        TM_Game game = GetCurrentGame();
        bool isReload = game.GameFlow.IsReloadingGame;
        Sequence mainSequence = null;
        // On reload there is no sequence and no sound, and aCallback runs synchronously at the
        // end.
        if( !isReload )
        {
            mainSequence = DOTween.Sequence();
            AudioInterface.PlaySound("SFX_DASHBOARD_ENERGYTOHEAT");
        }

        TM_PlayerResourceDataBank resourceBank = game.GameData.GetPlayerBoardData( aPlayerLocalID ).ResourceBank;
        if( resourceBank.Energy.Quantity > 0 )
        {
            // Set Quantity Value in Data with production
            int energyQuantity = resourceBank.Energy.Quantity;
            // The data changes immediately; the appended sequence is only the visual of that
            // change.
            resourceBank.Energy.SetQuantityValue( 0 );
            resourceBank.Heat.IncrementQuantityValue( energyQuantity );
            // Animate

            if( mainSequence != null )
            {
                mainSequence.Append( game.HUD.PlayerTray.GetEnergyToHeatSequence() );
            }
        }

        if( mainSequence != null )
        {
            mainSequence.AppendCallback( () =>
            {
                if( aCallback != null )
                {
                    aCallback.Invoke();
                }

            } );
        }

        else if( aCallback != null )
        {
            aCallback.Invoke();
        }
    }

    /// <summary>
    /// Adds each resource's production to its quantity, then adds TerraformingRating to
    /// MegaCredits, then calls aCallback at the end of the animation.
    /// </summary>
    private void ProduceResources( int aPlayerLocalID, System.Action aCallback )
    {
        TM_Game game = GetCurrentGame();
        bool isReload = game.GameFlow.IsReloadingGame;
        TM_PlayerBoardData playerBoard = game.GameData.GetPlayerBoardData( aPlayerLocalID );
        TM_PlayerResourceDataBank playerResourceBank = playerBoard.ResourceBank;

        // Created even on reload, so aCallback is always run through this sequence's appended
        // callback.
        Sequence mainAnimationSequence = DOTween.Sequence();

        // Increment resources in relationship to the production
        EResourceType[] resourceTypes =
        {
            EResourceType.MegaCredit, EResourceType.Steel, EResourceType.Titanium,
            EResourceType.Plant, EResourceType.Energy, EResourceType.Heat
        };

        HUDScreen hudScreen = game.HUD;

        for( int i = 0; i < resourceTypes.Length; ++i )
        {
            EResourceType currentResourceType = resourceTypes[i];
            TM_PlayerProductionResourceData resource = playerResourceBank[currentResourceType];
            
            // check if the resource produces nothing and skip it
            if( resource.ProductionQuantity == 0 )
            {
                continue;
            }
            
            HUD_PlayerTabResource hudResource = hudScreen.PlayerTray.GetResource( currentResourceType );

            // Incremented before building the animation so GetResourceProductionSequence receives
            // the new total. Join makes all resource animations play together.
            resource.IncrementQuantityByProductionQuantity();
            // Append the increment sequence
            if( !isReload )
            {
                mainAnimationSequence.Join( hudResource.GetResourceProductionSequence( resource.Quantity ) );
            }
        }

        HUD_PlayerTabResource hudMC = hudScreen.PlayerTray.GetResource( EResourceType.MegaCredit );

        // Example: a rating of 20 on 10 MegaCredits yields 30.
        if( playerBoard.TerraformingRating > 0 )
        {
            HUD_PlayerTab hudPlayer = hudScreen.PlayerTabs.GetHudPlayer( aPlayerLocalID );

            if( !isReload )
            {
                mainAnimationSequence.Append( hudMC.GetAddTerraformingRatingToResourceSequence( playerBoard.TerraformingRating ) )
                                     .Join( hudPlayer.GetGlowOpenSequence() )
                                     .Append( hudPlayer.GetGlowCloseSequence() )
                                     .OnComplete( () =>
                                     {
                                         // When animating, the increase is applied in OnComplete
                                         // of the whole sequence. On reload it is applied at once
                                         // below.
                                         playerResourceBank.MegaCredits.IncrementQuantityValue( playerBoard.TerraformingRating );
                                     } )
                                     .AppendInterval( 0.5f );
            }

            else
            {
                playerResourceBank.MegaCredits.IncrementQuantityValue( playerBoard.TerraformingRating );
            }
        }

        mainAnimationSequence.AppendCallback( () =>
        {
            if( aCallback != null )
            {
                aCallback.Invoke();
            }
        } );
    }

    /// <summary>
    /// Marks the player done and clears the handling flag. The next Update then raises
    /// PlayerReadyCount for this player.
    /// </summary>
    private void OnPlayerProductionPhaseComplete( int aPlayerLocalID )
    {
        HUDScreen hudScreen = GetCurrentGame().HUD;
        HUD_PlayerTab hudPlayer = hudScreen.PlayerTabs.GetHudPlayer( aPlayerLocalID );
        hudPlayer.HidePlayerTurnIndicator();
        hudPlayer.HidePannels();

        m_PlayerProductionIncreased[aPlayerLocalID] = true;
        m_HandlingPlayerProductionPhase = false;

        hudScreen.PlayerTabs.UpdatePlayer( aPlayerLocalID );
    }
}
