/*
 * Renders a tag requirement as the tag icon, with a count shown only when more than one tag is
 * needed.
 */
using TMPro;
using UnityEngine;

public class TagsReqUI : BaseCardRequirementUI
{
    [SerializeField]
    private TextMeshProUGUI m_TxtTagQuantity;
    [SerializeField]
    private CardTagUI m_CardTagUI;
	
	#region Public Methods

    public override void ConfigureCardRequirementUI(TM_CardRequirement aCardRequirement)
    {
        var tagsReq = aCardRequirement as TagRequirement;
        if (tagsReq == null)
        {
            return;
        }

        if (tagsReq.Value > 1)
        {
            m_TxtTagQuantity.text = tagsReq.Value.ToString();
        }
        else
        {
            // A value of 1 or less hides the count instead of printing it.
            m_TxtTagQuantity.gameObject.SetActive(false);
        }

        m_CardTagUI.SetTag(tagsReq.TagType);
    }

    #endregion
}
