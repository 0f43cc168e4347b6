/*
 * Runs a meteor obstacle. Create_Meteo caches components once and registers the animation
 * callback. Ready_Meteo sets position, scale and speed, then enters INIT, which hides the meteor
 * and turns its collider off. ACTIVE shows it and turns the collider on. Contact with the
 * character in ACTIVE gives HIT; when that clip ends, an item is dropped outside the tutorial and
 * the meteor passes through INACTIVE back to INIT. Leaving the screen does the same.
 */
using UnityEngine;

public class game_meteo : MonoBehaviour {
	private METEO_STATE m_state;
	private string[] _aniname = {"meteo_idle","meteo_idle","meteo_hit","meteo_idle"};
	public tk2dSpriteAnimator animSprite;
	private Transform myTransform;
	private Collider myCollider;
	private float m_meteo_speed;
	private bool isforwardlayer;
	
	// Use this for initialization
	void Start () {
		if (!myCollider)
			myCollider = collider;
		if (!myTransform)
			myTransform = transform;
	}

	public bool Get_Idle()
	{
		if(m_state == METEO_STATE.IDLE || m_state == METEO_STATE.INACTIVE)
		{
			return true;
		}
		return false;
	}
	
	// Update is called once per frame
	void Update () {
		// In the tutorial it moves in any character state except READY.
		if(BaseGame.game_state == GAME_STATE.GAME && !BaseGame.isPause || (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString() && BaseGame.chrscript.Chr_State!=CHR_STATE.READY))
		{
			Move_Block(m_meteo_speed);
		}
	}
	
	private string Get_AniName(METEO_STATE _state)
	{
		return _aniname[(int)_state];
	}
	
	public void Change_State(METEO_STATE _state)
	{
		m_state = _state;
		if(_state != METEO_STATE.INACTIVE && _state != METEO_STATE.IDLE)
			animSprite.Play(Get_AniName(_state));
		
		switch(_state)
		{
		case METEO_STATE.INIT:
			animSprite.Stop();
			myCollider.enabled = false;
			animSprite.renderer.enabled = false;
			break;
		case METEO_STATE.ACTIVE:
			animSprite.renderer.enabled = true;
			myCollider.enabled = true;
			break;
		case METEO_STATE.HIT:
			BaseGame.sound.Play_MultySound(Re_Sound.EFF_METEO);
			myCollider.enabled= false;

			if(Application.loadedLevelName == Scene_Type.Game_Main.ToString()
			   || Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
			{
				if(BaseGame.chrscript.Get_Power()){
					// A powered hit sends the meteor right at 0.03 per frame and scores it. An
					// unpowered hit uses 0.01 per frame.
					m_meteo_speed = 0.03f;				
					Game_Mgmt.instance.Set_GameScore("meteo");
				}
				else
					m_meteo_speed = 0.01f;
			}
			break;
		case METEO_STATE.INACTIVE:
			myCollider.enabled = false;
			animSprite.renderer.enabled = false;
			// The meteor ends hidden in INIT until something makes it ACTIVE again.
			Change_State(METEO_STATE.INIT);
			break;
		}
	}
	
	private void Event_CompleteAnimation(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip)
	{
		if(m_state == METEO_STATE.HIT)
		{
			if(Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString())
				Util_Game.Create_Item(myTransform.position,myTransform.localScale,false);
			Change_State(METEO_STATE.INACTIVE);
		}	
	}

	public void Create_Meteo(Vector3 _pos)
	{
		if(myCollider ==null)
		{
			myTransform = transform;
			animSprite.AnimationCompleted = Event_CompleteAnimation;
			myCollider =GetComponent<Collider>();
		}
		myTransform.localPosition =_pos;
		Change_State(METEO_STATE.INIT);
	}
	
	public void Ready_Meteo(Vector3 _pos,Vector3 _scale,float _speed,bool _forward)
	{
		isforwardlayer = _forward;
		myTransform.localPosition =_pos;
		// The scale is assigned only when it differs.
		if(myTransform.localScale != _scale)
		{
			myTransform.localScale  = _scale;
		}
		m_meteo_speed = _speed;
		Change_State(METEO_STATE.INIT);
	}

	public void Move_Block(float _posx)
	{
		if(myTransform != null && m_state != METEO_STATE.INACTIVE && m_state != METEO_STATE.IDLE)
		{
			if(Util_Game.Get_BackLayer(myTransform.position.z))
			{
				_posx *=BaseGame.ditancespeed;
			}
			
			myTransform.Translate(new Vector3(_posx,0,0));
			if(myTransform.position.x < -4)
			{
				Change_State(METEO_STATE.INACTIVE);
			}
		}
	}
	
	//*** Collider함수.
	void OnTriggerEnter(Collider other)
	{
		if(Util.Check_ChrCrash(other.tag) || Util.Check_ChrCrash(other.name))
		{
			if(m_state == METEO_STATE.ACTIVE)
			{
				Change_State(METEO_STATE.HIT);
			}
		}
	}
}
