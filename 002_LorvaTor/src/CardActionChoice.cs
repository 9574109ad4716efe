/*
 * One clickable option in a card's action-choice list: it keeps its index and a callback, clones a
 * choice visual into its container, and reports its index when clicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CardActionChoice : MonoBehaviour
{
    [SerializeField]
    private Transform m_CardChoiceContainer;
    [SerializeField]
    private Image m_ImgHighlight;
    [SerializeField]
    private GameObject m_DisableEffect;

    private Action<int> m_Callback;

    public int Index { get; private set; }

    public void ConfigureButton(int aIndex, Action<int> aCallback)
    {
        Index = aIndex;
        m_Callback = aCallback;
    }

    public GameObject ConfigureActionChoice(GameObject aChoiceObject)
    {
        if (aChoiceObject == null)
        {
            // A null visual still yields an empty placeholder child, so callers always get an
            // object back.
            return Instantiate(new GameObject(), m_CardChoiceContainer);
        }
        
        return Instantiate(aChoiceObject, m_CardChoiceContainer);
    }

    public void DisableButton()
    {
        // Clearing the callback makes the button inert: OnClick then does nothing and
        // IsInteractable returns false.
        m_Callback = null;
        m_DisableEffect.SetActive(true);
    }

    public bool IsInteractable()
    {
        return m_Callback != null;
    }

    public void SetHighlight(bool aHighlight)
    {
        m_ImgHighlight.enabled = aHighlight;
    }

    public void OnClick()
    {
        if (m_Callback != null)
        {
            m_Callback(Index);
        }
    }
}
