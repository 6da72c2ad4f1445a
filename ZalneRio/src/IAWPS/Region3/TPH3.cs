/*
 * Computes temperature in K from pressure in MPa and specific enthalpy in kJ/kg for sub-regions 3a
 * and 3b. Each method shifts p and h into dimensionless pi and nu, sums n·pi^I·nu^J over its own
 * table, and multiplies the sum by a fixed temperature. The result is therefore linear in the sum.
 * The methods share nothing and do not test which sub-region applies. GetRegionPH returns "3a" or
 * "3b" by comparing h with B3.H3ab(p), and the caller uses that code to choose the method.
 */
using System;
using System.Linq;

namespace ZalneRio.IAWPS.Region3
{
    /// <summary>
    /// This class contains methods for calculating T from pressure and enthalpy in each area of region 3.
    /// </summary>
    public static class TPH3
    {
        /// <summary>
        /// Calculates T from pressure and enthalpy in Region 3a.
        /// </summary>
        /// <param name="p">Pressure (in MPa)</param>
        /// <param name="h">Enthalpy (in kJ/Kg)</param>
        /// <returns>Temperature (in K)</returns>
        public static double CalcTPH3a(double p, double h)
        {
            double res = 0;

            double[,] n = new double[,]    { { -1.33645667811215E-07 },
                                             {  4.55912656802978E-06 },
                                             { -1.46294640700979E-05 },
                                             {  6.39341312970080E-03 },
                                             {  3.72783927268847E+02 },
                                             { -7.18654377460447E+03 },
                                             {  5.73494752103400E+05 },
                                             { -2.67569329111439E+06 },
                                             { -3.34066283302614E-05 },
                                             { -2.45479214069600E-02 },
                                             {  4.78087847764996E+01 },
                                             {  7.64664131818904E-06 },
                                             {  1.28350627676972E-03 },
                                             {  1.71219081377331E-02 },
                                             { -8.51007304583213E+00 },
                                             { -1.36513461629781E-02 },
                                             { -3.84460997596657E-06 },
                                             {  3.37423807911655E-03 },
                                             { -5.51624873066791E-01 },
                                             {  7.29202277107470E-01 },
                                             { -9.92522757376041E-03 },
                                             { -1.19308831407288E-01 },
                                             {  7.93929190615420E-01 },
                                             {  4.54270731799386E-01 },
                                             {  2.09998591259910E-01 },
                                             { -6.42109823904738E-03 },
                                             { -2.35155868604540E-02 },
                                             {  2.52233108341612E-03 },
                                             { -7.64885133368120E-03 },
                                             {  1.36176427574291E-02 },
                                             { -1.33027883575669E-02 }};

            double[] I = { -12, -12, -12, -12, -12, -12, -12, -12, -10, -10, -10, -8, -8, -8, -8, -5, -3, -2, -2, -2, -1, -1, 0, 0, 1, 3, 3, 4, 4, 10, 12 };
            double[] J = { 0, 1, 2, 6, 14, 16, 20, 22, 1, 5, 12, 0, 2, 4, 10, 2, 0, 1, 3, 4, 0, 2, 0, 1, 1, 0, 1, 0, 3, 4, 5 };

            double ps = 0;

            double nu = h / 2300 - 0.615; // Dimentionless enthalpy
            // Because of the +0.240 shift, pi stays at or above 0.24 for any non-negative p, which
            // keeps pi^−12 finite. Example: p = 25 and h = 1700 give pi = 0.49 and nu = 1700/2300
            // − 0.615 ≈ 0.1241.
            double pi = p / 100 + 0.240; // Dimentionless pressure

            // The bound is fixed at 31, the length of all three tables. Changing a table without
            // changing the bound either drops terms or throws IndexOutOfRangeException.
            for (int i = 0; i < 31; i++)
            {
                ps += n[i, 0] * Math.Pow(pi, I[i]) * Math.Pow(nu, J[i]);
            }

            // The sum is scaled directly, not raised to a power, so a sum of 1 maps to 760 K.
            res = 760 * ps;

            return res;
        }

        /// <summary>
        /// Calculates T from pressure and enthalpy in Region 3b.
        /// </summary>
        /// <param name="p">Pressure (in MPa)</param>
        /// <param name="h">Enthalpy (in kJ/Kg)</param>
        /// <returns>Temperature (in K)</returns>
        public static double CalcTPH3b(double p, double h)
        {
            double res = 0;

            // Coefficients for 3b. The 33 rows must stay aligned with I, J and the loop bound of
            // 33.
            double[,] n = new double[,]    { {  3.23254573644920E-05 },
                                             { -1.27575556587180E-04 },
                                             { -4.75851877356068E-04 },
                                             {  1.56183014181602E-03 },
                                             {  1.05724860113781E-01 },
                                             { -8.58514221132530E+01 },
                                             {  7.24140095480911E+02 },
                                             {  2.96475810273257E-03 },
                                             { -5.92721983365988E-03 },
                                             { -1.26305422818670E-02 },
                                             { -1.15716196364853E-01 },
                                             {  8.49000969739595E+01 },
                                             { -1.08602260086615E-02 },
                                             {  1.54304475328851E-02 },
                                             {  7.50455441524466E-02 },
                                             {  2.52520973612982E-02 },
                                             { -6.02507901232996E-02 },
                                             { -3.07622221350501E+00 },
                                             { -5.74011959864879E-02 },
                                             {  5.03471360939849E+00 },
                                             { -9.25081888584834E-01 },
                                             {  3.91733882917546E+00 },
                                             { -7.73146007130190E+01 },
                                             {  9.49308762098590E+03 },
                                             { -1.41043719679409E+06 },
                                             {  8.49166230819026E+06 },
                                             {  8.61095729446704E-01 },
                                             {  3.23346442811720E-01 },
                                             {  8.73281936020439E-01 },
                                             { -4.36653048526683E-01 },
                                             {  2.86596714529479E-01 },
                                             { -1.31778331276230E-01 },
                                             {  6.76682064330275E-03 }};

            double[] I = { -12, -12, -10, -10, -10, -10, -10, -8, -8, -8, -8, -8, -6, -6, -6, -4, -4, -3, -2, -2, -1, -1, -1, -1, -1, -1, 0, 0, 1, 3, 5, 6, 8 };
            double[] J = { 0, 1, 0, 1, 5, 10, 12, 0, 1, 2, 4, 10, 0, 1, 2, 0, 1, 5, 0, 4, 2, 4, 6, 10, 14, 16, 0, 2, 1, 1, 1, 1, 1 };

            double ps = 0;

            double nu = h / 2800 - 0.72; // Dimentionless enthalpy
            // Example: p = 25 and h = 2500 give pi = 0.25 + 0.298 = 0.548 and nu = 2500/2800 −
            // 0.72 ≈ 0.1729. For non-negative p, pi never drops below 0.298, so the negative
            // powers stay finite.
            double pi = p / 100 + 0.298; // Dimentionless pressure

            for (int i = 0; i < 33; i++)
            {
                ps += n[i, 0] * Math.Pow(pi, I[i]) * Math.Pow(nu, J[i]);
            }

            // The scale here is 860 K against 760 K for 3a, so sums from the two tables are not
            // directly comparable.
            res = 860 * ps;

            return res;
        }
    }
}
