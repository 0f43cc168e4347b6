/*
 * Drives one stage button on the world map: its number, stars, cleared mark, gate art and an
 * optional friend picture, loaded from the web through a file cache. Select_StageRank checks total
 * stars against unlock thresholds, then either shows a lock message or forwards the zero-based
 * index to the 30_world_map object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class menu_stage : MonoBehaviour 
{
	/**********************************
	* 멤버변수                         *
	***********************************/

	private int m_index;
	
	public UIButton m_stage_btn;
	public UISprite m_stage_btn_img;
	public UILabel m_stage_btn_text;
    public UITexture m_stage_pic;
    public UISprite m_stage_sprite;
	public UISprite m_stage_clear;
	public UISprite[] m_stage_star;
	
	/**********************************
	* 유저 함수                         *
	***********************************/
	#region USER FUNCTION
	public  void Set_StageName(int _index)
	{
		m_index = _index;
		// m_index is zero-based and the label shows it plus one, so index 0 reads 1.
		m_stage_btn_text.text = string.Format("{0}", m_index + 1);
	}
	
	public void Set_StageStar(int star_count)
	{
        // Shows the first star_count of the three stars; for example, 2 shows stars 0 and 1 and
        // hides star 2. Zero stars also hides the cleared mark.
        for (int i = 0; i < 3; i++ )
        {
            if (i < star_count)
            {
                m_stage_star[i].alpha = 1f;
            }
            else
            {
                m_stage_star[i].alpha = 0f;
            }
        }
        if (star_count == 0)
        {
            Set_Clear(false);
        }
        else
        {
            Set_Clear(true);
        }
	}
	
	public Boolean Get_Stage()
	{
		
		 return m_stage_btn.isEnabled;
	}
	
	public void Set_Stage(Boolean _active)
    {
        m_stage_btn.isEnabled = _active;
        
        // Indices 0 to 19 use the normal gate sprite; 20 and above use the ice gate.
        if (m_index < 20)
        {
            
            m_stage_btn_img.spriteName = "worldmap_gate";
        }
        else
        {
            m_stage_btn_img.spriteName = "worldmap_ice_gate";
        }
	}

    public void Set_Picture(Boolean _active,string pic_url)
    {
        m_stage_pic.alpha = _active ? 1 : 0;
        m_stage_sprite.alpha = 0f;
        if (_active)
        {
            // The literal text "null" means no picture and gives the bundled default icon.
            if (pic_url != "null")
            {
                LoadFriendTexture(m_stage_pic, pic_url);
            }
            else
            {
                m_stage_pic.mainTexture = Resources.Load("img/kb_icon") as Texture2D;
            }
        }
    }
    public void LoadFriendTexture(UITexture otherpic, string pic_url)
    {
        // The cache file name comes from the URL's hash code, so a URL downloaded once is read
        // from disk afterwards.
        if (!File.Exists(Globle.WriteablePath + "/ImageCache_" + pic_url.GetHashCode()))
        {
            StartCoroutine(load_Image(otherpic, pic_url));
        }
        else
        {
            StartCoroutine(load_local_Image(otherpic, pic_url));
        }
    }


    IEnumerator load_Image(UITexture _obj, string _img_url)
    {
        WWW www = new WWW(_img_url);
        float elapsedTime = 0.0f;
        // Polls using frame time and gives up after 5 seconds; a timeout or an error shows the
        // default icon and writes no cache file.
        while (!www.isDone)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= 5.0f)
                break;
            yield return null;
        }

        if (!www.isDone || !string.IsNullOrEmpty(www.error))
        {
            print(www.error);
            _obj.mainTexture = Resources.Load("img/kb_icon") as Texture2D;
            www.Dispose();
            yield break;
        }
        _obj.mainTexture = www.texture;
        // Saves the downloaded texture as PNG under the same hash-based name that
        // LoadFriendTexture checks.
        byte[] pngData = www.texture.EncodeToPNG();
        File.WriteAllBytes(Globle.WriteablePath + "/ImageCache_" + _img_url.GetHashCode(), pngData);
        www.Dispose();
        www = null;
        yield return null;
    }
    IEnumerator load_local_Image(UITexture _obj, string _img_url)
    {
        // Reads the cached PNG through a file URL.
        string filePath = "file:///" + Globle.WriteablePath + "/ImageCache_" + _img_url.GetHashCode();
        WWW www = new WWW(filePath);
        yield return www;
        _obj.mainTexture = www.texture;
        www.Dispose();
        www = null;
        yield return null;
    }

    public Texture Get_PicTexture()
    {
        return this.m_stage_pic.mainTexture;
    }

    public void Set_Clear(Boolean _active)
    {
        m_stage_clear.alpha = _active ? 1 : 0;
    }

    public void Select_StageRank()
    {
        int All_star = 0;
        for (int i = 0; i < SaveLoad.instance.Get_Data().stage_data.Length; i++)
        {
            All_star += SaveLoad.instance.Get_Data().stage_data[i].star;
        }
        print(All_star + "  " + BaseGame.stage_index);
        // The conditions are tried in order, so the lowest unmet threshold is reported first.
        // Example: index 12 with 20 stars passes the 10-star test and stops at the 25-star one;
        // index 22 with 8 stars stops at the 10-star message.
        if (m_index > 4 && All_star < 10)
        {
            UIMessage.instance.OpenMessage_Time("10颗星解锁");
        }
        else if (m_index > 9 && All_star < 25)
        {
            UIMessage.instance.OpenMessage_Time("25颗星解锁");
        }
        else if (m_index > 14 && All_star < 35)
        {
            UIMessage.instance.OpenMessage_Time("35颗星解锁");
        }
        else if (m_index > 19 && All_star < 45)
        {
            UIMessage.instance.OpenMessage_Time("45颗星解锁");
        }
        else if (m_index > 24 && All_star < 55)
        {
            UIMessage.instance.OpenMessage_Time("55颗星解锁");
        }
        else
        {
            GameObject.Find("30_world_map").SendMessage("Select_StageRank", m_index);
        }
        // The button sound plays whether or not the stage opens.
        BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
    }

    #endregion
}
