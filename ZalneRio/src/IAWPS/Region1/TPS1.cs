using System;
using System.Linq;

namespace ZalneRio.IAWPS.Region1
{
    /// <summary>
    /// This class contains methods for calculating T (T) from p (Pressure) and s (Entropy) in Region 1.
    /// </summary>
    public static class TPS1
    {
        /// <summary>
        /// Coefficients ni, Ii and Ji are 20 entries each and are paired by index; Ii are the
        /// pressure exponents and Ji the shifted-entropy exponents.
        /// </summary>
        static readonly double[] ni = { 0.174782680583070E3, 0.348069308928730E2, 0.652925849784550E1, 0.330399817754890E0,
                                        -0.192813829231960E-6, -0.249091972445730E-22, -0.261076364893320E0, 0.225929659815860E0,
                                        -0.642564633952260E-1, 0.788762892705260E-2, 0.356721106073660E-9, 0.173324969948950E-23,
                                        0.566089006548370E-3, -0.326354831397170E-3, 0.447782866906320E-4, -0.513221569085070E-9,
                                        -0.425226570422070E-25, 0.264004413606890E-12, 0.781246004597230E-28, -0.307321999036680E-30 };

        static readonly double[] Ii = { 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 3, 3, 4 };

        static readonly double[] Ji = { 0, 1, 2, 3, 11, 31, 0, 1, 2, 3, 12, 31, 0, 1, 2, 9, 31, 10, 32, 32 };

        /// <summary>
        /// This method is the entry point for the calculation of T from P and S in Region 1.
        /// </summary>
        /// <param name="p">Pressure (in MPa)</param>
        /// <param name="s">Entropy (Kj/KgK)</param>
        /// <returns>T (K)</returns>
        public static double CalcTPS1(double p, double s)
        {
            double t = 0;

            // Pressure and s + 2 enter unreduced here, so the result is already in kelvin; s + 2
            // stays positive across the accepted entropy range.
            for (int i = 0; i < 20; i++)
                t += ni[i] * Math.Pow(p, Ii[i]) * Math.Pow((s + 2), Ji[i]);

            return t;
        }
    }
}
