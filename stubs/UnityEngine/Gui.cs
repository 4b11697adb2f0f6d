// Part of a stand-in of the Unity 3.5 engine: GUI elements (GUITexture, GUIText, GUILayer hit tests) and immediate-mode GUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum ImagePosition { ImageLeft, ImageAbove, ImageOnly, TextOnly }
	public enum TextClipping { Overflow, Clip }

	public class GUIElement : Behaviour
	{
		/// <summary>The element's rectangle in screen pixels (origin bottom left).</summary>
		public virtual Rect GetScreenRect() => new Rect();
		public Rect GetScreenRect(Camera camera) => GetScreenRect();
		/// <summary>An element of an inactive object is hit too (the game tests hidden drop targets before it shows them).</summary>
		public bool HitTest(Vector3 screenPosition) => enabled && GetScreenRect().Contains(screenPosition);
		public bool HitTest(Vector3 screenPosition, Camera camera) => HitTest(screenPosition);
	}

	public sealed class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		/// <summary>Centred on transform.position (fractions of the screen), scale times the screen size, plus pixelInset.</summary>
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.lossyScale;
			float w = Screen.width, h = Screen.height;
			return new Rect(p.x * w - s.x * w / 2f + pixelInset.x, p.y * h - s.y * h / 2f + pixelInset.y, s.x * w + pixelInset.width, s.y * h + pixelInset.height);
		}
	}

	public sealed class GUIText : GUIElement
	{
		public string text = "";
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Font font;
		public int fontSize;
		public float lineSpacing = 1f;
		public Vector2 pixelOffset;
		Material mat;
		public Material material { get => mat ?? font?.material; set => mat = value; }
		/// <summary>Anchored at transform.position (fractions of the screen) plus pixelOffset; the size is a rough measure of the text.</summary>
		public override Rect GetScreenRect()
		{
			float fs = fontSize > 0 ? fontSize : 16f, tw = 0;
			string[] lines = (text ?? "").Split('\n');
			foreach (string line in lines)
			{
				float lw = 0;
				foreach (char ch in line) lw += ch >= 0x2E80 ? fs : fs * 0.55f;
				tw = Math.Max(tw, lw);
			}
			float th = lines.Length * fs * 1.15f * lineSpacing;
			Vector3 p = transform.position;
			int a = (int)anchor;
			float x = p.x * Screen.width + pixelOffset.x - tw * (a % 3) / 2f;
			float y = p.y * Screen.height + pixelOffset.y - th * (2 - a / 3) / 2f;
			return new Rect(x, y, tw, th);
		}
	}

	public sealed class GUILayer : Behaviour
	{
		/// <summary>The active GUITexture or GUIText under the point that the camera draws; the one nearest the front (largest z) wins.</summary>
		public GUIElement HitTest(Vector3 screenPosition)
		{
			Camera cam = go.GetComponent<Camera>();
			int mask = cam != null ? cam.cullingMask : -1;
			GUIElement best = null;
			float bestZ = 0;
			foreach (var g in Engine.objects)
			{
				if ((mask & (1 << g.layerVal)) == 0 || !g.activeInHierarchy) continue;
				foreach (var c in g.comps)
					if (c is GUIElement e && e.enabled && e.HitTest(screenPosition))
					{
						float z = e.transform.position.z;
						if (best == null || z > bestZ) { best = e; bestZ = z; }
					}
			}
			return best;
		}
	}

	public sealed class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public sealed class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
		public TextClipping clipping;
		public ImagePosition imagePosition;
		public Font font;
		public int fontSize;
		public bool wordWrap;
	}

	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle button = new GUIStyle();
	}

	public sealed class GUILayoutOption
	{
		internal readonly string kind;
		internal readonly float value;
		internal GUILayoutOption(string kind, float value) { this.kind = kind; this.value = value; }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) => new GUILayoutOption("Width", width);
		public static GUILayoutOption Height(float height) => new GUILayoutOption("Height", height);
	}

	/// <summary>Immediate-mode GUI, run once a frame: a button reports a click the host queued on its rectangle or its label.</summary>
	public static class GUI
	{
		internal struct Click { internal string label; internal Vector2 point; }
		internal static readonly List<Click> clicks = new List<Click>();

		public static GUISkin skin { get; set; } = new GUISkin();
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static bool Button(Rect position, string text)
		{
			Vector3 lo = matrix.MultiplyPoint3x4(new Vector3(position.xMin, position.yMin, 0)), hi = matrix.MultiplyPoint3x4(new Vector3(position.xMax, position.yMax, 0));
			var r = new Rect(Math.Min(lo.x, hi.x), Math.Min(lo.y, hi.y), Math.Abs(hi.x - lo.x), Math.Abs(hi.y - lo.y));
			int i = clicks.FindIndex(c => c.label != null ? c.label == text : r.Contains(c.point));
			if (i < 0) return false;
			clicks.RemoveAt(i);
			return true;
		}
		public static void SetNextControlName(string name) { }
		/// <summary>No control takes keyboard focus here.</summary>
		public static string GetNameOfFocusedControl() => "";
		internal static void EndFrame() => clicks.Clear();
	}
}
