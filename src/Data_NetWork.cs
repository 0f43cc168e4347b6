/*
 * Holds the app-wide copy of server and session data as one lazily created instance, plus the
 * plain classes that responses are stored in. Other scripts read and write its public fields
 * directly. The world map uses the dungeon counters, the review reward and the login REV flag.
 * Network_Mgmt writes joomucktime and reads gamekey, and mission updates raise achievement_change.
 * DestroyIns drops the instance, so the next Instance access builds a fresh one with the
 * constructor defaults. Field initializers run before the constructor body, so the arrays it fills
 * already exist.
 */
using UnityEngine;
using System.Collections.Generic;

class Data_NetWork
{
    #region singleton
    private static Data_NetWork _instance = null;

    /// <summary>
    /// Created on first access and reused until DestroyIns clears it.
    /// </summary>
    public static Data_NetWork Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Data_NetWork();
            }
            return _instance;
        }
    }

    private Data_NetWork()
    {
        invate_cnt = 0;

        for (int i = 0; i < BaseGame.shop_count; i++)
        {
            menuitem_buy[i] = 0;
        }

        for (int i = 0; i < 30; i++)
        {
            // Pet levels start at -1 rather than the default 0.
            pet_level[i] = -1;
        }

        // chr_data holds shop_item_gap characters. Each Chr_Info's skill_level, skill_count and
        // item_level arrays need at least shop_item_gap entries, or the inner loop throws.
        for (int i = 0; i < BaseGame.shop_item_gap; i++)
        {
            chr_data[i] = new Chr_Info();
            chr_data[i].level = 0;
            for (int j = 0; j < BaseGame.shop_item_gap; j++)
            {
                chr_data[i].skill_level[j] = 0;
                chr_data[i].skill_count[j] = 0;
                chr_data[i].item_level[j] = 0;
            }
        }

        errorMsg = RC_RESPONSE.SUCCESS;
    }

    ~Data_NetWork()
    {
        pet_level = null;
        menuitem_buy = null;
        chr_data = null;
        logindata = null;
        attrwdata = null;
        frinvdata = null;
        weekrwdata = null;
        gameenddata = null;
        noticedata = null;
        punchdata = null;
        rtnitemdata = null;
        reviewdata = null;
    }

    public void DestroyIns()
    {
        // Only the static reference is cleared. Code still holding the old object keeps its data,
        // and the next Instance call starts over from the constructor defaults.
        _instance = null;
    }

    #endregion
    //메시지
    public string popupmessagetext;            //임시
    public string sendmessagetext;             //임시            
    public string selectedUserId = string.Empty; //카카오 친구 유저 아이디

    //카카오톡 초대
    public int invate_cnt;

    //조뭑 회복
    public int joomucktime;
    //던전 시간값
    //던전 맥스
    public int dungeon_maxcnt = 0;
    /// <summary>
    /// dungeon_maxcnt minus this value is the number of entries left. menu_worldmap resets it to 0
    /// once dungeon_time has passed.
    /// </summary>
    public int dungeon_cnt = 0;
    /// <summary>
    /// Absolute time in seconds, compared in menu_worldmap.Update_Dungeon with the current clock
    /// converted from milliseconds.
    /// </summary>
    public int dungeon_time = 0;
    public int dungeon_jumuck;

    //포인트
    public int gamepoint;
    public int gamepoint_plus;
    public int UserRank;

    /// <summary>
    /// Passed to Net_PlayfinishMission when a play finishes.
    /// </summary>
    public int gamekey = 0;

    //튜토리얼
    public bool isTurorialMenu;

    //조묵
    public int joomuck;

    //각 리스트 정보
    public int[] pet_level = new int[30];
    /// <summary>
    /// Sized from BaseGame.shop_count when the instance is created; a later change to that value
    /// does not resize the array.
    /// </summary>
    public int[] menuitem_buy = new int[BaseGame.shop_count];
    public Chr_Info[] chr_data = new Chr_Info[BaseGame.shop_item_gap];

    /// <summary>
    /// Null until assigned. The world map sets REV on it, so a login result must be stored before
    /// the review flow runs.
    /// </summary>
    public Login_Data logindata;
    public ATTENDANCES_DATA attrwdata;

    public List<RankFriendInfo> MainFriendsinfo = new List<RankFriendInfo>(); //메인에 나오는 15명 dataset
    public string[] MainFriendsPic = new string[40];

    public List<RankFriendInfo> ALLFriendsinfo = new List<RankFriendInfo>(); //갱신 가능한 모든 친구들
    public List<RankFriendInfo> SelfRankinfo = new List<RankFriendInfo>();
    public List<RankFriendInfo> InfinityFriendsinfo = new List<RankFriendInfo>();
    /// <summary>
    /// Created with the instance, and its two AWARD slots start as null.
    /// </summary>
    public INFINITY_DATA InfinityAward = new INFINITY_DATA();
    public List<RankFriendInfo> lastrankinfo = new List<RankFriendInfo>();

    public RANKAWARD_DATA rankward = new RANKAWARD_DATA();

    public List<ALLRANK_INFO> allrank_info = new List<ALLRANK_INFO>();
    public List<ACTIVITY_RANK> activity_rank = new List<ACTIVITY_RANK>();
    /// <summary>
    /// Set to true by NMRequest.AddMission whenever a matching mission gains progress.
    /// </summary>
    public bool achievement_change;
    public FRINV_DATA frinvdata;
    public ACHRW_DATA achrwdata;
    public WEEKRW_DATA weekrwdata;
    public GAMEF_DATA gameenddata;
    public int notice_event;
    public NOTICE_DATA noticedata;
    public PUNCH_DATA punchdata;
    public ShopBuy_Data rtnitemdata;
    /// <summary>
    /// Read by menu_worldmap, which shows a reward only when ITID is above 0.
    /// </summary>
    public ShopBuy_Data reviewdata;
    public EVENTDIRECT_DATA eventdirectdata;
    public ACCGAMBLE_DATA accgambledata;

    /// <summary>
    /// Starts as SUCCESS from the constructor.
    /// </summary>
    public RC_RESPONSE errorMsg;
}


/// <summary>
/// Notice response. The constructor creates the NT list, so a new object never has it null, while
/// MAIN stays null until assigned.
/// </summary>
public class NOTICE_DATA
{
    public MAIN_DATA MAIN;
    public List<NT_DATA> NT;

    public NOTICE_DATA()
    {
        NT = new List<NT_DATA>();
    }
}

public class MAIN_DATA
{
    public bool JOB;
    public int TYP;
    public string TX;
}

public class NT_DATA
{
    public int TYP;
    public string TX;
    public int EIDX;
    public string LINK;
}

/// <summary>
/// Login response fields. The constructor creates G, CH, PET, IT and INV_RIDX; LOCK_PET and
/// DUNGEONINFO stay null until assigned. REV is also set by the world map after the review prompt.
/// </summary>
public class Login_Data
{
    public int SK;
    public int NOW;
    public bool VR;
    public int WK;
    public int WKDT;
    public int GD;
    public int BL;
    public int PN;
    public int PNDT;
    public int GP;
    public List<GATE_INFO> G;
    public List<CHR_INFO> CH;
    public List<IDLV_INFO> PET;
    public List<IDLV_INFO> IT;
    public int INV_CNT;
    public List<int> INV_RIDX;
    public string INV_INFO;
    public string INV_ITINFO;
    public string NICKNAME;
    public bool ATRW;
    public int TUTO;
    public bool REV;
    public bool PNABLE;
    public int MAILCNT;
    public bool PUSH;
    public DUNGEON_INFO DUNGEONINFO;
    public bool isTutorialMenu;
    public bool isNotice;
    public List<string> LOCK_PET;
    public bool isBiggift;

    public Login_Data()
    {
        G = new List<GATE_INFO>();
        CH = new List<CHR_INFO>();
        PET = new List<IDLV_INFO>();
        IT = new List<IDLV_INFO>();
        INV_RIDX = new List<int>();
    }
}
public class GATE_INFO
{
    public int GN;
    public int PT;
    public bool RW;
}
/// <summary>
/// EQ and SKL start as empty lists of id, level and count entries.
/// </summary>
public class CHR_INFO
{
    public int ID;
    public int LV;
    public List<IDLV_INFO> EQ;
    public List<IDLV_INFO> SKL;

    public CHR_INFO()
    {
        EQ = new List<IDLV_INFO>();
        SKL = new List<IDLV_INFO>();
    }
}
public class IDLV_INFO
{
    public int ID;
    public int LV;
    public int CNT;
}

public class ATTENDANCES_DATA
{
    public int ATDC;
    public bool ATRW;
    public int ATNRD;
    public int ADDGP;
    public List<AT_INFO> AT;

    public ATTENDANCES_DATA()
    {
        AT = new List<AT_INFO>();
    }
}

public class AT_INFO
{
    public int DAY;
    public int ID;
    public int CNT;
}

public class WEEK_DATA
{
    public List<MS_DATA> MS;
    public List<AC_DATA> AC;

    public WEEK_DATA()
    {
        MS = new List<MS_DATA>();
        AC = new List<AC_DATA>();
    }
}

/// <summary>
/// One mission entry with two mission id/value pairs and two reward id/value pairs.
/// </summary>
public class MS_DATA
{
    public int GN;
    public int MID;
    public int VL;
    public int MID2;
    public int VL2;
    public int RWID;
    public int RWVL;
    public int RWID2;
    public int RWVL2;
    public int PUNCH;
}
public class AC_DATA
{
    public int TID;
    public int AIDX;
    public int AID;
    public int VL;
    public int RWID;
    public int RWVL;
}


public class RANKAWARD_DATA
{
    public bool isgetreward;
    public int rank;
}

public class ACHLIST_DATA
{
    public int WK;
    public List<int> AID;

    public ACHLIST_DATA()
    {
        AID = new List<int>();
    }
}
public class ACHRW_DATA
{
    public int WK;
    public bool GOT;
    public ShopBuy_Data SHOPDATA;
}
public class WEEKRW_DATA
{
    public int WK;
    public bool GOT;
    public List<WF_DATA> F;
    public ShopBuy_Data SHOPDATA;
    public List<RW_INFO> RW;

    public WEEKRW_DATA()
    {
        F = new List<WF_DATA>();
        RW = new List<RW_INFO>();
    }
}
public class RW_INFO
{
    public int IDX;
    public int ITID;
    public int ITCNT;
}
public class WF_DATA
{
    public string FID;     // 친구ID
    public int RK;      // 정렬순위
    public long CPT;     // 총점수
    public int CGN;     // 클리어게이트
}
public class RANKTOTAL_DATA
{
    public int WK;
    public List<WF_DATA> F;

    public RANKTOTAL_DATA()
    {
        F = new List<WF_DATA>();
    }
}

public class FRINV_DATA
{
    public int NOW;         // 서버시간
    public int INVCNT;      // 일일초대카운트
    public int INVRIDX;     // 수락보상
    public int ADDGP;
    public ShopBuy_Data SHOPDATA;
}
/// <summary>
/// Shared purchase result. The local shop path fills only ITID, ITCNT and GD, and Set_ComResultData
/// reads GD, PNDT, ITID and ITCNT.
/// </summary>
public class ShopBuy_Data
{
    public int ITID;    // 아이템ID
    public int ITCNT;   // 아이템수량
    public int GD;      // 유저의골드
    public int BL;      // 유저의다이아
    public int PN;      // 펀치횟수
    public int PNDT;    // 펀치 초기시간
    public int GP;      // 유저의조묵
    public int ADDGP;   // 추가된조묵 아직 사용안하는 중
}
public class MailData
{
    public int KEY;
    public string FID;
    public string TXT;
    public int ITID;
    public int CNT;
    public int DT;
    public bool ISFRIREQMAIL;
}
//스텔스
public class PUNCH_DATA
{
    public int SUC;     // 1성공, 0실패
    public int DT;
    public int ADDGP;
}
public class GAMES_DATA
{
    public List<ALLRANK_INFO> GateRank;
    public int WK;
    public int PK;
    public int PN;
    public int PNDT;
    public int ADDGP;

    public GAMES_DATA()
    {
        GateRank = new List<ALLRANK_INFO>();
    }
}

public class GAMEF_DATA
{
    public int WK;
    public bool RW;
    public int RWIT0ID;
    public int RWIT0CNT;
    public int RWIT1ID;
    public int RWIT1CNT;
    public int ST;
    public int SRWGD;
    public int SRWBL;
    public int LASTGATE;
    public int GRWITID;
    public int GRWITCNT;
    public int GD;
    public int BL;
    public int PN;
    public int PNDT;
    public int ADDGP;
    public int ITEMID;
}

public class DUNGEONS_DATA
{
    public int PK;
    public int PN;
    public int PNDT;
    public int ADDGP;
    public DUNGEON_INFO DUNGEONINFO;
}

public class DUNGEONF_DATA
{
    public int ITEMID;
    public int GD;
    public int BL;
    public int PN;
    public int PNDT;
    public DUNGEON_INFO DUNGEONINFO;
}
public class DUNGEON_INFO
{
    public int DLIMIT;
    public int DCNT;
    public int DNEXTDT;
    public int DPUNCH;
}

public class EVENTDIRECT_DATA
{
    public int SUCCESS;
    public ShopBuy_Data SHOPDATA;
}

public class ACCGAMBLE_DATA
{
    public List<RW_INFO> MISS;
    public ShopBuy_Data SHOPDATA;

    public ACCGAMBLE_DATA()
    {
        MISS = new List<RW_INFO>();
    }
}

public class ALLRANK_INFO
{
    public int gate;
    public int point;
    public int rwDt;
    public int star;
    public string nickname;
    public int chid;
}

/// <summary>
/// STATE is internal and wraps a private field, so only code in the same assembly can set it, while
/// COUNT and AWARD are public fields.
/// </summary>
public class MONTHCARD_DATA
{
    private MonthcardState state;
    public int COUNT;
    public MissionAward AWARD;
    internal MonthcardState STATE { get { return state; } set { state = value; } }
}

/// <summary>
/// AWARD has two slots, both null until filled, and STATE starts false.
/// </summary>
public class INFINITY_DATA
{
    private bool state = false;
    public MissionAward[] AWARD = new MissionAward[2];
    internal bool STATE { get { return state; } set { state = value; } }
}

public class FIGHT_DATA
{
    public string ID;
    public string NICKNAME;
    public string IMG;
    public int POINT;
    public bool ISOVER;
    public int SEX;
    public int rewardType;
    public int rewardnum;
}
/// <summary>
/// Each per-fight array has four slots, all 0 when created.
/// </summary>
public class FIGHTINFO
{
    public string WinAgainMsg;
    public int WhichFight;
    public int[] WinAgain = new int[4];
    public int[] WasteType = new int[4];
    public int[] FightWaste = new int[4];
    public int[] FightReward = new int[4];
}

public class ACTIVITY_RANK
{
    public int RANK;
    public string IMG;
    public string NICKNAME;
    public int POINT;
}
