// Stand-in for the Unity engine (not the real engine): the uGUI pieces src uses. Nothing is drawn.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }
		public Vector2 pivot { get; set; }
		public Vector2 anchorMin { get; set; }
		public Vector2 anchorMax { get; set; }
	}
}

namespace UnityEngine.UI
{
	public class RawImage : MonoBehaviour
	{
		public RectTransform rectTransform
		{
			get { return (RectTransform)transform; }
		}

		public Texture texture { get; set; }
		public Rect uvRect { get; set; }
	}
}
