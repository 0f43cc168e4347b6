/*
 * Defines the Missions struct and an empty GameMission component. Missions is a value type holding
 * a mission's state, type, goal, reward item and count, plus three UI widget references.
 */
using UnityEngine;

//新任务系统
public struct Missions
{
    public MISSION_STATE state;
    public MISSION_TYPE type;
    public float type_goal;
    public SHOP_ITEM item;
    public int item_count;
    public UILabel title;
    public UILabel label;
    public UISprite mark;

    public void init() {
        state = MISSION_STATE.NULL;
        type = MISSION_TYPE.S_NULL;
        type_goal = 0;
        item = SHOP_ITEM.NULL;
        item_count = 0;
    }

    /// <summary>
    /// Calls init first, then overwrites all four data fields; the three UI references are never
    /// touched.
    /// </summary>
    public void Set_Data(MISSION_TYPE _type, float _goal, SHOP_ITEM _item, int _count) {
        init();
        type = _type;
        type_goal = _goal;
        item = _item;
        item_count = _count;
    }
}

public class GameMission : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
