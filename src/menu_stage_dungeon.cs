/*
 * Dungeon stage button: stores its index, is enabled on request, and when pressed opens the stage
 * through 30_world_map only while dungeon entries remain.
 */
using System;
using UnityEngine;

public class menu_stage_dungeon : MonoBehaviour 
{
	/**********************************
	* 멤버변수                         *
	***********************************/

	private int m_index;
	
	public UIButton m_stage_btn;

	
	/**********************************
	* 유저 함수                         *
	***********************************/
	#region USER FUNCTION
	public  void Set_StageName(int _index)
	{
		m_index = _index;
	}
	
	public void Set_Stage(Boolean _active)
    {
        m_stage_btn.isEnabled = _active;
    }

    public void Select_StageRank()
    {
        // Entries left are the maximum minus the count used; zero or fewer shows the exceeded
        // popup.
        int stage_left = Data_NetWork.Instance.dungeon_maxcnt - Data_NetWork.Instance.dungeon_cnt;
        if (stage_left > 0)
        {
            BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
            GameObject.Find("30_world_map").SendMessage("Select_StageRank", m_index);
        }
        else
        {
            menu_popup.instance.Set_Popup(Message_State.NET_DUNGEON_EXCEED);
        }
        
    }

    #endregion
}
