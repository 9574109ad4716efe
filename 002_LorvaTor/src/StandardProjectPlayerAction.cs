/*
 * Runs a standard project bought with mega credits. The constructor adds the child actions that
 * carry out the chosen project, and HandleGameActionEvent pays for it: it records the project as
 * used, charges the price minus the player's discount for that project, lowers the charge by any
 * heat spent, raises the static OnStandardProjectPurchased notice, and animates the resource
 * changes unless a saved game is being reloaded. SellPatents charges nothing here, because its
 * child SellCardsPlayerAction pays the player instead.
 */
using RentaBex.PlayReal.Game.Domain.GameState.Events;
using LorvaTor;
using LorvaTor.Localization;
using System;
using DG.Tweening;
using UnityEngine;

public class StandardProjectPlayerAction : PlayerAction
{
    /// <summary>
    /// Chosen project; the constructor uses it to pick child actions and the AI cost, name and log
    /// methods read it.
    /// </summary>
    public EStandardProject StandardProjectType { get; private set; }

    private TM_StandardProjectDataInfo StandardProjectData;

    /// <summary>
    /// Static notice raised with the project type and buying player's ID whenever a project is paid
    /// for; subscribers share it across all instances.
    /// </summary>
    public static Action<EStandardProject, int> OnStandardProjectPurchased;

    public StandardProjectPlayerAction(int aPlayerID, EStandardProject aStandardProjectType) : base(aPlayerID)
    {
        StandardProjectType = aStandardProjectType;
        StandardProjectData = GameManager.Instance.DataSet.StandardProjectDataSet.GetStandardProjectDataInfoByType(StandardProjectType);

        // Each project type adds the children that carry out its effect; City adds both a tile
        // placement and a MegaCredit increase, and any unlisted type adds none.
        switch (StandardProjectType)
        {
            case EStandardProject.SellPatents:
                AddChildAction(new SellCardsPlayerAction(PlayerID));
                break;
            case EStandardProject.PowerPlant:
                AddChildAction(new IncreaseResourcePlayerAction(PlayerID, EResourceType.Energy, true, 1));
                break;
            case EStandardProject.Asteroid:
                AddChildAction(new IncreaseGlobalParameterPlayerAction(PlayerID, EGlobalParameter.TemperatureLevel, 1));
                break;
            case EStandardProject.Aquifer:
                AddChildAction(new PlaceOceanTilePlayerAction(PlayerID));
                break;
            case EStandardProject.Greenery:
                AddChildAction(new PlaceGreeneryTilePlayerAction(PlayerID));
                break;
            case EStandardProject.City:
                AddChildAction(new PlaceCityTilePlayerAction(PlayerID));
                AddChildAction(new IncreaseResourcePlayerAction(PlayerID, EResourceType.MegaCredit, true, 1));
                break;
            default:
                break;
        }
    }

    public static void TriggerOnStandardProjectPurchased(EStandardProject aProjectType, int aPlayerID)
    {
        if (OnStandardProjectPurchased != null)
        {
            OnStandardProjectPurchased(aProjectType, aPlayerID);
        }
    }

    public override float EvaluateAIValueSpecific()
    {
        return 0;
    }

    protected override float EvaluateAICostSpecific()
    {
        // The AI cost is the price minus the player's flat StandardProjectDiscount, floored at
        // zero, e.g. price 11 with discount 14 gives 0.
        int standardProjectPrice = GameManager.Instance.DataSet.StandardProjectDataSet.GetStandardProjectDataInfoByType(StandardProjectType).Price;
        standardProjectPrice = Mathf.Max(0, (int)(standardProjectPrice - m_PlayerDynamicValues.StandardProjectDiscount));
        return standardProjectPrice;
    }

    protected override bool EvaluateCanPlayActionSpecific()
    {
        TM_PlayerProductionResourceData megacreditData = m_PlayerBoardData.ResourceBank[EResourceType.MegaCredit];
        // Playable when the player's mega credits cover the listed price; discounts and heat are
        // not counted in this check.
        return StandardProjectData.Price <= megacreditData.Quantity;
    }

    public override GameActionEvent CreateActionEventSpecific()
    {
        var event1 = new GameActionEvent(PlayerID, GameManager.Instance.Game.GameInfo.UserAllowedToPlayLocalID, (int)EActionType.StandardProject) { StandardProjectType = (int)StandardProjectType };
        return event1;
    }

    public override bool RequireInputToCompleteAction(GameActionEvent aGameActionEvent)
    {
        return false;
    }


    public override void HandleGameActionEvent(GameActionEvent aGameActionEvent, Action aCallback)
    {
        TM_PlayerBoardData playerBoardData = GameManager.Instance.Game.GameData.GetPlayerBoardData(aGameActionEvent.PlayerLocalID);
        TM_PassiveValues playerGameValues = playerBoardData.PassiveValues;

        int megacreditDiff = 0;

        // The project type is read back from the event rather than from this instance, so a
        // replayed event pays for the project it recorded.
        EStandardProject standardProjectType = (EStandardProject)aGameActionEvent.StandardProjectType;
        playerBoardData.AddToUsedStandardProjects(standardProjectType);
        bool isSpendMegacredit = standardProjectType != EStandardProject.SellPatents;

        if (isSpendMegacredit)
        {
            // The charge is negative: a price of 25 with a discount of 2 gives -23.
            megacreditDiff = -(GameManager.Instance.DataSet.StandardProjectDataSet.GetStandardProjectDataInfoByType(standardProjectType).Price - playerGameValues.StandardProjectDiscounts[standardProjectType]);
        }

        Sequence sequence = DOTween.Sequence();

        if (aGameActionEvent.ResourcesToSpend.Count > 0)
        {
            int heatCount = aGameActionEvent.GetResourceToSpend(EResourceType.Heat);
            if (heatCount > 0)
            {
                // Each spent heat cancels HeatToMegaCredit of the charge, e.g. -23 plus 3 heat at
                // a rate of 1 gives -20.
                megacreditDiff += heatCount * GameManager.Instance.DataSet.ConversionDataSet.HeatToMegaCredit;

                TM_PlayerProductionResourceData data = playerBoardData.ResourceBank[EResourceType.Heat];
                data.IncrementQuantityValue(-heatCount);
                // The heat animation is queued first so it plays before the mega credit change.
                sequence.Append(GameManager.Instance.Game.HUD.PlayerTray.GetResourceAnimationSequence(EResourceType.Heat, false, data.Quantity, -heatCount));
            }
        }
        // Raised before the mega credits change, so a listener still sees the balance from before
        // payment.
        TriggerOnStandardProjectPurchased(standardProjectType, aGameActionEvent.PlayerLocalID);

        TM_PlayerProductionResourceData megaCreditData = playerBoardData.ResourceBank[EResourceType.MegaCredit];
        megaCreditData.IncrementQuantityValue(megacreditDiff);

        if (GameManager.Instance.Game.GameFlow.IsReloadingGame)
        {
            if (aCallback != null)
            {
                aCallback();
            }
        }
        else
        {
            // No mega credit animation is queued when nothing changed, as with SellPatents and no
            // heat spent.
            if(megacreditDiff != 0)
            {
                sequence.Append(GameManager.Instance.Game.HUD.PlayerTray.GetResourceAnimationSequence(EResourceType.MegaCredit, false, megaCreditData.Quantity, megacreditDiff));
            }
            
            sequence.AppendCallback(() =>
            {
                if (aCallback != null)
                {
                    aCallback();
                }
            });
        }
    }

    private string GetStandardProjectName()
    {
        switch (StandardProjectType)
        {
            case EStandardProject.SellPatents:
                return LocalizationInterface.GetLocalizedText("Board/sp_sellpatent_title");
            case EStandardProject.Asteroid:
                return LocalizationInterface.GetLocalizedText("Board/sp_asteroid_title");
            case EStandardProject.PowerPlant:
                return LocalizationInterface.GetLocalizedText("Board/sp_powerplant_title");
            case EStandardProject.Aquifer:
                return LocalizationInterface.GetLocalizedText("Board/sp_aquifer_title");
            case EStandardProject.Greenery:
                return LocalizationInterface.GetLocalizedText("Board/sp_greenery_title");
            case EStandardProject.City:
                return LocalizationInterface.GetLocalizedText("Board/sp_city_title");
            default:
                // An unlisted project yields an empty name, so its log line starts directly with
                // the bracketed suffix.
                return string.Empty;
        }
    }

    public override string GetPlayerLogString(GameActionEvent aActionEvent)
    {
        return GetStandardProjectName() + " (" + LocalizationInterface.GetLocalizedText("Log/StandardProject") + ")";
    }

    public override string GetActionNameInfo()
    {
        return "(" + ActionID + ") Standard Project: " + StandardProjectType.ToString();
    }
}
