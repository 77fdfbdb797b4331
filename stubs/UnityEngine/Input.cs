// Stand-in for the Unity engine (not the real engine): input that the host sets.
// The host calls the set* methods before Host.Frame(); the state holds until changed.
// Screen coordinates are pixels with the origin at the bottom left, as in Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position { get; set; }
		/// <summary>Movement since the previous frame.</summary>
		public Vector2 deltaPosition { get; set; }
	}

	public enum KeyCode
	{
		Return = 13,
		Escape = 27,
		Hash = 35,
		Asterisk = 42,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Q = 113,
		W = 119,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		F1 = 282,
		F2 = 283,
		Menu = 319,
	}

	public static class Input
	{
		private static Touch[] touchesSet_ = new Touch[0];
		private static Touch[] touches_ = new Touch[0];
		private static Vector3 mousePositionSet_;
		private static Vector3 mousePosition_;
		private static bool[] mouseSet_ = new bool[3];
		private static bool[] mouseHeld_ = new bool[3];
		private static bool[] mousePrev_ = new bool[3];
		private static HashSet<KeyCode> keysSet_ = new HashSet<KeyCode>();
		private static HashSet<KeyCode> keysHeld_ = new HashSet<KeyCode>();

		// ---- host side ----

		/// <summary>The touches from the next frame on (none: no finger down).</summary>
		public static void setTouches(params Touch[] touches)
		{
			touchesSet_ = touches;
		}

		public static void setMousePosition(float x, float y)
		{
			mousePositionSet_ = new Vector3(x, y, 0);
		}

		/// <summary>Button 0 is the left button.</summary>
		public static void setMouseButton(int button, bool down)
		{
			mouseSet_[button] = down;
		}

		public static void setKey(KeyCode key, bool down)
		{
			if (down)
			{
				keysSet_.Add(key);
			}
			else
			{
				keysSet_.Remove(key);
			}
		}

		/// <summary>Called by Host.Frame: the host's state becomes this frame's state.</summary>
		internal static void nextFrame()
		{
			touches_ = touchesSet_;
			mousePosition_ = mousePositionSet_;
			mousePrev_ = mouseHeld_;
			mouseHeld_ = (bool[])mouseSet_.Clone();
			keysHeld_ = new HashSet<KeyCode>(keysSet_);
		}

		// ---- game side ----

		public static int touchCount
		{
			get { return touches_.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return touches_[index];
		}

		public static Vector3 mousePosition
		{
			get { return mousePosition_; }
		}

		public static bool GetMouseButton(int button)
		{
			return mouseHeld_[button];
		}

		/// <summary>True only in the frame the button went down.</summary>
		public static bool GetMouseButtonDown(int button)
		{
			return mouseHeld_[button] && !mousePrev_[button];
		}

		public static bool GetKey(KeyCode key)
		{
			return keysHeld_.Contains(key);
		}
	}
}
