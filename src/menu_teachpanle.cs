/*
 * Opens the tutorial panel and restarts the alpha, rotation and scale tweens on both icon sprites
 * so the icons animate again on every show. The two buttons either run a tutorial check and hide
 * the panel, or reset the tutorial progress and load the tutorial scene.
 */
using UnityEngine;

public class menu_teachpanle : MonoBehaviour
{

    public GameObject teachPanle;
    public UISprite cion_01;
    public UISprite cion_02;

    public void show_teachPanle()
    {
        Util.Move_Panel(this.gameObject, true, false);


        TweenAlpha alp_01=cion_01.gameObject.GetComponent<TweenAlpha>();
        TweenRotation rot_01=cion_01.gameObject.GetComponent<TweenRotation>();
        TweenScale sca_01=cion_01.gameObject.GetComponent<TweenScale>();

        Debug.Log("转起来！");

        TweenAlpha alp_02 = cion_02.gameObject.GetComponent<TweenAlpha>();
        TweenRotation rot_02 = cion_02.gameObject.GetComponent<TweenRotation>();
        TweenScale sca_02 = cion_02.gameObject.GetComponent<TweenScale>();

        // Each tween is reset before it is enabled so it replays from its start values instead of
        // resuming. Both icons need all three tween components, because GetComponent returns null
        // for a missing one.
        alp_01.Reset();
        rot_01.Reset();
        sca_01.Reset();

        alp_02.Reset();
        rot_02.Reset();
        sca_02.Reset();

        alp_01.enabled = true;
        rot_01.enabled = true;
        sca_01.enabled = true;


        alp_02.enabled = true;
        rot_02.enabled = true;
        sca_02.enabled = true;
        
    }
    void Start()
    {
    }
    void Update()
    {
    
    }

    public void ExitBtnOnclick()
    {
        Debug.Log("啦啦啦222");
       
        Tutorial.instance.CheckTuto(0);
        hide_TeachPanle();
    }

    public void EnterBtnOnclick()
    {
        Debug.Log("啦啦啦11");
        // Progress is set to zero before the scene change so the tutorial starts from its first
        // step.
        Globle.TutorialRate = 0;
        Util.Next_Scenes(Scene_Type.Game_Tutorial);     
    }

    public void hide_TeachPanle()
    {
        teachPanle.SetActive(false);    
    }


}
