/*
 * Looks up localized strings in text resources, one LanguagePack per TestType value, and builds
 * item, pet and mission texts from them. Packs sit in a static array indexed by TestType and load
 * lazily. Each Get_text variant calls Init_text when its slot is empty or not flagged as loaded,
 * and Init_text loads the resource named after the type and the current language, both
 * lower-cased, through _LoadToPack. The item helpers map numeric shop codes to Shop-pack keys by
 * switch and return a fixed marker for unlisted codes. The mission helpers turn enum values into
 * an index into a keyed list and pass the result through string.Format.
 */
using UnityEngine;
using System;
using System.IO;

public class Text_Game
{
    /// <summary>
    /// One slot per TestType value, sized by TestType.Total; a null slot means that pack has not
    /// been loaded.
    /// </summary>
    public static LanguagePack[] text;
    /// <summary>
    /// Part of every resource name, so a change affects only packs loaded afterwards. Packs already
    /// loaded keep their language until Clear_text empties their slot.
    /// </summary>
    public static LanguaeType langeage_type = LanguaeType.CHN;

    /// <summary>
    /// For example, TestType.Shop with language CHN loads the resource "text/shop_chn". A failed
    /// load stores null in the slot.
    /// </summary>
    public static void Init_text(TestType _type)
    {
        if (text == null) { text = new LanguagePack[(int)TestType.Total]; }
        if (text[(int)_type] == null ) { text[(int)_type] = _LoadToPack(string.Format("{0}_{1}", _type.ToString().ToLower(), langeage_type.ToString().ToLower()) ); }
        else if(!text[(int)_type].PackLoaded)
        {
         text[(int)_type] = _LoadToPack(string.Format("{0}_{1}", _type.ToString().ToLower(), langeage_type.ToString().ToLower()));   
        }
    }
    /// <summary>
    /// Empties one slot so the next lookup reloads it from the resource, for example after
    /// langeage_type changes. It calls Clear on the slot first, so the array and the pack must
    /// already exist.
    /// </summary>
    public static void Clear_text(TestType _type)
    {
        text[(int)_type].Clear();
        text[(int)_type] = null;
    }

    /// <summary>
    /// Returns the entry at position _index in the list stored under key, after making sure the
    /// pack for _type is loaded.
    /// </summary>
    public static string Get_text(TestType _type, string key , int _index)
    {
        if (text == null  || text[(int)_type] == null || !text[(int)_type].PackLoaded)
        {
            Init_text(_type);
        }
        return text[(int)_type].GetString(key, _index);
    }
    /// <summary>
    /// Same as the indexed overload with index 0, the first value stored under key.
    /// </summary>
    public static string Get_text(TestType _type, string key)
    {
        if (text == null  || text[(int)_type] == null || !text[(int)_type].PackLoaded)
        {
            Init_text(_type);
        }
        return text[(int)_type].GetString(key, 0);
    }

    /// <summary>
    /// Uses the same load check as Get_text, then lets the pack choose a string through
    /// GetRandomString.
    /// </summary>
    public static string Get_Random_text(TestType _type)
    {
        if (text == null  || text[(int)_type] == null  || !text[(int)_type].PackLoaded)
        {
            Init_text(_type);
        }
        return text[(int)_type].GetRandomString();
    }

    /// <summary>
    /// Util.Index_Mission turns the enum into a position in the MISSION_TITLE_000 list.
    /// </summary>
    public static string Get_MissionTitle(MISSION_TYPE _type)
    {
        int _index = Util.Index_Mission(_type);
        return Get_text(TestType.Mission, "MISSION_TITLE_000", _index);
    }
    /// <summary>
    /// Util.Index_WeekMission turns the enum into a position in the WEEK_TITLE_000 list.
    /// </summary>
    public static string Get_WeekMissionTitle(WEEKMISSION_TYPE _type)
    {
        int _index = Util.Index_WeekMission(_type);
        return Get_text(TestType.Mission, "WEEK_TITLE_000", _index);
    }
    /// <summary>
    /// This overload takes a raw index and reads WEEK_NAME_000, not the WEEK_TITLE_000 list that
    /// the enum overload reads.
    /// </summary>
    public static string Get_WeekMissionTitle(int _index)
    {
        return Get_text(TestType.Mission, "WEEK_NAME_000", _index);
    }
    /// <summary>
    /// The int is cast to WEEKMISSION_TYPE and mapped to an index. The WEEK_SUB_000 entry at that
    /// index is used as a format string, with {0} receiving the week mission title and {1}
    /// receiving _cnt.
    /// </summary>
    public static string Get_WeekMissionSub(int _index, int _cnt)
    {
        int _idx = Util.Index_WeekMission((WEEKMISSION_TYPE)_index);
        return string.Format( Get_text(TestType.Mission, "WEEK_SUB_000", _idx) , Get_WeekMissionTitle((WEEKMISSION_TYPE)_index) ,_cnt);
    }
    /// <summary>
    /// Same pattern for MISSION_TYPE: {0} gets the mission title and {1} the float count, which
    /// prints with default float formatting unless the entry supplies a format.
    /// </summary>
    public static string Get_MissionTextSub(int _index, float _cnt)
    {
        int _idx = Util.Index_Mission((MISSION_TYPE)_index);
        return string.Format(Get_text(TestType.Mission, "MISSION_SUB_000", _idx), Get_MissionTitle((MISSION_TYPE)_index) , _cnt);
    }
    /// <summary>
    /// Maps a shop item code to its description key. Codes 1–3 and 100, 200 and 300 share three
    /// base keys. 101–106, 201–206 and 301–306 select numbered variants _2 to _7. 400–403, 500–503,
    /// 510–515, 600–604 and 700–706 each have their own key.
    /// </summary>
    public static string Get_ItemSub(int _index)
    {
        // Returned unchanged for any code with no case below.
        string _str = "ERROR";
        switch (_index)
        {
            case 1:
                _str = Get_text(TestType.Shop, "ITEM_SUB_COIN");
                break;
            case 2:
                _str = Get_text(TestType.Shop, "ITEM_SUB_DRAGONBALL");
                break;
            case 3:
                _str = Get_text(TestType.Shop, "ITEM_SUB_JOOMUCK");
                break;


            // These codes reuse the keys of codes 1 to 3: 200 matches 1, 100 matches 2 and 300
            // matches 3.
            case 200:
                _str = Get_text(TestType.Shop, "ITEM_SUB_COIN");
                break;
            case 100:
                _str = Get_text(TestType.Shop, "ITEM_SUB_DRAGONBALL");
                break;
            case 300:
                _str = Get_text(TestType.Shop, "ITEM_SUB_JOOMUCK");
                break;

            ///////////////////// -- 코인
            case 201:
                // In each numbered block the suffix is the code's last digit plus one, so 201
                // gives _2 and 206 gives _7.
                _str = Get_text(TestType.Shop, "ITEM_SUB_COIN_2");
                break;
            case 202:
                _str = Get_text(TestType.Shop, "ITEM_SUB_COIN_3");
                break;
            case 203:
                _str = Get_text(TestType.Shop, "ITEM_SUB_COIN_4");
                break;
            case 204:
                _str = Get_text(TestType.Shop, "ITEM_SUB_COIN_5");
                break;
            case 205:
                _str = Get_text(TestType.Shop, "ITEM_SUB_COIN_6");
                break;
            case 206:
                _str = Get_text(TestType.Shop, "ITEM_SUB_COIN_7");
                break;
            /////////////////////

            /////////////////////
            case 101:
                _str = Get_text(TestType.Shop, "ITEM_SUB_DRAGONBALL_2");
                break;
            case 102:
                _str = Get_text(TestType.Shop, "ITEM_SUB_DRAGONBALL_3");
                break;
            case 103:
                _str = Get_text(TestType.Shop, "ITEM_SUB_DRAGONBALL_4");
                break;
            case 104:
                _str = Get_text(TestType.Shop, "ITEM_SUB_DRAGONBALL_5");
                break;
            case 105:
                _str = Get_text(TestType.Shop, "ITEM_SUB_DRAGONBALL_6");
                break;
            case 106:
                _str = Get_text(TestType.Shop, "ITEM_SUB_DRAGONBALL_7");
                break;
            /////////////////////

            /////////////////////
            case 301:
                _str = Get_text(TestType.Shop, "ITEM_SUB_JOOMUCK_2");
                break;
            case 302:
                _str = Get_text(TestType.Shop, "ITEM_SUB_JOOMUCK_3");
                break;
            case 303:
                _str = Get_text(TestType.Shop, "ITEM_SUB_JOOMUCK_4");
                break;
            case 304:
                _str = Get_text(TestType.Shop, "ITEM_SUB_JOOMUCK_5");
                break;
            case 305:
                _str = Get_text(TestType.Shop, "ITEM_SUB_JOOMUCK_6");
                break;
            case 306:
                _str = Get_text(TestType.Shop, "ITEM_SUB_JOOMUCK_7");
                break;
            /////////////////////

            case 500:
                _str = Get_text(TestType.Shop, "ITEM_SUB_ITEM_FACE");
                break;
            case 501:
                _str = Get_text(TestType.Shop, "ITEM_SUB_ITEM_TAIL");
                break;
            case 502:
                _str = Get_text(TestType.Shop, "ITEM_SUB_ITEM_GLOVE");
                break;
            case 503:
                _str = Get_text(TestType.Shop, "ITEM_SUB_ITEM_SHOES");
                break;
            case 400:
                _str = Get_text(TestType.Shop, "ITEM_SUB_SKILL_1");
                break;
            case 401:
                _str = Get_text(TestType.Shop, "ITEM_SUB_SKILL_2");
                break;
            case 402:
                _str = Get_text(TestType.Shop, "ITEM_SUB_SKILL_3");
                break;
            case 403:
                _str = Get_text(TestType.Shop, "ITEM_SUB_SKILL_4");
                break;

            case 510:
                _str = Get_text(TestType.Shop, "ITEM_SUB_ITEM_ITEM_10");
                break;
            case 511:
                _str = Get_text(TestType.Shop, "ITEM_SUB_ITEM_ITEM_11");
                break;
            case 512:
                _str = Get_text(TestType.Shop, "ITEM_SUB_ITEM_ITEM_12");
                break;
            case 513:
                _str = Get_text(TestType.Shop, "ITEM_SUB_ITEM_ITEM_13");
                break;
            case 514:
                _str = Get_text(TestType.Shop, "ITEM_SUB_ITEM_ITEM_14");
                break;
            case 515:
                _str = Get_text(TestType.Shop, "ITEM_SUB_ITEM_ITEM_15");
                break;

            case 600:
                _str = Get_text(TestType.Shop, "ITEM_SUB_CHR_0");
                break;
            case 601:
                _str = Get_text(TestType.Shop, "ITEM_SUB_CHR_1");
                break;
            case 602:
                _str = Get_text(TestType.Shop, "ITEM_SUB_CHR_2");
                break;
            case 603:
                _str = Get_text(TestType.Shop, "ITEM_SUB_CHR_3");
                break;
            case 604:
                _str = Get_text(TestType.Shop, "ITEM_SUB_CHR_4");
                break;

            // 700 and 701 use the same keys as Get_ItemDecoExplain. 702–706 read
            // ITEM_DECOPET_PET_2 to _6, while that method reads ITEM_DECOPET_2 to _6.
            case 700:
                _str = Get_text(TestType.Shop, "ITEM_DECOPET_CLOUD");
                break;
            case 701:
                _str = Get_text(TestType.Shop, "ITEM_DECOPET_HAK");
                break;
            case 702:
                _str = Get_text(TestType.Shop, "ITEM_DECOPET_PET_2");
                break;
            case 703:
                _str = Get_text(TestType.Shop, "ITEM_DECOPET_PET_3");
                break;
            case 704:
                _str = Get_text(TestType.Shop, "ITEM_DECOPET_PET_4");
                break;
            case 705:
                _str = Get_text(TestType.Shop, "ITEM_DECOPET_PET_5");
                break;
            case 706:
                _str = Get_text(TestType.Shop, "ITEM_DECOPET_PET_6");
                break;
        }
        return _str;
    }
    /// <summary>
    /// Longer explanation keys for equipment, skill, character and pet codes. Codes 1–3, 100–306
    /// and 510–515 have no case here and yield "ERROR".
    /// </summary>
    public static string Get_ItemDecoExplain(int _index)
    {
        string _str = "ERROR";
        switch(_index)
        {
            case 500:
                _str = Get_text(TestType.Shop, "ITEM_DECOITEM_FACE");
                break;
            case 501:
                _str = Get_text(TestType.Shop, "ITEM_DECOITEM_TAIL");
                break;
            case 502:
                _str = Get_text(TestType.Shop, "ITEM_DECOITEM_GLOVE");
                break;
            case 503:
                _str = Get_text(TestType.Shop, "ITEM_DECOITEM_SHOES");
                break;
            case 400:
                _str = Get_text(TestType.Shop, "ITEM_DECOSKILL_1");
                break;
            case 401:
                _str = Get_text(TestType.Shop, "ITEM_DECOSKILL_2");
                break;
            case 402:
                _str = Get_text(TestType.Shop, "ITEM_DECOSKILL_3");
                break;
            case 403:
                _str = Get_text(TestType.Shop, "ITEM_DECOSKILL_4");
                break;
            case 600:
                _str = Get_text(TestType.Shop, "ITEM_DECOCHR_0");
                break;
            case 601:
                _str = Get_text(TestType.Shop, "ITEM_DECOCHR_1");
                break;
            case 602:
                _str = Get_text(TestType.Shop, "ITEM_DECOCHR_2");
                break;
            case 603:
                _str = Get_text(TestType.Shop, "ITEM_DECOCHR_3");
                break;
            case 604:
                _str = Get_text(TestType.Shop, "ITEM_DECOCHR_4");
                break;
            case 700:
                _str = Get_text(TestType.Shop, "ITEM_DECOPET_CLOUD");
                break;
            case 701:
                _str = Get_text(TestType.Shop, "ITEM_DECOPET_HAK");
                break;
            case 702:
                _str = Get_text(TestType.Shop, "ITEM_DECOPET_2");
                break;
            case 703:
                _str = Get_text(TestType.Shop, "ITEM_DECOPET_3");
                break;
            case 704:
                _str = Get_text(TestType.Shop, "ITEM_DECOPET_4");
                break;
            case 705:
                _str = Get_text(TestType.Shop, "ITEM_DECOPET_5");
                break;
            case 706:
                _str = Get_text(TestType.Shop, "ITEM_DECOPET_6");
                break;
        }
        return _str;
    }
    /// <summary>
    /// The pet code is 700 plus _index, so _index 2 gives 702. A _level above 0 formats the
    /// PET_UPGRADE_000 entry at _index with use time and plus ability. A _level of 0 or below uses
    /// PET_BUY_000 with use time and basic ability.
    /// </summary>
    public static string Get_PetSelSub(int _index , int _level)
    {
        string _str,_list;
        int _kind = 700 + _index;
        if (_level > 0)
        {
            _list = Get_text(TestType.Shop, "PET_UPGRADE_000", _index);
            _str = string.Format(_list , Util_Game.Get_UseTime(_kind), Util_Game.Get_plusAbility(_kind));
        }
        else
        {
            _list = Get_text(TestType.Shop, "PET_BUY_000", _index);
            _str = string.Format(_list, Util_Game.Get_UseTime(_kind), Util_Game.Get_BasicAbility(_kind));
        }
        return _str;
    }
    /// <summary>
    /// Both branches read the same PET_BOX_000 entry, so _level does not change the result.
    /// </summary>
    public static string Get_PetBoxSub(int _index , int _level)
    {
        if (_level == -1) { return Get_text(TestType.Shop , "PET_BOX_000", _index); }
        else return Get_text(TestType.Shop, "PET_BOX_000", _index);
    }

    /// <summary>
    /// As in Get_PetBoxSub, both branches return the same PET_SUB_000 entry regardless of _level.
    /// </summary>
    public static string Get_PetSub(int _index, int _level)
    {
        if (_level == -1) { return Get_text(TestType.Shop, "PET_SUB_000", _index); }
        else return Get_text(TestType.Shop, "PET_SUB_000", _index);
    }
    /// <summary>
    /// Short mark text per code. There are no cases for 706 or for the 1–3 and 100–306 ranges, and
    /// the fallback here is lower-case "error".
    /// </summary>
    public static string Get_ChrMark(int _index)
    {
        string _str = "error";
        switch (_index)
        {
            case 600:
                _str = Get_text(TestType.Shop, "MARK_CHR_0");
                break;
            case 601:
                _str = Get_text(TestType.Shop, "MARK_CHR_1");
                break;
            case 602:
                _str = Get_text(TestType.Shop, "MARK_CHR_2");
                break;
            case 603:
                _str = Get_text(TestType.Shop, "MARK_CHR_3");
                break;
            case 604:
                _str = Get_text(TestType.Shop, "MARK_CHR_4");
                break;

            case 700:
                _str = Get_text(TestType.Shop, "MARK_PET_CLOUD");
                break;
            case 701:
                _str = Get_text(TestType.Shop, "MARK_PET_HAK");
                break;
            case 702:
                _str = Get_text(TestType.Shop, "MARK_PET_2");
                break;
            case 703:
                _str = Get_text(TestType.Shop, "MARK_PET_3");
                break;
            case 704:
                _str = Get_text(TestType.Shop, "MARK_PET_4");
                break;
            case 705:
                _str = Get_text(TestType.Shop, "MARK_PET_5");
                break;

            case 400:
                _str = Get_text(TestType.Shop, "MARK_SKILL_1");
                break;
            case 401:
                _str = Get_text(TestType.Shop, "MARK_SKILL_2");
                break;
            case 402:
                _str = Get_text(TestType.Shop, "MARK_SKILL_3");
                break;
            case 403:
                _str = Get_text(TestType.Shop, "MARK_SKILL_4");
                break;

            case 500:
                _str = Get_text(TestType.Shop, "MARK_ITEM_FACE");
                break;
            case 501:
                _str = Get_text(TestType.Shop, "MARK_ITEM_TAIL");
                break;
            case 502:
                _str = Get_text(TestType.Shop, "MARK_ITEM_GLOVE");
                break;
            case 503:
                _str = Get_text(TestType.Shop, "MARK_ITEM_SHOES");
                break;


            case 510:
                _str = Get_text(TestType.Shop, "MARK_ITEM_ITEM_10");
                break;
            case 511:
                _str = Get_text(TestType.Shop, "MARK_ITEM_ITEM_11");
                break;
            case 512:
                _str = Get_text(TestType.Shop, "MARK_ITEM_ITEM_12");
                break;
            case 513:
                _str = Get_text(TestType.Shop, "MARK_ITEM_ITEM_13");
                break;
            case 514:
                _str = Get_text(TestType.Shop, "MARK_ITEM_ITEM_14");
                break;
            case 515:
                _str = Get_text(TestType.Shop, "MARK_ITEM_ITEM_15");
                break;

        }
        return _str;
    }
    /// <summary>
    /// Counter suffix shown after a quantity: codes 200–206 get an empty string, and every other
    /// code gets the fixed counter character.
    /// </summary>
    public static string Get_Unit(int _index)
    {
        string _str = "个";
        switch (_index)
        {
            case 200:
            case 201:
            case 202:
            case 203:
            case 204:
            case 205:
            case 206:
                _str = string.Empty;
                break;
        }
        return _str;
    }
    /// <summary>
    /// UNIT_SEC text for 700–704, 400–403 and 500. A percent sign for 705, 501–503, 510 and 514. A
    /// single space for 511–513, 515 and any unlisted code such as 706.
    /// </summary>
    public static string Get_AblityUnit(int _index)
    {
        string _str = " ";
        switch (_index)
        {
            case 700: _str = Get_text(TestType.Shop, "UNIT_SEC"); break;
            case 701: _str = Get_text(TestType.Shop, "UNIT_SEC"); break;
            case 702: _str = Get_text(TestType.Shop, "UNIT_SEC"); break;
            case 703: _str = Get_text(TestType.Shop, "UNIT_SEC"); break;
            case 704: _str = Get_text(TestType.Shop, "UNIT_SEC"); break;
            case 705: _str = "%"; break;

            case 400: _str = Get_text(TestType.Shop, "UNIT_SEC"); break;
            case 401: _str = Get_text(TestType.Shop, "UNIT_SEC"); break;
            case 402: _str = Get_text(TestType.Shop, "UNIT_SEC"); break;
            case 403: _str = Get_text(TestType.Shop, "UNIT_SEC"); break;

            case 500: _str = Get_text(TestType.Shop, "UNIT_SEC"); break;
            case 501: _str = "%"; break;
            case 502: _str = "%"; break;
            case 503: _str = "%"; break;

            case 510: _str = "%"; break;
            case 511: _str = " "; break;
            case 512: _str = " "; break;
            case 513: _str = " "; break;
            case 514: _str = "%"; break;
            case 515: _str = " "; break;
        }
        return _str;
    }

    /// <summary>
    /// Loads "text/" plus the name from Resources and adds each line as a key/value pair. Any
    /// exception, such as a missing resource leaving tmp_textFile null, is caught and logged, and
    /// the method returns null.
    /// </summary>
    public static LanguagePack _LoadToPack(string aFileName)
    {
        try
        {
            string str, fileName , fileData;
            LanguagePack pack = new LanguagePack();

            fileName = "text/" + aFileName;
            TextAsset tmp_textFile = (TextAsset)Resources.Load(fileName, typeof (TextAsset));
            fileData = tmp_textFile.text;
            using (StringReader reader = new StringReader(fileData))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    try
                    {
                        // The key is everything before the first " = " and the value is everything
                        // after it, so "A = b = c" stores key A with value "b = c". A line without
                        // the separator throws on index 1 and is skipped by the catch.
                        pack.AddNewString(line.Split(new string[] { " = " }, StringSplitOptions.None)[0], line.Split(new string[] { " = " }, 2, StringSplitOptions.None)[1]);
                    }
                    catch {
                        if (line.Length > 0)
                        {
                            str = line;
                        }
                    }
                }
            }
            // Set only after every line has been read; Get_text treats a pack without this flag as
            // not loaded and loads it again.
            pack.PackLoaded = true;

            return pack;
        }
        catch
        {
            Debug.Log("No File Was Found! Make sure the language file you are trying to load exists!");

            return null;
        }
    }


}
