/*
 * Evaluates three backward polynomial fits that give temperature from pressure and enthalpy, one
 * each for subregions 2a, 2b and 2c. Each method shifts the reduced enthalpy h / HRed by its own
 * offset and may also shift pressure. It then sums coefficient times a power of pressure times a
 * power of enthalpy over parallel arrays. No method decides which subregion applies, so the caller
 * must pick the right one before calling. The methods share only HRed.
 */
using System;

namespace ZalneRio.IAWPS.Region2
{
   /// <summary>
   /// Class of region 2 backwards functions
   /// </summary>
   public static class TPH2
   {
      #region  Red scales
      /// <summary>
      /// Divisor for enthalpy in all three fits; for h = 3000 the 2a argument becomes 3000/2000 -
      /// 2.1 = -0.6.
      /// </summary>
      private const double HRed = 2000;
      private const double PRed = 1;
      private const double TRed = 1;
      #endregion

      #region  Functions
      /// <summary>
      /// Calculates the temperature in region 2a from pressure and enthalpy values.
      /// </summary>
      /// <param name="p">The corresponding P.</param>
      /// <param name="h">The corresponding h.</param>
      /// <returns>The temperature in region 2a.</returns>
      public static double CalcTPH2a(double p, double h)
      {
         // The ni, ii and ji arrays are parallel, so entry i of each array forms one term. They
         // are rebuilt on every call.
         double[] ni = {
                          1089.8952318288, 849.51654495535, -107.81748091826, 33.153654801263,
                          -7.4232016790248, 11.765048724356, 1.844574935579, -4.1792700549624,
                          6.2478196935812, -17.344563108114, -200.58176862096, 271.96065473796,
                          -455.11318285818, 3091.9688604755, 252266.40357872, -0.0061707422868339,
                          -0.31078046629583, 11.670873077107, 128127984.040460, -985549096.23276,
                          2822454697.30020, -3594897141.07030, 1722734991.319700, -13551.334240775,
                          12848734.6646500, 1.38657242832260, 235988.32556514, -13105236.5450540,
                          7399.98354747660, -551966.970300600, 3715408.59962330, 19127.7292396600,
                          -415351.64835634, -62.4598551925070
                       };
         double[] ii = {
                          0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 2, 2, 2, 3, 3,
                          4, 4, 4, 5, 5, 5, 6, 6, 7
                       };
         double[] ji = {
                          0, 1, 2, 3, 7, 20, 0, 1, 2, 3, 7, 9, 11, 18, 44, 0, 2, 7, 36, 38, 40, 42,
                          44, 24, 44, 12, 32, 44, 32, 36, 42, 34, 44, 28
                       };
         double t = 0;
         // Example: h = 4200 gives teta = 2.1 - 2.1 = 0, so only the three terms with ji = 0
         // survive, giving ni[0] + ni[6] * p + ni[15] * p^2. Pressure is used unshifted here,
         // unlike in 2b and 2c.
         double teta = h / HRed - 2.1;
         // The bound 34 must match the array lengths, so adding a term means extending all three
         // arrays and this count together.
         for (int i = 0; i < 34; i++)
         {
            t += ni[i] * Math.Pow(p, ii[i]) * Math.Pow(teta, ji[i]);
         }
         return t;
      }
      /// <summary>
      /// Calculates the temperature in region 2b from pressure and enthalpy values.
      /// </summary>
      /// <param name="p">The corresponding P.</param>
      /// <param name="h">The corresponding h.</param>
      /// <returns>The temperature in region 2b.</returns>
      public static double CalcTPH2b(double p, double h)
      {
         double[] ni = {
                          1489.50410795160, 743.07798314034, -97.708318797837, 2.4742464705674,
                          -0.63281320016026, 1.1385952129658, -0.47811863648625,
                          0.0085208123431544, 0.93747147377932, 3.3593118604916, 3.3809355601454,
                          0.16844539671904, 0.73875745236695, -0.47128737436186,
                          0.15020273139707, -0.0021764114219750, -0.021810755324761,
                          -0.10829784403677, -0.046333324635812, 0.000071280351959551,
                          0.00011032831789999, 0.00018955248387902, 0.0030891541160537,
                          0.0013555504554949, 2.8640237477456E-07, -0.000010779857357512,
                          -0.000076462712454814, 0.000014052392818316, -3.1083814331434E-05,
                          -1.0302738212103E-06, 2.821728163504E-07, 0.0000012704902271945,
                          7.3803353468292E-08, -1.1030139238909E-08, -8.1456365207833E-14,
                          -2.5180545682962E-11, -1.7565233969407E-18, 8.6934156344163E-15
                       };
         double[] ii = {
                          0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 4,
                          4, 4, 4, 4, 4, 5, 5, 5, 6, 7, 7, 9, 9
                       };
         double[] ji = {
                          0, 1, 2, 12, 18, 24, 28, 40, 0, 2, 6, 12, 18, 24, 28, 40, 2, 8, 18, 40, 1,
                          2, 12, 24, 2, 12, 18, 24, 28, 40, 18, 24, 40, 28, 2, 28, 1, 40
                       };
         double t = 0;
         // 2b centres enthalpy at 2.6 and pressure at 2. At p = 2, x is zero, which leaves only
         // the eight leading terms with ii = 0, since Math.Pow(0, 0) is 1.
         double teta = h / HRed - 2.6;
         double x = p - 2;
         // The loop count 38 matches the length of each of the three 2b arrays.
         for (int i = 0; i < 38; i++)
         {
            t += ni[i] * Math.Pow(x, ii[i]) * Math.Pow(teta, ji[i]);
         }
         return t;
      }
      /// <summary>
      /// Calculates the temperature in region 2c from pressure and enthalpy values.
      /// </summary>
      /// <param name="p">The corresponding P.</param>
      /// <param name="h">The corresponding h.</param>
      /// <returns>The temperature in region 2c.</returns>
      public static double CalcTPH2c(double p, double h)
      {
         double[] ni = {
                          -3236839855524.2, 7326335090218.1, 358250899454.47, -583401318515.90,
                          -10783068217.470, 20825544563.171, 610747.83564516, 859777.2253558,
                          -25745.72360417, 31081.088422714, 1208.2315865936, 482.19755109255,
                          3.79660012724860, -10.842984880077, -0.045364172676660, 1.45591156586980E-13,
                          1.12615974072300E-12, -1.78049822406860E-11, 1.23245796908320E-07,
                          -1.16069211309840E-06, 2.78463670885540E-05, -0.00059270038474176,
                          0.0012918582991878
                       };
         // Exponents on pressure go down to -7, so x = p + 25 must not be zero. For p = 30, x is
         // 55 and the first two terms are multiplied by 55^-7.
         double[] ii = {
                          -7, -7, -6, -6, -5, -5, -2, -2, -1, -1, 0, 0, 1, 1, 2, 6, 6, 6, 6, 6, 6, 6,
                          6
                       };
         double[] ji = {
                          0, 4, 0, 2, 0, 2, 0, 1, 0, 2, 0, 1, 4, 8, 4, 0, 1, 4, 10, 12, 16, 20, 22
                       };
         double t = 0;
         // 2c centres enthalpy at 1.8 and shifts pressure by +25 instead of centring it.
         double teta = h / HRed - 1.8;
         double x = p + 25;
         // The count 23 matches the lengths of the 2c arrays.
         for (int i = 0; i < 23; i++)
         {
            t += ni[i] * Math.Pow(x, ii[i]) * Math.Pow(teta, ji[i]);
         }
         return t;
      }
      #endregion
   }
}
