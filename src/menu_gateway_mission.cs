/*
 * Fills the mission gateway panel for the stage in BaseGame.game_stage. It shows the saved best
 * score and star count, the score needed for each of three stars, the stage's two missions with
 * their rewards, and a scrolling list of friends whose cgn equals that stage. Show_StageRank hooks
 * the drag listener, builds everything through Init_StageInfo and slides the panel in;
 * Hide_StageRank unhooks the listener, hands the rows to Util_Game.Init_itemList and slides the
 * panel out. Friend rows are built in pages of up to updatemax_item_cnt. Check_Friitem picks where
 * the next page ends, Create_StageFriitem instantiates rows up to that point, and onDragFinished
 * asks for another page when a drag ends in the branch marked last.
 */
using UnityEngine;
using System.Collections.Generic;

public class menu_gateway_mission : MonoBehaviour
{
    UILabel		m_label_score;				// 현재스코어라벨

    UILabel m_star_score0;
    UILabel m_star_score1;
    UILabel m_star_score2;

    public UISprite[] m_stage_star;
    public GameObject m_item_obj;
    public UIGrid m_grid;
    public UIDraggablePanel m_dragablepanel;

    /// <summary>
    /// Friends for the current stage, replaced on each Init_StageInfo; rows are built from it by
    /// index.
    /// </summary>
    List<RankFriendInfo> m_stagefri = new List<RankFriendInfo>();
    List<GameObject> m_itemlist = new List<GameObject>();
    /// <summary>
    /// update_item_cnt is the exclusive end index of the page being built and current_item_cnt the
    /// number of rows built so far; when they are equal the last requested page is complete.
    /// </summary>
    int update_item_cnt = 0, current_item_cnt = 0;
    int updatemax_item_cnt = 10;

    void OnDestroy()
    {
        // After this m_stagefri is null, so the paging methods must not run once the component is
        // destroyed.
        m_stagefri.Clear();
        m_stagefri = null;
    }

    public void Show_StageRank()
    {
        // The handler is added on every show and removed in Hide_StageRank, so show and hide calls
        // must pair up or onDragFinished runs more than once per drag.
        m_dragablepanel.onDragFinished += onDragFinished;

        Init_StageInfo();

        BaseGame.gateway_type = GATEWAY_TYPE.MISSION;

        Util.Move_Panel(gameObject, true, false);
    }

    public void Hide_StageRank()
    {
        m_dragablepanel.onDragFinished -= onDragFinished;
   
        Util_Game.Init_itemList(m_itemlist);

        Util.Move_Panel(gameObject, false, false);

        // Only the menu scene's UI control is told to deactivate the panel.
        if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
        {
            BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
        }
    }

    void Init_StageInfo()
    {
        // Labels are found by scene object name on the first show only; m_label_score doubles as
        // the flag, so all four objects must exist by then.
        if (m_label_score == null)
        {
		    m_label_score = GameObject.Find("10_stage_info_score").GetComponent<UILabel>();

            m_star_score0 = GameObject.Find("00_stage_star_value").GetComponent<UILabel>();
            m_star_score1 = GameObject.Find("01_stage_star_value").GetComponent<UILabel>();
            m_star_score2 = GameObject.Find("02_stage_star_value").GetComponent<UILabel>();
        }

	    int _hscore = 0;
        int _hstar  = 0;

        // Best score and star count come from the saved record for the current stage; the score is
        // cast to int before formatting.
        _hscore = (int)SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].score;
        _hstar  = SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].star;
        
        // This pattern prints 0 as "0" and 1234567 as "1,234,567".
        m_label_score.text = string.Format("{0:###,###,##0}", _hscore);
        
        Set_Star( _hstar );

        // With only # placeholders a value of 0 prints as an empty string, so a zero threshold
        // leaves its label blank.
        m_star_score0.text = string.Format("{0:###,###,###}", Util_Game.Get_StarScore(BaseGame.game_stage, 1) );
        m_star_score1.text = string.Format("{0:###,###,###}", Util_Game.Get_StarScore(BaseGame.game_stage, 2) );
        m_star_score2.text = string.Format("{0:###,###,###}", Util_Game.Get_StarScore(BaseGame.game_stage, 3) );

        //Data
        int _sel_stage = BaseGame.game_stage;
        // Each row, indexed by stage, holds two missions of four ints: type, value, reward item,
        // reward count. Mission _k starts at column _k*4, so mission 1 reads columns 4 to 7.
        int[][] _missiondata = Util_Game.Get_MissionData();
        {
            //Mission Value
            for (int _k = 0; _k < 2; _k++)
            {
                MISSION_TYPE m_t = (MISSION_TYPE)_missiondata[_sel_stage][0 + (_k * 4)];
                float m_v        = _missiondata[_sel_stage][1 + (_k * 4)];
                int m_r          = _missiondata[_sel_stage][2 + (_k * 4)];
                int m_c          = _missiondata[_sel_stage][3 + (_k * 4)];

                // Object names are built from _k; for example _k = 1 gives
                // "12_stage_mission_text", "13_stage_item_value" and "14_stage_item_img".
                UILabel _mtext = GameObject.Find(string.Format("{0}2_stage_mission_text", _k)).GetComponent<UILabel>();
                UILabel _rcount = GameObject.Find(string.Format("{0}3_stage_item_value", _k)).GetComponent<UILabel>();
                UISprite _ricon = GameObject.Find(string.Format("{0}4_stage_item_img", _k)).GetComponent<UISprite>();

                // The reward is hidden when there is no reward item (0) or the stage already has
                // at least one star; otherwise it shows "+count" with the item's sprite.
                if (m_r == 0 || _hstar > 0)
                {
                    _rcount.text = string.Format("");
                    _ricon.alpha = 0.0f;
                }
                else
                {
                    _rcount.text = string.Format("+{0}", m_c);
                    _ricon.alpha = 1.0f;
                    _ricon.spriteName = Util_Game.Get_ItemSpriteName(m_r);
                }
                
                // m_mtext
                if (m_t == MISSION_TYPE.NONE)
                {
                    // A single space, not an empty string, for a slot with no mission.
                    _mtext.text = string.Format(" ");
                }
                else
                {
                    _mtext.text = string.Format("{0} {1}", Text_Game.Get_MissionTitle(m_t), Util_Game.Get_MissionText(m_t, m_v));
                }
            }
        }

        // Paging restarts from zero with pages of 10 rows for the newly loaded friend list.
        update_item_cnt = 0;
        current_item_cnt = 0;
        updatemax_item_cnt = 10;
        
        m_stagefri = Get_StageFriendInfo(BaseGame.game_stage);

        // The panel goes back to its start position before the first page is built.
        m_dragablepanel.transform.localPosition = new Vector3(0, 0, -0.5f);
        m_dragablepanel.repositionClipping = true;
        Create_StageFriitem();

        Change_State(GATEWAY_STATE.INIT);
    }

    /// <summary>
    /// Marks the first _count star sprites full and the rest empty; _count 2 with three sprites
    /// gives full, full, empty, and 0 or below gives all empty.
    /// </summary>
    void Set_Star(int _count)
    {
        for (int i = 0; i < m_stage_star.Length; i++)
        {
            if(_count > i)
            {
                m_stage_star[i].spriteName = "result_icon_starfull";
            }
            else
            {
                m_stage_star[i].spriteName = "result_icon_starempty";
            }
        }
    }

    public void Change_State(GATEWAY_STATE _state)
    {
        BaseGame.gateway_state = _state;
    }

    //drag listener
    void onDragFinished()
    {
        // Offset needed to bring the content back inside the clip area; its sign tells which end
        // was dragged past.
        Vector3 _constain = m_dragablepanel.panel.CalculateConstrainOffset(m_dragablepanel.bounds.min, m_dragablepanel.bounds.max);

        if(_constain.y >0)
        {
            //top
        }
        else if(_constain.y < 0.0f)
        {
            //last
            if (current_item_cnt == update_item_cnt)
            {
                Create_StageFriitem();
            }
        }
    }

    List<RankFriendInfo> Get_StageFriendInfo(int _stage)
    {
        // Keeps network friends whose cgn equals the stage; the result is a new list, empty when
        // none match.
        List<RankFriendInfo> _listinfo = Data_NetWork.Instance.MainFriendsinfo.FindAll(delegate(RankFriendInfo _info)
                                                                                    {
                                                                                        return _info.cgn == _stage;
                                                                                    }
                                                                                );
        return _listinfo;
    }

    /// <summary>
    /// Sets update_item_cnt to the smaller of the friend count and current_item_cnt +
    /// updatemax_item_cnt, and returns whether any rows remain unbuilt. With 23 friends and 20 rows
    /// built the end becomes 23 and it returns true; with 23 built it returns false.
    /// </summary>
    bool Check_Friitem()
    {
        if(m_stagefri.Count > (current_item_cnt + updatemax_item_cnt))
        {
            update_item_cnt = (current_item_cnt + updatemax_item_cnt);
        }
        else
        {
            update_item_cnt = m_stagefri.Count;
        }

        if (m_stagefri.Count > current_item_cnt)
        {
            return true;
        }

        return false;
    }

    void Create_StageFriitem()
    {   
        if (!Check_Friitem())
        {
            return;
        }

        for (int i = current_item_cnt; i< update_item_cnt; i++)
        {
            GameObject _itembox = (GameObject)GameObject.Instantiate(m_item_obj);
            _itembox.transform.parent = m_grid.transform;
            // Rows are placed at i times the grid's cell height; Reposition below lays the grid
            // out again.
            _itembox.transform.localPosition = new Vector3(0f, (i) * m_grid.cellHeight, -0.1f);
            _itembox.transform.localScale = Vector3.one;

            // Names are numbered by the row count before this row is added, starting at
            // item_person_0.
            _itembox.transform.name = string.Format("item_person_{0}", m_itemlist.Count);
            item_person _item = _itembox.GetComponent<item_person>();
            _item.Set_RankItem(m_stagefri[i]);

            m_itemlist.Add(_itembox);

            // Counted from m_itemlist, so the next page starts after the rows that already exist.
            current_item_cnt = m_itemlist.Count;
        }

        m_grid.Reposition();
    }

	public void Set_StageNow()
    {
        Show_StageRank();
	}
}
