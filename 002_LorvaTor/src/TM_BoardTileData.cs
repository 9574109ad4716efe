using UnityEngine;

/// <summary>
/// Tile board data
/// </summary>
public class TM_BoardTileData : MonoBehaviour
{
    /***********************************************************************/
    /**********************************PUBLIC***********************************/	
    #region public/
    public TM_BoardTileData()
    {
    }

    // Use this for initialization
    void Start () {
        
	}

    // Update is called once per frame
    void Update()
    {
        
    } 
    #endregion
}
