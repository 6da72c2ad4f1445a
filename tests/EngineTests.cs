/*
 * Checks the calculation engine against fixed expected values. Each engine function takes two
 * inputs, an OutputCodes value and a unit flag. Its GetRegion companion takes the same inputs and
 * flag and names the region as a string. The public functions work in °C and kPa, while VPT3 and
 * TPS2 are called directly in K and MPa, so 630 K and 50 MPa appear in SCTP as 356.85 and 50000.
 * Near compares with a relative tolerance; the reflection-driven theory compares with an absolute
 * one in the output's own units.
 */
using System;
using Xunit;
using ZalneRio;
using ZalneRio.IAWPS.Region2;
using ZalneRio.IAWPS.Region3;

namespace Tests
{
    /// <summary>
    /// The engine's jobs, checked against the verification values that the IAPWS-IF97 releases
    /// publish. Inputs are metric (°C, kPa, kJ/kg, kJ/kg/°C, m3/kg) unless the test says otherwise.
    /// </summary>
    public class EngineTests
    {
        private readonly SteamCalculatorEngine _engine = new SteamCalculatorEngine();

        /// <summary>
        /// The check passes when the gap is at most |expected| times relTol, so an expected
        /// 115.331273 with 1e-8 allows about 1.15e-6, and an expected 0 would need an exact match.
        /// The "R" format prints every digit of both values on failure.
        /// </summary>
        internal static void Near(double expected, double actual, double relTol)
        {
            Assert.True(Math.Abs(actual - expected) <= Math.Abs(expected) * relTol,
                "expected " + expected.ToString("R") + ", got " + actual.ToString("R"));
        }

        [Theory]
        // Region 1, 300 K and 3 MPa; region 2, 700 K and 30 MPa; region 5, 1500 K and 0.5 MPa.
        [InlineData(26.85, 3000, OutputCodes.Enthalpy, 115.331273, "1")]
        [InlineData(426.85, 30000, OutputCodes.SpecificVolume, 0.00542946619, "2")]
        [InlineData(1226.85, 500, OutputCodes.Enthalpy, 5219.76855, "5")]
        // Region 3 (subregion 3a), 630 K and 50 MPa: the v(p,T) release's verification value.
        [InlineData(356.85, 50000, OutputCodes.SpecificVolume, 1.470853100e-3, "3a")]
        public void SCTP_gives_the_published_values(double t, double p, OutputCodes code, double expected, string region)
        {
            // A flag of 0 selects metric units. For example, 26.85 °C is 300 K once 273.15 is
            // added, and 3000 kPa is 3 MPa.
            Near(expected, _engine.SCTP(t, p, code, 0), 1e-8);
            Assert.Equal(region, _engine.GetRegionSCTP(t, p, 0));
        }

        [Theory]
        [InlineData("3a", 50, 630, 0.001470853100)]
        [InlineData("3b", 80, 750, 0.001973692940)]
        [InlineData("3c", 20, 630, 0.001761696406)]
        [InlineData("3d", 26, 656, 0.002245587720)]
        [InlineData("3e", 30, 675, 0.003004627086)]
        [InlineData("3f", 26, 671, 0.005019029401)]
        [InlineData("3g", 23.6, 649, 0.002163198378)]
        [InlineData("3h", 24, 654, 0.002967802335)]
        [InlineData("3i", 23.6, 653, 0.003273916816)]
        [InlineData("3j", 24, 660, 0.005100267704)]
        [InlineData("3k", 23, 660, 0.006109525997)]
        [InlineData("3l", 22.6, 646, 0.002117860851)]
        [InlineData("3m", 22.8, 649.3, 0.002572971781)]
        [InlineData("3n", 22.6, 649, 0.002923432711)]
        [InlineData("3o", 22.8, 649.9, 0.003221160278)]
        [InlineData("3p", 22.6, 649.4, 0.003715596186)]
        [InlineData("3q", 21.8, 643, 0.002043919161)]
        [InlineData("3r", 21.1, 644, 0.005251009921)]
        [InlineData("3s", 20, 638, 0.001985387227)]
        [InlineData("3t", 17, 626, 0.008483262001)]
        [InlineData("3u", 22, 646.1, 0.002296350553)]
        [InlineData("3v", 22.3, 647.9, 0.002811424405)]
        [InlineData("3w", 22.15, 647.5, 0.003694032281)]
        [InlineData("3x", 22.3, 649, 0.004556905799)]
        [InlineData("3y", 22.064, 647.05, 0.002717655648)]
        [InlineData("3z", 22.064, 647.15, 0.003701940009)]
        public void VPT3_gives_each_subregions_published_volume(string subregion, double p, double t, double v)
        {
            // Unlike the engine's public functions, vp3az takes the subregion name as given, with
            // p in MPa and t in K.
            Near(v, VPT3.vp3az(p, t, subregion), 1e-9);
        }

        [Theory]
        [InlineData("2a", 0.1, 7.5, 399.517097)]
        [InlineData("2a", 0.1, 8, 514.127081)]
        [InlineData("2a", 2.5, 8, 1039.84917)]
        [InlineData("2b", 8, 6, 600.484040)]
        [InlineData("2b", 8, 7.5, 1064.95556)]
        [InlineData("2b", 90, 6, 1038.01126)]
        [InlineData("2c", 20, 5.75, 697.992849)]
        [InlineData("2c", 80, 5.25, 854.011484)]
        [InlineData("2c", 80, 5.75, 949.017998)]
        public void TPS2_gives_the_published_temperatures(string subregion, double p, double s, double t)
        {
            // Any label other than "2a" or "2b" goes to CalcTPS2c.
            double calc = subregion == "2a" ? TPS2.CalcTPS2a(p, s) : subregion == "2b" ? TPS2.CalcTPS2b(p, s) : TPS2.CalcTPS2c(p, s);
            Near(t, calc, 1e-8);
        }

        [Theory]
        [InlineData("SCTX", 226.85, 0.5, OutputCodes.Pressure, 2638.89776, 1e-3, "4")]
        [InlineData("SCPX", 10000, 0.5, OutputCodes.Temperature, 310.999488, 1e-5, "4")]
        [InlineData("SCPS", 3000, 0.5, OutputCodes.Temperature, 34.692258, 1e-5, "1")]
        [InlineData("SCPS", 100, 7.5, OutputCodes.Temperature, 126.367097, 1e-5, "2a")]
        [InlineData("SCPS", 8000, 6, OutputCodes.Temperature, 327.334040, 1e-5, "2b")]
        [InlineData("SCPS", 20000, 5.75, OutputCodes.Temperature, 424.842849, 1e-5, "2c")]
        [InlineData("SCPS", 20000, 3.8, OutputCodes.Temperature, 355.1459869, 1e-5, "3a")]
        [InlineData("SCPS", 20000, 5.0, OutputCodes.Temperature, 366.9676443, 1e-5, "3b")]
        [InlineData("SCPS", 10000, 4, OutputCodes.Temperature, 310.999488, 1e-5, "4")]
        [InlineData("SCTH", 337.891229, 1500, OutputCodes.Pressure, 80000, 800, "1")]
        [InlineData("SCTH", 426.85, 2631.49474, OutputCodes.Pressure, 30000, 1, "2")]
        [InlineData("SCTH", 376.85, 1863.43019, OutputCodes.Pressure, 25583.7018, 150, "3")]
        [InlineData("SCTH", 226.85, 1500, OutputCodes.Pressure, 2638.89776, 1e-3, "4")]
        [InlineData("SCPH", 3000, 115.331273, OutputCodes.Temperature, 26.85, 0.03, "1")]
        [InlineData("SCPH", 30000, 2631.49474, OutputCodes.Temperature, 426.85, 0.03, "2c")]
        [InlineData("SCPH", 25583.7018, 1863.43019, OutputCodes.Temperature, 376.85, 0.03, "3a")]
        [InlineData("SCPH", 1000, 2000, OutputCodes.Temperature, 179.885632, 1e-5, "4")]
        [InlineData("SCTS", 26.85, 0.392294792, OutputCodes.Pressure, 3000, 5, "1")]
        [InlineData("SCTS", 426.85, 5.17540298, OutputCodes.Pressure, 30000, 1, "2")]
        [InlineData("SCTS", 376.85, 4.05427273, OutputCodes.Pressure, 25583.7018, 150, "3")]
        [InlineData("SCTS", 226.85, 4, OutputCodes.Pressure, 2638.89776, 1e-3, "4")]
        [InlineData("SCHS", 115.331273, 0.392294792, OutputCodes.Pressure, 3000, 1, "1")]
        [InlineData("SCHS", 2631.49474, 5.17540298, OutputCodes.Temperature, 426.85, 0.03, "2c")]
        [InlineData("SCHS", 1863.43019, 4.05427273, OutputCodes.Temperature, 376.85, 0.03, "3")]
        [InlineData("SCHS", 1800, 5.3, OutputCodes.Temperature, 73.6975498, 1e-3, "4")]
        [InlineData("SCHS", 2400, 4.7, OutputCodes.Pressure, 63639.24887, 63.6, "3b")]
        [InlineData("SCHS", 2600, 5.1, OutputCodes.Pressure, 34349.99263, 34.3, "3b")]
        [InlineData("SCTU", 26.85, 112.324818, OutputCodes.Pressure, 3000, 1, "1")]
        [InlineData("SCTU", 426.85, 2468.61076, OutputCodes.Pressure, 30000, 1, "2")]
        [InlineData("SCTU", 376.85, 1812.26279, OutputCodes.Pressure, 25583.7018, 150, "3")]
        [InlineData("SCTU", 226.85, 1500, OutputCodes.Pressure, 2638.89776, 1e-3, "4")]
        [InlineData("SCTV", 26.85, 0.00100215168, OutputCodes.Pressure, 3000, 100, "1")]
        [InlineData("SCTV", 426.85, 0.00542946619, OutputCodes.Pressure, 30000, 30, "2")]
        [InlineData("SCTV", 376.85, 0.002, OutputCodes.Pressure, 25583.7018, 150, "3")]
        [InlineData("SCTV", 226.85, 0.01, OutputCodes.Pressure, 2638.89776, 1e-3, "4")]
        [InlineData("SCPU", 3000, 112.324818, OutputCodes.Temperature, 26.85, 1e-3, "1")]
        [InlineData("SCPU", 30000, 2468.61076, OutputCodes.Temperature, 426.85, 1e-3, "2")]
        [InlineData("SCPU", 25583.7018, 1812.26279, OutputCodes.Temperature, 376.85, 1e-3, "3")]
        [InlineData("SCPU", 10000, 2000, OutputCodes.Temperature, 310.999488, 1e-5, "4")]
        [InlineData("SCPV", 3000, 0.00120241800, OutputCodes.Temperature, 226.85, 0.3, "1")]
        [InlineData("SCPV", 30000, 0.00542946619, OutputCodes.Temperature, 426.85, 0.03, "2")]
        [InlineData("SCPV", 25583.7018, 0.002, OutputCodes.Temperature, 376.85, 0.3, "3")]
        [InlineData("SCPV", 10000, 0.01, OutputCodes.Temperature, 310.999488, 1e-5, "4")]
        public void Each_function_reaches_its_regions(string function, double in1, double in2, OutputCodes code, double expected, double tol, string region)
        {
            // Functions are looked up by name, so the first column must match a public method; an
            // unknown name makes GetMethod return null, and Invoke then throws
            // NullReferenceException.
            double result = (double)typeof(SteamCalculatorEngine).GetMethod(function).Invoke(_engine, new object[] { in1, in2, code, 0 });
            // The region method's name is "GetRegion" followed by the function name, and it takes
            // the two inputs and the flag without the output code.
            string calcRegion = (string)typeof(SteamCalculatorEngine).GetMethod("GetRegion" + function).Invoke(_engine, new object[] { in1, in2, 0 });
            // Here tol is absolute: the SCTH row expecting 80000 kPa with tol 800 accepts results
            // from 79200 to 80800, while the SCTX rows allow only 0.001 kPa.
            Assert.True(Math.Abs(result - expected) <= tol, function + ": expected " + expected + ", got " + result.ToString("R") + " region " + calcRegion);
            // Some GetRegion methods name the subregion, such as "2c" or "3a", and others only the
            // region, such as "2" or "3", so each row records what its own function reports.
            Assert.Equal(region, calcRegion);
        }

        [Fact]
        public void Region_3_expansion_and_two_phase_viscosity_follow_their_definitions()
        {
            // alpha = (dv/dT)/v at constant pressure, here 630 K and 50 MPa (subregion 3a).
            double vLow = _engine.SCTP(356.84, 50000, OutputCodes.SpecificVolume, 0);
            double vHigh = _engine.SCTP(356.86, 50000, OutputCodes.SpecificVolume, 0);
            // The two volumes lie 0.01 on either side of 356.85 °C, so dividing by the 0.02 step
            // approximates dv/dT. The 1% tolerance covers the finite step and the use of vLow
            // instead of the midpoint volume.
            Near((vHigh - vLow) / 0.02 / vLow, _engine.SCTP(356.85, 50000, OutputCodes.ThermalExpansionCoefficient, 0), 0.01);

            // The mixture viscosity weighs the phases by volume fraction, as the conductivity does.
            double vL = _engine.SCPX(1000, 0, OutputCodes.SpecificVolume, 0), vV = _engine.SCPX(1000, 1, OutputCodes.SpecificVolume, 0);
            // Qualities 0 and 1 at 1000 kPa give the saturated liquid and vapour values.
            double muL = _engine.SCPX(1000, 0, OutputCodes.Viscosity, 0), muV = _engine.SCPX(1000, 1, OutputCodes.Viscosity, 0);
            // At quality 0.5 the mixture volume is the mass-weighted mean, so 0.5*vL/v and
            // 0.5*vV/v are the liquid and vapour volume fractions, and they sum to 1.
            double v = 0.5 * vL + 0.5 * vV;
            // The expression equals 1/(phiL/muL + phiV/muV), a harmonic mean of the phase
            // viscosities weighted by volume fraction.
            Near(muL * muV / (muV * 0.5 * vL / v + muL * 0.5 * vV / v), _engine.SCPX(1000, 0.5, OutputCodes.Viscosity, 0), 1e-9);
        }

        [Fact]
        public void English_units_go_in_and_come_out_in_psia_and_Fahrenheit()
        {
            // 10 MPa is 1450.377377 psia; its saturation temperature 584.149488 K is 591.799078 °F.
            Assert.Equal(591.799078, _engine.SCPX(1450.37737730209, 0.5, OutputCodes.Temperature, 1), 5);
            // The English input must land in the same region "4" that the metric 10000 kPa rows
            // report.
            Assert.Equal("4", _engine.GetRegionSCPX(1450.37737730209, 0.5, 1));
            Assert.Equal(UMSConverter.VolumeForOutput(0.00095669, 1), UMSConverter.VolumeTo(0.00095669, 1), 12);
        }

        [Fact]
        public void Out_of_range_inputs_throw_with_a_message_for_each_input()
        {
            // Both inputs are out of range (-10 °C and 200000 kPa), so the exception carries a
            // message for each one.
            var both = Assert.Throws<ParameterOutOfBoundsException>(() => _engine.SCTP(-10, 200000, OutputCodes.Enthalpy, 0));
            Assert.Equal("Temperature value must be between 0 and 2000", both.FirstParameterErrorMessage);
            Assert.Equal("Pressure value must be between 0.611657 and 100000", both.SecondParameterErrorMessage);

            // When only the second input is out of range, the first message is an empty string
            // rather than null.
            var one = Assert.Throws<ParameterOutOfBoundsException>(() => _engine.SCPH(1000, 99999, OutputCodes.Temperature, 0));
            Assert.Equal("", one.FirstParameterErrorMessage);
            Assert.StartsWith("Enthalpy value must be between", one.SecondParameterErrorMessage);

            // A unit flag of 2 raises ArgumentOutOfRangeException instead of
            // ParameterOutOfBoundsException, even though both inputs are in range.
            Assert.Throws<ArgumentOutOfRangeException>(() => _engine.SCPH(1000, 2000, OutputCodes.Temperature, 2));
        }
    }
}
