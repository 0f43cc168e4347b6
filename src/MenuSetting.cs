/*
 * Settings popup that wires four NGUI buttons in Start: tutorial scene, sound toggle, game exit
 * through an Android call, and closing the panel. The sound state is read from QQMainPanel into
 * the shared BaseGame.soundOnOff flag. The sound button's label always names the action that would
 * flip that flag.
 */
using UnityEngine;

public class MenuSetting : MonoBehaviour {
	//退出到select游戏内说明button所需物体
	public GameObject learn;
	//声音设定button所需物体
    public GameObject sound;
    //退出游戏button所需物体
    public GameObject exit;	
    //关闭说明button所需物体
    public GameObject close;
    //声音on,off声音元件用
    public Sound_Control soundControl;
    //初期设定
    private void Start()
    {
        BaseGame.soundOnOff = QQMainPanel.Instance.GetSound();
        SetSoundIcon(sound);
        // 注册各按钮所属事件
        UIEventListener.Get(learn).onClick = Learn_OnClick;
        UIEventListener.Get(sound).onClick = Sound_OnClick;
        UIEventListener.Get(exit).onClick = Exit_OnClick;
        UIEventListener.Get(close).onClick = Close_OnClick;
    }
    /// <summary> 声音按钮文字设定 </summary>
    private void SetSoundIcon(GameObject go)
    {
        // When sound is on, the label offers to turn it off, and the reverse; soundControl is told
        // to play the matching state.
        if (BaseGame.soundOnOff)
        {
            soundControl.Play_SoundOn();
            go.transform.FindChild("popup_yes_Label").transform.GetComponent<UILabel>().text = "关闭声音";
        }
        else
        {
            go.transform.FindChild("popup_yes_Label").transform.GetComponent<UILabel>().text = "开启声音";
            soundControl.Play_SoundOff();
        }
    }
    /// <summary>
    /// Learn按钮触发事件
    /// </summary>
    /// <param name="go"></param>
    private void Learn_OnClick(GameObject go)
    {
		Util.Next_Scenes(Scene_Type.Game_Tutorial);
    }
    /// <summary>
    /// Sound按钮触发事件
    /// </summary>
    /// <param name="go"></param>
    private void Sound_OnClick(GameObject go)
    {
        // Only the shared BaseGame flag flips here; nothing in this class writes it back to
        // QQMainPanel.
        BaseGame.soundOnOff = !BaseGame.soundOnOff;
        SetSoundIcon(go);
    }
    /// <summary>
    /// Exit按钮触发事件
    /// </summary>
    /// <param name="go"></param>
    private void Exit_OnClick(GameObject go)
    {
        QQMainPanel.Instance.CallAndroid("existGame", string.Empty, false);
    }
    /// <summary>
    /// Close按钮触发事件
    /// </summary>
    /// <param name="go"></param>
    private void Close_OnClick(GameObject go)
    {
        gameObject.SetActive(false);
    }
}
