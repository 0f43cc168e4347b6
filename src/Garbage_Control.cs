/*
 * Pools level pieces by tag so the map can take and return objects. Local_Start fills six lists
 * from the tags of this object's child transforms. Request_GameObject hands out the oldest pooled
 * object of a kind, and Recive_GameObject puts one back at the end of its list and moves it aside.
 * Local_Start must run before any request; until then every list is empty and requests return
 * null.
 */
using UnityEngine;
using System.Collections.Generic;
/*************************************************
 * 기존 모델 재사용 스크립트
 ************************************************/
public class Garbage_Control : MonoBehaviour
{
    /// <summary>
    /// The six lists are the pools. They are filled in Local_Start, shared by request and return,
    /// and hidden from the Inspector.
    /// </summary>
    [HideInInspector]
    public List<GameObject> list_road = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> list_item = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> list_wall = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> list_trap = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> list_cannon = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> list_event = new List<GameObject>();

    #region local
    /// <summary>
    /// Scratch result for Request_GameObject, overwritten on each call.
    /// </summary>
    private GameObject _return;
    private int _index;
    #endregion
    #region public
    /// <summary>
    /// 시작
    /// </summary>
    public void Local_Start()
    {
        //하위 오브젝트 받아오기
        Transform[] parts = base.gameObject.GetComponentsInChildren<Transform>();
        // GetComponentsInChildren also returns this object's own transform, so the root joins a
        // list if it carries one of the six tags; other tags are ignored.
        foreach (Transform part in parts)
        {
            switch (part.tag)
            {
                case "road":
                    list_road.Add(part.gameObject); 
                    break;
                case "item":
                    list_item.Add(part.gameObject); 
                    break;
                case "wall":
                    list_wall.Add(part.gameObject); 
                    break;
                case "trap":
                    list_trap.Add(part.gameObject); 
                    break;
                case "cannon":
                    list_cannon.Add(part.gameObject); 
                    break;
                case "event":
                    list_event.Add(part.gameObject); 
                    break;
            }
        }
    }
    /// <summary>
    /// 제너레이해닫 요청
    /// </summary>
    /// <param name="_objkind"></param>
    /// <param name="_scale"></param>
    /// <returns></returns>
    public GameObject Request_GameObject(OBJ_KIND _objkind, Vector3 _scale)
    {
        // Takes from the front, while returns go to the back, so objects come out in the order
        // they were added. An empty list or a kind with no case gives null.
        _return = null;
        switch (_objkind)
        {
            case OBJ_KIND.ROAD:
                if (list_road.Count > 0)
                {
                    _return = list_road[0];
                    list_road.RemoveAt(0);
                }                
                 break;
            case OBJ_KIND.WALL:
                 if (list_wall.Count > 0)
                 {
                     _return = list_wall[0];
                     list_wall.RemoveAt(0);
                 }                
                 break;
            case OBJ_KIND.TRAP:
                if (list_trap.Count > 0)
                 {
                     _return = list_trap[0];
                     list_trap.RemoveAt(0);
                 }                
                 break;
            case OBJ_KIND.CANNON:
                 if (list_cannon.Count > 0)
                 {
                     _return = list_cannon[0];
                     list_cannon.RemoveAt(0);
                 }
                 break;
            case OBJ_KIND.ITEM:
                if (list_item.Count > 0)
                {
                    _return = list_item[0];
                    list_item.RemoveAt(0);
                }
                break;
            case OBJ_KIND.EVENT:
                if (list_event.Count > 0)
                {
                    _return = list_event[0];
                    list_event.RemoveAt(0);
                }
                break;
        }

        return _return;
    }
    private int Update_objcnt(int _value)
    {
        // Wrapping counter: 99 gives 100, and 100 gives 0.
        if (_value + 1 > 100)
            return 0;
        else
            return _value + 1;
    }
    /// <summary>
    /// 오브젝트 반납
    /// </summary>
    /// <param name="_gameobj"></param>
    /// <param name="_scale"></param>
    public void Recive_GameObject(GameObject _gameobj, Vector3 _scale)
    {
        _index = Util_Map.Get_ObjectTagindex(_gameobj.tag);
               
        switch (_gameobj.tag)
        {
            case "road":
                 list_road.Add(_gameobj);
                 break;
            case "wall":
                 list_wall.Add(_gameobj);
                 break;
            case "trap":
                list_trap.Add(_gameobj);
                 break;
            case "cannon":
                list_cannon.Add(_gameobj);
                break;
            case "item":
                list_item.Add(_gameobj);
                break;
            case "event":
                list_event.Add(_gameobj);
                break;
        }
        // Every returned object is moved to local position (-10, 0, 0), even if its tag matched no
        // list.
        _gameobj.transform.localPosition = new Vector3(-10f,0f,0f);
    }
    #endregion

}
