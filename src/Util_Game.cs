/*
 * Static helpers shared by menus and gameplay that turn item and mission indices into sprite
 * names, prices, ability values and display text, and that read or change the player's saved
 * progress. Most lookups index the shared tables Data_Game.instance.datagame and
 * Data_NetWork.Instance, and progress changes write into those same objects or into BaseGame
 * statics. Character and pet levels are stored offset by BaseGame.special_num and clamped on both
 * read and write, so reads and writes should go through the paired Get_/Set_ helpers. Item grants
 * end with SaveLoad.instance.Save_Data(). Weekly counters only advance once Init_WCountIndex has
 * filled BaseGame.weekms_index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;

using SmoothMoves;


/// <summary>
/// Only static members are used, so callers use the class name and never need a scene instance; the
/// MonoBehaviour base supplies the DestroyImmediate used by Init_itemList.
/// </summary>
public class Util_Game : MonoBehaviour
{
    public Util_Game()
    {

    }

    #region 좌표 타입
    // 배경내 레이어 여부
    public static bool Get_BackLayer(float _z)
    {
        // The comparison is strict, so a z exactly equal to BaseGame.backlayer_value counts as
        // front layer and returns false.
        if (_z > BaseGame.backlayer_value)
        {
            return true;
        }
        return false;
    }

    // 캐릭터 스케일
    public static Vector3 Get_ChrScale(bool _forwordlayer, bool _isskillbig)
    {
        Vector3 newscale = Vector3.one;

        // Four fixed scales cover every case: front-layer sprites are 1.0, or 1.5 while the skill
        // is enlarged; back-layer sprites are 0.4, or 0.6 while enlarged. Z stays 1 in every case
        // so depth is not scaled.
        if (_forwordlayer)
        {
            if (_isskillbig)
            {
                newscale = new Vector3(1.5f, 1.5f, 1f);
            }
            else
            {
                newscale = new Vector3(1f, 1f, 1f);
            }
        }
        else
        {
            if (_isskillbig)
            {
                newscale = new Vector3(0.6f, 0.6f, 1f);
            }
            else
            {
                newscale = new Vector3(0.4f, 0.4f, 1f);
            }
        }

        return newscale;

    }
    #endregion

    #region 메뉴 데이터
    /// <summary>
    /// Target score for a stage and star count. Stages below 3 use the smaller base values; from
    /// stage 3 on the base doubles. Example: stage 2, 3 stars gives 4000 + 2*2000 = 8000; stage 3,
    /// 1 star gives 2000 + 3*500 = 3500. A star value other than 1 to 3 leaves the result at 1.
    /// </summary>
    public static int Get_StarScore(int _stage, int _star)
    {
        int newscore = 1;

        // Each star tier doubles the previous one, both in base and in per-stage step (500, 1000,
        // 2000).
        if (_stage < 3)
        {
            switch (_star)
            {
                case 1:
                    newscore = (1000 + (_stage * 500));
                    break;
                case 2:
                    newscore = (2000 + (_stage * 1000));
                    break;
                case 3:
                    newscore = (4000 + (_stage * 2000));
                    break;
            }
        }
        else
        {
            switch (_star)
            {
                case 1:
                    newscore = (2000 + (_stage * 500));
                    break;
                case 2:
                    newscore = (4000 + (_stage * 1000));
                    break;
                case 3:
                    newscore = (8000 + (_stage * 2000));
                    break;
            }
        }

        return newscore;
    }

    // 결과창 별 연출
    public static int Get_ResultStarCount(int _stage, int _socre, bool _ismission)
    {
        int starCount = 0;

        // A run whose mission was not completed earns no stars, whatever its score.
        if (!_ismission)
        {
            starCount = 0;
        }
        else if (_socre >= Get_StarScore(_stage, 3))
        {
            starCount = 3;
        }
        else if (_socre >= Get_StarScore(_stage, 2))
        {
            starCount = 2;
        }
        else if (_socre >= Get_StarScore(_stage, 1))
        {
            starCount = 1;
        }


        return starCount;
    }
    #endregion

    public static int Get_TotalScore()
    {
        // The distance score is truncated to an int before the combo and NPC scores are added, so
        // fractional distance is dropped rather than rounded.
        return (int)BaseGame.score_distance + BaseGame.score_combo + BaseGame.score_npc;
    }


    public static void Set_GameThema()
    {
        // Dungeon mode always uses theme 9 and endless always theme 0; other modes switch from
        // theme 0 to 1 once game_stage reaches BaseGame.thema_change.
        if (BaseGame.game_type == GAME_TYPE.DUNGEON)
        {
            BaseGame.game_thema = 9;
        }
        else if (BaseGame.game_type == GAME_TYPE.ENDLESS)
        {
            BaseGame.game_thema = 0;
        }
        else
        {
            if (BaseGame.game_stage < BaseGame.thema_change)
            {
                BaseGame.game_thema = 0;
            }
            else
            {
                BaseGame.game_thema = 1;
            }
        }

    }

    #region save data
    /// <summary>
    /// Returns the saved per-stage mission arrays. The arrays themselves are placed in the result,
    /// not copied, so changes through the result reach the save data; stage_data must hold at least
    /// BaseGame.stage_max entries or indexing throws.
    /// </summary>
    public static int[][] Get_MissionData()
    {
        Stage_Info[] stagedata = SaveLoad.instance.Get_Data().stage_data;
        int[][] data = new int[BaseGame.stage_max][];
        for (int i = 0; i < BaseGame.stage_max; i++)
        {
            data[i] = stagedata[i].data;
        }
        return data;
    }

    /// <summary>
    /// 아이템 타입에 따른 스프라이트 이름 반환. -back
    /// </summary>
    /// <param name="_index">아이템타입인덱스</param>
    /// <param name="_level">아이템레벨</param>
    /// <returns></returns>
    public static string Get_ItemSpriteName(int _index, int _level)
    {
        string itemname = "error";

        switch (_index)
        {
            case (int)ITEM.MASK:
            case (int)ITEM.TAIL:
            case (int)ITEM.GLOVE:
            case (int)ITEM.SHOE:
                // Level is clamped to 0..20 before the tier is computed. Tier = ((level - 1) /
                // item_nextlevel) + 1 in integer division. If item_nextlevel were 5, level 7 gives
                // (6/5)+1 = 2, so "shop_icon_mask02"; level 0 gives -1/5 = 0 (C# truncates toward
                // zero), so tier 1.
                if (_level < 1) { _level = 0; }
                if (_level > 20) { _level = 20; }
                itemname = string.Format("{0}{1:00}", Get_ItemSpriteName(_index), (((_level - 1) / BaseGame.item_nextlevel) + 1));
                break;

            default:
                itemname = Get_ItemSpriteName(_index);
                break;
        }

        return itemname;
    }

    /// <summary>
    /// 타이틀 아이템 이름 반환
    /// </summary>
    /// <param name="_index">아이템타입인덱스</param>
    /// <returns></returns>
    public static string Get_TitleItemName(int _index)
    {
        string itemname = "error";

        switch (_index)
        {
            case (int)ITEM.VALUTE_COIN:
                itemname = "com_icon_coin";
                break;
            case (int)ITEM.VALUTE_ORB:
                itemname = "com_icon_orb";
                break;
            case (int)ITEM.VALUTE_JOOMUCK:
                itemname = "com_icon_fist";
                break;

            case (int)ITEM.COIN:
            case (int)ITEM.COIN01:
            case (int)ITEM.COIN02:
            case (int)ITEM.COIN03:
            case (int)ITEM.COIN04:
            case (int)ITEM.COIN05:
            case (int)ITEM.COIN06:
                itemname = "shop_font_coin";
                break;

            case (int)ITEM.FIST:
            case (int)ITEM.FIST01:
            case (int)ITEM.FIST02:
            case (int)ITEM.FIST03:
            case (int)ITEM.FIST04:
            case (int)ITEM.FIST05:
            case (int)ITEM.FIST06:
                itemname = "shop_font_fist";
                break;

            case (int)ITEM.ORB:
            case (int)ITEM.ORB01:
            case (int)ITEM.ORB02:
            case (int)ITEM.ORB03:
            case (int)ITEM.ORB04:
            case (int)ITEM.ORB05:
            case (int)ITEM.ORB06:
                itemname = "shop_font_orb";
                break;
        }

        return itemname;
    }

    /// <summary>
    /// 아이템 강화 금액 반환
    /// </summary>
    /// <param name="_index">아이템타입</param>
    /// <param name="_level">아이템레벨</param>
    /// <returns></returns>
    public static int Get_Upgrade_ItemPrice(int _index, int _level)
    {
        int realvalue = _level;

        return Data_Game.instance.datagame[_index].upspirce + (Data_Game.instance.datagame[_index].upepirce * realvalue);
    }
    /// <summary>
    /// 바로 구매 금액
    /// </summary>
    /// <param name="_index"></param>
    /// <returns></returns>
    public static int Get_Immediately_ItemPrice(int _index)
    {
        // Reads the same nowprice field as Get_ItemNowPrice.
        return Data_Game.instance.datagame[_index].nowprice;
    }
    /// <summary>
    /// 구매 수량
    /// </summary>
    /// <param name="_index"></param>
    /// <returns></returns>
    public static int Get_ItemCount(int _index)
    {
        // Number of units granted by one purchase of this table entry.
        return Data_Game.instance.datagame[_index].ea;
    }
    public static int Get_ItemNowPrice(int _index)
    {
        return Data_Game.instance.datagame[_index].nowprice;
    }

    /// <summary>
    /// 아이템 기본 금액
    /// </summary>
    /// <param name="_index"></param>
    /// <returns></returns>
    public static int Get_ItemPrice(int _index)
    {
        return Data_Game.instance.datagame[_index].price;
    }
    /// <summary>
    /// 아이템 타입에 따른 스프라이트 이름 반환.
    /// </summary>
    /// <param name="_index">아이템타입인덱스</param>
    /// <returns></returns>
    public static string Get_ItemSpriteName(int _index)
    {
        string itemname = "error";

        switch (_index)
        {
            //팝업. 사용할 재화.
            case (int)ITEM.VALUTE_COIN:
                itemname = "com_icon_coin";
                break;

            case (int)ITEM.VALUTE_ORB:
                itemname = "com_icon_orb";
                break;

            case (int)ITEM.VALUTE_JOOMUCK:
                itemname = "com_icon_fist";
                break;

            //코인 재화
            case (int)ITEM.COIN:
                itemname = "com_icon_coin";
                break;

            case (int)ITEM.COIN01:
                itemname = "shop_icon_coin01";
                break;

            case (int)ITEM.COIN02:
                itemname = "shop_icon_coin02";
                break;

            case (int)ITEM.COIN03:
                itemname = "shop_icon_coin03";
                break;

            case (int)ITEM.COIN04:
                itemname = "shop_icon_coin04";
                break;

            case (int)ITEM.COIN05:
                itemname = "shop_icon_coin05";
                break;

            case (int)ITEM.COIN06:
                itemname = "shop_icon_coin06";
                break;

            //쥼 재화
            case (int)ITEM.FIST:
                itemname = "com_icon_fist";
                break;
                
            case (int)ITEM.FIST01:
                itemname = "shop_icon_fist01";
                break;

            case (int)ITEM.FIST02:
                itemname = "shop_icon_fist02";
                break;

            case (int)ITEM.FIST03:
                itemname = "shop_icon_fist03";
                break;

            case (int)ITEM.FIST04:
                itemname = "shop_icon_fist04";
                break;

            case (int)ITEM.FIST05:
                itemname = "shop_icon_fist05";
                break;

            case (int)ITEM.FIST06:
                itemname = "shop_icon_fist06";
                break;

            //오브 재화
            case (int)ITEM.ORB:
                itemname = "com_icon_orb";
                break;

            case (int)ITEM.ORB01:
                itemname = "shop_icon_orb01";
                break;

            case (int)ITEM.ORB02:
                itemname = "shop_icon_orb02";
                break;

            case (int)ITEM.ORB03:
                itemname = "shop_icon_orb03";
                break;

            case (int)ITEM.ORB04:
                itemname = "shop_icon_orb04";
                break;

            case (int)ITEM.ORB05:
                itemname = "shop_icon_orb05";
                break;

            case (int)ITEM.ORB06:
                itemname = "shop_icon_orb06";
                break;

            // 메뉴 아이템.
            case (int)ITEM.MASK:
                itemname = "shop_icon_mask";
                break;

            case (int)ITEM.TAIL:
                itemname = "shop_icon_tail";
                break;

            case (int)ITEM.GLOVE:
                itemname = "shop_icon_glove";
                break;

            case (int)ITEM.SHOE:
                itemname = "shop_icon_shoe";
                break;

            // 인게임 스킬.
            case (int)ITEM.SKILL_1:
                itemname = "shop_icon_crpunch";
                break;

            case (int)ITEM.SKILL_2:
                itemname = "shop_icon_cloud";
                break;

            case (int)ITEM.SKILL_3:
                itemname = "shop_icon_bigbody";
                break;

            case (int)ITEM.SKILL_4:
                itemname = "shop_icon_palm";
                break;

            // 프로모션 아이템.
            case (int)ITEM.CHARGE:
                itemname = "shop_icon_jump";
                break;

            case (int)ITEM.HP:
                itemname = "shop_icon_hp";
                break;

            case (int)ITEM.FEVER:
                itemname = "shop_icon_fever";
                break;

            case (int)ITEM.CLOUD:
                itemname = "shop_icon_cloud";
                break;

            case (int)ITEM.CONTINUE:
                itemname = "shop_icon_continue";
                break;

            case (int)ITEM.SHILED:
                itemname = "shop_icon_shield";
                break;

            case (int)ITEM.KAIJU:
                itemname = "kaiju";
                break;

            // 캐릭터.
            case (int)ITEM.CHAR_0:
                itemname = "main_cht_01";
                break;

            case (int)ITEM.CHAR_1:
                itemname = "main_cht_02";
                break;

            case (int)ITEM.CHAR_2:
                itemname = "main_cht_03";
                break;
                
            case (int)ITEM.CHAR_3:
                itemname = "main_cht_04";
                break;
                
            case (int)ITEM.CHAR_4:
                itemname = "main_cht_05";
                break;

            // 파트너.
            case (int)ITEM.PET:
                itemname = "shop_icon_cloud";
                break;
                
            case (int)ITEM.CLOUD_HAK:
                itemname = "shop_icon_hak";
                break;
                
            case (int)ITEM.CLOUD_TURTLE:
                itemname = "shop_icon_turtle";
                break;
                
            case (int)ITEM.CLOUD_TTIGER:
                itemname = "shop_icon_tiger";
                break;
                
            case (int)ITEM.CLOUD_GROCODIL:
                itemname = "shop_icon_croc";
                break;
                
            case (int)ITEM.CLOUD_DRAGON:
                itemname = "shop_icon_dragon";
                break;

        }

        return itemname;
    }

    /// <summary>
    /// 아이템 타입에 따른 폰트 이름 반환.
    /// </summary>
    /// <param name="_index">아이템타입인덱스</param>
    /// <returns></returns>
    public static string Get_ItemFontName(int _index)
    {
        string itemname = "com_icon_coin";

        switch (_index)
        {
            // 재화.
            case (int)ITEM.ORB:
            case (int)ITEM.ORB01:
            case (int)ITEM.ORB02:
            case (int)ITEM.ORB03:
            case (int)ITEM.ORB04:
            case (int)ITEM.ORB05:
            case (int)ITEM.ORB06:
                itemname = "shop_font_orb";
                break;

            case (int)ITEM.COIN:
            case (int)ITEM.COIN01:
            case (int)ITEM.COIN02:
            case (int)ITEM.COIN03:
            case (int)ITEM.COIN04:
            case (int)ITEM.COIN05:
            case (int)ITEM.COIN06:
                itemname = "shop_font_coin";
                break;

            case (int)ITEM.FIST:
            case (int)ITEM.FIST01:
            case (int)ITEM.FIST02:
            case (int)ITEM.FIST03:
            case (int)ITEM.FIST04:
            case (int)ITEM.FIST05:
            case (int)ITEM.FIST06:
                itemname = "shop_font_fist";
                break;

            // 파트너.
            case (int)ITEM.PET:
                itemname = "shop_font_cloud";
                break;

            case (int)ITEM.CLOUD_HAK:
                itemname = "shop_font_hak";
                break;

            case (int)ITEM.CLOUD_TURTLE:
                itemname = "shop_font_turtle";
                break;

            case (int)ITEM.CLOUD_TTIGER:
                itemname = "shop_font_tiger";
                break;

            case (int)ITEM.CLOUD_GROCODIL:
                itemname = "shop_font_croc";
                break;

            case (int)ITEM.CLOUD_DRAGON:
                itemname = "shop_font_dragon";
                break;

            default:
                itemname = Get_ItemName(_index);
                break;
        }

        return itemname;
    }/// <summary>
     /// 아이템 타입에 따른 이름 반환.
     /// </summary>
     /// <param name="_index">아이템타입인덱스</param>
     /// <returns></returns>
    public static string Get_ItemName(int _index)
    {
        // Display name from the data table; the index must be in range of datagame.
        return Data_Game.instance.datagame[_index].name;
    }

    /// <summary>
    /// 캐시 아이템인지 체크
    /// </summary>
    /// <param name="_index"></param>
    /// <returns></returns>
    public static bool Check_BaseItem(int _index)
    {
        bool basic = false;

        switch (_index)
        {
            case (int)ITEM.ORB:
            case (int)ITEM.ORB01:
            case (int)ITEM.ORB02:
            case (int)ITEM.ORB03:
            case (int)ITEM.ORB04:
            case (int)ITEM.ORB05:
            case (int)ITEM.ORB06:

            case (int)ITEM.COIN:
            case (int)ITEM.COIN01:
            case (int)ITEM.COIN02:
            case (int)ITEM.COIN03:
            case (int)ITEM.COIN04:
            case (int)ITEM.COIN05:
            case (int)ITEM.COIN06:

            case (int)ITEM.FIST:
            case (int)ITEM.FIST01:
            case (int)ITEM.FIST02:
            case (int)ITEM.FIST03:
            case (int)ITEM.FIST04:
            case (int)ITEM.FIST05:
            case (int)ITEM.FIST06:

            case 0:
                basic = true;
                break;

            default:

                basic = false;
                break;
        }

        return basic;
    }
    #endregion

    #region item

    /// <summary>
    /// 스킬횟수, 코인, 펀치, 스킬 증가시키기.
    /// </summary>
    /// <param name="_index"></param>
    /// <param name="_count"></param>
    public static void Plus_GetItem(int _index, int _count)
    {
        int beforelevel = 0;
        int seletarget = 0;

        switch (_index)
        {
            case (int)ITEM.COIN:
            case (int)ITEM.COIN01:
            case (int)ITEM.COIN02:
            case (int)ITEM.COIN03:
            case (int)ITEM.COIN04:
            case (int)ITEM.COIN05:
            case (int)ITEM.COIN06:
            case (int)ITEM.ORB:
            case (int)ITEM.ORB01:
            case (int)ITEM.ORB02:
            case (int)ITEM.ORB03:
            case (int)ITEM.ORB04:
            case (int)ITEM.ORB05:
            case (int)ITEM.ORB06:
                GameParms.Plus_Coin(_count);
                break;

            case (int)ITEM.FIST:
            case (int)ITEM.FIST01:
            case (int)ITEM.FIST02:
            case (int)ITEM.FIST03:
            case (int)ITEM.FIST04:
            case (int)ITEM.FIST05:
            case (int)ITEM.FIST06:
                Plus_Joomuck(_count);
                break;


            case (int)ITEM.SKILL_1:
            case (int)ITEM.SKILL_2:
            case (int)ITEM.SKILL_3:
            case (int)ITEM.SKILL_4:
                // Skill slot is the offset from SKILL_1, so SKILL_1 to SKILL_4 map to slots 0 to 3
                // of the per-character arrays.
                seletarget = _index - (int)ITEM.SKILL_1;

                // Skill uses are added to every character, not only the selected one.
                for (int i = 0; i < Data_NetWork.Instance.chr_data.Length; ++i)
                {
                    Data_NetWork.Instance.chr_data[i].skill_count[seletarget] += _count;
                }

                // Only the selected character's skill level goes up, by one per grant regardless
                // of _count, and only while below BaseGame.skill_maxlevel. beforelevel stays 0
                // when already at max, so no sound plays then.
                if (Data_NetWork.Instance.chr_data[BaseGame.sel_chr].skill_level[seletarget] < BaseGame.skill_maxlevel)
                {
                    beforelevel = Get_ChrSkilllevel(BaseGame.sel_chr, seletarget);
                    Data_NetWork.Instance.chr_data[BaseGame.sel_chr].skill_level[seletarget] = beforelevel + 1;
                }

                if (beforelevel > 0)
                {
                    BaseGame.sound.Play_MultySound(Re_Sound.EFF_LEVELUP);
                }
                break;

            // 기본 아이템 업그레이드.
            case (int)ITEM.MASK:
            case (int)ITEM.TAIL:
            case (int)ITEM.GLOVE:
            case (int)ITEM.SHOE:

                // Equipment slot is the offset from MASK, giving slots 0 to 3. The previous level
                // is read from the selected character, and the new level is written to every
                // character, which keeps all characters' equipment levels equal.
                seletarget = _index - (int)ITEM.MASK;
                beforelevel = Data_NetWork.Instance.chr_data[BaseGame.sel_chr].item_level[seletarget];

                for (int i = 0; i < Data_NetWork.Instance.chr_data.Length; ++i)
                {
                    // When BaseGame.level equals 20, each character's slot is set to 20 instead of
                    // being incremented.
                    if (BaseGame.level == 20)
                    {
                        Data_NetWork.Instance.chr_data[i].item_level[seletarget] = 20;
                    }
                    else
                    {
                        Data_NetWork.Instance.chr_data[i].item_level[seletarget] = beforelevel + 1;
                    }
                }

                if (beforelevel > 0)
                {
                    BaseGame.sound.Play_MultySound(Re_Sound.EFF_LEVELUP);
                }
                break;

            // 프로모션 아이템 증가.    => 가지고 이따는 표시만.
            case (int)ITEM.CHARGE:
            case (int)ITEM.HP:
            case (int)ITEM.FEVER:
            case (int)ITEM.CLOUD:
            case (int)ITEM.CONTINUE:
            case (int)ITEM.SHILED:
            case (int)ITEM.KAIJU:
                // Promotion items only add to a bought-count array indexed from CHARGE; nothing
                // else about the item changes here.
                Data_NetWork.Instance.menuitem_buy[_index - (int)ITEM.CHARGE] += _count;
                break;

            //기본 캐릭터.
            case (int)ITEM.CHAR_0:
            case (int)ITEM.CHAR_1:
            case (int)ITEM.CHAR_2:
            case (int)ITEM.CHAR_3:
            case (int)ITEM.CHAR_4:
                // Character level goes up by one per grant; Set_ChrLevel caps it at
                // BaseGame.item_lv_max.
                seletarget = _index - (int)ITEM.CHAR_0;
                beforelevel = Get_Chrlevel(seletarget);
                Set_ChrLevel(seletarget, beforelevel + 1);

                if (beforelevel > 0)
                {
                    BaseGame.sound.Play_MultySound(Re_Sound.EFF_LEVELUP);
                }
                break;

            // 파트너.
            case (int)ITEM.PET:
            case (int)ITEM.CLOUD_HAK:
            case (int)ITEM.CLOUD_TURTLE:
            case (int)ITEM.CLOUD_TTIGER:
            case (int)ITEM.CLOUD_GROCODIL:
            case (int)ITEM.CLOUD_DRAGON:
            case (int)ITEM.CLOUD_DEER:
                // Pet slot is the offset from PET. Get_PetLevel returns -1 for a pet not yet
                // owned, which starts it at level 1; otherwise the level goes up by one, or is set
                // to 15 when BaseGame.level equals 15, and Set_PetLevel caps it at pet_maxlevel.
                seletarget = _index - (int)ITEM.PET;
                beforelevel = Get_PetLevel(seletarget);

                if (beforelevel == -1)
                {
                    Set_PetLevel(seletarget, 1);
                }
                else if (BaseGame.level == 15)
                {
                    Set_PetLevel(seletarget, 15);
                }
                else
                {
                    Set_PetLevel(seletarget, beforelevel + 1);
                }

                if (beforelevel > 0)
                {
                    BaseGame.sound.Play_MultySound(Re_Sound.EFF_LEVELUP);
                }
                break;
        }

        SaveLoad.instance.Save_Data();
    }

    /// <summary>
    /// Each character owns a block of 8 sound slots, so character 2 starts at sound index 16.
    /// </summary>
    public static int Get_ChrSoundIndex(int _index)
    {
        return _index * 8;
    }
    #endregion

    #region mission

    /// <summary>
    /// Builds the progress text shown under a mission. Only the integer parts of count and max are
    /// compared; when they differ, the current value is wrapped in a red color tag
    /// ([ff0000]...[-]). Example: 9.7 of 10 compares 9 with 10 and is shown red. Unlisted types
    /// return an empty string.
    /// </summary>
    public static string Get_MissionSub(MISSION_TYPE _type, float _count, float _max)
    {
        string subtext;

        switch (_type)
        {
            case MISSION_TYPE.S_WALL:
            case MISSION_TYPE.S_NPC:
            case MISSION_TYPE.S_COMBO:
            case MISSION_TYPE.S_FEVER:
            case MISSION_TYPE.S_SCORE:
            case MISSION_TYPE.S_TRAP:
            case MISSION_TYPE.S_COIN:
            case MISSION_TYPE.S_JUMP:
            case MISSION_TYPE.S_WARP:
            case MISSION_TYPE.S_LUCKBAG:
            case MISSION_TYPE.S_FOOD:
            case MISSION_TYPE.S_MAGNET:
            case MISSION_TYPE.S_COLORCOIN:
                if ((int)_count == (int)_max)
                {
                    subtext = string.Format("{0}/{1}", (int)_count, (int)_max);
                }
                else
                {
                    subtext = string.Format("[ff0000]{0}[-]/{1}", (int)_count, (int)_max);
                }
                break;

            case MISSION_TYPE.S_JUMPSTAY:
                if ((int)_count == (int)_max)
                {
                    // The "##0.00" pattern prints at least one integer digit and exactly two
                    // decimals, so 3.5 shows as "3.50".
                    subtext = string.Format("{0:##0.00}/{1:##0.00}", _count, _max);
                }
                else
                {
                    subtext = string.Format("[ff0000]{0:##0.00}[-]/{1:##0.00}", _count, _max);
                }
                break;

            case MISSION_TYPE.S_DISTANCE:
                if ((int)_count == (int)_max)
                {
                    // Distance shows the current value with two decimals but the goal as a whole
                    // number, both with an "m" suffix.
                    subtext = string.Format("{0:##0.00}m/{1:##0}m", _count, _max);
                }
                else
                {
                    subtext = string.Format("[ff0000]{0:##0.00}m[-]/{1:##0}m", _count, _max);
                }
                break;

            case MISSION_TYPE.S_DISTANCE_LIMITE:
                if ((int)_count == (int)_max)
                {
                    // Limited-distance missions show only the current distance, without the goal.
                    subtext = string.Format("{0:##0.00}m", _count);
                    
                }
                else
                {
                    subtext = string.Format("[ff0000]{0:##0.00}m[-]", _count);
                }
                break;

            case MISSION_TYPE.S_TIME_LIMITE:
                // Time-limited missions show the count as time text through
                // Util.Convert_MiliTimeText, with no goal and no coloring.
                subtext = Util.Convert_MiliTimeText(_count);
                break;

            default:
                subtext = string.Empty;
                break;
        }

        return subtext;
    }

    /// <summary>
    /// Fills a localized result template with the mission count. Combo, fever, jump and warp
    /// missions share the combo template. Most types pass the count truncated to int, while
    /// jump-stay and distance pass the float so the template can format decimals.
    /// </summary>
    public static string Get_MissionText(MISSION_TYPE type, float _count)
    {
        string missiontext;

        switch (type)
        {
            case MISSION_TYPE.S_WALL:
                missiontext = string.Format(Text_Game.Get_text(TestType.Mission, "MISSION_RESULT_WALL"), (int)_count);
                break;

            case MISSION_TYPE.S_NPC:
                missiontext = string.Format(Text_Game.Get_text(TestType.Mission, "MISSION_RESULT_NPC"), (int)_count);
                break;

            case MISSION_TYPE.S_COMBO:
            case MISSION_TYPE.S_FEVER:
            case MISSION_TYPE.S_JUMP:
            case MISSION_TYPE.S_WARP:
                missiontext = string.Format(Text_Game.Get_text(TestType.Mission, "MISSION_RESULT_COMBO"), (int)_count);
                break;

            case MISSION_TYPE.S_SCORE:
                missiontext = string.Format(Text_Game.Get_text(TestType.Mission, "MISSION_RESULT_SCORE"), (int)_count);
                break;

            case MISSION_TYPE.S_LUCKBAG:
                missiontext = string.Format(Text_Game.Get_text(TestType.Mission, "MISSION_RESULT_LUCKBAG"), (int)_count);
                break;

            case MISSION_TYPE.S_TRAP:
                missiontext = string.Format(Text_Game.Get_text(TestType.Mission, "MISSION_RESULT_TRAP"), (int)_count);
                break;
            case MISSION_TYPE.S_COIN:
                missiontext = string.Format(Text_Game.Get_text(TestType.Mission, "MISSION_RESULT_COIN"), (int)_count);
                break;

            case MISSION_TYPE.S_JUMPSTAY:
                missiontext = string.Format(Text_Game.Get_text(TestType.Mission, "MISSION_RESULT_JUMPSTAY"), _count);
                break;

            case MISSION_TYPE.S_DISTANCE:
            case MISSION_TYPE.S_DISTANCE_LIMITE:
                missiontext = string.Format(Text_Game.Get_text(TestType.Mission, "MISSION_RESULT_DISTANCE"), _count);
                break;

            case MISSION_TYPE.S_TIME_LIMITE:
                missiontext = Util.Convert_MiliTimeText(_count);
                break;

            default:
                missiontext = string.Empty;
                break;
        }

        return missiontext;
    }
    #endregion

    #region ch info
    /// <summary>
    /// Direct reads from the selected character's network data arrays; both indices must be in
    /// range or the lookup throws.
    /// </summary>
    public static int Get_ChrItemlevel(int _selchr, int _index)
    {
        return Data_NetWork.Instance.chr_data[_selchr].item_level[_index];
    }
    public static int Get_ChrSkilllevel(int _selchr, int _index)
    {
        return Data_NetWork.Instance.chr_data[_selchr].skill_level[_index];
    }
    public static int Get_ChrSkillCount(int _selchr, int _index)
    {
        return Data_NetWork.Instance.chr_data[_selchr].skill_count[_index];
    }
    #endregion

    #region pet info
    /// <summary>
    /// Pet levels are stored as level + special_num. A stored value of -1 or less means the pet is
    /// not owned and returns -1. A stored value above the cap is clamped and written back, so
    /// reading can change the stored data. Example: if special_num were 100, a stored 103 reads as
    /// level 3.
    /// </summary>
    public static int Get_PetLevel(int _index)
    {
        int total = 0;

        // 펫
        if (Data_NetWork.Instance.pet_level[_index] > -1)
        {
            total = Data_NetWork.Instance.pet_level[_index] - BaseGame.special_num;

            if (total > BaseGame.pet_maxlevel)
            {
                total = BaseGame.pet_maxlevel;
                Data_NetWork.Instance.pet_level[_index] = BaseGame.pet_maxlevel + BaseGame.special_num;
            }
        }
        else
        {
            total = -1;
        }
        return total;
    }
    public static void Set_PetLevel(int _index, int _value)
    {
        // Stores the offset value and clamps it to pet_maxlevel + special_num, so any value above
        // the cap is saved as the cap.
        Data_NetWork.Instance.pet_level[_index] = _value + BaseGame.special_num;

        if (Data_NetWork.Instance.pet_level[_index] > BaseGame.pet_maxlevel + BaseGame.special_num)
        {
            Data_NetWork.Instance.pet_level[_index] = BaseGame.pet_maxlevel + BaseGame.special_num;
        }
    }
    #endregion

    #region ch info
    /// <summary>
    /// Returns the stored Chr_Info itself, so callers can change the character data through it.
    /// </summary>
    public static Chr_Info Get_Chr(int _selchr)
    {
        return Data_NetWork.Instance.chr_data[_selchr];
    }
    public static int Get_Chrlevel(int _selchr)
    {
        // Same offset scheme as pets, without a not-owned state: stored level minus special_num,
        // capped at item_lv_max with the capped value written back.
        int total = Data_NetWork.Instance.chr_data[_selchr].level - BaseGame.special_num;

        if (total > BaseGame.item_lv_max)
        {
            total = BaseGame.item_lv_max;
            Data_NetWork.Instance.chr_data[_selchr].level = BaseGame.item_lv_max + BaseGame.special_num;
        }
        return total;
    }
    public static void Set_ChrLevel(int _selchr, int _value)
    {
        // Stores the offset level and clamps it to item_lv_max + special_num.
        Data_NetWork.Instance.chr_data[_selchr].level = _value + BaseGame.special_num;

        if (Data_NetWork.Instance.chr_data[_selchr].level > BaseGame.item_lv_max + BaseGame.special_num)
        {
            Data_NetWork.Instance.chr_data[_selchr].level = BaseGame.item_lv_max + BaseGame.special_num;
        }
    }
    #endregion

    #region select item info
    public static bool Check_SelItem(int _selchr)
    {
        // Any positive flag counts as selected; Set_SelItem only ever writes 1 or 0.
        if (BaseGame.sel_item[_selchr] > 0)
        {
            return true;
        }
        return false;
    }

    public static void Set_SelItem(int _selchr, bool _isActive)
    {
        BaseGame.sel_item[_selchr] = _isActive ? 1 : 0;
    }
    #endregion

    #region ability info
    /// <summary>
    /// Item and skill durations both use the same level formula as Get_Ability.
    /// </summary>
    public static float Get_ItemUseTime(int _index, int _level)
    {
        return Get_Ability(_index, _level);
    }

    public static float Get_SkillUseTime(int _index, int _level)
    {
        return Get_Ability(_index, _level);
    }

    /// <summary>
    /// Raw table value for how long the item lasts, before any level bonus.
    /// </summary>
    public static int Get_UseTime(int _itemindex)
    {
        return Data_Game.instance.datagame[_itemindex].usetime;
    }
    public static float Get_BasicAbility(int _itemindex)
    {
        return Data_Game.instance.datagame[_itemindex].ability;
    }
    public static float Get_plusAbility(int _itemindex)
    {
        return Data_Game.instance.datagame[_itemindex].plus;
    }

    /// <summary>
    /// 실제 능력치.
    /// 아이템 인덱스와, 레벨에 따른 능력치.
    /// </summary>
    /// <param name="_itemindex"></param>
    /// <param name="_level"></param>
    /// <returns></returns>
    public static float Get_Ability(int _itemindex, int _level)
    {
        // Level 1 gives the base ability, and each level above adds one plus step. Levels 0 and
        // below are treated as level 1. Example: base 10, plus 2, level 5 gives 10 + 2*4 = 18.
        int realValue = _level - 1;

        if (realValue < 0) { realValue = 0; }

        return Get_BasicAbility(_itemindex) + (Get_plusAbility(_itemindex) * realValue);
    }


    /// <summary>
    /// 펫 능력치 - 평화모드 지속시간.
    /// </summary>
    /// <param name="_itemindex"></param>
    /// <returns></returns>
    public static float Get_PetFeverTime(int _itemindex)
    {
        // Starts from the table use time; only the base PET index replaces it with a level-scaled
        // value. Partner indices after PET keep the flat table time.
        int petindex = _itemindex - (int)ITEM.PET;
        float usetime = Get_UseTime(_itemindex);

        if (_itemindex == (int)ITEM.PET)
        {
            usetime = Util_Game.Get_Ability(_itemindex, Util_Game.Get_PetLevel(petindex));
        }

        // Equipment slot 0 (MASK, since item slots are offsets from MASK) of the selected
        // character adds its ability to the duration when its level is above 0.
        int beforelevel = Util_Game.Get_ChrItemlevel(BaseGame.sel_chr, 0);
        if (beforelevel > 0)
        {
            usetime += Util_Game.Get_Ability((int)ITEM.MASK, beforelevel);
        }

        return usetime;
    }

    /// <summary>
    /// 캐릭터 체력.
    /// 캐릭터 인덱스, 레벨.
    /// </summary>
    /// <param name="_index"></param>
    /// <param name="_level"></param>
    /// <returns></returns>
    public static int Get_ChrHp(int _index, int _level)
    {
        int hp = 0;
        // HP comes from the ability table entry CHAR_0 + character index at the given level.
        hp = (int)Get_Ability((int)ITEM.CHAR_0 + _index, _level);

        // In the tutorial scene HP is fixed at 1500, overriding the table value.
        if (Application.loadedLevelName == Scene_Type.Game_Tutorial.ToString())
        {
            hp = 1500;
        }

        return hp;
    }
    #endregion

    #region item info
    /// <summary>
    /// InGame. 아이템 생성
    /// </summary>
    /// <param name="_pos">좌표</param>
    /// <param name="_scale">스케일</param>
    public static void Create_Item(Vector3 _pos, Vector3 _scale, bool isLuckbugCreate)
    {
        // Rolls 0..199 and maps the roll to an in-game item kind. The kind chosen is stored in
        // BaseGame.getitem and read by the next call.
        int rand = UnityEngine.Random.Range(0, 200);

        // If the previous item kind was above 1, any roll above 1 becomes kind 1, so two higher
        // kinds never come one after another. Rolls 0 and 1 pass through.
        if (BaseGame.getitem > 1 && rand > 1)
        {
            rand = 1;
        }
        else if (rand > 7)
        {
            // Rolls 8..199 are re-rolled uniformly over 0..5, so kinds 2..6 mostly come from this
            // re-roll.
            rand = UnityEngine.Random.Range(0, 6);
        }
        else if (rand == 7)
        {
            // A roll of exactly 7 re-rolls over 0..5 once a DRAGONBALL has been counted or
            // game_vieworb is above 1. Otherwise game_vieworb is incremented and the 7 is kept,
            // but it is then turned into kind 1 below.
            if ((int)BaseGame.game_count[(int)GCOUNT_TYPE.DRAGONBALL] > 0 || BaseGame.game_vieworb > 1)
            {
                rand = UnityEngine.Random.Range(0, 6);
            }
            else
            {
                ++BaseGame.game_vieworb;
            }
        }

        if (rand == 7)
        {
            rand = 1;
        }

        BaseGame.getitem = rand;

        BaseGame.boardcontrol.Create_GameItem(OBJ_KIND.ITEM, rand, _pos, _scale, isLuckbugCreate);
    }

    /// <summary>
    /// Destroys each object immediately, then empties the list, so the list never holds destroyed
    /// references afterwards.
    /// </summary>
    public static void Init_itemList(List<GameObject> _itemlist)
    {
        foreach (GameObject a in _itemlist)
        {
            DestroyImmediate(a);
        }

        _itemlist.Clear();
    }
    #endregion

    #region 카카오 친구 초대&메세지 정보

    /// <summary>
    /// Clears every slot to null before emptying the list; the Invate_Info objects themselves are
    /// not changed.
    /// </summary>
    public static void Init_ListInfo(List<Invate_Info> _listinfo)
    {
        for (int i = 0; i < _listinfo.Count; ++i)
        {
            _listinfo[i] = null;
        }

        _listinfo.Clear();
    }

    #endregion

    #region button
    public static void Set_LoadingImg(bool _isActive)
    {
        // The loading panel is only shown or hidden while on the main menu; in any other state the
        // call does nothing.
        if (BaseGame.game_state != GAME_STATE.MENU_MAIN)
        {
            return;
        }

        if (_isActive)
        {
            Util.SendMessage_UiPanel("51_menu_loading", "Show_Loading");
        }
        else
        {
            Util.SendMessage_UiPanel("51_menu_loading", "Hide_Loading");
        }
    }

    public static Texture2D Get_NormalImg()
    {
        // Loads a default icon texture from Resources; the result is null if the asset is missing
        // or is not a Texture2D.
        return Resources.Load("img/kb_icon", typeof(Texture2D)) as Texture2D;
    }

    public static string Get_NickName(string _nickname)
    {
        string _name = string.Empty;

        // Null or empty input returns an empty string. Names longer than 8 characters are cut to 8
        // and get "..."; for example "abcdefghij" becomes "abcdefgh...".
        if (!string.IsNullOrEmpty(_nickname))
        {
            if (_nickname.Length > 8)
            {
                _name = string.Format("{0}...", _nickname.Substring(0, 8));
            }
            else
            {
                _name = _nickname;
            }
        }

        return _name;
    }
    #endregion

    #region use game item check

    /// <summary>
    /// 게임에서 사용한 아이템 플러스.
    /// </summary>
    /// <param name="_itemid"></param>
    /// <param name="_count"></param>
    public static void Plus_GameUseItem(int _itemid, int _count)
    {
        // nofind is true when an entry was found. The first entry with a matching ID has _count
        // added; with no match a new entry is appended, so each ID appears at most once when all
        // additions go through here.
        bool nofind = false;
        for (int i = 0; i < BaseGame.Use_itemlist.Count; ++i)
        {
            if (BaseGame.Use_itemlist[i].ID == _itemid)
            {
                nofind = true;
                BaseGame.Use_itemlist[i].CNT += _count;
                break;
            }
        }

        // 검색되는것이 없다면 새로 추가.
        if (!nofind)
        {
            Set_GameUseItem(_itemid, _count);
        }
    }

    /// <summary>
    /// 게임에서 사용한 아이템 검사
    /// </summary>
    /// <param name="_itemid"></param>
    public static int Get_GameUseItem(int _itemid)
    {
        // Returns the count of the first entry with this ID, or 0 if the item was not used this
        // game.
        int _itemcount = 0;
        for (int i = 0; i < BaseGame.Use_itemlist.Count; ++i)
        {
            if (BaseGame.Use_itemlist[i].ID == _itemid)
            {
                _itemcount = BaseGame.Use_itemlist[i].CNT;
                break;
            }
        }

        return _itemcount;
    }

    /// <summary>
    /// 게임에서 사용한 아이템 추가.
    /// </summary>
    /// <param name="_itemid">아이템 타입</param>
    /// <param name="_count">아이템 수</param>
    public static void Set_GameUseItem(int _itemid, int _count)
    {
        // Appends without checking for an existing entry with the same ID; Plus_GameUseItem does
        // that check first.
        IDLV_INFO temp = new IDLV_INFO();
        temp.ID = _itemid;
        temp.CNT = _count;
        BaseGame.Use_itemlist.Add(temp);
    }

    public static void Init_GameUseItem()
    {
        BaseGame.Use_itemlist.Clear();
    }
    #endregion

    #region pay type check
    /// <summary>
    /// 구매 비교해서 구매 가능하면 TRUE
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_count"></param>
    /// <returns></returns>
    public static bool Load_Pay(PAY_TYPE _type, int _count)
    {
        // Only checks the balance and never changes it. COIN and JOOMUCK are true when the balance
        // is at least _count; FREE is always true; any other type returns false.
        bool buy = false;

        if (_type == PAY_TYPE.COIN)
        {
            int buycoin = GameParms.GetCoin();
            if (GameParms.GetCoin() >= _count) { buy = true; }
        }
        else if (_type == PAY_TYPE.DRAGONBALL)
        {
            
        }
        else if (_type == PAY_TYPE.JOOMUCK)
        {
            if (Get_Joomuck() >= _count) { buy = true; }
        }
        else if (_type == PAY_TYPE.FREE)
        {
            buy = true;
        }

        return buy;
    }

    /// <summary>
    /// 결제 타입 체크하고 결제 
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="_use"></param>
    /// <returns></returns>
    public static bool Use_Pay(PAY_TYPE _type, int _use)
    {
        int plus = 0;
        bool pay = false;

        if (_type == PAY_TYPE.COIN)
        {
            // The coin balance is set only when it covers the cost. Example: 300 coins and a cost
            // of 500 gives -200, so it returns false and the balance stays 300.
            plus = GameParms.GetCoin() - _use;
            if (plus >= 0)
            {
                GameParms.SetCoin(plus);
                pay = true;
            }
            else
            {
                pay = false;
            }
        }
        else if (_type == PAY_TYPE.DRAGONBALL)
        {

        }
        else if (_type == PAY_TYPE.JOOMUCK)
        {
            // Returns true when the fist balance covers the cost.
            plus = Get_Joomuck() - _use;
            if (plus >= 0)
            {
                pay = true;
            }
            else
            {
                pay = false;
            }
        }
        else if (_type == PAY_TYPE.FREE)
        {
            pay = true;
        }

        return pay;
    }
    #endregion

    #region 쥼
    /// <summary>
    /// Fist currency is read and added through GameParms.
    /// </summary>
    public static int Get_Joomuck()
    {
        return GameParms.GetJoom();
    }

    public static void Plus_Joomuck(int _plus)
    {
        GameParms.Plus_Joom(_plus);
    }
    #endregion

    #region invate check
    public static bool Check_InvateFri(List<Invate_Info> _info, string _id, Int64 _nowtime)
    {
        // True only when an entry for this ID exists and _nowtime is still before its stored time;
        // a missing entry returns false.
        Invate_Info mylist = _info.Find(_invateinfo => _invateinfo.id == _id);

        if (null != mylist)
        {
            // 친구 응답이 있으면 치치.
            if (_nowtime < mylist.time)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            // 응답된 시간이 없으면 false.
            return false;
        }
    }

    /// <summary>
    /// 파트너 레벨 1 획득으로 첫 해금, 팝업 처리
    /// </summary>
    public static void Check_PetUnlockOne(PCOUNT_TYPE _type)
    {
        // Whenever pet slot 1 is below level 1, it is unlocked at level 1. An achievement popup
        // for the given type is then shown and the data is saved.
        int index = Util_Game.Get_PetLevel((int)_type);

        //첫 펫 획득일 때 코치를 위해 최초 해금 처리 및 팝업
        if (Util_Game.Get_PetLevel(1) < 1)
        {
            Util_Game.Set_PetLevel(1, 1);
            menu_achievement.instance.Set_AchievementPopup(Message_State.PET_UNLOCK, (int)_type);
            SaveLoad.instance.Save_Data();
        }
    }

    /// <summary>
    /// 펫, 채널 언락
    /// </summary>
    public static void Check_PetUnlock(PCOUNT_TYPE _type, int _value)
    {
    }

    #endregion

    #region 카카오 정보 메세지

    public static void Set_KaKaoPopupText(string _nickname, bool _isInvate)
    {
        // Fills two texts on Data_NetWork: the confirmation popup text with the friend's nickname,
        // and the message to send, filled with the user's own name.
        if (_isInvate)
        {
            Data_NetWork.Instance.popupmessagetext = string.Format(Text_Game.Get_text(TestType.Common, "KAKAO_INVATE_POP", 0), _nickname);

            // 이벤트 구분.
            string _invatetext = Text_Game.Get_text(TestType.Common, "KAKAO_INVATE_TEXT00", UnityEngine.Random.Range(0,3));
            // When notice_event equals 100, the fixed event invite text replaces the random one.
            if (Data_NetWork.Instance.notice_event == 100)
            {
                _invatetext = Text_Game.Get_text(TestType.Common, "KAKAO_INVATE_EVENT", 0);
            }

            // 초대장 메세지.
            Data_NetWork.Instance.sendmessagetext = string.Format(_invatetext, SaveLoad.instance.Get_UserInfo().username);
        }
        else
        {
            Data_NetWork.Instance.popupmessagetext = string.Format(Text_Game.Get_text(TestType.Common, "KAKAO_MESSAGE_POP", 0), _nickname);

            // The message template is formatted twice: first with the friend's nickname, then the
            // result again with the user's name. Any braces left in the first result become
            // placeholders for the second.
            string _messagetext = string.Format(Text_Game.Get_text(TestType.Common, "KAKAO_MESSAGE_TEXT00", UnityEngine.Random.Range(0, 3)), _nickname);

            // 문자 메세지.
            Data_NetWork.Instance.sendmessagetext = string.Format(_messagetext, SaveLoad.instance.Get_UserInfo().username);
        }
    }

    #endregion

    #region 카카오 정리 리스트
    public static List<RankFriendInfo> Get_Friend(List<RankFriendInfo> _item, List<Invate_Info> _invate)
    {
        // Works on a shallow copy, so the caller's list keeps its order and contents while the
        // copy is filtered.
        List<RankFriendInfo> rtnData = new List<RankFriendInfo>();

        foreach (RankFriendInfo a in _item)
        {
            rtnData.Add(a);
        }

        RankFriendInfo temp;

        for (int i = 0; i < _invate.Count; ++i)
        {
            // For each invite, at most one friend is removed: the first whose ID matches the
            // invite ID or whose Push flag is set.
            temp = rtnData.Find(_invateinfo => _invateinfo.ID == _invate[i].id || _invateinfo.Push == true);

            if (null != temp)
            {
                rtnData.Remove(temp);
            }
        }

        return rtnData;
    }

    /// <summary>
    /// 24시간이 지난 응답은 삭제.
    /// </summary>
    /// <param name="_info"></param>
    public static void Remove_SaveFriend(List<Invate_Info> _info)
    {
        // Find returns only one match, so the loop runs once per original entry and each pass
        // removes at most one entry whose time is before now. Example: with three entries, two
        // expired, the first two passes remove them and the third finds none.
        Int64 _timestamp = Util.Get_NowTime();

        Invate_Info _mylist;
        for (int i = _info.Count; i > 0; --i)
        {
            // 시간이 갱신 안된거 없애기.            
            _mylist = _info.Find(_invateinfo => _timestamp > _invateinfo.time);

            if (null != _mylist)
            {
                _info.Remove(_mylist);
            }
        }
    }
    #endregion

    #region week mission
    public static void Plus_WCount(WCOUNT_TYPE _type, int _value)
    {
        // Weekly mission IDs are the counter type plus 200. The counter only changes when that
        // mission is one of the current weekly missions, so inactive missions are skipped.
        int recommind = Check_WCountIndex(200 + (int)_type);

        if (recommind < 0)
        {
            return;
        }

        switch (_type)
        {
            case WCOUNT_TYPE.WALL: /* 락스 */
            case WCOUNT_TYPE.NPC:  /* 총알 */
            case WCOUNT_TYPE.DISTANCE: /* 거리 */
            case WCOUNT_TYPE.COMBO:
            case WCOUNT_TYPE.FEVER:
            case WCOUNT_TYPE.SCORE:
            case WCOUNT_TYPE.TRAP: /* 트랩 */
            case WCOUNT_TYPE.COIN: /* 코인 */
            case WCOUNT_TYPE.LEVELUP:  /* 레벨업 */
            case WCOUNT_TYPE.STAR: /* 별 */
            case WCOUNT_TYPE.SENDPUNCH:    /* 펀치 보내기 */
            case WCOUNT_TYPE.CHANGE_COIN:
            case WCOUNT_TYPE.CHANGE_PUNCH:
            case WCOUNT_TYPE.PLAY_GAME:
            case WCOUNT_TYPE.MISSION:
            case WCOUNT_TYPE.ITEM_USE:
            case WCOUNT_TYPE.ITEM_UP:
            case WCOUNT_TYPE.REVIVAL:  /* 초코바 */
            case WCOUNT_TYPE.LUCKBAG:  /* 복주*/
            case WCOUNT_TYPE.MAGNET:  /* 마그넷 */
            case WCOUNT_TYPE.GOLD_COIN:  /* 금화 */
            case WCOUNT_TYPE.SLIVER_COIN:  /* 은화 */
            case WCOUNT_TYPE.FOOD: /* 요리 */
            case WCOUNT_TYPE.FEATHER:  /* 깃털 */
                // Cumulative counters add the value into week_missionk at the type's index.
                SaveLoad.instance.Get_Data().week_missionk[(int)_type] += _value;
                break;

            case WCOUNT_TYPE.WMISSION_1:
                // WMISSION_1 stores the latest value instead of adding it.
                SaveLoad.instance.Get_Data().week_missionk[(int)_type] = _value;
                break;
        }
    }

    public static void Init_WCountIndex()
    {
        // Copies element 1 of each saved weekly mission's data into BaseGame.weekms_index, which
        // Check_WCountIndex searches; weekms_index must be at least as long as weekms.
        Weekms_Info[] _weektempinfo = SaveLoad.instance.Get_Data().weekms;

        for (int i = 0; i < _weektempinfo.Length; ++i)
        {
            BaseGame.weekms_index[i] = _weektempinfo[i].data[1];
        }
    }

    public static int Check_WCountIndex(int _index)
    {
        int index = -1;

        // If the index array is null, the result is -1, the same as not found. Otherwise the first
        // weekms_count entries are searched and the first matching slot is returned.
        if (null == BaseGame.weekms_index)
        {
            return index;
        }

        for (int i = 0; i < BaseGame.weekms_count; ++i)
        {
            if (_index == BaseGame.weekms_index[i])
            {
                index = i;
                break;
            }
        }

        return index;
    }

    public static bool Check_WMission(int _index)
    {
        // Complete when the progress value check has reached the goal in element 2 of the mission
        // data.
        if (SaveLoad.instance.Get_WeekInfo(_index).check >= SaveLoad.instance.Get_WeekInfo(_index).data[2])
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 카카오 친구 초대, 전송 아이템.
    /// </summary>
    /// <param name="_baseItemIdCnt">아이템 배열 - 리소스로 설정하기.</param>
    /// <param name="_index">반환 타입 인덱스.</param>
    /// <returns></returns>
    public static string Get_InvateItemSub(int[] _baseItemIdCnt, int _index)
    {
        // The array holds pairs of item ID and count, so entry 1 reads positions 2 and 3. The text
        // is the item name, then the count directly followed by the item's unit.
        int itemid = _baseItemIdCnt[_index * 2];
        int itemcount = _baseItemIdCnt[(_index * 2) + 1];

        return string.Format("{0} {1}{2}", Get_ItemName(itemid), itemcount, Text_Game.Get_Unit(itemid));
    }
    #endregion

    #region scount
    public static void Set_SCount(SGAME_DATA _type, float _value)
    {
        // Every SCount helper does nothing, or returns 0, while game_sdata is null.
        if (null == BaseGame.game_sdata)
        {
            return;
        }

        int stype = (int)_type;
        // Each counter is kept in two adjacent slots whose sum is the value. Example: 7 is stored
        // as (int)(7/2) = 3 and 7 - 3 = 4.
        int newdata = (int)(_value / 2);

        BaseGame.game_sdata[stype] = newdata;
        BaseGame.game_sdata[stype + 1] = _value - newdata;

    }

    public static void Plus_SCount(SGAME_DATA _type, float _value)
    {
        if (null == BaseGame.game_sdata)
        {
            return;
        }

        int stype = (int)_type;

        // The addition goes to the smaller slot, or to the first when they are equal, which keeps
        // the two halves roughly balanced; the total is the same either way.
        if (BaseGame.game_sdata[stype] > BaseGame.game_sdata[stype + 1])
        {
            BaseGame.game_sdata[stype + 1] += _value;
        }
        else
        {
            BaseGame.game_sdata[stype] += _value;
        }
    }

    public static float Get_SCount(SGAME_DATA type)
    {
        if (null == BaseGame.game_sdata)
        {
            return 0f;
        }
        float getdata = 0;

        // Reads back the value by summing the two slots starting at the type's index.
        for (int i = (int)type; i < (int)type + 2; ++i)
        {
            getdata += BaseGame.game_sdata[i];
        }

        return getdata;
    }
    #endregion

    #region 카카오 친구 리스트
    /// <summary>
    /// 친구 리스트 정리. && 랜드 코드 정리. - menu_main
    /// </summary>
    public static int Create_FrData()
    {
        // Sorts the shared friend list by rank, updates the player's own rank, and returns the
        // number of friends.
        Data_NetWork.Instance.MainFriendsinfo.Sort(SortList);
        Check_MyRankInfo();
        return Data_NetWork.Instance.MainFriendsinfo.Count;
    }

    public static void Check_MyRankInfo()
    {
        // 내 랭크 정보 가져오기.
        string _myid = Util_Setting.Get_UserId();

        List<RankFriendInfo> mylist = Data_NetWork.Instance.MainFriendsinfo;
        // The player is found in the friend list by comparing user IDs.
        RankFriendInfo _myinfo = mylist.Find(_data => _data.ID == _myid);

        if (null != _myinfo)
        {
            // 랭크가 기본 값 이면 첫 진입 처리.
            if (BaseGame.myrank == BaseGame.Init_Rank && BaseGame.mylastrank == BaseGame.Init_Rank)
            {
                BaseGame.myrank = _myinfo.Rank;
                BaseGame.mylastrank = _myinfo.Rank;
            }
            else if (BaseGame.myrank > _myinfo.Rank)
            {
                BaseGame.mylastrank = BaseGame.myrank;
                BaseGame.myrank = _myinfo.Rank;
            }
        }
        else
        {
            // When the player is not in the list, both ranks reset to Basic_Rank.
            BaseGame.myrank = BaseGame.Basic_Rank;
            BaseGame.mylastrank = BaseGame.Basic_Rank;
        }
    }

    public static int SortList(RankFriendInfo p1, RankFriendInfo p2)
    {
        RankFriendInfo left = p1;
        RankFriendInfo right = p2;

        // Comparison for List.Sort that orders friends by ascending Rank; equal ranks compare as
        // 0, so their order is not fixed.
        if (left.Rank < right.Rank)
        {
            return -1;
        }
        else if (left.Rank > right.Rank)
        {
            return 1;
        }
        return 0;
    }
    #endregion

    #region GAME POINT
    public static void Init_GamePoint(int _point)
    {
        // Sets the base point total and clears the accumulated bonus; Add_GamePoint only adds to
        // the bonus, never to the base.
        Data_NetWork.Instance.gamepoint = _point;
        Data_NetWork.Instance.gamepoint_plus = 0;
    }

    public static void Add_GamePoint(int _pluspoint)
    {
        Data_NetWork.Instance.gamepoint_plus += _pluspoint;
    }
    #endregion

    public static string Get_RandomName()
    {
        // Joins one random first-name entry and one random second-name entry with no separator.
        return Text_Game.Get_Random_text(TestType.FirstName) + Text_Game.Get_Random_text(TestType.SecondName);
    }
}
