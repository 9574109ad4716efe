/// <summary>
/// Gains a resource, or its production, in an amount recomputed on each Quantity read by counting
/// board tiles of one type for the card's target, optionally limited by m_OnMarsOnly. While the
/// action is active it raises the AI's tile-placement bonus for that tile type, and the removal
/// hook subtracts the same amount.
/// </summary>
public class GainForTilesInPlayPlayerAction : BaseIncreaseResourcePlayerAction
{
	private EGridTileType m_GridTileType;
	private ECardTarget m_Target;
	private bool m_OnMarsOnly;
	private float m_AITilePlacedBonusModifier;

	public GainForTilesInPlayPlayerAction(int aPlayerID, GainForTilesInPlayAction aCardActionData) : base(aPlayerID,
		aCardActionData.ResourceTypeToGain,
		aCardActionData.IsProductionResource)
	{
		m_GridTileType = aCardActionData.GridTileType;
		m_Target = aCardActionData.Target;
		m_AITilePlacedBonusModifier = aCardActionData.TilePlacedBonusModifier;
		m_OnMarsOnly = aCardActionData.IsMarsOnly;
	}

	public override int Quantity
	{
		get
		{
			int lQuantity = PlayerActionQuantityCalculator.CalculateQuantityByTilesOnBoard(m_Target, m_GridTileType, PlayerID, m_OnMarsOnly);
			return lQuantity;
		}
	}

	protected override void AddDyamicValuesModifiers()
	{
		m_PlayerDynamicValues.IncrementTilePlacementBonusByTileType(m_GridTileType, m_AITilePlacedBonusModifier);
	}

	protected override void RemoveDyamicValuesModifiers()
	{
		m_PlayerDynamicValues.IncrementTilePlacementBonusByTileType(m_GridTileType, -m_AITilePlacedBonusModifier);
	}
}
