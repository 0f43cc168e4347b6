/*
 * Drives one row in a mission list. SetAchievementItem copies a Mission's name, description and
 * progress into the row's labels and slider. It enables the claim button only when the target is
 * reached and the reward is not yet taken. SetGetAlready later switches the row to its claimed
 * look. Clicking the row calls RedirectButtonClick, which uses the stored mission's Mission_Class
 * to hide the mission panel and, for a few classes, open a shop tab. Button state is shown through
 * a half-transparent overlay sprite found by child name.
 */
using UnityEngine;

public class Mission_Item : MonoBehaviour {

    public UISprite get_img;
    public UISlider prosess;
    public UILabel prosessText;
    public UILabel name;
    public UILabel describe;
    public UIButton btnAward;
    /// <summary>
    /// Set by SetAchievementItem and read by RedirectButtonClick, so a row must be filled before it
    /// is clicked.
    /// </summary>
    Mission mission;

    private UISprite _disable_img;

    private UISprite mission_item_img;
    private UILabel mission_item_value;

    // Use this for initialization
    void Start()
    {
        // Resizes the row's collider to 380 by 65 and recentres it horizontally while keeping its
        // vertical offset, so the whole row takes clicks.
        if (GetComponent<BoxCollider>())
        {
            GetComponent<BoxCollider>().size = new Vector3(380, 65, 0);
            GetComponent<BoxCollider>().center = new Vector3(0, GetComponent<BoxCollider>().center.y, 0);
        }

        // This registers the click on the row itself; the award button's state is handled
        // separately through Set_GetBtnData.
        UIEventListener.Get(this.gameObject).onClick = this.RedirectButtonClick;
    }

    #region 成就
    public void SetAchievementItem(Mission mission)
    {
        this.mission = mission;
        // Double quotes are stripped from the name and description before display.
        this.name.text = mission.Name.Replace("\"", string.Empty);
        this.describe.text = mission.Describe.Replace("\"", string.Empty);
        // The child must exist under exactly this name, because the result is used without a
        // check.
        this._disable_img = this.transform.FindChild("06_mission_btn_disable").GetComponent<UISprite>();

        // Hidden by default; only the claimed branch turns it back on.
        this.get_img.gameObject.SetActive(false);
        // Progress at or above the target shows the target on both sides: 12 of 10 displays 10/10
        // with a full slider. Below the target, 7 of 10 displays 7/10, sets the slider to 0.7 and
        // keeps the button disabled.
        if (mission.ProgessOne >= mission.AllProgessOne)
        {
            this.prosessText.text = string.Format("{0}/{1}", mission.AllProgessOne, mission.AllProgessOne);
            this.prosess.sliderValue = (float)mission.AllProgessOne / mission.AllProgessOne;
            // Claimed: the button is turned off and the check image shown. Unclaimed: the button
            // is turned on so the reward can be collected.
            if (mission.Already)
            {
                Set_GetBtnData(this.btnAward, this._disable_img, false);
                this.get_img.gameObject.SetActive(true);
            }
            else
            {
                Set_GetBtnData(this.btnAward, this._disable_img, true);
            }
        }
        else
        {
            this.prosessText.text = string.Format("{0}/{1}", mission.ProgessOne, mission.AllProgessOne);
            this.prosess.sliderValue = (float)mission.ProgessOne / mission.AllProgessOne;
            Set_GetBtnData(this.btnAward, this._disable_img, false);
        }
    }

    public void SetGetAlready()
    {
        // Fetches the overlay again, so this works even if SetAchievementItem has not been called
        // first.
        this._disable_img = this.transform.FindChild("06_mission_btn_disable").GetComponent<UISprite>();
        Set_GetBtnData(this.btnAward, this._disable_img, false);
        this.get_img.gameObject.SetActive(true);
    }

    #endregion
   
    #region 按键管理
    /// <summary>
    /// Shows the sprite fully or hides it through alpha alone, then resizes it to its texture size.
    /// </summary>
    void Set_SuccessData(UISprite _img, bool _isSuccess)
    {
        if (_isSuccess)
        {
            _img.alpha = 1.0f;
        }
        else
        {
            _img.alpha = 0.0f;
        }
        _img.MakePixelPerfect();
    }
    /// <summary>
    /// Enabling clears the overlay and enables the button. Disabling sets the overlay to half
    /// opacity and disables the button, so the look and the input state always change together.
    /// </summary>
    void Set_GetBtnData(UIButton _button, UISprite _disable_img, bool _isActive)
    {
        if (_isActive)
        {
            _disable_img.alpha = 0.0f;
            _button.isEnabled = true;
        }
        else
        {
            _disable_img.alpha = 0.5f;
            _button.isEnabled = false;
        }
    }
    void Award_OnClick(GameObject go)
    {
        print("award_onclick");
    }
    void Recharge_OnClick(GameObject go)
    {
        // Only logs, then asks the welfare panel to show itself.
        print("recharge_onclick");
        Util.SendMessage_UiPanel("70_menu_Welfare", "Show_Welfare");
    }

    #endregion

    /// <summary>
    /// Every class from 1 to 39 except 21, 30 and 34 hides the mission panel. Class 1 also sends
    /// Shop_DragonBall to the top menu panel, 22 and 31 send Shop_Coin, and 32 sends Shop_Joomuck.
    /// Classes 21, 30 and 34, and any value outside 1 to 39, do nothing.
    /// </summary>
    public void RedirectButtonClick(GameObject go)
    {
        switch (this.mission.Mission_Class)
        {
            case 1://分数
                Util.SendMessage_UiPanel("10_menu_top", "Shop_DragonBall");
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 2://等级
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 3://强化
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 4://强化
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 5://强化
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 6://强化
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 7://强化
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 8://技能
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 9://技能
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 10://技能
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 11://技能
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 12://技能
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 13://技能
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 14://技能
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 15://技能
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 16://技能
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 17://布
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 18://布
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 19://布
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 20://布
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 21://布
                break;
            case 22://宠物
                Util.SendMessage_UiPanel("10_menu_top", "Shop_Coin");
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission"); 
                break;
            case 23://宠物
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 24://宠物
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");
                break;
            case 25://宠物
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission");  
                break;
            case 26://宠物
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission"); 
                break;
            case 27://宠物
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission"); 
                break;
            case 28://宠物
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission"); 
                break;
            case 29://宠物
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission"); 
                break;
            case 30://装备
                break;
            case 31://装备
                Util.SendMessage_UiPanel("10_menu_top", "Shop_Coin");
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission"); 
                break;
            case 32://装备
                Util.SendMessage_UiPanel("10_menu_top", "Shop_Joomuck");
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission"); 
                break;
            case 33://装备
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission"); 
                break;
            case 34://装备
                break;
            case 35://转盘
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission"); 
                break;
            case 36://转盘
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission"); 
                break;
            case 37://转盘
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission"); 
                break;
            case 38://转盘
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission"); 
                break;
            case 39://宠物
                Util.SendMessage_UiPanel("17_menu_wmission", "Hide_Mission"); 
                break;
        
        }
    }
}
