/*
 * Shows a rating icon, with a number beside it only when the amount is greater than one.
 */
using LorvaTor;

using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class CardTerraratingUI : MonoBehaviour 
{
	[SerializeField]
	private TextMeshProUGUI			m_TxtAmount												= null;

	[SerializeField]
	private Image					m_ImgResource											= null;

	[SerializeField]
	private Image					m_NumberContainer										= null;

	public void SetAmount(int aAmount)
	{
		// For 3, the text reads "3" and the icon moves into the number container, anchored at its
		// right middle. For 1, 0 or any lower amount, the text and container are hidden and the
		// icon stays where it was.
		if(aAmount > 1)
		{
			m_TxtAmount.text = aAmount.ToString();
			m_ImgResource.transform.SetParent(m_NumberContainer.transform);
			RectTransform imgRect = m_ImgResource.GetComponent<RectTransform>();
			imgRect.anchorMin = new Vector2(1.0f, 0.5f);
			imgRect.anchorMax = new Vector2(1.0f, 0.5f);
			imgRect.anchoredPosition = Vector2.zero;
		}
		else
		{
			m_TxtAmount.gameObject.SetActive(false);
			m_NumberContainer.gameObject.SetActive(false);
		}
	}
}
