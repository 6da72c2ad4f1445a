/*
 * Evaluates the region 2 dimensionless Gibbs free energy as an ideal-gas part (Gamma0*) plus a
 * residual part (GammaR*), each with its first and second derivatives in reduced pressure pi and
 * reduced temperature tau. CalcPT2 turns pressure and temperature into pi and tau, then combines
 * these derivatives into the property chosen by an OutputCodes value. A metastable flag, passed
 * down to each derivative that takes it, switches both parts to the metastable coefficient set.
 * The coefficient tables are static and shared by all calls, and none of the methods write to
 * them. Transport and dielectric results first get a density, in most cases by calling CalcPT2
 * again.
 */
using ZalneRio.IAWPS.Common;
using System;

namespace ZalneRio.IAWPS.Region2
{
    public static class PT2
    {
        //-----------------------------------------------------------------------
        // Private areas of PT2 class (fields, constants)
        //-----------------------------------------------------------------------
        //		Coefficients n0i, J0i of the ideal-gas part γ0(π,τ) of the
        // 		dimensionless Gibbs free energy of region 2

        private static double[] n0i = new double[]{-9.6927686500217, 10.086655968018, -0.005608791128302, 
                                        0.071452738081455, -0.40710498223928, 1.4240819171444, -4.383951131945, 
                                        -0.28408632460772, 0.021268463753307}; 
		/// <summary>
		/// When metastable is true, these replace n0i[0] and n0i[1] in the ideal-gas sum; the other
		/// seven ideal-gas coefficients are used unchanged in both cases.
		/// </summary>
		private static readonly double n00 = -9.6937268393049;
		private static readonly double n01 = 10.087275970006;

		/// <summary>
		/// Tau exponents of the ideal-gas terms, matched by index to n0i; exponent 0 makes term 0 a
		/// constant, so it drops out of every tau derivative.
		/// </summary>
		private static readonly double[] J0i = new double[]{0, 1, -5, -4, -3, -2, -1, 2, 3};		//J0i[]

        /// <summary>
        /// Stable residual coefficients; term i of the residual sum is ni[i] * pi^Ii[i] * (tau -
        /// 0.5)^Ji[i], and the stable loops read the first 43 entries of each table.
        /// </summary>
        private static readonly double[] ni = new double[]{-1.77317424732130e-003,  -1.78348622923580e-002,  -4.59960136963650e-002,  
														-5.75812590834320e-002,  -5.03252787279300e-002,  -3.30326416702030e-005,  
														-1.89489875163150e-004,  -3.93927772433550e-003,  -4.37972956505730e-002,  
														-2.66745479140870e-005,  2.04817376923090e-008,  4.38706672844350e-007,  
														-3.22776772385700e-005,  -1.50339245421480e-003,  -4.06682535626490e-002,  
														-7.88473095593670e-010,  1.27907178522850e-008,  4.82253727185070e-007,  
														2.29220763376610e-006,  -1.67147664510610e-011,  -2.11714723213550e-003,  
														-2.38957419341040e+001,  -5.90595643242700e-018,  -1.26218088991010e-006,  
														-3.89468424357390e-002,  1.12562113604590e-011,  -8.23113408979980e+000,  
														1.98097128020880e-008,  1.04069652101740e-019,  -1.02347470959290e-013,  
														-1.00181793795110e-009,  -8.08829086469850e-011,  1.06930318794090e-001,  
														-3.36622505741710e-001,  8.91858453554210e-025,  3.06293168762320e-013,  
														-4.20024676982080e-006,  -5.90560296856390e-026,  3.78269476134570e-006,  
														-1.27686089346810e-015,  7.30876105950610e-029,  5.54147153507780e-017,  
														-9.43697072412100e-007}; 

		private static readonly double[] Ji = new double[]{0, 1, 2, 3, 6, 1, 2, 4, 7, 36, 0, 1, 3, 6, 35, 1, 2, 3, 7, 3, 16, 35, 0, 11, 25, 8, 36, 13, 4, 
												  10, 14, 29, 50, 57, 20, 35, 48, 21, 53, 39, 26, 40, 58};		//Ji[]
 	
		private static readonly double[] Ii = new double[]{1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 3, 
												  3, 3, 3, 3, 4, 4, 4, 5, 6, 6, 6, 7, 7, 7, 8, 8, 9, 10, 10, 10, 16, 16, 
												  18, 20, 20, 20, 21, 22, 23, 24, 24, 24};		//Ii[]


		//	Table .5
		// 	Coefficients Ii,Ji,ni of the residual part γr(π,τ) of the
		// 	dimensionless Gibbs free energy of region 2 for the metastable-vapour
		// 	region 

		private static readonly double[] niM = new double[]{-0.00733622601865060006, -0.08822383194314600001, -0.07233455521324500100, -0.00408131785344550, 
															0.00200978033802070, -0.05304592189864200100, -0.00761904090869700, -0.00634980376573130, 
															-0.08604309302858800001, 0.00753215815227700, -0.00792383754461390, -0.00022888160778447, -0.00264565014828100}; 

		/// <summary>
		/// Metastable exponents, paired by index with niM and IiM; all three tables hold 13
		/// entries, matching the metastable loop bound.
		/// </summary>
		private static readonly double[] JiM = new double[]{0, 2, 5, 11, 1, 7, 16, 4, 16, 7, 10, 9, 10}; 		//JiM[]

		private static readonly double[] IiM = new double[]{1, 1, 1, 1, 2, 2, 2, 3, 3, 4, 4, 5, 5}; 	//IiM[]

        //IAPWS constants
        private const double PRed = 1.0, TRed = 540.0;
        /// <summary>
        /// Every dimensional result below scales linearly with this gas constant.
        /// </summary>
        private const double GasConstant = Constants.R;

        //-----------------------------------------------------------------------
        // Base equations
        //-----------------------------------------------------------------------
        public static double Gamma0(double pi, double tau, Boolean metastable)
        {
            double _Gamma0 = 0.0;
            
            double[] n0 = n0i;
            // Clone before overwriting so the shared static n0i keeps its stable values; writing
            // into n0i itself would make every later non-metastable call use the metastable
            // constants.
            if(metastable) { n0 = (double[])n0i.Clone(); n0[0] = n00; n0[1] = n01; }
            
                for (var i=0; i<9; i++)
                    _Gamma0 += n0[i] * System.Math.Pow(tau, J0i[i]);
                // ln(pi) is the only pressure term in the ideal part, so pi must be positive; pi =
                // 0 gives negative infinity.
                _Gamma0 += System.Math.Log(pi);
           
            return _Gamma0;
        }

        /// <summary>
        /// Derivative of ln(pi); the ideal tau terms hold no pi, so tau and metastable do not
        /// affect it.
        /// </summary>
        public static double Gamma0Pi(double pi)
        {
            double _Gamma0Pi = 1.0/pi;
            return _Gamma0Pi;
        }

        public static double Gamma0PiPi(double pi)
        {
            double _Gamma0PiPi = -1.0/System.Math.Pow(pi, 2.0);
            return _Gamma0PiPi;
        }

        public static double Gamma0Tau(double pi, double tau, Boolean metastable)
        {
            double _Gamma0Tau = 0.0;
            
            double[] n0 = n0i;
            if(metastable) { n0 = (double[])n0i.Clone(); n0[0] = n00; n0[1] = n01; }
            
                // Term 0 has exponent 0 and adds nothing, so the metastable swap of n0[0] changes
                // Gamma0 but not this derivative, while n0[1] (exponent 1) adds itself as a
                // constant.
                for (var i=0; i<9; i++)
                    _Gamma0Tau += n0[i] * J0i[i] * System.Math.Pow(tau, (J0i[i] - 1));
            
            return _Gamma0Tau;
        }

        public static double Gamma0TauTau(double pi, double tau, Boolean metastable)
        {
            double _Gamma0TauTau = 0.0;

            double[] n0 = n0i;
            if(metastable) { n0 = (double[])n0i.Clone(); n0[0] = n00; n0[1] = n01; }
            
                // Terms with exponent 0 or 1 are multiplied by zero, so neither swapped
                // coefficient reaches this result and the metastable flag has no effect here.
                for (var i=0; i<9; i++)
                    _Gamma0TauTau += n0[i] * J0i[i] * (J0i[i] - 1) * System.Math.Pow(tau, (J0i[i] - 2));
               
            return _Gamma0TauTau;
        }

        /// <summary>
        /// The ideal part is a pi-only term plus tau-only terms, so its mixed derivative is zero.
        /// </summary>
        public static double Gamma0PiTau()
        {
            return 0;
        }

        public static double GammaR(double pi, double tau, Boolean metastable)
        {
		    double x = 0.0;
		    // Residual terms use tau shifted by 0.5; for example, t = 600 gives tau = 0.9 and taum
		    // = 0.4, and t = 1080 gives taum = 0, where only terms with exponent 0 remain.
		    var taum = tau - 0.5;

		    if(metastable)
		    {
			    // The metastable table has 13 terms instead of 43, and both branches use the same
			    // term form.
			    for (var i=0; i<13; i++)
				    x += niM[i] * System.Math.Pow(pi, IiM[i]) * System.Math.Pow(taum, JiM[i]);
		    }
		    else
		    {
			    for (var i=0; i<43; i++)
				    x += ni[i] * System.Math.Pow(pi, Ii[i]) * System.Math.Pow(taum, Ji[i]);
		    }
		
		    return x;
        }

        public static double GammaRPi(double pi, double tau, Boolean metastable)
        {
		    double x = 0.0;
		    var taum = tau - 0.5;

		    if(metastable)
		    {
			    for (var i=0; i<13; i++)
				    x += niM[i] * IiM[i] * System.Math.Pow(pi, (IiM[i]-1)) * System.Math.Pow(taum, JiM[i]);
		    }
		    else
		    {
			    // Differentiating pi^Ii brings down Ii and lowers the exponent by one; every Ii is
			    // at least 1, so pi^(Ii-1) stays finite at pi = 0.
			    for (var i=0; i<43; i++)
				    x += ni[i] * Ii[i] * System.Math.Pow(pi, (Ii[i]-1)) * System.Math.Pow(taum, Ji[i]);
		    }
		
		    return x;
        }

        public static double GammaRPiPi(double pi, double tau, Boolean metastable)
        {
		    double x = 0.0;
		    var taum = tau - 0.5;

		    if(metastable)
		    {
			    for (var i=0; i<13; i++)
				    x += niM[i] * IiM[i] * (IiM[i]-1) * System.Math.Pow(pi, (IiM[i]-2)) * System.Math.Pow(taum, JiM[i]);
		    }
		    else
		    {
			    // Terms with Ii = 1 vanish through the (Ii - 1) factor.
			    for (var i=0; i<43; i++)
				    x += ni[i] * Ii[i] * (Ii[i]-1) * System.Math.Pow(pi, (Ii[i]-2)) * System.Math.Pow(taum, Ji[i]);
		    }
		
		    return x;
        }

        public static double GammaRTau(double pi, double tau, Boolean metastable)
        {
            double x = 0.0;
            var taum = tau - 0.5;

            if (metastable)
            {
                for (var i = 0; i < 13; i++)
                    x += niM[i] * JiM[i] * System.Math.Pow(pi, IiM[i]) * System.Math.Pow(taum, (JiM[i] - 1));
            }
            else
            {
                // Terms with Ji = 0 are multiplied by zero, but taum must be nonzero: at taum = 0
                // such a term becomes 0 times infinity, which is NaN.
                for (var i = 0; i < 43; i++)
                    x += ni[i] * Ji[i] * System.Math.Pow(pi, Ii[i]) * System.Math.Pow(taum, (Ji[i] - 1));
            }

            return x;
        }

        public static double GammaRTauTau(double pi, double tau, Boolean metastable)
        {
            double x = 0.0;
            var taum = tau - 0.5;

            if (metastable)
            {
                for (var i = 0; i < 13; i++)
                    x += niM[i] * JiM[i] * (JiM[i] - 1) * System.Math.Pow(pi, IiM[i]) * System.Math.Pow(taum, (JiM[i] - 2));
            }
            else
            {
                for (var i = 0; i < 43; i++)
                    x += ni[i] * Ji[i] * (Ji[i] - 1) * System.Math.Pow(pi, Ii[i]) * System.Math.Pow(taum, (Ji[i] - 2));
            }

            return x;
        }

        public static double GammaRPiTau(double pi, double tau, Boolean metastable)
        {
            double x = 0.0;
            var taum = tau - 0.5;

            if (metastable)
            {
                for (var i = 0; i < 13; i++)
                    x += niM[i] * IiM[i] * JiM[i] * System.Math.Pow(pi, (IiM[i] - 1)) * System.Math.Pow(taum, (JiM[i] - 1));
            }
            else
            {
                // Each term is scaled by both Ii and Ji, so only terms with Ji greater than 0
                // contribute.
                for (var i = 0; i < 43; i++)
                    x += ni[i] * Ii[i] * Ji[i] * System.Math.Pow(pi, (Ii[i] - 1)) * System.Math.Pow(taum, (Ji[i] - 1));
            }

            return x;
        }

        //-----------------------------------------------------------------------
        // PT2
        // All code 
        //-----------------------------------------------------------------------
        public static double CalcPT2(double p, double t, OutputCodes outputCode, Boolean metastable)
        {
            // Output codes not listed below fall through to default and return this 0.0.
            double outputValue = 0.0;
            // PRed is 1.0, so pi equals p numerically; tau = 540 / t, so t = 600 gives tau = 0.9,
            // and t must be nonzero.
            var pi = p / PRed;
            var tau = TRed / t;

            switch (outputCode)
            {
                case OutputCodes.Temperature:
                    outputValue = t;
                    break;
                case OutputCodes.Pressure:
                    outputValue = p;
                    break;
                case OutputCodes.Enthalpy:
                    // h = R t tau gamma_tau, with gamma_tau summed from the ideal and residual
                    // parts.
                    outputValue = GasConstant * t * tau * (Gamma0Tau(pi, tau, metastable) + GammaRTau(pi, tau, metastable));
                    break;
                case OutputCodes.Entropy:
                    // s = R (tau gamma_tau - gamma), from the same derivatives as the enthalpy
                    // case plus the undifferentiated sums.
                    outputValue = GasConstant * (tau * (Gamma0Tau(pi, tau, metastable) + GammaRTau(pi, tau, metastable)) - (Gamma0(pi, tau, metastable) + GammaR(pi, tau, metastable)));
                    break;
                case OutputCodes.Quality:
                    // Region 2 is treated as vapour only, so quality is fixed at 1 without using p
                    // or t.
                    outputValue = 1.0;
                    break;
                case OutputCodes.Density:
                    // Reciprocal of the SpecificVolume expression, using the same factor 1000 on
                    // p.
                    outputValue = 1.0 / ((GasConstant * t * pi * (Gamma0Pi(pi) + GammaRPi(pi, tau, metastable))) / (p * 1000));
                    break;
                case OutputCodes.InternalEnergy:
                    // u = R t (tau gamma_tau - pi gamma_pi), which is the enthalpy expression
                    // minus the p v term.
                    outputValue = GasConstant * t * (tau * (Gamma0Tau(pi, tau, metastable) + GammaRTau(pi, tau, metastable)) - pi * (Gamma0Pi(pi) + GammaRPi(pi, tau, metastable)));
                    break;
                case OutputCodes.IsobaricHeatCapacity:
                    outputValue = -GasConstant * tau * tau * (Gamma0TauTau(pi, tau, metastable) + GammaRTauTau(pi, tau, metastable));
                    break;
                case OutputCodes.IsochoricHeatCapacity:
                    // Subtracts a squared residual term, divided by (1 - pi^2 GammaRPiPi), from
                    // the cp expression; the ideal part enters only through Gamma0TauTau.
                    outputValue = GasConstant * (-tau * tau * (Gamma0TauTau(pi, tau, metastable) + GammaRTauTau(pi, tau, metastable)) - System.Math.Pow((1 + pi * GammaRPi(pi, tau, metastable) - tau * pi * GammaRPiTau(pi, tau, metastable)), 2) / (1 - pi * pi * GammaRPiPi(pi, tau, metastable)));
                    break;
                case OutputCodes.SpecificVolume:
                    // pi * (1/pi + GammaRPi) equals 1 + pi GammaRPi, so with a zero residual this
                    // reduces to R t / (p * 1000).
                    outputValue = GasConstant * t * pi * (Gamma0Pi(pi) + GammaRPi(pi, tau, metastable)) / (p * 1000);
                    break;
                case OutputCodes.SpeedOfSound:
                    {
                        //Calcula variabili A e B per formula (13.8)
                        var A = GasConstant * t * (1 + 2 * pi * GammaRPi(pi, tau, metastable) + pi * pi * System.Math.Pow(GammaRPi(pi, tau, metastable), 2));
                        // B joins the compressibility term with a term over tau^2 gamma_tautau;
                        // the square root below needs A * 1000 / B to be non-negative, or the
                        // result is NaN.
                        var B = 1 - pi * pi * GammaRPiPi(pi, tau, metastable) + System.Math.Pow(1 + pi * GammaRPi(pi, tau, metastable) - tau * pi * GammaRPiTau(pi, tau, metastable), 2) / (tau * tau * (Gamma0TauTau(pi, tau, metastable) + GammaRTauTau(pi, tau, metastable)));
                        //Calcola formula (13.8) [m/s]
                        outputValue = System.Math.Pow(A * 1000 / B, 0.5);
                    }
                    break;
                case OutputCodes.ThermalConductivity:
                    // Density comes from a nested CalcPT2 call with the same p, t and flag, so
                    // this case runs a second full evaluation before ThCond uses t and that
                    // density.
                    outputValue = ThCond.CalcThCond(t, CalcPT2(p, t, OutputCodes.Density, metastable));
                    break;
                case OutputCodes.Viscosity:
                    outputValue = Viscosity.CalcViscosity(t, CalcPT2(p, t, OutputCodes.Density, metastable));
                    break;
                case OutputCodes.SurfaceTension:
                    // Depends on t alone; p and metastable are ignored.
                    outputValue = SurfaceTension.CalcSurfaceTension(t);
                    break;
                case OutputCodes.HelmholtzFreeEnergy:
                    {
                        //Calcolo energia interna e entropia
                        var u = GasConstant * t * (tau * (Gamma0Tau(pi, tau, metastable) + GammaRTau(pi, tau, metastable)) - pi * (Gamma0Pi(pi) + GammaRPi(pi, tau, metastable)));
                        // u - s*t gives Helmholtz energy rather than Gibbs energy.
                        var s = GasConstant * (tau * (Gamma0Tau(pi, tau, metastable) + GammaRTau(pi, tau, metastable)) - (Gamma0(pi, tau, metastable) + GammaR(pi, tau, metastable)));
                        //Calcola formula (13.8) [kJ/kg]
                        outputValue = u - s * t;
                    }
                    break;
                case OutputCodes.GibbsFreeEnergy:
                    // g = R t gamma, the full dimensionless sum scaled by R t.
                    outputValue = (GammaR(pi, tau, metastable) + Gamma0(pi, tau, metastable)) * GasConstant * t;
                    break;
                case OutputCodes.CompressibilityFactor:
                    // Has no gas constant: with gamma_pi = 1/pi + GammaRPi this equals 1 + pi
                    // GammaRPi, which is 1 when the residual is zero.
                    outputValue = pi * (GammaRPi(pi, tau, metastable) + Gamma0Pi(pi));
                    break;
                case OutputCodes.IsothermalCompressibility:
                    // Scales with 1/p, so p = 0 divides by zero.
                    outputValue = (1 / p) * (1 - pi * pi * GammaRPiPi(pi, tau, metastable)) / (1 + pi * GammaRPi(pi, tau, metastable));
                    break;
                case OutputCodes.JouleThompsonCoefficient:
                    {
                        //Calcula variabile X per formula (13.44) [1/MPa]
                        var X = (1 / t) * (1 - tau * (Gamma0PiTau() + GammaRPiTau(pi, tau, metastable)) / (Gamma0Pi(pi) + GammaRPi(pi, tau, metastable)));
                        //Calcolo volume specifico e derivata secondo tau
                        var v = GasConstant * t * pi * (Gamma0Pi(pi) + GammaRPi(pi, tau, metastable)) / (p * 1000);
                        // Same expression as the IsobaricHeatCapacity case, computed inline.
                        var cp = -GasConstant * tau * tau * (Gamma0TauTau(pi, tau, metastable) + GammaRTauTau(pi, tau, metastable));
                        //Calcola formula (13.44
                        outputValue = -v * (1 - t * X) / cp;
                    }
                    break;
                case OutputCodes.IsotermalJouleThompsonCoefficient:
                    {
                        //Calcola variabile X per formula (13.44) [1/MPa]
                        var X = (1 / t) * (1 - tau * (Gamma0PiTau() + GammaRPiTau(pi, tau, metastable)) / (Gamma0Pi(pi) + GammaRPi(pi, tau, metastable)));
                        //Calcolo volume specifico
                        var v = GasConstant * t * pi * (Gamma0Pi(pi) + GammaRPi(pi, tau, metastable)) / (p * 1000);
                        //Calcola formula (13.44)
                        outputValue = v * (1 - t * X);
                    }
                    break;
                case OutputCodes.ThermalExpansionCoefficient:
                    //Calcola formula (13.44) [1/K]
                    outputValue = (1 / t) * (1 - tau * (Gamma0PiTau() + GammaRPiTau(pi, tau, metastable)) / (Gamma0Pi(pi) + GammaRPi(pi, tau, metastable)));
                    break;
                case OutputCodes.PrandtlNumber:
                    {
                        //Calcolo derivata secondo tau
                        var cp = -GasConstant * tau * tau * (Gamma0TauTau(pi, tau, metastable) + GammaRTauTau(pi, tau, metastable));
                        //Calcolo volume specifico e densità
                        var v = GasConstant * t * pi * (Gamma0Pi(pi) + GammaRPi(pi, tau, metastable)) / (p * 1000);
                        // Density is taken as 1 / v here rather than through a nested CalcPT2
                        // call, so conductivity and viscosity share one density value.
                        var ro = 1 / v;
                        //Calcolo conducibilità termica e viscosità
                        var k = ThCond.CalcThCond(t, ro);
                        var mu = Viscosity.CalcViscosity(t, ro);
                        //Calcola formula (13.44)[adimensionale]
                        outputValue = cp * mu / (k * 1000);
                    }
                    break;
                case OutputCodes.StaticDielectricConstant:
                    // Gets density through a nested call, as in the ThermalConductivity case.
                    outputValue = Dielec.CalcDielec(t, CalcPT2(p, t, OutputCodes.Density, metastable));
                    break;
                default:
                    break;
            }
            return outputValue;
        }
    }
}
