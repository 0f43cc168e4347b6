/*
 * Builds the per-map scene hierarchy and reads binary level files so that placed objects can be
 * recreated. Init_MapData must run first to allocate root_object. Create_MapParent then makes a
 * map root with one child container per kind tag and stores those containers in root_object.
 * Set_GameObject parents each object under the container matching its tag, then hands its subtype,
 * position and scale to that kind's component. Load_fileData returns the raw per-object arrays
 * that callers feed into Set_GameObject.
 */
using UnityEngine;

public class Util_Map : MonoBehaviour
{
	public static GameObject _Root;
	/// <summary>
	/// Holds the kind containers of the latest Create_MapParent call, indexed in Get_ObjectArrayTag
	/// order; only the first six of its seven slots are filled here.
	/// </summary>
	public static GameObject[] root_object;

	private static System.Collections.Generic.Dictionary<string, int> object_hash;
	private static System.Collections.Generic.Dictionary<string, int> tag_hash;
	
	public static string m_defaultSavePath = "Assets/Resources/map";
	
	
	public static void Init_MapData()
	{
		if(root_object == null)
		{
			root_object = new GameObject[7];
		}
	}
	
	
	/// <summary>
	/// Returns the component matching the object's tag, or null for any other tag, so callers must
	/// cast the result themselves.
	/// </summary>
	public static System.Object Get_GameScript(GameObject _gameobject)
	{
		switch(_gameobject.tag)
		{
		case "wall":
			game_wall gw = _gameobject.GetComponent<game_wall>();
			return gw;
		case "road":
			game_road gr = _gameobject.GetComponent<game_road>();
			return gr;
		case "item":
			game_item gi = _gameobject.GetComponent<game_item>();
			return gi;
		case "trap":
			game_trap gt = _gameobject.GetComponent<game_trap>();
			return gt;
		case "cannon":
			game_cannon gc = _gameobject.GetComponent<game_cannon>();
			return gc;
		case "event":
			game_event ge = _gameobject.GetComponent<game_event>();
			return ge;
		}
		
		return null;
	}
	
	
	
	public static void Set_GameObject(GameObject _gameobject, int _seltype, Vector3 _pos, Vector3 _scale, Vector3[] _subpos, Vector3[] _subscale)
	{
		// Needs Create_MapParent to have filled root_object; an unknown tag makes
		// Get_RootTransform index with -1 and throw.
		_gameobject.transform.parent = Get_RootTransform(_gameobject.tag);
		
		// _seltype is the raw byte from the map file, cast to the enum of the object's kind, so
		// the same number means a different subtype for each tag.
		switch(_gameobject.tag)
		{
		case "wall":
			game_wall gw = _gameobject.GetComponent<game_wall>();
			gw.Create_WallObject(_pos, _scale);
			break;
		case "road":
			game_road gr = _gameobject.GetComponent<game_road>();
			gr.Create_Object((ROAD_TYPE)_seltype, _pos, _scale);
			break;
		case "item":
			game_item gi = _gameobject.GetComponent<game_item>();
			gi.Create_Object((MAPITEM_TYPE)_seltype, _pos, _scale);
			break;
		case "trap":
			game_trap gt = _gameobject.GetComponent<game_trap>();
			// Traps and cannons use the overload with sub positions and scales only when the
			// caller passes them.
			if(_subpos == null)
				gt.Create_Object((TRAP_TYPE)_seltype, _pos, _scale);
			else
				gt.Create_Object((TRAP_TYPE)_seltype, _pos, _scale, _subpos, _subscale);
			break;
		case "cannon":
			game_cannon gc = _gameobject.GetComponent<game_cannon>();
			if(_subpos == null)
				gc.Create_Object((CANNON_TYPE)_seltype, _pos, _scale);
			else
				gc.Create_Object((CANNON_TYPE)_seltype, _pos, _scale, _subpos, _subscale);
			break;
		case "event":
			game_event ge = _gameobject.GetComponent<game_event>();
			ge.Create_Object((EVENT_TYPE)_seltype, _pos, _scale);
			break;
		}
	}

	
	/// <summary>
	/// With _isLocal the name is loaded as a TextAsset from Resources under map/; otherwise the
	/// path is opened directly from disk.
	/// </summary>
	public static LoadInfo Load_fileData(string _filepath, bool _isLocal = false )
	{
		LoadInfo	_loadInfo;
		_loadInfo = new LoadInfo();

		string _loadPath;
		System.IO.BinaryReader _reader;
		_loadPath = ((_isLocal == true) ? string.Format("map/{0}", _filepath) : _filepath);
		
		if(_isLocal == true)
		{
			TextAsset				_data = (TextAsset)Resources.Load(_loadPath, typeof(TextAsset));
			System.IO.MemoryStream	_stream = new System.IO.MemoryStream(_data.bytes);
			_reader = new System.IO.BinaryReader(_stream);
		}
		else
		{
			System.IO.FileStream _stream = System.IO.File.Open(_loadPath, System.IO.FileMode.Open);
			_reader = new System.IO.BinaryReader(_stream);
		}


		// The layout is a 16-bit object count, then per object 3 bytes, 3 position floats, 3 scale
		// floats, and as many sub position and sub scale triples as its third byte says. A record
		// whose third byte is 2 takes 3 + 12 + 12 + 2 × 24 = 75 bytes.
		int _loadObjectCnt = _reader.ReadInt16();
		byte[,] _mapdata = new byte[_loadObjectCnt,3];
		float[,] _pos = new float[_loadObjectCnt,3];
		float[,] _scale = new float[_loadObjectCnt,3];
		float[,,] _subpos = new float[_loadObjectCnt,3,3];
		float[,,] _subscale = new float[_loadObjectCnt,3,3];

		
		// A read that runs past the end of the data gives back the info unloaded: isload false,
		// count 0.
		try
		{
			for(int i=0; i<_loadObjectCnt; i++)
			{
				for(int j=0; j<_mapdata.GetLength(1); j++)
				{
					_mapdata[i,j] = _reader.ReadByte();
				}

				for(int j=0; j<_pos.GetLength(1); j++)
				{
					_pos[i,j] = _reader.ReadSingle();
				}

				for(int j=0; j<_scale.GetLength(1); j++)
				{
					_scale[i,j] = _reader.ReadSingle();
				}

				for(int j=0; j<_mapdata[i,2]; j++)
				{
					for(int _len=0; _len<_subpos.GetLength(2); _len++)
					{
						_subpos[i,j,_len] = _reader.ReadSingle();
					}

					for(int _len=0; _len<_subscale.GetLength(2); _len++)
					{
						_subscale[i,j,_len] = _reader.ReadSingle();
					}
				}
			}
		}
		catch
		{
			_reader.Close();
			return _loadInfo;
		}

		_reader.Close();

		_loadInfo.count = _loadObjectCnt;
		_loadInfo.data = _mapdata;
		_loadInfo.pos = _pos;
		_loadInfo.scale = _scale;
		_loadInfo.subpos = _subpos;
		_loadInfo.subscale = _subscale;
		_loadInfo.isload = true;
		return _loadInfo;
	}
	
	
	
	
	
	
	/// <summary>
	/// Fixes the order of the kind containers; this index is shared by root_object,
	/// Get_RootTransform and Get_ObjectTagindex.
	/// </summary>
	public static string[] Get_ObjectArrayTag()
	{
		string[] tokenize = { "road", "wall", "trap", "cannon", "item", "event" };
		return tokenize;
	}
	
	
	
	
	
	
	/// <summary>
	/// Returns the next index to use: 0 builds Map_0 with road_0 through event_0 and returns 1. If
	/// a Map_n object already exists, nothing is built and -1 comes back.
	/// </summary>
	public static int Create_MapParent(int _createIndex)
	{
		if(GameObject.Find("Map_"+_createIndex) == null)
		{
			_Root =	new GameObject("Map_"+_createIndex);
			
			string[] Tags = Util_Map.Get_ObjectArrayTag();
			GameObject[] objects = new GameObject[Tags.Length];
			for(int i=0; i<objects.Length; i++)
			{
				objects[i] =	new GameObject(Tags[i]+"_"+_createIndex);
				objects[i].transform.parent = _Root.transform;
				
				Util_Map.Set_ObjectRoot(objects, i);
			}
			
			return _createIndex + 1;
		}
		
		return -1;
	}
	
	
	
	public static void Set_ObjectRoot(GameObject[] _obj, int _index)
	{
		root_object[_index] = _obj[_index];
	}
	

	public static Transform Get_RootTransform(string _tag)
	{
		string[] tags = Get_ObjectArrayTag();
		int _index = System.Array.IndexOf(tags, _tag);
		
		return root_object[_index].transform;
	}
	
	
	
	
	/// <summary>
	/// Does the same lookup as Get_RootTransform but returns -1 for an unknown tag instead of
	/// indexing with it.
	/// </summary>
	public static int Get_ObjectTagindex(string _tag)
	{
		string[] tags = Get_ObjectArrayTag();
		
		for(int i=0; i<tags.Length; ++i)
		{
			if(_tag.Equals(tags[i]))
			{
				return i;
			}
		}
		
		return -1;
	}

}
