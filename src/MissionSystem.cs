/*
 * Declares the data types for missions. MissionAward pairs a reward item with an amount. Mission
 * is a property bag for one mission's class, kind, claimed flag, type, state, id, texts, two
 * progress counters with their targets, reward list, link and award value. Each property only
 * reads or writes its private backing field, with no checks. MissionSystem is an empty component.
 */
using UnityEngine;
using System.Collections.Generic;

public struct MissionAward
{
    SHOP_ITEM awardType;
    public SHOP_ITEM AwardType
    {
        get { return awardType; }
        set { awardType = value; }
    }

    int awardNumber;
    public int AwardNumber
    {
        get { return awardNumber; }
        set { awardNumber = value; }
    }
}

[System.Serializable]
public class Mission
{

    int mission_Class;//任务分类（副线等）
    /// <summary>
    /// Mission_Item switches on this value to decide which panels a click on the row messages.
    /// </summary>
    internal int Mission_Class
    {
        get { return mission_Class; }
        set { mission_Class = value; }
    }

    int mission_kind;
    public int Mission_kind
    {
        get { return mission_kind; }
        set { mission_kind = value; }
    }

    /// <summary>
    /// Mission_Item reads this flag to choose between showing the mission as claimed and enabling
    /// its claim button.
    /// </summary>
    bool already;
    public bool Already
    {
        get { return already; }
        set { already = value; }
    }

    MissionType mission_Type;
    internal MissionType Mission_Type
    {
        get { return mission_Type; }
        set { mission_Type = value; }
    }

    MissionState mission_State;
    internal MissionState Mission_State
    {
        get { return mission_State; }
        set { mission_State = value; }
    }

    int iD;
    public int ID
    {
        get { return iD; }
        set { iD = value; }
    }

    string name;
    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    /// <summary>
    /// Mission_Item compares ProgessOne against this target for display; it does not read the
    /// second counter pair.
    /// </summary>
    int allProgessOne;
    public int AllProgessOne
    {
        get { return allProgessOne; }
        set { allProgessOne = value; }
    }

    int progessOne;
    public int ProgessOne
    {
        get { return progessOne; }
        set { progessOne = value; }
    }

    int allProgessTwo;
    public int AllProgessTwo
    {
        get { return allProgessTwo; }
        set { allProgessTwo = value; }
    }

    int progessTwo;
    public int ProgessTwo
    {
        get { return progessTwo; }
        set { progessTwo = value; }
    }

    string describe;
    public string Describe
    {
        get { return describe; }
        set { describe = value; }
    }

    List<MissionAward> mission_Award;
    public List<MissionAward> Mission_Award
    {
        get { return mission_Award; }
        set { mission_Award = value; }
    }

    string url;
    public string Url
    {
        get { return url; }
        set { url = value; }
    }

    int award;
    public int Award
    {
        get { return award; }
        set { award = value; }
    }
}
public class MissionSystem : MonoBehaviour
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
