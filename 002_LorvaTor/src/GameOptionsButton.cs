/*
 * Game options button that registers itself with its GameOptionScreen on Awake, animates a pressed
 * state while the pointer is down, and on release reports its type to the screen, which can then
 * drive the selected look through SelectButton.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GameOptionsButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public enum EGameOptionButtonType
    {
        None                    = 0,
        HamburgerButton         = 1,
        LoggerButton            = 2,
        ChatButton              = 3,
    }

    [Header("Parameters")]
    [SerializeField]
    private EGameOptionButtonType   m_ButtonType;

    [Header("References")]
    [SerializeField]
    private Animator                m_ButtonAnimator;
    [SerializeField]
    private GameOptionScreen        m_GameOptionsScreen;

    public EGameOptionButtonType ButtonType
    {
        get
        {
            return m_ButtonType;
        }
    }

    private void Awake()
    {
        m_GameOptionsScreen.RegisterButton(this);
    }

    public void SelectButton(bool aSelected)
    {
        m_ButtonAnimator.SetBool("IsSelected", aSelected);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        m_ButtonAnimator.SetBool("Pressed", true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        m_ButtonAnimator.SetBool("Pressed", false);

        // Selection is reported on pointer up, not down, after the pressed animation flag is
        // cleared.
        m_GameOptionsScreen.OnButtonSelected(ButtonType);
    }
}
