/*
 * Advances the tutorial on a press, but only while the tutorial popup is shown and the half-second
 * delay has run out. It then sends Set_NextEvnet to GameTutorial in the Game_Main scene, or to
 * Tutorial_Control elsewhere, and restarts the delay. isshow gates the countdown in Update.
 */
using UnityEngine;

public class tutorial_touch : MonoBehaviour {
    public bool isshow = false;

    public float _delayTime = 0.5f;

    //클릭 등 터치 했을 때 다음 터치를 할 수 있도록 한다
    void OnPress(bool istouch)
    {
        if (istouch)
        {          
            if (BaseGame.tutorialcontrol.tutorialpopup.View)
            {

                // With timeScale 0, Time.deltaTime is 0 and the delay would never run out, so a
                // paused game skips the wait.
                if (_delayTime <= 0 || Time.timeScale == 0)
                {
                    // These ranges depend on TUTORIAL_STATE's declaration order. Outside them
                    // isshow turns off, which freezes the delay until Set_Popup turns it back on.
                    if (BaseGame.tutorialcontrol.m_state >= TUTORIAL_STATE.PLAY_MANUAL &&
                             BaseGame.tutorialcontrol.m_state <= TUTORIAL_STATE.PET_CHANGE)
                    {
                        isshow = true;
                    }
                    else if(BaseGame.tutorialcontrol.m_state >= TUTORIAL_STATE.IN_MENU_SPECIAL &&
                            BaseGame.tutorialcontrol.m_state < TUTORIAL_STATE.IN_MENU_BUTTON)
                    {
                        isshow = true;
                    }                   
                    else
                    {
                        isshow = false;
                    }



                    if (Application.loadedLevelName == Scene_Type.Game_Main.ToString())
                    {
                        //인게임
                        //메뉴 state의 튜토리얼 꺼는 무조건 아래 변수로 체크 해준다.
                        Util.SendMessage_Obj("GameTutorial", "Set_NextEvnet");
                    }
                    else
                    {
                        //메뉴
                        //메뉴 state의 튜토리얼 꺼는 무조건 아래 변수로 체크 해준다.
                        Util.SendMessage_Obj("Tutorial_Control", "Set_NextEvnet");
                    }
                    Set_DelayTime();
                }

            }

        }


    }

    void Set_DelayTime()
    {
        _delayTime = 0.5f;
    }


    void Update()
    {
        if (_delayTime > 0)
        {
            if (isshow)
            {
                _delayTime -= Time.deltaTime;
            }
        }
    }


}
