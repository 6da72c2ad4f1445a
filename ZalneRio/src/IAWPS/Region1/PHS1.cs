using System;

namespace ZalneRio.IAWPS.Region1
{
   /// <summary>
   /// Class of region 1 PHS functions
   /// </summary>
   public static class PHS1
   {
      #region  Declaration of variables
      #region  Arrays
      /// <summary>
      /// Pressure in a fuction of enthalpy and entropy
      /// </summary>
      private static readonly double[] ni =
      {
         -0.691997014660582, -18.3612548787560, -0.928332409297335E+01, 0.659639569909906E+02,
         -0.162060388912024E+02, 0.450620017338667E+03,
         0.854680678224170E+03, 0.607523214001161E+04, 0.326487682621856E+02,
         -0.269408844582931E+02, -0.319947848334300E+03, -0.928354307043320E+03,
         0.303634537455249E+02, -0.650540422444146E+02, -0.430991316516130E+04,
         -0.747512324096068E+03, 0.730000345529245E+03, 0.114284032569021E+04, -0.436407041874559E+03
      };
      /// <summary>
      /// Exponent pi and tau
      /// </summary>
      private static readonly double[] Ji =
      {
         0, 1, 2, 4, 5, 6, 8, 14, 0, 1, 4, 6, 0, 1, 10, 4, 1, 4, 0
      };
      /// <summary>
      /// Exponent gamma and pi
      /// </summary>
      private static readonly double[] Ii =
      {
         0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 2, 2, 2, 3, 4, 4, 5
      };
      #endregion
      #region  Red scales
      /// <summary>
      /// Reducing scales: pressure 100 MPa, enthalpy 3400 kJ/kg, entropy 7.6 kJ/(kg K).
      /// </summary>
      private const double PRed = 100;
      private const double HRed = 3400; //KJ/Kg
      private const double SRed = 7.6; //KJ/(KgK)
      #endregion
      #endregion

      #region  Functions
      #region  Calculations
      /// <summary>
      /// Calculates pressure in a function of enthalpy and entropy in region 1
      /// </summary>
      /// <param name="h">Enthalpy</param>
      /// <param name="s">Entropy</param>
      /// <returns>Pressure</returns>
      public static double CalcPHS1(double h, double s)
      {
         double p = 0;
         // h = 340 gives enth = 0.1, which with the 0.05 shift raises 0.15 to each exponent.
         double enth = h / HRed;
         double entr = s / SRed;
         // The bound 19 must equal the length of ni, Ii and Ji.
         for (int i = 0; i < 19; i++)
         {
            p += ni[i] * (Math.Pow(enth + 0.05, (Ii[i]))) *
                 (Math.Pow(entr + 0.05, (Ji[i])));
         }
         // The sum is a reduced pressure; multiplying by 100 returns MPa, so a sum of 0.05 gives 5
         // MPa.
         p = p * PRed;
         return p;
      }
      #endregion
      #endregion
   }
}
