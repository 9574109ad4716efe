/*
 * Uses the condition-gated phase activation with HasEnoughCardsToResearch as its condition.
 */
using LorvaTor.StateMachine;
using UnityEngine;

public class ActivateOnPhaseWithCanResearch : ActivateOnPhaseWithCondition<HasEnoughCardsToResearch> {}
