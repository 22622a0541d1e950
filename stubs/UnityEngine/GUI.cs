// Stand-in for the game engine's immediate-mode GUI (not the engine itself): nothing is rendered;
// each control records what it draws (in screen coordinates, through GUI.matrix and the open
// groups) into Player.Drawn, and answers the mouse and typed text as the engine's controls do.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public class GUIStyle
	{
		public string name = "";
		public GUIStyle() { }
	}

	public class GUISkin : Object
	{
		Dictionary<string, GUIStyle> m_Styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string styleName)
		{
			// An unknown name gives a new empty style in this stub; Unity logs an error and
			// returns GUIStyle.none.
			if (!m_Styles.TryGetValue(styleName, out GUIStyle s))
			{
				s = new GUIStyle();
				s.name = styleName;
				m_Styles[styleName] = s;
			}
			return s;
		}
	}

	public class Event
	{
		public static Event current = new Event();
		public Vector2 mousePosition { get { return Input.mouse; } }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 p = new Vector3(pivotPoint.x, pivotPoint.y, 0);
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.Euler(0, 0, angle), Vector3.one)
				* Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin;

		static List<Vector2> s_Groups = new List<Vector2>();
		static List<Rect> s_Clips = new List<Rect>();
		static string s_NextControlName, s_Focused;
		static int s_ControlId;

		internal static void Reset()
		{
			BeginFrame();
			s_Focused = null;
			skin = null;
		}

		internal static void BeginFrame()
		{
			color = Color.white;
			matrix = Matrix4x4.identity;
			s_Groups.Clear();
			s_Clips.Clear();
			s_ControlId = 0;
			s_NextControlName = null;
			Player.Drawn.Clear();
		}

		internal static void EndFrame()
		{
			s_Groups.Clear();
			s_Clips.Clear();
		}

		static Vector2 Offset { get { return s_Groups.Count > 0 ? s_Groups[s_Groups.Count - 1] : Vector2.zero; } }

		// The rect in screen coordinates.
		static Rect ToScreen(Rect r)
		{
			Vector2 o = Offset;
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x + o.x, r.y + o.y, 0));
			Vector3 b = matrix.MultiplyPoint3x4(new Vector3(r.x + o.x + r.width, r.y + o.y + r.height, 0));
			Rect s = new Rect(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Abs(b.x - a.x), Mathf.Abs(b.y - a.y));
			if (s_Clips.Count == 0) return s;
			Rect c = s_Clips[s_Clips.Count - 1];
			float x0 = Mathf.Max(s.x, c.x), y0 = Mathf.Max(s.y, c.y);
			return new Rect(x0, y0, Mathf.Max(0, Mathf.Min(s.xMax, c.xMax) - x0), Mathf.Max(0, Mathf.Min(s.yMax, c.yMax) - y0));
		}

		static bool MouseIn(Rect r)
		{
			Vector2 o = Offset;
			Vector3 m = matrix.inverse.MultiplyPoint3x4(new Vector3(Input.mouse.x, Input.mouse.y, 0));
			if (s_Clips.Count > 0 && !s_Clips[s_Clips.Count - 1].Contains(Input.mouse)) return false;
			return new Rect(r.x + o.x, r.y + o.y, r.width, r.height).Contains(m);
		}

		static string ControlName()
		{
			string name = s_NextControlName ?? "#" + s_ControlId;
			s_ControlId++;
			s_NextControlName = null;
			return name;
		}

		static void Record(string kind, Rect r, string text, Texture texture)
		{
			Player.DrawnItem d = new Player.DrawnItem();
			d.kind = kind;
			d.rect = ToScreen(r);
			d.text = text;
			d.texture = texture != null ? texture.name : null;
			Player.Drawn.Add(d);
		}

		public static void SetNextControlName(string name) { s_NextControlName = name; }
		public static void FocusControl(string name) { s_Focused = name; }

		// Draws between BeginGroup and EndGroup are offset by the group's corner and clipped to it.
		public static void BeginGroup(Rect position)
		{
			Rect clip = ToScreen(position);
			Vector2 o = Offset;
			s_Groups.Add(new Vector2(o.x + position.x, o.y + position.y));
			s_Clips.Add(clip);
		}
		public static void EndGroup()
		{
			if (s_Groups.Count == 0) return;
			s_Groups.RemoveAt(s_Groups.Count - 1);
			s_Clips.RemoveAt(s_Clips.Count - 1);
		}

		public static void Label(Rect position, string text) { Record("Label", position, text, null); }
		/// <summary>
		/// The style argument is ignored by every control in this stub; Unity lays out and draws
		/// with it.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, null); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Record("Label", position, null, image); }

		public static void Box(Rect position, string text) { Record("Box", position, text, null); }
		public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, text, null); }

		public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", position, null, image); }

		// True when the left button was released this frame inside the button.
		public static bool Button(Rect position, string text) { return Button(position, text, null); }
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			ControlName();
			Record("Button", position, text, null);
			// Any release inside counts here, even when the press began elsewhere; Unity's button
			// fires only when the press also started on it.
			return Input.GetMouseButtonUp(0) && MouseIn(position);
		}

		public static string TextField(Rect position, string text, GUIStyle style) { return TextField(position, text, -1, style); }
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			text = Typed(position, text, maxLength);
			Record("TextField", position, text, null);
			return text;
		}

		// Drawn as maskChar once per character.
		public static string PasswordField(Rect position, string password, char maskChar, GUIStyle style) { return PasswordField(position, password, maskChar, -1, style); }
		public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style)
		{
			password = Typed(position, password, maxLength);
			Record("PasswordField", position, new string(maskChar, password.Length), null);
			return password;
		}

		// The text with what was typed this frame, when the field has the focus.
		static string Typed(Rect position, string text, int maxLength)
		{
			string name = ControlName();
			if (Input.GetMouseButtonDown(0) && MouseIn(position)) s_Focused = name;
			text = text ?? "";
			// Typed text is only appended here; Unity's fields also move a cursor, delete, select
			// and paste.
			if (s_Focused == name && Input.inputString.Length > 0)
			{
				text += Input.inputString;
				if (maxLength >= 0 && text.Length > maxLength) text = text.Substring(0, maxLength);
			}
			return text;
		}

		// Follows the mouse x while the left button is held inside the slider.
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			ControlName();
			// The value follows the mouse only while it is inside the slider here; in Unity a
			// grabbed thumb keeps following the mouse after it leaves.
			if (Input.GetMouseButton(0) && MouseIn(position) && position.width > 0)
			{
				Vector2 o = Offset;
				Vector3 m = matrix.inverse.MultiplyPoint3x4(new Vector3(Input.mouse.x, Input.mouse.y, 0));
				float t = Mathf.Clamp01((m.x - position.x - o.x) / position.width);
				value = leftValue + (rightValue - leftValue) * t;
			}
			Record("HorizontalSlider", position, value.ToString("0.##"), null);
			return value;
		}
	}
}
