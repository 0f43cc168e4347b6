/*
 * A cooldown gauge: Update counts coolTime down from coolTimeMax by frame time and shows the
 * elapsed fraction in the UISlider. IsUseSkill returns true only after coolTime has dropped below
 * zero, and then restarts the cooldown.
 */
using UnityEngine;

public class skill_button : MonoBehaviour
{
    float coolTime;
    public float coolTimeMax = 0.5f;
    UISlider silder;
    	
    void Start ()
    {
        silder = GetComponent<UISlider>();
        coolTime = coolTimeMax;
	}

    public bool IsUseSkill()
    {
        if (coolTime < 0f) {
            coolTime = coolTimeMax;
            return true;
        }
		return false;
    }

    void Fire()
    {
        if (IsUseSkill()) {
     
        }
    }
    void OnPress()
    {
        Fire();
    }

    void Update()
    {
		if (coolTime > 0f) {
			coolTime += -Time.deltaTime * 1f;
            // E.g. with max 0.5 and 0.2 left the slider shows 0.6.
            float coolTimeRate = 1f - coolTime / coolTimeMax;
            silder.sliderValue = coolTimeRate;
        }
	}
}
