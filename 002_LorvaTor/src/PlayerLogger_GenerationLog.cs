using LorvaTor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Generation marker in the log, showing the generation level it was created for.
/// </summary>
public class PlayerLogger_GenerationLog : MonoBehaviour
{
    //============================================================================================
    // FIELDS
    //============================================================================================

    [Header("References")]
    [SerializeField]
    private TextMeshProUGUI m_NumberText;

    private int m_GenerationLevel;


    //============================================================================================
    // PUBLIC FUNCTIONS
    //============================================================================================

    /// <summary>
    /// Set the number of generations that have played out at this point in the game.
    /// </summary>
    /// <param name="aGenerationLevel"></param>
    public void Initialize(int aGenerationLevel)
    {
        m_GenerationLevel = aGenerationLevel;
        // Concatenating with an empty string turns the number into text.
        m_NumberText.text = m_GenerationLevel + "";
    }
}
