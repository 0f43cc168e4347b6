/*
 * Character actions for a running game: warping, using skills, working out the movement step, and
 * showing equipped item textures on the bone animation. Warp and skill use do nothing while the
 * character is in DIE or DIE_IDLE, and both act through BaseGame.chrscript. Skill use also updates
 * a mission counter and the selected character's skill stock in Data_NetWork. Set_ChrItem goes
 * through four item slots and either swaps in textures for the item's tier or puts back the
 * default look.
 */
using UnityEngine;
using SmoothMoves;

public class Util_Chr : MonoBehaviour {
	/////////////////////////////////////////////////////////////////////////
	//워프
	public static void Action_Warp()
	{
		if(BaseGame.chrscript.Chr_State != CHR_STATE.DIE_IDLE && BaseGame.chrscript.Chr_State != CHR_STATE.DIE)
		{
			// The score is stored only while the counter is still 0, so later warps keep the value
			// from the first one.
			if(Globle.MissionCount[(int)NEW_MISSION_TYPE.MISSION_WARPSCORE] == 0)
			{
				Globle.MissionCount[(int)NEW_MISSION_TYPE.MISSION_WARPSCORE] = Util_Game.Get_TotalScore();
			}
			if(Globle.MissionCount[(int)NEW_MISSION_TYPE.MISSION_WARPSCORE_NOREVIVE] == 0)
			{
				Globle.MissionCount[(int)NEW_MISSION_TYPE.MISSION_WARPSCORE_NOREVIVE] = Util_Game.Get_TotalScore();
			}
			

            ///////////////
            //활/안활인지구별
            if (BaseGame.isfever)
            {
                // Fever uses its own warp state.
                BaseGame.chrscript.Change_ChrState(CHR_STATE.FEVER_WARP1);
            }
            else
            {
                BaseGame.chrscript.Change_ChrState(CHR_STATE.JUMP_WARP1);
                
            }
		}
	}
	
	/////////////////////////////////////////////////////////////////////////
	//액션으로 불렀을때
	public static void Action_Skill(int _index)
	{
		// Calls outside the GAME state are ignored.
		if(BaseGame.game_state == GAME_STATE.GAME)
		{
			Uset_GameSkill(_index);
		}
	}
	
	/////////////////////////////////////////////////////////////////////////
	//스킬 쓸경우
	public static void Uset_GameSkill(int _index)
	{		
		//쓸수있는지 체크
		if(BaseGame.isfever
			|| BaseGame.chrscript.Get_chrSkill(_index)
			|| BaseGame.chrscript.Chr_State == CHR_STATE.DIE_IDLE
			|| BaseGame.chrscript.Chr_State == CHR_STATE.DIE)
		{
			// Returns while in fever, when Get_chrSkill is already true for this index, or when
			// dead. Nothing is counted or spent in that case.
			return;
		}
		// This counter rises on every use that passes the check, even when the stock below is
		// already 0. The skill still fires in that case.
		Globle.MissionCount[(int)NEW_MISSION_TYPE.MISSION_SKILL]+=1;
		
		if(Data_NetWork.Instance.chr_data[BaseGame.sel_chr].skill_count[_index]>0)
		{
			Data_NetWork.Instance.chr_data[BaseGame.sel_chr].skill_count[_index]-=1;
				// The item id used for a skill is its index plus 400, so skill 2 records item 402.
				Util_Game.Plus_GameUseItem(_index+400,1);
		}

		// Index 0 changes the character state, and 1 to 3 each turn on a skill flag. Any other
		// index only gets the counting above.
		if(_index == 0)
		{
			//해일
			BaseGame.chrscript.Change_ChrState(CHR_STATE.SKILL_WIDEPUNCH);
		}
		else if(_index == 1)
		{
			//스킬2
			BaseGame.chrscript.Set_ActiveChrSkill(CHR_SKILL.CALL, true);
		}
		else if(_index == 2)
		{
			//스킬3
			BaseGame.chrscript.Set_ActiveChrSkill(CHR_SKILL.BIG, true);
		}
		else if(_index == 3)
		{
			BaseGame.chrscript.Set_ActiveChrSkill(CHR_SKILL.FAR_ATTACK, true);
		}
		
	}
	
	//스킬제외하고 이동의 문제
	public static float Get_ChrPlusMove()
	{
		float ReturnFloat = 0;
		
		// Forward steps are larger than backward ones, and BIG raises each: 0.35 or 0.25 forward,
		// 0.15 or 0.1 back.
		if(BaseGame.forwordlayer)
		{
			//앞으로 이동
			if(BaseGame.chrscript.Get_chrSkill((int)CHR_SKILL.BIG))
			{
				ReturnFloat = 0.35f;
			}
			else
			{
				ReturnFloat = 0.25f;
			}
		}
		else
		{
			//뒤로이동
			if(BaseGame.chrscript.Get_chrSkill((int)CHR_SKILL.BIG))
			{
				ReturnFloat = 0.15f;
			}
			else
			{
				ReturnFloat = 0.1f;
			}
		}
		if(BaseGame.chrscript.Chr_State == CHR_STATE.DIE)
		{
			// While dying the step is cut to 40%, so 0.25 becomes 0.1.
			ReturnFloat *= 0.4f;
		}
		
		return ReturnFloat;	
	}

	//아이템 액션
	public static void Set_ChrItem(BoneAnimation _animation)
	{
		// From the bone and texture names below, slots 0 to 3 are head, tail, hands and feet.
		for(int i=0; i<4; ++i)
		{
			int level = Util_Game.Get_ChrItemlevel(BaseGame.sel_chr,i);

			if(level>0)
			{
				//레벨에 따른 아이템 단계 설정
				int level2 = (level-1)/BaseGame.item_nextlevel+1;

				switch(i)
				{
				case 0:
					// The head swaps the character's tier-01 texture inside item_set, not a hero
					// texture. It then shows the item_head bone and hides r_mouse.
					_animation.SwapTexture("item_set", "c"+string.Format("{0:00}",BaseGame.sel_chr)+"_item"+string.Format("{0:00}",1)+"_head",
					                       "item_set", "c"+string.Format("{0:00}",BaseGame.sel_chr)+"_item"+string.Format("{0:00}",level2)+"_head");
					
					_animation.HideBone("item_head",false);
					_animation.HideBone("r_mouse",true);
					break;
				case 1:
					// Names are built from the selected character number and the tier, both padded
					// to two digits. Character 3 at tier 2 swaps c03_normal_tail for
					// item02_normal_tail.
					_animation.SwapTexture("hero","c"+string.Format("{0:00}",BaseGame.sel_chr)+"_normal_tail", 
					                       "item_set", "item"+string.Format("{0:00}",level2)+"_normal_tail");
					break;
				case 2:
					// Each hand pose needs its own swap. The normal hand textures take the item's
					// run textures.
					_animation.SwapTexture("hero","c"+string.Format("{0:00}",BaseGame.sel_chr)+"_normal_handL", 
					                       "item_set", "item"+string.Format("{0:00}",level2)+"_run_handL");
					_animation.SwapTexture("hero","c"+string.Format("{0:00}",BaseGame.sel_chr)+"_ready_handL", 
					                       "item_set", "item"+string.Format("{0:00}",level2)+"_ready_handL");
					_animation.SwapTexture("hero","c"+string.Format("{0:00}",BaseGame.sel_chr)+"_kick_handL", 
					                       "item_set", "item"+string.Format("{0:00}",level2)+"_kick_handL");
					_animation.SwapTexture("hero","c"+string.Format("{0:00}",BaseGame.sel_chr)+"_damage_handR", 
					                       "item_set", "item"+string.Format("{0:00}",level2)+"_damage_handR");					
					//0레어2스킬
					_animation.SwapTexture("hero","c"+string.Format("{0:00}",BaseGame.sel_chr)+"_skill01_handL", 
					                       "item_set", "item"+string.Format("{0:00}",level2)+"_skill01_handL");
					//1레어2스킬
					_animation.SwapTexture("hero","c"+string.Format("{0:00}",BaseGame.sel_chr)+"_punchA2_handL", 
					                       "item_set", "item"+string.Format("{0:00}",level2)+"_punchA2_handL");
					

					
					_animation.SwapTexture("hero","c"+string.Format("{0:00}",BaseGame.sel_chr)+"_normal_handR", 
					                       "item_set", "item"+string.Format("{0:00}",level2)+"_run_handR");
					_animation.SwapTexture("hero","c"+string.Format("{0:00}",BaseGame.sel_chr)+"_ready_handR", 
					                       "item_set", "item"+string.Format("{0:00}",level2)+"_ready_handR");
					_animation.SwapTexture("hero","c"+string.Format("{0:00}",BaseGame.sel_chr)+"_kick_handR", 
					                       "item_set", "item"+string.Format("{0:00}",level2)+"_kick_handR");
					//0레어2스킬
					_animation.SwapTexture("hero","c"+string.Format("{0:00}",BaseGame.sel_chr)+"_skill01_handR", 
					                       "item_set", "item"+string.Format("{0:00}",level2)+"_skill01_handR");
					//1레어3소지
					_animation.SwapTexture("hero","c"+string.Format("{0:00}",BaseGame.sel_chr)+"_punchA1_handR", 
					                       "item_set", "item"+string.Format("{0:00}",level2)+"_punch_handR");
					break;
				case 3:	
					_animation.SwapTexture("hero","c"+string.Format("{0:00}",BaseGame.sel_chr)+"_normal_footL", 
					                       "item_set", "item"+string.Format("{0:00}",level2)+"_normal_footL");
			
					_animation.SwapTexture("hero","c"+string.Format("{0:00}",BaseGame.sel_chr)+"_kick_footL", 
					                       "item_set", "item"+string.Format("{0:00}",level2)+"_kick_footL");
					
					_animation.SwapTexture("hero","c"+string.Format("{0:00}",BaseGame.sel_chr)+"_normal_footR", 
					                       "item_set", "item"+string.Format("{0:00}",level2)+"_normal_footR");
					
					_animation.SwapTexture("hero","c"+string.Format("{0:00}",BaseGame.sel_chr)+"_kick_footR", 
					                       "item_set", "item"+string.Format("{0:00}",level2)+"_kick_footR");
					
					break;
				}
			}
			else
			{
				// With no item level the slot is reset: the head hides item_head and shows r_mouse
				// again, and the other slots restore their bones' own textures. This undoes an
				// earlier swap after the item is removed.
				switch(i)
				{
				case 0:

					_animation.HideBone("item_head",true);
					_animation.HideBone("r_mouse",false);
					break;
				case 1:
					_animation.RestoreBoneTexture("r_tail");
					break;
				case 2:
					_animation.RestoreBoneTexture("c_hand_L");
					_animation.RestoreBoneTexture("c_hand_R");
					break;
				case 3:	
					_animation.RestoreBoneTexture("r_foot_L");
					_animation.RestoreBoneTexture("r_foot_R");

					break;
				}
			}
			
		}
	}
}
