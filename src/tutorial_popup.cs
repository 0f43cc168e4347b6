/*
 * Tutorial popup panel. Set_Popup fills the title and subtitle labels, turns on the linked
 * tutorial_touch so its touch delay starts counting, and moves the panel in. View mirrors whether
 * the panel is shown, and tutorial_touch ignores presses while View is false.
 */
using UnityEngine;

public class tutorial_popup : MonoBehaviour
{
    bool m_isActive = false;

    public UILabel m_text_title;
    public UILabel m_text_sub;

    public tutorial_touch m_tuto_touch = null;

    //표시 체크
    //상태값 get;set;

    public bool View
    {
        get
        {
            return m_isActive;
        }
        set
        {
            m_isActive = value;
        }
    }

    //팝업 표시
    public void Show_TutorialPopup()
    {
        m_isActive = true;
        Util.Move_Panel(gameObject, true, true);
    }

    //팝업 숨김
    public void Hide_Popup()
    {
        m_isActive = false;
        Util.Move_Panel(gameObject, false, true);

        if (BaseGame.isTutorial == true)
        {
        }

    }
    //팝업 설정시 초기화
    void Init_Popup()
    {

    }
    //팝업 설정
    public void Set_Popup(string _title, string _sub)
    {
        if (m_tuto_touch != null) m_tuto_touch.isshow = true;
        m_text_title.text = _title;
        m_text_sub.text = _sub;
        Show_TutorialPopup();
    }
}
