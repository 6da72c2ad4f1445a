/*
 * Maps specific entropy to specific enthalpy on two saturation boundaries using fixed polynomial
 * fits. Each method builds its own coefficient array c and matching exponent arrays idx1 and idx2.
 * It sums c[i] * s2^idx1[i] * s3^idx2[i] over every entry and then scales the sum. HL1 multiplies
 * the sum by 1700, and HV2ab multiplies the exponential of the sum by 2800. The two methods share
 * no state and can be called in any order.
 */
using System;

namespace ZalneRio.IAWPS.Boundaries
{
    class B4
    {
        /// <summary>
        /// Boundary equation of the saturated liquid line of region 1
        /// (reduced by 1700)
        /// </summary>
        /// <param name="s">S[kJ/kg/K]</param>
        /// <returns>h[kJ/kg]</returns>
        public static Double HL1(Double s)
        {
            // Entry i of c pairs with entry i of idx1 and idx2. All three arrays hold 27 entries
            // and must keep the same length and order, because the loop runs to idx1.Length and
            // indexes c with the same i.
            Double[] c = new Double[] {
                0.33217119170524,
                0.6112177063235e-3,
               -8.8209247890682,
               -0.45562819254325,
               -0.26348384085045e-4,
               -22.394966114806,
               -0.42839866016401e+1,
               -0.61667933885692,
               -0.14682303110404e+2,
               284.5231387273,
               -0.113398503195440e+3,
               0.1156713807608600e+4,
               0.39555126735933e+3,
               -0.15489125722929e+1,
               0.19448663775129e+2,
               -0.35791513945704e+1,
               -0.33536941414882e+1,
               -0.66442679633246,
               32332.188538393,
               0.3317667446670800e+4,
               -0.22350125793109e+5,
               5739538.7585294,
               0.173226193407919e+3,
               -0.036396882212132,
               8.3459633287835e-7,
               0.50361191668267e+1,
               0.6554447870645100e+2,
            };
            Double s1 = 3.8;
            // s2 and s3 are the shifted, reduced entropies that the exponents act on. At s =
            // 4.142, s2 is 0, and since Math.Pow(0, 0) is 1, only the two terms with idx1 equal to
            // 0 remain: c[0]*s3^14 + c[1]*s3^36.
            Double s2 = s / s1 - 1.09;
            Double s3 = s / s1 + 0.36600000000000e-4;
            int[] idx1 = new int[] { 0, 0, 1, 1, 2, 2, 3, 3, 4, 4, 4, 5, 5, 7, 8, 12, 12, 14, 14, 16, 20, 20, 22, 24, 28, 32, 32 };
            int[] idx2 = new int[] { 14, 36, 3, 16, 0, 5, 4, 36, 4, 16, 24, 18, 24, 1, 4, 2, 4, 1, 22, 10, 12, 28, 8, 3, 0, 6, 8 };
            double h = 0;
            for (int i = 0; i < idx1.Length; ++i)
            {
                h += c[i] * Math.Pow(s2, idx1[i]) * Math.Pow(s3, idx2[i]);
            }
            // The polynomial gives a reduced enthalpy, and multiplying by 1700 turns it into
            // kJ/kg.
            h = h * 1700;
            return h;
        }

        /// <summary>
        /// Boundary equation of the saturated vapour line of regions 2a and 2b
        /// (reduced by 2800)
        /// </summary>
        /// <param name="s">s [kJ/kg/K]</param>
        /// <returns>h[kJ/kg]</returns>
        public static Double HV2ab(Double s)
        {
            // Coefficients for the vapour-line fit: 30 entries, matched one-to-one with idx1 and
            // idx2 below.
            double[] c = new Double[]{
               -524.58117092879,
               -9.2694721814222e+6,
               -237.38510749167,
                2.1077015581278e+10,
               -23.949456201099,
                221.8024802942,
               -5.1047253339344e+6,
                1.2498139610915e+6,
                2.000084369962e+9,
               -815.15850979104,
               -157.61268563752,
               -1.1420042233279e+10,
                6.6236468077687e+15,
               -2.2762281829614e+18,
               -1.7104808134841e+31,
                6.6078876693809e+15,
                1.6632005588602e+22,
               -2.180037843815e+29,
               -7.8727614029562e+29,
                1.5106232970035e+31,
                7.9573217030054e+6,
                1.3195764735535e+15,
               -3.2509706829914e+23,
               -4.1860061141925e+25,
                2.9747890655747e+34,
               -9.5358876174547e+19,
                1.6695769962094e+24,
               -1.7540776486998e+32,
                3.475814906264e+34,
               -7.1097131842785e+38,

            };
            Double s1 = 5.21;
            // s is in a denominator here, so s = 0 makes s2 infinite; the fit gives finite values
            // only for nonzero entropy.
            Double s2 = s1 / s - 0.513;
            // At s = 4.8208, s3 is 0, so only the term with idx2 equal to 0 remains (index 10,
            // idx1 = 12), giving h = 2800 * exp(c[10] * s2^12).
            Double s3 = s / 9.2 - 0.52400000000000;
            int[] idx1 = new int[] { 1, 1, 2, 2, 4, 4, 7, 8, 8, 10, 12, 12, 18, 20, 24, 28, 28, 28, 28, 28, 32, 32, 32, 32, 32, 36, 36, 36, 36, 36 };
            int[] idx2 = new int[] { 8, 24, 4, 32, 1, 2, 7, 5, 12, 1, 0, 7, 10, 12, 32, 8, 12, 20, 22, 24, 2, 7, 12, 14, 24, 10, 12, 20, 22, 28 };
            double h = 0;
            for (int i = 0; i < idx1.Length; ++i)
            {
                h += c[i] * Math.Pow(s2, idx1[i]) * Math.Pow(s3, idx2[i]);
            }
            // The sum is used as an exponent rather than as the enthalpy itself, so any finite sum
            // yields a positive h.
            h = 2800 * Math.Exp(h);
            return h;
        }
    }
}
