using System;

namespace ZalneRio.IAWPS.Common
{
    /// <summary>
    /// This class calculates the surface tension
    /// </summary>
    public static class SurfaceTension
    {
        #region Constants
        /// <summary>
        /// Constant.
        /// </summary>
        private const double LambdaRed = 1;

        /// <summary>
        /// Reducing temperature (in K).
        /// </summary>
        private const double TRed = 647.26;

        /// <summary>
        /// Reducing density.
        /// </summary>
        private const double RoRed = 317.7;

        /// <summary>
        /// Constant B.
        /// </summary>
        private const double B = 235.8;

        /// <summary>
        /// Constant b.
        /// </summary>
        private const double b = -0.625;

        /// <summary>
        /// Constant miu.
        /// </summary>
        private const double miu = 1.256;

        #endregion Constants

        /// <summary>
        /// This method is the entry point for the calculation of the surface tension
        /// </summary>
        /// <param name="t">Temperature. Unit (K)</param>
        /// <returns>σ Surface Tension. Unit (mN/m)</returns>
        public static double CalcSurfaceTension(double t)
        {
            double sigma = 0;

            // tau is zero at 647.096 K, which gives zero tension there; above that temperature tau
            // is negative and Math.Pow returns NaN for the non-integer exponent.
            double tau = 1 - t / Constants.Tc;

            //σ = 235,8 [1 - (T/647,096)]1,256 ・ [1 - 0,625 ・ [1 - (T/647,096)]]
            sigma = B * Math.Pow(tau, miu) * (1 + b * tau);

            return sigma;
        }
    }
}
