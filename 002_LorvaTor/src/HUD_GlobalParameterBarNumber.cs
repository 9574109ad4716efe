/*
 * Shows one number marker of a global-parameter bar in one of four states. SetState stores the
 * state and then updates text color, bonus objects and text from serialized per-state values.
 * Pointer enter applies a hover color, and pointer exit restores the color for the current state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;


public class HUD_GlobalParameterBarNumber : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField]
    [Header("Text Colors")]
    private Color InitialColor;
    [SerializeField]
    private Color IncompleteColor;
    [SerializeField]
    private Color HoverColor;
    [SerializeField]
    private Color ActiveColor;

    [SerializeField]
    [Header("Text")]
    private TextMeshProUGUI NumberText;
    /// <summary>
    /// Incomplete reuses InitialText; only Active and Complete have their own strings.
    /// </summary>
    [SerializeField]
    private string InitialText;
    [SerializeField]
    private string ActiveText;
    [SerializeField]
    private string CompleteText;

    [SerializeField]
    [Header("Bonus")]
    private GameObject BonusOnObject;
    [SerializeField]
    private GameObject BonusContainerObject;
    
    public EGlobalParameterNumberState State { get; private set; }

    /// <summary>
    /// The bonus step runs only when both bonus objects are assigned, so markers without a bonus
    /// skip it.
    /// </summary>
    public void SetState(EGlobalParameterNumberState aState)
    {
        State = aState;
        UpdateTextColor();

        if (BonusContainerObject != null && BonusOnObject != null)
        {
            UpdateBonus();
        }

        UpdateText();
    }

    /// <summary>
    /// Initial and Incomplete keep the container with the marker off; Active turns both on;
    /// Complete hides both and disables the container's tooltip if it has one. Nothing here enables
    /// that tooltip again, so a later state change leaves it disabled.
    /// </summary>
    private void UpdateBonus()
    {
        switch (State)
        {
            case EGlobalParameterNumberState.Initial:
                BonusOnObject.gameObject.SetActive(false);
                BonusContainerObject.gameObject.SetActive(true);
                break;
            case EGlobalParameterNumberState.Incomplete:
                BonusOnObject.gameObject.SetActive(false);
                BonusContainerObject.gameObject.SetActive(true);
                break;
            case EGlobalParameterNumberState.Active:
                BonusOnObject.gameObject.SetActive(true);
                BonusContainerObject.gameObject.SetActive(true);
                break;
            case EGlobalParameterNumberState.Complete:
                BonusOnObject.gameObject.SetActive(false);
                BonusContainerObject.gameObject.SetActive(false);
                TooltipTrigger bonusContainer = BonusContainerObject.GetComponent<TooltipTrigger>();
                if(bonusContainer != null)
                {
                    bonusContainer.DisableTooltip();
                }
                break;
            default:
                break;
        }
    }

    private void UpdateTextColor()
    {
        switch (State)
        {
            case EGlobalParameterNumberState.Initial:
            // Complete uses the same color as Initial; only Incomplete and Active get distinct
            // colors.
            case EGlobalParameterNumberState.Complete:
                NumberText.color = InitialColor;
                break;
            case EGlobalParameterNumberState.Incomplete:
                NumberText.color = IncompleteColor;
                break;
            case EGlobalParameterNumberState.Active:
                NumberText.color = ActiveColor;
                break;
            default:
                break;
        }
    }

    private void UpdateText()
    {
        switch (State)
        {
            case EGlobalParameterNumberState.Initial:
                NumberText.text = InitialText;
                break;
            case EGlobalParameterNumberState.Incomplete:
                NumberText.text = InitialText;
                break;
            case EGlobalParameterNumberState.Active:
                NumberText.text = ActiveText;
                break;
            case EGlobalParameterNumberState.Complete:
                NumberText.text = CompleteText;
                break;
            default:
                break;
        }

        // Fix to make sure that the graphic object is enabled at all times. If the text is empty, the UI element is disabled...
        if (string.IsNullOrEmpty(NumberText.text))
        {
            NumberText.text = " ";
        }
    }

    #region Event Handling
    public void OnPointerEnter(PointerEventData aEventData)
    {
        // The hover color lasts only until pointer exit or the next SetState, since both reapply
        // the state's color.
        NumberText.color = HoverColor;
    }

    public void OnPointerExit(PointerEventData aEventData)
    {
        UpdateTextColor();
    }
    #endregion
}
