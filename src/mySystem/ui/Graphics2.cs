/*
 * A Graphics subclass whose three-argument setRenderMode hides the base version with an empty
 * body. Calls through a Graphics2-typed reference change nothing, while Graphics-typed references
 * and the base overloads still reach the base method.
 */
using mySystem.common;
using bririlin;
using bririlin.unity.ui;
using mySystem.util;
using mySystem.ui;

namespace mySystem.ui
{
	public class Graphics2 : Graphics
	{
		public Graphics2(): base()
		{
		}

		public new void setRenderMode(int op, int srcRatio, int dstRatio)
		{

		}
	}
}
