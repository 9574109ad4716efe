/*
 * ScriptableObject asset holding two integer lists for the tutorial: tile placements the AI is not
 * allowed to use, and the initial cards.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialSetup : ScriptableObject
{
    //============================================================
    // EXPOSED MEMBERS
    //============================================================
    //------------------------------------------------------------
    [Header("Tile Placement")]
    public List<int> NonAllowedAITilePlacement = new List<int>();

    [Header("Initial Cards")]
    public List<int> InitialCards = new List<int>();
}
