/*
 * Registers three Excel worksheet functions, SCPX, SCPS and SCPH, through an Add-in Express XLL
 * module. Each function takes a pressure, a second steam property, an output code and a
 * units-system flag. The constructor first builds the descriptor tree (category, then functions,
 * then parameters, all owned by one container) and then attaches description text and help topic
 * ids to those descriptors. The calculations themselves are in the nested XLLContainer static
 * methods, whose names match the descriptor FunctionName values. Each method hands its arguments
 * to a new SteamCalculatorEngine and returns either the double result or Excel's #VALUE! error.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.ComponentModel;
using ADDMSO = AddinExpress.MSO;
using ZalneRio;
using Excel = Microsoft.Office.Interop.Excel;

namespace SteamCalculator
{
    /// <summary>
    /// The ComVisible attribute exposes the module to COM, which the static register and unregister
    /// hooks below rely on when the assembly is registered.
    /// </summary>
    [ComVisible(true)]
    public class TrialXLLModule : ADDMSO.ADXXLLModule
    {
        /// <summary>
        /// A single category named "Steam Calculator" that groups all three function descriptors in
        /// Excel's function wizard.
        /// </summary>
        private ADDMSO.ADXExcelFunctionCategory adxCatSteamCalculator;
        private ADDMSO.ADXExcelFunctionDescriptor fctSCPX;
        private ADDMSO.ADXExcelFunctionDescriptor fctSCPS;
        private ADDMSO.ADXExcelFunctionDescriptor fctSCPH;
        /// <summary>
        /// Parameter descriptors are positional: the order they are added to each function in
        /// InitializeComponent must match the C# parameter order of the matching XLLContainer
        /// method, which is pressure, the second property, outputCode, then umSystem.
        /// </summary>
        private ADDMSO.ADXExcelParameterDescriptor parSCPXPressure;
        private ADDMSO.ADXExcelParameterDescriptor parSCPXQuality;
        private ADDMSO.ADXExcelParameterDescriptor parSCPXOutputCode;
        private ADDMSO.ADXExcelParameterDescriptor parSCPXUmSystem;
        private ADDMSO.ADXExcelParameterDescriptor parSCPSPressure;
        private ADDMSO.ADXExcelParameterDescriptor parSCPSEntropy;
        private ADDMSO.ADXExcelParameterDescriptor parSCPSOutputCode;
        private ADDMSO.ADXExcelParameterDescriptor parSCPSUmSystem;
        private ADDMSO.ADXExcelParameterDescriptor parSCPHPressure;
        private ADDMSO.ADXExcelParameterDescriptor parSCPHEnthalpy;
        private ADDMSO.ADXExcelParameterDescriptor parSCPHOutputCode;
        private ADDMSO.ADXExcelParameterDescriptor parSCPHUmSystem;

        /// <summary>
        /// Owns every category, function and parameter descriptor created in InitializeComponent,
        /// and GetContainer hands it to the base class.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public TrialXLLModule()
        {
            // This must run before InitDescriptions, because that method sets properties on these
            // descriptor fields and they stay null until this call creates them.
            InitializeComponent();

            // Here you can also initialize descriptions of Excel function categories, functions and/or parameters
            InitDescriptions();
        }

        #region External Customization
        // Please keep this method while using the IDE customization features
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.adxCatSteamCalculator = new ADDMSO.ADXExcelFunctionCategory(this.components);
            this.fctSCPX = new ADDMSO.ADXExcelFunctionDescriptor(this.components);
            this.parSCPXPressure = new ADDMSO.ADXExcelParameterDescriptor(this.components);
            this.parSCPXQuality = new ADDMSO.ADXExcelParameterDescriptor(this.components);
            this.parSCPXOutputCode = new ADDMSO.ADXExcelParameterDescriptor(this.components);
            this.parSCPXUmSystem = new ADDMSO.ADXExcelParameterDescriptor(this.components);
            this.fctSCPS = new ADDMSO.ADXExcelFunctionDescriptor(this.components);
            this.parSCPSPressure = new ADDMSO.ADXExcelParameterDescriptor(this.components);
            this.parSCPSEntropy = new ADDMSO.ADXExcelParameterDescriptor(this.components);
            this.parSCPSOutputCode = new ADDMSO.ADXExcelParameterDescriptor(this.components);
            this.parSCPSUmSystem = new ADDMSO.ADXExcelParameterDescriptor(this.components);
            this.fctSCPH = new ADDMSO.ADXExcelFunctionDescriptor(this.components);
            this.parSCPHPressure = new ADDMSO.ADXExcelParameterDescriptor(this.components);
            this.parSCPHEnthalpy = new ADDMSO.ADXExcelParameterDescriptor(this.components);
            this.parSCPHOutputCode = new ADDMSO.ADXExcelParameterDescriptor(this.components);
            this.parSCPHUmSystem = new ADDMSO.ADXExcelParameterDescriptor(this.components);
            // 
            // adxCatSteamCalculator
            // 
            this.adxCatSteamCalculator.CategoryName = "Steam Calculator";
            this.adxCatSteamCalculator.FunctionDescriptors.Add(this.fctSCPX);
            this.adxCatSteamCalculator.FunctionDescriptors.Add(this.fctSCPS);
            this.adxCatSteamCalculator.FunctionDescriptors.Add(this.fctSCPH);
            // 
            // fctSCPX
            // 
            this.fctSCPX.FunctionName = "SCPX";
            this.fctSCPX.ParameterDescriptors.Add(this.parSCPXPressure);
            this.fctSCPX.ParameterDescriptors.Add(this.parSCPXQuality);
            this.fctSCPX.ParameterDescriptors.Add(this.parSCPXOutputCode);
            this.fctSCPX.ParameterDescriptors.Add(this.parSCPXUmSystem);
            // 
            // parSCPXPressure
            // 
            this.parSCPXPressure.ParameterName = "pressure";
            // 
            // parSCPXQuality
            // 
            this.parSCPXQuality.ParameterName = "quality";
            // 
            // parSCPXOutputCode
            // 
            this.parSCPXOutputCode.ParameterName = "outputCode";
            // 
            // parSCPXUmSystem
            // 
            this.parSCPXUmSystem.ParameterName = "umSystem";
            // 
            // fctSCPS
            // 
            this.fctSCPS.FunctionName = "SCPS";
            this.fctSCPS.ParameterDescriptors.Add(this.parSCPSPressure);
            this.fctSCPS.ParameterDescriptors.Add(this.parSCPSEntropy);
            this.fctSCPS.ParameterDescriptors.Add(this.parSCPSOutputCode);
            this.fctSCPS.ParameterDescriptors.Add(this.parSCPSUmSystem);
            // 
            // parSCPSPressure
            // 
            this.parSCPSPressure.ParameterName = "pressure";
            // 
            // parSCPSEntropy
            // 
            this.parSCPSEntropy.ParameterName = "entropy";
            // 
            // parSCPSOutputCode
            // 
            this.parSCPSOutputCode.ParameterName = "outputCode";
            // 
            // parSCPSUmSystem
            // 
            this.parSCPSUmSystem.ParameterName = "umSystem";
            // 
            // fctSCPH
            // 
            this.fctSCPH.FunctionName = "SCPH";
            this.fctSCPH.ParameterDescriptors.Add(this.parSCPHPressure);
            this.fctSCPH.ParameterDescriptors.Add(this.parSCPHEnthalpy);
            this.fctSCPH.ParameterDescriptors.Add(this.parSCPHOutputCode);
            this.fctSCPH.ParameterDescriptors.Add(this.parSCPHUmSystem);
            // 
            // parSCPHPressure
            // 
            this.parSCPHPressure.ParameterName = "pressure";
            // 
            // parSCPHEnthalpy
            // 
            this.parSCPHEnthalpy.ParameterName = "enthalpy";
            // 
            // parSCPHOutputCode
            // 
            this.parSCPHOutputCode.ParameterName = "outputCode";
            // 
            // parSCPHUmSystem
            // 
            this.parSCPHUmSystem.ParameterName = "umSystem";
            this.AddinName = "Steam Calculator";
            this.DisplayAlerts = false;
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required for automatic "Excel function" and "Excel function parameter" descriptions update
        /// It may be used to find any add-in's Excel functions registered on the current computer
        /// </summary>
        /// <returns> The object that contains all objects that could get automatic description updates</returns>
        public override System.ComponentModel.IContainer GetContainer()
        {
            // Creates the container lazily, so GetContainer never returns null even if it is
            // called before InitializeComponent has run.
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }
        #endregion

        #region Registration and Automation Generated Code
        // You shouldn't call any ADX-related or your Excel-related code inside functions below (if you want to use the "Register for COM Interop" feature)
        [ComRegisterFunction()]
        public static void RegisterXLL(Type t)
        {
            // Delegates COM registration entirely to the base class, as the region comment
            // requires.
            ADDMSO.ADXXLLModule.RegisterXLLInternal(t);
        }

        [ComUnregisterFunction()]
        public static void UnregisterXLL(Type t)
        {
            ADDMSO.ADXXLLModule.UnregisterXLLInternal(t);
        }
        #endregion
        #region Initialize descriptions
        /// <summary>
        /// Adds tooltip text and help topic ids to descriptors that already exist. Each HelpTopicId
        /// is the help file path followed by "!" and a topic number, for example the path plus
        /// "!1100" for SCPH.
        /// </summary>
        private void InitDescriptions()
        {
            this.fctSCPH.Description = "Calculates steam properties at the specified pressure and enthaply.\nReturns #Value error if the parameters values are invalid.";
            this.parSCPHPressure.Description = "is the Pressure in kPa for Metric units system or psia for English units system." +
                "Acceptable values between 0.611657 kPa and 100000 kPa.";
            this.fctSCPH.HelpTopicId = SteamCalculator.UI.Globals.HelpFilePath + "!1100";
            this.parSCPHEnthalpy.Description = "is the Enthalpy in kJ/kg for Metric units system or Btu/lb for English units system." +
                "Acceptable values between -0.04159 kJ/kg and 4500 kJ/kg.";
            this.parSCPHOutputCode.Description = "is the parameter which specifies the property to be calculated.\nSee the Output Codes table in the documentation.";
            this.parSCPHUmSystem.Description = "is the units system.\n0=Metric units system, 1=English units system";
            this.fctSCPS.Description = "Calculates steam properties at the specified pressure and entropy.\nReturns #Value error if the parameters values are invalid.";
            this.fctSCPS.HelpTopicId = SteamCalculator.UI.Globals.HelpFilePath + "!1200";
            this.parSCPSPressure.Description = "is the Pressure in kPa for Metric units system or psia for English units system." +
                "Acceptable values between 0.611657 kPa and 100000 kPa.";
            this.parSCPSEntropy.Description = "is the Entropy in kJ/kg/C for Metric units system or Btu/lb/F for English units system." +
                "Acceptable values between -1.5455E-04 kJ/kg/C and 12 kJ/kg/C.";
            this.parSCPSOutputCode.Description = "is the parameter which specifies the property to be calculated.\nSee the Output Codes table in the documentation.";
            this.parSCPSUmSystem.Description = "is the units system.\n0=Metric units system, 1=English units system";
            this.fctSCPX.Description = "Calculates saturated steam properties at the specified pressure and steam quality.\nReturns #Value error if the parameters values are invalid.";
            this.fctSCPX.HelpTopicId = SteamCalculator.UI.Globals.HelpFilePath + "!1300";
            this.parSCPXPressure.Description = "is the Pressure in kPa for Metric units system or psia for English units system." +
                "Acceptable values between 0.611657 kPa and 100000 kPa.";
            this.parSCPXQuality.Description = "is the steam quality.\nAcceptable values between 0 and 1.";
            this.parSCPXOutputCode.Description = "is the parameter which specifies the property to be calculated.\nSee the Output Codes table in the documentation.";
            this.parSCPXUmSystem.Description = "is the units system.\n0=Metric units system, 1=English units system";
        }
        #endregion


        /// <summary>
        /// Holds the static methods Excel actually calls, one for each registered function name.
        /// </summary>
        internal static class XLLContainer
        {
            /// <summary>
            /// Returns null when the current XLL instance is not a TrialXLLModule.
            /// </summary>
            internal static TrialXLLModule Module
            {
                get { return ADDMSO.ADXXLLModule.CurrentInstance as TrialXLLModule; }
            }

            public static object SCPH(double pressure, double enthalpy, int outputCode, int umSystem)
            {
                // A new engine is created on every call, so no state carries over from one cell's
                // calculation to another's.
                ZalneRio.SteamCalculatorEngine sce = new ZalneRio.SteamCalculatorEngine();

                try
                {
                    // The integer output code is cast straight to OutputCodes, so which property
                    // is returned depends entirely on that enum's numeric values.
                    double x = sce.SCPH(pressure, enthalpy, (OutputCodes)outputCode, umSystem);
                    // A NaN result counts as invalid input and drops through to the #VALUE! return
                    // rather than reaching the cell as a number.
                    if (!Double.IsNaN(x))
                    {
                        return x;
                    }
                }
                catch
                {
                }
                
                // Reached when the engine returns NaN or throws any exception; the empty catch
                // turns every failure into a #VALUE! cell instead of letting the exception reach
                // Excel.
                return ADDMSO.ADXExcelError.xlErrValue;
            }

            /// <summary>
            /// Same flow as SCPH, but with entropy as the second property: a NaN result or an
            /// exception gives #VALUE!.
            /// </summary>
            public static object SCPS(double pressure, double entropy, int outputCode, int umSystem)
            {
                SteamCalculatorEngine sce = new SteamCalculatorEngine();

                try
                {
                    double x = sce.SCPS(pressure, entropy, (OutputCodes)outputCode, umSystem);
                    if (!Double.IsNaN(x))
                    {
                        return x;
                    }
                }
                catch
                {
                }
                
                return ADDMSO.ADXExcelError.xlErrValue;
            }

            /// <summary>
            /// Same flow again, with steam quality as the second property, which the parameter
            /// description gives as 0 to 1.
            /// </summary>
            public static object SCPX(double pressure, double quality, int outputCode, int umSystem)
            {
                SteamCalculatorEngine sce = new SteamCalculatorEngine();

                try
                {
                    double x = sce.SCPX(pressure, quality, (OutputCodes)outputCode, umSystem);
                    if (!Double.IsNaN(x))
                    {
                        return x;
                    }
                }
                catch
                {
                }
                
                return ADDMSO.ADXExcelError.xlErrValue;
            }

            
        }

        /// <summary>
        /// Gives the host as an Excel application object, or null when HostApplication is not an
        /// Excel._Application.
        /// </summary>
        public Excel._Application ExcelApp => HostApplication as Excel._Application;
    }
}
