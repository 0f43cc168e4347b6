/*
 * Runs a tutorial overlay as a state machine. Show_Tutorial_Menu parses a state name, slides the
 * panel in and enters that state. Set_NextEvnet then steps to the next enum value, so the
 * declaration order of TUTORIAL_MENU_STATE is the order of the steps. Most step states save a
 * tutorial flag with MarkTUTO and bring one BtnTutorial collider forward. Each step state also
 * sets the label text and places the highlight, label and pointer through SetTuTo_Trans. The
 * closing state of each section resets to LOAD and hides the panel.
 */
using System.Xml.Serialization;
using UnityEngine;
using System;

public class Tutorial_Menu_Control : MonoBehaviour
{
    /// <summary>
    /// Set_NextEvnet adds 1 to the integer value, so inserting or reordering members changes which
    /// step follows which. The closing members (TUTORIALMENU_3_1, 5, 7, 10, 12, 14, 16, 18, 20, 22,
    /// 24, 26, 28) end a section rather than show anything.
    /// </summary>
    public enum TUTORIAL_MENU_STATE
    {
        LOAD,
        TUTORIALMENU_1,
        TUTORIALMENU_2,//예약
        TUTORIALMENU_3,//예약
        TUTORIALMENU_3_1,


        TUTORIALMENU_4,//훈련
        TUTORIALMENU_4_1,
        TUTORIALMENU_5,

        TUTORIALMENU_6,//공유
        TUTORIALMENU_6_1,
        TUTORIALMENU_7,

        TUTORIALMENU_8,//기술
        TUTORIALMENU_9,
        TUTORIALMENU_10,

        TUTORIALMENU_11,//논공행상
        TUTORIALMENU_11_1,
        TUTORIALMENU_12,

        TUTORIALMENU_13,//대회
        TUTORIALMENU_14,

        TUTORIALMENU_15,//도서관
        TUTORIALMENU_16,

        TUTORIALMENU_17,//연락처
        TUTORIALMENU_18,

        TUTORIALMENU_19,//옵션
        TUTORIALMENU_20,

        TUTORIALMENU_21,//지하도교환
        TUTORIALMENU_22,

        TUTORIALMENU_23,//상점-인피
        TUTORIALMENU_24,

        TUTORIALMENU_25,//상점-코인
        TUTORIALMENU_26,

        TUTORIALMENU_27,//케릭터대화
        TUTORIALMENU_28,
    }
    /// <summary>
    /// The current step, which Set_NextEvnet reads to pick the next one.
    /// </summary>
    public TUTORIAL_MENU_STATE m_state;
    public GameObject tutorial_btn;
    public GameObject tutorial_back;
    public GameObject tutorialpoint;
    /// <summary>
    /// SetTuTo_Trans moves this label's parent transform, not the label itself, so the label keeps
    /// its offset inside that parent.
    /// </summary>
    public UILabel tutorialexplane;    
    bool m_tutorialmenu_active = false;
    /// <summary>
    /// Scrolled before the three shop steps point at an entry.
    /// </summary>
    public UIDraggablePanel tuto_shop;

    /// <summary>
    /// The cases index up to BtnTutorial[9], so the array needs at least ten entries or those steps
    /// throw IndexOutOfRangeException.
    /// </summary>
    public BoxCollider[] BtnTutorial;

    /// <summary>
    /// Collider centre offsets that differ only in z. vect3Move puts the current step's button
    /// collider at z -200, and vect3Rece returns an earlier one to z -2.
    /// </summary>
    Vector3 vect3Move = new Vector3(0, 0, -200);
    Vector3 vect3Rece = new Vector3(0, 0, -2);

    /// <summary>
    /// rate must exactly match a member name, for example "TUTORIALMENU_4", or Enum.Parse throws
    /// ArgumentException. The panel is moved in before the state is applied.
    /// </summary>
    public void Show_Tutorial_Menu(string rate)
    {
        m_tutorialmenu_active = true;
		Util.Move_Panel(gameObject, true, true);
        Change_TutorialState( (TUTORIAL_MENU_STATE)System.Enum.Parse(typeof(TUTORIAL_MENU_STATE), rate));
    }

    /// <summary>
    /// Clears BaseGame.isTuto, plays the button sound and slides the panel out. Only in the
    /// Menu_Main scene does it also ask uicontrol to deactivate an entry keyed by this object's
    /// name.
    /// </summary>
    private void Hide_Tutorial_Menu()
    {
        BaseGame.isTuto = false;
        m_tutorialmenu_active = false;
        //點擊音效
		BaseGame.sound.Play_MultySound(Re_Sound.EFF_BUTTON);
		Util.Move_Panel(gameObject, false, true);

        if (Application.loadedLevelName == Scene_Type.Menu_Main.ToString())
        {
            BaseGame.uicontrol.Set_UiActive(name, false);
        }
    }
    /// <summary>
    /// The clicked object is ignored. Example: from TUTORIALMENU_4 (value 5) a click goes to
    /// TUTORIALMENU_4_1 (6), and the next click goes to TUTORIALMENU_5 (7), which closes the
    /// section.
    /// </summary>
    public void Set_NextEvnet(GameObject go)
    {
        Change_TutorialState((TUTORIAL_MENU_STATE)((int)m_state + 1));
    }
    /// <summary>
    /// m_state is assigned before the switch, so a closing case's nested call to LOAD leaves
    /// m_state at LOAD. A Set_NextEvnet after that would start again at TUTORIALMENU_1.
    /// </summary>
    public void Change_TutorialState(TUTORIAL_MENU_STATE _game_state)
    {
        m_state = _game_state;
        long time = Util.Get_NowTime();
        switch (_game_state)
        {
            case TUTORIAL_MENU_STATE.LOAD:
                break;
            // The first step also turns on the dimmed backdrop, and no later step turns it off.
            case TUTORIAL_MENU_STATE.TUTORIALMENU_1:
                MarkTUTO(0);
                BtnTutorial[0].center = vect3Move;
                tutorial_back.SetActive(true);
                tutorialexplane.text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_040");
                SetTuTo_Trans(new Vector3(120, -200, -1), new Vector3(150,50,1),
                   new Vector3(123, -15, 0), new Vector3(110, -120, -0.5f));
                break;
            // Each step pushes the previous step's collider back to z -2 and brings its own
            // forward, handing the front position along BtnTutorial.
            case TUTORIAL_MENU_STATE.TUTORIALMENU_2:
                MarkTUTO(1);
                BtnTutorial[0].center = vect3Rece;
                BtnTutorial[1].center = vect3Move;
                tutorialexplane.text = "准备,商店可购买道具哦";
                SetTuTo_Trans(new Vector3(283, -200, -1), new Vector3(150, 50, 1),
                   new Vector3(280, -15, 0), new Vector3(272, -120, -0.5f));
                break;
            // No MarkTUTO here; the flag for this section was saved at the previous step.
            case TUTORIAL_MENU_STATE.TUTORIALMENU_3:
                BtnTutorial[1].center = vect3Rece;
                BtnTutorial[2].center = vect3Move;
                tutorialexplane.text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_041");
                SetTuTo_Trans(new Vector3(289, -200, -1), new Vector3(148, 50, 1),
                   new Vector3(280, -15, 0), new Vector3(272, -120, -0.5f));
                break;
            // The reset to LOAD comes before hiding, so m_state never stays on a closing value.
            // Closing cases leave the last collider at z -200.
            case TUTORIAL_MENU_STATE.TUTORIALMENU_3_1:
                Change_TutorialState(TUTORIAL_MENU_STATE.LOAD);
                Hide_Tutorial_Menu();
                break;



            // TUTORIALMENU_3_1 closes the earlier section, so this one is normally entered by name
            // through Show_Tutorial_Menu. It starts with collider 3 and flag 2.
            case TUTORIAL_MENU_STATE.TUTORIALMENU_4:
                MarkTUTO(2);
                BtnTutorial[3].center = vect3Move;
                tutorialexplane.text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_056");
                SetTuTo_Trans(new Vector3(85, -122, -1), new Vector3(70, 70, 1),
                   new Vector3(85,65, 0), new Vector3(85, -60, -0.5f));
                break;
            // The second step of the section moves the highlight to the left side (x -300) and
            // hands the front position from collider 3 to collider 4.
            case TUTORIAL_MENU_STATE.TUTORIALMENU_4_1:
                BtnTutorial[3].center = vect3Rece;
                BtnTutorial[4].center = vect3Move;
                tutorialexplane.text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_042");
                SetTuTo_Trans(new Vector3(-300, -115, -1), new Vector3(125, 55, 1),
                   new Vector3(-250, 60, 0), new Vector3(-300, -45, -0.5f));
                break;
            case TUTORIAL_MENU_STATE.TUTORIALMENU_5:
                Change_TutorialState(TUTORIAL_MENU_STATE.LOAD);
                Hide_Tutorial_Menu();

                break;



            // Flag 3 and collider 5. Collider 4 is not pushed back here, because TUTORIALMENU_5
            // left it forward.
            case TUTORIAL_MENU_STATE.TUTORIALMENU_6:
                MarkTUTO(3);
                BtnTutorial[5].center = vect3Move;
                tutorialexplane.text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_057");
                SetTuTo_Trans(new Vector3(180, -122, -1), new Vector3(70, 70, 1),
                   new Vector3(180, 65, 0), new Vector3(180, -60, -0.5f));
                break;
            case TUTORIAL_MENU_STATE.TUTORIALMENU_6_1:
                BtnTutorial[5].center = vect3Rece;
                BtnTutorial[6].center = vect3Move;
                tutorialexplane.text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_043");
                SetTuTo_Trans(new Vector3(-270, -115, -1), new Vector3(125, 55, 1),
                   new Vector3(-270, 60, 0), new Vector3(-270, -45, -0.5f));
                break;
            // Closes this section; collider 6 stays at z -200 until TUTORIALMENU_11 resets it.
            case TUTORIAL_MENU_STATE.TUTORIALMENU_7:
                
                Change_TutorialState(TUTORIAL_MENU_STATE.LOAD);
                Hide_Tutorial_Menu();
                break;


            // This section saves no flag and moves no collider; it only changes the text and the
            // layout. TUTORIALMENU_7 closes before it, so it is reached by name.
            case TUTORIAL_MENU_STATE.TUTORIALMENU_8:
                tutorialexplane.text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_045");
                SetTuTo_Trans(new Vector3(90, -115, -1), new Vector3(125, 55, 1),
                   new Vector3(90, 60, 0), new Vector3(90, -45, -0.5f));
                break;
            case TUTORIAL_MENU_STATE.TUTORIALMENU_9:                
                tutorialexplane.text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_046");
                SetTuTo_Trans(new Vector3(270, -115, -1), new Vector3(125, 55, 1),
                   new Vector3(270, 60, 0), new Vector3(270, -45, -0.5f));
                break;
            case TUTORIAL_MENU_STATE.TUTORIALMENU_10:
                Change_TutorialState(TUTORIAL_MENU_STATE.LOAD);
                Hide_Tutorial_Menu();
                break;


            // Pushes back collider 6, which was last brought forward in TUTORIALMENU_6_1, before
            // bringing collider 7 forward.
            case TUTORIAL_MENU_STATE.TUTORIALMENU_11:
                MarkTUTO(4);
                BtnTutorial[6].center = vect3Rece;
                BtnTutorial[7].center = vect3Move;
                tutorialexplane.text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_058");                
                SetTuTo_Trans(new Vector3(275, -122, -1), new Vector3(70, 70, 1),
                   new Vector3(275, 65, 0), new Vector3(275, -60, -0.5f));
                break;
            case TUTORIAL_MENU_STATE.TUTORIALMENU_11_1:
                BtnTutorial[7].center = vect3Rece;
                BtnTutorial[8].center = vect3Move;
                tutorialexplane.text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_047");              
                SetTuTo_Trans(new Vector3(-280, -120, -1), new Vector3(125, 55, 1),
                   new Vector3(-280, 60, 0), new Vector3(-280, -55, -0.5f));
                break;
            case TUTORIAL_MENU_STATE.TUTORIALMENU_12:
                Change_TutorialState(TUTORIAL_MENU_STATE.LOAD);
                Hide_Tutorial_Menu();
                break;


            // Flag 5 and collider 9. This section has a single step before TUTORIALMENU_14 closes
            // it.
            case TUTORIAL_MENU_STATE.TUTORIALMENU_13:
                MarkTUTO(5);
                BtnTutorial[8].center = vect3Rece;
                BtnTutorial[9].center = vect3Move;
                tutorialexplane.text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_048");                
                SetTuTo_Trans(new Vector3(368, -122, -1), new Vector3(70, 70, 1),
                   new Vector3(280, 65, 0), new Vector3(372, -60, -0.5f));
                break;
            case TUTORIAL_MENU_STATE.TUTORIALMENU_14:
                Change_TutorialState(TUTORIAL_MENU_STATE.LOAD);
                Hide_Tutorial_Menu();
                break;


            // The rotation is set after SetTuTo_Trans because that method resets the pointer to 0
            // degrees. Swapping the two lines would lose the -90 turn that points the arrow
            // sideways.
            case TUTORIAL_MENU_STATE.TUTORIALMENU_15:
                MarkTUTO(6);
                tutorialexplane.text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_049");
                SetTuTo_Trans(new Vector3(-90, 60, -1), new Vector3(90, 40, 1),
                   new Vector3(200, 60, 0), new Vector3(0, 60, -0.5f));
                tutorialpoint.transform.localEulerAngles = new Vector3(0, 0, -90);
                break;
            case TUTORIAL_MENU_STATE.TUTORIALMENU_16:
                Change_TutorialState(TUTORIAL_MENU_STATE.LOAD);
                Hide_Tutorial_Menu();
                break;


            // Same vertical-list layout as the previous step: highlight at x -90, pointer at x 0,
            // label at x 200, all at y 0.
            case TUTORIAL_MENU_STATE.TUTORIALMENU_17:
                MarkTUTO(7);
                tutorialexplane.text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_050");
                SetTuTo_Trans(new Vector3(-90,0 , -1), new Vector3(90, 40, 1),
                   new Vector3(200, 0, 0), new Vector3(0, 0, -0.5f));
                tutorialpoint.transform.localEulerAngles = new Vector3(0, 0, -90);
                break;
            case TUTORIAL_MENU_STATE.TUTORIALMENU_18:
                Change_TutorialState(TUTORIAL_MENU_STATE.LOAD);
                Hide_Tutorial_Menu();
                break;

            // Only the y value (-60) differs from the neighbouring list steps, walking the
            // highlight down the list.
            case TUTORIAL_MENU_STATE.TUTORIALMENU_19:
                MarkTUTO(8);
                tutorialexplane.text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_051");
                SetTuTo_Trans(new Vector3(-90, -60, -1), new Vector3(90, 40, 1),
                   new Vector3(200, -60, 0), new Vector3(0, -60, -0.5f));
                tutorialpoint.transform.localEulerAngles = new Vector3(0, 0, -90);
                break;
            case TUTORIAL_MENU_STATE.TUTORIALMENU_20:
                Change_TutorialState(TUTORIAL_MENU_STATE.LOAD);
                Hide_Tutorial_Menu();
                break;

            // Same sideways-pointer layout, at y -115, with flag 9.
            case TUTORIAL_MENU_STATE.TUTORIALMENU_21:
                MarkTUTO(9);
                tutorialexplane.text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_052");
                SetTuTo_Trans(new Vector3(-90, -115, -1), new Vector3(90, 40, 1),
                   new Vector3(200, -115, 0), new Vector3(0, -115, -0.5f));
                tutorialpoint.transform.localEulerAngles = new Vector3(0, 0, -90);
                break;
            case TUTORIAL_MENU_STATE.TUTORIALMENU_22:
                Change_TutorialState(TUTORIAL_MENU_STATE.LOAD);
                Hide_Tutorial_Menu();
                break;


            // After the layout and rotation, the shop list is scrolled with
            // UIDraggablePanel.Scroll and a delta of 3 so that the entry is in view.
            case TUTORIAL_MENU_STATE.TUTORIALMENU_23:
                MarkTUTO(10);
                tutorialexplane.text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_053");
                SetTuTo_Trans(new Vector3(-90, -25, -1), new Vector3(90, 40, 1),
                   new Vector3(200, -25, 0), new Vector3(0, -25, -0.5f));
                tutorialpoint.transform.localEulerAngles = new Vector3(0, 0, -90);
                tuto_shop.Scroll(3);
                break;
            case TUTORIAL_MENU_STATE.TUTORIALMENU_24:
                Change_TutorialState(TUTORIAL_MENU_STATE.LOAD);
                Hide_Tutorial_Menu();
                break;


            // Same shop layout at y -85 with flag 11, scrolling by the same delta.
            case TUTORIAL_MENU_STATE.TUTORIALMENU_25:
                MarkTUTO(11);
                tutorialexplane.text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_054");
                SetTuTo_Trans(new Vector3(-90, -85, -1), new Vector3(90, 40, 1),
                   new Vector3(200, -85, 0), new Vector3(0, -85, -0.5f));
                tutorialpoint.transform.localEulerAngles = new Vector3(0, 0, -90);
                tuto_shop.Scroll(3);
                break;
            case TUTORIAL_MENU_STATE.TUTORIALMENU_26:
                Change_TutorialState(TUTORIAL_MENU_STATE.LOAD);
                Hide_Tutorial_Menu();               
                break;


            // The last section uses flag 12 and y -145. TUTORIALMENU_28, the final member, closes
            // it, so Set_NextEvnet never runs past the end of the enum from here.
            case TUTORIAL_MENU_STATE.TUTORIALMENU_27:
                MarkTUTO(12);
                tutorialexplane.text = Text_Game.Get_text(TestType.Tutorial, "TUTORIAL_055");
                SetTuTo_Trans(new Vector3(-90, -145, -1), new Vector3(90, 40, 1),
                   new Vector3(200, -145, 0), new Vector3(0, -145, -0.5f));
                tutorialpoint.transform.localEulerAngles = new Vector3(0, 0, -90);
                tuto_shop.Scroll(3);
                break;
            case TUTORIAL_MENU_STATE.TUTORIALMENU_28:
                Change_TutorialState(TUTORIAL_MENU_STATE.LOAD);
                Hide_Tutorial_Menu();
                break;
        }
    }

    /// <summary>
    /// Places the highlight button (position and scale), the label's parent and the pointer, then
    /// zeroes the pointer rotation. Callers that want a rotated pointer must set it after this
    /// call.
    /// </summary>
    void SetTuTo_Trans(Vector3 pos ,Vector3 scale, Vector3 explanepos, Vector3 pointpos)
    {
        tutorial_btn.transform.localPosition = pos;
        tutorial_btn.transform.localScale = scale;

        tutorialexplane.transform.parent.transform.localPosition = explanepos;
        tutorialpoint.transform.localPosition = pointpos;
        tutorialpoint.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    ///////튜토리얼 확인////////
    public void MarkTUTO(int tuto)
    {
        SaveLoad.instance.Get_Data().tuto_data[tuto].istuto = true;
        SaveLoad.instance.Save_Data();
    }

    private void OnGUI()
    {

    }
}
