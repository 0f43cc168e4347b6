/*
 * Holds the game's shared state as static fields on BaseGame: tuning constants, the current game
 * and its score and fever counters, references to scene controllers, and the purchase and weekly
 * arrays. Init creates buyinfo, game_sdata and weekms_index only when they are null, so calling it
 * again keeps their contents. clearGlobalData resets the revival count and some of the controller
 * references, then calls Init. Constructing a BaseGame runs clearGlobalData. gamedata and Buy_Info
 * are plain field holders, and gamedata is filled entirely by its constructor.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Plain record whose twelve fields are each set once by the constructor, in parameter order.
/// </summary>
class gamedata
{
    public int id;
    public string name;
    public int ea;
    public int nowprice;
    public int pay;
    public int price;
    public int upspirce;
    public int upepirce;
    public string sub;
    public int usetime;
    public float ability;
    public float plus;

    public gamedata(int _id, string _name, int _ea, int _nowprice, int _pay, int _price, int _upspirce, int _upepirce, string _sub, int _usetime, float _ability, float _plus)
    {
        id = _id;
        name = _name;
        ea = _ea;
        nowprice = _nowprice;
        pay = _pay;
        price = _price;
        upspirce = _upspirce;
        upepirce = _upepirce;
        sub = _sub;
        usetime = _usetime;
        ability = _ability;
        plus = _plus;
    }
}

class BaseGame 
{
    public static bool isGuest = false;
    public static readonly int score_distance_value = 10;
    public static readonly float backlayer_value = 4.0f;
    public static readonly int shop_item_gap = 30;
	public static readonly int stage_max = 40;	//Local
	public static readonly int item_lv_max = 20;
	public static readonly int shop_count = 20;		
	public static readonly int weekms_count = 5;
	public static readonly int joomuck_max = 5;
    public static readonly int special_num = 2;
    public static readonly int mission_num = 54;
    public static readonly int tutorial_num = 20;
    public static readonly int item_nextlevel = 5;
    public static readonly int item_maxlevel = 20;
    public static readonly int skill_maxlevel = 20;
    public static readonly int pet_maxlevel = 10;
    public static readonly int thema_change = 20;
    public static readonly int gachause_point = 100;

    public static readonly int Basic_Rank = 9999;
    public static readonly int Init_Rank = 10000;

    public static GAME_STATE game_state;
    public static GAME_STATE regame_state;
    public static GAME_STATE next_state;
    public static GAME_TYPE game_type;

    public static int game_stage = 0;
    public static int stage_index;	//GlobalData//선택한 스테이지 번호
    /// <summary>
    /// myrank and mylastrank both start at Init_Rank, which is one above Basic_Rank.
    /// </summary>
    public static int myrank = Init_Rank;
    public static int mylastrank = Init_Rank;
    public static int price = 0;
    public static int level = 1;
    public static int buy = 0;
    public static bool soundOnOff = true;
    public static int game_thema = 0;
    public static bool isGameEnd = false;
    public static bool isPause = false;
    public static bool isTutorial = false;
    public static bool isRevival = false;
    public static int cntFreeRevival = 0;

    public static float[] game_sdata = null;
    public static readonly int game_datacount = 2;
    public static Missions[] mission = null;

    public static bool isViewNotice = false; 

    public static float timeScale = 0.0f;
    public static bool isRankingUpdate = false;

    public static Scene_Type loadState;
    
    public static effect_font effectfont;

    public static int score = 0;
    public static int score_total = 0;
    public static bool result_ismission = false;
    public static int result_coin = 0;
    public static float score_distance = 0f;
    public static int score_npc = 0;
    public static int score_combo = 0;

    public static float[] game_count;

    public static float combo_time = 0;
    public static float combo_timeMax = 0;
    public static PET_TYPE sel_pet;
    public static int sel_chr = 0;

    public static float fever_active_cnt = 0.0f;
    public static float fever_cnt = 0;
    public static float fever_cntMax = 0;
    public static bool isfever = false;
    public static int buy_select = 0;

    public static GATEWAY_STATE gateway_state;
    public static GATEWAY_TYPE gateway_type;
    public static bool isjumpPress = false;
    public static bool forwordlayer;

    public static chr_script chrscript = null;
    public static game_pet gamepet = null;
    public static Tutorial_Control tutorialcontrol = null;
    public static Menu_Control menucontrol = null;
    public static Game_Control gamecontrol = null;
    public static menu_ready menuready = null;
    public static Board_Control boardcontrol = null;
    public static Sound_Control sound = null;
    public static LuckBag_Control luckbagcontrol = null;
    public static Meteo_Control meteocontrol = null;
    public static Garbage_Control garbagecontrol = null;
    public static Bg_Control bgcontrol = null;
    public static Ui_Control uicontrol = null;
    public static UiGame_Control uigamecontrol = null;
    public static game_ui gameui = null;

    public static float gamespeed = 0.0f;
    public static float ditancespeed = 0.65f;

    public static bool kakao_daymaxerror = false;

    public static bool isStart = true;
    public static bool isPlay = false;

    public static int result_orb = 0;
    public static List<IDLV_INFO> Use_itemlist = new List<IDLV_INFO>();

    public static int game_vieworb = 0;
    public static int[] sel_item = new int[15];

    public static int getitem = 0;

    /// <summary>
    /// This is read when BaseGame's static fields are initialized, on first use of the class, so
    /// SaveLoad.instance and its saved data must already exist by then. Later changes to the
    /// history are not reflected here unless the field is reassigned.
    /// </summary>
    public static int lockScore = SaveLoad.instance.Get_Data().history_data.get_max();
    public static bool isTuto = false;

    public static int[] lockScoreNum = new int[] { 2, 3, 5, 1 };

    public static int load_map_level = 0;
    public static int gamespeed_level = 0;

    public static float currentRewardDistance = 0;
    public static float MaxRewardDistance = 0;
    public static int TurntableNum = 0;
    public static int RevivalCount = 0;

    public static Buy_Info[] buyinfo = null;
    public static int[] weekms_index = null;

    public static int PrivilegeIndex = 0;
    public static bool isEndless = false;

    /// <summary>
    /// The finalizer nulls every purchase slot and then the array. Because buyinfo is static, this
    /// clears the slots for all code that uses BaseGame, and the next Init call allocates three
    /// fresh ones.
    /// </summary>
    ~BaseGame()
    {
        for(int i = 0; i < buyinfo.Length; ++i)
        {
            buyinfo[i] = null;
        }

        buyinfo = null;
    }

    /// <summary>
    /// Each new instance resets the shared static state through clearGlobalData, so creating one
    /// mid-game drops the controller references listed there.
    /// </summary>
    public BaseGame()
    {
        clearGlobalData();
    }
    
    /// <summary>
    /// Each array is created only if it is still null. For example, once weekms_index holds values,
    /// a second Init leaves its five entries as they are.
    /// </summary>
    public static void Init()
    {
        if(buyinfo == null)
        {
            // Three purchase slots, each given a fresh Buy_Info so callers can write fields
            // without null checks.
            buyinfo = new Buy_Info[3];

            for (int i = 0; i < buyinfo.Length; ++i)
            {
                if(buyinfo[i] == null)
                {
                    buyinfo[i] = new Buy_Info();
                }
            }
        }

        if(game_sdata == null)
        {
            // One float per SGAME_DATA entry; the array length is taken from the enum's TOTAL
            // member.
            game_sdata = new float[(int)SGAME_DATA.TOTAL];

            for (int i = 0; i < (int)SGAME_DATA.TOTAL; ++i)
            {
                game_sdata[i] = 0;
            }
        }
        
        if(weekms_index == null)
        {
            weekms_index = new int[weekms_count];

            for (int i = 0; i < weekms_count; ++i)
            {
                weekms_index[i] = 0;
            }
        }
    }

    /// <summary>
    /// Resets RevivalCount and nulls eight controller references. gamepet, menucontrol,
    /// gamecontrol, luckbagcontrol, meteocontrol, uigamecontrol and gameui are left as they are,
    /// and so are the score fields and flags.
    /// </summary>
    public static void clearGlobalData()
    {
        RevivalCount = 0;
        chrscript = null;
        tutorialcontrol = null;
        boardcontrol = null;
        sound = null; 
        garbagecontrol = null;
        bgcontrol = null;
        uicontrol = null;
        menuready = null;

        // Init runs last so the arrays exist after a reset, though any array already allocated
        // keeps its values.
        Init();
    }

}


/// <summary>
/// One purchase request; every field stays at zero, false or the enum default until a caller fills
/// it.
/// </summary>
class Buy_Info
{
    public PAY_TYPE buy_pay;
    public SHOP_ITEM buy_item;
    public SHOP_TYPE buy_item_type;
    public int buy_price = 0;
    public int buy_count = 0;
    public int buy_dc_percent = 0;
    public bool buy_immediately = false;
}
