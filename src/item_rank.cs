/*
 * Fills one leaderboard row from a RankFriendInfo. Rows whose ID equals the local user ID take
 * their nickname and character from saved local data and get a highlight color; other rows use the
 * record's nickname and a random character sprite.
 */
using UnityEngine;

public class item_rank : MonoBehaviour
{
    public UISprite m_backimg;
    public UITexture m_uitexture;
    public UILabel m_nickname;
    public UILabel m_ranktext;
    public UILabel m_leveltext;
    public UILabel m_scorevalue;
    public UISprite m_chrimg;
    public UISprite m_petimg;
    public UIButton m_sendbtn;
    GameObject m_nameback;
    public RankFriendInfo m_data;
    int m_index;
    public bool m_needloadImag;
    bool m_btnActive = true;

    void Start()
    {
        m_nameback = transform.FindChild("00_rank_name_back").gameObject;
        m_nickname.color = Util.Get_Color(255, 194, 34);

        // Only rows placed under the self_rank_list parent show the picture texture.
        if (transform.parent.name == "self_rank_list")
        {
            m_uitexture.gameObject.SetActive(true);
        }
    }

    public void Send_PunchBtn()
    {

        // The punch request is forwarded only while the main menu is in its Init state; in any
        // other state the click is dropped.
        if (menu_main.Instance.Get_State() == Main_State.Init)
            menu_main.Instance.Send_Message(this);
    }

    public void Set_RankItem(RankFriendInfo data)
    {
        m_data = data;
        if (data.Rank > 999)
        {
            m_ranktext.text = "1K+";
        }
        else
        {
            m_ranktext.text = string.Format("{0}", data.Rank);
        }

        // The grouping format prints nothing for zero, so zero and negative scores use the plain
        // format; for example 1234567 becomes "1,234,567" while 0 stays "0".
        if (data.Score > 0)
        {
            m_scorevalue.text = string.Format("{0:###,###,###,###}", data.Score);
        }
        else
        {
            m_scorevalue.text = string.Format("{0}", data.Score);
        }


        //me
        if (data.ID == Util_Setting.Get_UserId())
        {
            m_nickname.text = Util_Game.Get_NickName(SaveLoad.instance.Get_UserInfo().nickname.Trim('"'));
            m_backimg.color = Util.Get_Color(9, 228, 240);
            m_chrimg.spriteName = Util_Game.Get_ItemSpriteName(SaveLoad.instance.Get_Data().selectchr + (int)ITEM.CHAR_0);
        }
        else
        {
            m_nickname.text = Util_Game.Get_NickName(data.NickName.Trim('"'));
            m_backimg.color = Util.Get_Color(225, 224, 168);
            // The integer Random.Range excludes its upper bound, so one of four sprites starting
            // at CHAR_0 is picked, and it can differ on each call.
            m_chrimg.spriteName = Util_Game.Get_ItemSpriteName(Random.Range(0, 4) + (int)ITEM.CHAR_0);
        }
    }


}
