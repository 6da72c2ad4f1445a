/*
 * Computes a value from t and ro. A correction g is built as a power series in delta =
 * ro/Constants.ROc and phi = Constants.Tc/t. Two groups, pM and y, are formed from g, and the
 * result is a closed-form root that combines them.
 */
using System;

namespace ZalneRio.IAWPS.Common
{
	public static class Dielec
	{
		private static double[] ni = new double[12] {
			0.978224486826, 
			-0.957771379375, 
			0.237511794148,
			0.714692244396,
			-0.298217036956,
			-0.108863472196,
			0.949327488264e-1,
			-0.980469816509e-2,
			0.165167634970e-4,
			0.937359795772e-4,
			-0.123179218720e-9,
			0.196096504426e-2
		};

		private static readonly double[] Ji = new double[] {
			.25,
			1.0,
			2.5,
			1.5,
			1.5,
			2.5,
			2.0,
			2.0,
			5.0,
			0.5,
			10.0
		}; 
		
		private static readonly double[] Ii = new double[] {
			1, 
			1,
			1,
			2,
			3,
			3,
			4,
			5,
			6,
			7,
			10
		};

		private static double epsilon0 = 8.85418781762039e-12;
		private static double alpha = 1.636e-40;
		private static double mu = 6.138e-30;
		private static double kappa = 1.380658e-23;
		private static double Na = 6.0221367e+23;
		private static double Mw = 0.018015268;
		
		public static double CalcDielec(double t, double ro)
		{
			double DIELEC = 0;
			
			double delta = ro / Constants.ROc;
			double pm = ro / Mw;
			double phi = Constants.Tc / t;
			double g;
			int i;
			
			g = 0;
			for (i = 0; i < 11; i++)
			{
				g += ni[i] * Math.Pow(delta, Ii[i]) * Math.Pow(phi, Ji[i]);
			}

			// ni[11] is applied outside the loop, which stops after 11 terms. For t below 228 the
			// base is negative and Math.Pow returns NaN; at t = 228 it is infinite.
			g = g + ni[11]*delta*Math.Pow(t/228 - 1, -1.2) + 1;

			double pM = Na*mu*mu*pm*g/(epsilon0*kappa*t);
			double y = Na*alpha*pm/(3*epsilon0);

			// The denominator is zero when y = 1.
			DIELEC = (1 + pM + 5*y + Math.Sqrt(9 + 2*pM + 18*y + pM*pM + 10*pM*y + 9*y*y))/
				(4 - 4*y);
			
			return DIELEC;
		}
	}
}
