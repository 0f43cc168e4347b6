/*
 * Runs a ranking panel with two lists. The self list is built from locally saved history scores.
 * The all-server list is fetched over HTTP, and a saved copy is used when that fails. Each path
 * fills a list on Data_NetWork.Instance, and a Create_ method then destroys the grid's children
 * and instantiates one item_obj per entry. Refresh_AllRank starts NetAllRank, which posts the user
 * id and passes the response to CallBack_AllRank. A successful parse is also written to save data,
 * so LoadLocalRank can show it when the request errors or RC is not 0.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class menu_rank : MonoBehaviour {

	public GameObject item_obj;

	public UIGrid allrank_grid;		// 全服排行
	public UIGrid selfrank_grid;	// 好友排行

	public GameObject allrank_list;
	public GameObject selfrank_list;

	public UISprite allrank_btn_back;
	public UISprite selfrank_btn_back;

	/// <summary>
	/// Cached after the first lookup; if no menu_rank exists in the scene, Instance returns null
	/// and searches again on the next access.
	/// </summary>
	private static menu_rank _instance;
	public static menu_rank Instance{
		get{
			if(_instance == null){			
				_instance = FindObjectOfType(typeof(menu_rank)) as menu_rank;
			}
			return _instance;
		}
	}

	public UIDraggablePanel uiDraggable;	// 好友排行，对应的拖动控件

	/// <summary>
	/// Builds the self list once at startup, so uiDraggable, selfrank_grid and item_obj must
	/// already be assigned.
	/// </summary>
	void Start(){
		Refresh_SelfRank();
	}

	/// <summary>
	/// 排行界面显示
	/// </summary>
	public void Show_Rank()
	{
		Util.Move_Panel(this.gameObject,true,false);
	}

	/// <summary>
	/// 排行界面隐藏
	/// </summary>
	public void Hide_Rank()
	{
		Util.Move_Panel(this.gameObject,false,false);
	}

	/// <summary>
	/// 刷新好友排行界面
	/// </summary>
	public void Refresh_SelfRank()
	{
		// 本地实现功能
		int history_size = SaveLoad.instance.Get_Data().history_data.SaveCnt();
		
		System.Collections.Generic.List<RankFriendInfo> m_list = new System.Collections.Generic.List<RankFriendInfo>();
		// History slots are read from 1 to SaveCnt inclusive, and each entry's Rank is its slot
		// index.
		for(int i=1;i<=history_size;i++)
		{
			int score =SaveLoad.instance.Get_Data().history_data.get_val(i);
			
			// Stops at the first non-positive score and drops every later slot, e.g. scores 300,
			// 200, 0, 100 give two entries ranked 1 and 2.
			if(score <= 0)	break;
			
			RankFriendInfo rank = new RankFriendInfo();
			
			// Only ID, nickname, rank and score vary; the other fields get fixed values.
			rank.ID = Util_Setting.Get_UserId();
			rank.CLV = 1;
			rank.Chid = 1;
			rank.pid = 1;
			rank.Push = false;
			rank.PNDT = 1;
			rank.NickName = SaveLoad.instance.Get_UserInfo().nickname;
			
			// This literal always splits into two parts, so SmallImgurl becomes "small" and
			// LargeImgurl becomes "big".
			string[] img_url = "small,big".Split(','); 
			if (img_url.Length == 1)
			{
				rank.SmallImgurl = img_url[0];
			}
			if (img_url.Length == 2)
			{
				rank.SmallImgurl = img_url[0];
				rank.LargeImgurl = img_url[1];
			}
			
			rank.Rank = i;
			rank.Score = score;
			rank.isShowPush = false;
			rank.texture = null;
			m_list.Add(rank);
		}

		Data_NetWork.Instance.SelfRankinfo = m_list;

		// Dragging is enabled only from 6 entries up: 5 entries disable it, 6 enable it.
		if(Data_NetWork.Instance.SelfRankinfo.Count < 6)
		{
			uiDraggable.enabled = false;
		}
		else
		{
			uiDraggable.enabled = true;
		}

		Create_SelfRank();
	}

	/// <summary>
	/// 刷新全服排行界面
	/// </summary>
	public void Refresh_AllRank()
	{
		// Asynchronous; the grid is rebuilt later, when CallBack_AllRank runs after the request
		// finishes.
		StartCoroutine(NetAllRank(CallBack_AllRank));
	}

	/// <summary>
	/// 刷新好友排行
	/// </summary>
	public void Create_SelfRank()
	{
		Debug.Log("create_selfrank");
		
		// 删除原有排行列表信息
		while (selfrank_grid.transform.childCount > 0)
		{
			// The child is detached before Destroy because Destroy takes effect at the end of the
			// frame. Without it, childCount would never drop and this loop would not end.
			GameObject obj = selfrank_grid.transform.GetChild(0).gameObject;
			obj.transform.parent = null;
			Destroy(obj);
		}
		
		// 初始化排行列表
		for (int i = 0; i < Data_NetWork.Instance.SelfRankinfo.Count; i++)
		{	
			GameObject obj = ((GameObject)Instantiate(item_obj));
			obj.transform.parent = selfrank_grid.transform;
			obj.transform.localPosition = new Vector3(0, i * selfrank_grid.cellHeight, -0.1f);
			obj.transform.localScale = Vector3.one;
			
			// The rank is zero-padded so names compare in rank order up to 999, e.g. rank 7 gives
			// "007_item_rank_list".
			obj.transform.name = string.Format("{0:000}_item_rank_list", Data_NetWork.Instance.SelfRankinfo[i].Rank);
			
			item_rank rank = obj.GetComponent<item_rank>();
			rank.Set_RankItem(Data_NetWork.Instance.SelfRankinfo[i]);
		}
		
		// Reposition lays the new children out on the grid, replacing the rough per-row positions
		// set above.
		selfrank_grid.Reposition();
	}

	/// <summary>
	/// 刷新全服排行
	/// </summary>
	public void Create_AllRank()
	{			
			Debug.Log("create_allrank");
		
			// 删除原有排行列表信息
			while (allrank_grid.transform.childCount > 0)
			{
				GameObject obj = allrank_grid.transform.GetChild(0).gameObject;
				obj.transform.parent = null;
				Destroy(obj);
			}
		
			// 初始化排行列表
			for (int i = 0; i < Data_NetWork.Instance.ALLFriendsinfo.Count; i++)
			{	
				GameObject obj = ((GameObject)Instantiate(item_obj));
				obj.transform.parent = allrank_grid.transform;
				obj.transform.localPosition = new Vector3(0, i * allrank_grid.cellHeight, -0.1f);
				obj.transform.localScale = Vector3.one;
				
				obj.transform.name = string.Format("{0:000}_item_rank_list", Data_NetWork.Instance.ALLFriendsinfo[i].Rank);
				
				item_rank rank = obj.GetComponent<item_rank>();
				rank.Set_RankItem(Data_NetWork.Instance.ALLFriendsinfo[i]);
			}
		
			allrank_grid.Reposition();
	}
	
	/// <summary>
	/// 全服排行界面
	/// </summary>
	private void ALLRanklist(){
		
		// Shows a timed message instead of switching to the all-server list.
		UIMessage.instance.OpenMessage_Time("敬请期待！");
	}

	/// <summary>
	/// 好友排行界面
	/// </summary>
	private void SelfRanklist(){
		
		// Hides the all-server list and its grid's parent, then repositions the self grid before
		// its parent is shown.
		allrank_list.SetActive(false);
		allrank_grid.transform.parent.gameObject.SetActive(false);
		selfrank_list.SetActive(true);
		selfrank_grid.Reposition();
		selfrank_grid.transform.parent.gameObject.SetActive(true);
	}

	/// <summary>
	/// 读取并显示本地全服排行数据，没有网络情况下
	/// </summary>
	private void LoadLocalRank()
	{
		Debug.Log("全服排行信息  本地版");
		
		// Rebuilds the all-server list from the last saved rank_data in stored order, with Rank
		// set to position. Unlike the self list it keeps zero scores, and empty data clears the
		// grid.
		int history_size = SaveLoad.instance.Get_Data().rank_data.Count;
		System.Collections.Generic.List<RankFriendInfo> m_list = new System.Collections.Generic.List<RankFriendInfo>();
		for(int i=1;i<=history_size;i++)
		{
			int score = SaveLoad.instance.Get_Data().rank_data[i-1].score;
			
			RankFriendInfo rank = new RankFriendInfo();
			
			rank.ID = SaveLoad.instance.Get_Data().rank_data[i-1].id;
			rank.CLV = 1;
			rank.Chid = 1;
			rank.pid = 1;
			rank.Push = false;
			rank.PNDT = 1;
			rank.NickName = SaveLoad.instance.Get_Data().rank_data[i-1].name;

			string[] img_url = "small,big".Split(','); 
			if (img_url.Length == 1)
			{
				rank.SmallImgurl = img_url[0];
			}
			if (img_url.Length == 2)
			{
				rank.SmallImgurl = img_url[0];
				rank.LargeImgurl = img_url[1];
			}
			
			rank.Rank = i;
			rank.Score = score;
			rank.isShowPush = false;
			rank.texture = null;
			m_list.Add(rank);
		}
		
		Data_NetWork.Instance.ALLFriendsinfo = m_list;
		Create_AllRank();
	}

	/// <summary>
	/// 网络处理，获得全服排行信息
	/// </summary>
	/// <param name="callback">回掉函数</param>
	public IEnumerator NetAllRank(NMRequestCallback callback)
	{
		// Posts the user id as form field "id". The yield waits for completion, and the callback
		// gets the WWW whether or not it has an error.
		string url = Globle.Url+"kungfu_rank/app/1003.gy";
		
		string id = Util_Setting.Get_UserId();
		
		if(Network_Mgmt.Instance.IsDebug){
			Debug.Log("全服排行信息 ID = "+id);
		}
		
		WWWForm form = new WWWForm();
		
		form.AddField("id", id);		// ID
		
		WWW www = new WWW(url, form);
		
		yield return www;
		
		callback(www);
	}

	/// <summary>
	/// 全服排行信息请求，解析数据
	/// </summary>
	/// <param name="www"></param>
	private void CallBack_AllRank(WWW www)
	{
		// Becomes true only when the request has no error and RC is 0; any other outcome falls
		// back to LoadLocalRank.
		bool tmp_flag = false;
		
		if (www.error == null)
		{
			Debug.Log("全服排行信息  "+www.text);
			
			JSONNode json = JSON.Parse(www.text);
			
			if (json["RC"].AsInt == 0)
			{
				// 处理排行信息
				System.Collections.Generic.List<RankFriendInfo> m_list = new System.Collections.Generic.List<RankFriendInfo>();
				
				System.Collections.Generic.List<Rank_Info> m_save = new System.Collections.Generic.List<Rank_Info>();
				
				// Each rank_list element yields a display entry and a saved entry, and Rank
				// follows array order starting at 1.
				for(int i=0;i<json["rank_list"].Count;i++)
				{
					JSONNode tmp = json["rank_list"][i];
					
					RankFriendInfo rank = new RankFriendInfo();
					
					Rank_Info save = new Rank_Info();
					
					save.id = rank.ID = tmp["user_account_id"].Value;
					
					save.name = rank.NickName = tmp["nickname"].Value;
					
					rank.Rank = i + 1;
					rank.Score = tmp["score"].AsInt;
					
					save.score = tmp["score"].AsInt;
					
					rank.CLV = tmp["CLV"].AsInt;
					rank.Chid = tmp["CHID"].AsInt;
					rank.pid = tmp["PID"].AsInt;
					rank.Push = tmp["PUSH"].AsBool;
					rank.PNDT = tmp["PNDT"].AsInt;
					
					// One part sets only SmallImgurl, two parts set both, and three or more set
					// neither.
					string[] img_url = tmp["IMGURL"].Value.Split(','); 
					if (img_url.Length == 1)
					{
						rank.SmallImgurl = img_url[0];
					}
					if (img_url.Length == 2)
					{
						rank.SmallImgurl = img_url[0];
						rank.LargeImgurl = img_url[1];
					}
					
					rank.isShowPush = false;
					rank.texture = null;
					m_list.Add(rank);
					
					m_save.Add(save);
				}

				Data_NetWork.Instance.ALLFriendsinfo = m_list;

				// The saved list replaces the previous one and is written immediately, so the
				// offline fallback shows the newest successful result.
				SaveLoad.instance.Get_Data().rank_data = m_save;
				SaveLoad.instance.Save_Data();
				
				tmp_flag = true;
				Create_AllRank();
			}
		}	
		
		if(!tmp_flag)
		{
			LoadLocalRank();
		}
	}
}
