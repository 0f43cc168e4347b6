/*
 * Holds the player's account, per-character, per-stage and mission progress as plain data objects
 * gathered under UserData and OtherData, along with a few helpers. Arrays are sized from BaseGame
 * constants, so changing those constants changes the shape of the saved data. HistoryScoreData
 * keeps a short descending list of best scores that add_val maintains.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class UserInfo
{
	public bool		message_blocked = false;

    public	string	username {get; set;}
    public	string	password {get; set;}
	public	string	userid = "-1";
	public	string	nickname = string.Empty;
	public	string	picurl = string.Empty;
	public	string	hashed_talk_user_id = "NULL";
	public	string	accessToken = string.Empty;
	
	public	int		Coin = 0;
	public	int		Joom = 5;
};


[System.Serializable]
public class Chr_Info
{
	public	int		level {get; set;}

	/// <summary>
	/// Each array has one slot per BaseGame.shop_item_gap entry; the constructor's zeroing matches
	/// the default values C# already gives.
	/// </summary>
	public	int[] 	skill_level = new int[BaseGame.shop_item_gap];
	public	int[] 	skill_count = new int[BaseGame.shop_item_gap];

	public	int[] 	item_level = new int[BaseGame.shop_item_gap];

	public Chr_Info()
	{
		level = 0;
		
		for(int i=0; i<BaseGame.shop_item_gap; ++i)
		{
			skill_level[i] = 0;
			skill_count[i] = 0;

			item_level[i] = 0;
		}
	}
}

[System.Serializable]
public class Stage_Info
{
    public	int		star {get; set;}
    public	int		score {get; set;}

    public	int[][] rank_map;
    public	int[] rank_range;

	public int[] 	data = new int[8];
	
	public Stage_Info()
	{
		star = 0;
		score = 0;
		for(int i=0; i<8; ++i)
		{
			data[i] = 0;
		}
	}
}

[System.Serializable]
public class Invate_Info
{
    public	string		id	{get; set;}
	public	long		time	{get; set;}

	public Invate_Info()
	{
		id = string.Empty;
		time = 0;
	}
}

[System.Serializable]
public class Weekms_Info
{
    public	int		check {get; set;}
    public	bool	success {get; set;}

	public	int[] 	data = new int[5];
	
	public Weekms_Info()
	{
		for(int i=0; i<5; ++i)
		{
			data[i] = 0;
			check = 0;
			success = false;
		}
	}
}



[System.Serializable]
public class UserData
{
	public	int			selectchr;
	public	int			selectpet;
	public	int			weekData;
	public	int			lastweekData;
	public	int			play_numbers;
	public	bool		istuto;

	public	long 		endTime;
	
	public	bool		isHideXGLB = false;	//XG/LB 체크박스 숨겨짐
	public	bool		isadd = false;
	
	/// <summary>
	/// Arrays of class types are created with every element null, so the Chr_Info, Mission,
	/// Stage_Info, Tuto_Info and Weekms_Info entries must be filled before use.
	/// </summary>
	public Chr_Info[]		pc_chrinfo = new Chr_Info[BaseGame.shop_item_gap];
	public Mission[]		pc_mission = new Mission[BaseGame.mission_num];

	
	public byte[]			save = new byte[10];//0:다운로드위한 플래그,1:버블위치(0:왼쪽, 1:위, 2:오른쪽),2:UI버튼숨김여부,3:웨이브
	public bool[]			option = new bool[4];
	
	public UserInfo			userinfo = new UserInfo();
	public HistoryScoreData	history_data = new HistoryScoreData();
	public List<Rank_Info>	rank_data = new List<Rank_Info>();
	public List<string>		playerLoginInfo = new List<string>();
	public List<LogNet> 	LogNets = new List<LogNet>();
	
	public Stage_Info[]		stage_data = new Stage_Info[BaseGame.stage_max];
	
	public int[]			menuitem_select = new int[BaseGame.shop_count];
	public int[]			menuitem_buy = new int[BaseGame.shop_count];
	
	public int[]			pet_unlock = new int[30];//unlock<0:잠김, i:(1-노블패스용), 2:구매>
	public int[]			week_missionk = new int[25];

    public Tuto_Info[] tuto_data = new Tuto_Info[BaseGame.tutorial_num];
	
	public bool[]			TutorialData = new bool[33];
	public int				UpperLimit = 10;
	public int				GifBag = 1;
	
	public string			strSpriteName = "wnewbag2";
	
	public bool[]			LockUI = new bool[4];
	
	public Weekms_Info[]	weekms = new Weekms_Info[BaseGame.weekms_count];
	
	public bool[]			LogMark = new bool[200];
	public bool[]			LockStar = new bool[5];
}

[Serializable]
public class OtherData
{ 
	public	byte[]			save = new byte[10];//0:다운로드위한 플래그,1:버블위치(0:왼쪽, 1:위, 2:오른쪽),2:UI버튼숨김여부,3:웨이브
	public	int[] 			stage_punch = new int[BaseGame.stage_max]; 	//획득한 펀치 수
	
	public int[] 			other_0 = new int[BaseGame.stage_max];
	public int[] 			other_1 = new int[BaseGame.stage_max];
	public int[] 			other_2 = new int[BaseGame.stage_max];
	public int[] 			other_3 = new int[BaseGame.stage_max];
	public int[] 			other_4 = new int[BaseGame.stage_max];
	public int[] 			other_5 = new int[BaseGame.stage_max];
	public int[] 			other_6 = new int[BaseGame.stage_max];
	public int[] 			other_7 = new int[BaseGame.stage_max];
	public int[] 			other_8 = new int[BaseGame.stage_max];
	public int[] 			other_9 = new int[BaseGame.stage_max];
}


public class LevelData
{
	private int distance;
	private int score;
	private NEW_MISSION_TYPE missionType;
	private int typeNumber;
	private string describe;
	private int gamemission_type;
	
	public LevelData(){}
	
	public int Distance { set { distance = value;} get { return distance;} }
	public int Score { set {score = value;} get { return score;} }
	public NEW_MISSION_TYPE MissionType { set {missionType = value;} get { return missionType; } }
	public int TypeNumber { set {typeNumber = value;} get { return typeNumber;}}
	public string Describe { set{describe = value;} get { return describe;}}
	public int GameMission { set{gamemission_type = value;} get { return gamemission_type;}}
}

[System.Serializable]
public class HistoryScoreData
{
	public List<int> 	list = new List<int>();
	/// <summary>
	/// Capacity of the list. As a private field, it stays fixed at 5 and is read only through
	/// SaveCnt.
	/// </summary>
	private int			save_cnt = 5;

	public int SaveCnt() {
		return this.save_cnt;
	}

	/// <summary>
	/// The list is kept in descending order, so element 0 is the best score.
	/// </summary>
	public int get_max() {
		if(list.Count > 0)
			return list[0];
		else
			return 0;
	}
	
	/// <summary>
	/// index is a 1-based rank: get_val(1) returns the best score, and a rank above the stored
	/// count returns 0.
	/// </summary>
	public int get_val(int index) {
		if(list.Count >= index)
			return list[index-1];
		else
			return 0;
	}
	
	/// <summary>
	/// Keeps at most save_cnt scores, largest first. When the list is full with [90,70,50,40,30],
	/// adding 20 returns at once, while adding 60 gives [90,70,60,50,40,30] before the trim drops
	/// 30.
	/// </summary>
	public void add_val(int value) {
		if(list.Count < save_cnt)
		{
			list.Add(value);
			list.Sort();
			list.Reverse();
		}
		else
		{
			if(value < list[list.Count-1])
				return;
			list.Add(value);
			list.Sort();
			list.Reverse();
		}
		
		// Only the full-list branch pushes the count past save_cnt, and then by exactly one, so
		// this loop removes a single entry.
		while(list.Count > save_cnt) {
			list.RemoveAt(list.Count-1);
		}
	}
}

[System.Serializable]
public class Rank_Info
{
    public	string		id {get; set;}
    public	int			score {get; set;}
    public	string		name {get; set;}

	public Rank_Info() {
		id = string.Empty;
		score = 0;
		name = "nickname";
	}
}

[System.Serializable]
public class Tuto_Info
{
    public	int		id {get; set;}
    public	int		limit_num {get; set;}
    public	bool	istuto {get; set;}

	public Tuto_Info() {
		id = 0;
		limit_num = 0;
		istuto = false;
	}
}
