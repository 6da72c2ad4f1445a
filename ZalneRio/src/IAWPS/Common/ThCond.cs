/*
 * Computes thermal conductivity from temperature and density with a closed-form correlation. Both
 * inputs are divided by fixed reducing constants, three partial terms are summed, and the sum is
 * scaled by LambdaRed. No state is kept, so calls are independent.
 */
using System;

namespace ZalneRio.IAWPS.Common
{
   /// <summary>
   /// Class of Thermal Conductivity Subroutine
   /// </summary>
   public class ThCond
   {
      #region  Red array
      private const double LambdaRed = 1;
      private const double TRed = 647.26;
      private const double RoRed = 317.7;
      #endregion

      #region  Functions
      /// <summary>
      /// Calculates the thermal conductivity as a function of temperature and density </summary>
      /// <param name="t">The Value.</param>
      /// <param name="ro">The Value.</param>
      /// <returns>The Value.</returns>
      public static double CalcThCond(double t, double ro)
      {
         double lambda = 0;
         double ss = ro / RoRed;
         double tt = t / TRed;
         // Adding the small constant keeps mo above zero, so the negative powers of mo below stay
         // finite when tt is exactly 1; in that case mo is 0.00308976.
         double mo = Math.Abs(tt - 1) + 3.089760 / 1000;
         double q = 2 + 0.0822994 / Math.Pow(mo, 0.6);
         double x;
         // At or above the reducing temperature x is 1/mo; below it the milder 10.0932/mo^0.6 is
         // used instead.
         if (tt >= 1)
         {
            x = 1 / mo;
         }
         else
         {
            x = 10.0932 / Math.Pow(mo, 0.6);
         }
         double lambda1 = Math.Sqrt(tt) * (0.0102811 + 0.0299621 * tt + 0.0156146 * Math.Pow(tt, 2) +
                                          -4.22464 / 1000 * Math.Pow(tt, 3));
         double lambda2 = -0.397070 + 0.400302 * ss + 1.060000 *
                          Math.Exp(-0.171587 * Math.Pow((ss + 2.39219), 2));
         double lambda3 = (70.1309 / 1000 / Math.Pow(tt, 10) + 11.8520 / 1000) * Math.Pow(ss, 1.8) *
                          Math.Exp(0.642857 * (1 - Math.Pow(ss, 2.8))) + 1.69937 / 1000 * x *
                          Math.Pow(ss, q) *
                          Math.Exp(((q * (1 - Math.Pow(
                                           ss, (1 + q))) / (1 + q))))
                          + -1.02 * Math.Exp(-4.11717 * Math.Pow(tt, 1.5) + -6.17937 /
                                             Math.Pow(ss, 5));
         double llambda = lambda1 + lambda2 + lambda3;

         // LambdaRed is 1, so the result equals the summed terms unchanged.
         lambda = llambda * LambdaRed;

         return lambda;
      }
      #endregion
   }
}
