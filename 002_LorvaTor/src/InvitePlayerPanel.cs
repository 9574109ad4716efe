/*
 * On start, shows the no-friends notice only when the connection's friend list is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using LorvaTor.EltaVio;
using LorvaTor;

public class InvitePlayerPanel : MonoBehaviour
{
    [SerializeField] private GameObject NoFriendsInfo;

    public void Start()
    {
        NoFriendsInfo.SetActive(TM_NordadexManager.Instance.ServerConnection.FriendList.Count == 0);
    }
}
