/*
 * Scrolls a layered background sideways while the game runs. Set_GameStart sets up rows of sprites
 * for the current theme and lays out each row's three copies side by side. Update_Wave then moves
 * the rows at different speeds and wraps each copy to the right once it passes the left edge,
 * giving an endless strip. Scrolling runs only if the saved option allows it.
 */
using System;
using UnityEngine;


public class Bg_Control : MonoBehaviour
{
	private int wave_layer = 4;
	private int wave_Count = 3;
	
	private bool ismove_wave;
	private float[] wave_speed;
	private float[] wave_MaxSize;
	private Transform[,] wave_obj;
	private Vector3 m_pos;
	private int wave_delay_cnt = 0;
	
	#region color_var
	private Color m_ChangeColor;
	private bool m_isChangeColor;
	private int sky_color_index = 0;
	private int sky_color = 0;
	private float sky_time = 0.0f;
	#endregion
	
	
	public tk2dSprite m_skysprite;
	public tk2dSprite m_layer_01_sprite;
	public tk2dSprite m_layer_01_tile;
	public tk2dSprite[] m_layer_sprite;

	private void OnDestroy()
	{
		this.wave_speed = null;
		this.wave_MaxSize = null;
		this.wave_obj = null;
	}

	
	public void Set_GameStart()
	{
		this.init_wave();
	}
	
	
	void Update ()
	{
		if(BaseGame.isPause) return;
		
		this.Update_Wave();
	}
	
	public int Get_SkyIndex()
	{
		return sky_color_index;
	}
	
	public void Set_SkyColor(int _index, bool _isUpdate)
	{
	}

	
	private void init_wave()
	{
		Vector3 temp_pos = Vector3.zero;
		string temp_str;
		
		if(this.wave_obj == null)
		{
			float[] speed_temp = {0.4f, 0.5f, 0.6f, 0.65f};
			this.wave_speed = speed_temp;
			
			this.wave_obj = new Transform[this.wave_layer, this.wave_Count];
			this.wave_MaxSize = new float[this.wave_layer];
			
			float max_size = (2.0f + UnityEngine.Random.Range(0.0f,0.51f));
			for(int l = 0; l < this.wave_layer; ++l)
			{
				for(int i = 0; i < this.wave_Count; ++i)
				{
					// m_layer_sprite is read as rows of three, so it needs at least 12 sprites:
					// row l, copy i is element l×3+i.
					this.wave_obj[l, i] = m_layer_sprite[(l*3)+i].transform;
				}
				// Each row is 0.1 narrower than the one before, starting from a shared random
				// width between 2.0 and 2.51; a base of 2.3 gives 2.3, 2.2, 2.1 and 2.0.
				wave_MaxSize[l] = max_size-(l*0.1f);
			}
		}
		
		temp_str = string.Format("bg_{0:00}_sky", BaseGame.game_thema);
		m_skysprite.SetSprite(temp_str);
		
		temp_str = string.Format("bg_{0:00}_layer01", BaseGame.game_thema);
		m_layer_01_sprite.SetSprite(temp_str);
		temp_str = string.Format("bg_{0:00}_layer01_tile", BaseGame.game_thema);
		m_layer_01_tile.SetSprite(temp_str);
		
		for(int l = 0; l < this.wave_layer; ++l)
		{
			for(int i = 0; i < this.wave_Count; ++i)
			{
				// Rows 0 to 2 take layer02 to layer04, and row 3 also takes layer04; for theme 3,
				// row 0 gets bg_03_layer02.
				if(l == wave_layer-1)
					temp_str = string.Format("bg_{0:00}_layer{1:00}", BaseGame.game_thema, l+1);
				else if(l == 3)
					temp_str = string.Format("bg_{0:00}_layer{1:00}", BaseGame.game_thema, l+1);
				else
					temp_str = string.Format("bg_{0:00}_layer{1:00}", BaseGame.game_thema, l+2);
					
				m_layer_sprite[(l*3)+i].SetSprite(temp_str);
			}
		}

		// Only theme 9 sets colors here, hiding layer01 and row 2; other themes keep the colors
		// they already have.
		if(BaseGame.game_thema == 9)
		{
			m_skysprite.color = Color.white;
			m_layer_01_sprite.color = Color.clear;
			m_layer_01_tile.color = Color.clear;
			for(int l = 0; l < this.wave_layer; ++l)
			{
				for(int i = 0; i < this.wave_Count; ++i)
				{
					if(l == 2) {
						m_layer_sprite[(l*3)+i].color = Color.clear;
					}
					else
					{
						m_layer_sprite[(l*3)+i].color = Color.white;
					}
				}
			}
		}
		
		for(int l = 0; l < this.wave_layer; ++l)
		{
			for(int c = 0; c < this.wave_Count; ++c)
			{
				temp_pos = this.wave_obj[l, c].position;
				// Copies start one width apart: a width of 2.0 gives -2, 0 and 2.
				temp_pos.x = (c*wave_MaxSize[l])-wave_MaxSize[l];
				this.wave_obj[l, c].position = temp_pos;
			}
		}
		Set_Wave(SaveLoad.instance.Get_Data().option[(int)OPTION_STATE.QUALITY]);
	}
	
	private void Set_Wave(bool _isupdate)
	{
		this.ismove_wave = _isupdate;
	}
	
	private float _movebase, _movevalue, _endposx;
	private void Update_Wave()
	{
		if(!this.ismove_wave) return;
		
		if(BaseGame.gamespeed > 0)
		{
			if(BaseGame.game_state == GAME_STATE.GAME || BaseGame.isTutorial == true)
			{
				// Moves only on every third frame, so each step below covers three frames.
				if(++wave_delay_cnt > 2)
				{
					wave_delay_cnt = 0;
					
					_movevalue = 0.0f;
					_endposx = 0.0f;
					_movebase = BaseGame.gamespeed;
					// Only the first three rows move; row 3 stays where init_wave put it.
					for(int l = 0, max = 3 ; l < max; ++l)
					{
						_movevalue = _movebase*wave_speed[l];
						_endposx = wave_MaxSize[l]+(wave_MaxSize[l]*0.5f);
						for(int c = 0; c < this.wave_Count; ++c)
						{
							this.m_pos = this.wave_obj[l, c].position;
							// With width 2.0, gamespeed 0.1 and speed 0.4, the step is 0.04 and
							// the edge is ±3.0. A copy at -2.97 would reach -3.01, so it jumps to
							// 3.0 - 0.1 = 2.9 instead.
							if(this.m_pos.x-_movevalue <= -_endposx)
							{
								this.m_pos.x = _endposx-(_movevalue*2.5f);
								this.wave_obj[l, c].position = this.m_pos;
							}
							else
							{
								this.wave_obj[l, c].Translate(-_movevalue, 0, 0);
							}
						}
					}
				}
			}
		}
	}
}
