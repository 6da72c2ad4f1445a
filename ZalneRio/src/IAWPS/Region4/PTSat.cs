using System;

namespace ZalneRio.IAWPS.Region4
{
    /// <summary>
    /// This class calculates the saturation pressure
    /// </summary>
    public class PTSat
    {
        /// <summary>
        /// This method is the entry point for the calculation of the saturation pressure
        /// </summary>
        /// <param name="tSat">Saturation Temperature. Unit: K</param>
        /// <returns>Psat. Saturation Pressure. Unit: MPa</returns>
        public static double  CalcPTSat(Double tSat)
        {
            // Reducing temperature. Unit: K
            const double Tred = 1E+0;

            // Coefficients n[0] to n[9] are used by index in the formulas below, so their order
            // must not change.
            double[] n = new[] { 0.11670521452767E+4, -0.72421316703206E+6, -0.17073846940092E+2, 0.12020824702470E+5, -0.32325550322333E+7 , 0.14915108613530E+2 , -0.48232657361591E+4 , 0.40511340542057E+6 , -0.23855557567849 , 0.65017534844798E+3 };

            double psat = 0;

            // theta adds a correction term to the temperature; n[8] and n[9] enter only here.
            double theta = (tSat / Tred) + (n[8] / ((tSat / Tred) - n[9]));
            double A = Math.Pow(theta, 2) + n[0] * theta + n[1];
            double B = n[2] * Math.Pow(theta, 2) + n[3] * theta + n[4];
            double C = n[5] * Math.Pow(theta, 2) + n[6] * theta + n[7];

            // The pressure is recovered as the fourth power of a quadratic root in MPa.
            psat = Math.Pow(((2 * C) / (-B + Math.Sqrt(Math.Pow(B, 2) - (4 * A * C)))),4);

            return psat;
        }
    }
}
