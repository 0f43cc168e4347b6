/*
 * Turns menu panels on and off by name. The index of a name in _name picks the GameObject at that
 * index in m_uiObj, so the inspector-assigned array must list panels in exactly this order and
 * reach at least that index. Get_UiActive returns activeInHierarchy, or true when the name is not
 * listed. Set_UiActive toggles a listed panel and does nothing for any other name.
 */
using UnityEngine;
using System;
public class Ui_Control : MonoBehaviour
{
    public GameObject[] m_uiObj;
    /// <summary>
    /// The numeric prefixes are not indices. "12_menu_main" is entry 2 and drives m_uiObj[2], and
    /// "02_GifBag" is entry 3.
    /// </summary>
    string[] _name ={ 
                        "10_menu_top", 
                        "11_menu_bottom", 
                        "12_menu_main",
                        "02_GifBag",
                        "14_menu_chr",
                        "15_menu_option",
                        "16_menu_message",
                        "17_menu_wmission",
                        "18_menu_ranklast",
                        "19_menu_invate",
                        "20_menu_attend",
                        "21_shop_pet",
                        "22_shop_dragonball",
                        "23_shop_joomuck",
                        "24_shop_coin",
                        
                        "30_world_map",
                        "31_world_bottom",
                        
                        "51_menu_loading",
                        "52_menu_urlview",
                        
                        "55_game_gateway",
                        "56_game_gateway_shop",
                        "57_game_gateway_mission",
                        "58_game_gateway_skill",
                        "59_game_gateway_dungeon",
                        "67_gacha_page",
                        "68_overrank_popup",
                        "69_menu_BindAccount",
                        "70_menu_Welfare",
                        "74_menu_toturial",
                        "80_menu_role",
                        "81_menu_equip",
                        "82_menu_pet",
                        "83_menu_achievement",
                        "76_menu_biggift",
                        "77_NickName",
                        "78_menu_teachpanle",
                        };

    /// <summary>
    /// The match is an exact, case-sensitive Equals on _objname, so a null name throws
    /// NullReferenceException.
    /// </summary>
    public bool Get_UiActive(string _objname)
    {
        int index = -1;
        for (int i = 0; i < _name.Length; i++)
        {
            if (_objname.Equals(_name[i]))
            {
                index = i;
                break;
            }
        }
        if (index == -1)
        {
            return true;
        }
        return m_uiObj[index].activeInHierarchy;

    }
    /// <summary>
    /// The scan stops at the first match, so if a name were listed twice only the earlier slot
    /// would ever be toggled.
    /// </summary>
    public void Set_UiActive(string _objname, bool _isActive)
    {

        int index = -1;
        for (int i = 0; i < _name.Length; i++)
        {
            if (_objname.Equals(_name[i]))
            {
                index = i;
                break;
            }
        }
        if (index > -1)
        {
            m_uiObj[index].SetActive(_isActive);
        }
    }


}
