/*
 * Gives saturation temperature from enthalpy and entropy with one 36-term double polynomial in
 * shifted, reduced h and s, scaled by 550 at the end. The class has no access modifier, so it is
 * internal to its assembly.
 */
using System;

namespace ZalneRio.IAWPS.Region4
{
	/// <summary>
	/// Class for calculation of saturation temperature as function of enthalpy and entropie in region 4
	/// </summary>
	class TSatHS
	{
		#region  Declaration of variables

		#region  Red scales
		#endregion
		#endregion

		#region  Functions
		/// <summary>
		/// Calculates T from P
		/// </summary>
		/// <param name="h">Enthalpy in Kj/kg</param>
		/// <param name="s">Entropy in Kj/(kg*K)</param>
		/// <returns>Saturation temperature</returns>
		public static double CalcTsatHS(double h, double s)
		{
			// ni, ii and ji are parallel arrays, and the loop bound 36 must match their lengths.
			double[] ni = {
							  0.179882673606601E+00, -0.267507455199603E+00, 0.116276722612600E+01,
							  0.147545428713620E+00, -0.512871635973248E+00, 0.421333567697984E+00,
							  0.563749522189870E+00, 0.429274443819153E+00, -0.335704552142140E+01,
							  0.108890916499280E+02, -0.248483390456012E+00, 0.304153221906390E+00,
							  -0.494819763939905E+00, 0.107551674933261E+01, 0.733888415457688E-01,
							  0.140170545411085E-01, -0.106110975998808E+00, 0.168324361811880E-01,
							  0.125028363714880E+01, 0.101316840309509E+04, -0.151791558000710E+01,
							  0.524277865990870E+02, 0.230495545563910E+05, 0.249459806365460E-01,
							  0.210796467412137E+07, 0.366836848613065E+09, -0.144814105365163E+09,
							  -0.179276373003590E-02, 0.489955602100459E+10, 0.471262212070518E+03,
							  -0.829294390198652E+11, -0.171545662263190E+04, 0.355777682973575E+07,
							  0.586062760258436E+12, -0.129887635078195E+08, 0.317247449371057E+11
						   };
			double[] ii = {
							  0, 0, 0, 1, 1, 1, 1, 2, 2, 2, 3, 3, 3, 3, 4, 4, 5, 5, 5, 5, 6, 6, 6, 8, 10,
							  10, 12, 14, 14, 16, 16, 18, 18, 18, 20, 28
						   };
			double[] ji = {
							  0, 3, 12, 0, 1, 2, 5, 0, 5, 8, 0, 2, 3, 4, 0, 1, 1, 2, 4, 16, 6, 8, 22, 1, 20,
							  36, 24, 1, 28, 12, 32, 14, 22, 36, 24, 36
						   };
			double tsatHs = 0;
			// Example: h = 2800 and s = 9.2 give tetaH = 1 - 0.119 = 0.881 and tetaS = 1 - 1.07 =
			// -0.07. Odd powers of tetaS then flip the sign of their terms.
			double tetaH = h / 2800 - 0.119;
			double tetaS = s / 9.2 - 1.07;
			for (int i = 0; i < 36; i++)
			{
				tsatHs += ni[i] * (Math.Pow(tetaH, ii[i])) * (Math.Pow(tetaS, ji[i]));
			}
			// The sum stays dimensionless until this final multiply.
			tsatHs = 550 * tsatHs;
			return tsatHs;
		}
		#endregion
	}
}
