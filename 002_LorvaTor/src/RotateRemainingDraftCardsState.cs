using System.Collections.Generic;

using LorvaTor.StateMachine;

// A USerializableState used to redistribute the remaining draft cards to all players.
public class RotateRemainingDraftCardsState : USerializableState
{
    public sealed override void Begin( IServiceProvider aServiceProvider )
    {
        TM_EventProvider eventProvider = aServiceProvider.GetEventProvider();
        
        TM_Game game = aServiceProvider.GetCurrentGame();
        List<int> generationOrder = GetSwapOrder( game );

        RotateUnSelectedCards( generationOrder, game.GameData.PlayerBoardData );
    }

    public override void Update()
    {
    }

    public sealed override void End()
    {
    }

    /// <summary>
    /// A copy is used so the game's own order is not reversed. Odd generations pass the other way.
    /// </summary>
    private List<int> GetSwapOrder( TM_Game aGame )
    {
        List<int> generationOrder = new List<int>( aGame.GameInfo.GenerationPlayerOrder );

        if( aGame.GameData.GenerationLevel % 2 == 1 )
        {
            generationOrder.Reverse();
        }

        return generationOrder;
    }

    // Swap unselected cards across all players
    // @param aRotationOrder the order in which to pass cards
    private void RotateUnSelectedCards( List<int> aRotationOrder, Dictionary<int, TM_PlayerBoardData> aPlayersBoardData )
    {
        // Calculate rotation values
        int rotationCount = aRotationOrder.Count;
        int playerLocalID = aRotationOrder[0];
        TM_PlayerBoardData playerBoardData = aPlayersBoardData[playerLocalID];
        List<int> unSelectedCardsStorage = new List<int>( playerBoardData.AvailableCards );
        
        // Starting with the second player in the list to know how many players to pass the cards to
        for( int rotationIdx = 0, currentIdx = 1;
             rotationIdx < rotationCount;
             rotationIdx++, currentIdx = ( rotationIdx + 1 ) % rotationCount )
        {
            playerLocalID = aRotationOrder[currentIdx];
            playerBoardData = aPlayersBoardData[playerLocalID];

            // Swap the cards with the next player
            HashSet<int> currentAvailableCards = new HashSet<int>( unSelectedCardsStorage );
            unSelectedCardsStorage = new List<int>( playerBoardData.AvailableCards );
            
            playerBoardData.SetAvailableCards( new List<int>( currentAvailableCards ) );
        }
    }
}
