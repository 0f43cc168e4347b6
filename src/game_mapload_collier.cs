/*
 * Scrolls a marker left with the game speed while map creation is on. Once the marker passes x < 4
 * outside the tutorial, it asks the board control to add more map data.
 */
using UnityEngine;
using System.Threading;

public class game_mapload_collier : MonoBehaviour
{
	private bool m_isActiveRoad;
	private Transform myTransform;
	private float _posx;

	Thread thread;
	// Use this for initialization
	void Start ()
	{	
		myTransform = transform;
	}

	#region UsubleFunction

	public void Set_Position(Vector3 _pos)
	{
		if(myTransform ==null)
		{
			myTransform = transform;
		}

		myTransform.position = _pos;
	}
	public void Move_Block()
	{
		if(!m_isActiveRoad && BaseGame.boardcontrol.createmap)
		{
			_posx = -BaseGame.gamespeed;
			myTransform.Translate(_posx,0,0);
			if(transform.position.x < 4 && Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString())
			{
				// The flag blocks Move_Block from moving the marker while Add_MapData is running.
				m_isActiveRoad = true;
				addmap();
				m_isActiveRoad = false;
			}
		}
	}

	private void addmap()
	{
		BaseGame.boardcontrol.Add_MapData();
	}
	#endregion
}
