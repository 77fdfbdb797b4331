// Stand-in for the Unity engine (not the real engine): the host's side of the player loop.
//
// The host builds the scene with `new GameObject(name).AddComponent<T>()` (Awake runs inside
// AddComponent) and then calls `UnityEngine.Host.Frame()` once per frame. One Frame():
//   1. turns the input the host set (Input.setTouches / setMousePosition / setMouseButton /
//      setKey) into this frame's state; "Down"/"Up" edges are true only in this frame;
//      clears GUI.records and takes the tap given by Host.setTap for this frame;
//   2. calls Start on every MonoBehaviour that has not started yet;
//   3. calls Update on every started MonoBehaviour;
//   4. resumes the coroutines (each `yield return null` waits one frame);
//   5. calls OnGUI on every started MonoBehaviour with Event.current.type == EventType.Repaint.
// Messages are private/protected/public instance methods named Awake, Start, Update or OnGUI with
// no parameters; the most-derived one is called once. An exception thrown by a message is kept in
// Host.errors and written to stderr, and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Number of Frame() calls so far.</summary>
		public static int frameCount;
		/// <summary>Exceptions thrown by messages and coroutines, oldest first.</summary>
		public static List<Exception> errors = new List<Exception>();

		private static List<MonoBehaviour> behaviours_ = new List<MonoBehaviour>();
		private static List<Coroutine> coroutines_ = new List<Coroutine>();
		private static Dictionary<Type, MethodInfo[]> messages_ = new Dictionary<Type, MethodInfo[]>();
		private static Vector2? nextTap_;

		private const int AWAKE = 0, START = 1, UPDATE = 2, ONGUI = 3;
		private static readonly string[] NAMES = { "Awake", "Start", "Update", "OnGUI" };

		/// <summary>A tap at (x, y) in GUI coordinates (top-left origin) for the next frame only;
		/// GUI.Button returns true when it falls inside the button.</summary>
		public static void setTap(float x, float y)
		{
			nextTap_ = new Vector2(x, y);
		}

		/// <summary>Runs one frame of the player loop (see the top of this file).</summary>
		public static void Frame()
		{
			frameCount++;
			Input.nextFrame();
			GUI.records.Clear();
			GUI.tap = nextTap_;
			nextTap_ = null;

			for (bool more = true; more; )
			{
				more = false;
				foreach (MonoBehaviour b in behaviours_.ToArray())
				{
					if (!b.started_ && !b.destroyed_)
					{
						b.started_ = true;
						more = true;
						send(b, START);
					}
				}
			}
			foreach (MonoBehaviour b in behaviours_.ToArray())
			{
				if (b.started_ && !b.destroyed_)
				{
					send(b, UPDATE);
				}
			}
			foreach (Coroutine c in coroutines_.ToArray())
			{
				if (c.frame_ == frameCount)
				{
					continue;
				}
				if (c.owner_.destroyed_ || !step(c))
				{
					coroutines_.Remove(c);
				}
			}
			Event.current = new Event() { type = EventType.Repaint };
			foreach (MonoBehaviour b in behaviours_.ToArray())
			{
				if (b.started_ && !b.destroyed_)
				{
					GUI.beginScript();
					send(b, ONGUI);
				}
			}
			Event.current = null;
			GUI.tap = null;
			behaviours_.RemoveAll(b => b.destroyed_);
		}

		internal static void added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				behaviours_.Add(b);
				send(b, AWAKE);
			}
		}

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine() { owner_ = owner, routine_ = routine, frame_ = frameCount };
			// Unity runs a coroutine up to its first yield at once.
			if (step(c))
			{
				coroutines_.Add(c);
			}
			return c;
		}

		private static bool step(Coroutine c)
		{
			try
			{
				return c.routine_.MoveNext();
			}
			catch (Exception e)
			{
				report(e);
				return false;
			}
		}

		private static void send(MonoBehaviour b, int message)
		{
			MethodInfo m = find(b.GetType())[message];
			if (m == null)
			{
				return;
			}
			try
			{
				m.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				report(e.InnerException);
			}
		}

		private static void report(Exception e)
		{
			errors.Add(e);
			Console.Error.WriteLine(e);
		}

		/// <summary>The most-derived declaration of each message, walking up from the runtime type.</summary>
		private static MethodInfo[] find(Type type)
		{
			MethodInfo[] ms;
			if (messages_.TryGetValue(type, out ms))
			{
				return ms;
			}
			ms = new MethodInfo[NAMES.Length];
			for (int i = 0; i < NAMES.Length; i++)
			{
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && ms[i] == null; t = t.BaseType)
				{
					ms[i] = t.GetMethod(NAMES[i], BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				}
			}
			messages_[type] = ms;
			return ms;
		}
	}
}
