/*
 * Computes specific volume in m³/kg from pressure in MPa and specific enthalpy in kJ/kg for
 * sub-regions 3a and 3b. It follows the same pattern as TPH3: dimensionless pi and nu, a sum of
 * n·pi^I·nu^J, then a fixed volume scale. CalcVPH3b uses the same enthalpy reduction as
 * TPH3.CalcTPH3b but a different pressure shift, so the two compute pi separately. Neither method
 * checks that the point lies in its sub-region; the "3a" or "3b" code from GetRegionPH selects
 * between them.
 */
using System;
using System.Linq;

namespace ZalneRio.IAWPS.Region3
{
    /// <summary>
    /// This class contains methods for calculating v from pressure and enthalpy in each area of region 3.
    /// </summary>
    public static class VPH3
    {
        /// <summary>
        /// Calculates v from pressure and enthalpy in Region 3a.
        /// </summary>
        /// <param name="p">Pressure (in MPa)</param>
        /// <param name="h">Enthalpy (in kJ/Kg)</param>
        /// <returns>Specific Volume (in m^3/Kg)</returns>
        public static double CalcVPH3a(double p, double h)
        {
            double res = 0;

            // Coefficients for 3a. The 32 rows must stay aligned by index with I, J and the loop
            // bound of 32.
            double[,] n = new double[,]    { {  5.29944062966028E-03 },
                                             { -1.70099690234461E-01 },
                                             {  1.11323814312927E+01 },
                                             { -2.17898123145125E+03 },
                                             { -5.06061827980875E-04 },
                                             {  5.56495239685324E-01 },
                                             { -9.43672726094016E+00 },
                                             { -2.97856807561527E-01 },
                                             {  9.39353943717186E+01 },
                                             {  1.92944939465981E-02 },
                                             {  4.21740664704763E-01 },
                                             { -3.68914126282330E+06 },
                                             { -7.37566847600640E-03 },
                                             { -3.54753242424366E-01 },
                                             { -1.99768169338727E+00 },
                                             {  1.15456297059049E+00 },
                                             {  5.68366875815960E+03 },
                                             {  8.08169540124668E-03 },
                                             {  1.72416341519307E-01 },
                                             {  1.04270175292927E+00 },
                                             { -2.97691372792847E-01 },
                                             {  5.60394465163593E-01 },
                                             {  2.75234661176914E-01 },
                                             { -1.48347894866012E-01 },
                                             { -6.51142513478520E-02 },
                                             { -2.92468715386302E+00 },
                                             {  6.64876096952665E-02 },
                                             {  3.52335014263844E+00 },
                                             { -1.46340792313332E-02 },
                                             { -2.24503486668184E+00 },
                                             {  1.10533464706142E+00 },
                                             { -4.08757344495612E-02 }};

            double[] I = { -12, -12, -12, -12, -10, -10, -10, -8, -8, -6, -6, -6, -4, -4, -3, -2, -2, -1, -1, -1, -1, 0, 0, 1, 1, 1, 2, 2, 3, 4, 5, 8 };
            double[] J = { 6, 8, 12, 18, 4, 7, 10, 5, 12, 3, 4, 22, 2, 3, 7, 3, 16, 0, 1, 2, 3, 0, 1, 0, 1, 2, 0, 2, 0, 2, 2, 2 };

            double ps = 0;

            double nu = h / 2100 - 0.727; // Dimentionless enthalpy
            // Example: p = 25 and h = 1700 give pi = 0.25 + 0.128 = 0.378 and nu = 1700/2100 −
            // 0.727 ≈ 0.0825. The smallest pi for non-negative p is 0.128, where pi^−12 is already
            // about 5E+10.
            double pi = p / 100 + 0.128; // Dimentionless pressure

            // The bound is fixed at 32 to match the tables. A shorter table throws
            // IndexOutOfRangeException, and extra rows are ignored.
            for (int i = 0; i < 32; i++)
            {
                ps += n[i, 0] * Math.Pow(pi, I[i]) * Math.Pow(nu, J[i]);
            }

            // The sum is scaled linearly, so a sum of 1 gives 0.0028 m³/kg.
            res = 0.0028 * ps;

            return res;
        }

        /// <summary>
        /// Calculates v from pressure and enthalpy in Region 3b.
        /// </summary>
        /// <param name="p">Pressure (in MPa)</param>
        /// <param name="h">Enthalpy (in kJ/Kg)</param>
        /// <returns>Specific Volume (in m^3/Kg)</returns>
        public static double CalcVPH3b(double p, double h)
        {
            double res = 0;

            // Coefficients for 3b. The 30 rows must stay aligned with I, J and the loop bound of
            // 30.
            double[,] n = new double[,]    { { -2.25196934336320E-09 },
                                             {  1.40674363313490E-08 },
                                             {  2.33784085280560E-06 },
                                             { -3.31833715229000E-05 },
                                             {  1.07956778514318E-03 },
                                             { -2.71382067378863E-01 },
                                             {  1.07202262490333E+00 },
                                             { -8.53821329075382E-01 },
                                             { -2.15214194340526E-05 },
                                             {  7.69656088222730E-04 },
                                             { -4.31136580433864E-03 },
                                             {  4.53342167309331E-01 },
                                             { -5.07749535873650E-01 },
                                             { -1.00475154528389E+02 },
                                             { -2.19201924648793E-01 },
                                             { -3.21087965668917E+00 },
                                             {  6.07567815637771E+02 },
                                             {  5.57686450685930E-04 },
                                             {  1.87499040029550E-01 },
                                             {  9.05368030448107E-03 },
                                             {  2.85417173048685E-01 },
                                             {  3.29924030996098E-02 },
                                             {  2.39897419685480E-01 },
                                             {  4.82754995951394E+00 },
                                             { -1.18035753702230E+01 },
                                             {  1.69490044091790E-01 },
                                             { -1.79967222507787E-02 },
                                             {  3.71810116332670E-02 },
                                             { -5.36288335065100E-02 },
                                             {  1.60697101092520E+00 }};

            double[] I = { -12, -12, -8, -8, -8, -8, -8, -8, -6, -6, -6, -6, -6, -6, -4, -4, -4, -3, -3, -2, -2, -1, -1, -1, -1, 0, 1, 1, 2, 2 };
            double[] J = { 0, 1, 0, 1, 3, 6, 7, 8, 0, 1, 2, 5, 6, 10, 3, 6, 10, 0, 2, 1, 2, 0, 1, 4, 5, 0, 0, 1, 2, 6 };

            double ps = 0;

            double nu = h / 2800 - 0.72; // Dimentionless enthalpy
            // Example: p = 25 and h = 2500 give pi = 0.25 + 0.0661 = 0.3161 and nu ≈ 0.1729. That
            // nu is the same value TPH3.CalcTPH3b computes for this enthalpy.
            double pi = p / 100 + 0.0661; // Dimentionless pressure

            for (int i = 0; i < 30; i++)
            {
                ps += n[i, 0] * Math.Pow(pi, I[i]) * Math.Pow(nu, J[i]);
            }

            // The scale of 0.0088 m³/kg differs from 3a's 0.0028, so a sum of 1 means 0.0088
            // m³/kg.
            res = 0.0088 * ps;

            return res;
        }
    }
}
