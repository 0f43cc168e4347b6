/*
 * Acts as a persistent singleton that connects the game to Android and to payment channels. On
 * start it loads a key=value pay code table and a banned-word list from text resources, and it
 * survives scene loads. GamePay looks up the channel's code for a pay id and forwards it to an
 * Android method in the form that channel expects. The result comes back through CallbackGamePay,
 * which raises PayEventMessage with success or failure. GameExit either hands exiting to Android
 * or asks the player before quitting.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

public class QQMainPanel : MonoBehaviour
{
    public PayType payType;
    public static QQMainPanel Instance;
    public static bool StartLogin=true;
    //关卡数据
    public static System.Collections.Generic.Dictionary<string, string> LevelsData = new System.Collections.Generic.Dictionary<string, string>();
    //计费点数据
    static System.Collections.Generic.Dictionary<string, string> PayCode = new System.Collections.Generic.Dictionary<string, string>();
    //和谐词汇库
    public List<string> BadData;

    void Awake()
    {
        // Instance is set in Awake so other scripts can use it from their Start; a later copy of
        // this component would replace it.
        Instance = this;
    }
    
    // Use this for initialization
    void Start()
    {
        PayCode = AddBaseData("text/paycode");
        BadData = AddBadData("text/bad");
        // Keeps this object alive across scene loads, so PayCode and BadData are loaded only once.
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Each line is split at its first '=': a line K_01=a,b gives key K_01 and value a,b. A line
    /// without '=' makes Substring throw, and a repeated key makes Add throw. Both are caught and
    /// the line is skipped, so the first occurrence of a key wins.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, string> AddBaseData(string path)
    {

        System.Collections.Generic.Dictionary<string, string> data = new System.Collections.Generic.Dictionary<string, string>();
        TextAsset textAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));
        using (var strReader = new StringReader(textAsset.text))
        {
            while (true)
            {
                string line = strReader.ReadLine();
                if (line == null)
                    break;
                try
                {
                    data.Add(line.Substring(0, line.IndexOf('=')), line.Substring(line.IndexOf('=') + 1, line.Length - line.IndexOf('=') - 1));
                }
                catch (Exception)
                {
                }
            }
        }
        return data;
    }

    public List<string> AddBadData(string path)
    {

        List<string> data = new List<string>();
        TextAsset textAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));
        using (var strReader = new StringReader(textAsset.text))
        {
            while (true)
            {
                string line = strReader.ReadLine();
                if (line == null)
                    break;
                try
                {
                    // Every line is kept as is, including empty ones; UpDataNickName compares
                    // names against these entries by exact match.
                    data.Add(line);
                }
                catch (Exception)
                {
                }
            }
        }
        return data;
    }

     
    /// <summary>
    /// 调用Android端方法
    /// </summary>
    public void CallAndroid(string methodName, string str1,bool isStatic=false)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                if (isStatic)
                {
                    using (AndroidJavaClass jc2 = new AndroidJavaClass("com.zenterix.kfb.kfb.UnityMainActivity"))
                        jc2.CallStatic(methodName, jo, str1);

                }
                else
                jo.Call(methodName, str1);
            }

        }
    }



    public delegate void PayEvent(bool _success);
    /// <summary>
    /// Raised only from CallbackGamePay; subscribers receive true for a completed payment and false
    /// otherwise.
    /// </summary>
    public static event PayEvent PayEventMessage;
    public void GameExit()
    {
            // One pay type hands exiting to the Android side. Every other type shows a confirm
            // dialog: confirming logs the account out and quits, and cancelling does nothing.
            if (Instance.payType == PayType.LoveGame)
            {
                CallAndroid("existGame", string.Empty);//退出游戏回调
            }
            else
            {
                UIMessage.instance.OpenMessage_Yes_No("确定", "取消", "您确定要退出游戏吗?", bo =>
                {
                    if (bo)
                    {
                        DCAccount.logout();
                        Application.Quit();
                    }
                    else
                    {

                    }
                });
            }
    }

    public bool GetSound()
    {
        return true;
    }

    public void GamePay(int payid)
    {
        Debug.Log("payid...." + payid);
        JSONClass JsonObj;
        string payid_ = "";
        string price="";
        // The lookup runs before the switch for every pay type. A key such as payType_05 for pay
        // id 5 must therefore exist even for branches that never use payid_, or the dictionary
        // throws.
        payid_ = PayCode[payType.ToString() + "_" + string.Format("{0:00}", payid)];

        // Branches differ in what they send. Some forward the stored code or its first comma
        // field, some build JSON from its two or three comma fields, and some send the pay id
        // padded to three digits, so 5 becomes 005. The final argument chooses a static or an
        // instance Android call, and unlisted types send nothing.
        switch (Instance.payType)
        {
            case PayType.MiLi:
                CallAndroid("UnityCallAndroid_Pay", payid_);
                break;
            case PayType.LoveGame:
                JsonObj = new JSONClass();
                JsonObj.Add("orderid", payid_.Split(new char[] { ',' })[0]);
                JsonObj.Add("payname", payid_.Split(new char[] { ',' })[1]);
                CallAndroid("UnityCallAndroid_Pay", JsonObj.ToString(), true);
                break;
            case PayType.AndGame:
                CallAndroid("UnityCallAndroid_Pay", string.Format("{0:000}", payid));
                break;
            case PayType.WoShop:
                Debug.Log(string.Format("{0:000}", payid));
                CallAndroid("UnityCallAndroid_Pay", string.Format("{0:000}", payid), true);
                break;
            case PayType.ZYF:
                JsonObj = new JSONClass();
                JsonObj.Add("orderid", payid.ToString());
                JsonObj.Add("price", price);
                CallAndroid("UnityCallAndroid_Pay", JsonObj.ToString());
                break;
            case PayType.YuanLang:
                JsonObj = new JSONClass();
                JsonObj.Add("orderid", payid_.Split(new char[] { ',' })[0]);
                JsonObj.Add("paydesc", payid_.Split(new char[] { ',' })[1]);
                JsonObj.Add("payprice", payid_.Split(new char[] { ',' })[2]);
                CallAndroid("UnityCallAndroid_Pay", JsonObj.ToString(), true);
                break;
            case PayType.MiGu:
                Debug.Log("hehahahahaha");
                CallAndroid("UnityCallAndroid_Pay", string.Format("{0:000}", payid));
                break;
            case PayType.MoveMeiMei:
                CallAndroid("UnityCallAndroid_Pay", payid_.Split(new char[] { ',' })[0],true);
            break;
            default:
                break;
        }
    }

    /// <summary>
    /// Callers must start this coroutine with StartCoroutine. It posts the purchase details with
    /// Globle.Mac, a fixed channel code and the local time to the minute, waits for the request to
    /// finish and ignores the reply.
    /// </summary>
    public IEnumerator sendBuySuccessMessage(PayType type, int cid,string strmoney, string str)
    {
        string timeNows = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm");
        string strs ="1";
        string url = "http://203.0.113.10:956/dataControl.php";
        WWWForm form = new WWWForm();
        form.AddField("playerinfo", Globle.Mac);
        form.AddField("type", type.ToString());
        form.AddField("channelcode", strs);
        form.AddField("money", strmoney);
        form.AddField("cid", cid);
        form.AddField("content", str);
        form.AddField("time", timeNows);
        WWW www = new WWW(url, form);
        yield return www;
      
    }

    public void CallbackGamePay(string str)
    {
        // Takes a JSON string; a payResult of 9000 counts as success and any other value as
        // failure. With no subscribers the result is dropped.
        JSONNode JsonObj = JSON.Parse(str);
        int paySuccess=JsonObj["payResult"].AsInt;
        if (paySuccess == 9000)
        {
            if (QQMainPanel.PayEventMessage != null)
            { 
                QQMainPanel.PayEventMessage(true);
            }
        }
        else
        {
            if (QQMainPanel.PayEventMessage != null)
            { 
                QQMainPanel.PayEventMessage(false);
            }
        }
    }
}
