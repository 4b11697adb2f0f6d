/*
 * Waits one frame, then checks every Update until streamed level 1 can be loaded, and then starts
 * one async load of level 0.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// unity code
/// </summary>
public class Preload : MonoBehaviour {

	public bool isChk = false;

	public static void LoadGame() {
		Application.LoadLevelAsync(0);
	}

	public IEnumerator Start() {
		yield return new WaitForEndOfFrame();
		isChk = true;
	}

	public void Update() {
		if (!isChk) { return; }
		if (!Application.CanStreamedLevelBeLoaded(1)) { return; }
		isChk = false;
		LoadGame();
	}
}
