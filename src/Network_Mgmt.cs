/*
 * Routes the game's requests through one persistent component. A caller passes a NetState and a
 * callback to Request_Process, which records the state, starts the matching work and reports
 * through Set_NetProcess, calling every subscribed callback with the state and the new NetProcess.
 * Login is a delayed form post whose reply updates the saved user info and starts score and
 * nickname uploads. Shop purchases and finished plays are handled locally against the coin count,
 * the saved data and mission progress.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System;
using System.Collections.Generic;

public class NMRequest
{
    public IEnumerator Net_Acclogin(NMRequestCallback callback)
    {
        // Waits two seconds before posting. Request_Process runs this with StartCoroutine, so it
        // spans frames.
        yield return new WaitForSeconds(2f);
        string url = Globle.Url + "kungfu_rank/app/1002.gy";
        WWWForm form = new WWWForm();

        form.AddField("mac", Globle.Mac);
        if (Network_Mgmt.Instance.IsDebug)
            Debug.Log("login mac = " + Globle.Mac);

        WWW www = new WWW(url, form);
        yield return www;
        callback(www);
    }

    //메션 클리어--------
    public void Net_PlayfinishMission(int pk, string md5)
    {
        // Each mission gains MissionCount at its own kind. For example, a kind-2 mission with
        // MissionCount[2] of 3 gains 3, and a kind outside MissionCount's range gains nothing.
        for (int i = 0; i < SaveLoad.instance.Get_Data().pc_mission.Length; i++)
        {
            for (int a = 0; a < Globle.MissionCount.Length; a++)
            {
                if (SaveLoad.instance.Get_Data().pc_mission[i].Mission_kind == a)
                {
                    SaveLoad.instance.Get_Data().pc_mission[i].ProgessOne += (int)Globle.MissionCount[a];
                }
            }
        }
    }

    /// <summary>
    /// Every mission of the given kind gains number, is saved, and raises achievement_change; with
    /// no match, nothing is saved.
    /// </summary>
    public void AddMission(int type ,int number)
    {
        for (int a = 0; a < SaveLoad.instance.Get_Data().pc_mission.Length; a++)
        {
            if (SaveLoad.instance.Get_Data().pc_mission[a].Mission_kind == type)
            {
                SaveLoad.instance.Get_Data().pc_mission[a].ProgessOne += number;
                SaveLoad.instance.Save_Data();
                Data_NetWork.Instance.achievement_change = true;
            }
        }
    }
}

public class Network_Mgmt : MonoBehaviour {

    //인스턴스
    private static Network_Mgmt _instance;
    public static Network_Mgmt Instance
    {
        get
        {
            if (_instance == null)
            {
                // Reuses an existing component in the scene if there is one; otherwise it creates
                // a Network_Control object.
                _instance = (Network_Mgmt)FindObjectOfType(typeof(Network_Mgmt));
                if(_instance == null)
                {
                    _instance = new GameObject("Network_Control").AddComponent<Network_Mgmt>();
                }
            }
            return _instance;
        }

        set
        {
            _instance = value;
        }
    }

    //변수
    [HideInInspector]
    public NetState net_state = NetState.NULL;
    [HideInInspector]
    public NetProcess net_process = NetProcess.Null;
    /// <summary>
    /// Callbacks accumulate: each Request_Process adds one, and only Event_Empty or OnDestroy
    /// removes them, so earlier callers are called again on later requests.
    /// </summary>
    public event Action<NetState, NetProcess> state_event;

    public bool IsDebug = false;

    public NMRequest _nmrequest = new NMRequest();

    [HideInInspector]
    public string[] param = new string[4];

    public void Event_Empty()
    {
        state_event = null;
    }

    void OnDestroy()
    {
        state_event = null;
        _instance = null;
    }

    //다른 스크립트에서 넷을 요청했을 때
    public void Request_Process(NetState _state, Action<NetState, NetProcess> _state_event)
    {
        state_event += _state_event;

        // This overload records the state and Start without calling anyone. The one-argument
        // overload later reports using this recorded state.
        Set_NetProcess(_state, NetProcess.Start);

        switch (_state)
        {
            case NetState.ACC_LOGIN:
                StartCoroutine(_nmrequest.Net_Acclogin(CALLBACK_LOGIN));
                break;

            case NetState.TotalRank:
                Set_NetProcess(NetProcess.Success);
                break;


            case NetState.SHOP_BUY:
                {
                    int pay_type = Util_Setting.Get_Market_Index();
                    SHOP_ITEM type = BaseGame.buyinfo[BaseGame.buy_select].buy_item;
                    bool immediately = BaseGame.buyinfo[BaseGame.buy_select].buy_immediately;
                  
                    int dc_percent = BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent;
                  
                    int price = BaseGame.buyinfo[BaseGame.buy_select].buy_price;


                    // The purchase runs only when the coins cover the price.
                    // Otherwise nothing is charged, but Success is still reported and the data is
                    // saved.
                    if (price <= GameParms.GetCoin())
                    {
                        if (BaseGame.level != 20)
                        {
                            GameParms.Plus_Coin(-price);
                        }
                        // A one-item result carrying the new coin total. Set_ComResultData sets
                        // coins to that total and grants the item.
                        ShopBuy_Data pBuydata = new ShopBuy_Data();
                        pBuydata.ITID = (int)type;
                        pBuydata.ITCNT = 1;
                        pBuydata.GD = GameParms.GetCoin();
                        SaveLoad.instance.Get_UserInfo().Coin -= price;

                        Set_ComResultData(pBuydata);
                    }
                    GameParms.Refresh_Coin_Dragonball();
                    Set_NetProcess(NetProcess.Success);
                    SaveLoad.instance.Save_Data();
                    break;
                }
            case NetState.PLAY_FINISH:
                {
                    GameIsFinish = true;
                    _nmrequest.Net_PlayfinishMission(Data_NetWork.Instance.gamekey, string.Empty);
                    Set_NetProcess(NetProcess.Success);
                    break;
                }
        }
    }

    void CALLBACK_LOGIN(WWW www)
    {
        if (www.error == null)
        {
            var N = JSON.Parse(www.text);
            // Only an RC of 0 updates the user info. Any other RC skips the updates but still
            // reports Success below.
            if (N["RC"].AsInt == 0)
            {
                UserInfo userinfo = new UserInfo();

                // Only the server id is used; both name fields keep the locally saved nickname.
                userinfo.userid = N["id"].AsInt.ToString();
                string servernickname = N["nickname"].Value;
                userinfo.username = SaveLoad.instance.Get_UserInfo().nickname;
                userinfo.nickname = SaveLoad.instance.Get_UserInfo().nickname;

                Globle.User_Info.userid = userinfo.userid;

                SaveLoad.instance.setUser_Info(userinfo);
                SaveLoad.instance.Save_Data();

                string scoreurl = Globle.Url + "/kungfu_rank/app/1004.gy";
                WWWForm scoreform = new WWWForm();
                string userid = Util_Setting.Get_UserId();
                scoreform.AddField("id", userid);
                // Posts the best saved score for the user id without waiting for or reading the
                // reply.
                scoreform.AddField("score", SaveLoad.instance.Get_Data().history_data.get_max());
                WWW scorewww = new WWW(scoreurl, scoreform);

                // The nickname is uploaded only when the server's copy differs from the local one.
                if (!servernickname.Equals(userinfo.nickname))
                {
                    string nicknameurl = Globle.Url + "/kungfu_rank/app/1005.gy";
                    WWWForm nicknameform = new WWWForm();
                    nicknameform.AddField("id", userid);
                    nicknameform.AddField("nickname", userinfo.nickname);
                    WWW nicknamewww = new WWW(nicknameurl, nicknameform);
                }
            }
        }
        else
        {
            // On a network error, the local saved id and nickname are used instead.
            Debug.Log("登录信息  本地版");
            Globle.User_Info.userid = SaveLoad.instance.Get_UserInfo().userid;
            Globle.User_Info.username = SaveLoad.instance.Get_UserInfo().nickname;
            Globle.User_Info.nickname = SaveLoad.instance.Get_UserInfo().nickname;
        }
                
        // Reached on every path, so callers hear Success even when login failed.
        Set_NetProcess(NetProcess.Success);
    }

   
    //넷 상태 변경
    public void Set_NetProcess(NetState _state, NetProcess _process)
    {
        net_state = _state;
        net_process = _process;
    }

    /// <summary>
    /// Reports with the net_state recorded earlier; with no subscribers, only the stored process
    /// changes.
    /// </summary>
    public void Set_NetProcess(NetProcess process)
    {
        net_process = process;
        if (state_event != null)
        {
            state_event(net_state, process);
        }
    }
 
    /// <summary>
    /// Coins are set to the result's total rather than adjusted, so GD must already include any
    /// charge. Items for which Check_BaseItem is false are granted through Plus_GetItem; base items
    /// only trigger a save.
    /// </summary>
    void Set_ComResultData(ShopBuy_Data _result)
    {
        GameParms.SetCoin(_result.GD);
        Data_NetWork.Instance.joomucktime = Util.Set_BeforeTime(_result.PNDT);

        if (!Util_Game.Check_BaseItem(_result.ITID))
        {
            Util_Game.Plus_GetItem(_result.ITID, _result.ITCNT);
        }
        else
        {
            SaveLoad.instance.Save_Data();
        }
    }

    bool GameIsFinish = false;
}
