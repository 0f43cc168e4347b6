/*
 * Stage-info panel for dungeon and endless runs. Show_StageRank fills three labels by game type,
 * marks the gateway as DUNGEON and slides the panel in. Init_StageInfo ends by setting
 * BaseGame.gateway_state to INIT, the state menu_gateway.Set_GameStart needs before it will start
 * a stage.
 */
using UnityEngine;

public class menu_gateway_dungeon : MonoBehaviour {

	public UILabel m_label_sub;
	public UILabel m_label_total;
	public UILabel m_label_cnt;
	

    void OnDestroy()
    {
    }

    public void Show_StageRank()
    {

        Init_StageInfo();
        BaseGame.gateway_type = GATEWAY_TYPE.DUNGEON;

        Util.Move_Panel(gameObject, true, false);
    }

    public void Hide_StageRank()
    {
        Util.Move_Panel(gameObject, false, false);
        if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
        {
            BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
        }
    }

    void Init_StageInfo()
    {
        if (BaseGame.game_type == GAME_TYPE.ENDLESS)
        {
            // Below 10000 the endless intro is one of three texts; the integer Random.Range upper
            // bound is exclusive, giving 0, 1 or 2. Fight-house stages get a fixed line.
            if (BaseGame.game_stage < 10000)
            {
                m_label_sub.text = string.Format("{0}", Text_Game.Get_text(TestType.Common, "ENDLESS_001", UnityEngine.Random.Range(0, 3)));
            }
            else
            {
                m_label_sub.text = "竞技场欢迎你";
            }
            m_label_total.text = string.Empty;
            m_label_cnt.text = string.Empty;
        }
        else
        {
            m_label_sub.text = string.Format("{0}", Text_Game.Get_text(TestType.Common, "DUNGEON_001", UnityEngine.Random.Range(0, 3)));
            m_label_total.text = string.Format(Text_Game.Get_text(TestType.Common, "DUNGEON_010", 0), Data_NetWork.Instance.dungeon_maxcnt);
            // Remaining runs are max minus used; a maximum of 5 with 2 used shows 3.
            m_label_cnt.text = string.Format(Text_Game.Get_text(TestType.Common, "DUNGEON_011", 0), Data_NetWork.Instance.dungeon_maxcnt - Data_NetWork.Instance.dungeon_cnt);
        }

        Change_State(GATEWAY_STATE.INIT);
    }

    public void Change_State(GATEWAY_STATE _state)
    {
        BaseGame.gateway_state = _state;
    }

    /// <summary>
    /// Re-runs the full show, refreshing the labels and state.
    /// </summary>
    public void Set_StageNow()
    {
        Show_StageRank();
    }
}
