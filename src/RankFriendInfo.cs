/*
 * One row of a rank list: the player's id, names, picture links, level, character, pet, stage,
 * rank and score, as menu_rank fills it from the server's rank_list or the saved best scores.
 */
using UnityEngine;

public class RankFriendInfo
{
    public string ID;
    public string NickName;
    public string SmallImgurl;
    public string LargeImgurl;
    public int CLV;
    public int Chid;
    public int pid;
    public int PNDT;
    public int Rank;
    public int Score;
    public int cgn;
    public bool Push;
    public bool isShowPush;
    public Texture texture;
}
