/*
 * A road tile that scrolls left and retires itself once it is off screen. Create_Object picks the
 * sprite named for the current theme and type, places and scales the tile and makes it ACTIVE.
 * Move_Block, called each tick from elsewhere, shifts active tiles by the game speed. Past x -4 it
 * switches them to INACTIVE, which clears the color and hands the object to the garbage control,
 * or destroys it when there is none.
 */
using UnityEngine;

public class game_road : MonoBehaviour {	
	
	private Transform myTransform;
	public ROAD_TYPE m_type	;
	public OBJ_STATE m_state;
	private tk2dSprite m_sprite;
		
	//--------------------------------------------------------------------------
	// 속성
	//--------------------------------------------------------------------------
	
	public OBJ_STATE State { get { return this.m_state; }	}
	
	//--------------------------------------------------------------------------
	
	private string Get_AniName(ROAD_TYPE _type)
	{
		// Theme 3 with a type value of 0 gives "road_03_type_01".
		return string.Format("road_{0:00}_type_{1:00}", BaseGame.game_thema,(int)_type+1);
	}
	
	//--------------------------------------------------------------------------
	// Function
	//--------------------------------------------------------------------------
	
	// 블럭의 상태를 변경한다.
	public void Change_State(ROAD_TYPE _type, OBJ_STATE _state)
	{
		m_type = _type;
		m_state = _state;
		
    	switch (_state) 
		{	
			case OBJ_STATE.INIT:
			{
			}	
			break;
			
			
			case OBJ_STATE.ACTIVE:
			{
				m_sprite.color	=	Color.white;  	
			}
			break;
			
			case OBJ_STATE.INACTIVE:
			{		
				m_sprite.color	=	Color.clear;  	
				Delete_Object();
			}
			break;
		}
	}
		
	/// <summary>
	/// Caches the sprite and transform first, so it can be called before Create_Object; it keeps
	/// the current type.
	/// </summary>
	public void Change_State( OBJ_STATE _state)
	{
		Init_Road();
		Change_State(m_type, _state);
 
	}
	
	public void Delete_Object()
	{
		if(BaseGame.garbagecontrol != null)
		{ 
			BaseGame.garbagecontrol.Recive_GameObject(gameObject,myTransform.localScale);
		}else{
			Destroy(gameObject);
		}	
	}
	
	private void Init_Road()
	{
		if(m_sprite == null)
		{
			m_sprite	=		GetComponent<tk2dSprite>();
		}
		
		if(myTransform == null)
		{
			myTransform	=		transform;
		}
	}
	
	public ROAD_TYPE Get_Type()
	{
		return m_type;
	}
	
	
	// 초기화 ...
	public void Create_Object(ROAD_TYPE _type, Vector3 _pos, Vector3 _scale	)
	{ 
		Init_Road();
		int _spriteid		=		m_sprite.GetSpriteIdByName(Get_AniName(_type)); // 에니메이션 이름  
		
		if(m_sprite.spriteId 	!= _spriteid)	// 지정한 스프라이드로 에니메이션 변경  
		{				
			m_sprite.spriteId	=		_spriteid;
		}
		
		myTransform.localPosition = _pos;
		
		if(myTransform.localScale != _scale)
		{
			myTransform.localScale = _scale;
		}
		
		Change_State(_type, OBJ_STATE.ACTIVE);  // 활성화 블럭지정 
	}	
	
	
		//--------------------------------------------------------------------------
	// update Function
	//--------------------------------------------------------------------------
	
	private float _posx;	 
	
	public void Move_Block()
	{
		if(m_state == OBJ_STATE.ACTIVE)
		{
			_posx	=	 -BaseGame.gamespeed;
			
			// Back-layer tiles move at gamespeed times ditancespeed, except in the tutorial; the
			// step is taken in world space.
			if(Util_Game.Get_BackLayer(myTransform.position.z)  && Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString()) {
				_posx	*=	BaseGame.ditancespeed;
			}
			
			myTransform.Translate(_posx,0,0,Space.World);
			
			if(myTransform.position.x  < -4.0f)
			{
				Change_State(m_type, OBJ_STATE.INACTIVE);  // 이동후에 초기화 
			}
		}
	}	
}
