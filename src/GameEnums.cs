/*
 * Declares the enums and one struct shared across the game. They cover the states of characters,
 * camera, traps, items, menus and tutorials, item and effect kinds, easing curves, and the
 * analytics account, task and reporting modes. Most count up from zero in declaration order. A
 * trailing TOTAL member equals the number of entries before it.
 */
using UnityEngine;

public enum BOMB_STATE
{
	DROP = 0,
	IDLE,
	REMOVE,
	BURST,
	INACTIVE,
}

internal enum BUY_STATE
{
	INIT = 0,
	SALE_30,
	SALE_20,
	BUY,
}

public enum BagType
{
	Restrictions = 0,
	Clodhopper,
	Privilege,
}

internal enum BuyInfo_Type
{
	ITEM = 0,
	PAY,
	ORB,
	TOTAL,
}

public enum CAMERA_STATE
{
	INIT = 0,
	INACTIVE,
	ACTIVE,
	ZOOM_IN,
	ZOOM_OUT,
	SHAKE_SMALL,
	SHAKE_BIG,
	FOCUS,
	IDLE,
}

public enum CANNON_STATE
{
	INIT = 0,
	ACTIVE,
	OPEN,
	FIRE,
	REMOVE,
	INACTIVE,
}

public enum CANNON_TYPE
{
	CANNON_TYPE_01 = 0,
	CANNON_TYPE_02,
}

internal enum CHRNPET_TYPE
{
	CHR_DATA = 0,
	PET_DATA,
	CHR_HP,
	CHR_NAME,
}

public enum CHR_EFFECT
{
	/// <summary>
	/// The two markers are negative so they never collide with the real effects, which start at
	/// zero.
	/// </summary>
	INIT = -2,
	NULL = -1,
	CLOUD_LINE = 0,
	KWANG_ATTACK,
	CLOUD_LINE2,
}

public enum CHR_SKILL
{
	/// <summary>
	/// INIT is -1, so NEAR_ATTACK through FAR_ATTACK are 0 to 3 and TOTAL is 4.
	/// </summary>
	INIT = -1,
	NEAR_ATTACK = 0,
	CALL,
	BIG,
	FAR_ATTACK,
	TOTAL,
}

public enum CHR_STATE
{
	INIT = -1,
	READY_IDLE = 0,
	IDLE,
	READY,
	RUN,
	PUNCH1,
	PUNCH2,
	KICK,
	FEVER_START,
	FEVER_MOVE,
	FIVER_END,
	FEVER_WARP1,
	FEVER_WARP2,
	JUMP_UP,
	JUMP_LAND,
	JUMP_WARP1,
	JUMP_WARP2,
	CRASH,
	DIE,
	SKILL_WIDEPUNCH,
	DIE_IDLE,
}

public enum CHR_TYPE
{
	ABYO = 0,
	BOKA,
	ARYO,
	JUNSU,
	MUNA,
	TOTAL,
	RIA,
}

public enum DCAccountType
{
	DC_Anonymous = 0,
	DC_Registered,
	DC_SianWeibo,
	DC_QQ,
	DC_TencentWeibo,
	DC_ND91,
	DC_Type1,
	DC_Type2,
	DC_Type3,
	DC_Type4,
	DC_Type5,
	DC_Type6,
	DC_Type7,
	DC_Type8,
	DC_Type9,
	DC_Type10,
}

public enum DCGender
{
	DC_UNKNOWN = 0,
	DC_MALE,
	DC_FEMALE,
}

public enum DCReportMode
{
	/// <summary>
	/// Numbering starts at 1, so DC_DEFAULT is 1 and DC_AFTER_LOGIN is 2. A default-initialized
	/// value of this type is 0 and matches no member.
	/// </summary>
	DC_DEFAULT = 1,
	DC_AFTER_LOGIN,
}

public enum DCTaskType
{
	/// <summary>
	/// Also starts at 1, running from DC_GuideLine at 1 to DC_Other at 6, so 0 is not a member.
	/// </summary>
	DC_GuideLine = 1,
	DC_MainLine,
	DC_BranchLine,
	DC_Daily,
	DC_Activity,
	DC_Other,
}

public enum EFFECT_BLOCK
{
	WALL_NOR = 0,
	WALL_FEVER,
	WALL_DUST,
	ITEM_NOR,
	ITEM_COIN,
	ITEM_HP,
	ITEM_JUMP,
	SKILL_WARP,
	TRAP_BOOM,
	SPECIAL_JUMP,
}

public enum EFFECT_FONT
{
	INIT = -1,
	GOOD1 = 0,
	GOOD2,
	BAD1,
	BAD2,
}

public enum EVENT_TYPE
{
	EVENT_TYPE_01 = 0,
	EVENT_TYPE_02,
	EVENT_TYPE_03,
	EVENT_TYPE_04,
	EVENT_TYPE_05,
	EVENT_TYPE_06,
	EVENT_TYPE_07,
	EVENT_TYPE_08,
	EVENT_TYPE_09,
	EVENT_TYPE_10,
	EVENT_TYPE_11,
	EVENT_TYPE_12,
	EVENT_TYPE_13,
	EVENT_TYPE_14,
	EVENT_TYPE_15,
	EVENT_TYPE_16,
	EVENT_TYPE_17,
	EVENT_TYPE_18,
	EVENT_TYPE_19,
	EVENT_TYPE_20,
	EVENT_TYPE_21,
	EVENT_TYPE_22,
	EVENT_TYPE_23,
	EVENT_TYPE_24,
	EVENT_TYPE_25,
}

public enum EaseType
{
	easeInQuad = 0,
	easeOutQuad,
	easeInOutQuad,
	easeInCubic,
	easeOutCubic,
	easeInOutCubic,
	easeInQuart,
	easeOutQuart,
	easeInOutQuart,
	easeInQuint,
	easeOutQuint,
	easeInOutQuint,
	easeInSine,
	easeOutSine,
	easeInOutSine,
	easeInExpo,
	easeOutExpo,
	easeInOutExpo,
	easeInCirc,
	easeOutCirc,
	easeInOutCirc,
	linear,
	spring,
	easeInBounce,
	easeOutBounce,
	easeInOutBounce,
	easeInBack,
	easeOutBack,
	easeInOutBack,
	easeInElastic,
	easeOutElastic,
	easeInOutElastic,
	punch,
}

internal enum FEVER_TYPE
{
	NOMAL = 0,
	LAST_FEVER,
	CONTINUE_FEVER,
	DRAGON_FEVER,
	SELECT_FEVER,
}

public enum FIXED_EFFEC
{
	SKILL_HAND2 = 0,
	SKILL_HAND1,
	FEVER,
	MAGNET,
	SHIELD,
	FLY,
	TOTAL,
}

public enum FREEITEM_TYPE
{
	NONE = 0,
	INVATE,
	MESSAGE,
}

public enum GAME_ITEM
{
	JOGONG = 0,
	GIHWAN,
	JULBAN,
	LASTFEVER,
	CONTINUE,
	DAMAGA,
	ITEM_0,
	ITEM_1,
	ITEM_2,
	ITEM_3,
	ITEM_4,
	ITEM_5,
	ITEM_6,
	ITEM_7,
	ITEM_8,
	/// <summary>
	/// TOTAL is 15: six named items at 0 to 5, then ITEM_0 to ITEM_8 at 6 to 14.
	/// </summary>
	TOTAL,
}

public enum GAME_STATE
{
	/// <summary>
	/// NULL is -1, which keeps MENU_CHECK at 0 and the other states counting up from it.
	/// </summary>
	NULL = -1,
	MENU_CHECK = 0,
	MENU_EDITCHECK,
	MENU_INIT,
	NOTICE,
	LAST_RANK,
	MENU_MAIN,
	MENU_CHR,
	MENU_PET,
	WORLD_MAP,
	STAGE_INFO,
	MENU_SCENE,
	GAME_SCENE,
	WORLD_SCENE,
	GAME_CHECK,
	GAME_LOAD,
	GAME_INIT,
	GAME_MISSION,
	GAME_READY,
	GAME,
	GAME_RESULT,
	GAME_REVIVAL,
	GAME_CLEAR,
}

public enum GAME_TYPE
{
	MISSION = 0,
	DUNGEON,
	ENDLESS,
	GAME = MISSION,
	STAGE = MISSION,
	STORY = MISSION,
}

public enum GATEWAY_STATE
{
	INIT = 0,
	NET_START,
	NET_START_COMPLETE,
	NET_START_ERROR,
	NET_BUY,
	NET_BUY_COMPLETE,
	LOCAL_BUY,
}

public enum GATEWAY_TYPE
{
	SHOP = 0,
	MISSION,
	SKILLNITEM,
	DUNGEON,
}

public enum GameTutorialState
{
	Load = 0,
	Tutorial_1,
	Tutorial_1_1,
	Tutorial_1_2,
	Tutorial_2,
	Tutorial_2_1,
	Tutorial_3,
	Tutorial_3_1,
	Tutorial_3_2,
}

public enum ITEM_STATE
{
	INIT = 0,
	ACTIVE,
	GET,
	CREATE,
	INACTIVE,
}

public enum JUMP_MULTYSTATE
{
	INIT = 0,
	READY,
	ACTION,
}

public enum JUMP_STATE
{
	INIT = 0,
	UP,
	DOWN,
	SLOW_DOWN,
}

public enum LUCKBAG_STATE
{
	INIT = 0,
	ACTIVE,
	HIT,
	INACTIVE,
	IDLE = INIT,
}

public enum LanguaeType
{
	KOR = 0,
	ENG,
	JPN,
	CHN,
	TOTAL,
}

public struct LoadInfo
{
	/// <summary>
	/// Being a struct, LoadInfo is copied by value on assignment. The arrays inside are references,
	/// though, so every copy shares the same array elements. All array fields are null until
	/// assigned.
	/// </summary>
	public bool isload;
	public int count;
	public byte[,] data;
	public float[,] pos;
	public float[,] scale;
	public float[,,] subpos;
	public float[,,] subscale;
}

public enum LoopType
{
	loop = 0,
	pingPong,
}

public enum MAPITEM_TYPE
{
	GAME_ITEM_SLIVER = 0,
	GAME_ITEM_GOLD,
	GAME_ITEM_FEATHER,
	GAME_ITEM_MAGNET,
	GAME_ITEM_FOOD,
	GAME_ITEM_PROTECTIVE,
	GAME_ITEM_JEWEL,
	GAME_ITEM_ORB,
	GAME_ITEM_DIAMOND1,
	GAME_ITEM_DIAMOND2,
	GAME_ITEM_DIAMOND3,
	/// <summary>
	/// TOTAL is 11, after the eleven map item kinds at 0 to 10.
	/// </summary>
	TOTAL,
}

public enum MCOUNT_TYPE
{
	WALL = 0,
	NPC,
	DISTANCE,
	COMBO,
	FEVER,
	SCORE,
	TRAP,
	COIN,
	TIME,
	JUMP,
	WARP,
	LUCKBAG,
	DISTANCE_LIMITE,
	JUMPSTAY,
	FOOD,
	MAGNET,
	COLORCOIN,
	ORB,
	/// <summary>
	/// TOTAL is 18, the count of the counters WALL through ORB.
	/// </summary>
	TOTAL,
	MAX = TOTAL,
}
