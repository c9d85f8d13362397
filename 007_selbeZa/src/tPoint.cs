/*
 * Extends point3D so that x and y are read and written through the E and N methods.
 */
namespace selbeZa
{
	public class tPoint : point3D
	{
		public tPoint(double E, double N)
			:base(E, N)
		{
			
		}
		
		public tPoint(double E, double N, double quota)
			: base(E,N,quota)
		{
			
		}
		
		public double E()
		{
			return x;
		}
		
		public double N()
		{
			return y;
		}
		
		public void E(double value)
		{
			x = value;
		}
		
		public void N(double value)
		{
			y = value;
		}
	}
}
