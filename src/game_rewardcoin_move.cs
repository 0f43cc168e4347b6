/*
 * Scrolls a container of reward-coin prefabs to the left and adds a random prefab each time it
 * passes another 4-unit mark. Start runs Move_Block every 0.05 s after a 1 s delay. Init(true)
 * clears all children and rewinds the container, Init(false) drops only children left of x -7, and
 * Finish stops and clears everything after 2 s.
 */
using UnityEngine;
using System.Collections;

public class game_rewardcoin_move : MonoBehaviour {
	private	Transform	myTransform;
	
	public bool isMove;	//	이동여부-- 결과창에서 'false'로 변경시 이동 정지.
	public GameObject[] rewardcoins;  //	보상코인 프리팹 
	
	private	int			updatecount;
	public bool isCreate;
	
	private	GameObject	_obj;
	
	void Start () { 
		if(myTransform == null)
			myTransform	=	transform;
		
		InvokeRepeating("Move_Block" , 1, 0.05f);
	}
	
	public void	Move_Block() {
		if(isMove == true)	//	본 플래이 중 일시 정지 상황시에는, 코인 움직임을 멈춘다.
			if(BaseGame.isPause == false)
			{
				float _posx = -0.09f;
				myTransform.Translate(_posx,0,0);
				
				// Thresholds step by 4: -4 with updatecount 0, then -8, so at 0.09 per tick a coin
				// comes about every 2.2 s.
				if (myTransform.position.x < ((updatecount +1)*-4)) {
					if(isCreate	==	true) {
						Init(false);
					}
					updatecount ++;
				}
			}
	}
	
	public void Init(bool first) {
		if(first == true){
			DestroyList(true);  // 리스트 다 지워주고 처음부터 시작.
			updatecount = 0;
			myTransform.position	=	Vector3.zero;
		}else{
			DestroyList(false);
		}
		
		// Random.Range with int arguments excludes 8, so indices 0..7 are drawn and rewardcoins
		// needs eight entries.
		_obj	= (GameObject) Instantiate(rewardcoins[Random.Range(0,8)]);	//보상코인 오브젝트 생성.
		
		isMove	=	true;
		_obj.transform.parent = transform;
		_obj.transform.position = new Vector3(2, 5.2f, 0);
	}
	
	public void Finish() {
		StartCoroutine(RewardFinish());
	}
	
	private IEnumerator RewardFinish () {
		yield return new WaitForSeconds (2);
		isMove	=	false;
		isCreate=	true;
		DestroyList(true);
	}
	
	
	private void DestroyList(bool all)
	{
		for (int i = transform.childCount - 1; i >= 0; i--) {
			Transform block = transform.GetChild(i);
			if(all == true) {
				block.transform.parent = null;
				Destroy(block.gameObject);			
			}else{
				Vector3 _posx	=	block.transform.position;					
				if(_posx.x < -7.0f ) { 
					block.transform.parent = null;
					Destroy(block.gameObject);
				}
			}
		}
	}
}
