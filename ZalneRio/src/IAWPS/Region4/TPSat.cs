using System;
using ZalneRio.IAWPS.Common;
using ZalneRio.IAWPS.Region1;
using ZalneRio.IAWPS.Region2;


namespace ZalneRio.IAWPS.Region4
{
	/// <summary>
	/// Class for calculation of saturation temperature as function of pressure in region 4
	/// </summary>
	public class TPSat
    {
        #region  Constructors
        #endregion

        #region  Functions
		/// <summary>
		/// Calculates T from P
		/// </summary>
		/// <param name="pSat">Saturation pressure</param>
		/// <returns>Saturation temperature</returns>
		public static double CalcTPSat(double pSat)
        {
            double[] nk = { 1167.0521452767, -724213.16703206, -17.073846940092, 12020.82470247, -3.2325550322333E+06, 14.91510861353, -4823.2657361591, 405113.40542057, -0.23855557567849, 650.17534844798 };
            double answer = 0.0;
            //Auxiliary values
            double beta = System.Math.Pow(pSat, 0.25);
            double E = beta * beta + nk[2] * beta + nk[5], F = nk[0] * beta * beta + nk[3] * beta + nk[6], G = nk[1] * beta * beta + nk[4] * beta + nk[7];
            // The root is written as 2G / (-F - sqrt(...)) to avoid cancellation; a negative
            // discriminant yields NaN.
            double D = (2.0 * G) / (-F - System.Math.Sqrt(F * F - (4 * E * G)));
            // The smaller root of the second quadratic in temperature is taken; the result is in
            // K.
            answer = (nk[9] + D - System.Math.Sqrt(System.Math.Pow(nk[9] + D, 2) - 4 * (nk[8] + nk[9] * D))) / 2;
            return answer;
        }
        #endregion   
    }
}
