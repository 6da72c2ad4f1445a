/*
 * Returns a property of a saturated state from saturation pressure, saturation temperature and
 * quality. Quality 0 hands the whole request to the region 1 routine and quality 1 hands it to the
 * region 2 routine. Between those two, the liquid value comes from PT1 and the vapour value from
 * PT2, and the two are blended. Most properties blend linearly in quality, while density and
 * transport properties blend through volume fractions. Properties that have no blend here return
 * NaN, and nothing is cached, so each request recomputes both phases.
 */
using System;
using ZalneRio.IAWPS.Common;
using ZalneRio.IAWPS.Region1;
using ZalneRio.IAWPS.Region2;

namespace ZalneRio.IAWPS.Region4
{
	/// <summary>
	/// Class of region 4 basic functions
	/// </summary>
	public static class PT4
	{
		/// <summary>
		/// Calculates p from given T and x
		/// </summary>
		/// <param name="pSat">Saturation pressure</param>
		/// <param name="tSat">Saturation temperature</param>
		/// <param name="quality">Quality</param>
		/// <param name="outputCode">Code of the output</param>
		/// <returns>Pressure</returns>
		public static double CalcPT4(double pSat, double tSat, double quality, OutputCodes outputCode)
		{
			#region  Declaration of variables
			double answer = 0.0;
			// Passed as the last argument to every PT2 call in the blended branch.
			bool pSatL10 = pSat <= 10.0;
			double vb, vd, sVolL, sVolV, hL, hV, uL, uV, sL, sV, cpL, cpV, cvL, cvV, dL, dV, thConL, thConV, viscoL, viscoV, fL, fV, gL, gV, zL, zV, cp, k, mu;
			#endregion
			// Double.Epsilon is the smallest positive double, so this test only matches a quality
			// of exactly 0; a quality such as 1e-12 goes to the blended branch.
			if ((Math.Abs(quality - 0.0) <= Double.Epsilon))
			{
				answer = PT1.CalcPT1(pSat, tSat, outputCode);
			}
			else if ((Math.Abs(quality - 1.0) <= Double.Epsilon))
			{
				answer = PT2.CalcPT2(pSat, tSat, outputCode, true);
			}
			else
			{
				switch (outputCode)
				{
					case OutputCodes.Temperature: //Temperature
						answer = tSat;
						break;
					case OutputCodes.Pressure: //Pressure
						answer =
						   pSat;
						break;
					case OutputCodes.Enthalpy: //Enthalpy
						hL = PT1.CalcPT1(pSat, tSat, OutputCodes.Enthalpy);
						hV = PT2.CalcPT2(pSat, tSat, OutputCodes.Enthalpy, pSatL10);
						// Linear blend: with hL = 400, hV = 2700 and quality 0.25, the answer is
						// 0.25 * 2300 + 400 = 975. The same pattern is used for entropy, the
						// energies, heat capacities, specific volume and compressibility factor.
						answer = quality * (hV - hL) + hL;
						break;
					case OutputCodes.Entropy: //Entropy
						sL = PT1.CalcPT1(pSat, tSat, OutputCodes.Entropy);
						sV = PT2.CalcPT2(pSat, tSat, OutputCodes.Entropy, pSatL10);
						answer = quality * (sV - sL) + sL;
						break;
					case OutputCodes.Quality: //Quality
						answer = quality;
						break;
					case OutputCodes.Density: //Density
						sVolL = PT1.CalcPT1(pSat, tSat, OutputCodes.SpecificVolume);
						sVolV = PT2.CalcPT2(pSat, tSat, OutputCodes.SpecificVolume, pSatL10);
						// vb and vd are the liquid and vapour volume fractions. The denominator
						// equals (1 - quality) * sVolL + quality * sVolV, so vb + vd = 1. With
						// sVolL = 0.001, sVolV = 0.1 and quality 0.5, the denominator is 0.0505,
						// vb is about 0.0099 and vd is about 0.990.
						vb = (1 - quality) * sVolL / (sVolL + quality * (sVolV - sVolL));
						vd = quality * sVolV / (sVolL + quality * (sVolV - sVolL));
						dL = PT1.CalcPT1(pSat, tSat, OutputCodes.Density);
						dV = PT2.CalcPT2(pSat, tSat, OutputCodes.Density, pSatL10);
						// Density is the volume-fraction-weighted mean of the two phase densities,
						// so in the example above the vapour density dominates.
						answer = vb * dL + vd * dV;
						break;
					case OutputCodes.InternalEnergy: //Internal Energy
						uL = PT1.CalcPT1(pSat, tSat, OutputCodes.InternalEnergy);
						uV = PT2.CalcPT2(pSat, tSat, OutputCodes.InternalEnergy, pSatL10);
						answer = quality * (uV - uL) + uL;
						break;
					case OutputCodes.IsobaricHeatCapacity: //Isobaric heat capacity
						cpL = PT1.CalcPT1(pSat, tSat, OutputCodes.IsobaricHeatCapacity);
						cpV = PT2.CalcPT2(pSat, tSat, OutputCodes.IsobaricHeatCapacity, pSatL10);
						answer = quality * (cpV - cpL) + cpL;
						break;
					case OutputCodes.IsochoricHeatCapacity: //Isochoric heat capacity
						cvL = PT1.CalcPT1(pSat, tSat, OutputCodes.IsochoricHeatCapacity);
						cvV = PT2.CalcPT2(pSat, tSat, OutputCodes.IsochoricHeatCapacity, pSatL10);
						answer = quality * (cvV - cvL) + cvL;
						break;
					case OutputCodes.SpecificVolume: //Specific volume
						sVolL = PT1.CalcPT1(pSat, tSat, OutputCodes.SpecificVolume);
						sVolV = PT2.CalcPT2(pSat, tSat, OutputCodes.SpecificVolume, pSatL10);
						answer = quality * (sVolV - sVolL) + sVolL;
						break;
					case OutputCodes.SpeedOfSound: //Speed of sound
						answer = double.NaN;
						break;
					case OutputCodes.ThermalConductivity: //Thermal conductivity      
						sVolL = PT1.CalcPT1(pSat, tSat, OutputCodes.SpecificVolume);
						sVolV = PT2.CalcPT2(pSat, tSat, OutputCodes.SpecificVolume, pSatL10);
						vb = (1 - quality) * sVolL / (sVolL + quality * (sVolV - sVolL));
						vd = quality * sVolV / (sVolL + quality * (sVolV - sVolL));
						dL = PT1.CalcPT1(pSat, tSat, OutputCodes.Density);
						dV = PT2.CalcPT2(pSat, tSat, OutputCodes.Density, pSatL10);
						thConL = ThCond.CalcThCond(tSat, dL);
						thConV = ThCond.CalcThCond(tSat, dV);
						// Weighted harmonic mean, 1/k = vb/kL + vd/kV, rearranged so that only one
						// division is needed. Each phase conductivity is evaluated at tSat with
						// that phase's own density.
						answer = (thConL * thConV) / (vb * thConV + vd * thConL);
						break;
					case OutputCodes.Viscosity: //Viscosity      
						sVolL = PT1.CalcPT1(pSat, tSat, OutputCodes.SpecificVolume);
						sVolV = PT2.CalcPT2(pSat, tSat, OutputCodes.SpecificVolume, pSatL10);
						vb = (1 - quality) * sVolL / (sVolL + quality * (sVolV - sVolL));
						vd = quality * sVolV / (sVolL + quality * (sVolV - sVolL));
						dL = PT1.CalcPT1(pSat, tSat, OutputCodes.Density);
						dV = PT2.CalcPT2(pSat, tSat, OutputCodes.Density, pSatL10);
						viscoL = Viscosity.CalcViscosity(tSat, dL);
						viscoV = Viscosity.CalcViscosity(tSat, dV);
						// Viscosity uses the same harmonic blend as thermal conductivity.
						answer =
						   (viscoL * viscoV) / (viscoV * vb + viscoL * vd);
						break;
					case OutputCodes.SurfaceTension: //Surface tension
						answer = double.NaN;
						break;
					case OutputCodes.HelmholtzFreeEnergy: //Helmholtz free energy
						fL = PT1.CalcPT1(pSat, tSat, OutputCodes.HelmholtzFreeEnergy);
						fV = PT2.CalcPT2(pSat, tSat, OutputCodes.HelmholtzFreeEnergy, pSatL10);
						answer =
						   quality * (fV - fL) + fL;
						break;
					case OutputCodes.GibbsFreeEnergy: //Gibbs free energy
						gL = PT1.CalcPT1(pSat, tSat, OutputCodes.GibbsFreeEnergy);
						gV = PT2.CalcPT2(pSat, tSat, OutputCodes.GibbsFreeEnergy, pSatL10);
						answer = quality * (gV - gL) + gL;
						break;
					case OutputCodes.CompressibilityFactor: //Compressibility factor
						zL = PT1.CalcPT1(pSat, tSat, OutputCodes.CompressibilityFactor);
						zV = PT2.CalcPT2(pSat, tSat, OutputCodes.CompressibilityFactor, pSatL10);
						answer = quality * (zV - zL) + zL;
						break;
					case OutputCodes.IsothermalCompressibility: //Isothermal compressibility
						answer = double.NaN; 
						break;
					case OutputCodes.JouleThompsonCoefficient: //Joule-Thomson coefficient
						answer = double.NaN;
						break;
					case OutputCodes.IsotermalJouleThompsonCoefficient: //Isothermal Joule-Thomson coefficient
						answer = double.NaN; 
						break;
					case OutputCodes.ThermalExpansionCoefficient: //Thermal expansion cofficient
						answer = double.NaN;
						break;
					case OutputCodes.PrandtlNumber: //Prandt number         
						// These recursive calls pass the same quality, so they reuse the blended
						// cases above: cp is linear in quality while k and mu are harmonic. The
						// quality 0 and 1 paths never reach this case.
						cp = CalcPT4(pSat, tSat, quality, OutputCodes.IsobaricHeatCapacity);
						k = CalcPT4(pSat, tSat, quality, OutputCodes.ThermalConductivity);
						mu = CalcPT4(pSat, tSat, quality, OutputCodes.Viscosity);
						answer = (cp * mu) / (k * 1000);
						break;
					case OutputCodes.StaticDielectricConstant: //Static dielectric constant  
						answer = double.NaN;
						break;
					// A code not listed above leaves answer at 0.
					default:
						break;
				}
			}
			return answer;
		}
	}
}
