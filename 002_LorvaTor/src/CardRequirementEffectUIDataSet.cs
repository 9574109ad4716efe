/*
 * Asset that maps each card requirement kind to the prefab that displays it. The lookup scans the
 * list in order and returns the first matching entry's prefab, or null when the requirement has no
 * entry.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


public class CardRequirementEffectUIDataSet : ScriptableObject
{
	[SerializeField]
	private List<CardRequirementEffectUIData>	m_CardRequirementEffectUIData	= new List<CardRequirementEffectUIData>();

	public GameObject GetCardRequirementPrefabByRequirement(ECardRequirement aCardRequirement)
	{
		for(int i = 0; i < m_CardRequirementEffectUIData.Count; i++)
		{
			if(m_CardRequirementEffectUIData[i].CardRequirement == aCardRequirement)
			{
				return m_CardRequirementEffectUIData[i].CardRequirementPrefab;
			}
		}

		return null;
	}
}

[Serializable]
public class CardRequirementEffectUIData
{
	public ECardRequirement		CardRequirement;
	public GameObject			CardRequirementPrefab;
}
