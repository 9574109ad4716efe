/*
 * Gives a UI form keyboard control: releasing Tab moves the selection to the next entry of
 * m_SelectableObj, wrapping around, and releasing Enter or keypad Enter clicks m_EnterBtn.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;

public class KeyboardNavigator : MonoBehaviour
{
    #region attributes

    public GameObject[]	m_SelectableObj;
    public Button		m_EnterBtn;

    #endregion

    #region methods

    void	Update()
    {
        TabUpdate();
        EnterUpdate();
    }

    void	TabUpdate()
    {
        if ( !Input.GetKeyUp( KeyCode.Tab ) )
            return;

        int currentIndex = -1;
        for ( int i = 0; i < m_SelectableObj.Length; i++ )
        {
            if ( EventSystem.current.currentSelectedGameObject != m_SelectableObj[i] )
                continue;

            currentIndex = i;
        }

        if ( m_SelectableObj.Length == 0 )
            return;
        
        // Steps one entry forward with wraparound, e.g. index 2 of 3 becomes 0. When nothing in
        // the array is selected, the index starts at -1, so entry 0 is selected.
        currentIndex = ( currentIndex + 1 ) % m_SelectableObj.Length;

        EventSystem.current.SetSelectedGameObject( m_SelectableObj[currentIndex] );
    }

    void	EnterUpdate()
    {
        if ( !Input.GetKeyUp( KeyCode.Return ) && !Input.GetKeyUp( KeyCode.KeypadEnter ) )
            return;

        m_EnterBtn.onClick.Invoke();
    }
    #endregion

}
