// Part of a stand-in of the Unity 3.5 engine: the hooks through which a host program plays the Unity player's part (not Unity API).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Folder of the Resources data files (Resources.Load reads path + .xml/.txt/.json/.bytes there); also Application.dataPath.</summary>
		public static string DataFolder;
		/// <summary>Application.persistentDataPath.</summary>
		public static string PersistentFolder;
		/// <summary>The file PlayerPrefs are loaded from (when set) and saved to.</summary>
		public static string PrefsFile { get => prefsFile; set { prefsFile = value; PlayerPrefs.Open(value); } }
		static string prefsFile;
		/// <summary>Application.platform.</summary>
		public static RuntimePlatform Platform = RuntimePlatform.Android;
		/// <summary>Set by Application.Quit: the host should stop.</summary>
		public static bool Quit;
		/// <summary>Exceptions thrown by scripts in engine callbacks (Awake, Update, coroutines, messages...): logged and kept here (the first thousand), as the player goes on.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>Which MonoBehaviours get blank placeholders in their null public engine/NGUI fields when added: by default the game's, not the engine's or NGUI's own.</summary>
		public static Func<Type, bool> PlaceholderFields = t => t.Assembly != typeof(Object).Assembly && t.Assembly.GetName().Name != "NGUI";

		/// <summary>Runs one frame: Start, FixedUpdate, Update, Invokes, coroutines, LateUpdate, OnGUI, end of frame, level loads, deferred Destroy.</summary>
		public static void Frame(float deltaTime)
		{
			// input given between frames stands for input in the last one, whose end takes what it destroyed (as Unity's takes what
			// a script destroyed): gone before the next frame's scripts run
			Engine.DestroyDue();
			// (the replies in flight come in the frame's time, as on a device, however fast the host runs frames)
			WWW.AwaitReplies(deltaTime);
			Time.Advance(deltaTime);
			Engine.Frame();
			Input.EndFrame();
		}

		/// <summary>What Application.LoadLevel(name or index) builds.</summary>
		/// <summary>The game's own scripts that a prefab holds, by resource path: prefabs are not here, so the host adds them to the blank one.</summary>
		public static readonly Dictionary<string, Action<GameObject>> Prefabs = new Dictionary<string, Action<GameObject>>();
		public static void RegisterLevel(string name, int index, Action build)
		{
			Application.levels.RemoveAll(l => l.name == name || l.index == index);
			Application.levels.Add(new Application.Level { name = name, index = index, build = build });
		}

		public static Touch Touch(int fingerId, Vector2 position, TouchPhase phase) => Touch(fingerId, position, phase, Vector2.zero, 1);
		public static Touch Touch(int fingerId, Vector2 position, TouchPhase phase, Vector2 deltaPosition, int tapCount) =>
			new Touch { id = fingerId, pos = position, ph = phase, delta = deltaPosition, taps = tapCount, dt = Time.deltaTime };
		/// <summary>The touches of the next frame; after it ended ones go and the others become Stationary. The mouse's position
		/// follows the first finger, as on a touch device.</summary>
		public static void SetTouches(params Touch[] touches)
		{
			Input.touchList.Clear();
			Input.touchList.AddRange(touches);
			if (touches.Length > 0) Input.mouse = touches[0].pos;
		}
		public static void SetMouse(Vector3 position, bool down) { Input.mouse = position; Input.mouseDown = down; }
		/// <summary>A key held for the next frame.</summary>
		public static void PressKey(KeyCode key) => Input.keysDown.Add(key);

		/// <summary>A click for the next frame's OnGUI: on the button with this label...</summary>
		public static void QueueGuiClick(string label) => GUI.clicks.Add(new GUI.Click { label = label });
		/// <summary>...or on the button under this point (GUI coordinates: pixels from the top left).</summary>
		public static void QueueGuiClick(Vector2 point) => GUI.clicks.Add(new GUI.Click { point = point });
		/// <summary>The on-screen keyboard last opened, or null.</summary>
		public static iPhoneKeyboard Keyboard => iPhoneKeyboard.last;
		/// <summary>Types into the keyboard last opened and, when done, closes it.</summary>
		public static void Type(string text, bool done)
		{
			var kb = iPhoneKeyboard.last;
			if (kb == null) return;
			kb.text = text;
			if (done) { kb.done = true; kb.active = false; }
		}

		/// <summary>Back to an empty player: every object destroyed, queues, input, levels loaded and resources forgotten (registered levels and settings stay).</summary>
		public static void Reset()
		{
			foreach (var g in Engine.objects.ToArray()) if (g.transform.parent == null) Engine.DestroyNow(g);
			Engine.coroutines.Clear(); Engine.invokes.Clear(); Engine.destroyQueue.Clear(); Engine.behaviours.Clear();
			Application.Reset(); Resources.Reset(); GUI.clicks.Clear();
			Input.touchList.Clear(); Input.keysDown.Clear(); Input.mouseDown = Input.mouseWasDown = false;
			iPhoneKeyboard.last = null; Exceptions.Clear(); Quit = false;
		}
	}
}
