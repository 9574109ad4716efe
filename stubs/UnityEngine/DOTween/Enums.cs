// Part of the stand-in of DOTween (the tween kit): the Core.Enums namespace that a game file imports.
namespace DG.Tweening.Core.Enums
{
	public enum UpdateNotice
	{
		None,
		RewindStep,
	}
}
