/// <summary>Ids of the audio items the code plays by name.</summary>
public static class AudioNames
{
	public const string SFX_MENU_CONFIRM = "SFX_MENU_CONFIRM";
}
