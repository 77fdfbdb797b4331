namespace mySystem.surface
{
	/// <summary>
	/// One touch event for one touch component. x, y are the touch point and dx, dy the move since
	/// the last event, in the surface's units (unscaled); pinch is the change of the two-finger
	/// distance in percent of the distance at the start of the pinch.
	/// </summary>
	public class TouchEvent
	{
		/// <summary>Finger down on the component.</summary>
		public const int TYPE_BEGIN = 0;
		/// <summary>Finger up on the component.</summary>
		public const int TYPE_FINISH = 1;
		/// <summary>The finger left the component it first touched.</summary>
		public const int TYPE_MOVE_OUT = 3;
		/// <summary>A finger that started elsewhere slid onto the component.</summary>
		public const int TYPE_SLIDE_MOVE_IN = 4;
		/// <summary>Finger up on the component it first touched (a tap).</summary>
		public const int TYPE_FIRSTTOUCH_FINISH = 5;
		/// <summary>The touch was taken away (second finger, or clearTouchComponent).</summary>
		public const int TYPE_CANCEL = 6;
		/// <summary>A finger that slid onto the component left it again.</summary>
		public const int TYPE_SLIDE_MOVE_OUT = 7;
		/// <summary>The finger moved; sent to the first touched component.</summary>
		public const int TYPE_DRAG = 8;
		/// <summary>Finger up away from the component it first touched.</summary>
		public const int TYPE_FIRSTTOUCH_CANCEL = 10;
		/// <summary>Two fingers moved apart or together.</summary>
		public const int TYPE_PINCH = 12;
		/// <summary>Every frame while the finger stays on the component it first touched.</summary>
		public const int TYPE_FIRSTTOUCH = 13;

		public int type;
		public TouchComponent component;
		public int x;
		public int y;
		public float dx;
		public float dy;
		public int pinch;

		public TouchEvent()
		{
		}
	}
}
