/*
 * Keeps the player's UserData as an encrypted XML file (GameData.dat) in Globle.WriteablePath,
 * the twin of SaveLoad_Other. A first run, or a file that can't be read, starts a new save: the
 * first character and pet owned at level 1 (the others at level 0), stamina full, sound and effects
 * on, the stage map table and missions, and the achievements of the text asset data/mission (one a
 * line, ID = line number: kind,goal,award item,award count,name,describe). The achievements'
 * unsaved fields (their type and class) are set again on every load.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Security.Cryptography;

class SaveLoad
{
    private DESCryptoServiceProvider mCryptoProvider;
    private string fileTotalPath;
    private UserData userData;
    private static XmlSerializer serializer = new XmlSerializer(typeof(UserData));

    private readonly string SECRET_KEY = "CHANGEME";

    public SaveLoad()
    {
        fileTotalPath = Globle.WriteablePath + "/GameData.dat";
        userData = new UserData();

        mCryptoProvider = new DESCryptoServiceProvider();
        mCryptoProvider.Key = Encoding.ASCII.GetBytes(SECRET_KEY);
        mCryptoProvider.IV = Encoding.ASCII.GetBytes(SECRET_KEY);
    }

    private static SaveLoad _instance = null;
    public static SaveLoad instance {
        get {
            if (_instance == null) {
                _instance = new SaveLoad();
                _instance.Load_data();
            }
            return _instance;
        }
    }

    public UserData Get_Data()
    {
        return userData;
    }

    public UserInfo Get_UserInfo()
    {
        return userData.userinfo;
    }

    // Only the identity that the login answers is taken; coins and stamina stay as saved.
    public void setUser_Info(UserInfo _info)
    {
        userData.userinfo.userid = _info.userid;
        userData.userinfo.username = _info.username;
        userData.userinfo.nickname = _info.nickname;
    }

    public Weekms_Info Get_WeekInfo(int _index)
    {
        return userData.weekms[_index];
    }

    private void Init()
    {
        userData = new UserData();

        for (int i = 0; i < userData.pc_chrinfo.Length; i++)
            userData.pc_chrinfo[i] = new Chr_Info() { level = BaseGame.special_num };
        userData.pc_chrinfo[0].level = 1 + BaseGame.special_num;

        for (int i = 0; i < userData.pet_unlock.Length; i++)
            userData.pet_unlock[i] = -1;
        userData.pet_unlock[0] = 1 + BaseGame.special_num;

        // Stage runs pick their map pieces by distance, in the bands that endless runs use.
        int[] rank_range = { 0, 500, 1000, 2000, 3000, 5000, int.MaxValue };
        int[][] rank_map = { Maps(0, 21), Maps(22, 29), Maps(22, 35), Maps(29, 42), Maps(36, 51), Maps(36, 51) };
        // Each stage's two missions (type, goal, reward item, reward count) are those its result states:
        // mission[0] the level row's GameMission and TypeNumber (star 3), mission[1] its Score (star 2).
        for (int i = 0; i < userData.stage_data.Length; i++)
        {
            LevelData level = Util.GetLevesData(i);
            userData.stage_data[i] = new Stage_Info() { rank_range = rank_range, rank_map = rank_map,
                data = new int[] { level.GameMission, level.TypeNumber, 0, 0, (int)MISSION_TYPE.S_SCORE, level.Score, 0, 0 } };
        }

        for (int i = 0; i < userData.tuto_data.Length; i++)
            userData.tuto_data[i] = new Tuto_Info() { id = i };

        for (int i = 0; i < userData.weekms.Length; i++)
            userData.weekms[i] = new Weekms_Info();

        for (int i = 0; i < userData.option.Length; i++)
            userData.option[i] = true;

        userData.userinfo.Joom = userData.UpperLimit;
        userData.endTime = Globle.NowTime();

        TextAsset file = Resources.Load<TextAsset>("data/mission");
        string[] lines = file.text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < userData.pc_mission.Length; i++)
        {
            string[] f = lines[i].Split(',');
            MissionAward award = new MissionAward();
            award.AwardType = (SHOP_ITEM)Enum.Parse(typeof(SHOP_ITEM), f[2].Trim());
            award.AwardNumber = int.Parse(f[3]);
            Mission mission = new Mission();
            mission.ID = i + 1;
            mission.Mission_kind = int.Parse(f[0]);
            mission.AllProgessOne = int.Parse(f[1]);
            mission.Mission_Award = new System.Collections.Generic.List<MissionAward>() { award };
            mission.Name = f[4].Trim();
            mission.Describe = f[5].Trim();
            userData.pc_mission[i] = mission;
        }
        Set_MissionType();
    }

    private static int[] Maps(int _start, int _end)
    {
        int[] maps = new int[_end - _start];
        for (int i = 0; i < maps.Length; i++)
            maps[i] = _start + i;
        return maps;
    }

    // Mission_Type and Mission_Class are internal, so the XML file does not keep them.
    private void Set_MissionType()
    {
        foreach (Mission mission in userData.pc_mission)
        {
            mission.Mission_Type = MissionType.week;
            mission.Mission_Class = mission.Mission_kind;
        }
    }

    public void Save_Data()
    {
        using (FileStream f = File.Open(fileTotalPath, FileMode.Create, FileAccess.Write, FileShare.None))
        using (CryptoStream cs = new CryptoStream(f, mCryptoProvider.CreateEncryptor(), CryptoStreamMode.Write))
        using (StreamWriter sw = new StreamWriter(cs, Encoding.UTF8))
        {
            XmlSerializerNamespaces nameSpace = new XmlSerializerNamespaces();
            nameSpace.Add(string.Empty, string.Empty);
            serializer.Serialize(sw, userData, nameSpace);
        }
    }

    public void Load_data()
    {
        UserData _loaded = null;
        if (File.Exists(fileTotalPath))
        {
            try
            {
                using (FileStream s = File.Open(fileTotalPath, FileMode.Open))
                using (CryptoStream cs = new CryptoStream(s, mCryptoProvider.CreateDecryptor(), CryptoStreamMode.Read))
                using (StreamReader sr = new StreamReader(cs, Encoding.UTF8))
                {
                    _loaded = (UserData)serializer.Deserialize(sr);
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning(e.ToString());
            }
        }
        if (_loaded != null)
        {
            userData = _loaded;
            Set_MissionType();
        }
        else
        {
            Init();
            Save_Data();
        }
    }
}
