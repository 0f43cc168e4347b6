/*
 * Runs a lucky-bag obstacle that respawns at x = 2 on a random layer, scrolls left, bobs on a sine
 * wave while ACTIVE, and drops an item when struck by a powered-up character. Create_LuckBag
 * caches its components once, registers the animation-complete callback and enters INIT. HIT plays
 * its clip and, when the clip ends, returns to ACTIVE with a faster speed. Leaving the screen goes
 * to INACTIVE, which enters INIT again at once, so the bag is reused in place.
 */
using UnityEngine;

public class game_luckbag : MonoBehaviour {
	private LUCKBAG_STATE m_state;
	/// <summary>
	/// Indexed by (int)state. IDLE and INACTIVE never play a clip from it.
	/// </summary>
	private string[] _aniname = {"luckbag_idle","luckbag_idle","luckbag_hit","luckbag_idle"};
	public tk2dSpriteAnimator animSprite;
	private Transform myTransform;
	private Collider myCollider;
	private float m_luckbag_speed;
		private int m_luckbag_hitcount = 1;
		private Vector3 luckbag_basepos;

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
			if(m_state == LUCKBAG_STATE.IDLE || m_state == LUCKBAG_STATE.INACTIVE)
			{
				return true;
			}
			return false;
		}
		
		// Update is called once per frame
		void Update () {
			// Movement happens during unpaused gameplay, or in the tutorial while the character is
			// in RUN.
			if(BaseGame.game_state == GAME_STATE.GAME && !BaseGame.isPause || (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString() && BaseGame.chrscript.Chr_State==CHR_STATE.RUN))
			{
				Move_Block(m_luckbag_speed);
			}
		}
		
		private string Get_AniName(LUCKBAG_STATE _state)
		{
			return _aniname[(int)_state];
		}
		
		public void Change_State(LUCKBAG_STATE _state)
		{
			m_state = _state;
			if(_state != LUCKBAG_STATE.INACTIVE && _state != LUCKBAG_STATE.IDLE)
				animSprite.Play(Get_AniName(_state));
			
			switch(_state)
			{
			case LUCKBAG_STATE.INIT:
				animSprite.Stop();

				// Random.Range(0,10) returns 0 to 9, so only 6 to 9 pick the forward layer, a 40%
				// chance.
				isforwardlayer = Random.Range(0,10) >5?true:false;
				if(isforwardlayer)
				{
					myTransform.localPosition = new Vector3(2f,0f,-0.06f);
				}
				else
				{
					myTransform.localPosition = new Vector3(2f,0.4f,4.95f);
				}
				myTransform.localScale = Util_Game.Get_ChrScale(isforwardlayer,false);

				m_luckbag_hitcount =1;
				luckbag_basepos = myTransform.localPosition;
				animSprite.renderer.enabled = true;
				if(BaseGame.game_state == GAME_STATE.GAME)
					BaseGame.sound.Play_MultySound(Re_Sound.EFF_BOMB);
				break;
			case LUCKBAG_STATE.ACTIVE:
				// The speed grows with each hit. At hitcount 1 it is -0.007 per frame; after one
				// hit, at 2, it is -0.009.
				m_luckbag_speed = -(0.005f + m_luckbag_hitcount*0.002f);
				myCollider.enabled = true;
				break;
			case LUCKBAG_STATE.HIT:
				if(Game_Mgmt.instance !=null)Game_Mgmt.instance.Plus_Count(MCOUNT_TYPE.LUCKBAG,1);
				BaseGame.sound.Play_MultySound(Re_Sound.EFF_BOKJOO);
				m_luckbag_hitcount++;
				// A positive speed pushes the bag right while the hit clip plays. With deltaTime
				// 0.016 this is about 0.028 per frame.
				m_luckbag_speed = Time.deltaTime*Random.Range(1.7f,1.8f);
				myCollider.enabled = false;
				Util_Game.Create_Item(myTransform.position,myTransform.localScale,true);
				break;
			case LUCKBAG_STATE.INACTIVE:
				myCollider.enabled = false;
				animSprite.renderer.enabled = false;

				// The recursive call leaves m_state as INIT, not INACTIVE, and puts the bag back
				// at x = 2.
				Change_State(LUCKBAG_STATE.INIT);
				break;
			}
		}
		
		private void Event_CompleteAnimation(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip)
		{
			if(m_state == LUCKBAG_STATE.HIT)
			{
				Change_State(LUCKBAG_STATE.ACTIVE);
			}	
		}
	
		public void Create_LuckBag()
		{
			// The null check makes the caching and callback registration happen only on the first
			// call.
			if(myCollider ==null)
			{
				myTransform = transform;
				animSprite.AnimationCompleted = Event_CompleteAnimation;
				myCollider =GetComponent<Collider>();
			}

			Change_State(LUCKBAG_STATE.INIT);
		}
		
		public void Move_Block(float _posx)
		{
			if(myTransform != null && m_state != LUCKBAG_STATE.INACTIVE && m_state != LUCKBAG_STATE.IDLE)
			{
				if(Util_Game.Get_BackLayer(myTransform.position.z))
				{
					_posx *= BaseGame.ditancespeed;
				}
				myTransform.Translate(new Vector3(_posx,0,0));
				if(myTransform.position.x < -4)
				{
					Change_State(LUCKBAG_STATE.INACTIVE);
				}
				Update_HeightMove();
			}
		}

		private float _speed;
		private float _movepos;
		private void Update_HeightMove()
		{
			if(m_state == LUCKBAG_STATE.ACTIVE)
			{
				// Time.time sets the phase, and more hits give a faster bob. The amplitude is 0.6
				// on the forward layer and 0.25 on the back.
				_speed = Time.time*(2f+m_luckbag_hitcount*0.2f);
				if(isforwardlayer)
				{
					_movepos = Mathf.Sin (_speed)*0.6f;
				}
				else
					_movepos = Mathf.Sin (_speed)*0.25f;
				myTransform.position = new Vector3(myTransform.position.x,luckbag_basepos.y + _movepos,luckbag_basepos.z);
			}
		}
		//*** Collider함수.
		void OnTriggerEnter(Collider other)
		{
			// A hit counts only in gameplay or the tutorial, only while the character has power,
			// and only from ACTIVE.
			if(BaseGame.game_state == GAME_STATE.GAME || Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
			{
			if(Util.Check_ChrCrash(other.tag) || Util.Check_ChrCrash(other.name))
				{
					if(BaseGame.chrscript.Get_Power())
					{
						if(m_state == LUCKBAG_STATE.ACTIVE)
						{
							Change_State(LUCKBAG_STATE.HIT);
						}
					}
				}
			}
		}
}
