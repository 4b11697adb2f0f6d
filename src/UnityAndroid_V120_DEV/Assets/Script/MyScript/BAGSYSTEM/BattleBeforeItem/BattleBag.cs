using UnityEngine;

public class BattleBag : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.parent = Global.i.transform;
	}
	
	void OnDestroy() {
		Destroy(gameObject);
	}
}
