/*
 * Holds one shared instance, set on Awake, with three empty string-keyed texture dictionaries
 * created fresh each time Awake runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class DogRef : MonoBehaviour
{
	public static DogRef i;

	public Dictionary<string, Texture2D> dkinTts;
	public Dictionary<string, Texture2D> dkinATts;
	public Dictionary<string, Texture2D> dEyeTts;

	public void Awake() {
		i = this;
		dkinTts = new Dictionary<string, Texture2D>();
		dkinATts = new Dictionary<string, Texture2D>();
		dEyeTts = new Dictionary<string, Texture2D>();
	}
}
