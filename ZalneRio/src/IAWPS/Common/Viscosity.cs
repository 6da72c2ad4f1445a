/*
 * Computes a value from t and ro. A low-density term in Tau = t/TRed is multiplied by
 * exp(delta·s), where s is a double series over a 6×7 coefficient table, and the product is scaled
 * by MIURed.
 */
using System;

namespace ZalneRio.IAWPS.Common
{
	public class Viscosity
	{
		private const double MIURed = 55.071;
		private const double PRed = 22.115;
		private const double TRed = 647.226;
		private const double RoRed = 317.763;

		public static double CalcViscosity(double t, double ro)
		{
			double[,] F =
			{
				{0.5132047, 0.2151778, -0.2818107, 0.1778064, -0.0417661, 0, 0},
				{0.3205656, 0.7317883, -1.070786, 0.460504, 0, -0.01578386, 0},
				{0, 1.241044, -1.263184, 0.2340379, 0, 0, 0},
				{0, 1.476783, 0, -0.4924179, 0.1600435, 0, -0.003629481},
				{-0.7782567, 0, 0, 0, 0, 0, 0},
				{0.1885447, 0, 0, 0, 0, 0, 0}
			};
			
			double s;
			double MIU = 0;
			double delta = ro / RoRed;
			double Tau = t / TRed;
			double MIUlde0 = Math.Sqrt(Tau) /
				(1 + 0.978197 / Tau + 0.579829 / Math.Pow(Tau, 2) - 0.202354 / Math.Pow(Tau, 3));

			double e = 1 / Tau - 1;
			double d = delta - 1;

			s = 0;
			// Example: at t = TRed and ro = RoRed, e and d are both 0 and Math.Pow(0, 0) is 1.
			// Only F[0,0] = 0.5132047 then contributes, so s becomes exp(0.5132047).
			for(int i = 0; i <= 5; i++)
				for (int j = 0; j <= 6; j++)
				{
					s += F[i, j] * Math.Pow(e, i) * Math.Pow(d, j);
				}
			
			s = Math.Exp(delta*s);
			MIU = MIURed * (MIUlde0 * s);
			
			return MIU;
		}

	}
}
