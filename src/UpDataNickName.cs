/*
 * Lets the player set a nickname. Show_NickName opens the panel with a random suggestion. OK saves
 * the entered name to the label, the global user info and the save data, then closes the panel and
 * refreshes both rank lists.
 */
using UnityEngine;
using System.Security.Cryptography.X509Certificates;

public class UpDataNickName : MonoBehaviour
{
    public UIInput nickName;
    public GameObject Ok;
    public GameObject Cancel;
    public UILabel Nickname;
    public  menu_rank menu_rank;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(Ok).onClick = nickName_OnClick;
        UIEventListener.Get(Cancel).onClick = nickName_Close;
    }

    void nickName_OnClick(GameObject go)
    {
        // Only an exact match with a banned entry is caught, so a name that merely contains one
        // passes. A match is replaced by a random name, and after the notice, saving continues
        // with that name.
        if (QQMainPanel.Instance.BadData.Find(x => x == nickName.text) != null)
        {
            nickName.text =Util_Game.Get_RandomName();
            UIMessage.instance.OpenMessage(string.Empty, "非法字符", bo =>
                {
                });
        }
        
        print(nickName.text);
        Nickname.text = nickName.text;
        Globle.User_Info.username = nickName.text;
        Globle.User_Info.nickname = nickName.text;
        SaveLoad.instance.Get_UserInfo().nickname = nickName.text;
        SaveLoad.instance.Get_UserInfo().username = nickName.text;
        SaveLoad.instance.Save_Data();
        
        Hide_NickName();

        this.menu_rank.Refresh_SelfRank();
        this.menu_rank.Refresh_AllRank();
    }

    void nickName_Close(GameObject go)
    {
        Hide_NickName();
    }

    public void Show_NickName()
    { 
        nickName.text = Util_Game.Get_RandomName();
        Util.Move_Panel(this.gameObject, true, true);
    }

    void Hide_NickName()
    {
        Util.Move_Panel(this.gameObject, false, true);
    }
}
