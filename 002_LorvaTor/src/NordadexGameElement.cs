/*
 * List entry for one game whose text color encodes its state: yellow when selected, blue or cyan
 * when it is the game the user is in, black otherwise.
 */
using LorvaTor;
using LorvaTor.EltaVio;
using UnityEngine;
using UnityEngine.UI;

public class NordadexGameElement : GenericListElement
{
    public Text TextField;

    private bool m_Selected;
    
    private bool m_InGame;
    
    public void SetInfo(object aInstance, string aMethod, object[] aParams, string aText)
    {
        base.SetInfo(aInstance, aMethod, aParams);
        TextField.text = aText;
    }

    public override void SetSelected(bool aSelected)
    {
        m_Selected = aSelected;
        // m_Selected is still stored, but a selected in-game entry keeps its in-game color and
        // skips the base selection call.
        if (m_Selected && m_InGame)
        {
            return;
        }

        TextField.color = aSelected ? Color.yellow : Color.black;
        base.SetSelected(aSelected);
    }

    public void SetInGame(long aInGameId)
    {
        // Parameter 0 must hold a boxed long game ID; unboxing throws if it holds any other type.
        m_InGame = ((long)GetParam(0)).Equals(aInGameId);

        var t_Color = Color.black;
        if (m_InGame)
        {
            // Cyan once the server connection reports the game started, blue before that.
            t_Color = MonoSingleton<NordadexManager>.Instance.ServerConnection.IsInGameStarted? Color.cyan : Color.blue;
        }else if (m_Selected)
        {
            t_Color = Color.yellow;
        }
            
        TextField.color = t_Color;
    }
}
