using UnityEngine;

public class CatItem : MonoBehaviour 
{
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnClick()
	{
		SelfInfo.i.UpdateItems(transform);
	}
}
