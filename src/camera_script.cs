/*
 * Drives the main camera's zoom, shake and horizontal follow of the player with iTween.
 * Local_Start must be called first: the INIT state caches the camera and transform, and Update
 * does nothing until the transform is cached. Change_State records the current state and starts
 * zoom tweens that feed Change_ItweenValue. Each frame, MoveCamera steers toward a point ahead of
 * the player until it arrives, then switches to IDLE, which halts following until another state is
 * set.
 */
using UnityEngine;

public class camera_script : MonoBehaviour
{

	private Camera			m_maincamera;
	private CAMERA_STATE	m_state;
	private Transform		m_Transform;

	private static camera_script _instance;

	private float m_defaultorthoSize = 1.0f;

	public void Local_Start()
	{
		Change_State(CAMERA_STATE.INIT);
	}

	public static camera_script instance
	{
		get
		{
			if (_instance == null)
			{        
				// Falls back to the object named Main Camera only when no instance is found by
				// type.
				_instance = FindObjectOfType(typeof(camera_script)) as camera_script;

				if (_instance == null) {
					_instance = GameObject.Find("Main Camera").GetComponent<camera_script>();
				}
			}

			return _instance;
		}
		set {
			_instance = value;
		}
	}

	public GameObject Get_GameObject()
	{
		return gameObject;
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		if(m_Transform)
		{
			MoveCamera();
		}
	}
	
	
	public void Change_State(CAMERA_STATE _state)
	{
		this.m_state = _state;
		
		switch(_state)
		{
		case CAMERA_STATE.INIT:
			this.m_maincamera = Camera.main;
			this.m_Transform = this.transform;
			this.m_maincamera.orthographicSize = 1.3f;

			// Wider screens zoom out less: a 16:9 screen has an aspect of about 1.78 and gets 1.0,
			// while a 4:3 screen (1.33) gets 1.05.
			if(((float)Screen.width / (float)Screen.height) > 1.5f) {
				m_defaultorthoSize = 1.0f;
			}
			else {
				m_defaultorthoSize = 1.05f;
			}
			break;
		case CAMERA_STATE.INACTIVE:
			this.m_maincamera.enabled = false;
			break;
		case CAMERA_STATE.ACTIVE:
			this.m_maincamera.enabled = true;
			break;
		case CAMERA_STATE.ZOOM_OUT:
			if(this.gameObject!=null)
			{
				// Stopping first cancels any running zoom, shake or move tween on this object, so
				// the new zoom starts from the current size alone.
				iTween.Stop(this.gameObject);
				iTween.ValueTo(this.gameObject, iTween.Hash(
					"from", this.m_maincamera.orthographicSize,
					"to", m_defaultorthoSize,
					"time", 2,
					"onupdate", "Change_ItweenValue",
					"easetype", iTween.EaseType.easeOutExpo
				) );
			}
			break;
		case CAMERA_STATE.ZOOM_IN:
			if(this.gameObject!=null)
			{
				iTween.Stop(this.gameObject);
				iTween.ValueTo(this.gameObject, iTween.Hash(
					"from", this.m_maincamera.orthographicSize,
					"to", 0.82f,
					"time", 2,
					"onupdate", "Change_ItweenValue",
					"easetype", iTween.EaseType.easeOutExpo
				) );
			}
			break;
		case CAMERA_STATE.FOCUS:
			break;
		}
	}
	
	/// <summary>
	/// Shakes only vertically and leaves m_state unchanged.
	/// </summary>
	public void Set_Shake(CAMERA_STATE _state)
	{
		switch(_state)
		{
		case CAMERA_STATE.SHAKE_SMALL:
			iTween.ShakePosition(this.gameObject, new Vector3(0, 0.15f, 0), 0.4f);
			break;
		case CAMERA_STATE.SHAKE_BIG:
			iTween.ShakePosition(this.gameObject, new Vector3(0, 0.2f, 0), 0.5f);
			break;
		}
	}
	
	public void Set_Pause()
	{
		iTween.Pause(this.gameObject);
	}
	
	public void Set_Resume()
	{
		iTween.Resume(this.gameObject);
	}
	
	
	/// <summary>
	/// Target of the onupdate callback named in the zoom tweens; iTween finds it by name, so
	/// renaming it stops zooming from having any effect.
	/// </summary>
	private void Change_ItweenValue(float newValue)
	{
		this.m_maincamera.orthographicSize = newValue;
	}
	
	
	private void MoveCamera()
	{
		// IDLE and the shake states freeze following, as do the main menu, the world map, pause
		// and a missing player script.
		if(this.m_state == CAMERA_STATE.IDLE || this.m_state == CAMERA_STATE.SHAKE_SMALL || this.m_state == CAMERA_STATE.SHAKE_BIG
		   || BaseGame.chrscript == null ||
		   BaseGame.game_state == GAME_STATE.MENU_MAIN ||
		   BaseGame.game_state == GAME_STATE.WORLD_MAP ||
		   BaseGame.isPause) return;

		Vector3 temp_pos = Vector3.zero;
		Vector3 chr = BaseGame.chrscript.Get_Position();

		// Zoomed in, the camera sits 0.8 ahead of the player at height 0.24; otherwise it sits 1.1
		// ahead at -0.03. In fever, x is pinned to 0.
		if(this.m_state == CAMERA_STATE.ZOOM_IN)
		{
			if (BaseGame.isfever) {
				temp_pos = new Vector3(0, 0.24f, this.m_Transform.position.z);
			}
			else {
				temp_pos = new Vector3(chr.x + 0.8f, 0.24f, this.m_Transform.position.z);
			}
		}
		else
		{
			if (BaseGame.isfever) {
				temp_pos = new Vector3(0, -0.03f, this.m_Transform.position.z);
			}
			else {
				temp_pos = new Vector3(chr.x+1.1f, -0.03f, this.m_Transform.position.z);
			}
		}
		
		if(Vector3.Distance(this.m_Transform.position, temp_pos) > 0.001f)
		{
			iTween.MoveUpdate(this.gameObject, temp_pos, 0.5f);
		}
		else
		{
			// Coming within 0.001 of the target sets IDLE, which stops following until a new state
			// is set.
			this.Change_State(CAMERA_STATE.IDLE);
		}
	}
	
	
	public void MoveReward(bool start, float time)
	{
		// Pans 4.5 units up when start is true and down otherwise, from the current position, over
		// time seconds; any running tween is stopped first, including a zoom.
		iTween.Stop(this.gameObject);
		
		Vector3[] topPath = new Vector3[2]; 
		topPath[0] = new Vector3(m_Transform.position.x, m_Transform.position.y, m_Transform.position.z);
		topPath[1] = new Vector3(m_Transform.position.x, m_Transform.position.y+4.5f, m_Transform.position.z);
		
		Vector3[] bottomPath = new Vector3[2]; 
		bottomPath[0] = new Vector3(m_Transform.position.x, m_Transform.position.y, m_Transform.position.z);
		bottomPath[1] = new Vector3(m_Transform.position.x, m_Transform.position.y-4.5f, m_Transform.position.z);
		
		if (start == true)
		{
			iTween.MoveTo(this.gameObject, iTween.Hash(
				"path", topPath,
				"time", time,
				"delay", 0,
				"easeType", iTween.EaseType.easeInOutCubic
			) );
		}else{
			iTween.MoveTo(this.gameObject, iTween.Hash(
				"path", bottomPath,
				"time", time,
				"delay", 0,
				"easeType", iTween.EaseType.easeInOutCubic
			) );
		}
	}
}
