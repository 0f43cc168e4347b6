/*
 * Boots the first scene: it sets up the reporting agent, adjusts the background on near 3:4
 * height-to-width screens, loads the next scene in the background and shows a loading percentage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.CodeDom;

public class Login : MonoBehaviour {

    public UIRoot root;
    public Camera camera;

    public UILabel sliderLabel;
    float progress;//开始进入游戏画面的滑动条读取显示值。
    AsyncOperation async;

    public UISprite back_img;

    void Start()
    {
        DCAgent.setReportMode(DCReportMode.DC_DEFAULT);
        DCAgent.getInstance().initWithAppIdAndChannelId("YOUR_APP_ID", "YOUR_CHANNEL_ID");   
        
        float ratio = (float)Screen.height / (float)Screen.width;
        // For example, 768 / 1024 = 0.75 falls in this range, so the background is stretched
        // vertically to 620.
        if (ratio >= 0.745f && ratio <= 0.755f)//等比例
        {
            back_img.transform.localScale = new Vector3(back_img.transform.localScale.x, 620, 1);
        }
        Util_Setting.Set_GuiStting(this.root, this.camera);//设置gui大小
        // StartCoroutine runs AddScene up to its first yield at once, so async is already assigned
        // when it is used below.
        StartCoroutine(AddScene());
        Globle.StartTime = Globle.NowTime();
        if (SaveLoad.instance.Get_UserInfo().nickname == string.Empty)
        {
            Handheld.PlayFullScreenMovie("bird.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        // Lets the scene switch as soon as loading finishes; the false value set in AddScene holds
        // only until this line.
        async.allowSceneActivation = true;
    }

    IEnumerator AddScene()
    {
        //读取下一个场景image

        if (Globle.TutorialRate == 0 && !SaveLoad.instance.Get_Data().tuto_data[0].istuto)
        {
            // The tutorial scene is chosen only when TutorialRate is 0 and the first tutorial
            // entry is not yet marked done; otherwise the main menu loads.
            async = Application.LoadLevelAsync(Scene_Type.Game_Tutorial.ToString());
        }
        else
        {
            async = Application.LoadLevelAsync(Scene_Type.Menu_Main.ToString());
        }
        async.allowSceneActivation = false;

        yield return async;//读完资源
    }

    void Update()
    {
        // The percentage is not read from the load; it rises by 10 each frame, shows 0 to 100 over
        // eleven frames, then stops updating.
        if (progress <= 100)
        {
            if (BaseGame.loadState == Scene_Type.Game_Main)
            {
                sliderLabel.text = "加载地图中..." + string.Format("{0:0}", progress) + "%";
            }
            else
            {
                sliderLabel.text = "加载场景中..." + string.Format("{0:0}", progress) + "%";
            }
            progress += 10;
        }
    }
}
