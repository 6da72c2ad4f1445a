using System;
using System.Linq;

namespace ZalneRio.IAWPS.Region2
{
    /// <summary>
    /// This class contains methods for calculating p from enthalpy and entropy in each area of region 2.
    /// </summary>
    public static class PHS2
    {
        /// <summary>
        /// Calculates p from enthalpy and entropy in Region 2a.
        /// </summary>
        /// <param name="h">Enthalpy (in kJ/Kg)</param>
        /// <param name="s">Entropy (in kJ/KgK)</param>
        /// <returns>Pressure (in MPa)</returns>
        public static double CalcPHS2a(double h, double s)
        {
            double res = 0;

            double[,] n = new double[,]    { { -0.0182575361923032 },
                                             { -0.125229548799536 },
                                             {  0.592290437320145 },
                                             {  6.04769706185122 },
                                             {  238.624965444474 },
                                             { -298.639090222922 },
                                             {  5.12250813040750E-02 },
                                             { -0.437266515606486 },
                                             {  0.413336902999504 },
                                             { -5.16468254574773 },
                                             { -5.57014838445711 },
                                             {  12.8555037824480 },
                                             {  11.4144108953290 },
                                             { -119.504225652714 },
                                             { -2847.77985961560 },
                                             {  4317.57846408006 },
                                             {  1.12894040802650 },
                                             {  1974.09186206320 },
                                             {  1516.12444706087 },
                                             {  1.41324451421235E-02 },
                                             {  0.585501282219601 },
                                             { -2.97258075863012 },
                                             {  5.94567314847319 },
                                             { -6236.56565798905 },
                                             {  9659.86235133332 },
                                             {  6.81500934948134 },
                                             { -6332.07286824489 },
                                             { -5.58919224465760 },
                                             {  4.00645798472063E-02 } };

            // I[i] is the power of nu and J[i] the power of sigma for term i. The three arrays are
            // paired only by index, so reordering one without the others changes the result.
            double[] I = { 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 2, 2, 3, 3, 3, 3, 3, 4, 5, 5, 6, 7 };
            double[] J = { 1, 3, 6, 16, 20, 22, 0, 1, 2, 3, 5, 6, 10, 16, 20, 22, 3, 16, 20, 0, 2, 3, 6, 16, 16, 3, 16, 3, 1 };

            double eta = 0;

            // Example: h = 2800 gives nu = 2800/4200 − 0.5 ≈ 0.1667, and s = 6.5 gives sigma =
            // 6.5/12 − 1.2 ≈ −0.6583. Negative bases are fine because every exponent is a whole
            // number. Math.Pow returns 1 for a zero exponent, so terms with I = 0 or J = 0 lose
            // that factor.
            double nu = h / 4200d - 0.5; // Dimentionless enthalpy
            double sigma = s / 12.0 - 1.2; // Dimentionless entropy

            // The bound is fixed at 29 rather than read from the arrays. A shorter table throws
            // IndexOutOfRangeException, and extra rows are silently ignored.
            for (int i = 0; i < 29; i++)
            {
                eta = eta + n[i, 0] * Math.Pow(nu, I[i]) * Math.Pow(sigma, J[i]);
            }

            // Raising eta to the fourth power makes the result non-negative for any eta and
            // discards its sign, so even a point outside 2a yields a non-negative pressure. Here
            // eta = 1 gives 4 MPa.
            res = 4 * (Math.Pow(eta, 4));

            return res;
        }

        /// <summary>
        /// Calculates p from enthalpy and entropy in Region 2b.
        /// </summary>
        /// <param name="h">Enthalpy (in kJ/Kg)</param>
        /// <param name="s">Entropy (in kJ/KgK)</param>
        /// <returns>Pressure (in MPa)</returns>
        public static double CalcPHS2b(double h, double s)
        {
            double res = 0;

            // Coefficients for 2b. The 33 rows must stay aligned by index with I, J and the loop
            // bound of 33.
            double[,] n = new double[,]    { {  0.0801496989929495 },
                                             { -0.543862807146110 },
                                             {  0.337455597421283 },
                                             {  8.90555451157450 },
                                             {  313.840736431485 },
                                             {  0.797367065977789 },
                                             { -1.21616973556240 },
                                             {  8.72803386937477 },
                                             { -16.9769781757602 },
                                             { -186.552827328416 },
                                             {  95115.9274344240 },
                                             { -18.9168510120494 },
                                             { -4334.07037194840 },
                                             {  543212633.012715 },
                                             {  0.144793408386013 },
                                             {  128.024559637516 },
                                             { -67230.9534071268 },
                                             {  33697238.0095287 },
                                             { -586.634196762720 },
                                             { -22140322476.9890 },
                                             {  1716.06668708389 },
                                             { -570817595.806302 },
                                             { -3121.09693178482 },
                                             { -2078413.84633010 },
                                             {  3056059461577.92 },
                                             {  3221.57004314330 },
                                             {  326810259797.295 },
                                             { -1441.04158934487 },
                                             {  410.694867802691 },
                                             {  109077066872.698 },
                                             { -24796465425889.3 },
                                             {  1888019068.65134 },
                                             { -123651009018773 } };

            double[] I = { 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 2, 2, 2, 3, 3, 3, 3, 4, 4, 5, 5, 6, 6, 6, 7, 7, 8, 8, 8, 8, 12, 14 };
            double[] J = { 0, 1, 2, 4, 8, 0, 1, 2, 3, 5, 12, 1, 6, 18, 0, 1, 7, 12, 1, 16, 1, 12, 1, 8, 18, 1, 16, 1, 3, 14, 18, 10, 16 };

            double eta = 0;

            // These scales differ from those of 2a. For example, h = 3000 gives nu = 3000/4100 −
            // 0.6 ≈ 0.1317, and s = 6.0 gives sigma = 6.0/7.9 − 1.01 ≈ −0.2505.
            double nu = h / 4100 - 0.6; // Dimentionless enthalpy
            double sigma = s / 7.9 - 1.01; // Dimentionless entropy

            for (int i = 0; i < 33; i++)
            {
                eta = eta + n[i, 0] * Math.Pow(nu, I[i]) * Math.Pow(sigma, J[i]);
            }

            // 2b and 2c use a scale of 100, against 4 for 2a, so eta = 1 here means 100 MPa.
            res = 100 * (Math.Pow(eta, 4));

            return res;
        }

        /// <summary>
        /// Calculates p from enthalpy and entropy in Region 2c.
        /// </summary>
        /// <param name="h">Enthalpy (in kJ/Kg)</param>
        /// <param name="s">Entropy (in kJ/KgK)</param>
        /// <returns>Pressure (in MPa)</returns>
        public static double CalcPHS2c(double h, double s)
        {
            double res = 0;

            // Coefficients for 2c. The 31 rows must stay aligned with I, J and the loop bound of
            // 31.
            double[,] n = new double[,]    { {  0.112225607199012 },
                                             { -3.39005953606712 },
                                             { -32.0503911730094 },
                                             { -197.597305104900 },
                                             { -407.693861553446 },
                                             {  13294.3775222331 },
                                             {  1.70846839774010 },
                                             {  37.3694198142245 },
                                             {  3581.44365815430 },
                                             {  423014.446424660 },
                                             { -751071025.760060 },
                                             {  52.3446127607898 },
                                             { -228.351290812417 },
                                             { -960652.417056937 },
                                             { -80705929.2526074 },
                                             {  1626980172256.69 },
                                             {  0.772465073604171 },
                                             {  46392.9973837750 },
                                             { -13731788.5134132 },
                                             {  1704703926305.13 },
                                             { -25110462818730.8 },
                                             {  31774883083552.0 },
                                             {  53.8685623675312 },
                                             { -55308.9094625169 },
                                             { -1028615.22421410 },
                                             {  2042494187562.34 },
                                             {  273918446.626977 },
                                             { -2639631463126860 },
                                             { -1078908541.08090 },
                                             { -29649262098.0118 },
                                             { -1.11754907323420E+15 } };

            double[] I = { 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 3, 3, 3, 3, 3, 4, 5, 5, 5, 5, 6, 6, 10, 12, 16 };
            double[] J = { 0, 1, 2, 3, 4, 8, 0, 2, 5, 8, 14, 2, 3, 7, 10, 18, 0, 5, 8, 16, 18, 18, 1, 4, 6, 14, 8, 18, 7, 7, 10 };

            double eta = 0;

            // Example: h = 2700 and s = 5.5 give nu = 2700/3500 − 0.7 ≈ 0.0714 and sigma = 5.5/5.9
            // − 1.1 ≈ −0.1678.
            double nu = h / 3500 - 0.7; // Dimentionless enthalpy
            double sigma = s / 5.9 - 1.1; // Dimentionless entropy

            for (int i = 0; i < 31; i++)
            {
                eta = eta + n[i, 0] * Math.Pow(nu, I[i]) * Math.Pow(sigma, J[i]);
            }

            // GetRegionHS compares this value with the boundary pressure B23.P23 for entropies
            // above 5.048096828 and up to 5.260578707. At or above that pressure, and with h on or
            // above the saturation line, the point is 3b; below it, the point is 2c.
            res = 100 * (Math.Pow(eta, 4));

            return res;
        }
    }
}
