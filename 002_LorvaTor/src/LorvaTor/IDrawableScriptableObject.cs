namespace LorvaTor
{
	/// <summary>Marks a ScriptableObject whose fields are drawn inline where it is referenced.</summary>
	public interface IDrawableScriptableObject
	{
	}
}
