// Stand-in of the I2 Localization core: the interface of a source of {[PARAM]} values.
namespace I2.Loc
{
	/// <summary>A source of values for the {[NAME]} parameters of a translation.</summary>
	public interface ILocalizationParamsManager
	{
		/// <summary>The value of a parameter, or null when this source does not know it.</summary>
		string GetParameterValue(string aParamName);
	}
}
