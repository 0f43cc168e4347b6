/*
 * Fills one ranking row from a RankFriendInfo: rank, score, level, nickname, character and pet
 * sprites, and a background color that marks the player's own row. Set_RankItem sets these
 * synchronously, then starts a coroutine that loads the profile picture from a URL. If that load
 * errors or takes more than five seconds, the coroutine shows the default image instead.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.Assertions;


public class item_lastrank : MonoBehaviour
{
    public UISprite m_backimg;
    public UITexture m_uitexture;
    public UILabel m_nickname;
    public UILabel m_ranktext;
    public UILabel m_leveltext;
    public UILabel m_scorevalue;
    public UISprite m_chrimg;
    public UISprite m_petimg;
    public RankFriendInfo m_data;

    public void Set_RankItem(RankFriendInfo _data)
    {
        m_data = _data;
        // A score of zero or less shows "-" in place of the rank, but the score label is filled
        // either way, so a zero score still prints as 0.
        if (_data.Score > 0)
        {
            m_ranktext.text = string.Format("{0}", _data.Rank);
            m_scorevalue.text = string.Format("{0}", _data.Score);
        }
        else
        {
            m_ranktext.text = "-";
            m_scorevalue.text = string.Format("{0}", _data.Score);
        }
        

        m_leveltext.text = string.Format("{0}", _data.CLV);

        m_nickname.text = Util_Game.Get_NickName(_data.NickName);
        m_chrimg.spriteName = Util_Game.Get_ItemSpriteName(_data.Chid);
        m_petimg.spriteName = Util_Game.Get_ItemSpriteName(_data.pid);

        // The row is compared with the stored user id, so only the player's own row gets the first
        // background color.
        if (_data.ID == Util_Setting.Get_UserId())
        {
            m_backimg.color = Util.Get_Color(184, 49, 186);
        }
        else
        {
            m_backimg.color = Util.Get_Color(166, 231, 220);
        }

        // Each call starts a new download, so a row set twice runs two coroutines, and whichever
        // finishes last sets the texture.
        StartCoroutine(load_Image(m_uitexture, _data.SmallImgurl));
    }

    private IEnumerator load_Image(UITexture _obj, string _img_url)
    {
        WWW www = new WWW(_img_url);
        float elapsedTime = 0.0f;

        // elapsedTime adds up game time. At 0.02 s a frame, the wait gives up after 250 frames;
        // with Time.timeScale at 0 it never times out.
        while (!www.isDone)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= 5.0f)
                break;
            yield return null;
        }

        // Covers both cases: a timed-out request that is not done, and a finished request with an
        // error.
        if (!www.isDone || !string.IsNullOrEmpty(www.error))
        {
            _obj.mainTexture = Util_Game.Get_NormalImg();
            yield break;
        }

        _obj.mainTexture = www.texture;
        www.Dispose();
        www = null;
        yield return null;
    }
}
