using UnityEngine;
using Eppy;
using LorvaTor;

/// <summary>
/// Game achievements data
/// </summary>
public class TM_GameAchievementsData<T> : BaseData
{
	/***********************************************************************/
	/**********************************PROTECTED********************************/
	#region protected
	/// <summary>
	/// Purchased achievements with the id of the buying player
	/// </summary>
	protected Tuple<T, int>[] Achievements = new Tuple<T, int>[3];
	#endregion

	/***********************************************************************/
	/**********************************PUBLIC***********************************/
	#region public
	/// <summary>
	/// Constructor
	/// </summary>
	public TM_GameAchievementsData()
	{
		// Nothing to do
	}

	/// <summary>
	/// The slot array length equals aAchievementsAvailable, and purchases fill it from the last
	/// index downward.
	/// </summary>
	public TM_GameAchievementsData(int aAchievementsAvailable)
	{
		AllowedAchievements = aAchievementsAvailable;
		Achievements = new Tuple<T, int>[AllowedAchievements]; 
	}

	/// <summary>
	/// Gets the allowed number of achievements
	/// </summary>
	public int AllowedAchievements { get; protected set; }

	/// <summary>
	/// Gets the achievements that have been bought
	/// </summary>
	public int PurchasedAchievements { get; protected set; }

	/// <summary>
	/// CopyAchievements writes into a target array sized to the source array length.
	/// </summary>
	protected override BaseData Copy()
	{
		TM_GameAchievementsData<T> copy = new TM_GameAchievementsData<T>(Achievements.Length);

		CopyAchievements(this, copy);

		return copy;
	}

	/// <summary>
	/// Copies achievements without triggering copy events
	/// </summary>
	/// <param name="aSource">The source data</param>
	/// <param name="aTarget">The destination data</param>
	protected static void CopyAchievements(TM_GameAchievementsData<T> aSource, TM_GameAchievementsData<T> aTarget)
	{
		// The target gets as many slots as the source; tuples are copied by reference into them.
		aTarget.Achievements = new Tuple<T, int>[aSource.Achievements.Length];
		for (int i = 0; i < aSource.Achievements.Length; i++)
		{
			aTarget.Achievements[i] = aSource.Achievements[i];
		}

		aTarget.AllowedAchievements = aSource.AllowedAchievements;
		aTarget.PurchasedAchievements = aSource.PurchasedAchievements; 
	}

	/// <summary>
	/// Returns the number of available achievements
	/// </summary>
	/// <returns>Quantity</returns>
	public int AvailableNumberOfAchievements()
	{
		// PurchasedAchievements is a bit mask, so the count purchased is its number of set bits.
		// For example, with 3 allowed and mask 0b101, 3 - 2 = 1 is left. It never goes below 0.
		return Mathf.Max(0, AllowedAchievements - BitMaskHelper.GetBinaryValueAmount(PurchasedAchievements));
	}

	/// <summary>
	/// Purchases an achievement
	/// </summary>
	/// <param name="aAchievement">Achievement</param>
	/// <param name="aPlayerID">Player Id</param>
	/// <returns>False if the achievement cannot be purchased, true otherwise</returns>
	public bool PurchaseAchievement(T aAchievement, int aPlayerID)
	{
		int availableAchievements = AvailableNumberOfAchievements();
		if (availableAchievements > 0)
		{
			// T's values must be single-bit flags, and the cast goes through object because a
			// generic T cannot be cast to int directly.
			PurchasedAchievements |= (int)(object)aAchievement;
			// The slot index is the remaining count minus one. With 3 allowed, the first purchase
			// fills slot 2, then slot 1, then slot 0.
			Achievements[availableAchievements - 1] = new Tuple<T, int>(aAchievement, aPlayerID);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns the achievements
	/// </summary>
	/// <returns>The achievements</returns>
	public Tuple<T, int>[] GetAchievements()
	{
		return Achievements;
	}

	/// <summary>
	/// Returns true if the player has all achievements
	/// </summary>
	/// <param name="aPlayerID">Player id</param>
	/// <returns>True or False</returns>
	public bool HasPlayerBoughtAllAchievements(int aPlayerID)
	{
		// False while any achievement is still unbought.
		if (AvailableNumberOfAchievements() > 0)
		{
			return false;
		}

		Tuple<T, int>[] achievements = GetAchievements();

		foreach(Tuple<T, int> achievement in achievements)
		{
			// Empty slots are ignored. Only a slot owned by another player makes the result false.
			if(achievement != null && achievement.Item2 != aPlayerID)
			{
				return false;
			}
		}

		return true;
	}
	#endregion
}
