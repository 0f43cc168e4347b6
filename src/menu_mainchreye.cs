/*
 * Makes the selected character's eye overlay blink at random intervals. Set_ChrEye places the
 * overlay for the character and starts it hidden. Update counts frames only while the main menu or
 * stage info is showing, and flips visibility once the count exceeds a random limit.
 */
using UnityEngine;

public class menu_mainchreye : MonoBehaviour 
{
	public UISprite	m_img_chr_eye;
	

	private bool	m_isActive;
	
	private int		m_chr_eye_count;
	private int		m_chr_eye_countMax;
	private bool	m_chr_eye_isActive;
	
	
	public void Set_ChrEye(int _index)
	{
		// Holds one offset per character index from 0 to 4; any other index is out of range.
		Vector3[] poss = 	new Vector3[5] 
		{new Vector3(204.5f , 62f , 0)			//%0
		,new Vector3(226.6f , 54.5f , 0)		//%1
		,new Vector3(211f , 43f , 0)			//%2
		,new Vector3(238f , 54f , 0)			//%3
		,new Vector3(225.7f , 71f , 0)};		//%4

		m_img_chr_eye.transform.localPosition = poss[_index];
		m_img_chr_eye.spriteName = string.Format("{0}_blink" , Util_Game.Get_ItemSpriteName(600+_index));
		m_img_chr_eye.MakePixelPerfect();
		
		m_chr_eye_count = 0;
		m_isActive = true;
		
		Set_Chr_Eye(false);
	}
	
	private void Set_Chr_Eye(bool _isactive)
	{
		m_chr_eye_count = 0;
		m_chr_eye_isActive = _isactive;
		
		if(_isactive == true)
		{
			// The int form of Random.Range excludes its upper bound, so the limit is 5–9 frames
			// while visible and 50–399 while hidden. The flip happens on the Update after the
			// count exceeds the limit.
			m_chr_eye_countMax = Random.Range(5, 10);
		}
		else
		{
			m_chr_eye_countMax = Random.Range(50, 400);
		}
		
		m_img_chr_eye.alpha = _isactive == true ? 1 : 0;
		
		return;
	}
	
	void Update () 
	{
		if(m_isActive == false)
		{
			return;
		}
		
		if(BaseGame.game_state == GAME_STATE.MENU_MAIN || BaseGame.game_state == GAME_STATE.STAGE_INFO)
		{
			if(m_chr_eye_count > m_chr_eye_countMax)
			{
				Set_Chr_Eye(!m_chr_eye_isActive);
			}
			else
			{
				m_chr_eye_count++;
			}
		}
	}
	
}
