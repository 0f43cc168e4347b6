/*
 * Drives the loading screen between scenes. Start fits the background for a 4:3 screen, sets up
 * the GUI, shows a random tip, clears global game data and unused assets, then loads
 * BaseGame.loadState asynchronously with activation held back. Update shows a percentage and lets
 * the new scene activate once it reaches 100.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Text = Text_Game;

/*************************************************
 * 로딩신 조작 스크립트
 ************************************************/
public class Loading_Control : MonoBehaviour
{
    #region public
    public UIRoot root;
    public Camera camera;
    public UILabel label_tip;
    public UISprite back_img;
    public bool isLoadActive = false;
    public UILabel sliderLabel;
    #endregion
    #region local
    private AsyncOperation async = null;
    private float progress = 0;
    private bool isLoad = false;
    private int randload;   
    #endregion
    #region private
    void Start()
    {
        progress = 0;
        // A height/width ratio of 0.75 within ±0.005 is a 4:3 screen, such as 768/1024.
        float fScreenPerspective = Screen.height / (float)Screen.width;
        if (fScreenPerspective <= 0.75f+0.005f &&
            fScreenPerspective >= 0.75f-0.005f)
        {
            back_img.transform.localScale = new Vector3(back_img.transform.localScale.x, 620, 1);
        }

        Util_Setting.Set_GuiStting(root, camera);       

        // Integer Random.Range excludes its upper bound, so the tip index runs from 0 to 33.
        label_tip.text = Text.Get_text(TestType.Common, "TIP_1" ,UnityEngine.Random.Range(0, 34));        
        Util_Game.Set_LoadingImg(true);
        BaseGame.clearGlobalData();
     
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
        
        isLoadActive = true;
        StartCoroutine(loadScene());
    }
    IEnumerator loadScene()
    {
        async = Application.LoadLevelAsync(BaseGame.loadState.ToString());
        // Holding activation keeps the loaded scene from switching in until Update sets this flag
        // to true.
        async.allowSceneActivation = false;
        yield return async;
    }
    // Update is called once per frame
    void Update()
    {
        // The percentage counts frames, one per Update, rather than reading async.progress, so
        // activation is allowed on the 100th frame. After that, progress reaches 101 and the label
        // stops changing.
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
            progress++;

            if (progress == 100 && isLoad == false)
            {
                isLoad = true;
                async.allowSceneActivation = true;
            }
        }
    }

    #endregion
}
