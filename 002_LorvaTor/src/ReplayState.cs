/*
 * Sets GameFlow.IsReplay while this state is active and clears it when the state ends.
 */
using LorvaTor.StateMachine;

// TM_StateMachine used for handling replays.
public class ReplayState : TM_StateMachine
{
    protected override void BeginState( IServiceProvider aServiceProvider )
    {
        base.BeginState( aServiceProvider );

        TM_Game game = GetCurrentGame();

        game.GameFlow.IsReplay = true;
    }

    protected override void EndState()
    {
        base.EndState();

        TM_Game game = GetCurrentGame();

        game.GameFlow.IsReplay = false;
    }
}
