/*
 * A two-second cooldown for the warp skill: Update counts down and fills the slider. A press fires
 * Util_Chr.Action_Warp through IsUseSkill only during normal play or the tutorial's warp steps,
 * and not while the pet's reward fever is on.
 */
using UnityEngine;

public class skill_warp : MonoBehaviour
{
    float coolTime = 2f;
    float coolTimeMax = 2f;

    public UISlider m_slider;
    public game_pet gp;
    void Start () {
        coolTime = coolTimeMax;
	}
    
    public bool IsUseSkill() {
        if (coolTime < 0f) {
            coolTime = coolTimeMax;
            return true;
        }
		return false;
    }

    public void Fire()
    {
        if (IsUseSkill()) {
            Util_Chr.Action_Warp();
        }
    }
    void OnPress()
    {
        // In the tutorial, the press is accepted only when the tutorial expects a warp jump
        // action.
        if(BaseGame.game_state == GAME_STATE.GAME || (Util.Check_TutorialAction(CHR_STATE.JUMP_WARP1)) || Util.Check_TutorialAction(CHR_STATE.JUMP_WARP2))
        {
            
            if (gp.m_isRewardFever==false)
            {
                Fire();
            }
        }
    }
    
    void Update()
    {
		if (coolTime > 0f) {
			coolTime += -Time.deltaTime * 1f;
            // E.g. with 0.5 seconds left of 2 the slider shows 0.75.
            float coolTimeRate = 1f - coolTime / coolTimeMax;
            m_slider.sliderValue = coolTimeRate;
        }
	}
}
