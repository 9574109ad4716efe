// Stand-in of the ScrollSnapRect UI script: a horizontal ScrollRect that rests on whole pages,
// one page per child of its content.
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class ScrollSnapRect : MonoBehaviour
{
	/// <summary>The page shown first.</summary>
	public int startingPage = 0;

	private void Start()
	{
		SetPage(startingPage);
	}

	/// <summary>Scrolls straight to the page, clamped to the pages there are.</summary>
	public void SetPage(int aPageIndex)
	{
		ScrollRect scrollRect = GetComponent<ScrollRect>();
		int pageCount = scrollRect.content != null ? scrollRect.content.childCount : 0;
		if (pageCount < 2)
		{
			scrollRect.horizontalNormalizedPosition = 0f;
			return;
		}
		int page = Mathf.Clamp(aPageIndex, 0, pageCount - 1);
		scrollRect.horizontalNormalizedPosition = (float)page / (pageCount - 1);
	}
}
