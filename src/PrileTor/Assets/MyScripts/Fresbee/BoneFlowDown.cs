/*
 * After OnStart, drops the object from starting toward destination.y with growing steps. On
 * arrival it notifies receiver with functionName and hides itself. Only y moves; x and z keep the
 * starting values.
 */
using UnityEngine;
public class BoneFlowDown : MonoBehaviour {
	public Vector3 starting;
	public Vector3 destination;

	public float a;

	public GameObject receiver;
	public string functionName;

	bool isStart;
	float t;

	Vector3 v3;
	void Start(){
	}
	void Update(){
		if (isStart) {
			t+=Time.deltaTime;
			// s is taken off the running y, not off starting, so each step is larger than the
			// last. For example, a=2 at t=0.1 gives a step of 0.01.
			float	s = 0.5f*a*t*t;
			v3.y-=s;
			if(v3.y <= destination.y){
				isStart = false;
				receiver.SendMessage(functionName,SendMessageOptions.DontRequireReceiver);
				DiaAppBone();
			}
			else
				transform.localPosition = v3;
		}
	}
	/// <summary>
	/// Raises the start event.
	/// </summary>
	public void OnStart(){
		NGUITools.SetActive(gameObject, true);
		isStart = true;
		t = 0;
		v3 = starting;
	}
	void DiaAppBone(){
		NGUITools.SetActive(gameObject, false);
	}
}
