/*
 * Turns an NGUI button press into character actions: the left button calls Action_Jump_Up on press
 * and again each frame while held, then Action_Jump_Down on release; any other button punches on
 * press.
 */
using UnityEngine;

public class game_touch : UIButtonMessage {
	
	public bool m_isleft	= false;
 	
 	private bool m_press	= false;
	
	void OnPress(bool isPressed) 
	{ 
		if(isPressed && trigger == Trigger.OnPress ){
			m_press = true;
			if(m_isleft){
				BaseGame.chrscript.Action_Jump_Up();
			} else {
				BaseGame.chrscript.Action_Punch();
			}
		}else if(isPressed == false) {
			m_press = false;
			if(m_isleft) {
				BaseGame.chrscript.Action_Jump_Down();
			}
		}
	}
	
	void Update()
	{		
		if(m_press == true && m_isleft == true)
		{ 
			BaseGame.chrscript.Action_Jump_Up();
		}
	}

}
