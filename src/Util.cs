/*
 * Static helpers shared across scenes. Level rows are read from a comma-separated text entry into
 * LevelData. UI panels are found by name, switched on through the scene's UI controller and sent
 * Unity messages, and panels are placed by setting or tweening their local x. Collider-name checks
 * sort hits into character, damage and item groups, and float seconds are formatted as clock
 * strings. Scene changes go through the loading scene with the target kept in BaseGame.loadState,
 * and quitting saves a log entry before the process is killed.
 */
using UnityEngine;
using System;

public class Util : MonoBehaviour {

//////////////////////////////////////////////////////////////////////////////////////
	//LevelData읽기
	public static LevelData GetLevesData(int Level)
	{
		// Level is zero-based but the keys are one-based with two digits, so Level 0 reads
		// Level_01 and Level 9 reads Level_10.
		string TempStr = Text_Game.Get_text(TestType.Levels, "Level_"+string.Format("{0:00}",Level+1));
		string[] TempArray = TempStr.Split(',');
		
        // The row needs at least six comma-separated fields in this order. Fewer fields throw
        // IndexOutOfRangeException, and a non-number in any parsed field throws FormatException.
        // Field 4 is kept as raw text, so it cannot hold a comma.
        LevelData edata = new LevelData()
        {
            Distance = Int32.Parse(TempArray[0]),
            Score = Int32.Parse(TempArray[1]),
            MissionType = (NEW_MISSION_TYPE)(Int32.Parse(TempArray[2])),
            TypeNumber = Int32.Parse(TempArray[3]),
            Describe = TempArray[4],
            GameMission = Int32.Parse(TempArray[5])
        };
		return edata;
	}
			
	//////////////////////////////////////////////////////////////////////////////////	
	//UI패널체크
	public static void Check_UiPanel(string _objname)
	{
		// Only Game_Main and Menu_Main are handled; in any other scene this does nothing.
		if(Application.loadedLevelName==Scene_Type.Game_Main.ToString())
		{
			if(BaseGame.uigamecontrol == null)
			{
				// The controller is looked up once and cached on BaseGame, so later calls skip the
				// scene search.
				BaseGame.uigamecontrol = GameObject.FindObjectOfType(typeof(UiGame_Control)) as UiGame_Control;
			}
			if(!BaseGame.uigamecontrol.Get_UiActive(_objname))
			{
				BaseGame.uigamecontrol.Set_UiActive(_objname,true);
			}
		}
		else if(Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
		{
			if(BaseGame.uicontrol == null)
			{
				BaseGame.uicontrol = GameObject.FindObjectOfType(typeof(Ui_Control)) as Ui_Control;
			}
			if(!BaseGame.uicontrol.Get_UiActive(_objname))
			{
				BaseGame.uicontrol.Set_UiActive(_objname,true);
			}
		}
	}
	
	//////////////////////////////////////////////////////////////////////////////////	
	//UI패널메세지보내기
	public static void SendMessage_UiPanel(string _objname,string _message)
	{
		// The panel is activated first because GameObject.Find returns only active objects, so an
		// inactive panel would not be found.
		Check_UiPanel(_objname);
		GameObject obj = GameObject.Find(_objname);
		SendMessage_Obj(obj,_message);
	}
	
	public static void SendMessage_UiPanel(string _objname,string _message,string _value)
	{
		Check_UiPanel(_objname);
		GameObject obj = GameObject.Find(_objname);
		SendMessage_Obj(obj,_message,_value);
	}
	
	public static void SendMessage_Obj(string _objname,string _message)
	{	
		GameObject obj = GameObject.Find(_objname);
		// SendMessage calls every method with this name on the object's components.
		// GameObject.Find gives null for a missing or inactive object.
		obj.SendMessage(_message);
	}
	
	public static void SendMessage_Obj(string _objname,string _message,string _value)
	{
		GameObject obj = GameObject.Find(_objname);
		obj.SendMessage(_message,_value);
	}
	
	public static void SendMessage_Obj(GameObject _obj,string _message)
	{
		_obj.SendMessage(_message);
	}
	
	public static void SendMessage_Obj(GameObject _obj,string _message,string _value)
	{
		_obj.SendMessage(_message,_value);
	}
	
	//////////////////////////////////////////////////////////////////////////////////
	public static void Move_Panel(GameObject _obj, float _posx, float _time)
	{		
		if (_obj != null)
		{
			Vector3 movevector = _obj.transform.localPosition;
			movevector.x = _posx;
			
			// Running tweens are stopped first so an earlier move does not run at the same time as
			// the new one.
			iTween.Stop(_obj);
			// Only x is replaced; y and z keep their current local values.
			iTween.MoveTo(_obj, iTween.Hash("position",movevector,"time",_time,"isLocal",true, "easeType", iTween.EaseType.spring));
		}
	}
	
	//이동하는것
	//보이기
	public static void Move_Panel(string _str, bool _isView)
	{
		GameObject TempObj = GameObject.Find(_str);
		
		Vector3 TempVec = TempObj.transform.localPosition;
		if(_isView)
		{
			TempVec.x = 0;
		}
		else
		{
			// Hidden panels are parked at x 1100 here, while the GameObject overload below uses
			// -1100.
			TempVec.x = 1100;
		}
		TempObj.transform.localPosition = TempVec;
	}
	
	//이동하는것
	//보이기
	public static void Move_Panel(GameObject _obj, bool _isView, bool _isPunchScale)
	{
		Vector3 TempVec = _obj.transform.localPosition;
		
		if(_isView)
		{
			TempVec.x = 0;
		}
		else
		{
			TempVec.x = -1100;
		}
		_obj.transform.localPosition = TempVec;
		
		if(_isView)
		{
			if(_isPunchScale)
			{
				// The punch plays only when showing: a 0.2 second bounce of half the scale on x
				// and y.
				iTween.PunchScale(_obj, iTween.Hash("amount",new Vector3(0.5F,0.5F,0), "time", 0.2F));
			}
		}
	}
	
	//이동하는것
	//보이기
	public static void Move_Panel(string _str, Vector3 _pos)
	{
		GameObject TempObj = GameObject.Find(_str);
		Move_Panel(TempObj, _pos);
	}
	
	//이동하는것
	//보이기
	public static void Move_Panel(GameObject _obj, Vector3 _pos)
	{
		_obj.transform.localPosition = _pos;
	}
	
	//////////////////////////////////////////////////////////////////////////////////
	//Chr관련
	public static bool Check_ChrGet(string _name)
	{
		if(_name == "chr" || _name == "chr_collider")
		{
			return true;
		}
		
		return false;
	}
	
	public static bool Check_ChrCrash(string _name)
	{
		// Besides the body names that Check_ChrGet accepts, this also counts the two power and
		// break colliders as the character.
		if(_name == "chr" || _name == "chr_collider" || _name == "01_power_collider" || _name == "00_break_collider")
		{
			return true;
		}
		
		return false;
	}
	
	public static bool Check_DamageObj(string _name)
	{
		if(_name == "wall" || _name == "ball" || _name == "canon_bomb" || _name == "GameEnd_Collier" || _name == "npc_body" || _name == "meteo")
		{
			return true;
		}
		
		return false;
	}
	
	public static bool Check_ChrBody(string _name)
	{
		if(_name == "chr" || _name == "chr_collider")
		{
			return true;
		}
		
		return false;
	}
	
	public static bool Check_GetItemObj(string _name)
	{
		if(_name == "item")
		{
			return true;
		}
		
		return false;
	}
	
	/////////////////////////////////////////////////////////
	//미션인덱스 찾기
	public static int Index_Mission(MISSION_TYPE _type)
	{
		// The result is a zero-based slot index, which matches a slot only if the mission values
		// run on without gaps from S_WALL.
		return (int)_type-(int)MISSION_TYPE.S_WALL;
	}
	
	public static int Index_WeekMission(WEEKMISSION_TYPE _type)
	{
		return (int)_type-(int)WEEKMISSION_TYPE.W_WALL;
	}
	
	//시간텍스트
	public static string Convert_HourText(float _time)
	{
		// Fractions are dropped first. For 3725.9 this gives sec 5, min 2 and hour 1, shown as
		// 1:02:05.
		int sec = (int)_time%60;
		int min = (int)_time/60%60;
		int hour = (int)_time/3600;
		
		return string.Format("{0:#0}:{1:00}:{2:00}",hour,min,sec);
	}
	
	//시간텍스트
	public static string Convert_TimeText(float _time)
	{
		int sec = (int)_time%60;
		// Minutes are not wrapped at 60, so 3725 seconds shows as 62:05.
		int min = (int)_time/60;
		
		return string.Format("{0:#0}:{1:00}",min,sec);
	}
	
	public static string Convert_MiliTimeText(float _time)
	{
		// The fraction is kept here, so 75.5 shows as 1:15.50.
		float tempv = _time%60;
		int min = (int)(_time/60);
		return string.Format("{0:0}:{1:00.00}",min,tempv);
	}

	//Except랜덤돌리기
	public static int Except_Random(int _start, int _end, int _except)
	{
		int TempInt;
		
		do{
		// The int Range leaves out _end, so the range [_start, _end) must hold some value other
		// than _except or the loop does not end.
		TempInt = UnityEngine.Random.Range(_start, _end);
		}while(TempInt == _except);
		
		return TempInt;
	}

	//이동가능여부
	public static bool Check_TutorialAction(CHR_STATE _state)
	{
		if(BaseGame.tutorialcontrol != null)
		{
			return BaseGame.tutorialcontrol.Get_ActionAllow(_state);
		}
		
		// Without a tutorial controller, no action is allowed.
		return false;
	}

	//작업UI
	public static Color Get_Color(float _r, float _g, float _b)
	{
		// Scales 0–255 channel values to Unity's 0–1 range; for example, 255, 128, 0 gives 1,
		// about 0.502, 0.
		return new Color(_r/255,_g/255,_b/255);
	}

	public static void Ngui_ChildAlpha(GameObject pRoot, bool _isActive)
    {
        // GetComponentsInChildren includes the root and skips inactive children by default. Alpha
        // is set to 1 or 0, never a value in between.
        UISprite[] pSprites = pRoot.GetComponentsInChildren<UISprite>();
        foreach (UISprite pSprite in pSprites)
        {
            pSprite.alpha = _isActive ? 1 : 0;
        }
			
		UILabel[] pLabels = pRoot.GetComponentsInChildren<UILabel>();
    	foreach(UILabel pLabel in pLabels)
    	{
     		pLabel.alpha = _isActive ? 1 : 0;
    	}
		
		UITexture[] pTextures = pRoot.GetComponentsInChildren<UITexture>();
		foreach (UITexture pTexture in pTextures)
        {
            pTexture.alpha = _isActive ? 1 : 0;
        }	
	}
	
	//////////////////////////////////////////////////////////
	//int array로 전환
	public static int[] Get_Split(string _string)
	{
		string[] strings = new string[]{","};
		// Every piece must parse as an int. An empty string or a trailing comma yields an empty
		// piece, and int.Parse throws on it.
		string[] splitStrings = _string.Split(strings,StringSplitOptions.None);
		int[] ReturnInt = new int[splitStrings.Length];
		
		for(int i=0; i<splitStrings.Length; ++i)
		{
			ReturnInt[i] = int.Parse(splitStrings[i]);
		}
		return ReturnInt;
	}
	
	//씬전환
	public static void Next_Scenes(Scene_Type _type)
	{
		// Tweens are stopped and global data cleared before the loading scene opens. The real
		// target is only stored in loadState, not loaded here.
		iTween.Stop();
		BaseGame.loadState = _type;
		BaseGame.clearGlobalData();
		
		Application.LoadLevel(Scene_Type.Menu_Loading.ToString());
	}
	
	public static int Set_BeforeTime(int _time)
	{
		// Adds _time to the current value from Get_NowTime, narrowed to int.
		return (int)Get_NowTime()+ _time;
	}
	
	public static long Get_NowTime()
	{
		long time_stamp = Common.ConvertJavaTimeStamp(System.DateTime.Now) / 1000;
		
		return time_stamp;
	}
	
	public static void Set_ApplicationQuit()
	{
		//LOG남기기
		LogNet log = new LogNet();
		log.Type = 3;
		log.Number = (int)(Globle.NowTime()-Globle.StartTime);
		log.Ext = string.Empty;
		log.ProduceTime = Globle.NowTime();
		// The entry is added before Save_Data so that it is written in the same save. Number holds
		// the elapsed time since Globle.StartTime.
		SaveLoad.instance.Get_Data().LogNets.Add(log);
		
		SaveLoad.instance.Save_Data();
		
		// Play is frozen, each process thread handle is disposed and the process is killed, so no
		// code after this call in the caller runs.
		Time.timeScale = 0.0f;
	
		foreach (System.Diagnostics.ProcessThread thread in System.Diagnostics.Process.GetCurrentProcess().Threads)
		{
			thread.Dispose();
		}
		System.Diagnostics.Process.GetCurrentProcess().Kill();
	}
}
