/*
 * Registers a click handler on the Punch object in Awake, so each click makes the character punch.
 */
using UnityEngine;

public class game_touch_right : MonoBehaviour {

	public GameObject Punch;

	// Use this for initialization
	void Awake () {
		UIEventListener.Get(Punch).onClick = ButtonClick;
	}
	
	void update () {
	
	}
	
	void ButtonClick(GameObject button) {
			BaseGame.chrscript.Action_Punch();
	} 
}
