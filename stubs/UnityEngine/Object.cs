// Stand-in for the Unity engine (not the real engine): objects, game objects and components.
// Destroy takes effect at once; a destroyed object tests false as a bool.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed_;

		public string name { get; set; } = string.Empty;

		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed_;
		}

		public static void Destroy(Object obj)
		{
			if (obj == null || obj.destroyed_)
			{
				return;
			}
			obj.destroyed_ = true;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Component c in go.components_)
				{
					c.destroyed_ = true;
				}
				GameObject.all_.Remove(go);
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				comp.gameObject.components_.Remove(comp);
			}
		}

		/// <summary>The first live component of the given type in the scene, or null.</summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in GameObject.all_)
			{
				foreach (Component c in go.components_)
				{
					if (type.IsInstanceOfType(c))
					{
						return c;
					}
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all_ = new List<GameObject>();
		internal List<Component> components_ = new List<Component>();

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			all_.Add(this);
		}

		/// <summary>Creates the component; a MonoBehaviour gets Awake at once.</summary>
		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			c.name = name;
			if (c is UI.RawImage && !(transform is RectTransform))
			{
				// UI components live on a RectTransform, as in Unity.
				transform = new RectTransform() { localPosition = transform.localPosition, parent_ = transform.parent_ };
			}
			components_.Add(c);
			Host.added(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components_)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started_;

		/// <summary>Runs the routine up to its first yield now, then one step per frame after Update.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.startCoroutine(this, routine);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner_;
		internal IEnumerator routine_;
		internal int frame_;
	}

	/// <summary>Position only; nothing is rendered.</summary>
	public class Transform
	{
		internal Transform parent_;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public void SetParent(Transform parent)
		{
			parent_ = parent;
		}
	}

	public enum CameraClearFlags
	{
		Skybox = 1,
		Nothing = 4,
	}

	/// <summary>Keeps its settings; draws nothing. Orthographic by default (a 2D game).</summary>
	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; } = true;
		public float fieldOfView { get; set; } = 60f;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;

		/// <summary>The first live camera in the scene.</summary>
		public static Camera main
		{
			get { return (Camera)FindObjectOfType(typeof(Camera)); }
		}

		/// <summary>Orthographic mapping of a screen point (pixels, y up) through the camera's
		/// viewport rect to world units around the camera position.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float pw = rect.width * Screen.width;
			float ph = rect.height * Screen.height;
			float nx = (position.x - rect.x * Screen.width) / pw * 2f - 1f;
			float ny = (position.y - rect.y * Screen.height) / ph * 2f - 1f;
			Vector3 p = transform.localPosition;
			return new Vector3(p.x + nx * orthographicSize * pw / ph, p.y + ny * orthographicSize, p.z + position.z);
		}
	}

	public sealed class Canvas : Behaviour
	{
	}
}
