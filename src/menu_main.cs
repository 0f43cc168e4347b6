/*
 * Runs the main menu panel. Awake loads the save and copies character, pet and purchase data into
 * Data_NetWork, Start wires the buttons, and Init_MainMenu drives Change_State. Change_State is a
 * synchronous chain: VIEW_ITEM fills the pet and character panels and shows the menu, then passes
 * through CHECK_LASTRANK and CHECK_ATTEND to Init, where it stops. The Role, Equip, Pet and
 * Achievement buttons share indexes 0–3 across BaseGame.lockScoreNum, the saved LockUI flags and
 * BtnBackgroundSprite. A feature opens once the stage named by lockScoreNum has at least one star,
 * and other panels are reached by name through Util.SendMessage_UiPanel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class menu_main : MonoBehaviour {

	private bool m_isSetData;

	public UILabel m_label_sub;

	public UILabel m_img_chr_name;
	public UISprite m_img_chr;
	public UILabel m_label_chr_lv;
	public UILabel m_label_chr_hp;
	
	public UISprite m_img_pet_name;
	public UISprite m_img_pet;
	public UILabel m_label_pet_lv;	
	
	public menu_mainchreye m_chr_eye;
	
	public menu_rank menu_rank;
		
	public UILabel Nickname;
	
	private Main_State m_state;
	
	private item_rank	m_item;
	
	private static menu_main	_instance;
	/// <summary>
	/// Holds two sprites per button index i: entry i*2 is the unlocked background and entry i*2+1
	/// the locked one. For example, index 2 uses "main_btn_summon" when unlocked and "04" when
	/// locked.
	/// </summary>
	private string[] BtnBackgroundSprite = new string[] {"main_btn_home" ,  "01" , "main_btn_shop" , "02" , "main_btn_summon" , "04" , "box_icon" , "03"};
	
	public GameObject RoleBtn;
	public GameObject EquipBtn;
	public GameObject PetBtn;
	public GameObject AchievementBtn;
	
	public GameObject menu_role;
	public GameObject menu_equip;
	public GameObject menu_pet;
	public GameObject menu_achievement;
	
	public GameObject RestrictionsBagBtn;
	
	public Bird_Upper bird_upper;
	
	public menu_turntable menu_turntable;

	public GameObject	CoinTween;

	public GameObject nickname;
	
	void Awake() {
		
		// Load_data must run first, because every Get_Data call below reads the loaded save.
		SaveLoad.instance.Load_data();
		
		Data_NetWork.Instance.chr_data = SaveLoad.instance.Get_Data().pc_chrinfo;
		Data_NetWork.Instance.pet_level = SaveLoad.instance.Get_Data().pet_unlock;
		Data_NetWork.Instance.menuitem_buy = SaveLoad.instance.Get_Data().menuitem_buy;
		
		// An empty saved nickname is replaced with a random one, so the Nickname label set in
		// Init_MainMenu has a name on a fresh save.
		if(SaveLoad.instance.Get_UserInfo().nickname.Equals(string.Empty))
		{
			SaveLoad.instance.Get_UserInfo().nickname = Util_Game.Get_RandomName();
		}
	}

	void Start () {
		// Starts the menu music only when it is not already playing, so coming back to the menu
		// does not restart the track.
		if (BaseGame.sound.Play_MusicIsPlaying (Re_Sound.BGM_MENU) == false) {
			BaseGame.sound.Play_Music (Re_Sound.BGM_MENU , true);
		}
		
		// All four buttons share Function_OnClick, which switches on the GameObject name, so these
		// objects must be named Role, Equip, Pet and Achievement.
		UIEventListener.Get(RoleBtn).onClick = Function_OnClick;
		UIEventListener.Get(EquipBtn).onClick = Function_OnClick;
		UIEventListener.Get(PetBtn).onClick = Function_OnClick;
		UIEventListener.Get(AchievementBtn).onClick = Function_OnClick;
		
		
		Util.SendMessage_UiPanel ("10_menu_top" , "Init_Top");

		// Both buttons must be found before Init_MainMenu runs, because it calls SetActive on
		// them.
		BtnMissionModel = gameObject.transform.FindChild("MissionModel").gameObject;
		UIEventListener.Get(BtnMissionModel).onClick = BtnMissionModel_OnClick;

		BtnEndless = gameObject.transform.FindChild("06_ENDLESS").gameObject;

		if (nickname != null) {
			UIEventListener.Get (nickname).onClick = Nickname_OnClick;
		}

		Init_MainMenu ();
		
		Tutorial.instance.CheckTuto(TUTORIAL_MENU_STATE.TUTORIALMENU_1);

		// The limited gift-bag button is shown only outside the tutorial and only while the saved
		// GifBag count is below 4. During the tutorial its active state is left as it was.
		if (!BaseGame.isTuto) {
			if (BaseGame.isStart) {			
				BaseGame.isStart = false;
			}
			if(SaveLoad.instance.Get_Data().GifBag < 4){
				RestrictionsBagBtn.SetActive(true);
			}else{
				RestrictionsBagBtn.SetActive(false);
			}
		}
		
		// UpdateNewNum returns a newly completed achievement name or null. A non-null result
		// raises a timed congratulation message.
		string UpMenuUnlock = menu_achievement.GetComponent<menu_wmission> ().UpdateNewNum();
		if(UpMenuUnlock!=null){
			UIMessage.instance.OpenMessage_Time("恭喜！完成了"+UpMenuUnlock+"成就，可领取奖励！");
		}
		UIEventListener.Get(RestrictionsBagBtn).onClick = BagBtn_OnClick;
	}

	private static string timeNow = string.Empty;
	
	/// <summary>
	/// Coroutine that posts the current time as the "time" field, formatted to the minute, and
	/// passes the finished WWW to the callback before disposing it. mLoginNum is static, so after
	/// one completed request every later call, even from a new menu instance, does nothing.
	/// </summary>
	public IEnumerator GetLoginMessage(NMRequestCallback callback)
	{
		if(mLoginNum < 1)
		{
			yield return new WaitForSeconds(1f);//等待一秒钟才发出连接，不然于的是loading界面闪过
			
			string timeNows = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
			timeNow = timeNows;
			string url = "http://203.0.113.10/kfb2/dataControl.php";
			WWWForm form = new WWWForm();
			form.AddField("time",timeNows);
			
			WWW www = new WWW(url,form);
			yield return www;
			// The callback runs before Dispose, so it must read the text or error right away and
			// must not keep the WWW object.
			callback(www);
			www.Dispose();
			
			mLoginNum++;
		}
	}
	
	/// <summary>
	/// Logs the response body only when the request reported no error.
	/// </summary>
	private  void wwwCallback(WWW www)
	{
		if(www.error == null)
		{
			Debug.Log(www.text);
		}
	}

	void BagBtn_OnClick(GameObject go)
	{
		Util.SendMessage_UiPanel ("02_GifBag" , "SetGifBag", BagType.Restrictions.ToString());
	}
	/// <summary>
	/// Hides the rank panel before switching the game state to the world map.
	/// </summary>
	void BtnMissionModel_OnClick(GameObject go)
	{
		menu_rank.gameObject.SetActive (false);
		BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
		BaseGame.menucontrol.Change_MenuState(GAME_STATE.WORLD_MAP);
	}
	/// <summary>
	/// Puts Person and Left at z -5 and slides Person in from x 430 to 0, hiding the mission and
	/// endless buttons.
	/// </summary>
	void ShowPerson(){
		gameObject.transform.FindChild ("Person").localPosition = new Vector3(0,0,-5);
		gameObject.transform.FindChild("Left").localPosition = new Vector3(0,0,-5);
		BtnMissionModel.SetActive (false);
		BtnEndless.SetActive (false);
		TweenPosition tween = gameObject.transform.FindChild ("Person").GetComponent<TweenPosition>();
		tween.enabled = true;
		tween.from = new Vector3(430,0,-5);
		tween.to = new Vector3(0,0,-5);
		tween.Reset ();
	}

	/// <summary>
	/// Slides Person out from x 0 to 430, resets Person and Left to z 0, hides the two mode buttons
	/// and tells the world map panel to return its UI.
	/// </summary>
	void HidePerson(){



		TweenPosition tween = gameObject.transform.FindChild ("Person").GetComponent<TweenPosition>();
		tween.enabled = true;
		tween.from = new Vector3(0,0,-5);
		tween.to = new Vector3(430,0,0);
		tween.Reset ();
		gameObject.transform.FindChild ("Person").localPosition = new Vector3(0,0,0);
		gameObject.transform.FindChild("Left").localPosition = new Vector3(0,0,0);
		BtnMissionModel.SetActive (false);
		BtnEndless.SetActive (false);
		Util.SendMessage_UiPanel ("30_world_map" , "Return_UI");
	}
	
	private GameObject BtnMissionModel;
	private GameObject BtnEndless;
	
	/// <summary>
	/// Asks for confirmation. Only a yes answer sets Globle.TutorialRate to 1 and loads the
	/// tutorial scene.
	/// </summary>
	void StartTeaching(){

		UIMessage.instance.OpenMessage_Yes_No ("确定","取消", "您已完成新手教学，是否再次进入教学模式?", delegate(bool bo) {
			if(bo){
				Globle.TutorialRate = 1;
				Util.Next_Scenes(Scene_Type.Game_Tutorial);
				
			}
		});
	}
	
	private void OpenRole(){
		menu_role.SetActive(true);
	}
	private void OpenEquip(){
		menu_equip.SetActive(true);
	}
	private void OpenPet(){
		menu_pet.SetActive(true);
	}
	/// <summary>
	/// Each case checks stage_data at lockScoreNum[i]-1, the stage number shown in the message
	/// minus one. For example, a lockScoreNum[0] of 5 checks stage_data[4]. If that stage has a
	/// star the panel opens; otherwise a message names the stage required.
	/// </summary>
	void Function_OnClick(GameObject go)
	{
		switch (go.name) {
			case "Role":
				if(SaveLoad.instance.Get_Data().stage_data[BaseGame.lockScoreNum[0]-1].star>0){
					menu_role.SetActive(true);
				}else{		
					UIMessage.instance.OpenMessage(string.Empty , "该功能需要在跑酷达到"+BaseGame.lockScoreNum[0]+"关后才能开启哦！" , delegate(bool godto) {});					
				}
				break;
			case "Equip":
				if(SaveLoad.instance.Get_Data().stage_data[BaseGame.lockScoreNum[1]-1].star>0){
					menu_equip.SetActive(true);
				}else{
					UIMessage.instance.OpenMessage(string.Empty , "该功能需要在跑酷达到"+BaseGame.lockScoreNum[1]+"关后才能开启哦！" , delegate(bool godto) {});					
				}
				break;
			case "Pet":
				if(SaveLoad.instance.Get_Data().stage_data[BaseGame.lockScoreNum[2]-1].star>0){
					menu_pet.SetActive(true);
				}else{
					UIMessage.instance.OpenMessage(string.Empty , "该功能需要在跑酷达到"+BaseGame.lockScoreNum[2]+"关后才能开启哦！" , delegate(bool godto) {});					
				}
				break;
			case "Achievement":
			if(SaveLoad.instance.Get_Data().stage_data[BaseGame.lockScoreNum[3]-1].star>0){
			// The mission list is rebuilt before the panel is shown, but only when Data_NetWork
			// flags an achievement change.
			if(Data_NetWork.Instance.achievement_change){
					menu_achievement.GetComponent<menu_wmission>().Show_Mission();
				}
					menu_achievement.SetActive(true);
				}else{
					UIMessage.instance.OpenMessage(string.Empty , "该功能需要在跑酷达到"+BaseGame.lockScoreNum[3]+"关后才能开启哦！" , delegate(bool godto) {});					
				}
				break;
		}
	}
	
	void Nickname_OnClick(GameObject go)
	{
		Util.SendMessage_UiPanel ("77_NickName" , "Show_NickName");
	}

	
	/// <summary>
	/// Finds the scene's menu_main on first use. Hide_MainMenu clears _instance, so the next access
	/// searches the scene again.
	/// </summary>
	public static menu_main Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType(typeof(menu_main)) as menu_main;
			}
			
			return _instance;
		}
	}
	
	/// <summary>
	/// SERVER_RANK runs first to refresh the rankings. The selected pet and character are then read
	/// from the save into BaseGame, because VIEW_ITEM reads them from there. After a run
	/// (BaseGame.isPlay), finished missions are updated, and if coins were earned the coin
	/// animation plays and isPlay is cleared; isPlay is cleared only in that case.
	/// </summary>
	private void Init_MainMenu()
	{
		menu_rank.gameObject.SetActive (true);
		BtnMissionModel.SetActive (true);
		BtnEndless.SetActive (true);
		if(m_isSetData == false)
		{
			m_isSetData = true;
		}
		
		Change_State(Main_State.SERVER_RANK);
		
		BaseGame.sel_pet = (PET_TYPE)SaveLoad.instance.Get_Data().selectpet;
		BaseGame.sel_chr = SaveLoad.instance.Get_Data().selectchr;
		Nickname.text = SaveLoad.instance.Get_UserInfo().nickname;
		if(BaseGame.isPlay)
			menu_achievement.GetComponent<menu_wmission>().UpdateAlreadyFinishMission();
		if (BaseGame.isPlay && Util_Game.Get_SCount (SGAME_DATA.COIN)>0) {
			PlayCoinTween();
			BaseGame.isPlay = false;
		}
		menu_main.Instance.Change_State(Main_State.VIEW_ITEM);
		
		// Started last. GetLoginMessage waits one second before it sends.
		StartCoroutine(GetLoginMessage(wwwCallback));
	}
	
	public Main_State Get_State()
	{
		return m_state;
	}
	
	/// <summary>
	/// Sets a feature button's lock icon and background from save data, in three cases. If the
	/// button is newly unlocked (stage starred but LockUI[index] still false), it shakes the lock,
	/// sets LockUI so this plays once, shows the unlocked sprite and triggers that feature's
	/// tutorial step, while WaitAndPrint opens and then hides the lock. If it is already unlocked,
	/// the lock is hidden. If it is locked, the lock and the locked sprite are shown.
	/// </summary>
	void SetShake(GameObject go , int index){
		GameObject lockObj = go.transform.FindChild("Lock").gameObject;
		GameObject box = go.transform.FindChild("Background").gameObject;
		if(SaveLoad.instance.Get_Data().stage_data[BaseGame.lockScoreNum[index]-1].star>0&&!(SaveLoad.instance.Get_Data().LockUI[index])){
			//为抖动打开赋值
			
			iTween.ShakePosition( lockObj , new Vector3(0.1f , 0 , 0) , 1);
			StartCoroutine(WaitAndPrint(1f, lockObj));
			SaveLoad.instance.Get_Data().LockUI[index] = true;
			box.GetComponent<UISprite>().spriteName = BtnBackgroundSprite[index*2] ;
			switch(index){
			case 0:
				Tutorial.instance.CheckTuto(TUTORIAL_MENU_STATE.TUTORIALMENU_4);
				break;
			case 1:
				Tutorial.instance.CheckTuto(TUTORIAL_MENU_STATE.TUTORIALMENU_6);
				break;
			case 2:
				Tutorial.instance.CheckTuto(TUTORIAL_MENU_STATE.TUTORIALMENU_11);
				break;
			case 3:
				Tutorial.instance.CheckTuto(TUTORIAL_MENU_STATE.TUTORIALMENU_13);
				break;
			}
			
			
		}else if(SaveLoad.instance.Get_Data().stage_data[BaseGame.lockScoreNum[index]-1].star>0){
			lockObj.SetActive(false);
			box.GetComponent<UISprite>().spriteName = BtnBackgroundSprite[index*2] ;
		}else{
			lockObj.SetActive(true);
			box.GetComponent<UISprite>().spriteName = BtnBackgroundSprite[index*2 + 1] ;
		}
	}
	
	/// <summary>
	/// Swaps in the open-lock sprite after waitTime and deactivates the lock after a second
	/// waitTime. With 1 second, the lock disappears 2 seconds after the shake starts.
	/// </summary>
	IEnumerator WaitAndPrint(float waitTime,GameObject go) {
		yield return new WaitForSeconds(waitTime);
		go.GetComponent<UISprite>().spriteName = "main_icon_lock_open";
		yield return new WaitForSeconds(waitTime);
		go.SetActive(false);
	}
	
	/// <summary>
	/// Static, so the count survives new menu instances in the same process.
	/// </summary>
	private static int mLoginNum=0;
	
	/// <summary>
	/// Coming from any state other than the main, character or pet menu brings in the bird_upper
	/// items and the top and bottom bars. Moving between those three menus only re-initialises the
	/// bottom bar.
	/// </summary>
	public void Show_MainMenu()
	{
		Util.Move_Panel(this.gameObject , true , false);
		if(BaseGame.regame_state != GAME_STATE.MENU_MAIN && BaseGame.regame_state != GAME_STATE.MENU_CHR && BaseGame.regame_state != GAME_STATE.MENU_PET)
		{
			bird_upper.Role_go_up();
			bird_upper.Equip_go_up();
			bird_upper.Pet_go_up();
			Util.SendMessage_UiPanel ("10_menu_top" , "Show_Top");
			Util.SendMessage_UiPanel ("11_menu_bottom" , "Show_Bottom");
		}
		else
		{
			Util.SendMessage_UiPanel ("11_menu_bottom" , "Init_Bottom");
		}
		
		if(Globle.isFightHouse == true)
		{
			Util.SendMessage_UiPanel ("72_menu_fight" , "Show_Fight_ReturnGame");
		}


		// Checked on every show, so a feature unlocked by a stage just cleared plays its unlock
		// animation here.
		SetShake(RoleBtn , 0);
		SetShake(EquipBtn , 1);
		SetShake(PetBtn , 2);
		SetShake(AchievementBtn , 3);
	}
	
	/// <summary>
	/// The bottom bar hides only when the new state is outside the three menu states. Clearing
	/// _instance makes Instance look the object up again.
	/// </summary>
	void Hide_MainMenu()
	{		
		if(m_isSetData == true)
		{
			m_isSetData = false;
		}
		
		
		Util.Move_Panel(this.gameObject , false , false);
		
		
		if(BaseGame.game_state != GAME_STATE.MENU_MAIN && BaseGame.game_state != GAME_STATE.MENU_CHR && BaseGame.game_state != GAME_STATE.MENU_PET)
		{
			Util.SendMessage_UiPanel ("11_menu_bottom" , "Hide_Bottom");
		}
		
		// Deactivation through uicontrol applies only while the main menu scene is loaded.
		if(Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
		{
			BaseGame.uicontrol.Set_UiActive(this.name , false);
		}
		
		_instance = null;
	}


	/// <summary>
	/// Pet item IDs are offset by 700 in the Util_Game lookups, while Get_PetLevel takes the raw
	/// type. For example, pet type 2 reads item 702 and pet level 2.
	/// </summary>
	private void Set_Pet(PET_TYPE _index)
	{
		m_img_pet_name.spriteName = Util_Game.Get_ItemFontName((int)_index + 700);
		m_img_pet.spriteName = Util_Game.Get_ItemSpriteName((int)_index + 700);
		m_label_pet_lv.text = string.Format("{0}" , Util_Game.Get_PetLevel((int)_index));
		m_img_pet_name.MakePixelPerfect();
	}
	
	
	/// <summary>
	/// Character item IDs are offset by 600. The level is read once and reused to compute HP, and
	/// the eye overlay is set for the same index.
	/// </summary>
	private void Set_Chr(int _index)
	{
		int _level = Util_Game.Get_Chrlevel(_index);
		m_label_sub.text = Text_Game.Get_ItemSub(_index + 600);
		m_label_chr_hp.text = string.Format("{0}" , Util_Game.Get_ChrHp(_index, _level));
		m_label_chr_lv.text = string.Format("{0}" , _level);
		m_img_chr_name.text = Util_Game.Get_ItemName(_index + 600);
		m_img_chr.spriteName = string.Format("{0}" , Util_Game.Get_ItemSpriteName(_index + 600));
		m_img_chr.MakePixelPerfect();
		
		m_chr_eye.Set_ChrEye(_index);
	}	
	
	/// <summary>
	/// POPUP_MESSAGE has no case in Change_State, so only m_state and m_item change.
	/// </summary>
	public void Send_Message(item_rank _item)
	{
		m_item = _item;
		
		Change_State(Main_State.POPUP_MESSAGE);
	}	
	
	
	/// <summary>
	/// m_state is set before the switch, so a chained call leaves it at the last state reached; for
	/// example, entering VIEW_ITEM ends with m_state as Init. States without a case are only
	/// recorded.
	/// </summary>
	public void Change_State(Main_State _state)
	{
		m_state = _state;
		
		switch(_state)
		{
		case Main_State.SERVER_RANK:
			menu_rank.Refresh_AllRank();
			break;
			
		// Calls Util_Game.Create_FrData and clears isRankingUpdate, then falls into VIEW_ITEM.
		case Main_State.CREATE_ITEM:
			Util_Game.Create_FrData();
			BaseGame.isRankingUpdate = false;
			Change_State(Main_State.VIEW_ITEM);
			break;
			
		case Main_State.VIEW_ITEM:
			Set_Pet(BaseGame.sel_pet);
			Set_Chr(BaseGame.sel_chr);
			Show_MainMenu();
			
			Change_State(Main_State.CHECK_LASTRANK);
			break;			
			
		case Main_State.CHECK_LASTRANK:
			Change_State(Main_State.CHECK_ATTEND);
			break;
			
		case Main_State.CHECK_ATTEND:
			// With login data present, ATRW opens attendance, plus the menu tutorial if
			// isTutorialMenu is false. Otherwise, a TutorialRate of 207 or 210 reopens the
			// tutorial once the Role or Equip unlock stage has a star. Every path then goes to
			// Init.
			if(Data_NetWork.Instance.logindata != null)
			{
				if(Data_NetWork.Instance.logindata.ATRW == true)
				{
					if(Data_NetWork.Instance.logindata.isTutorialMenu == false)
					{
						print("isturorial2");
						Util.SendMessage_UiPanel ("74_menu_toturial" , "Show_Tutorial_Menu");
					}
					Util.SendMessage_UiPanel ("20_menu_attend" , "Init_Attend");
				}
			
				else if(Globle.TutorialRate == 207 && SaveLoad.instance.Get_Data().stage_data[BaseGame.lockScoreNum[0]-1].star > 0)
				{
					Util.SendMessage_UiPanel ("74_menu_toturial" , "Show_Tutorial_Menu");
				}
				else if(Globle.TutorialRate == 210 && SaveLoad.instance.Get_Data().stage_data[BaseGame.lockScoreNum[1]-1].star > 0)
				{
					Util.SendMessage_UiPanel ("74_menu_toturial" , "Show_Tutorial_Menu");
				}
			}

			Change_State(Main_State.Init);

			break;
			
		case Main_State.SEND_COMPLETE:
			// A SUC of 0 counts as success and goes to Init; any other value goes to SEND_ERROR.
			if(Data_NetWork.Instance.punchdata.SUC == 0)
			{
				Change_State(Main_State.Init);
			}
			else
			{
				Change_State(Main_State.SEND_ERROR);
			}			
			break;			
			
		case Main_State.SEND_ERROR:
			if(Data_NetWork.Instance.punchdata != null)
			{
				// A SUC of 1 shows a message formatted with the time converted from DT; other
				// values show a fixed message.
				if(Data_NetWork.Instance.punchdata.SUC == 1)
				{
					menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE, 
					                                  string.Format(Text_Game.Get_text(TestType.Common, "TEXT_027", 0) , 
					              Util.Convert_TimeText(Data_NetWork.Instance.punchdata.DT)));
				}
				else
				{
					menu_popup.instance.Set_PopupText(Message_State.ONLY_MESSAGE, 
					              Text_Game.Get_text(TestType.Common, "TEXT_028", 0));
				}
			}
			
			Change_State(Main_State.Init);
			break;
		
		default:
			break;
		}
	}
	
	
	private void RewardText()
	{
		// Activates the turntable before passing it BaseGame.TurntableNum.
		menu_turntable.gameObject.SetActive (true);
		menu_turntable.ShowTurntable(BaseGame.TurntableNum);
	}

	/// <summary>
	/// Restarts every child position and scale tween. Positions start at x 0 in endless mode and at
	/// x -170 otherwise. StopCoinTween hides the object after 2 seconds, which cuts off any longer
	/// tween.
	/// </summary>
	private void PlayCoinTween()
	{
		CoinTween.SetActive(true);
		TweenPosition[] TPosition = CoinTween.GetComponentsInChildren<TweenPosition>();
		TweenScale[] TScale = CoinTween.GetComponentsInChildren<TweenScale>();
		foreach(TweenPosition tp in TPosition){
			if (BaseGame.game_type == GAME_TYPE.ENDLESS) {
				tp.from = new Vector3(0 , 0, 0);
			} else {
				tp.from = new Vector3(-170 , 0, 0);
			}
			tp.Reset();
			tp.Play(true);
		}

		foreach(TweenScale ts in TScale){
			ts.Reset();
			ts.Play(true);
		}

		StartCoroutine (StopCoinTween ());

	}

	IEnumerator StopCoinTween()
	{
		yield  return new WaitForSeconds (2);
		CoinTween.SetActive(false);
		
	}
}
