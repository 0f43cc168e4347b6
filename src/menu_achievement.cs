/*
 * Shows an achievement popup for a pet unlock or a finished weekly mission. Callers reach it
 * through a static instance that is found lazily. Set_AchievementPopup looks up the popup's
 * labels, sprite and tweens on first use, then fills the texts for the given state and index. It
 * then makes the panel opaque, restarts the tweens forward and plays a sound. Hiding sets the
 * panel alpha back to zero. The instance getter runs Init, which fetches the UIPanel that alpha is
 * written to, so callers should go through instance before showing or hiding.
 */
using System;
using System.Collections.Generic;

public class menu_achievement : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject popup_obj;
    private UIPanel popup_panel;
    private UISprite popup_item_sprite;
    private UILabel popup_text_title;
    private UILabel popup_label_explain;
    private UILabel popup_label_mark;
    /// <summary>
    /// Holds the last state passed to Set_AchievementPopup, so Get_State reports which kind of
    /// popup was shown most recently.
    /// </summary>
    private Message_State message_state;
    List<achievement_type> list_popup = new List<achievement_type>();

    private TweenScale[] root_tweenscale;
    private TweenPosition[] root_tweenposition;
    private TweenAlpha[] root_tweenalpha;

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    public Message_State Get_State()
    {
        return message_state;
    }

    static menu_achievement _instance;
    public static menu_achievement instance
    {
        get
        {
            // Init runs only when the getter has to look the instance up, so a component reached
            // some other way has no popup_panel until Init is called.
            if (_instance == null)
            {
                _instance = UnityEngine.Object.FindObjectOfType(typeof(menu_achievement)) as menu_achievement;
                if (_instance == null)
                {
                    _instance = UnityEngine.GameObject.Find("65_achievement_popup").GetComponent<menu_achievement>();
                }

                _instance.Init();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Only the first call fetches the panel; later calls keep that reference.
    /// </summary>
    public void Init()
    {
        if (popup_panel == null)
        {
            popup_panel = popup_obj.GetComponent<UIPanel>();
        }
    }

    void Add_AchievementPopup(Message_State _state, int _index)
    {
        achievement_type _type = new achievement_type(_state, _index);
        list_popup.Add(_type);
    }

    /// <summary>
    /// The popup is shown and hidden through the panel's alpha alone; the GameObject stays active
    /// throughout.
    /// </summary>
    void Set_ActivePopup(bool _isActive)
    {
        if (_isActive)
        {
            popup_panel.alpha = 1.0f;
        }
        else
        {
            popup_panel.alpha = 0.0f;
        }
    }

    void Check_AchievementPopup()
    {
    }

    /// <summary>
    /// Calling Reset before Play(true) puts each tween back at its start. A popup shown again while
    /// still animating therefore starts its animation over instead of carrying on.
    /// </summary>
    void Show_PopupAchievement()
    {
        Set_ActivePopup(true);
        if (root_tweenscale != null)
        {
            for (int i = 0; i < root_tweenscale.Length; i++)
            {
                root_tweenscale[i].Reset();
                root_tweenscale[i].Play(true);
            }
        }

        if (root_tweenposition != null)
        {
            for (int i = 0; i < root_tweenposition.Length; i++)
            {
                root_tweenposition[i].Reset();
                root_tweenposition[i].Play(true);
            }
        }

        if (root_tweenalpha != null)
        {
            for (int i = 0; i < root_tweenalpha.Length; i++)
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
        Check_AchievementPopup();
    }

    void Init_AchievementPopup()
    {
        // All of these lookups are filled together, so checking popup_text_title alone tells
        // whether they are done. GetComponentsInChildren includes popup_obj itself and skips
        // inactive children.
        if (popup_text_title == null)
        {
            popup_text_title = ObjectTools.FindChild(popup_obj, "04_popup_title").GetComponent<UILabel>();
            popup_label_explain = ObjectTools.FindChild(popup_obj, "02_popup_text_sub").GetComponent<UILabel>();
            popup_label_mark = ObjectTools.FindChild(popup_obj, "03_popup_text_mark").GetComponent<UILabel>();
            popup_item_sprite = ObjectTools.FindChild(popup_obj, "05_popup_item_img").GetComponent<UISprite>();
            root_tweenscale = popup_obj.GetComponentsInChildren<TweenScale>();
            root_tweenposition = popup_obj.GetComponentsInChildren<TweenPosition>();
            root_tweenalpha = popup_obj.GetComponentsInChildren<TweenAlpha>();
        }
    }

    public void Set_AchievementPopup(Message_State _state, int _index)
    {
        Init_AchievementPopup();

        message_state = _state;

        if (_state == Message_State.PET_UNLOCK)
        {
            // A pet index becomes an item id by adding 700, so pet index 3 uses item 703 for both
            // the sprite and the name.
            popup_item_sprite.spriteName = Util_Game.Get_ItemSpriteName(_index + 700);
            popup_label_explain.text = Util_Game.Get_ItemName(_index + 700);
            popup_text_title.text = Text_Game.Get_text(TestType.Common, "TEXT_014", 0);
            popup_label_mark.text = Text_Game.Get_text(TestType.Common, "TEXT_015", 0);
        }
        else
        {
            // Any state other than PET_UNLOCK is treated as a weekly mission. _index must be a
            // valid position in the saved weekms array, and that entry's data[0] picks the title.
            Weekms_Info[] _info = SaveLoad.instance.Get_Data().weekms;
            popup_item_sprite.spriteName = "reward_emblem";
            popup_label_explain.text = Text_Game.Get_WeekMissionTitle(_info[_index].data[0]);
            popup_text_title.text = Text_Game.Get_text(TestType.Common, "TEXT_016", 0);
            popup_label_mark.text = Text_Game.Get_text(TestType.Common, "TEXT_017", 0);
        }

        // The popup is shown only after all its texts and the sprite are set, so the tweens
        // animate the filled-in content.
        Show_PopupAchievement();
    }


}

/// <summary>
/// Pairs a Message_State with an index, as Add_AchievementPopup queues them into list_popup.
/// </summary>
class achievement_type
{
    Message_State state;
    int index;
    public achievement_type(Message_State _state, int _index)
    {
        state = _state;
        index = _index;
    }
}
