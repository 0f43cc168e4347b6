/*
 * Scrolls the bonus-round backdrop left each frame while the reward fever is on, with a separate
 * speed per layer. The two cloud rows jump back to x = 4 after passing x = -7, while bg and cloud3
 * drift without wrapping.
 */
using UnityEngine;

public class RewardBg_Control : MonoBehaviour {

	public GameObject bg;
	public GameObject[] cloud1;
	public GameObject[] cloud2;
	public GameObject cloud3;
	float[] speed = {-0.001f, -0.01f, -0.05f, -0.001f};
	
	void Update () {
		if (BaseGame.boardcontrol) {
			if (BaseGame.boardcontrol.gp.m_isRewardFever) {
				bg.transform.Translate (speed[0],0,0);
				cloud3.transform.Translate (speed[3],0,0);
				for (int i = 0; i < cloud1.Length; i ++) {
					cloud1[i].transform.Translate (speed[1],0,0);
					if (cloud1[i].transform.position.x < -7.0f) {
						cloud1[i].transform.position = new Vector3 (4,4.5f,0.8f);
					}
				}
				for (int i = 0; i < cloud2.Length; i ++) {
					cloud2[i].transform.Translate (speed[2],0,0);
					if (cloud2[i].transform.position.x < -7.0f) {
						cloud2[i].transform.position = new Vector3 (4,3.5f,-1.0f);
					}
				}
			}
		}
	}
}
