/*
 * Stage-clear popup. Set_ClearPopup gathers the child tweens once, makes popup_obj's UIPanel
 * opaque, replays every tween from the start and plays the bomb sound. Hiding sets the alpha back
 * to 0. The static instance property finds the component lazily and runs Init, so popup_panel is
 * cached before first use.
 */
using UnityEngine;

public class menu_gameclear : MonoBehaviour {

    public GameObject popup_obj;
    public GameObject popupfx_obj;


    private UIPanel popup_panel;
    private TweenScale[] root_tweenscale;
    private TweenPosition[] root_tweenposition;
    private TweenAlpha[] root_tweenalpha;


    private static menu_gameclear _instance;
    public static menu_gameclear instance
    {
        get
        {
            if (_instance == null)
            {

                // Looks for the component by type first, then by object name.
                _instance = GameObject.FindObjectOfType(typeof(menu_gameclear)) as menu_gameclear;
                if (_instance == null)
                {
                    _instance = GameObject.Find("66_worldmap_success_popup").GetComponent<menu_gameclear>();

                }
                _instance.Init();
            }
            return _instance;
        }
    }

    public void Init()
    {
        if (popup_panel == null) popup_panel = popup_obj.GetComponent<UIPanel>();
    }

    /// <summary>
    /// Visibility is controlled only by panel alpha; the objects stay active.
    /// </summary>
    void Set_ActivePopup(bool _isActive)
    {
        if (_isActive == true)
        {
            popup_panel.alpha = 1;
        }
        else
        {
            popup_panel.alpha = 0;
        }
    }

    void Show_PopupClear()
    {

        Set_ActivePopup(true);

        if (root_tweenscale != null)
        {
            for (int i = 0; i < root_tweenscale.Length; ++i)
            {
                // Reset before Play so each showing restarts the tween from its beginning.
                root_tweenscale[i].Reset();
                root_tweenscale[i].Play(true);
            }
        }
        if (root_tweenposition != null)
        {
            for (int i = 0; i < root_tweenposition.Length; ++i)
            {
                root_tweenposition[i].Reset();
                root_tweenposition[i].Play(true);
            }
        }
        if (root_tweenalpha != null)
        {
            for (int i = 0; i < root_tweenalpha.Length; ++i)
            {
                root_tweenalpha[i].Reset();
                root_tweenalpha[i].Play(true);
            }
        }
        BaseGame.sound.Play_MultySound(Re_Sound.EFF_BOMB);
    }

    void Hide_Popup()
    {
        Set_ActivePopup(false);
    }

    void Init_ClearPopup()
    {
        // Filled once; the scale array alone guards all three, and the alpha tweens come from
        // popupfx_obj, not popup_obj.
        if (root_tweenscale == null)
        {
            root_tweenscale = popup_obj.GetComponentsInChildren<TweenScale>();
            root_tweenposition = popup_obj.GetComponentsInChildren<TweenPosition>();
            root_tweenalpha = popupfx_obj.GetComponentsInChildren<TweenAlpha>();
        }
    }

    public void Set_ClearPopup()
    {

        Init_ClearPopup();
        Show_PopupClear();
    }
}
