/*
 * Shows this object when HelpKungfuBird is called and gives a TimerUnity the Init method, which
 * deactivates it, with TimeRemainingClude seconds (3 by default). Update calls SetWarpPosition
 * every frame.
 */
using UnityEngine;

public class ComHelpCloud : MonoBehaviour
{

    public GameObject Kungfubird;
    private float TimeRemainingClude = 3f;

    private void Awake( )
    {
    }

    private void Init( )
    {
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update( )
    {
        SetWarpPosition();
    }

    public void SetWarpPosition( )
    {
        if (BaseGame.forwordlayer == true)
        {
        }
        else if (Kungfubird) //polygon 프로젝트에서 kungfubird 가 없는 경우가 있음.
        {
        }
    }

    public void HelpKungfuBird( )
    {
        this.gameObject.SetActive(true);
        TimerUnity _tmp = new TimerUnity(Init);
        _tmp.SetTimerSecond(TimeRemainingClude);
    }
}
