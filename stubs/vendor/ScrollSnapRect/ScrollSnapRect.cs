// Stand-in of the ScrollSnapRect UI script: a horizontal ScrollRect that rests on whole pages,
// one page per child of its content; its arrow turns the pages and each page it rests on is told.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class ScrollSnapRect : MonoBehaviour
{
	[Serializable]
	public class PageChangedEvent : UnityEvent<int> { }

	/// <summary>The page shown first.</summary>
	public int startingPage = 0;

	/// <summary>Raised with the page's index each time the rect comes to rest on a page.</summary>
	public PageChangedEvent OnPageChanged = new PageChangedEvent();

	private int m_CurrentPage;

	private void Start()
	{
		SetPage(startingPage);
	}

	/// <summary>The next page (the right arrow).</summary>
	public void NextScreen()
	{
		SetPage(m_CurrentPage + 1);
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
		m_CurrentPage = Mathf.Clamp(aPageIndex, 0, pageCount - 1);
		scrollRect.horizontalNormalizedPosition = (float)m_CurrentPage / (pageCount - 1);
		OnPageChanged.Invoke(m_CurrentPage);
	}
}
