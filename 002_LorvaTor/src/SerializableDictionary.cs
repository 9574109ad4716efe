using System;
using System.Collections.Generic;

/// <summary>
/// A dictionary kept in data: its entries are filled from the asset. The labels name its key
/// and value columns and the new-key field where it is edited.
/// </summary>
[Serializable]
public abstract class AbstractSerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
{
	#region Attributes

	private readonly string m_KeyLabel;
	private readonly string m_ValueLabel;
	private readonly string m_NewKeyLabel;

	#endregion

	protected AbstractSerializableDictionary(string aKeyLabel, string aValueLabel, string aNewKeyLabel)
	{
		m_KeyLabel = aKeyLabel;
		m_ValueLabel = aValueLabel;
		m_NewKeyLabel = aNewKeyLabel;
	}
}

/// <summary>A serializable dictionary of any key and value.</summary>
[Serializable]
public class SerializableDictionary<TKey, TValue> : AbstractSerializableDictionary<TKey, TValue>
{
	public SerializableDictionary(string aKeyLabel, string aValueLabel, string aNewKeyLabel) : base(aKeyLabel, aValueLabel, aNewKeyLabel)
	{
	}
}
