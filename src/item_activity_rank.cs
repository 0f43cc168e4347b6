/*
 * Fills one leaderboard row with nickname, score and rank, and loads its avatar image. Images are
 * cached on disk under Globle.WriteablePath in files named by the hash code of the image URL. A
 * cached file is read back through a file URL; otherwise the image is downloaded, shown and
 * written to that cache file for next time.
 */
using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// 排行榜信息
/// </summary>
public class item_activity_rank : MonoBehaviour {
    /// <summary>
    /// 图片地址
    /// </summary>
    public UITexture m_uitexture;
    /// <summary>
    /// 昵称
    /// </summary>
    public UILabel m_nickname;
    /// <summary>
    /// 分数
    /// </summary>
    public UILabel m_point;
    /// <summary>
    /// 排名
    /// </summary>
    public UILabel m_rank;

    /// <summary>
    /// 数据
    /// </summary>
    public ACTIVITY_RANK m_data;

    /// <summary>
    /// 设置信息
    /// </summary>
    /// <param name="_data"></param>
    public void Set_MessageItem(ACTIVITY_RANK _data) 
    {
        m_data = _data;
        m_nickname.text = _data.NICKNAME;
        m_point.text = _data.POINT.ToString();
        m_rank.text = _data.RANK.ToString();
        // A null IMG leaves the texture as it was.
        if (_data.IMG != null)
        {
            if (!File.Exists(Globle.WriteablePath + "/ImageCache_" + _data.IMG.GetHashCode()))
            {
                StartCoroutine(load_Image(m_uitexture, _data.IMG));
            }
            else 
            {
                StartCoroutine(load_local_Image(m_uitexture, _data.IMG));
            }
        }
    }

    IEnumerator load_Image(UITexture _obj, string _img_url)
    {
        // Start a download of the given URL
        WWW www = new WWW(_img_url);
        float elapsedTime = 0.0f;

        // Wait for download to complete
        while (!www.isDone)
        {
            elapsedTime += Time.deltaTime;

            // Gives up after five seconds counted with Time.deltaTime; an unfinished or failed
            // download falls back to the default image from Util_Game.
            if (elapsedTime >= 5f)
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

        // Encoded before Compress so the cached PNG holds the downloaded pixels rather than the
        // compressed texture.
        byte[] pngData = _Texture.EncodeToPNG();

        _Texture.Compress(true);

        _obj.mainTexture = _Texture;

        File.WriteAllBytes(Globle.WriteablePath + "/ImageCache_" + _img_url.GetHashCode(), pngData);

        www.Dispose();
        www = null;
        yield return null;
    }
    IEnumerator load_local_Image(UITexture _obj, string _img_url)
    {
        // Must build the same name as the download path, from the hash of the URL, or the cache
        // file is not found.
        string filePath = "file:///" + Globle.WriteablePath + "/ImageCache_" + _img_url.GetHashCode();

        // Start a download of the given URL
        WWW www = new WWW(filePath);
        yield return www;

        _obj.mainTexture = www.texture;

        www.Dispose();
        www = null;
        yield return null;
    }
}
