/*
 * Eight values numbered 0 to 7 in declaration order, with Login as 0 and LoginSystem as 7.
 */
using UnityEngine;

public enum Scene_Type
{
	Login,
	Menu_Splash,
	Menu_Title,
	Menu_Main,
	Menu_Loading,
	Game_Main,
	Game_Tutorial,
	LoginSystem
}
