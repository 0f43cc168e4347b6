/*
 * Runs the pre-game stage info panel. Show_StageRank fills it for BaseGame.game_stage from saved
 * data and mission tables, selects a buyable item, and lists friends at that stage in pages of ten
 * that grow when a drag ends. Purchases and game start go through Change_State, which sends a
 * network request and waits in NET_BUY or NET_START until Event_NetWork moves it on. The buttons
 * act only in INIT, so a second press during a request is ignored. Hide_StageRank removes the drag
 * subscription and hands the spawned rows to Util_Game.Init_itemList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class menu_stageinfo : MonoBehaviour 
{
	/**********************************
	* 멤버변수                         *
	***********************************/

	private UILabel m_label_title;
	private UILabel m_label_score;

	private UILabel m_star_score0;
	private UILabel m_star_score1;
	private UILabel m_star_score2;

	private int m_select_item;
	public UILabel m_buy_text_sub;
	public UILabel m_buy_item_name;

	private Transform select_box;

	private GATEWAY_STATE m_state;

	public UISprite[]  m_stage_star;
	public GameObject[] m_stage_item;
	////////////////////////////////////////////////////////
	public GameObject m_item_obj;
	public UIGrid m_grid;
	public UIDraggablePanel m_dragablepanel;
	////////////////////////////////////////////////////////
	private int update_item_cnt;
	private int current_item_cnt;
	private List<RankFriendInfo> m_stagefri = new List<RankFriendInfo>();
	private List<GameObject> m_itemlist = new List<GameObject>();
	private int updatemax_item_cnt = 10;
	/**********************************
	* 유저 함수                         *
	***********************************/
	#region USER FUNCTION
	void OnDestroy() {
		m_stagefri.Clear ();
		m_stagefri = null;
	}

	public void Show_StageRank()
	{
		// Added on show and removed in Hide_StageRank, so each show and hide pair adds and removes
		// one handler.
		m_dragablepanel.onDragFinished += onDragFinished;
		Init_StageInfo ();
		Util.Move_Panel(this.gameObject, true, true);
	}
	
	private void Hide_StageRank()
	{

		m_dragablepanel.onDragFinished -= onDragFinished;

		BaseGame.sound.Play_OneShot (Re_Sound.EFF_BUTTON);

		Util_Game.Init_itemList (m_itemlist);
		Util.Move_Panel(this.gameObject, false, true);
		if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString()){
			BaseGame.uicontrol.Set_UiActive(this.gameObject.name, false);
		}
	}
	
	private void Init_StageInfo()
	{
		// Scene objects are looked up by name on the first call only; all six references are set
		// together, so checking the title label covers them all.
		if (m_label_title == null) {

			m_label_title = GameObject.Find ("10_stage_info_stage").GetComponent<UILabel>();
			m_label_score = GameObject.Find ("10_stage_info_score").GetComponent<UILabel>();
			
			m_star_score0 = GameObject.Find ("00_stage_star_value").GetComponent<UILabel>();
			m_star_score1 = GameObject.Find ("01_stage_star_value").GetComponent<UILabel>();
			m_star_score2 = GameObject.Find ("02_stage_star_value").GetComponent<UILabel>();
			select_box = GameObject.Find ("50_stage_item_sel").GetComponent<Transform>();
		}

		
		int stage_score = SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].score;
		int stage_star = SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].star;
		m_label_title.text = string.Format("{0}", BaseGame.game_stage+1);
		// The all-# format prints 0 as an empty string and groups thousands, for example 1234567
		// as 1,234,567 where the group separator is a comma.
		m_label_score.text = string.Format("{0:###,###,###}", stage_score);
		Set_Star(stage_star);

		m_star_score0.text = string.Format("{0:###,###,###}", Util_Game.Get_StarScore(BaseGame.game_stage, 1));
		m_star_score1.text = string.Format("{0:###,###,###}", Util_Game.Get_StarScore(BaseGame.game_stage, 2));
		m_star_score2.text = string.Format("{0:###,###,###}", Util_Game.Get_StarScore(BaseGame.game_stage, 3));

		int tmp_stage =BaseGame.game_stage;
		int[][] star_mission = Util_Game.Get_MissionData();
		MISSION_TYPE m_type;
		float m_max;
		int m_index;
		int m_count;

		// Each stage row holds two missions of four ints each: type, target, reward item index and
		// reward count. Mission i reads offsets 4i to 4i+3, so mission 1 uses 4 to 7, and its
		// labels are found by names starting with "1".
		for(int i=0; i<2; i++)
		{
			m_type = (MISSION_TYPE)star_mission[tmp_stage][(0+(i*4))];
			m_max = star_mission[tmp_stage][(1+(i*4))];
			m_index = star_mission[tmp_stage][(2+(i*4))];
			m_count = star_mission[tmp_stage][(3+(i*4))];
			
			UILabel m_text = GameObject.Find(string.Format("{0}2_stage_mission_text", i)).GetComponent<UILabel>(); 
			UILabel m_value = GameObject.Find(string.Format("{0}3_stage_item_value", i)).GetComponent<UILabel>();
			UISprite m_img = GameObject.Find(string.Format("{0}4_stage_item_img", i)).GetComponent<UISprite>();
			// The item reward is hidden when there is none (index 0) or when the stage already has
			// a star.
			if(m_index == 0 || stage_star > 0)
			{
				m_value.text = string.Format("");
				m_img.alpha = 0f;
			}else
			{
				m_value.text = string.Format("+{0}", m_count);
				m_img.alpha = 1f;
				m_img.spriteName = Util_Game.Get_ItemSpriteName(m_index);
			}
			
			if(m_type == MISSION_TYPE.NONE)
			{
				m_text.text = string.Format(" ");
			}else
			{
				m_text.text = string.Format("{0} {1}", Text_Game.Get_MissionTitle(m_type), Util_Game.Get_MissionText(m_type, m_max));
			}			
		}
		
		// Copies the saved item selections into BaseGame.sel_item and refreshes each slot's count
		// and price without selecting it; slot 0 is then selected.
		for (int i=0; i<m_stage_item.Length; i++)
		{
			BaseGame.sel_item[i] = SaveLoad.instance.Get_Data().menuitem_select[i];
			Set_BuyItem(i, false);
		}
		
		Set_BuyItem(0, true);


		// Paging restarts from zero for the chosen stage, and the scroll panel is put back at its
		// starting local position before the first page is built.
		update_item_cnt = 0;
		current_item_cnt = 0;
		updatemax_item_cnt = 10;
				
		m_stagefri = Get_StageFriendInfo (BaseGame.game_stage);
		m_dragablepanel.transform.localPosition = new Vector3(0f, 0f, -0.5f);
		m_dragablepanel.repositionClipping = true;
		Create_StageFriitem ();
		
		Change_State(GATEWAY_STATE.INIT);
	}

	private void Set_BuyItem_00()
	{
		Set_BuyItem(0, true);
		BaseGame.sound.Play_OneShot (Re_Sound.EFF_BUTTON);
	}

	private void Set_BuyItem_01()
	{
		Set_BuyItem(1, true);
		BaseGame.sound.Play_OneShot (Re_Sound.EFF_BUTTON);
	}

	private void Set_BuyItem_02()
	{
		Set_BuyItem(2, true);
		BaseGame.sound.Play_OneShot (Re_Sound.EFF_BUTTON);
	}

	private void Set_BuyItem_03()
	{
		Set_BuyItem(3, true);
		BaseGame.sound.Play_OneShot (Re_Sound.EFF_BUTTON);
	}

	private void Set_BuyItem_04()
	{
		Set_BuyItem(4, true);
		BaseGame.sound.Play_OneShot (Re_Sound.EFF_BUTTON);
	}
	
	private void Set_BuyItem_05()
	{
		Set_BuyItem(5, true);
		BaseGame.sound.Play_OneShot (Re_Sound.EFF_BUTTON);
	}

	private void Set_BuyItem_06()
	{
		Set_BuyItem(6, true);
		BaseGame.sound.Play_OneShot (Re_Sound.EFF_BUTTON);
	}

	private void Set_BuyItem_07()
	{
	}

	private void Set_Exit()
	{
		Hide_StageRank();		
		BaseGame.menucontrol.Change_MenuState(GAME_STATE.WORLD_MAP);
	}

	private void Set_BuyItem(int _index, Boolean _isSetIndex)
	{
		UILabel item_count = ObjectTools.FindChild(m_stage_item[_index], "11_stage_item_count", true).GetComponent<UILabel>();
		UILabel item_value = ObjectTools.FindChild(m_stage_item[_index], "11_stage_item_value", true).GetComponent<UILabel>();
		item_count.text = string.Format("{0}", Data_NetWork.Instance.menuitem_buy[_index]);

		// Shop item ids are 510 plus the slot index, so slot 3 maps to 513.
		item_value.text = string.Format("{0}", Util_Game.Get_ItemPrice((_index+510)));


		// Selecting a slot fills entry 0 of BaseGame.buyinfo as a coin purchase of one unit with
		// no discount, then updates the name and description labels.
		if(_isSetIndex)
		{
			m_select_item = _index;
			Set_SelectBox(m_select_item);

			BaseGame.buy_select = 0;
			BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;

			BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
			BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(510+_index);
			BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.DISPOSABLE_ITEM;
			BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
			BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
			BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;
			Set_BuyInfo(BaseGame.buyinfo[BaseGame.buy_select].buy_pay, BaseGame.buyinfo[BaseGame.buy_select].buy_price,  (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
		}
	}

	private void Set_BuyInfo(PAY_TYPE _type, int _price, int _itemindex)
	{
		m_buy_item_name.text = Util_Game.Get_ItemName(_itemindex);
		m_buy_text_sub.text = Text_Game.Get_ItemSub(_itemindex);
	}
	
	private void Set_SelectBox(int _index)
	{
		select_box.position = m_stage_item[_index].transform.position;
	}

	private void Set_BuyItem_Btn()
	{
		// Acts only from INIT, so a pending request blocks new ones.
		if (m_state == GATEWAY_STATE.INIT)
		{
			Change_State(GATEWAY_STATE.NET_BUY);
			BaseGame.sound.Play_MultySound (Re_Sound.EFF_BUTTON);
		}
		
	}

	private void Set_GameStart()
	{
		if (m_state == GATEWAY_STATE.INIT)
		{
			Change_State(GATEWAY_STATE.NET_START);
			BaseGame.sound.Play_MultySound (Re_Sound.EFF_BUTTON);
		}
	}
	
	public void Set_StageNow()
	{
		Show_StageRank();
	
	}

	private void Set_Star(int _count)
	{
		for(int i=0; i<m_stage_star.Length; i++)
		{
			if(_count > i)
			{
				m_stage_star[i].spriteName = "result_icon_starfull";
			}else
			{
				m_stage_star[i].spriteName = "result_icon_starempty";
			}
		}
	}

	public void Change_State(GATEWAY_STATE _state)
	{
		m_state = _state;
		
		switch (_state)
		{
			case GATEWAY_STATE.INIT:
				break;
				
			case GATEWAY_STATE.NET_START:
				// Clears the list of used items before asking the server to start; Event_NetWork
				// reports the result.
				BaseGame.Use_itemlist.Clear();
				Network_Mgmt.Instance.Request_Process(NetState.PLAY_START, Event_NetWork);
				break;
				
			case GATEWAY_STATE.NET_START_COMPLETE:
				BaseGame.menucontrol.Change_MenuState(GAME_STATE.GAME_SCENE);
				break;
				
			case GATEWAY_STATE.NET_BUY:
				Network_Mgmt.Instance.Request_Process(NetState.SHOP_BUY, Event_NetWork);
				break;
				
			// Refreshes the bought item's count, saves, refreshes the top menu panel and returns
			// to INIT so the buttons work again.
			case GATEWAY_STATE.NET_BUY_COMPLETE:
				Set_BuyItem(m_select_item, true);
				SaveLoad.instance.Save_Data();
				Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
				Change_State(GATEWAY_STATE.INIT);
				break;

		}
	}


	void onDragFinished()
	{
		// After a drag, a negative vertical constraint offset loads the next page, but only once
		// the previous page is fully built.
		Vector3 constraint = m_dragablepanel.panel.CalculateConstrainOffset(m_dragablepanel.bounds.min, m_dragablepanel.bounds.max);
		
		if (constraint.y > 0f)
		{
		}
		else if (constraint.y < 0f && current_item_cnt == update_item_cnt)
		{
			Create_StageFriitem();
		}
	}

	List<RankFriendInfo> Get_StageFriendInfo(int _stage)
	{
		// FindAll returns a new list, which is empty when no friend is at this stage.
		List<RankFriendInfo> stageinfos = Data_NetWork.Instance.MainFriendsinfo.FindAll(delegate(RankFriendInfo _info) {
		return (_info.cgn == _stage); } ); 

		return stageinfos;
	}
	
	Boolean Check_Friitem()
	{
		// update_item_cnt becomes the smaller of current + 10 and the friend count. Example: 23
		// friends with 20 built gives 23 and returns true; once all 23 are built, it returns
		// false.
		if (m_stagefri.Count > current_item_cnt + updatemax_item_cnt)
		{
			update_item_cnt = current_item_cnt + updatemax_item_cnt;
		}else
		{
			update_item_cnt = m_stagefri.Count;
		}
		
		if (m_stagefri.Count > current_item_cnt)
		{
			return true;
		}
		
		return false;
	}
	
	private void Create_StageFriitem()
	{
		if(!Check_Friitem())
		{
			return;
		}
		
		
		// Builds rows from current_item_cnt to update_item_cnt - 1, each placed at i times the
		// cell height and named by its list position. current_item_cnt follows the list count, so
		// the next page starts where this one ended.
		for (int i=current_item_cnt; i<update_item_cnt; i++)
		{
			GameObject friitem = (GameObject)Instantiate(m_item_obj);
			friitem.transform.parent = m_grid.transform;
			friitem.transform.localPosition = new Vector3(0, i*m_grid.cellHeight, -0.1f);
			friitem.transform.localScale = Vector3.one;
			friitem.transform.name = string.Format("item_person_{0}", m_itemlist.Count);
			item_person item_script = friitem.GetComponent<item_person>();
			item_script.Set_RankItem(m_stagefri[i]);

			m_itemlist.Add(friitem);
			
			current_item_cnt = m_itemlist.Count;
		}
		
		m_grid.Reposition();
	}

	/// <summary>
	/// Success moves to the matching COMPLETE state; any other outcome falls back to INIT.
	/// </summary>
	private void Event_NetWork(NetState _state, NetProcess _process)
	{
		switch (_state)
		{
			case NetState.PLAY_START:
				if (_process == NetProcess.Success)
				{
					Change_State(GATEWAY_STATE.NET_START_COMPLETE);
				}else
				{
					Change_State(GATEWAY_STATE.INIT);
				}
				break;
				
			case NetState.SHOP_BUY:
				if (_process == NetProcess.Success)
				{
					Change_State(GATEWAY_STATE.NET_BUY_COMPLETE);
				}else
				{
					Change_State(GATEWAY_STATE.INIT);
				}
				break;
		}
	}
	#endregion USER FUNCTION
}
