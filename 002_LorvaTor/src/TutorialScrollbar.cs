/*
 * Tags a scrollbar with a tutorial scrollbar type and caches its Scrollbar component on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialScrollbar : MonoBehaviour
{
    public ETutorialScrollbarType ScrollbarType;
    public Scrollbar Scrollbar { get; set; }

    public void Awake()
    {
        Scrollbar = GetComponent<Scrollbar>();
    }
}
