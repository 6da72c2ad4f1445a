/*
 * Process-wide static state for the UI: the selected units-of-measure system ID, the path of the
 * help file beside the assembly, an evaluation flag and a lazily built table of physical
 * quantities. The table maps codes 0 to 22 to Parameter objects holding each quantity's name, its
 * metric and English unit labels and, for some quantities, valid input ranges. English ranges are
 * derived from the metric ranges through UMSConverter, so only the metric limits are written by
 * hand. Quantities given no range keep Parameter's default limits of double.MinValue and
 * double.MaxValue.
 */
using System.IO;
using System.Reflection;
using System.Collections.Generic;

using ZalneRio;

namespace SteamCalculator.UI
{
    static class Globals
    {        
        #region Variables
        /// <summary>
        /// Null until ParametersDictionary is first read; it is built once and then reused for the
        /// life of the process.
        /// </summary>
        private static IDictionary<int, Parameter> _parametersDictionary;
        /// <summary>
        /// Defaults to 0 until set; Options.ReadUserOptions loads it and Options.WriteUserOptions
        /// saves it.
        /// </summary>
        private static int _currentUMSystemID;
        #endregion

        #region Properties
        /// <summary>
        /// Plain read/write with no validation, so any integer can be stored.
        /// </summary>
        public static int CurrentUMSystemID
        {
            get
            {
                return _currentUMSystemID;
            }
            set
            {
                _currentUMSystemID = value;
            }
        }

        public static string HelpFilePath
        {
            get
            {
                // CodeBase gives the assembly location as a file URI, so it goes through
                // Uri.LocalPath to become an ordinary file system path.
                Assembly a = Assembly.GetExecutingAssembly();
                // The help file is expected in the same folder as the executing assembly; the path
                // is built without checking that the file exists.
                return Path.Combine(Path.GetDirectoryName(new System.Uri(a.CodeBase).LocalPath), @"SteamCalculatorHelp.chm");
            }
        }

        public static bool IsEvalVersion
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Callers receive the shared instance, so a change a caller makes to an entry is seen by
        /// every later reader; Parameter.Copy gives an independent entry.
        /// </summary>
        public static IDictionary<int, Parameter> ParametersDictionary
        {
            get
            {
                // The first access builds all 23 entries; later accesses go straight to returning
                // the cached dictionary.
                if (_parametersDictionary == null)
                {
                    _parametersDictionary = new Dictionary<int, Parameter>();

                    //Temperature
                    Parameter p = new Parameter();
                    // Each entry's key is its Code, so codes must be unique; a repeated code would
                    // make Dictionary.Add throw.
                    p.Code = 0;
                    p.Name = "Temperature";                    
                    p.UMMetric = "°C";
                    p.UMEnglish = "°F";                    
                    p.MinValidMetric = 0;
                    p.MaxValidMetric = 800;                    
                    // The English limit is computed from the metric limit by UMSConverter using
                    // the English system ID, so changing a metric limit moves the English limit
                    // with it.
                    p.MinValidEnglish = UMSConverter.TemperatureTo(p.MinValidMetric, (int)UnitsMeasurementSystems.English);
                    p.MaxValidEnglish = UMSConverter.TemperatureTo(p.MaxValidMetric, (int)UnitsMeasurementSystems.English);                    
                    _parametersDictionary.Add(p.Code, p);

                    // The variable is pointed at a fresh Parameter before each entry; reusing the
                    // previous instance would make several keys share one object.
                    p = new Parameter();
                    p.Code = 1;
                    p.Name = "Pressure";
                    p.UMMetric = "kPa";
                    p.UMEnglish = "psia";
                    p.MinValidMetric = 0.611657;
                    p.MaxValidMetric = 100000;
                    p.MinValidEnglish = UMSConverter.PressureTo(p.MinValidMetric, (int)UnitsMeasurementSystems.English);
                    p.MaxValidEnglish = UMSConverter.PressureTo(p.MaxValidMetric, (int)UnitsMeasurementSystems.English);
                    _parametersDictionary.Add(p.Code, p);

                    p = new Parameter();
                    p.Code = 2;
                    p.Name = "Enthalpy";
                    p.UMMetric = "kJ/kg";
                    p.UMEnglish = "Btu/lb";
                    p.MinValidMetric = -0.041587373;
                    p.MaxValidMetric = 4500;
                    p.MinValidEnglish = UMSConverter.EnthalpyTo(p.MinValidMetric, (int)UnitsMeasurementSystems.English);
                    p.MaxValidEnglish = UMSConverter.EnthalpyTo(p.MaxValidMetric, (int)UnitsMeasurementSystems.English);
                    _parametersDictionary.Add(p.Code, p);

                    p = new Parameter();
                    p.Code = 3;
                    p.Name = "Entropy";
                    p.UMMetric = "kJ/kg/°C";
                    p.UMEnglish = "Btu/lb/°F";
                    p.MinValidMetric = -0.00015455;
                    p.MaxValidMetric = 12.0;
                    p.MinValidEnglish = UMSConverter.EntropyTo(p.MinValidMetric, (int)UnitsMeasurementSystems.English);
                    p.MaxValidEnglish = UMSConverter.EntropyTo(p.MaxValidMetric, (int)UnitsMeasurementSystems.English);
                    _parametersDictionary.Add(p.Code, p);

                    p = new Parameter();
                    p.Code = 4;
                    p.Name = "Quality";
                    p.UMMetric = "";
                    p.UMEnglish = "";
                    p.MinValidMetric = 0.0;
                    p.MaxValidMetric = 1.0;
                    // Quality has no unit, so its English limits are the metric limits unchanged
                    // (0 to 1).
                    p.MinValidEnglish = p.MinValidMetric;
                    p.MaxValidEnglish = p.MaxValidMetric;
                    _parametersDictionary.Add(p.Code, p);

                    // Of the remaining entries only codes 6 and 9 receive limits; Density and the
                    // others get unit labels only and accept any double.
                    p = new Parameter();
                    p.Code = 5;
                    p.Name = "Density";
                    p.UMMetric = "kg/m3";
                    p.UMEnglish = "lb/ft3";
                    _parametersDictionary.Add(p.Code, p);

                    p = new Parameter();
                    p.Code = 6;
                    p.Name = "Internal Energy";
                    p.UMMetric = "kJ/kg";
                    p.UMEnglish = "Btu/lb";
                    p.MinValidMetric = -0.042199;
                    p.MaxValidMetric = 4000.0;
                    p.MinValidEnglish = UMSConverter.InternalEnergyTo(p.MinValidMetric, (int)UnitsMeasurementSystems.English);
                    p.MaxValidEnglish = UMSConverter.InternalEnergyTo(p.MaxValidMetric, (int)UnitsMeasurementSystems.English);
                    _parametersDictionary.Add(p.Code, p);

                    p = new Parameter();
                    p.Code = 7;
                    p.Name = "Isobaric Heat Capacity";
                    p.UMMetric = "kJ/kg/°C";
                    p.UMEnglish = "Btu/lb/°F";
                    _parametersDictionary.Add(p.Code, p);

                    p = new Parameter();
                    p.Code = 8;
                    p.Name = "Isochoric Heat Capacity";
                    p.UMMetric = "kJ/kg/°C";
                    p.UMEnglish = "Btu/lb/°F";
                    _parametersDictionary.Add(p.Code, p);

                    p = new Parameter();
                    p.Code = 9;
                    p.Name = "Specific Volume";
                    p.UMMetric = "m3/kg";
                    p.UMEnglish = "ft3/lb";
                    p.MinValidMetric = 0.00095669;
                    p.MaxValidMetric = 1000.0;
                    p.MinValidEnglish = UMSConverter.VolumeTo(p.MinValidMetric, (int)UnitsMeasurementSystems.English);
                    p.MaxValidEnglish = UMSConverter.VolumeTo(p.MaxValidMetric, (int)UnitsMeasurementSystems.English);
                    _parametersDictionary.Add(p.Code, p);

                    p = new Parameter();
                    p.Code = 10;
                    p.Name = "Speed Of Sound";
                    p.UMMetric = "m/s";
                    p.UMEnglish = "ft/s";
                    _parametersDictionary.Add(p.Code, p);

                    p = new Parameter();
                    p.Code = 11;
                    p.Name = "Thermal Conductivity";
                    p.UMMetric = "W/m/°C";
                    p.UMEnglish = "Btu/h/ft/°F";
                    _parametersDictionary.Add(p.Code, p);

                    p = new Parameter();
                    p.Code = 12;
                    p.Name = "Viscosity";
                    p.UMMetric = "μPa*s";
                    p.UMEnglish = "lb/ft/h";
                    _parametersDictionary.Add(p.Code, p);

                    p = new Parameter();
                    p.Code = 13;
                    p.Name = "Surface Tension";
                    p.UMMetric = "N/m";
                    // Surface tension carries the same N/m label in both systems.
                    p.UMEnglish = "N/m";
                    _parametersDictionary.Add(p.Code, p);

                    p = new Parameter();
                    p.Code = 14;
                    p.Name = "Helmholtz Free Energy";
                    p.UMMetric = "kJ/kg";
                    p.UMEnglish = "Btu/lb";
                    _parametersDictionary.Add(p.Code, p);

                    p = new Parameter();
                    p.Code = 15;
                    p.Name = "Gibbs Free Energy";
                    p.UMMetric = "kJ/kg";
                    p.UMEnglish = "Btu/lb";
                    _parametersDictionary.Add(p.Code, p);

                    p = new Parameter();
                    p.Code = 16;
                    p.Name = "Compressibility Factor";
                    p.UMMetric = "";
                    p.UMEnglish = "";
                    _parametersDictionary.Add(p.Code, p);

                    p = new Parameter();
                    p.Code = 17;
                    p.Name = "Isothermal Compressibility";
                    p.UMMetric = "1/kPa";
                    p.UMEnglish = "1/psi";
                    _parametersDictionary.Add(p.Code, p);

                    p = new Parameter();
                    p.Code = 18;
                    p.Name = "Joule Thompson Coefficient";
                    p.UMMetric = "°C/kPa";
                    p.UMEnglish = "°F/psi";
                    _parametersDictionary.Add(p.Code, p);

                    p = new Parameter();
                    p.Code = 19;
                    p.Name = "Isothermal Joule Thompson";
                    p.UMMetric = "kJ/kg/kPa";
                    p.UMEnglish = "Btu/lb/psi";
                    _parametersDictionary.Add(p.Code, p);

                    p = new Parameter();
                    p.Code = 20;
                    p.Name = "Thermal Expansion Coefficient";
                    p.UMMetric = "1/°C";
                    p.UMEnglish = "1/°F";
                    _parametersDictionary.Add(p.Code, p);

                    p = new Parameter();
                    p.Code = 21;
                    p.Name = "Prandtl Number";
                    p.UMMetric = "";
                    p.UMEnglish = "";
                    _parametersDictionary.Add(p.Code, p);

                    p = new Parameter();
                    p.Code = 22;
                    p.Name = "Static Dielectric Constant";
                    p.UMMetric = "";
                    p.UMEnglish = "";
                    _parametersDictionary.Add(p.Code, p);

                    // Both branches return the same cached instance; this one returns it right
                    // after building it.
                    return _parametersDictionary;
                }
                else
                {
                    return _parametersDictionary;
                }
            }
        }

        #endregion
    }
}
