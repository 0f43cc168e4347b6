/*
 * Fills one fight-list row from a FIGHT_DATA record and loads its picture. Set_MessageItem writes
 * the labels, then looks for a cache file named after the hash of the image URL. If the file
 * exists, load_local_Image reads it through a file URL. Otherwise load_Image downloads the URL and
 * writes that same file, so later rows with the same URL skip the download. The cache path is
 * built the same way in all three methods and must stay identical.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class item_fight : MonoBehaviour
{
    public UITexture m_uitexture;
    public UILabel m_nickname;
    public UILabel m_point;
    public UILabel m_result;
    public UILabel m_rewardnum;
    public UISprite m_rewardType;
    public FIGHT_DATA m_data;

    public void Set_MessageItem(FIGHT_DATA _data)
    {
        m_data = _data;
        m_nickname.text = _data.NICKNAME;
        m_point.text = _data.POINT.ToString();

        if (_data.ISOVER)
        {
            m_result.text = "已结束";
        }
        else
        {
            m_result.text = "未结束";
        }

        // Only a rewardType of 100 picks the ball icon; every other value, including 0, shows the
        // coin icon.
        if (_data.rewardType == 100)
        {
            m_rewardType.spriteName = "fight_reward_ball";
        }
        else
        {
            m_rewardType.spriteName = "fight_reward_coin";
        }
        m_rewardnum.text = _data.rewardnum.ToString();
        if (!System.IO.File.Exists(Globle.WriteablePath + "/ImageCache_" + _data.IMG.GetHashCode()))
        {
            StartCoroutine(load_Image(m_uitexture, _data.IMG));
        }
        else
        {
            StartCoroutine(load_local_Image(m_uitexture, _data.IMG));
        }
    }

    private IEnumerator load_Image(UITexture _obj, string _img_url)
    {
        WWW www = new WWW(_img_url);
        float elapsedTime = 0.0f;

        while (!www.isDone)
        {
            elapsedTime += Time.deltaTime;
            // Gives up after five seconds of accumulated frame time; the check below then sees
            // isDone still false and shows the default image instead.
            if (elapsedTime >= 5.0f)
                break;
            yield return null;
        }

        if (!www.isDone || !string.IsNullOrEmpty(www.error))
        {
            _obj.mainTexture = Util_Game.Get_NormalImg();
            www.Dispose();
            yield break;
        }

        Texture2D _Texture = www.texture;
        //Save the current texture
        byte[] pngData = _Texture.EncodeToPNG();
        _Texture.Compress(true);
        _obj.mainTexture = _Texture;

        System.IO.File.WriteAllBytes(Globle.WriteablePath + "/ImageCache_" + _img_url.GetHashCode(), pngData);

        www.Dispose();
        www = null;
        yield return null;
    }

    private IEnumerator load_local_Image(UITexture _obj, string _img_url)
    {
        string filePath = "file:///" + Globle.WriteablePath + "/ImageCache_" + _img_url.GetHashCode();
        WWW www = new WWW(filePath);
        yield return www;
        _obj.mainTexture = www.texture;
        www.Dispose();
        www = null;
        yield return null;
    }


}
