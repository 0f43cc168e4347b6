/*
 * Turns in-game panels on and off by name. The position of a name in _name selects the GameObject
 * at the same index in m_uiObj, so the inspector array must follow this order. Unknown names are
 * ignored by Set_UiActive and reported as active by Get_UiActive. OnDestroy clears
 * BaseGame.uigamecontrol.
 */
using UnityEngine;
using System;

/// <summary>
/// 게임내 Ui 숨김 처리
/// </summary>
public class UiGame_Control : MonoBehaviour
{
    public GameObject[] m_uiObj;
    string[] _name ={"53_game_result_new",
                        "00_game_ui_panel", 
                        "01_game_pause",
                        "02_game_revival",
                        "03_GameResult",
                        "05_game_mission",
                        "02_GifBag"
                        };
    void OnDestroy( )
    {
        BaseGame.uigamecontrol = null;
    }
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
        // Unlisted names count as active, so callers read them as shown.
        if (index == -1)
        {
            return true;
        }
        return m_uiObj[index].activeInHierarchy;

    }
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
