/*
 * Shows two rank entries on a popup: SetData fills the player's and the other entry's rank items,
 * animationStart moves the panel on screen and replays both slide tweens, and StartLight runs the
 * two flash rotations. Set_Ok and Set_Share both return the result screen to RESULT_VIEW, move the
 * panel to x 1110 and deactivate it. Set_Ok also messages the result panel with SetOverrankFalse.
 */
using UnityEngine;

public class menu_overrank_popup : MonoBehaviour {

	public GameObject myrank;
	public GameObject friendrank;
	
	public TweenRotation flash1;
	public TweenRotation flash2;
	
	public GameObject MyLight;
	
	public GameObject btn_ok;
	public GameObject btn_share;
	public menu_result_new menuresultnew;
		
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static menu_overrank_popup MenuRankEffect;
	
	void Awake(){
		MenuRankEffect = this;
	}
	
	public void animationStart(){
		setPos(true);
		// The light stays hidden when the slide starts; StartLight shows it and restarts both
		// flashes.
		MyLight.SetActive(false);
		myrank.GetComponent<TweenPosition>().Reset();
		friendrank.GetComponent<TweenPosition>().Reset();
		myrank.GetComponent<TweenPosition>().Play(true);
		friendrank.GetComponent<TweenPosition>().Play(true);
	}
	
	public void SetData(RankFriendInfo mySelf,RankFriendInfo other){
		myrank.GetComponent<item_rank>().Set_RankItem (mySelf);
		friendrank.GetComponent<item_rank>().Set_RankItem (other);
	}
	
	public void setPos(bool ispos){
		if(ispos){
			this.transform.localPosition = new Vector3(0,0,-5);
		}else{	
			this.transform.localPosition = new Vector3(1110,0,-5);
		}
	}
	
	private void Set_Ok(){
		
		Util.SendMessage_UiPanel ("53_game_result_new", "SetOverrankFalse");
		
		menuresultnew.Change_State(RESLUTNEW_STATE.RESULT_VIEW);
		setPos(false);
		this.transform.gameObject.SetActive(false);
	}
	
	private void Set_Share(){
		menuresultnew.Change_State(RESLUTNEW_STATE.RESULT_VIEW);
		setPos(false);
		this.transform.gameObject.SetActive(false);
		print("share");
	}
	
	private void StartLight(){
		MyLight.SetActive(true);
		
		flash1.Reset();
		flash2.Reset();
		flash1.Play(true);
		flash2.Play(true);
	}
	
}
