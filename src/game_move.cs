/*
 * Moves the object left by the global game speed on each physics step, except while paused. It
 * only moves during gameplay or the tutorial, and only once its transform is cached.
 */
using UnityEngine;

public class game_move : MonoBehaviour 
{
	private Transform myTransform;
	private float _posx;
	// Use this for initialization
	void Start () 
	{
		if (myTransform == null) {
			myTransform = transform;	
		}
	}

	void FixedUpdate ()
	{
		if (BaseGame.isPause)
			return;
		Move_Block ();
	}

	public void Move_Block()
	{
		if(BaseGame.game_state == GAME_STATE.GAME || BaseGame.isTutorial)
		{
			if(BaseGame.gamespeed !=0 && myTransform !=null)
			{
				_posx = -BaseGame.gamespeed;
				myTransform.Translate(_posx,0,0);
			}
		}
	}
}
