/*
 * Holds per-object localization parameters as name/value pairs and serves them through
 * ILocalizationParamsManager. Setting a value updates the first matching pair or appends a new
 * one, then by default makes the Localize component on the same GameObject re-translate so the new
 * value shows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
	public class LocalizationParamsManager : MonoBehaviour, ILocalizationParamsManager
	{
		#region Variables
		[Serializable]
		public struct ParamValue
		{
			public string Name;
			public string Value;
		}
		[SerializeField]
		public List<ParamValue> _Params = new List<ParamValue>();
		#endregion
		
		#region Implementation

		/// <summary>
		/// Linear scan that returns the first pair whose name matches; null when no pair matches or
		/// the list is null.
		/// </summary>
		public string GetParameterValue( string ParamName ) 
		{ 
			var AL = _Params;
			if (AL!=null)
			for (int i=0, imax=AL.Count; i<imax; ++i)
				if (AL[i].Name == ParamName) return AL[i].Value;

			return null; 
		}

		public void SetParameterValue( string ParamName, string ParamValue, bool localize=true)
		{
			bool found = false;
			for (int i=0, imax=_Params.Count; i<imax; ++i)
			{
				if (_Params[i].Name == ParamName)
				{
					// ParamValue is a struct, so the indexer returns a copy; the changed copy must
					// be written back or the list keeps the old value.
					var param = _Params[i];
					param.Value = ParamValue;
					_Params[i] = param;
					found = true;
					break;
				}
			}

			if (!found)
			{
				_Params.Add( new ParamValue() { Name = ParamName, Value = ParamValue } );
			}
			if (localize)
				OnLocalize();
		}

		public void OnLocalize()
		{
			// Does nothing when no Localize component sits on this GameObject.
			Localize localize = GetComponent<Localize>();
			if (localize!=null)
				localize.OnLocalize( forceLocalize:true ); 
		}
		#endregion
	}
}
