/*
 * Clicking this object tells 74_menu_toturial to run Set_NextEvnet.
 */
using UnityEngine;

public class tutorial_menutouch : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	void OnClick()
    {
        Util.SendMessage_Obj("74_menu_toturial", "Set_NextEvnet");
    }
}
