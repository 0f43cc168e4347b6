/*
 * Drives two NGUI sprites through a repeating, frame-counted pulse: each Update counts down, then
 * snaps a sprite toward a target position and scale and replays its "dlb" animation once. When the
 * first sprite resets it sets isCanStart, which lets the second sprite run its own countdown until
 * that sprite resets and clears the flag, so the second pulse follows each first one. Start hides
 * XGLB when the saved isHideXGLB flag is set and restores the first sprite's name from save data.
 */
using UnityEngine;

public class GifControl : MonoBehaviour {

    public GameObject Gif;
    public UISprite Gifs;//获取sprite组件

    public GameObject Gif2;
    public UISprite Gifs2;//获取第二个需要闪烁的gif动画sprite组建

    public GameObject XGLB;

    /// <summary>
    /// The counters drop by 1 per frame, not per second, so the timing depends on the frame rate.
    /// </summary>
    float times = 150f;//定义第一个图片改变位置的倒计时
    float times2 = 250f;//定义第一个图片第二次等待时间

    bool isCanStart;//检查是否调用第二个gif动画
    float time3 = 100f;//定义第二张图片第一次等待时间
    float time4 = 200f;//定义第二张图片第二次等待时间

    //取值赋给第一张图片
    Vector3 L1 = new Vector3(90, 66, 1);
    Vector3 L2 = new Vector3(110, 86, 1);
    Vector3 L3 = new Vector3(1.7f, 31.7f, 0);
    Vector3 L4 = new Vector3(1.7f, 35f, 0);
    //取值赋给第二张图片
    Vector3 g1 = new Vector3(95, 60, 1);
    Vector3 g2 = new Vector3(110, 75, 1);
    Vector3 g3 = new Vector3(1.7f, 31.7f, 0);
    Vector3 g4 = new Vector3(1.7f, 35f, 0);

	void Start () 
    {
	    if(SaveLoad.instance.Get_Data().isHideXGLB)//判断是否隐藏新功能图标，当标记为真的时候，隐藏旁边的新功能两个字
        {
            XGLB.SetActive(false);
        }
        Gifs.spriteName = SaveLoad.instance.Get_Data().strSpriteName;
	}
    //返回值，获取第一个gif动画图片的坐标
    private Vector3 GetLocation()
    {
        float X = Gifs.transform.localPosition.x;
        float Y = Gifs.transform.localPosition.y;
        float Z = 0;
        return new Vector3(X, Y, Z);
    }
    //返回值，获取第二个gif动画图片的坐标
    private Vector3 GetLocation2()
    {
        float X = Gifs2.transform.localPosition.x;
        float Y = Gifs2.transform.localPosition.y;
        float Z = 0;
        return new Vector3(X, Y, Z);
    }
    //返回值，获取第二个gif动画图片的尺寸
    private Vector3 GetIt2()
    {
        float X = Gifs2.transform.localScale.x;
        float Y = Gifs2.transform.localScale.y;
        float Z = 0;
        return new Vector3(X, Y, Z);
    }
    //返回值，获取第一个gif动画图片的尺寸
    private Vector3 GetIt()
    {
        float X = Gifs.transform.localScale.x;
        float Y = Gifs.transform.localScale.y;
        float Z = 0;
        return new Vector3(X, Y, Z);
    }

	void Update () 
    {
        ChangeGif();//闭环调用更换现实动画
        if (isCanStart)//判断是否可以第二个gif动画
        {
            ChangeGif2();//第二个动画的闭环
        }
    }
    private void ChangeGif()//第一个gif第二个gif动画一个方法，循环显示闪烁的过程。
    {
        // With times at 150 and times2 at 250, the pulse block runs on every call from the 150th
        // to the 250th. Both then reset to 200 and 300, giving about 100 active frames in each
        // later 300-frame cycle.
        times -= 1;
        times2 -= 1;
        if (times <= 0)//通过计数判断执行第一次动画开始
        {
            //除以定值是因为定义的时候减去的位置过大，默认从起始位置开始，然后这是最小状态起始，然后一直往大了走。所以原始坐标点定义成除以5
            //lerp 提供两个值，以及百分比，根据百分比存在于两个值之间
            Gifs.transform.localPosition = GetLocation() / 5f + Vector3.Lerp(L3, L4, 5);
            // Scale follows the same pattern: a twentieth of the current scale plus L2, the
            // clamped end of the lerp.
            Gifs.transform.localScale = GetIt() / 20f + Vector3.Lerp(L1, L2, 5);
            //获取组件中包含的animation组件
            Animation an = Gif.gameObject.GetComponent<Animation>();
            an.enabled = true;
            AnimationState a = an["dlb"];
            a.wrapMode = WrapMode.Once;//动画只播放一次
            an.Play("dlb");//Animation 组建里已经有这个动作的
        }
        if (times2 <= 0)
        {
            times = 200f;
            times2 = 300f;
            // The reversed lerps, with t clamped to 1, put the sprite back exactly on L1 scale and
            // L3 position.
            Gifs.transform.localScale = Vector3.Lerp(L2, L1, 5);
            Gifs.transform.localPosition = Vector3.Lerp(L4, L3, 5);//一次定义两次变幻
            isCanStart = true;
        }
    }
    private void ChangeGif2()
    {
        time3 -= 1;
        time4 -= 1;
        // time3 and time4 only advance while isCanStart is true, so they pause between pulses.
        // Their 100/200 values give an active window from the 100th to the 200th call.
        if (time3 <= 0)
        {
            Gifs2.transform.localPosition = GetLocation2() / 5f + Vector3.Lerp(g3, g4, 5);
            Gifs2.transform.localScale = GetIt2() / 20f + Vector3.Lerp(g1, g2, 5);
            Animation an = Gif2.gameObject.GetComponent<Animation>();
            an.enabled = true;
            AnimationState a = an["dlb"];
            a.wrapMode = WrapMode.Once;//动画只播放一次
            an.Play("dlb");//Animation 组建里已经有这个动作的
        }
        if (time4 <= 0)
        {
            time4 = 200f;
            time3 = 100f;
            Gifs2.transform.localScale = Vector3.Lerp(g2, g1, 5);
            Gifs2.transform.localPosition = Vector3.Lerp(g4, g3, 5);
            isCanStart = false;
        }
    }
}
