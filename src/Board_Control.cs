/*
 * Builds and scrolls the endless or stage course from prefab chunks read as LoadInfo records.
 * Init_Board reads every map file once, registers the pieces already in the scene and lays down
 * the first chunk; after that, each Add_MapData call picks a chunk index from distance, stage data
 * or tutorial lists and hands it to Load_Map. Load_Map shifts the chunk right and starts one
 * Create_GameObject coroutine per entry, taking pooled objects first and registering any new
 * instance in the per-tag lists. FixedUpdate moves every registered list each physics step while
 * Action_MapMove has switched movement on.
 */
using System;

using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class Board_Control : MonoBehaviour
{
	/// <summary>
	/// Second number in the "map_{level}{type}" file name, and the last type drawn in Get_MapIndex,
	/// passed back to Util.Except_Random on the next draw.
	/// </summary>
	private int load_map_type;

	/// <summary>
	/// Counts maps loaded at the current load_map_level; Set_MapIndex compares it against a cell of
	/// m_maploaddata2.
	/// </summary>
	private int load_map_index;

	public GameObject create_road;

	public GameObject create_item;

	public GameObject create_event;

	public GameObject[] create_wall;

	public GameObject[] create_trap;

	public GameObject[] create_cannon;

	public GameObject wall;

	public GameObject Garbage_Parent;

	/// <summary>
	/// Trigger object that Load_Map moves to the right edge of each new chunk and Move_Obejct
	/// scrolls with the board.
	/// </summary>
	public game_mapload_collier MapLoad_Collier;

	/// <summary>
	/// Number of reward runs started in endless mode; it raises the distance at which Add_MapData
	/// starts the next one.
	/// </summary>
	public int RewardState;

	public game_pet gp;

	public GameObject reward_hand;

	/// <summary>
	/// When set, the next Load_Map call moves its chunk 6 units further right and then clears the
	/// flag.
	/// </summary>
	public bool isFirstCoin;

	/// <summary>
	/// Rows are chosen by EndlessState or game_stage and columns by BaseGame.load_map_level; each
	/// cell is how many maps Set_MapIndex allows at that level before the level rises.
	/// </summary>
	private int[,] m_maploaddata2 = new int[,]
	{
		{
			5,
			4,
			3,
			1,
			1,
			1
		},
		{
			4,
			3,
			2,
			1,
			1,
			1
		},
		{
			3,
			2,
			2,
			1,
			1,
			1
		},
		{
			2,
			3,
			2,
			1,
			1,
			1
		},
		{
			1,
			2,
			3,
			1,
			1,
			1
		},
		{
			1,
			4,
			3,
			1,
			1,
			1
		},
		{
			1,
			4,
			3,
			1,
			1,
			1
		},
		{
			1,
			3,
			3,
			1,
			1,
			1
		},
		{
			1,
			3,
			3,
			1,
			1,
			1
		},
		{
			1,
			3,
			3,
			1,
			1,
			1
		},
		{
			0,
			2,
			3,
			1,
			1,
			1
		},
		{
			0,
			2,
			3,
			1,
			1,
			1
		},
		{
			0,
			2,
			3,
			1,
			1,
			1
		},
		{
			0,
			2,
			3,
			1,
			1,
			1
		},
		{
			0,
			2,
			3,
			1,
			1,
			1
		},
		{
			0,
			2,
			2,
			2,
			1,
			1
		},
		{
			0,
			2,
			2,
			2,
			1,
			1
		},
		{
			0,
			2,
			2,
			2,
			1,
			1
		},
		{
			0,
			2,
			2,
			2,
			2,
			1
		},
		{
			0,
			2,
			2,
			2,
			2,
			1
		},
		{
			0,
			2,
			2,
			3,
			2,
			1
		},
		{
			0,
			1,
			2,
			3,
			2,
			1
		},
		{
			0,
			1,
			2,
			3,
			2,
			1
		},
		{
			0,
			1,
			2,
			3,
			2,
			1
		},
		{
			0,
			1,
			2,
			3,
			2,
			1
		},
		{
			0,
			0,
			2,
			3,
			3,
			1
		},
		{
			0,
			0,
			2,
			3,
			3,
			1
		},
		{
			0,
			0,
			2,
			3,
			3,
			1
		},
		{
			0,
			0,
			2,
			3,
			3,
			1
		},
		{
			0,
			0,
			2,
			3,
			3,
			1
		},
		{
			0,
			0,
			2,
			3,
			3,
			1
		},
		{
			0,
			0,
			2,
			3,
			3,
			1
		},
		{
			0,
			0,
			2,
			3,
			3,
			1
		},
		{
			0,
			0,
			2,
			3,
			3,
			1
		},
		{
			0,
			0,
			1,
			3,
			3,
			1
		},
		{
			0,
			0,
			1,
			3,
			4,
			1
		},
		{
			0,
			0,
			1,
			3,
			4,
			1
		},
		{
			0,
			0,
			1,
			3,
			4,
			1
		},
		{
			0,
			0,
			1,
			3,
			4,
			1
		},
		{
			0,
			0,
			0,
			3,
			5,
			1
		},
		{
			0,
			0,
			0,
			3,
			5,
			1
		},
		{
			0,
			0,
			0,
			3,
			5,
			1
		}
	};

	/// <summary>
	/// One slot per map file, filled in Init_Board; Add_MapData indexes it directly with the chosen
	/// chunk number.
	/// </summary>
	private LoadInfo[] m_loadinfo;

	public List<game_road> list_road = new List<game_road>();

	private List<game_wall> list_wall = new List<game_wall>();

	public List<game_trap> list_trap = new List<game_trap>();

	public List<game_cannon> list_cannon = new List<game_cannon>();

	public List<game_item> list_item = new List<game_item>();

	private List<game_event> list_event = new List<game_event>();

	/// <summary>
	/// Comma-separated chunk indices for stages 4, 6 and 8, read in Init_Board and indexed by mark
	/// in Add_MapData.
	/// </summary>
	private string[] tutorial_05;

	private string[] tutorial_07;

	private string[] tutorial_09;

	public game_rewardcoin_move gamemove;

	private int _index;

	/// <summary>
	/// Counts Add_MapData calls; odd values take the chunk from a separate range, so those chunks
	/// alternate with the normal picks.
	/// </summary>
	private int mark;

	/// <summary>
	/// Reward bonus distance, RewardState * 200 capped at 2000.
	/// </summary>
	private int mark2;

	public int m_rewardcoin;

	private readonly int m_maplevelDataMaxCnt = 15;

	/// <summary>
	/// Stride between level blocks of map indices in Get_MapIndex: index = level * 50 + type.
	/// </summary>
	private readonly int m_maplevelGapDataCnt = 50;

	public int EndlessState = 1;

	private LoadInfo loadinfo;

	private bool isFirst;

	public bool createmap = true;

	private bool m_ismapAction;

	internal static Vector3 endPosition = new Vector3(11f, 11f, 0f);

	private void Awake()
	{
		// Outside the tutorial scene the frame rate is capped at 45.
		if (Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString())
		{
			Application.targetFrameRate = 45;
		}
	}

	/// <summary>
	/// Chooses the next chunk and loads it. Unity's integer Random.Range excludes its upper bound,
	/// so Range(52, 57) yields 52 to 56.
	/// </summary>
	public void Add_MapData()
	{
		this.mark++;
		if (BaseGame.game_type == GAME_TYPE.ENDLESS)
		{
			if (BaseGame.score_distance < 500f)
			{
				this._index = UnityEngine.Random.Range(0, 21);
				if (this.mark % 2 == 1)
				{
					this._index = UnityEngine.Random.Range(52, 57);
				}
			}
			else if (BaseGame.score_distance < 1000f)
			{
				this._index = UnityEngine.Random.Range(22, 29);
				if (this.mark % 2 == 1)
				{
					this._index = UnityEngine.Random.Range(52, 57);
				}
			}
			else if (BaseGame.score_distance < 2000f)
			{
				this._index = UnityEngine.Random.Range(22, 35);
				if (this.mark % 2 == 1)
				{
					this._index = UnityEngine.Random.Range(52, 57);
				}
			}
			else if (BaseGame.score_distance < 3000f)
			{
				this._index = UnityEngine.Random.Range(29, 42);
				if (this.mark % 2 == 1)
				{
					this._index = UnityEngine.Random.Range(52, 57);
				}
			}
			else if (BaseGame.score_distance < 5000f)
			{
				this._index = UnityEngine.Random.Range(36, 51);
				if (this.mark % 2 == 1)
				{
					this._index = UnityEngine.Random.Range(52, 57);
				}
			}
			else
			{
				this._index = UnityEngine.Random.Range(36, 51);
				if (this.mark % 2 == 1)
				{
					this._index = UnityEngine.Random.Range(58, 63);
				}
			}
			Debug.Log("LoadMap" + this._index);
			// Reward trigger distance is mark2 + 800 * (RewardState + 1): 800 when RewardState is
			// 0, and 200 + 1600 = 1800 when it is 1.
			if (this.RewardState * 200 > 2000)
			{
				this.mark2 = 2000;
			}
			else
			{
				this.mark2 = this.RewardState * 200;
			}
			// A reward run does not start during fever warps, death, or an active reward fever.
			if (BaseGame.score_distance > (float)(this.mark2 + 800 * (this.RewardState + 1)) && !this.gp.m_isRewardFever && BaseGame.chrscript.Chr_State != CHR_STATE.FEVER_WARP1 && BaseGame.chrscript.Chr_State != CHR_STATE.FEVER_WARP2 && BaseGame.chrscript.Chr_State != CHR_STATE.DIE && BaseGame.chrscript.Chr_State != CHR_STATE.DIE_IDLE)
			{
				this.gp.StartReward(19);
				this.reward_hand.SetActive(true);
				this.RewardState++;
				this._index = UnityEngine.Random.Range(64, 71);
				this.gp.LoadUpMap = true;
				this.isFirstCoin = true;
				// Set after the increment, so with RewardState now 1 this gives 1600 + 200 = 1800,
				// the same distance the next trigger check will use.
				BaseGame.MaxRewardDistance = (float)(800 * (this.RewardState + 1) + this.RewardState * 200);
			}
			// While the pet's LoadUpMap flag stays set, every chunk comes from the 64 to 70 range.
			if (this.gp.LoadUpMap)
			{
				this._index = UnityEngine.Random.Range(64, 71);
			}
			// In endless mode a chunk whose file did not load is skipped and nothing is added.
			if (this.createmap && this.m_loadinfo[this._index].isload)
			{
				this.Load_Map(this.m_loadinfo[this._index], false);
			}
		}
		else
		{
			this._index = -1;
			if (this.mark % 2 == 1)
			{
				this._index = UnityEngine.Random.Range(52, 57);
			}
			else
			{
				// Walks the stage's rank_range from the second-to-last entry down to 1 and takes
				// the first threshold the distance has reached; index 0 is left to the fallback
				// below.
				for (int i = SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].rank_range.Length - 2; i > 0; i--)
				{
					if (BaseGame.score_distance >= (float)SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].rank_range[i])
					{
						int pick = UnityEngine.Random.Range(0, SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].rank_map[i].Length);
						this._index = SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].rank_map[i][pick];
						break;
					}
				}
				if (this._index < 0)
				{
					int firstPick = UnityEngine.Random.Range(0, SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].rank_map[0].Length);
					this._index = SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].rank_map[0][firstPick];
				}
			}
			// Tutorial stages replace the pick with the fixed list entry at mark; since mark is
			// incremented first, the first call reads entry 1.
			switch (BaseGame.game_stage)
			{
			case 4:
				this._index = int.Parse(this.tutorial_05[this.mark]);
				break;
			case 6:
				this._index = int.Parse(this.tutorial_07[this.mark]);
				break;
			case 8:
				this._index = int.Parse(this.tutorial_09[this.mark]);
				break;
			}
			if (this.m_loadinfo[this._index].isload)
			{
				this.Load_Map(this.m_loadinfo[this._index], false);
				print("LoadMap" + this._index);
			}
			else
			{
				// An unloaded slot is filled from "map_{level}{type:00}" instead, stored in the
				// slot for the chosen index and then loaded.
				this.m_loadinfo[this._index] = Util_Map.Load_fileData(string.Format("map_{0:0}{1:00}", BaseGame.load_map_level, this.load_map_type), true);
				this.Load_Map(this.m_loadinfo[this._index], false);
			}
		}
	}

	/// <summary>
	/// Places one chunk: finds its right edge, computes a horizontal offset, starts creation of
	/// every entry and moves the load trigger.
	/// </summary>
	private void Load_Map(LoadInfo loadinfo, bool _isFirst)
	{
		this.loadinfo = loadinfo;
		this.isFirst = _isFirst;
		int count = loadinfo.count;
		float maxX = 0f;
		Vector3[] subPositions = null;
		Vector3[] subScales = null;
		for (int i = 0; i < count; i++)
		{
			// Entries at x of 100 or more do not count toward the chunk's right edge.
			if (maxX < loadinfo.pos[i, 0] && loadinfo.pos[i, 0] < 100f)
			{
				maxX = loadinfo.pos[i, 0];
			}
		}
		// Float Random.Range includes both ends, so gap is 2.4 to 2.5; level 0 uses a fixed 1.7.
		float gap = 2.3f + UnityEngine.Random.Range(0.1f, 0.2f);
		if (BaseGame.load_map_level == 0)
		{
			gap = 1.7f;
		}
		float offsetX = 4f + gap;
		// The first chunk sits at its own coordinates and resets the reward distances to start at
		// 0 with a maximum of 800.
		if (this.isFirst)
		{
			offsetX = 0f;
			BaseGame.currentRewardDistance = 0f;
			BaseGame.MaxRewardDistance = 800f;
		}
		else if (offsetX > maxX)
		{
			offsetX = maxX + gap;
		}
		if (this.isFirstCoin)
		{
			offsetX += 6f;
		}
		for (int j = 0; j < count; j++)
		{
			// data[j, 0] is the object kind, data[j, 1] its type and data[j, 2] how many sub-parts
			// it has.
			if (loadinfo.data[j, 2] > 0)
			{
				subPositions = new Vector3[(int)loadinfo.data[j, 2]];
				subScales = new Vector3[(int)loadinfo.data[j, 2]];
				for (int k = 0; k < loadinfo.data[j, 2]; k++)
				{
					subPositions[k] = new Vector3(loadinfo.subpos[j, k, 0], loadinfo.subpos[j, k, 1], loadinfo.subpos[j, k, 2]);
					subScales[k] = new Vector3(loadinfo.subscale[j, k, 0], loadinfo.subscale[j, k, 1], loadinfo.subscale[j, k, 2]);
				}
			}
			base.StartCoroutine(this.Create_GameObject((OBJ_KIND)loadinfo.data[j, 0], loadinfo.data[j, 1], new Vector3(loadinfo.pos[j, 0] + offsetX, loadinfo.pos[j, 1], loadinfo.pos[j, 2]), new Vector3(loadinfo.scale[j, 0], loadinfo.scale[j, 1], loadinfo.scale[j, 2]), subPositions, subScales));
		}
		// The trigger goes at the chunk's right edge, 3 units further while reward fever is on.
		if (this.MapLoad_Collier)
		{
			if (this.gp.m_isRewardFever)
			{
				this.MapLoad_Collier.Set_Position(new Vector3(maxX + offsetX + 3f, 0f, 0f));
			}
			else
			{
				this.MapLoad_Collier.Set_Position(new Vector3(maxX + offsetX, 0f, 0f));
			}
		}
		this.isFirstCoin = false;
	}

	/// <summary>
	/// Sets up one map object, reusing a pooled object when garbagecontrol returns one and
	/// otherwise instantiating the prefab and registering it for movement. DECO entries create
	/// nothing.
	/// </summary>
	public IEnumerator Create_GameObject(OBJ_KIND _sel_kind, int _seltype, Vector3 _pos, Vector3 _scale, Vector3[] _subpos, Vector3[] _subscale)
	{
		if (_sel_kind != OBJ_KIND.DECO)
		{
			GameObject _createobj = BaseGame.garbagecontrol.Request_GameObject(_sel_kind, _scale);
			if (_createobj == null)
			{
				GameObject _gameobj = this.Get_GameObject(_sel_kind, _seltype);
				_createobj = (UnityEngine.Object.Instantiate(_gameobj) as GameObject);
				this.Resist_BoardGameobject(_createobj);
			}
			// Yielding a plain object makes Unity resume the coroutine on the next frame, so
			// positioning happens one frame after the object is obtained.
			yield return _createobj;
			if (_createobj != null)
			{
				Util_Map.Set_GameObject(_createobj, _seltype, _pos, _scale, _subpos, _subscale);
			}
			else
			{
				Debug.LogWarning("NULL Create_GameObject = " + _sel_kind + " SCALE = " + _pos);
			}
		}
	}

	/// <summary>
	/// Same lookup as Create_GameObject but runs at once, reparents under the root for the object's
	/// tag and starts the item through game_item.
	/// </summary>
	public void Create_GameItem(OBJ_KIND _sel_kind, int _seltype, Vector3 _pos, Vector3 _scale, bool isLuckbugCreate)
	{
		GameObject createobj = BaseGame.garbagecontrol.Request_GameObject(_sel_kind, _scale);
		if (createobj == null)
		{
			Debug.Log("_createobj == null");
			GameObject prefab = this.Get_GameObject(_sel_kind, _seltype);
			createobj = (UnityEngine.Object.Instantiate(prefab) as GameObject);
			this.Resist_BoardGameobject(createobj);
		}
		if (createobj != null)
		{
			game_item item = createobj.GetComponent<game_item>();
			createobj.transform.parent = Util_Map.Get_RootTransform(createobj.tag);
			item.Create_ObjectNow((MAPITEM_TYPE)_seltype, _pos, _scale, isLuckbugCreate);
		}
		else
		{
			Debug.LogWarning("NULL Create_GameObject = " + _sel_kind + " SCALE = " + _pos);
		}
	}

	/// <summary>
	/// _seltype indexes the wall, trap and cannon prefab arrays; other kinds have one prefab, and
	/// kinds not listed return null.
	/// </summary>
	private GameObject Get_GameObject(OBJ_KIND _kind, int _seltype)
	{
		switch (_kind)
		{
		case OBJ_KIND.ROAD:
			return this.create_road;
		case OBJ_KIND.WALL:
			return this.create_wall[_seltype];
		case OBJ_KIND.TRAP:
			return this.create_trap[_seltype];
		case OBJ_KIND.CANNON:
			return this.create_cannon[_seltype];
		case OBJ_KIND.ITEM:
			return this.create_item;
		case OBJ_KIND.EVENT:
			return this.create_event;
		default:
			return null;
		}
	}

	public void Local_Start()
	{
		this.Resist_BoardList();
	}

	/// <summary>
	/// Rebuilds all six lists from scratch by finding every scene object carrying one of Util_Map's
	/// object tags.
	/// </summary>
	public void Resist_BoardList()
	{
		this.list_road.Clear();
		this.list_wall.Clear();
		this.list_trap.Clear();
		this.list_cannon.Clear();
		this.list_item.Clear();
		this.list_event.Clear();
		string[] tags = Util_Map.Get_ObjectArrayTag();
		for (int i = 0; i < tags.Length; i++)
		{
			GameObject[] objects = GameObject.FindGameObjectsWithTag(tags[i]);
			foreach (GameObject obj in objects)
			{
				this.Resist_BoardGameobject(obj);
			}
		}
	}

	/// <summary>
	/// Adds the object's game script to the list for its tag so Move_Obejct updates it; objects
	/// with any other tag are ignored.
	/// </summary>
	public void Resist_BoardGameobject(GameObject _gameobject)
	{
		switch (_gameobject.tag)
		{
		case "wall":
			this.list_wall.Add((game_wall)Util_Map.Get_GameScript(_gameobject));
			break;
		case "road":
			this.list_road.Add((game_road)Util_Map.Get_GameScript(_gameobject));
			break;
		case "item":
			this.list_item.Add((game_item)Util_Map.Get_GameScript(_gameobject));
			break;
		case "trap":
			this.list_trap.Add((game_trap)Util_Map.Get_GameScript(_gameobject));
			break;
		case "cannon":
			this.list_cannon.Add((game_cannon)Util_Map.Get_GameScript(_gameobject));
			break;
		case "event":
			this.list_event.Add((game_event)Util_Map.Get_GameScript(_gameobject));
			break;
		}
	}

	/// <summary>
	/// Fills the tutorial lists, optionally reads map files, and outside the tutorial scene clears
	/// the board and loads the first chunk.
	/// </summary>
	public void Init_Board(bool _isloaddata)
	{
		this.tutorial_05 = Text_Game.Get_text(TestType.Levels, "Tutorial_" + string.Format("{0:00}", 5)).Split(new char[]
		{
			','
		});
		this.tutorial_07 = Text_Game.Get_text(TestType.Levels, "Tutorial_" + string.Format("{0:00}", 7)).Split(new char[]
		{
			','
		});
		this.tutorial_09 = Text_Game.Get_text(TestType.Levels, "Tutorial_" + string.Format("{0:00}", 9)).Split(new char[]
		{
			','
		});
		if (_isloaddata)
		{
			// On a new array every slot is still unloaded, so this reads map_000 through map_078.
			this.m_loadinfo = new LoadInfo[79];
			int i = 0;
			while (i < this.m_loadinfo.Length)
			{
				if (!this.m_loadinfo[i].isload)
				{
					this.m_loadinfo[i] = Util_Map.Load_fileData(string.Format("map_{0:000}", i), true);
				}
				i++;
			}
		}
		Util_Map.Init_MapData();
		Util_Game.Set_GameThema();
		if (Application.loadedLevelName != Scene_Type.Game_Tutorial.ToString())
		{
			// A -1 result from Create_MapParent(0) leads to deactivating the pieces under Map_0
			// before the first chunk is placed.
			if (Util_Map.Create_MapParent(0) == -1)
			{
				this.Clear_MapData();
			}
			this.init_MapIndex();
			if (_isloaddata)
			{
				if (BaseGame.game_type == GAME_TYPE.ENDLESS)
				{
					this.EndlessState = 1;
					this.m_rewardcoin = 0;
					// Endless play begins at EndlessState 1; Get_MapIndex returns 0 for any state
					// up to 40, so the first endless chunk is map 0.
					this.Load_Map(this.m_loadinfo[this.Get_MapIndex(this.EndlessState)], true);
				}
				else
				{
					// Stage play starts from a random entry of the stage's lowest rank_map row.
					int pick = UnityEngine.Random.Range(0, SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].rank_map[0].Length);
					int index = SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].rank_map[0][pick];
					this.Load_Map(this.m_loadinfo[index], true);
				}
			}
		}
	}

	private void init_MapIndex()
	{
		BaseGame.load_map_level = 0;
		this.load_map_index = 0;
	}

	/// <summary>
	/// Counts one more map at the current level; once the count passes that level's cell, it
	/// restarts at 1, moves the sky colour on one step and raises the level.
	/// </summary>
	private void Set_MapIndex()
	{
		this.load_map_index++;
		if (BaseGame.game_type == GAME_TYPE.ENDLESS)
		{
			// Example: with cell value 5 the sixth call moves to the next level.
			if (this.load_map_index > this.m_maploaddata2[this.EndlessState, BaseGame.load_map_level])
			{
				this.load_map_index = 1;
				BaseGame.bgcontrol.Set_SkyColor(BaseGame.bgcontrol.Get_SkyIndex() + 1, true);
				BaseGame.load_map_level++;
				// There are six columns, so going past level 5 returns to level 3, and levels 3 to
				// 5 then repeat.
				if (BaseGame.load_map_level > this.m_maploaddata2.GetLength(1) - 1)
				{
					BaseGame.load_map_level = this.m_maploaddata2.GetLength(1) - 3;
				}
			}
		}
		else if (this.load_map_index > this.m_maploaddata2[BaseGame.game_stage, BaseGame.load_map_level])
		{
			this.load_map_index = 1;
			BaseGame.bgcontrol.Set_SkyColor(BaseGame.bgcontrol.Get_SkyIndex() + 1, true);
			BaseGame.load_map_level++;
			if (BaseGame.load_map_level > this.m_maploaddata2.GetLength(1) - 1)
			{
				BaseGame.load_map_level = this.m_maploaddata2.GetLength(1) - 3;
			}
		}
	}

	/// <summary>
	/// Advances the level counters, draws a new load_map_type from 0 to 14 and turns them into a
	/// map index.
	/// </summary>
	private int Get_MapIndex(int _stage)
	{
		if (BaseGame.game_type == GAME_TYPE.ENDLESS)
		{
			this.Set_MapIndex();
			this.load_map_type = Util.Except_Random(0, this.m_maplevelDataMaxCnt, this.load_map_type);
			// States above 40 use level block 5: 5 * 50 + type.
			if (this.EndlessState > 40)
			{
				return 5 * this.m_maplevelGapDataCnt + this.load_map_type;
			}
			return 0 * this.m_maplevelGapDataCnt;
		}
		else
		{
			this.Set_MapIndex();
			this.load_map_type = Util.Except_Random(0, this.m_maplevelDataMaxCnt, this.load_map_type);
			// From stage 5 on the index is level * 50 + type, e.g. level 2 and type 7 give 107.
			if (BaseGame.game_stage >= 5)
			{
				return BaseGame.load_map_level * this.m_maplevelGapDataCnt + this.load_map_type;
			}
			if (BaseGame.game_stage < 2)
			{
				// Stages 0 and 1 draw the type again from 0 to 4 and use only level block 0.
				this.load_map_type = Util.Except_Random(0, 5, this.load_map_type);
				return 0 * this.m_maplevelGapDataCnt + this.load_map_type;
			}
			return 0 * this.m_maplevelGapDataCnt + this.load_map_type;
		}
	}

	/// <summary>
	/// Deactivates every tagged object under the Map_0 root through Clear_GameObject.
	/// </summary>
	public void Clear_MapData()
	{
		GameObject mapRoot = GameObject.Find("Map_" + 0);
		string[] tags = Util_Map.Get_ObjectArrayTag();
		for (int i = 0; i < tags.Length; i++)
		{
			Transform[] children = mapRoot.GetComponentsInChildren<Transform>();
			foreach (Transform child in children)
			{
				if (Util_Map.Get_ObjectTagindex(child.tag) > -1)
				{
					this.Clear_GameObject(child.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Sends a tagged object to its INACTIVE state unless it is already there; untagged objects are
	/// left alone.
	/// </summary>
	public void Clear_GameObject(GameObject _gameobj)
	{
		switch (_gameobj.tag)
		{
		case "road":
		{
			game_road roadScript = _gameobj.GetComponent<game_road>();
			if (roadScript.State != OBJ_STATE.INACTIVE)
			{
				roadScript.Change_State(ROAD_TYPE.ROAD_TYPE_01, OBJ_STATE.INACTIVE);
				return;
			}
			return;
		}
		case "wall":
		{
			game_wall wallScript = _gameobj.GetComponent<game_wall>();
			if (wallScript.State != WALL_STATE.INACTIVE)
			{
				wallScript.Change_State(WALL_STATE.INACTIVE);
				return;
			}
			return;
		}
		case "trap":
		{
			game_trap trapScript = _gameobj.GetComponent<game_trap>();
			if (trapScript.State != TRAP_STATE.INACTIVE)
			{
				trapScript.Change_State(TRAP_TYPE.TRAP_TYPE_01, TRAP_STATE.INACTIVE);
				return;
			}
			return;
		}
		case "cannon":
		{
			game_cannon cannonScript = _gameobj.GetComponent<game_cannon>();
			if (cannonScript.State != CANNON_STATE.INACTIVE)
			{
				cannonScript.Change_State(CANNON_TYPE.CANNON_TYPE_01, CANNON_STATE.INACTIVE);
				return;
			}
			return;
		}
		case "item":
		{
			game_item itemScript = _gameobj.GetComponent<game_item>();
			if (itemScript.State != ITEM_STATE.INACTIVE)
			{
				itemScript.Change_State(ITEM_STATE.INACTIVE);
				return;
			}
			return;
		}
		case "event":
		{
			game_event eventScript = _gameobj.GetComponent<game_event>();
			if (eventScript.State != OBJ_STATE.INACTIVE)
			{
				eventScript.Change_State(EVENT_TYPE.EVENT_TYPE_01, OBJ_STATE.INACTIVE);
				return;
			}
			return;
		}
		}
	}

	/// <summary>
	/// Puts every registered road, wall, event and cannon into its active state and every trap into
	/// INIT; items are not changed.
	/// </summary>
	public void Set_Obejct_Tutorial()
	{
		for (int i = 0; i < this.list_road.Count; i++)
		{
			this.list_road[i].Change_State(OBJ_STATE.ACTIVE);
		}
		for (int j = 0; j < this.list_wall.Count; j++)
		{
			this.list_wall[j].Change_WallState(WALL_STATE.ACTIVE);
		}
		for (int k = 0; k < this.list_event.Count; k++)
		{
			this.list_event[k].Change_State(OBJ_STATE.ACTIVE);
		}
		for (int l = 0; l < this.list_trap.Count; l++)
		{
			this.list_trap[l].Change_State(TRAP_TYPE.TRAP_TYPE_01, TRAP_STATE.INIT);
		}
		for (int m = 0; m < this.list_cannon.Count; m++)
		{
			this.list_cannon[m].Change_State(CANNON_TYPE.CANNON_TYPE_01, CANNON_STATE.ACTIVE);
		}
	}

	/// <summary>
	/// Movement runs in the physics step, is skipped while paused and is turned on or off by
	/// Action_MapMove.
	/// </summary>
	private void FixedUpdate()
	{
		if (BaseGame.isPause)
		{
			return;
		}
		if (this.m_ismapAction)
		{
			this.Move_Obejct();
		}
	}

	public void Action_MapMove(bool _isAction)
	{
		this.m_ismapAction = _isAction;
	}

	/// <summary>
	/// Scrolls every registered object and the load trigger, but only during GAME, GAME_CLEAR or
	/// the tutorial and only while gamespeed is not zero.
	/// </summary>
	private void Move_Obejct()
	{
		if (BaseGame.game_state == GAME_STATE.GAME || BaseGame.game_state == GAME_STATE.GAME_CLEAR || BaseGame.isTutorial)
		{
			if (BaseGame.gamespeed == 0f)
			{
				return;
			}
			int i = 0;
			while (i < this.list_road.Count)
			{
				this.list_road[i].Move_Block();
				i++;
			}
			int j = 0;
			while (j < this.list_wall.Count)
			{
				this.list_wall[j].Move_Block();
				j++;
			}
			int k = 0;
			while (k < this.list_trap.Count)
			{
				this.list_trap[k].Move_Block();
				k++;
			}
			int l = 0;
			while (l < this.list_cannon.Count)
			{
				this.list_cannon[l].Move_Block();
				l++;
			}
			int m = 0;
			while (m < this.list_item.Count)
			{
				// Items are driven through Local_Update rather than Move_Block.
				this.list_item[m].Local_Update();
				m++;
			}
			int n = 0;
			while (n < this.list_event.Count)
			{
				this.list_event[n].Move_Block();
				n++;
			}
			if (this.MapLoad_Collier != null)
			{
				this.MapLoad_Collier.Move_Block();
			}
		}
	}
}
