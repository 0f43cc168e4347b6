/*
 * A runner figure for a ranked player the character is overtaking. SetStart, called from game_ui,
 * shows the nickname, places the runner at the right and starts a leftward drift. A hit from the
 * character while its power check passes plays the death animation, adds score and a mission
 * count, and switches the drift down-left.
 */
using UnityEngine;

public class over_chr_script : MonoBehaviour
{
    public SmoothMoves.BoneAnimation hero_animation;
    public bool isUpdate;
    public bool DeathUpdate;
    /// <summary>
    /// Indexed by (int)CHR_STATE, so this order must match that enum.
    /// </summary>
    private string[] ani_name = {
		"idle_A1", "idle_A1", "ready_A1", "run_A1", "punch_A1", "punch_A2", "kick_A1", "jump_warp_A1", 
		"ready_A1", "jump_normal_A1", "jump_warp_A1", "jump_warp_A2", "jump_normal_A1", "jump_land_A1",
		"jump_warp_A1", "jump_warp_A2", "damage_A1", "die_A1","skill_punch_A1"};
    public UILabel m_nickname;
    public int m_chid;
    void Start()
    {
        isUpdate = false;
        DeathUpdate = false;
        hero_animation.Play(Get_AniName(CHR_STATE.RUN,1));
    }

    void Update()
    {
        if (isUpdate)
        {
            if (DeathUpdate)
            {
                // Movement is a fixed step per frame, not scaled by frame time.
                transform.Translate(-0.02f, -0.02f, 0);
            }
            else
            {
                transform.Translate(-0.01f, 0, 0);
            }
        }
    }

    public void SetStart(string nickname,int chid)
    {
        // Double quotes are trimmed from both ends of the nickname.
        m_nickname.text = nickname.Trim(new char[] { '\"' });	
        isUpdate = true;
        DeathUpdate = false;
        m_chid = chid;
        transform.localPosition = new Vector3(1.82f, -0.34f, -0.02f);
        hero_animation.Play(Get_AniName(CHR_STATE.RUN, chid));
    }

    string Get_AniName(CHR_STATE _type,int chid) {
        int c_num = 0;
        // chid 600 to 604 map to 0 to 4; any other value, such as the 1 passed in Start, falls
        // back to 0. E.g. chid 602 gives the prefix "c02_".
        switch (chid) {
            case 600: c_num = 0; break;
            case 601: c_num = 1; break;
            case 602: c_num = 2; break;
            case 603: c_num = 3; break;
            case 604: c_num = 4; break;
        }
        return string.Format("c{0:00}_{1}", c_num, ani_name[(int)_type]);
    }

    void OnTriggerEnter(Collider other) {
        if (Util.Check_ChrCrash(other.tag) || Util.Check_ChrCrash(other.name)) {
            if (BaseGame.chrscript.Get_Power()) {
                hero_animation.Play(Get_AniName(CHR_STATE.DIE, m_chid));
                Game_Mgmt.instance.Set_GameScore("meteo");
                DeathUpdate = true;
                Globle.MissionCount[(int)NEW_MISSION_TYPE.MISSION_BEYOND]++;
            }
        }
    }
    void OnGUI() {
    }
}
