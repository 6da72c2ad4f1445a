using System;

namespace ZalneRio.IAWPS.Region1
{
   /// <summary>
   /// Class of region 1 backwards functions
   /// </summary>
   public static class TPH1
   {
      #region  Declarations
      #region  Arrays
      private static readonly double[] ni =
      {
         -0.238724899245210E+03, 0.404211886379450E+03, 0.113497468817180E+03, -0.584576160480390E+01,
         -0.152854824131400E-03, -0.108667076953770E-05,
         -0.133917448726020E+02, 0.432110391835590E+02, -0.540100671705060E+02, 0.305358922039160E+02,
         -0.659647494236380E+01, 0.939654008783630E-02, 0.115736475053400E-06,
         -0.258586412820730E-04, -0.406443630847990E-08, 0.664561861916350E-07, 0.806707341030270E-10,
         -0.934777712139470E-12, 0.582654420206010E-14, -0.150201859535030E-16
      };
      /// <summary>
      /// Exponent pi and tau
      /// </summary>
      private static readonly double[] Ii =
      {
         0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 2, 2, 3, 3, 4, 5, 6
      };
      /// <summary>
      /// Exponent gamma and pi
      /// </summary>
      private static readonly double[] Ji =
      {
         0, 1, 2, 6, 22, 32, 0, 1, 2, 3, 4, 10, 32, 10, 32, 10, 32, 32, 32, 32
      };
      #endregion
      #region  Red scales
      /// <summary>
      /// Enthalpy is reduced by 2500 and shifted by 1; h = 0 gives a base of exactly 1, so every
      /// term reduces to ni[i] * p^Ii.
      /// </summary>
      private const double HRed = 2500;
      private const double PRed = 1;
      private const double TRed = 1;
      #endregion
      #endregion

      #region  Functions
      #region  Calculations
      /// <summary>
      /// Calculates temperature in region 1 in a function of pressure and enthalpy
      /// </summary>
      /// <param name="p">Pressure</param>
      /// <param name="h">Enthalpy</param>
      /// <returns>Temperature</returns>
      public static double CalcTPH1(double p, double h)
      {
         double t = 0;
         // The bound 20 must equal the length of ni, Ii and Ji; the sum is the temperature in K
         // directly because TRed is 1.
         for (int i = 0; i < 20; i++)
         {
            t += ni[i] * Math.Pow(p, (Ii[i])) * Math.Pow(h / HRed + 1, (Ji[i]));
         }
         return t;
      }
      #endregion
      #endregion
   }
}
