using UnityEngine;

public class shakingGet : MonoBehaviour {
	bool m_bStart;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (m_bStart == true) {
		}
	}

	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.layer != 0)		{
			Destroy(gameObject);
		}
	}
}
