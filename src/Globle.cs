/*
 * Holds program-wide static state: the server URL, the user info, the device identifier, a
 * Unix-time helper, the daily-mission counters, and tutorial and fight-house flags.
 */
using System;
using UnityEngine;

public class Globle
{
    public static string Url = "http://203.0.113.18:8080/";

    public static UserInfo User_Info = new UserInfo();

    public static long StartTime;
    /// <summary>
    /// Read once, when the class is first used.
    /// </summary>
    public static string Mac = SystemInfo.deviceUniqueIdentifier;
    public static RankFriendInfo otherUser;
    public static long NowTime()
    {
        // Whole seconds since 1970-01-01 UTC. Convert.ToInt64 rounds the fractional seconds to the
        // nearest value (ties to even) rather than truncating them.
        return Convert.ToInt64((System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
    }

    public static bool is_tourist = false;//当前用户是否为游客

    public static bool Mail_Is = false;

    #region 每日任务
    /// <summary>
    /// 48 counters indexed by MISSION_COUNT. GameResult adds to them after each run, and
    /// ClearMission zeroes them.
    /// </summary>
    public static float[] MissionCount = new float[48];
    public static string MissionID;
    public static string MissionContent;

    /// <summary>
    /// Every platform branch returns Application.persistentDataPath.
    /// </summary>
    public static string WriteablePath
    {
        get
        {
            string path = null;
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    path = Application.persistentDataPath;
                    break;
                case RuntimePlatform.Android:
                    path = Application.persistentDataPath;
                    break;
                default:
                    path = Application.persistentDataPath;
                    break;
            }
            return path;
        }
    }

    #endregion
    public static void ClearMission()
    {
        for (int i = 0; i < MissionCount.Length; i++)
        {
            MissionCount[i] = 0;
        }
    }
    public static int TutorialRate=0;//教学用，用哪张

    public static int FightID = 0;//fighthouse宠物ID
    public static bool isFightHouse = false;

}
