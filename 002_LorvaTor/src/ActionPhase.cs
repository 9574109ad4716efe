/*
 * Phase that exposes a static handler field for another player having played.
 */
using System;
using UnityEngine;
using LorvaTor;
using LorvaTor.ScreenModule;

public class ActionPhase : TM_Phase
{
    public static EventHandler<OtherPlayerHasPlayedArgs> OtherPlayerHasPlayed;
}
