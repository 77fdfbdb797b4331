// Stand-in for the Unity engine (not the real engine): immediate-mode GUI that draws nothing.
// GUI.Label/Box/Button/DrawTexture* add a GUI.Record to GUI.records (cleared by Host.Frame at the
// start of each frame) with the rectangle in screen GUI coordinates (top-left origin, group
// offsets and the scale/rotation/translation of GUI.matrix applied; a rotated rect is recorded as
// its bounding box). GUI.Button returns true when the tap given by Host.setTap falls inside it.
// GL and Material keep nothing and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		/// <summary>One thing drawn: kind is "Label", "Box", "Button" or "Texture" (text is then
		/// the texture's name).</summary>
		public sealed class Record
		{
			public string kind;
			public Rect rect;
			public string text;

			public override string ToString()
			{
				return kind + " " + rect + " " + text;
			}
		}

		/// <summary>What was drawn in the current frame, in drawing order.</summary>
		public static List<Record> records = new List<Record>();

		internal static Vector2? tap;
		private static List<Vector2> groups_ = new List<Vector2>();

		public static GUISkin skin { get; set; }
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		/// <summary>Each OnGUI starts with the identity matrix and no group.</summary>
		internal static void beginScript()
		{
			matrix = Matrix4x4.identity;
			groups_.Clear();
		}

		/// <summary>The current group's origin.</summary>
		internal static Vector2 origin
		{
			get { return groups_.Count == 0 ? new Vector2(0, 0) : groups_[groups_.Count - 1]; }
		}

		public static void BeginGroup(Rect position)
		{
			Vector2 o = origin;
			groups_.Add(new Vector2(o.x + position.x, o.y + position.y));
		}

		public static void EndGroup()
		{
			groups_.RemoveAt(groups_.Count - 1);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			record("Texture", position, image == null ? null : image.name);
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords, bool alphaBlend)
		{
			record("Texture", position, image == null ? null : image.name);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			record("Label", position, text);
		}

		public static void Box(Rect position, string text)
		{
			record("Box", position, text);
		}

		public static bool Button(Rect position, string text)
		{
			Rect r = record("Button", position, text);
			return tap.HasValue && tap.Value.x >= r.x && tap.Value.x < r.x + r.width
				&& tap.Value.y >= r.y && tap.Value.y < r.y + r.height;
		}

		private static Rect record(string kind, Rect position, string text)
		{
			Vector2 o = origin;
			float x0 = position.x + o.x, y0 = position.y + o.y;
			float x1 = x0 + position.width, y1 = y0 + position.height;
			Vector2[] p = { matrix.apply(x0, y0), matrix.apply(x1, y0), matrix.apply(x0, y1), matrix.apply(x1, y1) };
			float minX = p[0].x, minY = p[0].y, maxX = p[0].x, maxY = p[0].y;
			foreach (Vector2 v in p)
			{
				minX = Math.Min(minX, v.x);
				minY = Math.Min(minY, v.y);
				maxX = Math.Max(maxX, v.x);
				maxY = Math.Max(maxY, v.y);
			}
			Rect r = new Rect(minX, minY, maxX - minX, maxY - minY);
			records.Add(new Record() { kind = kind, rect = r, text = text });
			return r;
		}
	}

	public static class GUIUtility
	{
		/// <summary>GUI.matrix = T(pivot) * S(scale) * T(-pivot) * GUI.matrix; pivot is in the current group, as in Unity.</summary>
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			Matrix4x4 m = Matrix4x4.identity;
			m.m00 = scale.x;
			m.m11 = scale.y;
			aroundPivot(m, pivotPoint);
		}

		/// <summary>Angle in degrees, clockwise on screen.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			double rad = angle * Math.PI / 180;
			Matrix4x4 m = Matrix4x4.identity;
			m.m00 = (float)Math.Cos(rad);
			m.m01 = -(float)Math.Sin(rad);
			m.m10 = (float)Math.Sin(rad);
			m.m11 = (float)Math.Cos(rad);
			aroundPivot(m, pivotPoint);
		}

		private static void aroundPivot(Matrix4x4 m, Vector2 pivot)
		{
			Vector2 o = GUI.origin;
			Vector2 p = new Vector2(pivot.x + o.x, pivot.y + o.y);
			Matrix4x4 to = Matrix4x4.identity;
			to.m03 = p.x;
			to.m13 = p.y;
			Matrix4x4 back = Matrix4x4.identity;
			back.m03 = -p.x;
			back.m13 = -p.y;
			GUI.matrix = Matrix4x4.mul(Matrix4x4.mul(Matrix4x4.mul(to, m), back), GUI.matrix);
		}
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		public int fontSize { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	public sealed class GUISkin : Object
	{
	}

	public enum EventType
	{
		Repaint = 7,
	}

	/// <summary>Event.current is set only while OnGUI runs.</summary>
	public sealed class Event
	{
		public EventType type { get; set; }

		public static Event current { get; set; }
	}

	public static class GL
	{
		public const int QUADS = 7;

		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadPixelMatrix() { }
		public static void Viewport(Rect pixelRect) { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void Vertex3(float x, float y, float z) { }
	}

	public sealed class Material : Object
	{
		public Material(string contents)
		{
		}

		public bool SetPass(int pass)
		{
			return true;
		}
	}
}
