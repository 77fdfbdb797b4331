/*
 * Integer and float interpolation helpers: a quadratic Bézier point in 12-bit fixed point, a
 * decelerating step-by-step lerp, and a sine-bent easing clamped to its endpoints.
 */
using System;

namespace mySystem.graph
{
	public class Graph
	{
		private Graph()
		{
		}

		/*
		 * 2次元ベジエ曲線
		 */
		public static int[] bezier( long x1, long y1, 
		                           long x2, long y2, 
		                           long x3, long y3,
		                           int t, int[] result)
		{
			// t runs from 0 to 4096. The three weights sum to 4096² = 16*1024*1024, which the
			// final division removes. With t 2048 and x values 0, 100 and 200, x is 100. A
			// supplied result array is reused.
			if( result == null) result = new int[2];
			long x = x1 * (4096 - t) * (4096 -t) 
				+ 2 * x2 * t * (4096 - t) 
					+ x3 * t * t;

			long y = y1 * (4096 - t) * (4096 -t) 
				+ 2 * y2 * t * (4096 - t) 
					+ y3 * t * t;

			result[0] = (int)(x / (16 * 1024 * 1024));
			result[1] = (int)(y / (16 * 1024 * 1024));
			return result;
		}

		public static int lerp( int v1, int v2, int length, int frame)
		{
			// Clamped so frames past the last one stay at the full sum; values are scaled by 1e8 to
			// keep integer rounding small.
			if( frame > length) frame = length;
			long iv1 = v1 * (long)(100 * 1000 * 1000);
			long iv2 = v2 * (long)(100 * 1000 * 1000);
			long v = iv2 - iv1;
			// The difference is split by the triangular number length(length+1)/2. Steps then
			// shrink from length*dv down to dv, so motion slows. From 0 to 10 over 4 frames,
			// frames 1 to 4 give 4, 7, 9 and 10. A length of 0 divides by zero.
			long dv = v / ((length + 1) * length / 2);
			long tv = dv * length;
			long rv = iv1;
			for ( var i = 0; i < frame; i++) {
				rv += tv;
				tv -= dv;
			}
			return (int) (rv / (100 * 1000 * 1000L));
		}
		
		/// <summary>
		/// A sine bump scaled by edging/(100π) is added to the linear fraction, then clamped
		/// between v0 and v1. With 0 to 100, length 10, frame 5 and edging 100 this gives 0.5 +
		/// 0.318, so 81. The long and float overloads below repeat the same steps.
		/// </summary>
		public static int easing( int v0, int v1, int length, int frame, int edging)
		{
			if ( frame < 0) return v0;
			if ( frame >= length) return v1;
			
			float t = (float)frame / (float)length;
			float offset = (float) Math.Sin( (float)Math.PI * t);
			float fv = v0 + ( v1 - v0) * (t + edging / ((float)Math.PI * 100) * offset);
			int v = (int)fv;
			if ( v0 < v1)
			{
				if ( v < v0) v = v0;
				if ( v > v1) v = v1;
			}
			else
			{
				if ( v > v0) v = v0;
				if ( v < v1) v = v1;
			}
			return v;
		}
		
		public static long easing( long v0, long v1, long length, long frame, int edging)
		{
			if ( frame < 0) return v0;
			if ( frame >= length) return v1;
			
			float t = (float)frame / (float)length;
			float offset = (float) Math.Sin( (float)Math.PI * t);
			float fv = v0 + ( v1 - v0) * (t + edging / ((float)Math.PI * 100) * offset);
			long v = (long)fv;
			if ( v0 < v1)
			{
				if ( v < v0) v = v0;
				if ( v > v1) v = v1;
			}
			else
			{
				if ( v > v0) v = v0;
				if ( v < v1) v = v1;
			}
			return v;
		}
		
		public static float easing( float v0, float v1, float length, float frame, float edging)
		{
			if ( frame < 0) return v0;
			if ( frame >= length) return v1;
			
			float t = frame / length;
			float offset = (float) Math.Sin( (float)Math.PI * t);
			float fv = v0 + ( v1 - v0) * (t + edging / ((float)Math.PI * 100) * offset);
			float v = fv;
			if ( v0 < v1)
			{
				if ( v < v0) v = v0;
				if ( v > v1) v = v1;
			}
			else
			{
				if ( v > v0) v = v0;
				if ( v < v1) v = v1;
			}
			return v;
		}
	}
}
