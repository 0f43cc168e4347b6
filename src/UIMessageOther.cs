using UnityEngine;
using System;

public class UIMessageOther : MonoBehaviour {

    /// <summary>
    /// 确定按钮
    /// </summary>
    public GameObject ok;
    /// <summary>
    /// 文本框
    /// </summary>
    public UILabel text;
    /// <summary>
    /// Message 对象
    /// </summary>
    private GameObject message;
    /// <summary>
    /// UIMessageEvol
    /// </summary>
    public static UIMessageOther UI_Message;
    /// <summary>
    /// 关闭
    /// </summary>
    public GameObject Close;
    /// <summary>
    /// 蛇形图片
    /// </summary>
    public UISprite uitexture;
    void Awake()
    {
        UI_Message = this;
    }
    void Start()
    {
        message = gameObject.transform.FindChild("Message").gameObject;
        UIEventListener.Get(Close).onClick = Close_OnClick;
    }
    /// <summary>
    /// 关闭
    /// </summary>
    /// <param name="go"></param>
    public void Close_OnClick(GameObject go) 
    {
        message.SetActive(false);
    }
    /// <summary>
    /// 打开信息框
    /// </summary>
    /// <param name="enable">确定按钮是否可用</param>
    /// <param name="texture">图片名</param>
    /// <param name="text">信息</param>
    /// <param name="act">按钮点击回调事件</param>
    public void OpenMessage(bool enable,string texture, string text, Action<bool> act)
    {
        this.text.text = text;
        message.SetActive(true);
        uitexture.spriteName = texture;
        if (enable)
        {
            ok.GetComponentInChildren<UIButton>().isEnabled = true;
            UIEventListener.Get(ok).onClick = delegate(GameObject go)
            {
                message.SetActive(false);
                act(true);
            };
        }
        else 
        {
            ok.GetComponentInChildren<UIButton>().isEnabled = false;
        }
    }
}
