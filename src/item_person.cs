/*
 * Fills a friend row with a nickname and a profile picture, which it looks for in three places in
 * turn. First is the Texture kept on the RankFriendInfo, then a PNG under
 * persistentDataPath/ImageCache named by the URL's hash code, then the network. A network load
 * writes that PNG. Both loaders store the texture back on m_data, so a later call with the same
 * data object skips loading.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class item_person : MonoBehaviour
{
    public UITexture m_uitexture;
    public UILabel m_nickname;
    public RankFriendInfo m_data;
    string path = Application.persistentDataPath + "/ImageCache/";

    public void Set_RankItem(RankFriendInfo _data)
    {
        m_data = _data;
        m_nickname.text = Util_Game.Get_NickName(_data.NickName);
        if (_data.texture == null)
        {
            // The cache key is the URL's string hash code, so a negative hash gives a file name
            // such as "ImageCache/-12345".
            if (!File.Exists(path + _data.SmallImgurl.GetHashCode()))
            {

                StartCoroutine(load_Image(m_uitexture, _data.texture, _data.SmallImgurl));
            }
            else
            {
                StartCoroutine(load_local_Image(m_uitexture, _data.texture, _data.SmallImgurl));
            }

        }
        else
        {
            m_uitexture.mainTexture = _data.texture;
        }
    }


    private IEnumerator load_Image(UITexture _obj, Texture _texture, string _img_url)
    {
        WWW www = new WWW(_img_url);
        float elapsedTime = 0.0f;

        while (!www.isDone)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= 5.0f)
                break;
            yield return null;
        }

        if (!www.isDone || !string.IsNullOrEmpty(www.error))
        {
            _obj.mainTexture = Util_Game.Get_NormalImg();
            _texture = null;
            yield break;
        }

        _obj.mainTexture = www.texture;
        m_data.texture = _obj.mainTexture;
        //Save the current texture
        byte[] pngData = www.texture.EncodeToPNG();
        // The downloaded texture is encoded as PNG before it is written, whatever format was
        // fetched.
        System.IO.File.WriteAllBytes(path + _img_url.GetHashCode(), pngData);

        www.Dispose();
        www = null;
        yield return null;
    }

    private IEnumerator load_local_Image(UITexture _obj, Texture _texture, string _img_url)
    {
        // Reads the cached file through WWW with a file URL and waits by yielding the request
        // itself, with no five-second limit.
        string filePath = "file:///" + path + _img_url.GetHashCode();
        WWW www = new WWW(filePath);
        yield return www;
        _obj.mainTexture = www.texture;
        m_data.texture = _obj.mainTexture;
        www.Dispose();
        www = null;
        yield return null;
    }



}
