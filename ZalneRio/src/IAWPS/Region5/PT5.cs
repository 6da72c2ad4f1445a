/*
 * Computes water properties in region 5 from pressure and temperature using a dimensionless Gibbs
 * function split into an ideal part gamma0 and a residual part gammaR. Pressure is reduced by PRed
 * into pi, and temperature by TRed into tau. The ideal methods sum six n0i*tau^J0i terms plus
 * ln(pi), and the residual methods sum six ni*pi^Ii*tau^Ji terms. CalcPT5 adds the matching ideal
 * and residual derivatives for the requested OutputCodes value. The conductivity, viscosity and
 * dielectric cases first call CalcPT5 for Density and pass the result on.
 */
using System;
using System.Linq;
using ZalneRio.IAWPS.Common;

namespace ZalneRio.IAWPS.Region5
{
    public static class PT5
    {        
        /// <summary>
        /// With PRed equal to 1, pi has the same numeric value as p in MPa.
        /// </summary>
        private const double PRed = 1;
        /// <summary>
        /// tau = 1000/t, so t = 1000 K gives tau = 1. CalcPT5 also uses TRed as the factor 1000 in
        /// specific volume, density, speed of sound and Prandtl number, so changing it changes
        /// those results too.
        /// </summary>
        private const double TRed = 1000;
        
        
        #region Ideal state

        /// <summary>
        /// Ideal-part coefficients, paired by index with J0i.
        /// </summary>
        private static Double[] n0i = new Double[] {
            -13.179983674201, 6.8540841634434, -0.024805148933466, 0.36901534980333,
           -3.1161318213925, -0.32961626538917
        };
        /// <summary>
        /// Tau exponents for the ideal part; the negative entries grow as tau approaches 0, that
        /// is, as temperature rises.
        /// </summary>
        private readonly static Double[] J0i = new Double[] {
            0, 1, -3, -2, -1, 2
        };

        /// <summary>
        /// Dimensionless specific Gibbs free energy Eq. (4);
        /// THERMOPHYSICAL PROPERTIES OF WATER AND STEAM, Prof. Dr.-Ing Wagner
        /// </summary>
        /// <param name="pi">Dimensionless preasure pi=p/p*</param>
        /// <param name="tau">Dimensionless temperature tau=t*/t</param>
        /// <returns>Dimensionless specific Gibbs free energy</returns>
        public static Double Gamma0(Double pi, Double tau)
        {
            Double result = 0;
            // At tau = 1 every power is 1, so the sum equals the sum of n0i, about -9.4274. With p
            // = 1 MPa, ln(pi) is 0 and Gamma0 returns that value.
            for (int i = 0; i < 6; ++i)
            {
                result += n0i[i] * Math.Pow(tau, J0i[i]);
            }
            // ln(pi) needs p > 0: p = 0 gives negative infinity, and a negative p gives NaN.
            result += Math.Log(pi);
            return result;
        }

        /// <summary>
        /// Only ln(pi) depends on pi, so the derivative is 1/pi and needs no tau. As a result,
        /// pi*Gamma0Pi equals 1, which several CalcPT5 formulas rely on.
        /// </summary>
        public static Double Gamma0Pi(Double pi)
        {
            Double result = 1 / pi;
            return result;
        }

        public static Double Gamma0PiPi(Double pi)
        {
            Double result = -1 / (Math.Pow(pi, 2));
            return result;
        }

        /// <summary>
        /// pi is not used, since the ideal tau part does not depend on pressure; the J0i = 0 term
        /// vanishes through the J0i factor.
        /// </summary>
        public static Double Gamma0Tau(Double pi, Double tau)
        {
            Double result = 0;
            for (int i = 0; i < 6; ++i)
            {
                result += n0i[i] * J0i[i] * Math.Pow(tau, J0i[i] - 1);
            }
            return result;
        }

        /// <summary>
        /// Terms with J0i equal to 0 or 1 contribute zero; pi is not used.
        /// </summary>
        public static Double Gamma0TauTau(Double pi, Double tau)
        {
            Double result = 0;
            for (int i = 0; i < 6; ++i)
            {
                result += n0i[i] * J0i[i] * (J0i[i] - 1) * Math.Pow(tau, J0i[i] - 2);
            }
            return result;
        }

        /// <summary>
        /// The ideal part is a pi-only term plus a tau-only term, so its mixed derivative is zero
        /// at every point.
        /// </summary>
        public static Double Gamma0PiTau()
        {
            return 0;
        }
        #endregion Ideal state
        #region Residual state

        /// <summary>
        /// Residual coefficients, paired by index with Ii (pi exponents) and Ji (tau exponents).
        /// </summary>
        private static Double[] ni = new Double[] {
         0.0015736404855259, 0.00090153761673944, -0.0050270077677648,
         0.0000022440037409485, -0.0000041163275453471, 3.7919454822955e-8
        };

        private readonly static Double[] Ji = new Double[] {
            1, 2, 3, 3, 9, 7
        };

        /// <summary>
        /// Every Ii is at least 1, so GammaR is 0 at pi = 0 and the residual part disappears as
        /// pressure falls toward zero.
        /// </summary>
        private readonly static Double[] Ii = new Double[] {
            1, 1, 1, 2, 2, 3
        };

        /// <summary>
        /// Dimensionless specific Gibbs free energy Eq. (Table 4);
        /// THERMOPHYSICAL PROPERTIES OF WATER AND STEAM, Prof. Dr.-Ing Wagner
        /// </summary>
        /// <param name="pi">Dimensionless preasure pi=p/p*</param>
        /// <param name="tau">Dimensionless temperature tau=t*/t</param>
        /// <returns>Dimensionless specific Gibbs free energy</returns>
        public static Double GammaR(Double pi, Double tau)
        {
            Double result = 0;
            for (int i = 0; i < 6; ++i)
            {
                result += ni[i] * Math.Pow(pi, Ii[i]) * Math.Pow(tau, Ji[i]);
            }
            return result;
        }

        /// <summary>
        /// d gammaR / d pi; Ii[i] - 1 is at least 0 here, so every surviving term has a
        /// non-negative power of pi.
        /// </summary>
        public static Double GammaRPi(Double pi, Double tau)
        {
            Double result = 0;
            for (int i = 0; i < 6; ++i)
            {
                result += ni[i] * Ii[i] * Math.Pow(pi, Ii[i] - 1) * Math.Pow(tau, Ji[i]);
            }
            return result;
        }

        /// <summary>
        /// The first three terms have Ii = 1 and drop out through the (Ii - 1) factor.
        /// </summary>
        public static Double GammaRPiPi(Double pi, Double tau)
        {
            Double result = 0;
            for (int i = 0; i < 6; ++i)
            {
                result += ni[i] * Ii[i] * (Ii[i] - 1) * Math.Pow(pi, Ii[i] - 2) * Math.Pow(tau, Ji[i]);
            }
            return result;
        }

        public static Double GammaRTau(Double pi, Double tau)
        {
            Double result = 0;
            for (int i = 0; i < 6; ++i)
            {
                result += ni[i] * Ji[i] * Math.Pow(pi, Ii[i]) * Math.Pow(tau, Ji[i] - 1);
            }
            return result;
        }

        public static Double GammaRTauTau(Double pi, Double tau)
        {
            Double result = 0;
            for (int i = 0; i < 6; ++i)
            {
                result += ni[i] * Ji[i] * (Ji[i] - 1) * Math.Pow(pi, Ii[i]) * Math.Pow(tau, Ji[i] - 2);
            }
            return result;
        }

        /// <summary>
        /// Mixed second derivative, used by the cv, speed-of-sound, expansion-coefficient and
        /// Joule-Thomson cases.
        /// </summary>
        public static Double GammaRPiTau(Double pi, Double tau)
        {
            Double result = 0;
            for (int i = 0; i < 6; ++i)
            {
                result += ni[i] * Ii[i] * Ji[i] * Math.Pow(pi, Ii[i] - 1) * Math.Pow(tau, Ji[i] - 1);
            }
            return result;
        }

        #endregion Residual state

        /// <summary>
        /// Function for calculating property on outputId location from input point
        /// using IAWPS - 1995 equation
        /// </summary>
        /// <param name="p">Pressure[MPa]</param>
        /// <param name="t">Temperature[K]</param>
        /// <param name="outputCode">Property identify code</param>
        /// <returns>Requestet property value</returns>
        public static Double CalcPT5(Double p, Double t, OutputCodes outputCode)
        {
            // A code with no case below leaves result at 0.
            Double result = 0;

            Double pi = p / PRed;
            Double tau = (TRed / t);
            // temp is used only by the SpeedOfSound case.
            Double temp;
            switch (outputCode)
            {
                case OutputCodes.Temperature:
                    result = t;
                    break;
                case OutputCodes.Pressure:
                    result = p;
                                                break;
                case OutputCodes.Enthalpy:
                    // Constants.R is the specific gas constant in kJ/(kg K), so h comes out in kJ/kg.
                    result = Constants.R * t * tau * (Gamma0Tau(pi,tau) + GammaRTau(pi,tau));
                    break;
                case OutputCodes.Entropy:
                    result = Constants.R * (tau * (Gamma0Tau(pi,tau) + GammaRTau(pi,tau)) - (Gamma0(pi,tau) + GammaR(pi,tau)));
                    break;
                case OutputCodes.Quality:
                    // Quality is fixed at 1, whatever p and t are.
                    result = 1.0;
                    break;
                case OutputCodes.Density:  // [kg/m3]
                    // Reciprocal of the SpecificVolume expression. Because pi*Gamma0Pi is 1, the
                    // ideal part alone gives v = R*t/(1000*p), and GammaRPi adds the residual
                    // correction.
                    result = 1 / (Constants.R * t * pi * (Gamma0Pi(pi) + GammaRPi(pi,tau)) / (p * TRed));
                    break;
                case OutputCodes.InternalEnergy:
                    // u = h - p*v in reduced form: the enthalpy term minus R*t*pi*gamma_pi.
                    result = Constants.R * t * (tau * (Gamma0Tau(pi, tau) + GammaRTau(pi, tau)) - pi * (Gamma0Pi(pi) + GammaRPi(pi, tau)));
                    break;
                case OutputCodes.IsobaricHeatCapacity:
                    // cp uses only the second tau derivatives; the pi derivatives play no part.
                    result =  -Constants.R * tau * tau * (Gamma0TauTau(pi,tau)+GammaRTauTau(pi,tau));
                    break;
                case OutputCodes.IsochoricHeatCapacity:
                    // cv takes the cp term and subtracts a correction built only from residual pi
                    // derivatives. The leading 1 in both brackets stands for pi*Gamma0Pi, so with
                    // every residual term 0 the correction is exactly 1 and cv = cp - R.
                    result = Constants.R * (-(tau * tau) * (Gamma0TauTau(pi, tau) + GammaRTauTau(pi, tau)) -
                                          (Math.Pow((1 + pi*GammaRPi(pi,tau) - tau*pi*GammaRPiTau(pi,tau)),2))/(1 -pi*pi*GammaRPiPi(pi,tau)) );
                    break;
                case OutputCodes.SpecificVolume:
                    result = Constants.R * t*pi*(Gamma0Pi(pi)+GammaRPi(pi,tau))/(p*TRed);
                    break;
                case OutputCodes.SpeedOfSound:
                    // temp and temp2 are the numerator and denominator under the root. With every
                    // residual term 0, they reduce to R*t and 1 + 1/(tau^2*Gamma0TauTau).
                    temp = Constants.R *t*(1+2*pi*GammaRPi(pi,tau)+pi*pi*Math.Pow(GammaRPi(pi,tau),2));
                    double temp2 = 1 - pi * pi * GammaRPiPi(pi, tau) +
                           Math.Pow(1 + pi*GammaRPi(pi,tau)-tau*pi*GammaRPiTau(pi,tau),2)/(tau*tau*(Gamma0TauTau(pi,tau)+GammaRTauTau(pi,tau)));
                    // TRed supplies the factor 1000 before the square root is taken.
                    result = Math.Pow((temp*TRed)/temp2,0.5);
                    break;
                case OutputCodes.ThermalConductivity:
                    // Recursive call for density with the same p and t; the Density case does not
                    // recurse, so the call ends.
                    result = ThCond.CalcThCond(t, (CalcPT5(p, t, OutputCodes.Density)));
                    break;
                case OutputCodes.Viscosity:
                    result = Viscosity.CalcViscosity(t, (CalcPT5(p, t, OutputCodes.Density)));
                    break;
                case OutputCodes.SurfaceTension:
                    result = SurfaceTension.CalcSurfaceTension(t);
                    break;
                case OutputCodes.HelmholtzFreeEnergy:
                    // u - s*t gives Helmholtz energy f = u - Ts.
                    Double u = Constants.R * t * (tau*(Gamma0Tau(pi,tau) + GammaRTau(pi,tau)) - pi*(Gamma0Pi(pi)+GammaRPi(pi,tau)));
                    Double s = Constants.R * (tau * (Gamma0Tau(pi, tau) + GammaRTau(pi, tau)) - (Gamma0(pi, tau) + GammaR(pi, tau)));
                    result = u - s * t;
                    break;
                case OutputCodes.GibbsFreeEnergy:
                    // g = R*t*gamma; unlike the enthalpy case, the function value is used here
                    // rather than tau times its tau derivative.
                    result = (GammaR(pi, tau)+Gamma0(pi, tau))*Constants.R * t;                    
                    break;
                case OutputCodes.CompressibilityFactor:
                    // Because pi*Gamma0Pi is 1, this equals 1 + pi*GammaRPi, so an ideal gas gives
                    // 1.
                    result = pi * (GammaRPi(pi, tau) + Gamma0Pi(pi));
                    break;
                case OutputCodes.IsothermalCompressibility:
                    // With every residual term 0 this reduces to 1/p; for p = 2 MPa that is 0.5
                    // per MPa.
                    result = (1 / p) * (1 - pi * pi * GammaRPiPi(pi, tau)) / (1 + pi * GammaRPi(pi, tau));
                    break;
                case OutputCodes.JouleThompsonCoefficient:                    
                {
                    // alpha is the thermal expansion coefficient in 1/K; the ideal mixed term is
                    // zero, so only the residual term remains.
                    double alpha = (1/t) * (1 -tau * (Gamma0PiTau()+GammaRPiTau(pi,tau))/(Gamma0Pi(pi) +GammaRPi(pi,tau) ));
                    // v and cp repeat the SpecificVolume and IsobaricHeatCapacity expressions
                    // inline instead of calling CalcPT5 again.
                    double v = Constants.R * t * pi * (Gamma0Pi(pi) + GammaRPi(pi, tau)) / (p * TRed);
                    double cp = -Constants.R * tau * tau * (Gamma0TauTau(pi, tau) + GammaRTauTau(pi, tau));
                    result = -v * (1 - t*alpha)/cp;
                    break;
                }
                case OutputCodes.IsotermalJouleThompsonCoefficient:
                {
                    // Same alpha and v as the JouleThompsonCoefficient case, only without the
                    // division by cp.
                    double alpha = (1 / t) * (1 - tau * (Gamma0PiTau() + GammaRPiTau(pi, tau)) / (Gamma0Pi(pi) + GammaRPi(pi, tau)));
                    double v = Constants.R * t * pi * (Gamma0Pi(pi) + GammaRPi(pi, tau)) / (p * TRed);                    
                    result = v * (1 - t * alpha);
                    break;
                }
                case OutputCodes.ThermalExpansionCoefficient:
                    // Gamma0PiTau is 0, so only GammaRPiTau shapes the bracket. With every
                    // residual term 0, alpha is 1/t, for example 0.001 per K at t = 1000 K.
                    result = (1 / t) * (1 - tau * (Gamma0PiTau() + GammaRPiTau(pi, tau)) / (Gamma0Pi(pi) + GammaRPi(pi, tau)));
                    break;
                case OutputCodes.PrandtlNumber:
                {
                    double cp = -Constants.R * tau * tau * (Gamma0TauTau(pi, tau) + GammaRTauTau(pi, tau));
                    // Density is computed inline with the same expression as the Density case, so
                    // conductivity and viscosity see that same value.
                    double ro = 1 / (Constants.R * t * pi * (Gamma0Pi(pi) + GammaRPi(pi, tau)) / (p * TRed));
                    double k = ThCond.CalcThCond(t, ro);
                    double mu = Viscosity.CalcViscosity(t, ro);
                    // Here TRed acts as the fixed factor 1000 in the denominator, not as a
                    // reducing temperature.
                    result = cp*mu/(k*TRed);
                    break;
                }
                case OutputCodes.StaticDielectricConstant:
                    // Dielec needs density, which it gets from one recursive CalcPT5 call.
                    result = Dielec.CalcDielec(t, CalcPT5(p, t, OutputCodes.Density));
                    break;
            }
            return result;
        }

       

    }

}
