using UnityEngine;

public class game_friend : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (new Vector3 (-Time.deltaTime * Random.Range (0.08f, 0.15f), 0, 0));
	}
}
