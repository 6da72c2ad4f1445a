/*
 * Computes water properties in region 3 from density and temperature using a dimensionless
 * Helmholtz function phi(delta, tau) and its partial derivatives. The tables ni, Ii and Ji define
 * the terms. Entry 0 supplies only a ni[0]*ln(delta) term, while entries 1 to 39 are summed as
 * ni*delta^Ii*tau^Ji by Fi and by each derivative method. CalcVT3 reduces density and temperature
 * by Constants.ROc and Constants.Tc, then combines the derivatives for the requested OutputCodes
 * value. Conductivity, viscosity, surface tension and dielectric values are handed to ThCond,
 * Viscosity, SurfaceTension and Dielec.
 */
using System;
using System.Linq;
using ZalneRio.IAWPS.Common;

namespace ZalneRio.IAWPS.Region3
{
    /// <summary>
    /// Class for calculation any property in 
    /// region 3 from density and temperature
    /// </summary>
    public static class VT3
    {
        #region Residual state
        /// <summary>
        /// Holds 40 coefficients; ni[0] is used only as the factor of ln(delta) and never inside
        /// the power-sum loops.
        /// </summary>
        private static Double[] ni = new Double[] {
         1.0658070028513 , -15.732845290239, 20.944396974307, -7.6867707878716, 2.6185947787954,
        -2.8080781148620, 1.2053369696517, -0.0084566812812502, -1.2654315477714,
        -1.1524407806681,0.88521043984318, -0.64207765181607, 0.38493460186671,
        -0.85214708824206, 4.89722815418770, -3.05026172569650, 0.0394205368791540,
        0.125584084243080, -0.27993296987100, 1.38997995694600, -2.01899150235700,
        -0.00821476371739630,-0.475960357349230, 0.043984074473500,-0.44476435428739,
        0.905720707197330, 0.705224500879670, 0.107705126263320,-0.329136232589540,
        -0.508710620411580,-0.0221754008730960, 0.0942607516650920, 0.164362784479610,
        -0.0135033722413480,-0.0148343453524720,0.000579229536280840, 0.00323089047037110,
        0.000080964802996215, -0.000165576797950370, -0.0000449238990618150
        };

        /// <summary>
        /// Tau exponent for each term, indexed in step with ni and Ii. Entry 0 is never read, since
        /// every loop starts at 1. The values are stored as Double so that Ji[i] - 1 and Ji[i] - 2
        /// stay floating point inside Math.Pow.
        /// </summary>
        private readonly static Double[] Ji = new Double[] {
            0, 0, 1, 2, 7, 10, 12, 23, 2, 6, 15, 17, 0, 2, 6, 7, 22, 26, 0, 2, 4, 16, 26,
            0, 2, 4, 26, 1, 3, 26 , 0, 2, 26, 2 , 26, 2 ,26, 0, 1, 26
        };
        /// <summary>
        /// Delta exponent for each term. Entries 0 to 7 are 0, so terms 1 to 7 depend only on tau
        /// and drop out of every delta derivative through the Ii factor.
        /// </summary>
        private readonly static Double[] Ii = new Double[] {
            0,0,0,0,0,0,0,0,1,1,1,1,2,2,2,2,2,2,3,3,3,3,3,4,4,4,4,5,5,5,6,6,6,7,8,9,9,10,
            10,11
        };

        /// <summary>
        /// Returns phi itself. ln(delta) needs delta &gt; 0: a delta of 0 makes the log term
        /// negative infinity, and a negative density gives NaN.
        /// </summary>
        public static Double Fi(Double delta, Double tau)
        {
            Double result = 0;
            // The loop bound of 40 is written out by hand and must match the length of ni, Ii and
            // Ji.
            for (int i = 1; i < 40; ++i)
            {
                result += ni[i] * Math.Pow(delta, Ii[i]) * Math.Pow(tau, Ji[i]);
            }
            result += ni[0] * Math.Log(delta);
            return result;
        }

        /// <summary>
        /// Returns d phi / d delta; the log term differentiates to ni[0]/delta, which is added
        /// after the loop.
        /// </summary>
        public static Double FiDelta(Double delta, Double tau)
        {
            Double result = 0; 
            for (int i = 1; i < 40; ++i)
            {
                result += ni[i] * Ii[i] * Math.Pow(delta, Ii[i] - 1) * Math.Pow(tau, Ji[i]);
            }
            result += ni[0] / delta;
            return result;
        }

        /// <summary>
        /// Second delta derivative; the log term becomes -ni[0]/delta^2, which is why it is
        /// subtracted after the loop.
        /// </summary>
        public static Double FiDeltaDelta(Double delta, Double tau)
        {
            Double result = 0; 
            for (int i = 1; i < 40; ++i)
            {
                result += ni[i] * Ii[i] * (Ii[i] - 1) * Math.Pow(delta, Ii[i] - 2) * Math.Pow(tau, Ji[i]);
            }
            result -= ni[0] / (delta * delta);
            return result;
        }

        /// <summary>
        /// d phi / d tau. ln(delta) does not depend on tau, so nothing is added after the loop;
        /// terms with Ji = 0 vanish through the Ji factor.
        /// </summary>
        public static Double FiTau(Double delta, Double tau)
        {
            Double result = 0; 
            for (int i = 1; i < 40; ++i)
            {
                result += ni[i] * Math.Pow(delta, Ii[i])* Ji[i] * Math.Pow(tau, Ji[i] - 1);
            }
            return result;
        }

        /// <summary>
        /// Second tau derivative; terms with Ji equal to 0 or 1 contribute zero through the
        /// Ji*(Ji-1) factor.
        /// </summary>
        public static Double FiTauTau(Double delta, Double tau)
        {
            Double result = 0; 
            for (int i = 1; i < 40; ++i)
            {
                result += ni[i] * Math.Pow(delta, Ii[i]) * Ji[i]*(Ji[i]-1) * Math.Pow(tau, Ji[i] - 2);
            }
            return result;
        }

        /// <summary>
        /// Mixed derivative: only terms where both Ii and Ji are nonzero contribute, and the log
        /// term drops out.
        /// </summary>
        public static Double FiDeltaTau(Double delta, Double tau)
        {
            Double result = 0; 
            for (int i = 1; i < 40; ++i)
            {
                result += ni[i] * Ii[i] * Math.Pow(delta, Ii[i] - 1) * Ji[i] * Math.Pow(tau, Ji[i] - 1);
            }
            return result;
        }
        #endregion Residual state

        /// <summary>
        /// Function for calculating property on outputId location from input point
        /// using IAPWS - equation Table 3
        /// </summary>
        /// <param name="ro">Density [kg/m3]</param>
        /// <param name="t">Temperature [K]</param>
        /// <param name="outputCode">Property identify code</param>
        /// <returns></returns>
        public static Double CalcVT3(Double ro, Double t, OutputCodes outputCode)
        {
            // A code with no case below leaves this at 0; Quality, for example, returns 0 from
            // this method.
            Double result = 0;

            Double roRed = Constants.ROc;
            Double tRed = Constants.Tc;

            // v is the specific volume; several cases below rebuild density as 1/v instead of
            // using ro directly.
            Double v = 1 / ro;
            Double delta = ro / roRed;
            // delta rises with density and tau falls as temperature rises; both are dimensionless
            // inputs to every phi method.
            Double tau = tRed / t;

            switch (outputCode)
            {
                case OutputCodes.Temperature:
                    result = t;
                    break;
                // Pressure is computed as a fixed constant * t * ro * delta * phi_delta. The
                // IsothermalCompressibility case repeats the same expression, so any change here
                // must be copied there.
                case OutputCodes.Pressure: result = 0.000461526 * t * ro * delta * FiDelta(delta, tau);
                    break;
                case OutputCodes.Enthalpy: result = Constants.R * t * (tau * FiTau(delta, tau) + delta * FiDelta(delta, tau));
                    break;
                case OutputCodes.Entropy: result = Constants.R * (tau * FiTau(delta, tau) - Fi(delta, tau));
                    break;
                case OutputCodes.Density:  // [kg/m3]
                    result = 1 / v;
                    break;
                case OutputCodes.InternalEnergy: result = Constants.R * t * tau * FiTau(delta, tau);
                    break;
                case OutputCodes.IsobaricHeatCapacity:
                    // cp = R*(-tau^2 phi_tt + (delta phi_d - delta tau phi_dt)^2 / (2 delta phi_d
                    // + delta^2 phi_dd)); the same expression is copied inline into the
                    // JouleThompsonCoefficient and PrandtlNumber cases.
                    result = Constants.R * (-tau * tau * FiTauTau(delta, tau) +
                             (Math.Pow((delta * FiDelta(delta, tau) - delta * tau * FiDeltaTau(delta, tau)), 2)) /
                             (2 * delta * FiDelta(delta, tau) + delta * delta * FiDeltaDelta(delta, tau))
                             );
                    break;
                case OutputCodes.IsochoricHeatCapacity: result = -Constants.R * tau * tau * FiTauTau(delta, tau);
                    break;
                case OutputCodes.SpecificVolume: result = v;
                    break;
                case OutputCodes.SpeedOfSound:
                    // The 1000 inside the root scales the R*t product before the square root is
                    // taken. The last fraction divides by tau^2 phi_tt.
                    result = Math.Pow((Constants.R * t * (1000) * (2 * delta * FiDelta(delta, tau) + delta * delta * FiDeltaDelta(delta, tau) -
                                     (Math.Pow((delta * FiDelta(delta, tau) - delta * tau * FiDeltaTau(delta, tau)), 2)) /
                                     (tau * tau * FiTauTau(delta, tau)))), 0.5);
                    break;
                case OutputCodes.ThermalConductivity:
                    // 1/v equals ro, so this passes the input density straight through.
                    result = ThCond.CalcThCond(t, (1 / v));
                    break;
                case OutputCodes.Viscosity:
                    result = Viscosity.CalcViscosity(t, (1 / v));
                    break;
                case OutputCodes.SurfaceTension: result = SurfaceTension.CalcSurfaceTension(t);
                    break;
                case OutputCodes.HelmholtzFreeEnergy: result = Fi(delta, tau) * t * Constants.R;
                    break;
                case OutputCodes.GibbsFreeEnergy:
                    Double h =  Constants.R * t * (tau * FiTau(delta, tau) + delta * FiDelta(delta, tau));
                    Double s = Constants.R * (tau * FiTau(delta, tau) - Fi(delta, tau));
                    result = h - s*t;
                    break;
                case OutputCodes.CompressibilityFactor: result =  delta * FiDelta(delta, tau);
                    break;
                case OutputCodes.IsothermalCompressibility:
                    // p1*v reduces to 2 + delta*phi_dd/phi_d, so the result is 1 / (p * (2 +
                    // delta*phi_dd/phi_d)), with p taken from p2.
                    double p1 = ro * (2 + delta * FiDeltaDelta(delta, tau) / FiDelta(delta, tau));
                    double p2 = 0.000461526 * t * ro * delta * FiDelta(delta, tau);
                    result = 1 / (v * p2 * p1);
                    break;
                case OutputCodes.JouleThompsonCoefficient:
                {
                    // Recurses once into the ThermalExpansionCoefficient case with the same
                    // inputs; that case does not recurse, so the call ends.
                    double alpha = CalcVT3(ro, t, OutputCodes.ThermalExpansionCoefficient);
                    double cp = Constants.R *
                                     (-tau*tau*FiTauTau(delta, tau) +
                                     (Math.Pow((delta*FiDelta(delta, tau) - delta*tau*FiDeltaTau(delta, tau)),2))/
                                     (2*delta*FiDelta(delta, tau) + delta*delta*FiDeltaDelta(delta, tau))
                             );
                    // mu_JT = -v*(1 - t*alpha)/cp; when t*alpha equals 1, the result is 0.
                    result = -(v * (1 - t * alpha)) / cp;
                    break;
                }
                case OutputCodes.IsotermalJouleThompsonCoefficient:
                {
                    double alpha = CalcVT3(ro, t, OutputCodes.ThermalExpansionCoefficient);
                    // Same v*(1 - t*alpha) as the numerator of the JouleThompsonCoefficient case,
                    // but without dividing by cp.
                    result = v*(1 - t*alpha);
                    break;
                }
                case OutputCodes.ThermalExpansionCoefficient:
                    // tmp5 is (1/t)*(1 - tau*phi_dt/phi_d), and tmp6 is the same quantity as p1 in
                    // the IsothermalCompressibility case.
                    double tmp5 = 1 / t * (1 - tau * FiDeltaTau(delta, tau) / FiDelta(delta, tau));
                    double tmp6 = ro * (2 + delta * FiDeltaDelta(delta, tau) / FiDelta(delta, tau));
                    // alpha = beta_p * p * kappa_T, rearranged as tmp5 / (v * tmp6).
                    result = 1 / v * tmp5 / tmp6;
                    break;
                case OutputCodes.PrandtlNumber:
                {
                    double cp = Constants.R *
                                     (-tau * tau * FiTauTau(delta, tau) +
                                     (Math.Pow((delta * FiDelta(delta, tau) - delta * tau * FiDeltaTau(delta, tau)), 2)) /
                                     (2 * delta * FiDelta(delta, tau) + delta * delta * FiDeltaDelta(delta, tau))
                             );
                    double k = ThCond.CalcThCond(t, ro);
                    double mu = Viscosity.CalcViscosity(t, ro);
                    // Prandtl number cp*mu/k with a fixed factor of 1000 in the denominator; k and
                    // mu are both evaluated at the input density.
                    result = cp * mu / (k * 1000);
                    break;
                }
                case OutputCodes.StaticDielectricConstant:
                    // The dielectric constant comes from t and ro alone and needs no phi
                    // derivative.
                    result = Dielec.CalcDielec(t, ro);
                    break;

            }
            return result;
        }
    }
}
