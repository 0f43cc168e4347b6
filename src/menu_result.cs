/*
 * Shows the end-of-run result screen and runs a small item shop on it, driven by a state machine
 * in Change_State. Init_Result starts at CHECK_RESULTDATA, which checks the run's coin and orb
 * counters before building the shop and result data. It then sends PLAY_FINISH; the network
 * callback Event_NetWork feeds each outcome back into Change_State. RESULT_VIEW fills in the
 * server-supplied rewards, shows the panel, updates statistics and saves. Retry sends PLAY_START
 * and shop purchases send SHOP_BUY, each handled through the same callback. The slot array
 * m_use_item, m_select_item and BaseGame.buyinfo[0] are shared between the shop methods and the
 * purchase states.
 */
using UnityEngine;
using System.Collections.Generic;

public class menu_result : MonoBehaviour {


    //-----------------------
    // Object
    //-----------------------


	GameObject[] mission_obj;
	GameObject[] item_obj;

	/// <summary>
	/// Filled or emptied by Set_Star according to the server's star count.
	/// </summary>
	public UISprite[]		m_star_sprite;

	/// <summary>
	/// Slot positions used by Set_SelectBox to move the selection frame onto the chosen slot.
	/// </summary>
	public Transform[]		m_btn_Tranform;
	/// <summary>
	/// One shop slot per entry; its length sets the size of m_use_item and the slot cap in
	/// Check_UseItem.
	/// </summary>
	public GameObject[]		m_btn_Object;
	public Transform		m_select_obj;

	public UILabel			m_btn_retrylabel;

	public UILabel			m_label_price;

	public UILabel			m_buy_text_sub;
	public UILabel			m_buy_text_title;
	public UIButton			m_buy_btn;

	//-----------------------
	// variable
	//-----------------------
	int				m_select_item;


	/// <summary>
	/// One entry per shop slot, where use_item 0 marks an empty slot, allocated once in
	/// Init_ItemShop.
	/// </summary>
	resut_item[]	m_use_item;
	int				m_useitem_count;
	/// <summary>
	/// Number of kept items, stored so Check_OtherData can add it to the ITEM_USE counter.
	/// </summary>
	int				m_useitem_savecount;

	/// <summary>
	/// Current state; Set_BuyItem_Btn only starts a purchase while this is INIT.
	/// </summary>
	RESLUT_STATE	m_state;

	/// <summary>
	/// Set by Init_ResultData when the mission passed and a later stage exists; SERVER_START
	/// consumes it to advance game_stage.
	/// </summary>
	bool			m_isNextStage;


	//-----------------------
	// unity function
	//-----------------------
	void OnDestroy()
	{
		// Drops the slot objects and cached scene references when the component is destroyed.
		if (m_use_item != null) {
			for (int i = 0; i < m_use_item.Length; i++) {
				m_use_item [i] = null;
			}
			m_use_item = null;
		}
		mission_obj = null;
		item_obj = null;
	}


	//-----------------------
	// function
	//-----------------------

	public void Show_Result()
	{
		// Shows this panel together with the top menu panel.
		Util.Move_Panel (gameObject, true, false);
		Util.Move_Panel("10_menu_top", true);
	}

	void Hide_Result()
	{
		Util.Move_Panel (gameObject, false, false);
		Util.SendMessage_UiPanel ("10_menu_top", "Hide_Top");
		// Only in the Game_Main scene are the panels also deactivated through the game UI control.
		if(Application.loadedLevelName == Scene_Type.Game_Main.ToString())
		{
			BaseGame.uigamecontrol.Set_UiActive(gameObject.name, false);		
			BaseGame.uigamecontrol.Set_UiActive ("10_menu_top", false);
		}
	}

	void Init_Result()
	{
		// Entry point of the result flow: everything else follows from the state chain started
		// here.
		Change_State (RESLUT_STATE.CHECK_RESULTDATA);
	}

	void Init_ResultData()
	{
		// mission_obj and item_obj are looked up by name once and then cached, so the named
		// objects must exist on the first call.
		if (mission_obj == null) {
			mission_obj = new GameObject[2];
			item_obj = new GameObject[2];
			
			for (int i = 0; i < 2; i++) {
				
				mission_obj [i] = GameObject.Find (string.Format ("60_mission_{0}", i));
				item_obj [i] = GameObject.Find (string.Format ("61_item_{0}", i));
			}		
		}

		// Distance score is the distance counter times a per-unit value, stored before the total
		// score is computed.
		BaseGame.score_distance = Util_Game.Get_SCount (SGAME_DATA.DISTANCE) * BaseGame.score_distance_value;

		BaseGame.score_total = Util_Game.Get_TotalScore ();

		UILabel text;
		text = GameObject.Find ("13_result_text_score").GetComponent<UILabel> ();
		// Thousands-grouped format, for example 1234567 shows as 1,234,567 and 0 shows as 0.
		text.text = string.Format ("{0:###,###,###,##0}", BaseGame.score_total);

		text = GameObject.Find ("12_result_text_stage").GetComponent<UILabel> ();
		// Stage is stored zero-based and shown one-based.
		text.text = string.Format ("{0}", (BaseGame.game_stage + 1));




		// Mission states are updated before being read by Check_MissionResult and the row loop
		// below.
		Game_Mgmt.instance.Check_Mission (true);
		UISprite sprite;
		UISprite mission_sprite;
		UISprite mission_mark = GameObject.Find ("36_result_mission_mark").GetComponent<UISprite>();

		bool isMissionSuccess = Game_Mgmt.instance.Check_MissionResult();

		// Exactly two mission slots are read; a NONE type hides its row and any other type shows
		// title, goal text and a check or cross mark.
		for (int i = 0; i < 2; i++) {
			// 미션 UI On/Off
			if (BaseGame.mission [i].type == MISSION_TYPE.NONE) {
				
				mission_obj [i].SetActive (false);
				
			} else {
				
				mission_obj [i].SetActive (true);
				
				text = ObjectTools.FindChild (mission_obj [i], "00_result_mission_sub1").GetComponent<UILabel> ();
				text.text = Text_Game.Get_MissionTitle (BaseGame.mission [i].type);
				
				text = ObjectTools.FindChild (mission_obj [i], "00_result_mission_sub2").GetComponent<UILabel> ();
				text.text = Util_Game.Get_MissionText (BaseGame.mission [i].type, BaseGame.mission [i].type_goal);
				
				sprite = ObjectTools.FindChild (mission_obj [i], "00_result_mission_check").GetComponent<UISprite> ();
				mission_sprite = ObjectTools.FindChild (mission_obj [i], "21_mission_success_frame").GetComponent<UISprite> ();
				
				if (BaseGame.mission [i].state == MISSION_STATE.SUCCESS) {
					sprite.spriteName = "com_icon_check";
					sprite.MakePixelPerfect ();
					sprite.color = Util.Get_Color (72, 255, 0);

					mission_sprite.color = Util.Get_Color (26, 215, 232);
				} else {
					sprite.spriteName = "com_icon_cross";
					sprite.MakePixelPerfect ();
					sprite.color = Util.Get_Color (225, 20, 20);
					
					mission_sprite.color = Util.Get_Color (92, 96, 61);
				}
			}
			
		}
		// A new best score overwrites the stored stage score and plays the record sound; an equal
		// score does not count.
		if (SaveLoad.instance.Get_Data ().stage_data [BaseGame.game_stage].score < BaseGame.score_total) {
			SaveLoad.instance.Get_Data ().stage_data [BaseGame.game_stage].score = BaseGame.score_total;
			BaseGame.sound.Play_MultySound(Re_Sound.EFF_NEWRECORD);
		}

		// 스타 모으기 계산
		int star_cnt = Util_Game.Get_ResultStarCount (BaseGame.game_stage, BaseGame.score_total, isMissionSuccess);
		BaseGame.result_coin = (int)Util_Game.Get_SCount (SGAME_DATA.COIN);
		BaseGame.result_orb = (int)Util_Game.Get_SCount (SGAME_DATA.ORB);
		// Mission success alone is not enough; at least one star is also required to mark success
		// and unlock progress.
		if (isMissionSuccess && star_cnt > 0) {
			mission_mark.spriteName = "result_missuccess";
			BaseGame.result_ismission = true;
			m_isNextStage = true;
			// Unlocks the next stage but caps it at the last stage; for example with stage_max 5
			// and game_stage 4, stage_index becomes 5, is clamped to 4, and no next stage is
			// offered.
			if(BaseGame.stage_index < (BaseGame.game_stage+1))
			{
				BaseGame.stage_index = BaseGame.game_stage+1;
				if(BaseGame.stage_index > (BaseGame.stage_max-1))
				{
					BaseGame.stage_index = (BaseGame.stage_max-1);
					m_isNextStage = false;
				}


			}
		} else {
			mission_mark.spriteName = "result_misfail";
			BaseGame.result_ismission = false;
			m_isNextStage = false;
		}

		// The retry button text depends on whether the button will start the next stage or repeat
		// this one.
		if (m_isNextStage) {
			m_btn_retrylabel.text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_036" ));
		} else {
			m_btn_retrylabel.text = string.Format(Text_Game.Get_text(TestType.Common, "TEXT_037" ));
		}
	}

	void Set_ViewData()
	{
		// The star count comes from the server's game-end data and is also written into the
		// stage's saved data.
		Set_Star (Data_NetWork.Instance.gameenddata.ST);
		SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].star = Data_NetWork.Instance.gameenddata.ST;

		UISprite sprite;
		UILabel text,money;

		int			save_item_money;

		save_item_money = 0;

		int[] rewardItems = { Data_NetWork.Instance.gameenddata.RWIT0ID, Data_NetWork.Instance.gameenddata.RWIT1ID };
		int[] rewardCounts = { Data_NetWork.Instance.gameenddata.RWIT0CNT, Data_NetWork.Instance.gameenddata.RWIT1CNT };
		// Each of the two reward slots is shown only when its item id is positive.
		for (int i = 0; i < rewardItems.Length; i++) {
			if (rewardItems [i] > 0) {
				item_obj [i].SetActive (true);
				
				text = ObjectTools.FindChild(item_obj [i], "00_result_clear_item_cnt").GetComponent<UILabel> ();
				sprite = ObjectTools.FindChild(item_obj [i], "00_result_clear_item").GetComponent<UISprite> ();
				sprite.spriteName = Util_Game.Get_ItemSpriteName (rewardItems [i]);
				text.text = string.Format( "{0}", rewardCounts[i]);
				// Coin-bag rewards add their coin amount times the reward count to the coin total;
				// for example, a bag worth 500 with count 2 adds 1000.
				if(rewardItems [i] >= (int)SHOP_ITEM.BAG_COIN_500  && rewardItems [i] <= (int)SHOP_ITEM.BAG_COIN_100000)
				{
					save_item_money += (Util_Game.Get_ItemCount(rewardItems[i]) * rewardCounts[i]);
				}
			} else {
				item_obj [i].SetActive (false);
			}
		}
		int resutl_game_coin = (int)Util_Game.Get_SCount (SGAME_DATA.COIN);
		money = GameObject.Find ("32_result_get_game_coin").GetComponent<UILabel>();
		money.text = string.Format("{0}", resutl_game_coin);
		
		int result_game_dragonball = (int)Util_Game.Get_SCount (SGAME_DATA.ORB);
		money = GameObject.Find ("31_result_get_game_dragonball").GetComponent<UILabel>();
		money.text = string.Format("{0}", result_game_dragonball);

		money = GameObject.Find ("34_result_get_star_coin").GetComponent<UILabel>();
		int reward_star_coin = Data_NetWork.Instance.gameenddata.SRWGD;
		money.text = string.Format("{0}", reward_star_coin);

		money = GameObject.Find ("34_result_get_star_dragonball").GetComponent<UILabel>();
		int reward_star_dragon = Data_NetWork.Instance.gameenddata.SRWBL;
		money.text = string.Format("{0}", reward_star_dragon);

		money = GameObject.Find ("35_result_coin_total_value").GetComponent<UILabel>();
		// Coin total is bag coins plus coins collected in play plus the star coin reward; for
		// example, 1000 + 350 + 200 shows 1550.
		int total = save_item_money + resutl_game_coin + reward_star_coin;
		money.text = string.Format("{0}", total);
	}

	void Set_Star(int _count)
	{
		// Fills the first _count sprites; for example, _count 2 with three sprites gives full,
		// full, empty, and a count of zero empties all of them.
		for (int i = 0; i < m_star_sprite.Length; i++) {

			if(_count > i)
			{
				m_star_sprite[i].spriteName = "result_icon_starfull";
			}else{
				m_star_sprite[i].spriteName = "result_icon_starempty";
			}
		}
	}

	void Set_Result_MainMenu ()
	{
		Hide_Result ();
		BaseGame.gamecontrol.Change_GameState (GAME_STATE.MENU_SCENE);	
	}

	void Set_Result_Retry()
	{
		// Retry goes through SERVER_START, which also moves to the next stage when m_isNextStage
		// is set.
		Change_State (RESLUT_STATE.SERVER_START);
	}

	void Set_Result_WorldMap()
	{
		Hide_Result ();
		BaseGame.gamecontrol.Change_GameState (GAME_STATE.WORLD_SCENE);	
	}

	//-----------------------
	// item function
	//-----------------------
	void Set_BuyItem_01()
	{
		// Each of the six slot buttons selects its own slot, 0 to 5, and plays a click sound.
		Set_Item (0, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);   
	}
	void Set_BuyItem_02()
	{
		Set_Item (1, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);   
	}
	void Set_BuyItem_03()
	{ 
		Set_Item (2, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);   
	}
	void Set_BuyItem_04()
	{
		Set_Item (3, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);   
	}
	void Set_BuyItem_05()
	{
		Set_Item (4, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);   
	}
	void Set_BuyItem_06()
	{
		Set_Item (5, true);
		BaseGame.sound.Play_OneShot(Re_Sound.EFF_BUTTON);   
	}

	void Check_UseItem()
	{
		// Resets every slot before refilling them from the saved selection.
		m_useitem_count = 0;
		m_useitem_savecount = 0;
		
		for (int i = 0; i < m_use_item.Length; i++) {
			m_use_item [i].init ();
		}

		// 전 스테이지에서 사용했던 아이템 유지 
		for (int i = 0; i < 6; i++) {
			// An item is kept when it is already owned or was selected before; it gets code
			// BUY_COIN_1 plus its index and the SALE_30 state.
			if(Data_NetWork.Instance.menuitem_buy[i] > 0 || SaveLoad.instance.Get_Data().menuitem_select[i] > 0)
			{
				m_use_item[m_useitem_count].use_item = (int)SHOP_ITEM.BUY_COIN_1 + i;
				m_use_item[m_useitem_count].buy_state = BUY_STATE.SALE_30;
				m_useitem_count++;
				// Stops once every slot is filled, so m_useitem_count never exceeds the slot
				// count.
				if(m_useitem_count > m_btn_Object.Length-1)
				{
					break;
				}
			}
		}
		m_useitem_savecount = m_useitem_count;
	}

	void Check_OtherData()
	{
		Util_Game.Check_PetUnlock (PCOUNT_TYPE.STAGE, BaseGame.stage_index);
		Util_Game.Check_PetUnlock (PCOUNT_TYPE.SCORE, BaseGame.score_total);

		// 별갯수
		int star_total= 0;
		// Adds up the stars of all stages; Set_ViewData has already written this stage's new star
		// value.
		for (int i = 0; i < BaseGame.stage_max; i++)
		{
			star_total += SaveLoad.instance.Get_Data().stage_data[i].star;
		}
		Util_Game.Plus_WCount (WCOUNT_TYPE.DISTANCE, (int)Util_Game.Get_SCount(SGAME_DATA.DISTANCE));
		Util_Game.Plus_WCount (WCOUNT_TYPE.SCORE, BaseGame.score_total);
		Util_Game.Plus_WCount (WCOUNT_TYPE.STAR, star_total);
		Util_Game.Plus_WCount (WCOUNT_TYPE.PLAY_GAME, 1);
		if (BaseGame.result_ismission) {
			Util_Game.Plus_WCount (WCOUNT_TYPE.MISSION, 1);
		}
		Util_Game.Plus_WCount (WCOUNT_TYPE.ITEM_USE, m_useitem_savecount);
		// Adds the combo count from this run to its running counter.
		Util_Game.Plus_WCount (WCOUNT_TYPE.COMBO, (int)BaseGame.game_count[(int)GCOUNT_TYPE.COMBO]);
	}


	List<int> Check_RecommendItem()
	{
		List<int> recommend_list = new List<int>();
		bool isSame;
		// Candidates are the six codes from BUY_COIN_1 and the codes SPEEDUP to INVINCIBLE,
		// leaving out any code already held in the filled slots.
		for (int i = (int)SHOP_ITEM.BUY_COIN_1; i < (int)SHOP_ITEM.BUY_COIN_1 + 6; i++) {
			isSame = false;
			for(int j=0;j<m_useitem_count;j++)
			{
				if (i == m_use_item [j].use_item) {
					isSame = true;
					break;
				}
			}
			if(!isSame)
				recommend_list.Add(i);
		}
		
		for (int i = (int)SHOP_ITEM.SPEEDUP; i <= (int)SHOP_ITEM.INVINCIBLE; i++) {
			isSame = false;
			for(int j=0;j<m_useitem_count;j++)
			{
				if (i == m_use_item [j].use_item) {
					isSame = true;
					break;
				}
			}
			if(!isSame)
				recommend_list.Add(i);
		}
		
		return recommend_list;
	}

	void Init_ItemShop()
	{
		if (m_use_item == null) {
			// Slots are allocated once, sized to the button count, and reused by later results.
			m_use_item = new resut_item[m_btn_Object.Length];
			for (int i = 0; i < m_use_item.Length; i++) {
				m_use_item [i] = new resut_item ();
			}
		}

		Check_UseItem ();
		// A random candidate goes into the first free slot with the SALE_20 state, but only while
		// at least two slots are free.
		if (m_useitem_count < m_btn_Object.Length - 1) {
			List<int> recommend = Check_RecommendItem();

			// Random.Range with int arguments excludes its upper bound, so any index of the list
			// can be chosen.
			m_use_item[m_useitem_count].use_item = recommend[Random.Range(0, recommend.Count)];
			m_use_item[m_useitem_count].buy_state = BUY_STATE.SALE_20;
		}

		// Filled slots are enabled and drawn; empty slots are disabled and dimmed, while two child
		// sprites stay fully opaque.
		for (int i = 0; i < m_use_item.Length; i++) {
			if (m_use_item [i].use_item > 0) {
				m_btn_Object [i].GetComponent<UIButton> ().isEnabled = true;
				Util.Ngui_ChildAlpha (m_btn_Object [i], true);
				Set_ItemView(i);
			} else {
				Util.Ngui_ChildAlpha (m_btn_Object [i], false);
				m_btn_Object [i].GetComponent<UIButton> ().isEnabled = false;
				ObjectTools.FindChild(m_btn_Object[i], "01_item_patton").GetComponent<UISprite>().alpha = 1.0f;
				ObjectTools.FindChild(m_btn_Object[i], "01_item_popup").GetComponent<UISprite>().alpha = 1.0f;
			}
		}
		
		// Selects slot 0 at the start so the buy panel shows something when the screen opens.
		Set_Item (0, true);
	}

	void Set_ItemView(int _slotindex)
	{
		int have_item = 0;
		int item_index = 0;
		int item_code = m_use_item [_slotindex].use_item;
		BUY_STATE buy_state = m_use_item[_slotindex].buy_state;

		UILabel text = ObjectTools.FindChild (m_btn_Object [_slotindex], "00_item_text_cnt", true).GetComponent<UILabel> ();
		UILabel text_name = ObjectTools.FindChild (m_btn_Object [_slotindex], "00_item_text_name",true).GetComponent<UILabel> ();
		UISprite img = ObjectTools.FindChild (m_btn_Object [_slotindex], "00_item_img",true).GetComponent<UISprite> ();
		
		// 보유량
		
		if (item_code >= (int)SHOP_ITEM.BUY_COIN_1 && item_code <= (int)SHOP_ITEM.RESURRECTION) {
			item_index = item_code - (int)SHOP_ITEM.BUY_COIN_1;
			have_item = Data_NetWork.Instance.menuitem_buy[item_index];			
		} else if (item_code >= (int)SHOP_ITEM.SPEEDUP && item_code <= (int)SHOP_ITEM.INVINCIBLE) {
			Chr_Info chrinfo = Util_Game.Get_Chr(BaseGame.sel_chr);
			item_index = item_code - (int)SHOP_ITEM.SPEEDUP;
			have_item = chrinfo.skill_count[item_index];
		}
			
		text.text = string.Format("{0}", have_item);
		// 아이템 명
		text_name.text = Util_Game.Get_ItemName (item_code);
		// 아이템 이미지
		img.spriteName = Util_Game.Get_ItemSpriteName(item_code);

		// 할인 여부 표시
		UISprite sale_back = ObjectTools.FindChild (m_btn_Object [_slotindex], "02_item_sale_bg",true).GetComponent<UISprite> ();
		UILabel sub = ObjectTools.FindChild (m_btn_Object [_slotindex], "03_text_sales_value",true).GetComponent<UILabel> ();
		// Sale background colour and label follow the slot state: SALE_30, SALE_20 or already
		// bought.
		if (buy_state == BUY_STATE.SALE_30) {
			sale_back.color = Util.Get_Color (255, 05, 00);
			sub.text = string.Format (Text_Game.Get_text (TestType.Common, "TEXT_038"));
		} else if (buy_state == BUY_STATE.SALE_20) {
			sale_back.color = Util.Get_Color (0, 76, 255);
			sub.text = string.Format (Text_Game.Get_text (TestType.Common, "TEXT_039"));
		} else if (buy_state == BUY_STATE.BUY) {
			sale_back.color = Util.Get_Color (001, 201, 011);
			sub.text = string.Format (Text_Game.Get_text (TestType.Common, "TEXT_040"));
		}
	}

	void Set_Item(int _index, bool _isSetIndex)
	{
		// Empty slots ignore selection, so the buy panel keeps the previous item.
		if(m_use_item[_index].use_item == 0)
		{
			return;
		}
		if (_isSetIndex) {
			m_select_item = _index;
			Set_SelectBox (_index);
			// Purchases always go through buyinfo[0], which the SHOP_BUY request and
			// ITEM_BUY_COMPLETE read back.
			BaseGame.buy_select=0;
			
			BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
			BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)m_use_item[_index].use_item;
			BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.DISPOSABLE_ITEM;
			BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
			if(m_use_item[_index].buy_state == BUY_STATE.SALE_30)
			{
				BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 30;
                // 30 percent off, rounded down to a multiple of 10 by integer division; for
                // example, a price of 1234 gives 8638/10 = 863, then 86, then 860.
                BaseGame.buyinfo[BaseGame.buy_select].buy_price = ((Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item) * 7 / 10) / 10) * 10;
			}else if(m_use_item[_index].buy_state == BUY_STATE.SALE_20)
			{
				BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 20;
                // 20 percent off with the same rounding; for example, 1234 gives 987 and then 980.
                BaseGame.buyinfo[BaseGame.buy_select].buy_price = ((Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item) * 8 / 10) / 10) * 10;
			}
			BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;
			
			Set_BuyInfo(BaseGame.buyinfo[BaseGame.buy_select].buy_pay, BaseGame.buyinfo[BaseGame.buy_select].buy_price, _index);
			
		}
	}

	void Set_BuyInfo(PAY_TYPE _type, int _price, int _index)
	{
		int item_code = m_use_item [_index].use_item;
		// 아이템 별  추가 설명
		
		m_label_price.text = string.Format ("{0}", _price);
		
		// Skill items fill the description's placeholders with the ability value at the selected
		// character's skill level and its unit.
		if (item_code >= (int)SHOP_ITEM.SPEEDUP && item_code <= (int)SHOP_ITEM.INVINCIBLE) {
			
			int skill_lv= Util_Game.Get_ChrSkilllevel(BaseGame.sel_chr, item_code - (int)SHOP_ITEM.SPEEDUP);
			
			m_buy_text_sub.text = string.Format (Text_Game.Get_ItemSub (item_code), Util_Game.Get_Ability(item_code, skill_lv), Text_Game.Get_AblityUnit (item_code));
		} else {
			m_buy_text_sub.text = Text_Game.Get_ItemSub (item_code);
		}
		
		m_buy_text_title.text = Util_Game.Get_ItemName(item_code);
		
		// A slot already bought this session cannot be bought again.
		if(m_use_item[_index].buy_state == BUY_STATE.BUY)
		{
			m_buy_btn.isEnabled = false;
		}else{
			m_buy_btn.isEnabled = true;
		}

	}

	void Set_SelectBox(int _index)
	{
		
		m_select_obj.position = m_btn_Tranform [_index].position;
	}

	void Set_BuyItem_Btn()
	{
		BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);   
		// A purchase starts only from INIT, so a press during a pending request or another state
		// does nothing.
		if (m_state == RESLUT_STATE.INIT) {
			BaseGame.buy_select = 0;
			Change_State (RESLUT_STATE.ITEM_BUY);
		}
	}


	bool Check_Sdata(SGAME_DATA _index)
	{
		// Compares two adjacent entries of game_sdata, starting at _index, with the larger one
		// first.
		float check0 = BaseGame.game_sdata[(int)_index];
		float check1 = BaseGame.game_sdata[(int)_index+1];
		if(BaseGame.game_sdata[(int)_index] < BaseGame.game_sdata[(int)_index+1])
		{
			check0 = BaseGame.game_sdata[(int)_index+1];
			check1 = BaseGame.game_sdata[(int)_index];
		}
		float check = check0 - check1;
		// Passes when the two entries differ by at most 100; for example, 520 and 430 pass and 520
		// and 400 fail.
		if(check <= 100)
		{
			return true;
		}
		return false;
	}

	//-----------------------
	// state function
	//-----------------------
	public void Change_State(RESLUT_STATE _state)
	{
		// The state is set before the switch, and several cases call Change_State again, so the
		// final state is whatever the last nested call set.
		m_state = _state;

		switch(m_state)
		{
		
		case RESLUT_STATE.INIT:
			break;

		case RESLUT_STATE.CHECK_RESULTDATA:
			{
				bool isSuccess = true;
				// Both the coin and the orb counters must match their game counts and pass
				// Check_Sdata; otherwise the NET_ILLEGALDATA popup is shown and the flow stops
				// here.
				if(Util_Game.Get_SCount(SGAME_DATA.COIN) == BaseGame.game_count[(int)GCOUNT_TYPE.MONEY]
				   && Util_Game.Get_SCount(SGAME_DATA.ORB) == BaseGame.game_count[(int)GCOUNT_TYPE.DRAGONBALL])
				{
					if(Check_Sdata(SGAME_DATA.COIN) && Check_Sdata(SGAME_DATA.ORB))
					{
						isSuccess = true;
					}else{
						isSuccess = false;
					}
				}else{
					isSuccess = false;
				}


				if(isSuccess)
				{
					Change_State (RESLUT_STATE.SET_RESULTDATA);
				}else{
					menu_popup.instance.Set_Popup (Message_State.NET_ILLEGALDATA);
				}

			}
			break;

		case RESLUT_STATE.SET_RESULTDATA:
			// Shop slots are prepared before the result data, and then the finish request is sent.
			Init_ItemShop ();
			
			Init_ResultData ();
			Change_State (RESLUT_STATE.SERVER_FINISH);
			break;
			
		case RESLUT_STATE.ITEM_BUY:
			// A slot that is already bought skips the request and returns to INIT.
			if(m_use_item[m_select_item].buy_state != BUY_STATE.BUY)
			{
			Network_Mgmt.Instance.Request_Process(NetState.SHOP_BUY, Event_NetWork);
			}else{
				Change_State (RESLUT_STATE.INIT);
			}
			
			break;
		case RESLUT_STATE.ITEM_BUY_COMPLETE:
			// The bought item is written back into its slot and marked BUY, which also disables
			// the buy button when the slot is reselected.
			m_use_item[m_select_item].use_item = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item;
			m_use_item[m_select_item].buy_state = BUY_STATE.BUY;
			Set_ItemView(m_select_item);
			
			Set_Item(m_select_item, true);
			// Refreshes the top panel so the spent currency shows.
			Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
			Change_State (RESLUT_STATE.INIT);
			break;
			
		case RESLUT_STATE.SERVER_FINISH:
			Network_Mgmt.Instance.Request_Process(NetState.PLAY_FINISH, Event_NetWork);
			break;
		case RESLUT_STATE.SERVER_FINISH_COMPLETE:
			Change_State(RESLUT_STATE.RESULT_VIEW);
			break;
		case RESLUT_STATE.SERVER_FINISH_ERROR:
			// A WRONG_GAME error shows a popup whose confirmation returns to the main menu; any
			// other error still shows the result if end data arrived, and otherwise the state
			// stays at SERVER_FINISH_ERROR.
			if(Data_NetWork.Instance.errorMsg == RC_RESPONSE.WRONG_GAME)
			{
				menu_popup.instance.successEvent += Popup_EndEvent;
				Data_NetWork.Instance.popupmessagetext = string.Format(Text_Game.Get_text (TestType.Common, "NET_WRONGGAME"));
				menu_popup.instance.Set_PopupText(Message_State.EVENT_MESSAGE, Data_NetWork.Instance.popupmessagetext );
			}
			else if(Data_NetWork.Instance.gameenddata != null)
			{
				Change_State(RESLUT_STATE.RESULT_VIEW);
			}
			break;
		case RESLUT_STATE.RESULT_VIEW:
			// Set_ViewData runs first so the new star value is in save data before Check_OtherData
			// totals stars and Save_Data writes them.
			Set_ViewData ();
			Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
			Show_Result ();
			BaseGame.sound.Play_OneShot (Re_Sound.EFF_RESULT);
			Change_State(RESLUT_STATE.INIT);
			BaseGame.isRankingUpdate = true;
			Check_OtherData();
			SaveLoad.instance.Save_Data ();
			
			// A LASTGATE of zero or more also opens the stage reward panel; both branches end in
			// INIT.
			if(Data_NetWork.Instance.gameenddata.LASTGATE > -1)
			{
				Change_State(RESLUT_STATE.POPUP_STAGE_ITEM);
			}
			else{
				Change_State(RESLUT_STATE.INIT);
			}
			
			break;
		case RESLUT_STATE.POPUP_STAGE_ITEM:
			Util.SendMessage_UiPanel ("04_result_reward", "Init_ResultReward");
			Change_State(RESLUT_STATE.INIT);
			break;
		case RESLUT_STATE.SERVER_START:
			// Advances one stage after a mission success, clamped to the unlocked stage_index.
			if (m_isNextStage) {
				m_isNextStage = false;
				BaseGame.game_stage++;
				if(BaseGame.game_stage > BaseGame.stage_index)
				{
					BaseGame.game_stage = BaseGame.stage_index;
				}
			}
			Network_Mgmt.Instance.Request_Process(NetState.PLAY_START, Event_NetWork);
			break;
		case RESLUT_STATE.SERVER_START_COMPLETE:
			Change_State (RESLUT_STATE.GAME_START);
			break;
		case RESLUT_STATE.GAME_START:
			// Clears the used-item list and starts a new game.
			BaseGame.Use_itemlist.Clear();	
			Hide_Result ();
			BaseGame.gamecontrol.Change_GameState (GAME_STATE.GAME_INIT);	
			BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);   
			break;
		}
	}

	/// <remarks>
	/// Action event 리스너 (동기 callback)
	/// </remarks>
	void Popup_EndEvent(Message_State _state, bool _success, int index)
	{
		// Unsubscribes first so this handler runs for a single popup only.
		menu_popup.instance.successEvent -= Popup_EndEvent;
		if (_success) {
			switch(_state)
			{
			case Message_State.EVENT_MESSAGE:
				Set_Result_MainMenu ();
				break;
			}
			
		}
	}


	/// <remarks>
	/// 네트워크 callback. Action을 델리게이트로 선언 가능  
	/// </remarks>
	void Event_NetWork(NetState _state, NetProcess _process)
	{
		// Maps each request's outcome to the next state: success moves the flow forward, and a
		// failed start or purchase returns to INIT.
		switch(_state)
		{
		case NetState.PLAY_FINISH:
			if(_process == NetProcess.Success)
			{
				Change_State(RESLUT_STATE.SERVER_FINISH_COMPLETE);
			}else{
				Change_State(RESLUT_STATE.SERVER_FINISH_ERROR);
			}
			break;
		case NetState.PLAY_START:
			if(_process == NetProcess.Success)
			{
				Change_State(RESLUT_STATE.SERVER_START_COMPLETE);
			}else{
				Change_State(RESLUT_STATE.INIT);
			}
			break;
		case NetState.SHOP_BUY:
			if(_process == NetProcess.Success)
			{
				Change_State(RESLUT_STATE.ITEM_BUY_COMPLETE);
			}else{
				Change_State(RESLUT_STATE.INIT);
			}
			break;
		}
	}
}
