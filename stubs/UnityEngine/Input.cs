// Part of a stand-in of the Unity 3.5 engine: input as the host sets it (touches, mouse, keys) and the on-screen keyboard.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Delete = 127,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public struct Touch
	{
		internal int id, taps;
		internal Vector2 pos, delta;
		internal float dt;
		internal TouchPhase ph;
		public int fingerId => id;
		public Vector2 position => pos;
		public Vector2 deltaPosition => delta;
		public float deltaTime => dt;
		public int tapCount => taps;
		public TouchPhase phase => ph;
	}

	public static class Input
	{
		internal static readonly List<Touch> touchList = new List<Touch>();
		internal static Vector3 mouse;
		internal static bool mouseDown, mouseWasDown;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static int touchCount => touchList.Count;
		public static Touch[] touches => touchList.ToArray();
		public static Touch GetTouch(int index) => touchList[index];
		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition => mouse;
		/// <summary>
		/// Only button 0 (the left button) is ever reported as held here, while Unity also reports
		/// buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown && !mouseWasDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && !mouseDown && mouseWasDown;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

		/// <summary>After a frame: ended touches go, the others stand still; a pressed key is released.</summary>
		internal static void EndFrame()
		{
			touchList.RemoveAll(t => t.ph == TouchPhase.Ended || t.ph == TouchPhase.Canceled);
			for (int i = 0; i < touchList.Count; i++) { var t = touchList[i]; t.ph = TouchPhase.Stationary; t.delta = Vector2.zero; touchList[i] = t; }
			mouseWasDown = mouseDown;
			keysDown.Clear();
		}
	}

	public enum iPhoneKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	/// <summary>The on-screen keyboard: the host types into the one last opened (Host.Keyboard / Host.Type).</summary>
	public sealed class iPhoneKeyboard
	{
		internal static iPhoneKeyboard last;
		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; internal set; }
		public bool wasCanceled { get; internal set; }
		public static iPhoneKeyboard Open(string text) => Open(text, iPhoneKeyboardType.Default, true, false, false);
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType) => Open(text, keyboardType, true, false, false);
		/// <summary>
		/// The keyboard type and the autocorrection, multiline and secure flags are ignored in this
		/// stub; in Unity they shape the keyboard that opens.
		/// </summary>
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure) =>
			last = new iPhoneKeyboard { text = text ?? "", active = true };
	}
}
