using System;

namespace LorvaTor.InputMapping
{
	/// <summary>The key states a binding reacts to; flags, so one binding can take several.</summary>
	[Flags]
	public enum EKeyState
	{
		Down = 1,
		Hold = 2,
		Up = 4,
	}
}
