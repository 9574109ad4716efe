using DG.Tweening;
using Eppy;
using LorvaTor;
using UnityEngine;
using UnityEngine.UI;

public class HorseRaceMobile : HorseRace
{
    [Header("Mobile Specific")]
    [SerializeField]
    private Image ImgTitleBar;
    [SerializeField]
    private float BarAlpha = 0.5f;

    /// <summary>
    /// On mobile the category header is hidden and the title bar takes the first winner's color at
    /// alpha BarAlpha.
    /// </summary>
    protected override void ShowWinner()
    {
        base.ShowWinner();

        CategoryLayoutGroup.GetComponent<CanvasGroup>().alpha = 0;

        //set bar color
        var data = MonoSingleton<GameManager>.Instance.Game.GameData;
        // In solo mode m_Winners can be empty, and then the bar color is left as is.
        if (m_Winners.Count == 0)
            return;
        var playerBoardData = data.GetPlayerBoardData(m_Winners[0].Item2.PlayerLocalId);
        var playerColorDef = MonoSingleton<GameManager>.Instance.DataSet.ColorBank.GetPlayerColorDefinition(playerBoardData.PlayerColor);

        ImgTitleBar.color = new Color(playerColorDef.MainColor.r, playerColorDef.MainColor.g, playerColorDef.MainColor.b, BarAlpha);
    }
}
