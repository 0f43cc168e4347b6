/*
 * Runs one collectible map item that scrolls left with the game and returns itself to a pool, or
 * is destroyed, once it is picked up or leaves the screen. Create_Object places it and makes it
 * ACTIVE at once, while Create_ObjectNow starts it in CREATE, where it drifts backward before
 * turning ACTIVE and may follow an arc path. Local_Update moves it when called; player contact
 * switches it to GET, which floats it up with iTween, and the tween's oncomplete callback takes it
 * to INACTIVE. Touching the magnet collider sets a flag, and from then on each frame pulls the
 * item toward the character instead of scrolling it.
 */
using UnityEngine;

public class game_item : MonoBehaviour
{
	public MAPITEM_TYPE m_type;
	public ITEM_STATE m_state;

	/// <summary>
	/// Update_Magnet raises this from 0 to 1 and resets it straight away, so its tween runs on
	/// every call.
	/// </summary>
	private int magnet_viewcnt;
	private bool isMagnet;
	/// <summary>
	/// Distance an item in CREATE must move backward before it becomes ACTIVE. Each Local_Update
	/// call takes 2*|gamespeed| from it, so with gamespeed 0.05 it takes 10 calls.
	/// </summary>
	private float m_backmovemax=1;
	Collider m_collider;
	/// <summary>
	/// Indexed by (int)m_type, so the entries must follow the MAPITEM_TYPE order. A type value of
	/// 11 or more would index past the end.
	/// </summary>
	private string[] sprite_name = 
	{
		"item_silver","item_gold","item_feather","item_magnet","item_food","item_protective"
		,"item_jewel","item_orb","item_diamond1","item_diamond2","item_diamond3"
	};
	private string m_playAniname;
	public tk2dSprite sprite;
	private Transform myTransform;
	private float m_backmove;
	public GameObject flash;

	// Use this for initialization
	void Start ()
	{
		if(myTransform ==null)
		{
			myTransform = transform;
		}
		if(m_collider ==null)
		{
			m_collider = collider;
		}
	}

	public ITEM_STATE State
	{
		get {return m_state;}
	}

	public MAPITEM_TYPE Type
	{
		get {return m_type;}
	}

	// Update is called once per frame
	void Update ()
	{
		if(isMagnet)
		{
			Update_Magnet();
		}
	}

	public void Local_Update()
	{
		if(isMagnet)
		{
			Update_Magnet();
		}
		else
		{
			float _posx = -BaseGame.gamespeed;
			if(m_state == ITEM_STATE.CREATE)
			{
				// While in CREATE the step becomes positive and doubled, so the item moves right,
				// against the scroll. The frame that switches it to ACTIVE still uses this
				// positive step.
				_posx = Mathf.Abs(_posx)*2;
				m_backmove-=_posx;
				if(m_backmove <=0)
				{
					m_backmove =m_backmovemax;
					Change_State(ITEM_STATE.ACTIVE);
				}
			}

			// INIT and INACTIVE items do not move at all.
			if(m_state != ITEM_STATE.INACTIVE && m_state != ITEM_STATE.INIT)
			{
				// Items on the back layer, judged by z, are scaled by ditancespeed, except in the
				// tutorial scene.
				if(Util_Game.Get_BackLayer(myTransform.position.z) && Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString())
				{
					_posx *= BaseGame.ditancespeed;
				}

				myTransform.Translate(_posx,0,0);		
				// Past x = -4 the item counts as off screen and is recycled through INACTIVE.
				if(myTransform.position.x < -4)
				{
					Change_State(ITEM_STATE.INACTIVE);
				}	
			}
		}
	}

	public void Change_State(ITEM_STATE _state)
	{
		m_state = _state;
		switch(_state)
		{
		case ITEM_STATE.INIT:
			m_collider.enabled = false;
			break;

		case ITEM_STATE.ACTIVE:
			int givesprite = sprite.GetSpriteIdByName(sprite_name[(int)m_type]);
			// The sprite id is set only when it differs from the current one.
			if (sprite.spriteId != givesprite) sprite.spriteId = givesprite;

			Set_Magnet(false);
			m_collider.enabled = true;
			// INACTIVE sets the colour to clear and CREATE does not restore it, so a reused item
			// stays invisible until it reaches ACTIVE.
			sprite.color = Color.white;
			break;

		case ITEM_STATE.GET:
			Set_Magnet(false);
			m_collider.enabled = false;

			float _movey = 0.2f;
			// Back-layer items rise half as far, 0.1 instead of 0.2.
			if(Util_Game.Get_BackLayer(myTransform.position.z))
			{
				_movey*=0.5f;
			}

			// After 0.3 s Check_Animation runs and moves the item to INACTIVE, but only if it is
			// still in GET.
			iTween.MoveBy(gameObject,iTween.Hash("y",_movey,"time",0.3f,"oncomplete","Check_Animation"));
			switch(m_type)
			{
			case MAPITEM_TYPE.GAME_ITEM_FEATHER:
				effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.ITEM_JUMP,myTransform.position,true);
				break;
			case MAPITEM_TYPE.GAME_ITEM_SLIVER:
			case MAPITEM_TYPE.GAME_ITEM_GOLD:
			case MAPITEM_TYPE.GAME_ITEM_JEWEL:
			case MAPITEM_TYPE.GAME_ITEM_ORB:
			case MAPITEM_TYPE.GAME_ITEM_DIAMOND1:
			case MAPITEM_TYPE.GAME_ITEM_DIAMOND2:
			case MAPITEM_TYPE.GAME_ITEM_DIAMOND3:
				effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.ITEM_COIN,myTransform.position,true);
				break;
			case MAPITEM_TYPE.GAME_ITEM_FOOD:
				Game_Mgmt.instance.Plus_Count(MCOUNT_TYPE.FOOD,1);
				effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.ITEM_HP,myTransform.position,true);
				break;
			case MAPITEM_TYPE.GAME_ITEM_MAGNET:
				// A magnet pickup is counted but shows no effect. Food is both counted and given
				// the HP effect.
				Game_Mgmt.instance.Plus_Count(MCOUNT_TYPE.MAGNET,1);
				break;
			case MAPITEM_TYPE.GAME_ITEM_PROTECTIVE:
				effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.ITEM_NOR,myTransform.position,true);
				break;
			}
			break;

		case ITEM_STATE.CREATE:
			m_backmove = m_backmovemax;
			int _sprite = sprite.GetSpriteIdByName(sprite_name[(int)m_type]);
			if (sprite.spriteId != _sprite) sprite.spriteId = _sprite;
			m_collider.enabled = false;
			break;

		case ITEM_STATE.INACTIVE:
			Set_Magnet(false);
			flash.SetActive(false);

			m_collider.enabled = false;
			sprite.color = Color.clear;
			Delete_Object();

			break;
		}
	}

	public void Delete_Object()
	{
		// With a garbage controller, the object and its scale are handed back for reuse. Without
		// one, it is destroyed.
		if (BaseGame.garbagecontrol != null)
		{
			BaseGame.garbagecontrol.Recive_GameObject (gameObject,myTransform.localScale);
		}
		else
		{
			GameObject.Destroy(gameObject);
		}
	}

	private void Set_Magnet(bool _isActive)
	{
		isMagnet = _isActive;
	}

	private void Check_Animation()
	{
		if(m_state == ITEM_STATE.GET)
			Change_State(ITEM_STATE.INACTIVE);
	}

	/// <summary>
	/// Repeats Start's caching, because the Create methods may run before Start has been called.
	/// </summary>
	private void Init_Create()
	{
		if(myTransform ==null)
		{
			myTransform = transform;
		}
		if(m_collider ==null)
		{
			m_collider = collider;
		}
	}

	public void Create_Object(MAPITEM_TYPE _type,Vector3 _pos,Vector3 _scale)
	{
		Init_Create();
		m_type = _type;

		//위치를 조정
		if(_pos.z==0 || _pos.z==-0.01f || _pos.z==5)
		{
			_pos.z -=0.03f;
		}
		myTransform.position = _pos;
		if(myTransform.localScale != _scale)
		{
			myTransform.localScale = _scale;
		}
		Change_State(ITEM_STATE.ACTIVE);
	}

	public void Create_ObjectNow(MAPITEM_TYPE _type,Vector3 _pos,Vector3 _scale,bool isLuckbugCreate)
	{
		Init_Create();
		m_type = _type;

		// Unlike Create_Object, this sets localPosition and first lowers z by 0.001.
		_pos.z -= 0.001f;
		//위치를 조정
		myTransform.localPosition = _pos;
		if(myTransform.localScale != _scale)
		{
			Debug.Log("Create_Object Item   Change _scale = " + _scale + " myTransform.localScale = " + myTransform.localScale);
			myTransform.localScale = _scale;
		}

		Change_State(ITEM_STATE.CREATE);
		if(isLuckbugCreate){
			flash.SetActive(true);
			// The back-layer arc uses roughly half the offsets and a 2 s time. The front arc ends
			// 2.5 units right of the start after 2.5 s.
			if(Util_Game.Get_BackLayer(myTransform.position.z))
			{
				Vector3[] patharray = {
					new Vector3(myTransform.position.x+0.25f,myTransform.position.y,myTransform.position.z)
					,new Vector3(myTransform.position.x+0.35f,myTransform.position.y+0.125f,myTransform.position.z)
					,new Vector3(myTransform.position.x+0.75f,myTransform.position.y+0.25f,myTransform.position.z)
					,new Vector3(myTransform.position.x+1.25f,myTransform.position.y,myTransform.position.z)
				};
				iTween.MoveTo(gameObject,iTween.Hash("path",patharray,"time",2f));
			}
			else
			{
				Vector3[] patharray = {
					new Vector3(myTransform.position.x+0.5f,myTransform.position.y,myTransform.position.z)
					,new Vector3(myTransform.position.x+0.6f,myTransform.position.y+0.1f,myTransform.position.z)
					,new Vector3(myTransform.position.x+1.5f,myTransform.position.y+0.5f,myTransform.position.z)
					,new Vector3(myTransform.position.x+2.5f,myTransform.position.y,myTransform.position.z)
				};
				iTween.MoveTo(gameObject,iTween.Hash("path",patharray,"time",2.5f));
			}

		}
	}
	//*** 자력장치가 있을 경우
	private void Update_Magnet()
	{
		magnet_viewcnt++;
		if(magnet_viewcnt >0)
		{
			magnet_viewcnt = 0;
			Vector3 _chrpos = BaseGame.chrscript.Get_Position();
			// The target is 0.05 lower in z than the character.
			_chrpos.z +=-0.05f;
			iTween.MoveUpdate(gameObject,_chrpos,1.3f);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// The player is recognised by tag or by name. The magnet only switches on the first time,
		// while it is not already active.
		if(Util.Check_ChrGet(other.tag) || Util.Check_ChrGet(other.name))
		{
			Change_State(ITEM_STATE.GET);
		}
		else if(other.name == "00_magnet_collider" && !isMagnet)
		{	//자력이 적용된 객체가 자력상태가 아닌 경우
			Set_Magnet(true);
		}
	}
}
