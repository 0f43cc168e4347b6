/*
 * Fills a result-reward panel from the game-end data in Data_NetWork and slides it in; hiding
 * slides it out and, only in the Game_Main scene, also marks the panel inactive with the game UI
 * controller.
 */
using UnityEngine;

public class menu_resultreward : MonoBehaviour
{
    /**********************************
    * 멤버변수                         *
    ***********************************/

    public UILabel m_rank_value;
    public UILabel m_item_value;
    public UILabel m_item_name;
    public UILabel m_item_eachname;
    /**********************************
    * 유저 함수                         *
    ***********************************/
    #region USER FUNCTION
    public void Show_ResultReward()
    {
        Util.Move_Panel(this.gameObject, true, true);
    }

    private void Hide_ResultReward()
    {
        Util.Move_Panel(this.gameObject, false, true);
        if (Application.loadedLevelName == Scene_Type.Game_Main.ToString())
        {
            BaseGame.uigamecontrol.Set_UiActive(this.gameObject.name, false);
        }
    }

    private void Init_ResultReward()
    {
        // Every label reads gameenddata, so that data has to be set before this runs; the reward
        // item id gives both the item name and its unit word.
        m_rank_value.text = string.Format("{0}", Data_NetWork.Instance.gameenddata.LASTGATE);
        m_item_value.text = string.Format("{0}", Data_NetWork.Instance.gameenddata.GRWITCNT);
        m_item_name.text = Util_Game.Get_ItemName(Data_NetWork.Instance.gameenddata.GRWITID);
        m_item_eachname.text = string.Format("{0}", Text_Game.Get_Unit(Data_NetWork.Instance.gameenddata.GRWITID));
        Show_ResultReward();
    }

    #endregion
}
