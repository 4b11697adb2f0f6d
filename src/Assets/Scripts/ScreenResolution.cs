using UnityEngine;

public class ScreenResolution : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.localScale = new Vector3(Screen.width, Screen.height);
	}
}
