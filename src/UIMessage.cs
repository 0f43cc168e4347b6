using UnityEngine;
using System;

/// <summary>
/// 信息框
/// </summary>
public class UIMessage : MonoBehaviour {


    /// <summary>
    /// 文本框
    /// </summary>
    public UILabel text;
    /// <summary>
    /// Message 对象
    /// </summary>
    public GameObject message;
    /// <summary>
    /// 确定按钮
    /// </summary>
    public GameObject ok;
    /// <summary>
    /// 标题
    /// </summary>
    public UILabel title;
    public static UIMessage instance;
    /// <summary>
    /// TWoButton Box
    /// </summary>
    public GameObject Yes;
    /// <summary>
    /// TWoButton
    /// </summary>
    public GameObject No;
    /// <summary>
    /// 显示信息提示
    /// </summary>
    public GameObject show;
    /// <summary>
    /// 限时折扣商品
    /// </summary>
    public UILabel TimeText;
    public GameObject MessageTime;
    /// <summary>
    /// 限时折扣商品
    /// </summary>
    public UISprite ui;
    /// <summary>
    /// 限时折扣商品
    /// </summary>
    private Color colorText;
    private Color colorui;
    /// <summary>
    /// 动画
    /// </summary>
    public TweenAlpha tween;
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        message = gameObject.transform.FindChild("Message").gameObject;
    }
    /// <summary>
    /// 打开信息框
    /// </summary>
    /// <param name="title">标题</param>
    /// <param name="text">信息</param>
    /// <param name="act">按钮点击回调事件</param>
    public void OpenMessage(string title, string text, Action<bool> act)
    {
        show.SetActive(false);
        Yes.SetActive(false);
        No.SetActive(false);
        ok.SetActive(true);
        this.title.gameObject.SetActive(true);
        this.title.text = title;

        this.text.text = text;
        message.SetActive(true);
        UIEventListener.Get(ok).onClick = delegate(GameObject go)
        {
            message.SetActive(false);
            act(true);
        };
    }
    /// <summary>
    /// 打开信息框
    /// </summary>
    /// <param name="yes">确定按钮文字</param>
    /// <param name="no">取消按钮文字</param>
    /// <param name="text">信息</param>
    /// <param name="act">按钮点击回调事件</param>
    public void OpenMessage_Yes_No(string yes,string no,string text, Action<bool> act)
    {
        show.SetActive(false);
        ok.SetActive(false);
        title.gameObject.SetActive(false);
        message.SetActive(true);
        Yes.SetActive(true);
        No.SetActive(true);

        Yes.GetComponentInChildren<UILabel>().text = yes;
        No.GetComponentInChildren<UILabel>().text = no;

        this.text.text = text;

        UIEventListener.Get(Yes).onClick = delegate(GameObject go)
        {
            message.SetActive(false);
            act(true);
        };
        UIEventListener.Get(No).onClick = delegate(GameObject go)
        {
            message.SetActive(false);
            act(false);
        };
    }
    /// <summary>
    /// 限时折扣商品
    /// </summary>
    /// <param name="text"></param>
    public void OpenMessage_Time(string text)
    {
        tween.Reset();
        MessageTime.SetActive(true);
        colorText = TimeText.color;
        colorui = ui.color;
        tween.enabled = true;
        TimeText.text = text;
     
    }
    private void CallFinished() 
    {
        ui.color = colorui;
        TimeText.color = colorText;
        MessageTime.SetActive(false);
    }
}
