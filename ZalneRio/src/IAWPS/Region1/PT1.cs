using System;
using ZalneRio.IAWPS.Common;

namespace ZalneRio.IAWPS.Region1
{
   /// <summary>
   /// Class of region 1 basic functions
   /// </summary>
   public static class PT1
   {
      #region  Declarations
      #region  Arrays
      /// <summary>
      /// Pressure, temperature and density in Water and in SteamIAPWS
      /// </summary>
      private static readonly double[] ni =
      {
         0.14632971213167, -0.84548187169114, -0.37563603672040E+01, 0.33855169168385E+01,
         -0.95791963387872, 0.15772038513228,
         -0.16616417199501E-01, 0.81214629983568E-03, 0.28319080123804E-03, -0.60706301565874E-03,
         -0.18990068218419E-01, -0.32529748770505E-01, -0.21841717175414E-01,
         -0.52838357969930E-04, -0.47184321073267E-03, -0.30001780793026E-03,
         0.47661393906987E-04, -0.44141845330846E-05, -0.72694996297594E-15, -0.31679644845054E-04,
         -0.28270797985312E-05, -0.85205128120103E-09, -0.22425281908000E-05, -0.65171222895601E-06,
         -0.14341729937924E-12, -0.40516996860117E-06, -0.12734301741641E-08, -0.17424871230634E-09,
         -0.68762131295531E-18, 0.14478307828521E-19, 0.26335781662795E-22, -0.11947622640071E-22,
         0.18228094581404E-23, -0.93537087292458E-25
      };
      /// <summary>
      /// Exponent pi and tau
      /// </summary>
      private static readonly double[] Ji =
      {
         -2, -1, 0, 1, 2, 3, 4, 5, -9, -7, -1, 0, 1, 3, -3, 0, 1, 3, 17, -4, 0, 6, -5, -2, 10, -8, -11,
         -6, -29, -31, -38, -39, -40, -41
      };
      /// <summary>
      /// Exponent gamma and pi
      /// </summary>
      private static readonly double[] Ii =
      {
         0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 3, 3, 3, 4, 4, 4, 5, 8, 8, 21, 23, 29,
         30, 31, 32
      };
      #endregion

      #region  Red scales
      /// <summary>
      /// Reducing scales: pi = p / 16.53 and tau = 1386 / t, so p = 16.53 MPa and t = 1386 K both
      /// give 1.
      /// </summary>
      private const double PRed = 16.53;
      private const double TRed = 1386;
      #endregion
      #endregion

      #region  Functions
      #region  Gammas
      /// <summary>
      /// Calculates the function's value.
      /// </summary>
      /// <param name="pi">The Value.</param>
      /// <param name="tau">The Value.</param>
      /// <returns>The function's value.</returns>
      public static double Gamma(double pi, double tau)
      {
         double s = 0;
         for (int i = 0; i < 34; i++)
         {
            // Every term uses the shifted variables (7.1 - pi) and (tau - 1.222); all derivatives
            // below must keep the same shifts.
            s += ni[i] * (Math.Pow(7.1 - pi, Ii[i])) * (Math.Pow(tau - 1.222, Ji[i]));
         }
         return s;
      }
      /// <summary>
      /// Calculates the first-order pi derivative of the function's value.
      /// </summary>
      /// <param name="pi">The Value.</param>
      /// <param name="tau">The Value.</param>
      /// <returns>The function's value.</returns>
      public static double GammaPi(double pi, double tau)
      {
         double s = 0;
         for (int i = 0; i < 34; i++)
         {
            // The minus sign comes from differentiating (7.1 - pi) with respect to pi.
            s += -ni[i] * (Ii[i]) * (Math.Pow(7.1 - pi, Ii[i] - 1)) * (Math.Pow(tau - 1.222, Ji[i]));
         }
         return s;
      }
      /// <summary>
      /// Calculates the second-order pi derivative of the function's value.
      /// </summary>
      /// <param name="pi">The Value.</param>
      /// <param name="tau">The Value.</param>
      /// <returns>The function's value.</returns>
      public static double GammaPiPi(double pi, double tau)
      {
         double s = 0;
         for (int i = 0; i < 34; i++)
         {
            // The pi shift enters twice, so its two minus signs cancel and no sign is needed.
            s += ni[i] * (Ii[i]) * (Ii[i] - 1) * (Math.Pow(7.1 - pi, Ii[i] - 2)) *
                    (Math.Pow(tau - 1.222, Ji[i]));
         }
         return s;
      }
      /// <summary>
      /// Calculates the first-order tau derivative of the function's value.
      /// </summary>
      /// <param name="pi">The Value.</param>
      /// <param name="tau">The Value.</param>
      /// <returns>The function's value.</returns>
      public static double GammaTau(double pi, double tau)
      {
         double s = 0;
         for (int i = 0; i < 34; i++)
         {
            s += ni[i] * (Math.Pow(7.1 - pi, Ii[i])) * (Ji[i]) *
                    (Math.Pow(tau - 1.222, Ji[i] - 1));
         }
         return s;
      }
      /// <summary>
      /// Calculates the second-order tau derivative of the function's value.
      /// </summary>
      /// <param name="pi">The Value.</param>
      /// <param name="tau">The Value.</param>
      /// <returns>The function's value.</returns>
      public static double GammaTauTau(double pi, double tau)
      {
         double s = 0;
         for (int i = 0; i < 34; i++)
         {
            s += ni[i] * (Math.Pow(7.1 - pi, Ii[i])) * (Ji[i]) * (Ji[i] - 1) *
                    (Math.Pow(tau - 1.222, Ji[i] - 2));
         }
         return s;
      }
      /// <summary>
      /// Calculates the first-order mixed derivative of the function's value with respect to tau and pi.
      /// </summary>
      /// <param name="pi">The Value.</param>
      /// <param name="tau">The Value.</param>
      /// <returns>The function's value.</returns>
      public static double GammaPiTau(double pi, double tau)
      {
         double s = 0;
         for (int i = 0; i < 34; i++)
         {
            // One pi derivative brings a minus sign; the tau derivative brings none.
            s += -ni[i] * (Ii[i]) * (Math.Pow(7.1 - pi, Ii[i] - 1)) * (Ji[i]) *
                    (Math.Pow(tau - 1.222, Ji[i] - 1));
         }
         return s;
      }
      #endregion

      #region  Calculations
      /// <summary>
      /// Calculates a property in region 1 from pressure and temperature values.
      /// </summary>
      /// <param name="p">Pressure in MPa.</param>
      /// <param name="t">Temperature in K.</param>
      /// <param name="outputCode">The code of the desired property</param>
      /// <returns>the corresponding property</returns>
      public static double CalcPT1(double p, double t, OutputCodes outputCode)
      {
         #region  Declaration of variables
         double outputValue = 0;
         // Pressure is in MPa and temperature in K; a zero t makes tau infinite.
         double pi = p / PRed;
         double tau = TRed / t;
         //For speed
         double h, s, u, v, cp, alpha, ro, thConL, mu, le;

         #endregion
         switch (outputCode)
         {
            case OutputCodes.Temperature: //Temperature
               outputValue = t;
               break;
            case OutputCodes.Pressure: //Pressure
               outputValue = p;
               break;
            case OutputCodes.Enthalpy: //Enthalpy
               // Constants.R is the specific gas constant in kJ/(kg K), so enthalpy comes out in
               // kJ/kg.
               outputValue = tau * GammaTau(pi, tau) * Constants.R * t;
               break;
            case OutputCodes.Entropy: //Entropy
               outputValue = Constants.R * (tau * GammaTau(pi, tau) - Gamma(pi, tau));
               break;
            case OutputCodes.Quality: //Quality
               outputValue = 0;
               break;
            case OutputCodes.Density: //Density
               // Specific volume is in m3/kg after p * 1000 turns MPa into kPa; density is its
               // reciprocal.
               outputValue = 1 / ((Constants.R * t * pi * (GammaPi(pi, tau))) / (p * 1000));
               break;
            case OutputCodes.InternalEnergy: //Internal Energy
               outputValue = Constants.R * t * (tau * (GammaTau(pi, tau)) - pi * (GammaPi(pi, tau)));
               break;
            case OutputCodes.IsobaricHeatCapacity: //Isobaric heat capacity
               outputValue = -Constants.R * (tau * tau) * GammaTauTau(pi, tau);
               break;
            case OutputCodes.IsochoricHeatCapacity: //Isochoric heat capacity
               // Isochoric heat capacity subtracts a term divided by GammaPiPi, so it is undefined
               // where that derivative is zero.
               outputValue = Constants.R * (-(tau * tau) * GammaTauTau(pi, tau) +
                                         Math.Pow(
                                            GammaPi(pi, tau) -
                                            tau * GammaPiTau(pi, tau), 2) / GammaPiPi
                                            (pi, tau));
               break;
            case OutputCodes.SpecificVolume: //Specific volume
               outputValue = (Constants.R * t * pi * (GammaPi(pi, tau))) / (p * 1000);
               break;
            case OutputCodes.SpeedOfSound: //Speed of sound
               h = Constants.R * t * Math.Pow(GammaPi(pi, tau), 2);
               le = Math.Pow(GammaPi(pi, tau) - tau * GammaPiTau(pi, tau), 2) / ((tau * tau) *
                                                                                 GammaTauTau(pi, tau)) -
                    GammaPiPi(pi, tau);
               // The factor 1000 turns kJ into J so the speed of sound comes out in m/s.
               outputValue = Math.Pow(h * 1000 / le, 0.5);
               break;
            case OutputCodes.ThermalConductivity: //Thermal conductivity      
               // Transport properties recurse into this method for density first, then evaluate
               // the common correlations at (t, density).
               outputValue = ThCond.CalcThCond(t, CalcPT1(p, t, OutputCodes.Density));
               break;
            case OutputCodes.Viscosity: //Viscosity      
               outputValue = Viscosity.CalcViscosity(t, CalcPT1(p, t, OutputCodes.Density));
               break;
            case OutputCodes.SurfaceTension: //Surface tension
               outputValue = SurfaceTension.CalcSurfaceTension(t);
               break;
            case OutputCodes.HelmholtzFreeEnergy: //Helmholtz free energy
               u = Constants.R * t * (tau * (GammaTau(pi, tau)) - pi * (GammaPi(pi, tau)));
               s = Constants.R * (tau * GammaTau(pi, tau) - Gamma(pi, tau));
               outputValue = u - (s * t);
               break;
            case OutputCodes.GibbsFreeEnergy: //Gibbs free energy
               outputValue = Gamma(pi, tau) * Constants.R * t;
               break;
            case OutputCodes.CompressibilityFactor: //Compressibility factor
               outputValue = pi * (GammaPi(pi, tau));
               break;
            case OutputCodes.IsothermalCompressibility: //Isothermal compressibility
               // The result is per MPa because of the 1/p factor; p = 0 makes it infinite.
               outputValue = -(1 / p) * pi * GammaPiPi(pi, tau) / GammaPi(pi, tau);
               break;
            case OutputCodes.JouleThompsonCoefficient: //Joule-Thomson coefficient
               v = Constants.R * t * pi * (GammaPi(pi, tau)) / (p * 1000);
               cp = -Constants.R * (tau * tau) * GammaTauTau(pi, tau);
               alpha = 1 / t * (1 - tau * GammaPiTau(pi, tau) / GammaPi(pi, tau));
               outputValue = -v * (1 - t * alpha) / cp;
               break;
            case OutputCodes.IsotermalJouleThompsonCoefficient: //Isothermal Joule-Thomson coefficient
               alpha = 1 / t * (1 - tau * GammaPiTau(pi, tau) / GammaPi(pi, tau));
               v = Constants.R * t * pi * (GammaPi(pi, tau)) / (p * 1000);
               outputValue = v * (1 - t * alpha);
               break;
            case OutputCodes.ThermalExpansionCoefficient: //Thermal expansion cofficient
               outputValue = 1 / t * (1 - tau * GammaPiTau(pi, tau) / GammaPi(pi, tau));
               break;
            case OutputCodes.PrandtlNumber: //Prandt number         
               cp = -Constants.R * tau * tau * GammaTauTau(pi, tau);
               // Density, computed inline from specific volume.
               ro = 1 / ((Constants.R * t * pi * GammaPi(pi, tau)) / (p * 1000));
               thConL = ThCond.CalcThCond(t, ro);
               mu = Viscosity.CalcViscosity(t, ro);
               // Heat capacity is in kJ/(kg K), so 1000 makes the ratio dimensionless.
               outputValue = (cp * mu) / (thConL * 1000);
               break;
            case OutputCodes.StaticDielectricConstant: //Static dielectric constant        
               outputValue = Dielec.CalcDielec(t, CalcPT1(p, t, OutputCodes.Density));
               break;
         }

         return outputValue;
      }
      #endregion 

      #endregion
   }
}
