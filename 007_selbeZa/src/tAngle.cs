/*
 * Holds an angle in cent, where 200 corresponds to 180 degrees, converting from degrees or radians
 * on construction and exposing radian and degree views plus sine and cosine.
 */
using System;

namespace selbeZa
{
	public class tAngle
	{
		/// <summary>
		/// Shared by every instance. When set, the value constructors wrap cent into 0–400 (b0400
		/// is checked first) or 0–200 by a single add or subtract, so −500 becomes −100.
		/// </summary>
		public static bool b0400, b0200;
		public double cent;
		
		public tAngle()
		{
			cent = 0.0;
		}
		
		public tAngle(double value)
		{
			cent = value;
			if (b0400 == true && cent < 0.0) cent += 400.0;
			else if (b0400 == true && cent > 400.0) cent -= 400.0;
			else if (b0200 == true && cent < 0.0) cent += 200.0;
			else if (b0200 == true && cent > 200.0) cent -= 200.0;
		}
		
		public tAngle(double value, mAngle m)
		{
			// An mAngle other than the three listed leaves cent at 0.
			if (m == mAngle.cent) cent = value;
			else if (m == mAngle.sessadec) cent = value * 200.0 / 180.0;
			else if (m == mAngle.rad) cent = value * 200.0 / Math.PI;
			if (b0400 == true && cent < 0.0) cent += 400.0;
			else if (b0400 == true && cent > 400.0) cent -= 400.0;
			else if (b0200 == true && cent < 0.0) cent += 200.0;
			else if (b0200 == true && cent > 200.0) cent -= 200.0;
		}
		
		public double rad { get { return cent * 0.015707963267948967; } }
		public double sessadec { get { return cent * 0.9; } }
		
		public double sin()
		{
			return Math.Sin(rad);
		}
		
		public double cos()
		{
			return Math.Cos(rad);
		}
		
		/// <summary>
		/// Adds the raw values without the wrap-around.
		/// </summary>
		public void sum(tAngle a, tAngle b)
		{
			cent = a.cent + b.cent;
		}
	}
}
