/*
 * Stretches the object once at startup by comparing the screen's aspect ratio with the 960x640
 * reference; axes without their flag stay at 1.
 */
using UnityEngine;

public class YXStrench : MonoBehaviour {

	public float standardWidth = 960;
	public float standardHeight = 640;
	private float screenWidth;
	private float screenHeight;
	private Vector3 scale;
	
	public bool isStrechX;
	public bool isStrechY;

	void Start () {
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		scale = Vector3.one;
		
		Scale ();
	}

	void Scale ()
	{
		if (isStrechX)
		{
			// A 1280x640 screen gives 1280*640/(640*960) ≈ 1.33.
			scale.x = screenWidth * standardHeight / (screenHeight * standardWidth);
        }

		if (isStrechY)
		{
			scale.y = screenHeight * standardWidth / (screenWidth * standardHeight);
		}
		transform.localScale = scale;
	}
}
