/*
 * Supplies app-wide settings: the current user id, the NGUI root and camera scaling for the
 * screen, and the store choice with its download and review links. The store is picked in one
 * place, Get_Maket_type, and the index and both link getters all branch on its result.
 */
using System.Collections.Generic;
using UnityEngine;

internal static class Util_Setting
{
	public static	string	HelpUrl = string.Empty;

	private static Dictionary<string, int> lang_hash;
	private static Dictionary<string, int> quality_hash;
	private static Dictionary<string, int> market_hash;

	/************************************************************************************************
	 * 
	 * user data
	 * 
	 ************************************************************************************************/
	public static string Get_UserId()
	{
		string userid = "1234567890";
		// The local default is replaced at once, so the result is always the id from
		// Globle.User_Info.
		userid = Globle.User_Info.userid;
		return userid;
	}

	/************************************************************************************************
	 * 
	 * gui select control
	 * 
	 ************************************************************************************************/
	public static void Set_GuiStting(UIRoot root, Camera camera)
	{
		root.automatic = true;
		root.manualHeight = 800;
		root.minimumHeight = 320;
		root.maximumHeight = 1500;

		// Swaps the values so that sw is the longer side in either orientation, then uses the
		// larger of the two ratios against 800×480. For 1920×1080, 800/1920 ≈ 0.417 and 480/1080 ≈
		// 0.444, so the size is 0.444.
		float sh = Screen.height;
		float sw = Screen.width;
		if(sh > sw)
		{
			sh = Screen.width;
			sw = Screen.height;
		}
		
		float temp_sw = 800f / sw;
		float temp_sh = 480f / sh;
		float temp = (temp_sw > temp_sh) ? temp_sw : temp_sh;
		camera.orthographicSize = temp;
	}

	
	/************************************************************************************************
	 * 
	 * market select control
	 * 	애플 = 0, 구글 = 1
	 * 
	 ************************************************************************************************/
	public static int Get_Market_Index()
	{
		int _index = 0;

		string market_type = Util_Setting.Get_Maket_type();
		switch(market_type)
		{
		case "apple" :
			_index = 0;
			break;
		case "google" :
			_index = 1;
			break;
		}

		return _index;
	}

	public static string Get_Maket_type()
	{
		string temp = string.Empty;

		// Fixed to google, so Get_Market_Index returns 1 and both link getters take their google
		// branch; an unmatched value would give index 0 and empty links.
		temp = "google";

		return temp;
	}

	public static string Get_DownLoadUrl()
	{
		string temp = string.Empty;

		string market_type = Util_Setting.Get_Maket_type();
		switch(market_type)
		{
		case "apple" :
			temp = "https://itunes.apple.com/kr/app/kungpubeodeu-for-kakao/idYOUR_APPLE_APP_ID?mt=8";
			break;
		case "google" :
			temp = "https://play.google.com/store/apps/details?id=YOUR_ANDROID_PACKAGE_NAME";
			break;
		}

		return temp;
	}

	public static string Get_ReviewUrl()
	{
		string temp = string.Empty;

		string market_type = Util_Setting.Get_Maket_type();
		switch(market_type)
		{
		case "apple" :
			temp = "https://itunes.apple.com/kr/app/kungpubeodeu-for-kakao/idYOUR_APPLE_APP_ID?mt=8";
			break;
		case "google" :
			temp = "https://play.google.com/store/apps/details?id=YOUR_ANDROID_PACKAGE_NAME&reviewId=0";
			break;
		default :
			temp = string.Empty;
			break;
		}

		return temp;
	}
}
