/*
 * Computes one water or steam property from two known properties, for COM clients. Each public SC
 * method rejects a unit flag other than 0 or 1, returns an input directly when it is the requested
 * output, and converts inputs to internal units with UMSConverter. It then throws
 * ParameterOutOfBoundsException for values out of range, chooses a region where needed, evaluates
 * the IAWPS region equations and converts back through ConvertToOutput. SCTH, SCTS, SCTU, SCTV,
 * SCPU and SCPV classify with the GetRegion methods below and mostly search for the missing
 * variable. Results left unset return NaN, and with no fields, calls share no state.
 */
using ZalneRio.IAWPS.Boundaries;
using System;
using System.Runtime.InteropServices;

namespace ZalneRio
{
    /// <summary>
    /// ClassInterfaceType.None generates no class interface, so COM clients reach these methods
    /// only through ISteamCalculatorEngine. The Guid is the COM class identifier and the ProgId is
    /// the name used for late-bound creation, so changing either breaks clients already registered
    /// against them.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("DA153302-8049-4d03-AFD5-FF4668936A07")]
    [ProgId("SteamCalculator.SteamCalculatorEngine")]
    [ComVisible(true)]
    public class SteamCalculatorEngine : ISteamCalculatorEngine
    {
        /// <summary>
        /// COM activation needs a public parameterless constructor. With no fields there is nothing
        /// to set up, and one instance can serve any number of calls.
        /// </summary>
        public SteamCalculatorEngine()
        {

        }

        /// <summary>
        /// Get state point using temperature and pressure as inputs
        /// </summary>
        /// <param name="temperature"></param>
        /// <param name="pressure"></param>
        /// <param name="umSystem">0=Metric,1=English</param>
        /// <returns></returns>
        [ComVisible(true)]
        public double SCTP(double temperature, double pressure, OutputCodes outputCode, int umSystem)
        {
            // Fallback answer: a region code with no case below leaves NaN here, and
            // ConvertToOutput passes NaN straight back.
            double result = double.NaN;
            // Only 0 (metric) and 1 (English) are accepted. The check comes first, so no
            // conversion ever runs with another flag, and every SC method opens with this same
            // guard.
            if (umSystem != 0 && umSystem != 1)
            { throw new ArgumentOutOfRangeException("outputCode", "Valid values: 0=Metric, 1=English"); }

            // Inputs are converted to internal units before checking, so the fixed limits below
            // apply in either unit system. Each message converts its limits back with the
            // ForOutput methods so that it reads in the caller's units.
            double p = UMSConverter.PressureForInput(pressure, umSystem);
            double t = UMSConverter.TemperatureForInput(temperature, umSystem);
            // Both inputs are checked before anything is thrown, so a single exception can report
            // both. An empty string means that input passed.
            string tError = "";
            string pError = "";

            // Temperature is accepted from 273.15 to 2273.15 and pressure from Pt to 100, in
            // internal units, ends included. The negated form also rejects NaN inputs, because
            // every comparison with NaN is false.
            if (!(t >= 273.15 && t <= 2273.15)) { tError = "Temperature value must be between " + UMSConverter.TemperatureForOutput(273.15, umSystem).ToString() + " and " + UMSConverter.TemperatureForOutput(2273.15, umSystem).ToString(); }
            if (!(p >= IAWPS.Constants.Pt && p <= 100)) { pError = "Pressure value must be between " + UMSConverter.PressureForOutput(IAWPS.Constants.Pt, umSystem).ToString() + " and " + UMSConverter.PressureForOutput(100, umSystem).ToString(); }
            if (tError != "" || pError != "") { throw new ParameterOutOfBoundsException(tError, pError); }

            // These shortcuts hand back the argument exactly as given, in the caller's units,
            // without ConvertToOutput. In SCTP they come after the range checks, so an
            // out-of-range input still throws even when it is the requested output.
            if (outputCode == OutputCodes.Pressure) { return pressure; }
            if (outputCode == OutputCodes.Temperature) { return temperature; }

            // GetRegionPT returns region codes as strings, and region 3 comes back split into
            // lettered subregions, all of which take the same path below.
            string region = BoundariesHelper.GetRegionPT(p, t);
            switch (region)
            {
                case "1":
                    result = IAWPS.Region1.PT1.CalcPT1(p, t, outputCode);
                    break;
                case "2":
                    result = IAWPS.Region2.PT2.CalcPT2(p, t, outputCode, false);
                    break;
                case "3a":
                case "3b":
                case "3c":
                case "3d":
                case "3e":
                case "3f":
                case "3g":
                case "3h":
                case "3i":
                case "3j":
                case "3k":
                case "3l":
                case "3m":
                case "3n":
                case "3o":
                case "3p":
                case "3q":
                case "3r":
                case "3s":
                case "3t":
                case "3u":
                case "3v":
                case "3x":
                case "3y":
                case "3z":
                case "3w":
                    // Region 3 equations work in density and temperature, so the subregion string
                    // selects the backward equation giving specific volume from (p, t), and its
                    // reciprocal becomes the density: v = 0.002 gives 500.
                    double specificVolume = IAWPS.Region3.VPT3.vp3az(p, t, region);
                    result = IAWPS.Region3.VT3.CalcVT3(1 / specificVolume, t, outputCode);
                    break;
                case "4":
                    // The third argument of CalcPT4 is the quality, which SCTX and SCPX fill from
                    // the caller; here it is 0.
                    result = IAWPS.Region4.PT4.CalcPT4(p, t, 0, outputCode);
                    break;
                case "5":
                    result = IAWPS.Region5.PT5.CalcPT5(p, t, outputCode);
                    break;
            }
            // Converts the internal-unit result back to the caller's unit system.
            return ConvertToOutput(result, outputCode, umSystem);
        }


        /// <summary>
        /// Get state point using temperature and quality as inputs 
        /// </summary>
        /// <param name="temperature"></param>
        /// <param name="quality"></param>
        /// <param name="umSystem">0=Metric,1=English</param>
        /// <returns></returns>
        [ComVisible(true)]
        public double SCTX(double temperature, double quality, OutputCodes outputCode, int umSystem)
        {
            double result = double.NaN;
            if (umSystem != 0 && umSystem != 1)
            { throw new ArgumentOutOfRangeException("outputCode", "Valid values: 0=Metric, 1=English"); }

            // Here the shortcuts run before conversion and range checks, unlike SCTP, so
            // requesting quality or temperature returns the argument even when it lies outside the
            // accepted limits.
            if (outputCode == OutputCodes.Quality) { return quality; }
            if (outputCode == OutputCodes.Temperature) { return temperature; }

            // On the saturation line temperature alone fixes pressure, so p is derived from T
            // rather than taken from the caller. It is computed before T is checked, and an
            // out-of-range T still throws below before p is used.
            double T = UMSConverter.TemperatureForInput(temperature, umSystem);
            double p = IAWPS.Region4.PTSat.CalcPTSat(T);
            string tError = "";
            string pError = "";

            // The upper bound is the critical temperature Tc, not the 2273.15 of SCTP. Quality is
            // dimensionless and is checked unconverted against 0 to 1; its message goes in the
            // second slot of the exception.
            if (!(T >= 273.15 && T <= IAWPS.Constants.Tc)) { tError = "Temperature value must be between " + UMSConverter.TemperatureForOutput(273.15, umSystem).ToString() + " and " + UMSConverter.TemperatureForOutput(IAWPS.Constants.Tc, umSystem).ToString(); }
            if (!(quality >= 0 && quality <= 1)) { pError = "Quality value must be between 0 and 1"; }
            if (tError != "" || pError != "") { throw new ParameterOutOfBoundsException(tError, pError); }

           // Quality and the derived saturation pair go straight to CalcPT4 without any region
           // lookup; GetRegionSCTX reports "4" for any input.
           result = IAWPS.Region4.PT4.CalcPT4(p, T, quality, outputCode);

            return ConvertToOutput(result, outputCode, umSystem);
        }

        /// <summary>
        /// Get state point using pressure and quality as inputs 
        /// </summary>
        /// <param name="pressure"></param>
        /// <param name="quality"></param>
        /// <param name="umSystem">0=Metric,1=English</param>
        /// <returns></returns>
        [ComVisible(true)]
        public double SCPX(double pressure, double quality, OutputCodes outputCode, int umSystem)
        {
            double result = double.NaN;
            if (umSystem != 0 && umSystem != 1)
            { throw new ArgumentOutOfRangeException("outputCode", "Valid values: 0=Metric, 1=English"); }

            // As in SCTX, pressure and quality requests return the argument before any conversion
            // or check.
            if (outputCode == OutputCodes.Pressure) { return pressure; }
            if (outputCode == OutputCodes.Quality) { return quality; }

            double p = UMSConverter.PressureForInput(pressure, umSystem);
            // Saturation temperature is derived from the converted pressure before that pressure
            // is checked; a pressure outside Pt to Pc throws below before T is used.
            double T = IAWPS.Region4.TPSat.CalcTPSat(p);
            string tError = "";
            string pError = "";

            // Pressure must lie between Pt and Pc inclusive. The pressure message is stored in
            // tError and the quality message in pError, so the pressure message fills the first
            // slot of the exception.
            if (!(p >= IAWPS.Constants.Pt && p <= IAWPS.Constants.Pc)) { tError = "Pressure value must be between " + UMSConverter.PressureForOutput(IAWPS.Constants.Pt, umSystem).ToString() + " and " + UMSConverter.PressureForOutput(IAWPS.Constants.Pc, umSystem).ToString(); }
            if (!(quality >= 0 && quality <= 1)) { pError = "Quality value must be between 0 and 1"; }
            if (tError != "" || pError != "") { throw new ParameterOutOfBoundsException(tError, pError); }
          
            // Two-phase evaluation from the caller's quality and the saturation pair (p, T).
            result = IAWPS.Region4.PT4.CalcPT4(p, T, quality, outputCode);
        
            return ConvertToOutput(result, outputCode, umSystem);
        }

        /// <summary>
        /// Get state point using pressure and entropy as inputs  
        /// </summary>
        /// <param name="pressure"></param>
        /// <param name="entropy"></param>
        /// <param name="umSystem">0=Metric,1=English</param>
        /// <returns></returns>
        [ComVisible(true)]
        public double SCPS(double pressure,  double entropy,OutputCodes outputCode, int umSystem)
        {
            double result = double.NaN;
            if (umSystem != 0 && umSystem != 1)
            { throw new ArgumentOutOfRangeException("outputCode", "Valid values: 0=Metric, 1=English"); }

            // Shortcut returns precede the range checks, as in every SC method except SCTP.
            if (outputCode == OutputCodes.Pressure) { return pressure; }
            if (outputCode == OutputCodes.Entropy) { return entropy; }

            double s = UMSConverter.EntropyForInput(entropy, umSystem);
            double p = UMSConverter.PressureForInput(pressure, umSystem);
            double t2a;
            string pError = "";
            string entropyError = "";

            if (!(p >= IAWPS.Constants.Pt && p <= 100)) { pError = "Pressure value must be between " + UMSConverter.PressureForOutput(IAWPS.Constants.Pt, umSystem).ToString() + " and " + UMSConverter.PressureForOutput(100, umSystem).ToString(); }
            // Entropy is accepted from -154.55E-6 to 12 and pressure from Pt to 100, both in
            // internal units.
            if (!(s >= -154.55E-6 && s <= 12)) { entropyError = "Entropy value must be between " + UMSConverter.EntropyForOutput(-154.55E-6, umSystem).ToString() + " and " + UMSConverter.EntropyForOutput(12, umSystem).ToString(); }
            if (pError != "" || entropyError != "") { throw new ParameterOutOfBoundsException(pError, entropyError); }

            // GetRegionPS picks the region, with regions 2 and 3 split into the subregions whose
            // backward equations give temperature from (p, s). Most cases then confirm that
            // temperature with the forward GetRegionPT and compute only when it agrees; otherwise
            // result stays NaN.
            string region = BoundariesHelper.GetRegionPS(p, s);
            switch (region)
            {
                case "1":
                    // Region 1 backward temperature from (p, s); a forward region other than "1"
                    // leaves NaN.
                    double t = IAWPS.Region1.TPS1.CalcTPS1(p, s);
                    if ((BoundariesHelper.GetRegionPT(p, t)) == "1")
                        result = IAWPS.Region1.PT1.CalcPT1(p, t, outputCode);
                    break;
                case "2a":
                    // For 2a and 2b the forward check may redirect the point to region 5, and a
                    // forward region that is neither "5" nor "2" leaves NaN. The lookup is called
                    // again in the else-if rather than stored.
                    t2a = IAWPS.Region2.TPS2.CalcTPS2a(p, s);
                    if ((BoundariesHelper.GetRegionPT(p, t2a)) == "5")
                        result = IAWPS.Region5.PT5.CalcPT5(p, t2a, outputCode);
                    else if ((BoundariesHelper.GetRegionPT(p, t2a)) == "2")
                        result = IAWPS.Region2.PT2.CalcPT2(p, t2a, outputCode, false);
                    break;
                case "2b":
                    double t2b = IAWPS.Region2.TPS2.CalcTPS2b(p, s);
                    if ((BoundariesHelper.GetRegionPT(p, t2b)) == "5")
                        result = IAWPS.Region5.PT5.CalcPT5(p, t2b, outputCode);
                    else if ((BoundariesHelper.GetRegionPT(p, t2b)) == "2")
                        result = IAWPS.Region2.PT2.CalcPT2(p, t2b, outputCode, false);
                    break;
                case "2c":
                    // Subregion 2c has no forward check, so its temperature always reaches
                    // CalcPT2.
                    double t2c = IAWPS.Region2.TPS2.CalcTPS2c(p, s);
                    result = IAWPS.Region2.PT2.CalcPT2(p, t2c, outputCode, false);
                    break;
                case "3a":
                    // Region 3 temperature comes from the 3a backward equation. The check accepts
                    // any forward code containing "3" because GetRegionPT returns lettered region
                    // 3 subregions, as the case list in SCTP shows.
                    double t3a = IAWPS.Region3.TPS3.CalcTPS3a(p, s);
                    if (BoundariesHelper.GetRegionPT(p, t3a).Contains("3"))
                    {
                        // Volume comes from the matching 3a backward equation only after the check
                        // passes, and CalcVT3 receives its reciprocal as density.
                        double v = IAWPS.Region3.VPS3.CalcVPS3a(p, s);
                        result = IAWPS.Region3.VT3.CalcVT3(1 / v, t3a, outputCode);
                    }
                    break;
                case "3b":
                    // Same as 3a, using the 3b backward equations for temperature and volume.
                    double t3b = IAWPS.Region3.TPS3.CalcTPS3b(p, s);
                    if (BoundariesHelper.GetRegionPT(p, t3b).Contains("3"))
                    {
                        double v = IAWPS.Region3.VPS3.CalcVPS3b(p, s);
                        result = IAWPS.Region3.VT3.CalcVT3(1 / v, t3b, outputCode);
                    }
                    break;
                case "4":
                    // The saturation temperature at p is passed as the temperature to the region 1,
                    // 2 and 4 calls.
                    double tSat = IAWPS.Region4.TPSat.CalcTPSat(p);
                    // The Boolean for CalcPT2 is true only when p is at most 10; the
                    // saturated-vapour calls in this class derive it the same way from the
                    // saturation pressure.
                    bool b = p <= 10;
                    double Sf = IAWPS.Region1.PT1.CalcPT1(p, tSat, OutputCodes.Entropy);
                    double Sg = IAWPS.Region2.PT2.CalcPT2(p, tSat, OutputCodes.Entropy, b);
                    // Quality follows the lever rule on entropy between saturated liquid and
                    // vapour at p: Sf = 2, Sg = 6 and s = 4 give x = (4 - 2) / (6 - 2) = 0.5. No 0
                    // to 1 check is made on x before CalcPT4.
                    double x = (s - Sf) / (Sg - Sf);
                    result = IAWPS.Region4.PT4.CalcPT4(p, tSat, x, outputCode);
                    break;
    }
            // A failed forward check reaches here with NaN, which comes back unconverted.
            return ConvertToOutput(result, outputCode, umSystem);
        }

        /// <summary>
        /// Get state point using temperature and enthalpy as inputs 
        /// </summary>
        /// <param name="temperature"></param>
        /// <param name="enthalpy"></param>
        /// <param name="umSystem">0=Metric,1=English</param>
        /// <returns></returns>
        [ComVisible(true)]
        public double SCTH(double temperature,  double enthalpy,OutputCodes outputCode, int umSystem)
        {
            double result = double.NaN;
            if (umSystem != 0 && umSystem != 1)
            { throw new ArgumentOutOfRangeException("outputCode", "Valid values: 0=Metric, 1=English"); }

            // Shortcut returns precede the range checks.
            if (outputCode == OutputCodes.Enthalpy) { return enthalpy; }
            if (outputCode == OutputCodes.Temperature) { return temperature; }

            double h = UMSConverter.EnthalpyForInput(enthalpy, umSystem);
            double t = UMSConverter.TemperatureForInput(temperature, umSystem);
            string tError = "";
            string hError = "";
    

            // Temperature is accepted from 273.15 to 1073.15 and enthalpy from -41.587373E-3 to
            // 4500, in internal units.
            if (!(t >= 273.15 && t <= 1073.15)) { tError = "Temperature value must be between " + UMSConverter.TemperatureForOutput(273.15, umSystem).ToString() + " and " + UMSConverter.TemperatureForOutput(1073.15, umSystem).ToString(); }
            if (!(h >= -41.587373E-3 && h <= 4500)) { hError = "Enthalpy value must be between " + UMSConverter.EnthalpyForOutput(-41.587373E-3, umSystem).ToString() + " and " + UMSConverter.EnthalpyForOutput(4500, umSystem).ToString(); }
            if (tError != "" || hError != "") { throw new ParameterOutOfBoundsException(tError, hError); }
            // GetRegionSCTH takes the raw arguments and umSystem and converts them itself, so it
            // sees the same h and t as this method. Its answer is a plain region number without
            // subregion letters.
            string region = GetRegionSCTH(temperature, enthalpy, umSystem);
            // This is the absolute tolerance on the matched property for regions 1 and 2; region 3
            // loosens it to 0.001. With n = 500 each search makes at most 501 trials, and a search
            // that never meets the tolerance leaves NaN.
            double itError = 0.00001;
            int n = 500;
            switch (region)
            {
                case "1":

                    const int pOffset = 20; // upper chord bound 20 MPa above the saturation pressure
                    // Region 1 searches pressure at fixed t. The first point is the saturation
                    // pressure at t, the second is 20 above it, and a secant iteration drives f(p)
                    // = (h(p) - h) / h to zero.
                    double calculatedpressure1 = IAWPS.Region4.PTSat.CalcPTSat(t);
                    double calculatedpressure2 = calculatedpressure1 + pOffset;
                    double hpl = IAWPS.Region1.PT1.CalcPT1(calculatedpressure1, t, OutputCodes.Enthalpy);
                    double hpu = IAWPS.Region1.PT1.CalcPT1(calculatedpressure2, t, OutputCodes.Enthalpy);
                    // Dividing by h scales both errors by the same factor, so the secant step
                    // equals the one from absolute errors. Only h = 0, which the accepted range
                    // includes, makes these ratios non-finite.
                    double dhpl = (hpl - h) / h;
                    double dhpu = (hpu - h) / h;
                    double hCalc = double.NaN;
                    int count = 0;
                    do
                    {
                        // Secant step through the last two points: p1 = 2, f1 = -0.1 and p2 = 22,
                        // f2 = 0.3 give p = 22 - 0.3 * 20 / 0.4 = 7. Equal errors at both points
                        // make the denominator zero.
                        double calculatedpressure = calculatedpressure2 - dhpu * (calculatedpressure2 - calculatedpressure1) / (dhpu - dhpl);

                        // Each trial is held inside the accepted pressure range: a non-positive
                        // step restarts at Pt and anything above 100 is capped at 100.
                        if (calculatedpressure <= 0) { calculatedpressure = IAWPS.Constants.Pt; }
                        if (calculatedpressure > 100) { calculatedpressure = 100; }

                        hCalc = IAWPS.Region1.PT1.CalcPT1(calculatedpressure, t, OutputCodes.Enthalpy);
                        double dp = (hCalc - h) / h;

                        // Convergence uses the absolute enthalpy difference, not the relative
                        // error, and only a matching pressure is used to evaluate the requested
                        // property.
                        if (Math.Abs(hCalc - h) <= itError)
                        {
                            result = IAWPS.Region1.PT1.CalcPT1(calculatedpressure, t, outputCode);
                        break;
                    }
                    // Slide the window: the new trial becomes the upper point and its error dp
                    // becomes the upper error, while the old upper point and its error move down
                    // to the lower slot.
                    calculatedpressure1 = calculatedpressure2;
                    calculatedpressure2 = calculatedpressure;
                    dhpl = dhpu;
                    dhpu = dp;

                        count++;
                    } while (count <= n);

                    break;
                case "2":
                    double calculatedPressure3;
                    // Region 2 search at fixed t starts from the high-pressure edge of region 2:
                    // the saturation pressure up to 623.15, and the B23 boundary pressure above
                    // it.
                    if (t <= 623.15)
                        calculatedPressure3 = IAWPS.Region4.PTSat.CalcPTSat(t);
                    else
                        calculatedPressure3 = B23.P23(t);

                    // True only when the start pressure is at most 10. It is passed to the first
                    // CalcPT2 evaluation alone; every later evaluation passes false.
                    bool a = calculatedPressure3 <= 10;
                    // The second start point lies 20% of the way down from the edge toward Pt, so
                    // both points start inside the range; an edge of 10 gives 8 + 0.2 * Pt.
                    double calculatedPressure4 = calculatedPressure3 - (calculatedPressure3 - IAWPS.Constants.Pt) * 0.2;
                    double hpl2 = IAWPS.Region2.PT2.CalcPT2(calculatedPressure3, t, OutputCodes.Enthalpy, a);
                    double hpu2 = IAWPS.Region2.PT2.CalcPT2(calculatedPressure4, t, OutputCodes.Enthalpy, false);
                    double dhpl2 = (hpl2 - h) / h;
                    double dhpu2 = (hpu2 - h) / h;
                    double dp4 = double.NaN;
                    double calculatedPressure5 = double.NaN;
                    double hCalc2 = double.NaN;

                    // Same secant, clamp and slide as region 1, on enthalpy in region 2; the for
                    // loop also allows at most 501 trials.
                    for (int i = 0; i <= n; i++)
                    {
                        calculatedPressure5 = calculatedPressure4 - dhpu2 * (calculatedPressure4 - calculatedPressure3) / (dhpu2 - dhpl2);

                        if (calculatedPressure5 <= 0) { calculatedPressure5 = IAWPS.Constants.Pt; }
                        if (calculatedPressure5 > 100) { calculatedPressure5 = 100; }

                        hCalc2 = IAWPS.Region2.PT2.CalcPT2(calculatedPressure5, t, OutputCodes.Enthalpy, false);
                        dp4 = (hCalc2 - h) / h;

                        if (Math.Abs(hCalc2 - h) <= itError)
                        {
                            result = IAWPS.Region2.PT2.CalcPT2(calculatedPressure5, t, outputCode, false);
                            break;
                        }
                        calculatedPressure3 = calculatedPressure4;
                        calculatedPressure4 = calculatedPressure5;
                        dhpl2 = dhpu2;
                        dhpu2 = dp4;
                    }
                    break;
                case "3":
                    // Region 3 searches specific volume at fixed t, between the volume at the B23
                    // boundary pressure and the volume at 100. Each end needs its own subregion
                    // from B3.GetRegion, because vp3az applies the backward equation named by that
                    // string.
                    double pB23 = B23.P23(t);
                    string subregion = B3.GetRegion(pB23, t);
                    double vB23 = IAWPS.Region3.VPT3.vp3az(pB23, t, subregion);
                    // Region 3 accepts enthalpy within 0.001 rather than 0.00001.
                    itError = 0.001;
                    subregion = B3.GetRegion(100, t);
                    double v100 = IAWPS.Region3.VPT3.vp3az(100, t, subregion);
                    double calculatedVolume1 = vB23;
                    // The second start volume lies 20% of the way from vB23 toward v100.
                    double calculatedVolume2 = calculatedVolume1 + (v100 - calculatedVolume1) * 0.2;
                    double hvl = IAWPS.Region3.VT3.CalcVT3(1 / calculatedVolume1, t, OutputCodes.Enthalpy);
                    double hvu = IAWPS.Region3.VT3.CalcVT3(1 / calculatedVolume2, t, OutputCodes.Enthalpy);
                    double dhvl = (hvl - h) / h;
                    double dv = double.NaN;
                    double dhvu = (hvu - h) / h;
                    double calculatedVolume = double.NaN;
                    double hCalc3 = double.NaN;
                    int counter = 0;

                    do
                    {
                        // Secant step in volume with the same update as the pressure searches.
                        // Trials are then held between v100 and vB23, which treats v100 as the
                        // smaller volume.
                        calculatedVolume = calculatedVolume2 - dhvu * (calculatedVolume2 - calculatedVolume1) / (dhvu - dhvl);

                        if (calculatedVolume < v100) { calculatedVolume = v100; }
                        if (calculatedVolume > vB23) { calculatedVolume = vB23; }

                        // CalcVT3 takes density, so each trial volume is inverted before
                        // evaluation.
                        hCalc3 = IAWPS.Region3.VT3.CalcVT3(1 / calculatedVolume, t, OutputCodes.Enthalpy);
                        dv = (hCalc3 - h) / h;

                        if (Math.Abs(hCalc3 - h) <= itError)
                        {
                            result = IAWPS.Region3.VT3.CalcVT3(1 / calculatedVolume, t, outputCode);
                            break;
                        }

                        calculatedVolume1 = calculatedVolume2;
                        calculatedVolume2 = calculatedVolume;
                        dhvl = dhvu;
                        dhvu = dv;

                        counter++;
                    } while (counter <= n);
                    break;
                case "4":
                    // Two-phase case: the saturated liquid (region 1) and vapour (region 2)
                    // enthalpies at the saturation pressure of t bracket the target.
                    double sat = IAWPS.Region4.PTSat.CalcPTSat(t);
                    bool b2 = sat <= 10;
                    double hfsat = IAWPS.Region1.PT1.CalcPT1(sat, t, OutputCodes.Enthalpy);
                    double hgsat = IAWPS.Region2.PT2.CalcPT2(sat, t, OutputCodes.Enthalpy, b2);
                    // GetRegionSCTH chose "4" with this same test on identical calls. Quality
                    // follows the lever rule: hf = 400, hg = 2700 and h = 1550 give x = 1150 /
                    // 2300 = 0.5.
                    if (h >= hfsat && h <= hgsat)
                    {
                        double x = (h - hfsat) / (hgsat - hfsat);
                        result = IAWPS.Region4.PT4.CalcPT4(sat, t, x, outputCode);
                    }
                    break;
            }
            // If a search ran out of trials, result is still NaN here and is returned as NaN.
            return ConvertToOutput(result, outputCode, umSystem);

 }


        /// <summary>
        /// Get state point using pressure and enthalpy as inputs 
        /// </summary>
        /// <param name="pressure"></param>
        /// <param name="enthalpy"></param>
        /// <param name="umSystem">0=Metric,1=English</param>
        /// <returns></returns>
        [ComVisible(true)]
        public double SCPH(double pressure,  double enthalpy,OutputCodes outputCode, int umSystem)
        {
            double result = double.NaN;
            if (umSystem != 0 && umSystem != 1)
            { throw new ArgumentOutOfRangeException("outputCode", "Valid values: 0=Metric, 1=English"); }

            // Shortcut returns precede the range checks.
            if (outputCode == OutputCodes.Pressure) { return pressure; }
            if (outputCode == OutputCodes.Enthalpy) { return enthalpy; }

            double h = UMSConverter.EnthalpyForInput(enthalpy, umSystem);
            double p = UMSConverter.PressureForInput(pressure, umSystem);
            string pError = "";
            string hError = "";


            // Pressure is accepted from Pt to 100 and enthalpy from -41.587373E-3 to 4500, in
            // internal units.
            if (!(p >= IAWPS.Constants.Pt && p <= 100)) { pError = "Pressure value must be between " + UMSConverter.PressureForOutput(IAWPS.Constants.Pt, umSystem).ToString() + " and " + UMSConverter.PressureForOutput(100, umSystem).ToString(); }
            if (!(h >= -41.587373E-3 && h <= 4500)) { hError = "Enthalpy value must be between " + UMSConverter.EnthalpyForOutput(-41.587373E-3, umSystem).ToString() + " and " + UMSConverter.EnthalpyForOutput(4500, umSystem).ToString(); }

            if (pError != "" || hError != "") { throw new ParameterOutOfBoundsException(pError, hError); }

            // For (p, h), BoundariesHelper chooses region and subregion directly, and backward
            // equations give temperature without iteration. Most cases then confirm that
            // temperature with the forward region before computing.
            string region = BoundariesHelper.GetRegionPH(p, h);
            double t;
            double t2a;
            switch (region)
            {
                case "1":
                    t = IAWPS.Region1.TPH1.CalcTPH1(p, h);
                    // A forward region other than "1" leaves NaN.
                    if ((BoundariesHelper.GetRegionPT(p, t)) == "1")
                        result = IAWPS.Region1.PT1.CalcPT1(p, t, outputCode);
                    break;
                case "2a":
                    t2a = IAWPS.Region2.TPH2.CalcTPH2a(p, h);
                    // Only a forward region of "5" diverts 2a and 2b. Unlike in SCPS, any other
                    // code goes to region 2, so these cases always compute.
                    if ((BoundariesHelper.GetRegionPT(p, t2a)) == "5")
                        result = IAWPS.Region5.PT5.CalcPT5(p, t2a, outputCode);
                    else
                        result = IAWPS.Region2.PT2.CalcPT2(p, t2a, outputCode, false);
                    break;
                case "2b":
                    double t2b = IAWPS.Region2.TPH2.CalcTPH2b(p, h);
                    if ((BoundariesHelper.GetRegionPT(p, t2b)) == "5")
                        result = IAWPS.Region5.PT5.CalcPT5(p, t2b, outputCode);
                    else
                        result = IAWPS.Region2.PT2.CalcPT2(p, t2b, outputCode, false);
                    break;
                case "2c":
                    double t2c = IAWPS.Region2.TPH2.CalcTPH2c(p, h);
                    result = IAWPS.Region2.PT2.CalcPT2(p, t2c, outputCode, false);
                    break;
                case "3a":
                    // Both backward results are computed before the check; the check decides only
                    // whether CalcVT3 runs with the reciprocal of v as density.
                    double v3a = IAWPS.Region3.VPH3.CalcVPH3a(p, h);
                    double t3a = IAWPS.Region3.TPH3.CalcTPH3a(p, h);
                    if (BoundariesHelper.GetRegionPT(p, t3a).Contains("3"))
                        result = IAWPS.Region3.VT3.CalcVT3(1 / v3a, t3a, outputCode);
                    break;
                case "3b":
                    double v3b = IAWPS.Region3.VPH3.CalcVPH3b(p, h);
                    double t3b = IAWPS.Region3.TPH3.CalcTPH3b(p, h);
                    if (BoundariesHelper.GetRegionPT(p, t3b).Contains("3"))
                        result = IAWPS.Region3.VT3.CalcVT3(1 / v3b, t3b, outputCode);
                    break;
                case "4":
                    // Lever rule on enthalpy at p: hf = 800, hg = 2800 and h = 1800 give x = 0.5.
                    // No 0 to 1 check is made on x.
                    double tSat = IAWPS.Region4.TPSat.CalcTPSat(p);
                    bool b = p <= 10;
                    double hf = IAWPS.Region1.PT1.CalcPT1(p, tSat, OutputCodes.Enthalpy);
                    double hg = IAWPS.Region2.PT2.CalcPT2(p, tSat, OutputCodes.Enthalpy, b);
                    double x = (h - hf) / (hg - hf);
                    result = IAWPS.Region4.PT4.CalcPT4(p, tSat, x, outputCode);

                    break;
            }

            return ConvertToOutput(result, outputCode, umSystem);
        }


        /// <summary>
        /// Get state point using temperature and entropy as inputs 
        /// </summary>
        /// <param name="temperature"></param>
        /// <param name="entropy"></param>
        /// <param name="umSystem">0=Metric,1=English</param>
        /// <returns></returns>
        [ComVisible(true)]
        public double SCTS(double temperature, double entropy, OutputCodes outputCode, int umSystem)
        {
            double result = double.NaN;
            if (umSystem != 0 && umSystem != 1)
            { throw new ArgumentOutOfRangeException("outputCode", "Valid values: 0=Metric, 1=English"); }

            // Shortcut returns precede the range checks.
            if (outputCode == OutputCodes.Entropy) { return entropy; }
            if (outputCode == OutputCodes.Temperature) { return temperature; }

            double s = UMSConverter.EntropyForInput(entropy, umSystem);
            double t = UMSConverter.TemperatureForInput(temperature, umSystem);
            string tError = "";
            string sError = "";


            // Temperature is accepted from 273.15 to 1073.15 and entropy from -154.55E-6 to 12, in
            // internal units.
            if (!(t >= 273.15 && t <= 1073.15)) { tError = "Temperature value must be between " + UMSConverter.TemperatureForOutput(273.15, umSystem).ToString() + " and " + UMSConverter.TemperatureForOutput(1073.15, umSystem).ToString(); }
            if (!(s >= -154.55E-6 && s <= 12)) { sError = "Entropy value must be between " + UMSConverter.EntropyForOutput(-154.55E-6, umSystem).ToString() + " and " + UMSConverter.EntropyForOutput(12, umSystem).ToString(); }
            if (tError != "" || sError != "") { throw new ParameterOutOfBoundsException(tError, sError); }
            // GetRegionSCTS classifies with saturated and boundary entropies at t, mirroring
            // GetRegionSCTH, and converts the raw arguments itself.
            string region = GetRegionSCTS(temperature, entropy, umSystem);
            double itError = 0.00001;
            int n = 500;
            switch (region)
            {
                case "1":

                    const int pOffset = 20; // upper chord bound 20 MPa above the saturation pressure
                    // Same region 1 pressure search as SCTH, matching entropy, starting at the
                    // saturation pressure and 20 above it.
                    double calculatedpressure1 = IAWPS.Region4.PTSat.CalcPTSat(t);
                    double calculatedpressure2 = calculatedpressure1 + pOffset;
                    double spl = IAWPS.Region1.PT1.CalcPT1(calculatedpressure1, t, OutputCodes.Entropy);
                    double spu = IAWPS.Region1.PT1.CalcPT1(calculatedpressure2, t, OutputCodes.Entropy);
                    // Relative errors divide by s. The value s = 0 lies inside the accepted range
                    // and makes both ratios non-finite; otherwise the scale leaves the secant step
                    // unchanged.
                    double dspl = (spl - s) / s;
                    double dspu = (spu - s) / s;
                    double sCalc = double.NaN;
                    double calculatedpressure = double.NaN;
                    int count = 0;
                    do
                    {
                        calculatedpressure = calculatedpressure2 - dspu * (calculatedpressure2 - calculatedpressure1) / (dspu - dspl);

                        if (calculatedpressure <= 0) { calculatedpressure = IAWPS.Constants.Pt; }
                        if (calculatedpressure > 100) { calculatedpressure = 100; }

                        sCalc = IAWPS.Region1.PT1.CalcPT1(calculatedpressure, t, OutputCodes.Entropy);
                        double dp = (sCalc - s) / s;

                        // Convergence is on the absolute entropy difference within 0.00001; only
                        // then is the requested property evaluated.
                        if (Math.Abs(sCalc - s) <= itError)
                        {
                            result = IAWPS.Region1.PT1.CalcPT1(calculatedpressure, t, outputCode);
                            break;
                        }
                        calculatedpressure1 = calculatedpressure2;
                        calculatedpressure2 = calculatedpressure;
                        dspl = dspu;
                        dspu = dp;

                        count++;
                    } while (count <= n);
                    break;
                case "2":
                    double calculatedPressure3;
                    // Region 2 start points, flag rule and 501-trial secant match SCTH, with
                    // entropy as the matched property.
                    if (t <= 623.15)
                        calculatedPressure3 = IAWPS.Region4.PTSat.CalcPTSat(t);
                    else
                        calculatedPressure3 = B23.P23(t);

                    bool a = calculatedPressure3 <= 10;
                    double calculatedPressure4 = calculatedPressure3 - (calculatedPressure3 - IAWPS.Constants.Pt) * 0.2;
                    double spl2 = IAWPS.Region2.PT2.CalcPT2(calculatedPressure3, t, OutputCodes.Entropy, a);
                    double spu2 = IAWPS.Region2.PT2.CalcPT2(calculatedPressure4, t, OutputCodes.Entropy, false);
                    double dspl2 = (spl2 - s) / s;
                    double dspu2 = (spu2 - s) / s;
                    double dp4 = double.NaN;
                    double calculatedPressure5 = double.NaN;
                    double sCalc2 = double.NaN;

                    for (int i = 0; i <= n; i++)
                    {
                        calculatedPressure5 = calculatedPressure4 - dspu2 * (calculatedPressure4 - calculatedPressure3) / (dspu2 - dspl2);

                        if (calculatedPressure5 <= 0) { calculatedPressure5 = IAWPS.Constants.Pt; }
                        if (calculatedPressure5 > 100) { calculatedPressure5 = 100; }

                        sCalc2 = IAWPS.Region2.PT2.CalcPT2(calculatedPressure5, t, OutputCodes.Entropy, false);
                        dp4 = (sCalc2 - s) / s;

                        if (Math.Abs(sCalc2 - s) <= itError)
                        {
                            result = IAWPS.Region2.PT2.CalcPT2(calculatedPressure5, t, outputCode, false);
                            break;
                        }
                        calculatedPressure3 = calculatedPressure4;
                        calculatedPressure4 = calculatedPressure5;
                        dspl2 = dspu2;
                        dspu2 = dp4;
                    }
                    break;
                case "3":
                    // Region 3 volume search between vB23 and v100 with tolerance 0.001, as in
                    // SCTH.
                    double pB23 = B23.P23(t);
                    string subregion = B3.GetRegion(pB23, t);
                    double vB23 = IAWPS.Region3.VPT3.vp3az(pB23, t, subregion);
                    itError = 0.001;
                    subregion = B3.GetRegion(100, t);
                    double v100 = IAWPS.Region3.VPT3.vp3az(100, t, subregion);
                    double calculatedVolume1 = vB23;
                    double calculatedVolume2 = calculatedVolume1 + (v100 - calculatedVolume1) * 0.2;
                    double svl = IAWPS.Region3.VT3.CalcVT3(1 / calculatedVolume1, t, OutputCodes.Entropy);
                    double svu = IAWPS.Region3.VT3.CalcVT3(1 / calculatedVolume2, t, OutputCodes.Entropy);
                    double dsvl = (svl - s) / s;
                    double dv = double.NaN;
                    double dsvu = (svu - s) / s;
                    double calculatedVolume = double.NaN;
                    double sCalc3 = double.NaN;
                    int counter = 0;

                    do
                    {
                        // Secant step in volume, held between v100 and vB23.
                        calculatedVolume = calculatedVolume2 - dsvu * (calculatedVolume2 - calculatedVolume1) / (dsvu - dsvl);

                        if (calculatedVolume < v100) { calculatedVolume = v100; }
                        if (calculatedVolume > vB23) { calculatedVolume = vB23; }

                        sCalc3 = IAWPS.Region3.VT3.CalcVT3(1 / calculatedVolume, t, OutputCodes.Entropy);
                        dv = (sCalc3 - s) / s;

                        if (Math.Abs(sCalc3 - s) <= itError)
                        {
                            result = IAWPS.Region3.VT3.CalcVT3(1 / calculatedVolume, t, outputCode);
                            break;
                        }

                        calculatedVolume1 = calculatedVolume2;
                        calculatedVolume2 = calculatedVolume;
                        dsvl = dsvu;
                        dsvu = dv;

                        counter++;
                    } while (counter <= n);
                    break;
                case "4":
                    // Lever rule on entropy at the saturation pressure of t; outside the saturated
                    // band nothing is computed and NaN returns.
                    double sat = IAWPS.Region4.PTSat.CalcPTSat(t);
                    bool b2 = sat <= 10;
                    double sfsat = IAWPS.Region1.PT1.CalcPT1(sat, t, OutputCodes.Entropy);
                    double sgsat = IAWPS.Region2.PT2.CalcPT2(sat, t, OutputCodes.Entropy, b2);
                    if (s >= sfsat && s <= sgsat)
                    {
                        double x = (s - sfsat) / (sgsat - sfsat);
                        result = IAWPS.Region4.PT4.CalcPT4(sat, t, x, outputCode);
                    }
                    break;
            }

            return ConvertToOutput(result, outputCode, umSystem);
        }

        /// <summary>
        /// Get state point using enthalpy and entropy as inputs
        /// </summary>
        /// <param name="enthalpy"></param>
        /// <param name="entropy"></param>
        /// <param name="umSystem">0=Metric,1=English</param>
        /// <returns></returns>
        [ComVisible(true)]
        public double SCHS(double enthalpy, double  entropy, OutputCodes outputCode, int umSystem)
        {
            double result = double.NaN;
            if (umSystem != 0 && umSystem != 1)
            { throw new ArgumentOutOfRangeException("outputCode", "Valid values: 0=Metric, 1=English"); }

            // Shortcut returns precede the range checks.
            if (outputCode == OutputCodes.Enthalpy) { return enthalpy; }
            if (outputCode == OutputCodes.Entropy) { return entropy; }

            double s = UMSConverter.EntropyForInput(entropy, umSystem);
            double h = UMSConverter.EnthalpyForInput(enthalpy, umSystem);
            string entropyError = "";
            string hError = "";

            // Enthalpy is accepted from -41.587373E-3 to 4500 and entropy from -154.55E-6 to 12.
            // The exception gets the enthalpy message first.
            if (!(h >= -41.587373E-3 && h <= 4500)) { hError = "Enthalpy value must be between " + UMSConverter.EnthalpyForOutput(-41.587373E-3, umSystem).ToString() + " and " + UMSConverter.EnthalpyForOutput(4500, umSystem).ToString(); }
            if (!(s >= -154.55E-6 && s <= 12)) { entropyError = "Entropy value must be between " + UMSConverter.EntropyForOutput(-154.55E-6, umSystem).ToString() + " and " + UMSConverter.EntropyForOutput(12, umSystem).ToString(); }
            if (entropyError != "" || hError != "") { throw new ParameterOutOfBoundsException(hError, entropyError); }

            // With (h, s) known, each case recovers pressure by a backward equation, then
            // temperature from (p, h), then confirms the forward region before evaluating.
            string region = BoundariesHelper.GetRegionHS(h, s);
            switch (region)
            {
                case "1":
                    // Region 1 takes pressure from (h, s) and temperature from (p, h), and gives
                    // NaN unless the forward region is "1".
                    double p1 = IAWPS.Region1.PHS1.CalcPHS1(h, s);
                    double t1 = IAWPS.Region1.TPH1.CalcTPH1(p1, h);
                    if (BoundariesHelper.GetRegionPT(p1, t1) == "1")
                        result = IAWPS.Region1.PT1.CalcPT1(p1, t1, outputCode);
                    break;

                case "2a":
                    double p2a = IAWPS.Region2.PHS2.CalcPHS2a(h, s);
                    double t2a = IAWPS.Region2.TPH2.CalcTPH2a(p2a, h);
                    // The forward region is stored once and may redirect the point to region 5;
                    // any code other than "2" or "5" leaves NaN.
                    string region2a = BoundariesHelper.GetRegionPT(p2a, t2a);
                    if (region2a == "2")
                        result = IAWPS.Region2.PT2.CalcPT2(p2a, t2a, outputCode, false);
                    else if (region2a == "5")
                        result = IAWPS.Region5.PT5.CalcPT5(p2a, t2a, outputCode);
                    break;

                case "2b":
                    // Same sequence as 2a, with the 2b backward equations.
                    double p2b = IAWPS.Region2.PHS2.CalcPHS2b(h, s);
                    double t2b = IAWPS.Region2.TPH2.CalcTPH2b(p2b, h);
                    string region2b = BoundariesHelper.GetRegionPT(p2b, t2b);
                    if (region2b == "2")
                        result = IAWPS.Region2.PT2.CalcPT2(p2b, t2b, outputCode, false);
                    else if (region2b == "5")
                        result = IAWPS.Region5.PT5.CalcPT5(p2b, t2b, outputCode);
                    break;

                case "2c":
                    double p2c = IAWPS.Region2.PHS2.CalcPHS2c(h, s);
                    double t2c = IAWPS.Region2.TPH2.CalcTPH2c(p2c, h);
                    // Unlike SCPS and SCPH, 2c is checked too, and only "2" computes.
                    if ((BoundariesHelper.GetRegionPT(p2c, t2c)) == "2")
                        result = IAWPS.Region2.PT2.CalcPT2(p2c, t2c, outputCode, false);
                    break;
                // A bare "3" from GetRegionHS takes the 3a equations.
                case "3":
                case "3a":
                    double p3a = IAWPS.Region3.PHS3.CalcPHS3a(h, s);
                    double t3a = IAWPS.Region3.TPH3.CalcTPH3a(p3a, h);
                    if (BoundariesHelper.GetRegionPT(p3a, t3a).Contains("3"))
                    {
                        // Volume from (p, h) is computed only once the check passes, and its
                        // reciprocal is the density for CalcVT3.
                        double v = IAWPS.Region3.VPH3.CalcVPH3a(p3a, h);
                        result = IAWPS.Region3.VT3.CalcVT3(1 / v, t3a, outputCode);
                    }
                    break;
                case "3b":
                    // Same sequence as 3a, with the 3b backward equations.
                    double p3b = IAWPS.Region3.PHS3.CalcPHS3b(h, s);
                    double t3b = IAWPS.Region3.TPH3.CalcTPH3b(p3b, h);
                    if (BoundariesHelper.GetRegionPT(p3b, t3b).Contains("3"))
                    {
                        double v = IAWPS.Region3.VPH3.CalcVPH3b(p3b, h);
                        result = IAWPS.Region3.VT3.CalcVT3(1 / v, t3b, outputCode);
                    }
                    break;
                case "4":
                    // Saturation temperature comes from (h, s) directly and pressure follows from
                    // it. The state is evaluated only when that pressure reaches Pt and h lies
                    // between the saturated liquid and vapour enthalpies there.
                    double tSat = IAWPS.Region4.TSatHS.CalcTsatHS(h, s);
                    double pSat = IAWPS.Region4.PTSat.CalcPTSat(tSat);
                    if (pSat >= IAWPS.Constants.Pt)
                    {
                        double hf = IAWPS.Region1.PT1.CalcPT1(pSat, tSat, OutputCodes.Enthalpy);
                        bool b = pSat <= 10;
                        double hg = IAWPS.Region2.PT2.CalcPT2(pSat, tSat, OutputCodes.Enthalpy, b);
                        if (h >= hf && h <= hg)
                        {
                            // Lever rule on enthalpy, as in SCTH.
                            double x = (h - hf) / (hg - hf);

                            result = IAWPS.Region4.PT4.CalcPT4(pSat, tSat, x, outputCode);
                        }
                    }
                    break;
            }

            return ConvertToOutput(result, outputCode, umSystem);
        }

        /// <summary>
        /// Finds the state from temperature and specific internal energy with the same scheme as
        /// SCTH: GetRegionSCTU classifies, regions 1 and 2 search pressure by secant, region 3
        /// searches specific volume, and region 4 uses the lever rule. Temperature must lie in
        /// 273.15 to 1073.15 and internal energy in -41.587373E-3 to 4000, in internal units.
        /// </summary>
        [ComVisible(true)]
        public double SCTU(double temperature, double  internalEnergy,OutputCodes outputCode, int umSystem)
        {
            double result = double.NaN;
            if (umSystem != 0 && umSystem != 1)
            { throw new ArgumentOutOfRangeException("outputCode", "Valid values: 0=Metric, 1=English"); }

            if (outputCode == OutputCodes.InternalEnergy) { return internalEnergy; }
            if (outputCode == OutputCodes.Temperature) { return temperature; }

            double u = UMSConverter.InternalEnergyForInput(internalEnergy, umSystem);
            double t = UMSConverter.TemperatureForInput(temperature, umSystem);
            string tError = "";
            string uError = "";


            if (!(t >= 273.15 && t <= 1073.15)) { tError = "Temperature value must be between " + UMSConverter.TemperatureForOutput(273.15, umSystem).ToString() + " and " + UMSConverter.TemperatureForOutput(1073.15, umSystem).ToString(); }
            if (!(u >= -41.587373E-3 && u <= 4000)) { uError = "Internal Energy value must be between " + UMSConverter.InternalEnergyForOutput(-41.587373E-3, umSystem).ToString() + " and " + UMSConverter.InternalEnergyForOutput(4000, umSystem).ToString(); }
            if (tError != "" || uError != "") { throw new ParameterOutOfBoundsException(tError, uError); }
            string region = GetRegionSCTU(temperature, internalEnergy, umSystem);
            double itError = 0.00001;
            int n = 500;
            switch (region)
            {
                case "1":

                    const int pOffset = 20; // upper chord bound 20 MPa above the saturation pressure
                    // Region 1 searches pressure from the saturation pressure at t and 20 above
                    // it, matching internal energy. Relative errors divide by u, so u = 0, inside
                    // the accepted range, makes them non-finite.
                    double calculatedpressure1 = IAWPS.Region4.PTSat.CalcPTSat(t);
                    double calculatedpressure2 = calculatedpressure1 + pOffset;
                    double upl = IAWPS.Region1.PT1.CalcPT1(calculatedpressure1, t, OutputCodes.InternalEnergy);
                    double upu = IAWPS.Region1.PT1.CalcPT1(calculatedpressure2, t, OutputCodes.InternalEnergy);
                    double dupl = (upl - u) / u;
                    double dupu = (upu - u) / u;
                    double uCalc = double.NaN;
                    int count = 0;
                    do
                    {
                        double calculatedpressure = calculatedpressure2 - dupu * (calculatedpressure2 - calculatedpressure1) / (dupu - dupl);

                        if (calculatedpressure <= 0) { calculatedpressure = IAWPS.Constants.Pt; }
                        if (calculatedpressure > 100) { calculatedpressure = 100; }

                        uCalc = IAWPS.Region1.PT1.CalcPT1(calculatedpressure, t, OutputCodes.InternalEnergy);
                        double dp = (uCalc - u) / u;

                        // Absolute internal-energy difference within 0.00001 ends the search.
                        if (Math.Abs(uCalc - u) <= itError)
                        {
                            result = IAWPS.Region1.PT1.CalcPT1(calculatedpressure, t, outputCode);
                        break;
                    }
                    calculatedpressure1 = calculatedpressure2;
                    calculatedpressure2 = calculatedpressure;
                    dupl = dupu;
                    dupu = dp;

                        count++;
                    } while (count <= n);

                    break;
                case "2":
                    double calculatedPressure3;
                    if (t <= 623.15)
                        calculatedPressure3 = IAWPS.Region4.PTSat.CalcPTSat(t);
                    else
                        calculatedPressure3 = B23.P23(t);

                    // hpl2 and hpu2 hold internal energies here. The start points and the flag
                    // rule match region 2 of SCTH.
                    bool a = calculatedPressure3 <= 10;
                    double calculatedPressure4 = calculatedPressure3 - (calculatedPressure3 - IAWPS.Constants.Pt) * 0.2;
                    double hpl2 = IAWPS.Region2.PT2.CalcPT2(calculatedPressure3, t, OutputCodes.InternalEnergy, a);
                    double hpu2 = IAWPS.Region2.PT2.CalcPT2(calculatedPressure4, t, OutputCodes.InternalEnergy, false);
                    double dhpl2 = (hpl2 - u) / u;
                    double dhpu2 = (hpu2 - u) / u;
                    double dp4 = double.NaN;
                    double calculatedPressure5 = double.NaN;
                    double uCalc2 = double.NaN;

                    for (int i = 0; i <= n; i++)
                    {
                        calculatedPressure5 = calculatedPressure4 - dhpu2 * (calculatedPressure4 - calculatedPressure3) / (dhpu2 - dhpl2);

                        if (calculatedPressure5 <= 0) { calculatedPressure5 = IAWPS.Constants.Pt; }
                        if (calculatedPressure5 > 100) { calculatedPressure5 = 100; }

                        uCalc2 = IAWPS.Region2.PT2.CalcPT2(calculatedPressure5, t, OutputCodes.InternalEnergy, false);
                        dp4 = (uCalc2 - u) / u;

                        if (Math.Abs(uCalc2 - u) <= itError)
                        {
                            result = IAWPS.Region2.PT2.CalcPT2(calculatedPressure5, t, outputCode, false);
                            break;
                        }
                        calculatedPressure3 = calculatedPressure4;
                        calculatedPressure4 = calculatedPressure5;
                        dhpl2 = dhpu2;
                        dhpu2 = dp4;
                    }
                    break;
                case "3":
                    // Region 3 volume search between vB23 and v100 with tolerance 0.001, as in
                    // SCTH, matching internal energy.
                    double pB23 = B23.P23(t);
                    string subregion = B3.GetRegion(pB23, t);
                    double vB23 = IAWPS.Region3.VPT3.vp3az(pB23, t, subregion);
                    itError = 0.001;
                    subregion = B3.GetRegion(100, t);
                    double v100 = IAWPS.Region3.VPT3.vp3az(100, t, subregion);
                    double calculatedVolume1 = vB23;
                    double calculatedVolume2 = calculatedVolume1 + (v100 - calculatedVolume1) * 0.2;
                    double uvl = IAWPS.Region3.VT3.CalcVT3(1 / calculatedVolume1, t, OutputCodes.InternalEnergy);
                    double uvu = IAWPS.Region3.VT3.CalcVT3(1 / calculatedVolume2, t, OutputCodes.InternalEnergy);
                    double duvl = (uvl - u) / u;
                    double dv = double.NaN;
                    double duvu = (uvu - u) / u;
                    double calculatedVolume = double.NaN;
                    double uCalc3 = double.NaN;
                    int counter = 0;

                    do
                    {
                        calculatedVolume = calculatedVolume2 - duvu * (calculatedVolume2 - calculatedVolume1) / (duvu - duvl);

                        if (calculatedVolume < v100) { calculatedVolume = v100; }
                        if (calculatedVolume > vB23) { calculatedVolume = vB23; }

                        uCalc3 = IAWPS.Region3.VT3.CalcVT3(1 / calculatedVolume, t, OutputCodes.InternalEnergy);
                        dv = (uCalc3 - u) / u;

                        if (Math.Abs(uCalc3 - u) <= itError)
                        {
                            result = IAWPS.Region3.VT3.CalcVT3(1 / calculatedVolume, t, outputCode);
                            break;
                        }

                        calculatedVolume1 = calculatedVolume2;
                        calculatedVolume2 = calculatedVolume;
                        duvl = duvu;
                        duvu = dv;

                        counter++;
                    } while (counter <= n);
                    break;
                case "4":
                    // Lever rule on internal energy at the saturation pressure of t; outside the
                    // saturated band NaN returns.
                    double sat = IAWPS.Region4.PTSat.CalcPTSat(t);
                    bool b2 = sat <= 10;
                    double ufsat = IAWPS.Region1.PT1.CalcPT1(sat, t, OutputCodes.InternalEnergy);
                    double ugsat = IAWPS.Region2.PT2.CalcPT2(sat, t, OutputCodes.InternalEnergy, b2);
                    if (u >= ufsat && u <= ugsat)
                    {
                        double x = (u - ufsat) / (ugsat - ufsat);
                        result = IAWPS.Region4.PT4.CalcPT4(sat, t, x, outputCode);
                    }
                    break;
            }

            return ConvertToOutput(result, outputCode, umSystem);
        }

        /// <summary>
        /// Finds the state from temperature and specific volume. GetRegionSCTV classifies; region 1
        /// searches pressure by secant and region 2 by a shrinking step search. Region 3 evaluates
        /// directly because its equations take density and temperature, and region 4 uses the lever
        /// rule on volume. Temperature must lie in 273.15 to 1073.15 and volume in 0.0001 to 1000,
        /// in internal units.
        /// </summary>
        [ComVisible(true)]
        public double SCTV(double temperature, double  specificVolume, OutputCodes outputCode, int umSystem)
        {
            double result = double.NaN;
            if (umSystem != 0 && umSystem != 1)
            { throw new ArgumentOutOfRangeException("outputCode", "Valid values: 0=Metric, 1=English"); }

            if (outputCode == OutputCodes.SpecificVolume) { return specificVolume; }
            if (outputCode == OutputCodes.Temperature) { return temperature; }

            double v = UMSConverter.VolumeForInput(specificVolume, umSystem);
            double t = UMSConverter.TemperatureForInput(temperature, umSystem);
            string tError = "";
            string vError = "";

            if (!(t >= 273.15 && t <= 1073.15)) { tError = "Temperature value must be between " + UMSConverter.TemperatureForOutput(273.15, umSystem).ToString() + " and " + UMSConverter.TemperatureForOutput(1073.15, umSystem).ToString(); }
            if (!(v >= 0.0001 && v <= 1000)) { vError = "Specific volume value must be between " + UMSConverter.VolumeForOutput(0.0001, umSystem).ToString() + " and " + UMSConverter.VolumeForOutput(1000, umSystem).ToString(); }

            if (tError != "" || vError != "") { throw new ParameterOutOfBoundsException(tError, vError); }

            // GetRegionSCTV may return an empty string, for example for a volume below the volume
            // at 100 in the 623.15 to 863.15 band. No case matches it, so NaN returns.
            string region = GetRegionSCTV(temperature, specificVolume, umSystem);
            double itError = 0.00001;
            int n = 500;
            switch (region)
            {
                case "1":

                    const int pOffset = 20; // upper chord bound 20 MPa above the saturation pressure
                    // Region 1 secant on pressure matching specific volume, from the saturation
                    // pressure at t and 20 above it. Convergence is an absolute volume difference
                    // within 0.00001.
                    double calculatedpressure1 = IAWPS.Region4.PTSat.CalcPTSat(t);
                    double calculatedpressure2 = calculatedpressure1 + pOffset;
                    double vpl = IAWPS.Region1.PT1.CalcPT1(calculatedpressure1, t, OutputCodes.SpecificVolume);
                    double vpu = IAWPS.Region1.PT1.CalcPT1(calculatedpressure2, t, OutputCodes.SpecificVolume);
                    double dvpl = (vpl - v) / v;
                    double dvpu = (vpu - v) / v;
                    double vCalc = double.NaN;
                    int count = 0;
                    do
                    {
                        double calculatedpressure = calculatedpressure2 - dvpu * (calculatedpressure2 - calculatedpressure1) / (dvpu - dvpl);

                        if (calculatedpressure <= 0) { calculatedpressure = IAWPS.Constants.Pt; }
                        if (calculatedpressure > 100) { calculatedpressure = 100; }

                        vCalc = IAWPS.Region1.PT1.CalcPT1(calculatedpressure, t, OutputCodes.SpecificVolume);
                        double dp = (vCalc - v) / v;

                        if (Math.Abs(vCalc - v) <= itError)
                        {
                            result = IAWPS.Region1.PT1.CalcPT1(calculatedpressure, t, outputCode);
                    break;
                }
                calculatedpressure1 = calculatedpressure2;
                calculatedpressure2 = calculatedpressure;
                dvpl = dvpu;
                dvpu = dp;

                        count++;
                    } while (count <= n);

                    break;
                case "2":
                    double calculatedPressure3;
                    // The upper start pressure for region 2 is the saturation pressure up to
                    // 623.15, the B23 boundary pressure up to 863.15, and 100 above that.
                    if (t <= 623.15)
                        calculatedPressure3 = IAWPS.Region4.PTSat.CalcPTSat(t);
                    else if (t <= 863.15)
                        calculatedPressure3 = B23.P23(t);
                    else
                        calculatedPressure3 = 100;

                    // A step search replaces the secant here: the first step is a tenth of the
                    // span from the start pressure down to Pt.
                    double dP = (calculatedPressure3 - IAWPS.Constants.Pt) / 10;
                    double calculatedPressure4 = double.NaN;
                    double vCalc2 = double.NaN;

                    for (int i = 0; i <= n; i++)
                    {
                        // Each trial lies dP below the current base, and a trial under Pt ends the
                        // search with NaN.
                        calculatedPressure4 = calculatedPressure3 - dP;

                        if (calculatedPressure4 < IAWPS.Constants.Pt) { break; }

                        vCalc2 = IAWPS.Region2.PT2.CalcPT2(calculatedPressure4, t, OutputCodes.SpecificVolume, false);

                        if (Math.Abs(vCalc2 - v) <= itError)
                        {
                            result = IAWPS.Region2.PT2.CalcPT2(calculatedPressure4, t, outputCode, false);
                            break;
                        }

                        // A volume above the target counts as having passed the answer: the step
                        // shrinks tenfold and the next trial starts again from the same base;
                        // otherwise the base moves down to the trial. From a base of 100 with dP
                        // near 10, trials run near 90, 80 and so on until one overshoots, then
                        // continue in steps near 1 from the last base.
                        if (vCalc2 - v > 0)
                            dP /= 10;
                        else
                            calculatedPressure3 = calculatedPressure4;
                    }
                    break;
                case "3":
                    // Region 3 equations take density and temperature, both known here, so a
                    // single evaluation with density 1/v suffices.
                    result = IAWPS.Region3.VT3.CalcVT3(1 / v, t, outputCode);
                    break;
                case "4":
                    // Lever rule on specific volume at the saturation pressure of t; outside the
                    // band NaN returns.
                    double sat = IAWPS.Region4.PTSat.CalcPTSat(t);
                    bool b2 = sat <= 10;
                    double vfsat = IAWPS.Region1.PT1.CalcPT1(sat, t, OutputCodes.SpecificVolume);
                    double vgsat = IAWPS.Region2.PT2.CalcPT2(sat, t, OutputCodes.SpecificVolume, b2);
                    if (v >= vfsat && v <= vgsat)
                    {
                        double x = (v - vfsat) / (vgsat - vfsat);
                        result = IAWPS.Region4.PT4.CalcPT4(sat, t, x, outputCode);
                    }
                    break;
            }
            
            return ConvertToOutput(result, outputCode, umSystem);
        }

        /// <summary>
        /// Finds the state from pressure and specific internal energy. GetRegionSCPU classifies;
        /// regions 1 and 2 search temperature by secant, region 3 by a shrinking step search, and
        /// region 4 uses the lever rule. Pressure must lie in Pt to 100 and internal energy in
        /// -41.587373E-3 to 4000, in internal units.
        /// </summary>
        [ComVisible(true)]
        public double SCPU(double pressure, double internalEnergy,OutputCodes outputCode, int umSystem)
        {
            double result = double.NaN;
            if (umSystem != 0 && umSystem != 1)
            { throw new ArgumentOutOfRangeException("outputCode", "Valid values: 0=Metric, 1=English"); }

            if (outputCode == OutputCodes.InternalEnergy) { return internalEnergy; }
            if (outputCode == OutputCodes.Pressure) { return pressure; }

            double u = UMSConverter.InternalEnergyForInput(internalEnergy, umSystem);
            double p = UMSConverter.PressureForInput(pressure, umSystem);
            string pError = "";
            string uError = "";


            if (!(p >= IAWPS.Constants.Pt && p <= 100)) { pError = "Pressure value must be between " + UMSConverter.PressureForOutput(IAWPS.Constants.Pt, umSystem).ToString() + " and " + UMSConverter.PressureForOutput(100, umSystem).ToString(); }
            if (!(u >= -41.587373E-3 && u <= 4000)) { uError = "Internal Energy value must be between " + UMSConverter.InternalEnergyForOutput(-41.587373E-3, umSystem).ToString() + " and " + UMSConverter.InternalEnergyForOutput(4000, umSystem).ToString(); }

            if (pError != "" || uError != "") { throw new ParameterOutOfBoundsException(pError, uError); }

            string region = GetRegionSCPU(pressure, internalEnergy, umSystem);
            double itError = 0.00001;
            int n = 500;
            switch (region)
            {
                case "1":

                    // Region 1 runs a secant on temperature at fixed p between the saturation
                    // temperature and Tt, with relative errors divided by u.
                    double tSat = IAWPS.Region4.TPSat.CalcTPSat(p);
                    double calculatedTemperature1 = tSat;
             
                    double calculatedTemperature2 = IAWPS.Constants.Tt;
                    double tlp = IAWPS.Region1.PT1.CalcPT1(p, calculatedTemperature1, OutputCodes.InternalEnergy);
                    double tup = IAWPS.Region1.PT1.CalcPT1(p,calculatedTemperature2, OutputCodes.InternalEnergy);
                    double dtlp = (tlp - u) / u;
                    double dtup = (tup - u) / u;
                    double uCalc = double.NaN;
                    int count = 0;
                    do
                    {
                        double calculatedTemperature = calculatedTemperature2 - dtup * (calculatedTemperature2 - calculatedTemperature1) / (dtup - dtlp);

                        // Trials are held between 273.15 and tSat.
                        if (calculatedTemperature < 273.15) { calculatedTemperature = 273.15; }
                        if (calculatedTemperature > tSat) { calculatedTemperature = tSat; }


                        uCalc = IAWPS.Region1.PT1.CalcPT1(p,calculatedTemperature, OutputCodes.InternalEnergy);
                        double dt = (uCalc - u) / u;

                        if (Math.Abs(uCalc - u) <= itError)
                        {
                            result = IAWPS.Region1.PT1.CalcPT1(p, calculatedTemperature, outputCode);
                    break;
                }
                calculatedTemperature1 = calculatedTemperature2;
                calculatedTemperature2 = calculatedTemperature;
                dtlp = dtup;
                dtup = dt;

                        count++;
                    } while (count <= n);

                    break;
                case "2":
                    double calculatedTemperature3 = IAWPS.Region4.TPSat.CalcTPSat(p);
                    double calculatedTemperature4;
                    // Above 16.59216425, the region 2 search starts from the B23 boundary
                    // temperature at p; otherwise it starts from the saturation temperature.
                    if (p > 16.59216425)
                    {
                        double t = B23.T23(p);
                        calculatedTemperature4 = t;
                    }
                    else
                    {
                        calculatedTemperature4 = calculatedTemperature3;
                    }

                    const int dT2 = 200; // upper chord bound 200 K above the lower limit
                    bool a = p <= 10;
                    // The second start point is 200 above the first. The flag is true only when p
                    // is at most 10 and reaches only the first CalcPT2 call.
                    double calculatedTemperature5 = calculatedTemperature4 + dT2;
                    double tlp2 = IAWPS.Region2.PT2.CalcPT2(p, calculatedTemperature4, OutputCodes.InternalEnergy, a);
                    double tup2 = IAWPS.Region2.PT2.CalcPT2(p,calculatedTemperature5, OutputCodes.InternalEnergy, false);
                    double dtlp2 = (tlp2 - u) / u;
                    double dtup2 = (tup2 - u) / u;
                    double dt4 = double.NaN;
                    double calculatedTemperature6 = double.NaN;
                    double uCalc2 = double.NaN;

                    for (int i = 0; i <= n; i++)
                    {
                        calculatedTemperature6 = calculatedTemperature5 - dtup2 * (calculatedTemperature5 - calculatedTemperature4) / (dtup2 - dtlp2);

                        // Trials are held between the saturation temperature and 1073.15; the
                        // lower hold is tSat even when the search began at the B23 temperature.
                        if (calculatedTemperature6 < calculatedTemperature3) { calculatedTemperature6 = calculatedTemperature3; }
                        if (calculatedTemperature6 > 1073.15) { calculatedTemperature6 = 1073.15; }

                        uCalc2 = IAWPS.Region2.PT2.CalcPT2(p,calculatedTemperature6, OutputCodes.InternalEnergy, false);
                        dt4 = (uCalc2 - u) / u;

                        if (Math.Abs(uCalc2 - u) <= itError)
                        {
                            result = IAWPS.Region2.PT2.CalcPT2(p, calculatedTemperature6, outputCode, false);
                            break;
                        }
                        calculatedTemperature4 = calculatedTemperature5;
                        calculatedTemperature5 = calculatedTemperature6;
                        dtlp2 = dtup2;
                        dtup2 = dt4;
                    }
                    break;
                case "3":
                    // Region 3 is a step search upward in temperature from 623.15 toward the B23
                    // temperature at p. The first step is a tenth of that span, and the tolerance
                    // on internal energy is 0.001.
                    double calculatedTemperature7 = 623.15;
                    double tB23 = B23.T23(p);
                    double dT = (tB23 - calculatedTemperature7) / 10;
                    itError = 0.001;
                    for (int i = 0; i <= n; i++)
                    {
                        // Each trial temperature needs its own subregion so vp3az can give the
                        // specific volume, whose reciprocal CalcVT3 takes as density.
                        double calculatedTemperature8 = calculatedTemperature7 + dT;
                        string subregion = B3.GetRegion(p, calculatedTemperature8);
                        double vc = IAWPS.Region3.VPT3.vp3az(p, calculatedTemperature8, subregion);
                        double u1 = IAWPS.Region3.VT3.CalcVT3(1 / vc, calculatedTemperature8, OutputCodes.InternalEnergy);

                        if (Math.Abs(u1 - u) <= itError)
                        {
                            result = IAWPS.Region3.VT3.CalcVT3(1 / vc, calculatedTemperature8, outputCode);
                            break;
                        }

                        // An energy above the target counts as an overshoot: the step shrinks
                        // tenfold and the base stays; otherwise the base advances to the trial.
                        // With ends 623.15 and 673.15 the first step is 5, giving trials 628.15,
                        // 633.15 and so on.
                        if (u1 - u > 0)
                            dT /= 10;
                        else
                            calculatedTemperature7 = calculatedTemperature8;
                    }

                    break;
                case "4":
                    // Lever rule on internal energy at the saturation temperature of p.
                    double sat = IAWPS.Region4.TPSat.CalcTPSat(p);
                    bool b2 = p <= 10;
                    double ufTsat = IAWPS.Region1.PT1.CalcPT1(p,sat, OutputCodes.InternalEnergy);
                    double ugTsat = IAWPS.Region2.PT2.CalcPT2(p,sat, OutputCodes.InternalEnergy, b2);
                    if (u >= ufTsat && u <= ugTsat)
                    {
                        double x = (u - ufTsat) / (ugTsat - ufTsat);
                        result = IAWPS.Region4.PT4.CalcPT4(p, sat, x, outputCode);
                    }
                    break;
            }

            return ConvertToOutput(result, outputCode, umSystem);
        }

        /// <summary>
        /// Get state point using pressure and specific volume as inputs 
        /// </summary>
        /// <param name="pressure"></param>
        /// <param name="specificVolume"></param>
        /// <param name="umSystem">0=Metric,1=English</param>
        /// <returns></returns>
        [ComVisible(true)]
        public double SCPV(double pressure, double specificVolume, OutputCodes outputCode, int umSystem)
        {
            double result = double.NaN;
            if (umSystem != 0 && umSystem != 1)
            { throw new ArgumentOutOfRangeException("outputCode", "Valid values: 0=Metric, 1=English"); }

            if (outputCode == OutputCodes.SpecificVolume) { return specificVolume; }
            // Shortcut returns precede the range checks.
            if (outputCode == OutputCodes.Pressure) { return pressure; }

            double v = UMSConverter.VolumeForInput(specificVolume, umSystem);
            double p = UMSConverter.PressureForInput(pressure, umSystem);
            string pError = "";
            string vError = "";

            if (!(p >= IAWPS.Constants.Pt && p <= 100)) { pError = "Pressure value must be between " + UMSConverter.PressureForOutput(IAWPS.Constants.Pt, umSystem).ToString() + " and " + UMSConverter.PressureForOutput(100, umSystem).ToString(); }
            // Volume must lie in 956.69E-6 to 1000, a lower limit different from the 0.0001 of
            // SCTV; pressure must lie in Pt to 100.
            if (!(v >= 956.69E-6 && v <= 1000)) { vError = "Specific volume value must be between " + UMSConverter.VolumeForOutput(956.69E-6, umSystem).ToString() + " and " + UMSConverter.VolumeForOutput(1000, umSystem).ToString(); }

            if (pError != "" || vError != "") { throw new ParameterOutOfBoundsException(pError, vError); }

            // GetRegionSCPV classifies by pressure and volume and converts the raw arguments
            // itself.
            string region = GetRegionSCPV(pressure, specificVolume, umSystem);
            double itError = 0.00001;
            int n = 500;

            switch (region)
            {
                case "1":

                    // Region 1 runs a secant on temperature at fixed p from tSat toward 273.15,
                    // matching specific volume, with trials held between those ends.
                    double tSat = IAWPS.Region4.TPSat.CalcTPSat(p);
                    double calculatedTemperature1 = tSat;
                    double calculatedTemperature2 = 273.15;
                    double vlp = IAWPS.Region1.PT1.CalcPT1(p, calculatedTemperature1, OutputCodes.SpecificVolume);
                    double vup = IAWPS.Region1.PT1.CalcPT1(p, calculatedTemperature2, OutputCodes.SpecificVolume);
                    double dvlp = (vlp - v) / v;
                    double dvup = (vup - v) / v;
                    double vCalc = double.NaN;
                    int count = 0;
                    do
                    {
                        double calculatedTemperature = calculatedTemperature2 - dvup * (calculatedTemperature2 - calculatedTemperature1) / (dvup - dvlp);
                        if (calculatedTemperature < 273.15) { calculatedTemperature = 273.15; }
                        if (calculatedTemperature > tSat) { calculatedTemperature = tSat; }

                        vCalc = IAWPS.Region1.PT1.CalcPT1(p, calculatedTemperature, OutputCodes.SpecificVolume);
                        double dt = (vCalc - v) / v;

                        if (Math.Abs(vCalc - v) <= itError)
                        {
                            result = IAWPS.Region1.PT1.CalcPT1(p, calculatedTemperature, outputCode);
                        break;
                    }
                    calculatedTemperature1 = calculatedTemperature2;
                    calculatedTemperature2 = calculatedTemperature;
                    dvlp = dvup;
                    dvup = dt;

                        count++;
                    } while (count <= n);

                    break;
                case "2":
                    double calculatedTemperature3 = IAWPS.Region4.TPSat.CalcTPSat(p);
                    double calculatedTemperature4;
                    if (p > 16.59216425)
                    {
                        double t = B23.T23(p);
                        calculatedTemperature4 = t;
                    }
                    else
                    {
                        calculatedTemperature4 = calculatedTemperature3;
                    }

                    const int dT2 = 200; // upper chord bound 200 K above Tsat
                    bool a = p <= 10;
                    // The second start point is measured from the saturation temperature, not from
                    // calculatedTemperature4. Above 16.59216425 it therefore sits 200 above tSat
                    // while the first point is the B23 temperature.
                    double calculatedTemperature5 = calculatedTemperature3 + dT2;
                    double vlp2 = IAWPS.Region2.PT2.CalcPT2(p, calculatedTemperature4, OutputCodes.SpecificVolume, a);
                    double vup2 = IAWPS.Region2.PT2.CalcPT2(p, calculatedTemperature5, OutputCodes.SpecificVolume, false);
                    double dvlp2 = (vlp2 - v) / v;
                    double dvup2 = (vup2 - v) / v;
                    double dt4 = double.NaN;
                    double calculatedTemperature6 = double.NaN;
                    double vCalc2 = double.NaN;
                    
                    for (int i = 0; i <= n; i++)
                    {
                        calculatedTemperature6 = calculatedTemperature5 - dvup2 * (calculatedTemperature5 - calculatedTemperature4) / (dvup2 - dvlp2);
                        // A trial below 273.15 is reset to Tt rather than to 273.15; a trial above
                        // 1073.15 is capped.
                        if (calculatedTemperature6 < 273.15) { calculatedTemperature6 = IAWPS.Constants.Tt; }
                        if (calculatedTemperature6 > 1073.15) { calculatedTemperature6 = 1073.15; }

                        vCalc2 = IAWPS.Region2.PT2.CalcPT2(p, calculatedTemperature6, OutputCodes.SpecificVolume, false);
                        dt4 = (vCalc2 - v) / v;

                        if (Math.Abs(vCalc2 - v) <= itError)
                        {
                            result = IAWPS.Region2.PT2.CalcPT2(p, calculatedTemperature6, outputCode, false);
                            break;
                        }
                        calculatedTemperature4 = calculatedTemperature5;
                        calculatedTemperature5 = calculatedTemperature6;
                        dvlp2 = dvup2;
                        dvup2 = dt4;
                    }
                    break;
                case "3":
                    // Region 3 keeps density 1/v fixed and secant-searches temperature between
                    // 623.15 and the B23 temperature at p, matching the pressure CalcVT3 returns.
                    // The tolerance stays 0.00001 and the errors are relative to p.
                    double tB23 = B23.T23(p);
                    double calculatedTemperature8 = 623.15;
                    double calculatedTemperature9 = tB23;
                    double ptl = IAWPS.Region3.VT3.CalcVT3(1 / v, calculatedTemperature8, OutputCodes.Pressure);
                    double ptu = IAWPS.Region3.VT3.CalcVT3(1 / v, calculatedTemperature9, OutputCodes.Pressure);
                    double dptl = (ptl - p) / p;
                    double dptu = (ptu - p) / p;
                    double pCalc = double.NaN;
                    int count1 = 0;
                    do
                    {
                        double calculatedTemperature10 = calculatedTemperature9 - dptu * (calculatedTemperature9 - calculatedTemperature8) / (dptu - dptl);
                        // Trials are held between 623.15 and tB23.
                        if (calculatedTemperature10 < 623.15) { calculatedTemperature10 = 623.15; }
                        if (calculatedTemperature10 > tB23) { calculatedTemperature10 = tB23; }

                        pCalc = IAWPS.Region3.VT3.CalcVT3(1 / v, calculatedTemperature10, OutputCodes.Pressure);
                        double dt = (pCalc - p) / p;

                        if (Math.Abs(pCalc - p) <= itError)
                        {
                            result = IAWPS.Region3.VT3.CalcVT3(1 / v, calculatedTemperature10, outputCode);
                    break;
                }
                calculatedTemperature8 = calculatedTemperature9;
                calculatedTemperature9 = calculatedTemperature10;
                dptl = dptu;
                dptu = dt;

                        count1++;
                    } while (count1 <= n);

                    break;
                case "4":
                    // Lever rule on specific volume at the saturation temperature of p.
                    double calculatedTemperature11 = IAWPS.Region4.TPSat.CalcTPSat(p);
                    bool b2 = p <= 10;
                    double vlTp = IAWPS.Region1.PT1.CalcPT1(p, calculatedTemperature11, OutputCodes.SpecificVolume);
                    double vgTp = IAWPS.Region2.PT2.CalcPT2(p, calculatedTemperature11, OutputCodes.SpecificVolume, b2);
                    if (v >= vlTp && v <= vgTp)
                    {
                        double x = (v - vlTp) / (vgTp - vlTp);
                        result = IAWPS.Region4.PT4.CalcPT4(p, calculatedTemperature11, x, outputCode);
                    }
                    break;
            }

            return ConvertToOutput(result, outputCode, umSystem);
        }


        #region Region Getter Functions

        /// <summary>
        /// Converts to internal units and defers to GetRegionPT; the answer may be a lettered
        /// region 3 subregion.
        /// </summary>
        public string GetRegionSCTP(double temperature, double pressure, int umSystem)
        {
            double p = UMSConverter.PressureForInput(pressure, umSystem);
            double t = UMSConverter.TemperatureForInput(temperature, umSystem);
            string region = BoundariesHelper.GetRegionPT(p, t);

            return region;
        }

        /// <summary>
        /// Returns "4" for any arguments; SCTX does not call it.
        /// </summary>
        public string GetRegionSCTX(double temperature, double quality, int umSystem)
        {
            return "4";
        }

         /// <summary>
         /// Returns "4" for any arguments; SCPX does not call it.
         /// </summary>
         public string GetRegionSCPX(double pressure, double quality, int umSystem)
        {
            return "4";
        }

        /// <summary>
        /// Converts and defers to GetRegionPS; region 2 and 3 answers carry subregion letters.
        /// </summary>
        public string GetRegionSCPS(double pressure, double entropy, int umSystem)
        {
            double s = UMSConverter.EntropyForInput(entropy,umSystem);
            double p = UMSConverter.PressureForInput(pressure,umSystem);
            string region = BoundariesHelper.GetRegionPS(p, s);

            return region;
        }

        /// <summary>
        /// Classifies a (t, h) point for SCTH: first the saturated band at t, then temperature
        /// bands split at 623.15 and 863.15. It converts the raw arguments itself.
        /// </summary>
        public string GetRegionSCTH(double temperature, double enthalpy, int umSystem)
        {
            string region = "";
            double h = UMSConverter.EnthalpyForInput(enthalpy, umSystem);
            double t = UMSConverter.TemperatureForInput(temperature, umSystem);
            double pSat = IAWPS.Region4.PTSat.CalcPTSat(t);
            // True only when the saturation pressure is at most 10, as in every saturated-vapour
            // call here.
            bool b = pSat <= 10;
            double hfsat = IAWPS.Region1.PT1.CalcPT1(pSat, t, OutputCodes.Enthalpy);
            double hgsat = IAWPS.Region2.PT2.CalcPT2(pSat, t, OutputCodes.Enthalpy, b);
            // A point inside the band counts as two-phase only up to Tc, and returns at once.
            if (h >= hfsat && h <= hgsat && t <= IAWPS.Constants.Tc)
            {
                region = "4";
                return region;
            }
            else
            {
                // Up to 623.15, enthalpy below saturated liquid is region 1 and enthalpy above
                // saturated vapour is region 2.
                if (t <= 623.15)
                {
                    if (h < hfsat)
                    {
                        region = "1";
                    }
                    else if (h > hgsat)
                    {
                        region = "2";
                    }
                }
                else if (t > 623.15 && t <= 863.15)
                {
                    // Between 623.15 and 863.15 the reference is the region 2 enthalpy at the B23
                    // boundary pressure: below it is region 3, at or above it region 2. Region 1
                    // is not returned in this band.
                    double pB23 = B23.P23(t);
                    double hgb23 = IAWPS.Region2.PT2.CalcPT2(pB23, t, OutputCodes.Enthalpy, false);
                    if (h < hgb23)
                    {
                        region = "3";
                    }
                    else
                    {
                        region = "2";
                    }

                }
                else
                {
                    // Above 863.15 every point is region 2.
                    region = "2";
                }
            }

            // A point matching no branch returns the empty string, which no case in SCTH handles,
            // so NaN results.
            return region;
        }

        /// <summary>
        /// Converts and defers to GetRegionPH, whose subregion codes SCPH switches on.
        /// </summary>
        public string GetRegionSCPH(double pressure, double enthalpy, int umSystem)
        {
            double h = UMSConverter.EnthalpyForInput(enthalpy, umSystem);
            double p = UMSConverter.PressureForInput(pressure, umSystem);
            string region = BoundariesHelper.GetRegionPH(p, h);

            return region;
        }

        /// <summary>
        /// Same classification as GetRegionSCTH, using saturated and boundary entropies.
        /// </summary>
        public string GetRegionSCTS(double temperature, double entropy, int umSystem)
        {
            string region = "";
            double s = UMSConverter.EntropyForInput(entropy, umSystem);//convert
            double t = UMSConverter.TemperatureForInput(temperature, umSystem);
            double pSat = IAWPS.Region4.PTSat.CalcPTSat(t);
            bool b = pSat <= 10;
            double sfsat = IAWPS.Region1.PT1.CalcPT1(pSat, t, OutputCodes.Entropy);
            double sgsat = IAWPS.Region2.PT2.CalcPT2(pSat, t, OutputCodes.Entropy, b);
            if (s >= sfsat && s <= sgsat && t <= IAWPS.Constants.Tc)
            {
                region = "4";
                return region;
            }
            else
            {
                if (t <= 623.15)
                {
                    if (s < sfsat)
                    {
                        region = "1";
                    }
                    else if (s > sgsat)
                    {
                        region = "2";
                    }
                }
                else if (t > 623.15 && t <= 863.15)
                {
                    double pB23 = B23.P23(t);
                    double sgb23 = IAWPS.Region2.PT2.CalcPT2(pB23, t, OutputCodes.Entropy,  false);
                    if (s < sgb23)
                    {
                        region = "3";
                    }
                    else
                    {
                        region = "2";
                    }

                }
                else
                {
                    region = "2";
                }
            }

            return region;
        }

        /// <summary>
        /// Converts and defers to GetRegionHS.
        /// </summary>
        public string GetRegionSCHS(double enthalpy, double  entropy, int umSystem)
        {
            double s = UMSConverter.EntropyForInput(entropy,umSystem);
            double h = UMSConverter.EnthalpyForInput(enthalpy, umSystem);
            string region = BoundariesHelper.GetRegionHS(h, s);
            return region;
        }

  

        /// <summary>
        /// Same classification as GetRegionSCTH, using internal energies.
        /// </summary>
        public string GetRegionSCTU(double temperature, double internalEnergy, int umSystem)
        {
            string region = "";
            double u = UMSConverter.InternalEnergyForInput(internalEnergy, umSystem);
            double t = UMSConverter.TemperatureForInput(temperature, umSystem);
            double pSat = IAWPS.Region4.PTSat.CalcPTSat(t);
            bool b = pSat <= 10;
            double ufsat = IAWPS.Region1.PT1.CalcPT1(pSat, t, OutputCodes.InternalEnergy);
            double ugsat = IAWPS.Region2.PT2.CalcPT2(pSat, t, OutputCodes.InternalEnergy, b);
            if (u >= ufsat && u <= ugsat && t <= IAWPS.Constants.Tc)
            {
                region = "4";
                return region;
            }
            else
            {
                if (t <= 623.15)
                {
                    if (u < ufsat)
                    {
                        region = "1";
                    }
                    else if (u > ugsat)
                    {
                        region = "2";
                    }
                }
                else if (t > 623.15 && t <= 863.15)
                {
                    double pB23 = B23.P23(t);
                    double ugb23 = IAWPS.Region2.PT2.CalcPT2(pB23, t, OutputCodes.InternalEnergy,  false);
                    if (u < ugb23)
                    {
                        region = "3";
                    }
                    else
                    {
                        region = "2";
                    }

                }
                else
                {
                    region = "2";
                }
            }
            return region;
        }

        /// <summary>
        /// Same classification on specific volume, with a lower volume limit for region 3.
        /// </summary>
        public string GetRegionSCTV(double temperature, double specificVolume, int umSystem)
        {
            string region = "";
            double v = UMSConverter.VolumeForInput(specificVolume, umSystem);
            double t = UMSConverter.TemperatureForInput(temperature, umSystem);
            double pSat = IAWPS.Region4.PTSat.CalcPTSat(t);
            bool b = pSat <= 10;
            double vfsat = IAWPS.Region1.PT1.CalcPT1(pSat, t,OutputCodes.SpecificVolume);
            double vgsat = IAWPS.Region2.PT2.CalcPT2(pSat, t, OutputCodes.SpecificVolume,b);
            if (v >= vfsat && v <= vgsat && t <= IAWPS.Constants.Tc)
            {
                region = "4";
                return region;
            }
            else
            {
                if (t <= 623.15)
                {
                    if (v < vfsat)
                    {
                        region = "1";
                    }
                    else if (v > vgsat)
                    {
                        region = "2";
                    }
                }
                else if (t > 623.15 && t <= 863.15)
                {
                    double pB23 = B23.P23(t);
                    double vgb23 = IAWPS.Region2.PT2.CalcPT2(pB23, t, OutputCodes.SpecificVolume,  false);
                    string subRegion = B3.GetRegion(100, t);
                    // The region 3 volume at 100 and t is the smallest volume accepted as region
                    // 3. A volume below it, or one equal to vgb23, leaves the empty string.
                    double vPC = IAWPS.Region3.VPT3.vp3az(100, t, subRegion);
                    if (v < vgb23 && v >= vPC)
                    {
                        region = "3";
                    }
                    else if (v > vgb23)
                    {
                        region = "2";
                    }

                }
                else
                {
                    region = "2";
                }
            }
            return region;
        }

        /// <summary>
        /// Classifies a (p, u) point for SCPU: the saturated band at p counts only up to Pc, and
        /// beyond it the split is the saturation pressure at 623.15.
        /// </summary>
        public string GetRegionSCPU(double pressure, double internalEnergy, int umSystem)
        {
            string region = "";
            double u = UMSConverter.InternalEnergyForInput(internalEnergy, umSystem);
            double p = UMSConverter.PressureForInput(pressure, umSystem);
            double tSat = IAWPS.Region4.TPSat.CalcTPSat(p);
            bool b = p <= 10;
            double ufT = IAWPS.Region1.PT1.CalcPT1(p, tSat, OutputCodes.InternalEnergy);
            double ugT = IAWPS.Region2.PT2.CalcPT2(p, tSat, OutputCodes.InternalEnergy, b);
            if (u >= ufT && u <= ugT && p <= IAWPS.Constants.Pc)
            {
                region = "4";
                return region;
            }
            else
            {
                // Below that pressure, energy under saturated liquid is region 1 and energy over
                // saturated vapour is region 2.
                if (p < IAWPS.Region4.PTSat.CalcPTSat(623.15))
                {
                    if (u < ufT)
                    {
                        region = "1";
                    }
                    else if (u > ugT)
                    {
                        region = "2";
                    }
                }
                else
                {
                    // At and above that pressure, energies over the region 2 value at the B23
                    // temperature are region 2, those under the region 1 value at 623.15 are
                    // region 1, and everything between is region 3.
                    double tB23 = B23.T23(p);
                    double ugB23 = IAWPS.Region2.PT2.CalcPT2(p, tB23, OutputCodes.InternalEnergy,  false);
                    double u623 = IAWPS.Region1.PT1.CalcPT1(p, 623.15, OutputCodes.InternalEnergy);
                    if (u > ugB23)
                    {
                        region = "2";
                    }
                    else if (u < u623)
                    {
                        region = "1";
                    }
                    else
                    {
                        region = "3";
                    }

                }
            }
            return region;
        }

        /// <summary>
        /// Same as GetRegionSCPU on specific volume, except the split uses &lt;=, so the saturation
        /// pressure at 623.15 itself takes the low-pressure branch.
        /// </summary>
        public string GetRegionSCPV(double pressure, double specificVolume, int umSystem)
        {
            string region = "";
            double v = UMSConverter.VolumeForInput(specificVolume, umSystem);
            double p = UMSConverter.PressureForInput( pressure, umSystem);
            double tSat = IAWPS.Region4.TPSat.CalcTPSat(p);
            bool b = p <= 10;
            double vfT = IAWPS.Region1.PT1.CalcPT1(p, tSat, OutputCodes.SpecificVolume);
            double vgT = IAWPS.Region2.PT2.CalcPT2(p, tSat, OutputCodes.SpecificVolume, b);
            if (v >= vfT && v <= vgT && p <= IAWPS.Constants.Pc)
            {
                region = "4";
                return region;
            }
            else
            {
                if (p <= IAWPS.Region4.PTSat.CalcPTSat(623.15))
                {
                    if (v < vfT)
                    {
                        region = "1";
                    }
                    else if (v > vgT)
                    {
                        region = "2";
                    }
                }
                else
                {
                    double tB23 = B23.T23(p);
                    double vgB23 = IAWPS.Region2.PT2.CalcPT2(p, tB23, OutputCodes.SpecificVolume, false);
                    double v623 = IAWPS.Region1.PT1.CalcPT1(p, 623.15, OutputCodes.SpecificVolume);
                    if (v > vgB23)
                    {
                        region = "2";
                    }
                    else if (v < v623)
                    {
                        region = "1";
                    }
                    else
                    {
                        region = "3";
                    }

                }
            }
            return region;
        }
        #endregion

        /// <summary>
        /// Maps an internal-unit result to the caller's units by output code. NaN returns at once
        /// without conversion. Quality, CompressibilityFactor, PrandtlNumber and
        /// StaticDielectricConstant pass through unchanged, and a code with no case returns NaN.
        /// </summary>
        private double ConvertToOutput(double val, OutputCodes outputCode, int umSystem)
        {
            double result = double.NaN;
            if (double.IsNaN(val))
                return result;

            // Each dimensional code goes to its own UMSConverter ForOutput method with the same
            // unit flag.
            switch (outputCode)
            {
                case OutputCodes.Temperature:
                    result = UMSConverter.TemperatureForOutput(val, umSystem);
                    break;
                case OutputCodes.Pressure:
                    result = UMSConverter.PressureForOutput(val, umSystem);
                    break;
                case OutputCodes.Enthalpy:
                    result = UMSConverter.EnthalpyForOutput(val, umSystem);
                    break;
                case OutputCodes.Entropy:
                    result = UMSConverter.EntropyForOutput(val, umSystem);
                    break;
                case OutputCodes.Quality:
                    result = val;
                    break;
                case OutputCodes.Density:
                    result = UMSConverter.DensityForOutput(val, umSystem);
                    break;
                case OutputCodes.InternalEnergy:
                    result = UMSConverter.InternalEnergyForOutput(val, umSystem);
                    break;
                case OutputCodes.IsobaricHeatCapacity:
                    result = UMSConverter.IsobaricHeatCapacityForOutput(val, umSystem);
                    break;
                case OutputCodes.IsochoricHeatCapacity:
                    result = UMSConverter.IsochoricHeatCapacityForOutput(val, umSystem);
                    break;
                case OutputCodes.SpecificVolume:
                    result = UMSConverter.VolumeForOutput(val, umSystem);
                    break;
                case OutputCodes.SpeedOfSound:
                    result = UMSConverter.SpeedOfSoundForOutput(val, umSystem);
                    break;
                case OutputCodes.ThermalConductivity:
                    result = UMSConverter.ThermalConductivityForOutput(val, umSystem);
                    break;
                case OutputCodes.Viscosity:
                    result = UMSConverter.ViscosityForOutput(val, umSystem);
                    break;
                case OutputCodes.SurfaceTension:
                    result = UMSConverter.SurfaceTEnsionForOutput(val, umSystem);
                    break;
                case OutputCodes.HelmholtzFreeEnergy:
                    result = UMSConverter.HelmholtzFreeEnergyForOutput(val, umSystem);
                    break;
                case OutputCodes.GibbsFreeEnergy:
                    result = UMSConverter.GibbsFreeEnergyForOutput(val, umSystem);
                    break;
                case OutputCodes.CompressibilityFactor:
                    result = val;
                    break;
                case OutputCodes.IsothermalCompressibility:
                    result = UMSConverter.IsothermalCompresssibilityFactorForOutput(val, umSystem);
                    break;
                case OutputCodes.JouleThompsonCoefficient:
                    result = UMSConverter.JouleThompsonCoeffForOutput(val, umSystem);
                    break;
                case OutputCodes.IsotermalJouleThompsonCoefficient:
                    result = UMSConverter.IsothermalJoulThompsonCoeffForOutput(val, umSystem);
                    break;
                case OutputCodes.ThermalExpansionCoefficient:
                    result = UMSConverter.ThermalExpansionCoeffForOutput(val, umSystem);
                    break;
                case OutputCodes.PrandtlNumber:
                    result = val;
                    break;
                case OutputCodes.StaticDielectricConstant:
                    result = val;
                    break;
            }

            return result;
        }
    }
}
