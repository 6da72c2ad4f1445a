/*
 * Declares the COM-visible contract of a steam property calculator: twelve methods, each taking
 * two input properties named by its letters (T, p, x, s, h, u, v), an OutputCodes value that picks
 * the property to return, and an int umSystem. Each method returns a single double, so a caller
 * needing several properties makes one call per property.
 */
using System;
using System.Runtime.InteropServices;

namespace ZalneRio
{
    /// <summary>
    /// COM clients bind to the fixed Guid and dispatch ids. Changing either, or reordering the
    /// members of this dual interface, breaks clients already built against it.
    /// </summary>
    [Guid("F74024DA-D279-4038-A412-E4DB8885923D")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISteamCalculatorEngine
    {
        //T_P[T,p]
        [DispId(1)]
        double SCTP(double temperature, double pressure, OutputCodes outputCode, int umSystem);

        //T_x[T, x]
        [DispId(2)]
        double SCTX(double temperature, double quality, OutputCodes outputCode, int umSystem);

        //p_x[p, x]
        [DispId(3)]
        double SCPX(double pressure, double quality, OutputCodes outputCode, int umSystem);

        //p_s[p, s]
        [DispId(4)]
        double SCPS(double pressure, double entropy, OutputCodes outputCode, int umSystem);

        //T_h[T, h]
        [DispId(5)]
        double SCTH(double temperature, double enthalpy, OutputCodes outputCode, int umSystem);

        //p_h[p, h]
        [DispId(6)]
        double SCPH(double pressure, double enthalpy, OutputCodes outputCode, int umSystem);

        //T_s[T, s]
        [DispId(7)]
        double SCTS(double temperature, double entropy, OutputCodes outputCode, int umSystem);

        //h_s[h, s]
        [DispId(8)]
        double SCHS(double enthalpy, double entropy, OutputCodes outputCode, int umSystem);

        //(Tu)
        [DispId(9)]
        double SCTU(double temperature, double internalEnergy, OutputCodes outputCode, int umSystem);

        //(TV)
        [DispId(10)]
        double SCTV(double temperature, double specificVolume, OutputCodes outputCode, int umSystem);

        //(pu)
        [DispId(11)]
        double SCPU(double pressure, double internalEnergy, OutputCodes outputCode, int umSystem);

        //(pv)
        [DispId(12)]
        double SCPV(double pressure, double specificVolume, OutputCodes outputCode, int umSystem);
    }

    /// <summary>
    /// Members have no explicit values, so they are numbered from 0 in declaration order,
    /// Temperature = 0 to StaticDielectricConstant = 22. Inserting or reordering a member changes
    /// the numbers callers pass.
    /// </summary>
    public enum OutputCodes { Temperature, Pressure, Enthalpy, Entropy, Quality, Density, InternalEnergy, IsobaricHeatCapacity, IsochoricHeatCapacity, SpecificVolume, SpeedOfSound, ThermalConductivity, Viscosity, SurfaceTension, HelmholtzFreeEnergy, GibbsFreeEnergy, CompressibilityFactor, IsothermalCompressibility, JouleThompsonCoefficient, IsotermalJouleThompsonCoefficient, ThermalExpansionCoefficient, PrandtlNumber, StaticDielectricConstant };
}
