/*
 * Serializable term reference that translates on demand: converting it to string looks up mTerm
 * with the RTL flags and then applies localization parameters. The flags are inverted on the call,
 * so false values mean the Arabic fix is applied and numbers are ignored.
 */
using System;
using UnityEngine;

namespace I2.Loc
{	
	[System.Serializable]
	public struct LocalizedString 
	{
		public string mTerm;
		public bool mRTL_IgnoreArabicFix;
		public int  mRTL_MaxLineLength;
		public bool mRTL_ConvertNumbers;

		public static implicit operator string( LocalizedString s )
		{
			return s.ToString();
		}	

		public static implicit operator LocalizedString( string term )
		{
			return new LocalizedString { mTerm = term };
		}

        public override string ToString()
		{
            string s = LocalizationManager.GetTermTranslation (mTerm, !mRTL_IgnoreArabicFix, mRTL_MaxLineLength, !mRTL_ConvertNumbers);
			LocalizationManager.ApplyLocalizationParams( ref s, null );
			return s;
		}
	}
}
