namespace ZalneRio
{
	public static class UMSConverter
	{
		/// <summary>
		/// Converts pressure value for input.
		/// </summary>
		public static double PressureForInput(double val, int umSystem)
		{
			// Non-SI input is divided by psiPerKPa before scaling, so it is converted through the SI
			// unit.
			double psiPerKPa = 0.145037737730209;
			double k = 1000;

			// Division by 1000 changes the scale of the SI input; output reverses it with
			// multiplication by the same k.
			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val/k;
			else
				return val/psiPerKPa/k;
		}

		/// <summary>
		/// Converts temperature to K.
		/// </summary>
		public static double TemperatureForInput(double val, int umSystem)
		{
			// SI input is Celsius and non-SI Fahrenheit; both return kelvin. Example: 212 gives
			// (180) * 5 / 9 + 273.15 = 373.15.
			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return (val + 273.15);
			else
				return (val - 32) * 5 / 9 + 273.15;
		}

		/// <summary>
		/// Converts entropy to J/KgK.
		/// </summary>
		public static double EntropyForInput(double val, int umSystem)
		{
			// Input and output for entropy share bth, so a round trip returns the original value.
			double bth = 0.239005796093433;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val;
			else
				return val/bth;
		}

		/// <summary>
		/// Converts enthalpy to J/kg.
		/// </summary>
		public static double EnthalpyForInput(double val, int umSystem)
		{
			double bth = 0.430210432968179;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val;
			else
				return val/bth;
		}

		/// <summary>
		/// Converts internals specific energy to J/kg.
		/// </summary>
		public static double InternalEnergyForInput(double val, int umSystem)
		{
			double bth = 0.430210432968179;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val;
			else
				return val/bth;
		}

		/// <summary>
		/// Converts specific volume to m3/kg.
		/// </summary>
		public static double VolumeForInput(double val, int umSystem)
		{
			// Input divides by ro and VolumeForOutput multiplies by the same factor, keeping round
			// trips consistent.
			double ro = 16.0184633739601;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val;
			else
				return val/ro;
		}

		/// <summary>
		/// Converts pressure to ums.
		/// </summary>
		public static double PressureForOutput(double val, int umSystem)
		{
			double psiPerKPa = 0.145037737730209;
			double k = 1000;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val*k;
			else
				return val*psiPerKPa*k;
		}

		/// <summary>
		/// Converts temperature in K to ums.
		/// </summary>
		public static double TemperatureForOutput(double val, int umSystem)
		{
			// Inverse of TemperatureForInput. Example: 373.15 K gives 100 * 9 / 5 + 32 = 212.
			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return (val - 273.15);
			else
				return (val - 273.15)*9/5 + 32;
		}

		/// <summary>
		/// Converts enthalpy in J/kg to ums.
		/// </summary>
		public static double EnthalpyForOutput(double val, int umSystem)
		{
			double bth = 0.430210432968179;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val;
			else
				return val*bth;
		}

		/// <summary>
		/// Converts specific entropy in J/kgK to ums.
		/// </summary>
		public static double EntropyForOutput(double val, int umSystem)
		{
			double bth = 0.239005796093433;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val;
			else
				return val*bth;
		}

		/// <summary>
		/// Converts specific volume in m3/kg to ums.
		/// </summary>
		public static double VolumeForOutput(double val, int umSystem)
		{
			double bro = 16.0184633739601;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val;
			else
				return val*bro;
		}

		/// <summary>
		/// Converts density in kg/m3 to ums.
		/// </summary>
		public static double DensityForOutput(double val, int umSystem)
		{
			// This factor is used only for density; it is the reciprocal of the volume factor, so
			// density and volume convert inversely.
			double bro = 0.062427960576145;

			if (umSystem == (int) UnitsMeasurementSystems.SI)
				return val;
			else
				return val*bro;
		}

		/// <summary>
		/// Converts specific internal energy in J/kg to ums.
		/// </summary>
		public static double InternalEnergyForOutput(double val, int umSystem)
		{
			double bth = 0.430210432968179;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val;
			else
				return val*bth;
		}

		/// <summary>
		/// Converts specific Gibbs free energy in J/kg to ums.
		/// </summary>
		public static double GibbsFreeEnergyForOutput(double val, int umSystem)
		{
			double bth = 0.430210432968179;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val;
			else
				return val*bth;
		}

		/// <summary>
		/// Converts speific Helmholtz free energy in J/kg to ums.
		/// </summary>
		public static double HelmholtzFreeEnergyForOutput(double val, int umSystem)
		{
			double bth = 0.430210432968179;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val;
			else
				return val*bth;
		}

		/// <summary>
		/// Converts isobaric specific heat capacity in J/kgK to ums.
		/// </summary>
		public static double IsobaricHeatCapacityForOutput(double val, int umSystem)
		{
			double bth = 0.239005796093433;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val;
			else
				return val*bth;
		}

		/// <summary>
		/// Converts isochoric specific heat capacity in J/kgK to ums.
		/// </summary>
		public static double IsochoricHeatCapacityForOutput(double val, int umSystem)
		{
			double bth = 0.239005796093433;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val;
			else
				return val*bth;
		}

		/// <summary>
		/// Converts speed of sond in m/s to ums.
		/// </summary>
		public static double SpeedOfSoundForOutput(double val, int umSystem)
		{
			double c = 3.28083989501312;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val;
			else
				return val*c;
		}

		/// <summary>
		/// Converts thermal expansion coefficient in 1/K tu ums.
		/// </summary>
		public static double ThermalExpansionCoeffForOutput(double val, int umSystem)
		{
			// Factor 1 leaves this coefficient unchanged in both systems.
			double bb = 1;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val;
			else
				return val*bb;
		}

		/// <summary>
		/// Converts isothermal compressibility factor to ums.
		/// </summary>
		public static double IsothermalCompresssibilityFactorForOutput(double val, int umSystem)
		{
			double Ki = 6.89475729316836;
			double k = 1000;

			// Both systems divide by 1000; the non-SI branch also applies Ki.
			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val/k;
			else
				return val*Ki/k;
		}

		/// <summary>
		/// Converts Joule Thompson coefficient to ums.
		/// </summary>
		public static double JouleThompsonCoeffForOutput(double val, int umSystem)
		{
			double VJ = 12.410563127703;
			double k = 1000;
			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val/k;
			else
				return val*VJ/k;
		}

		/// <summary>
		/// Converts isothermal Joul Thompson coefficient to ums.
		/// </summary>
		public static double IsothermalJoulThompsonCoeffForOutput(double val, int umSystem)
		{
			double Vjt = 2.96619652030447;
			double k = 1000;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val/k;
			else
				return val*Vjt/k;
		}

		/// <summary>
		/// Converts viscosity in Pa*s to ums.
		/// </summary>
		public static double ViscosityForOutput(double val, int umSystem)
		{
			double bm = 0.002419088310502;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val;
			else
				return val*bm;
		}

		/// <summary>
		/// Converts themal conductivity in W/mK ot ums.
		/// </summary>
		public static double ThermalConductivityForOutput(double val, int umSystem)
		{
			double bk = 0.578176127471902;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val;
			else
				return val*bk;
		}

		/// <summary>
		/// Converts surface tension to ums.
		/// </summary>
		public static double SurfaceTEnsionForOutput(double val, int umSystem)
		{
			// bo is 1, so both branches give the same result.
			double bo = 1;
			double k = 1000;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val/k;
			else
				return val*bo/k;
		}

		/// <summary>
		/// Converts pressure value to selected ums.
		/// </summary>
		public static double PressureTo(double val, int umSystem)
		{
			// Unlike PressureForInput, this does not apply k; SI here means the target is SI, so a
			// non-SI value is divided by psiPerKPa.
			double psiPerKPa = 0.145037737730209;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val/psiPerKPa;
			else
				return val*psiPerKPa;
		}

		/// <summary>
		/// Converts temperature value to selected ums.
		/// </summary>
		public static double TemperatureTo(double val, int umSystem)
		{
			// Converts between Fahrenheit and Celsius without the kelvin offset; the SI branch
			// expects Fahrenheit input.
			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return (val - 32)*5/9;
			else
				return val*9/5 + 32 ;
		}

		/// <summary>
		/// Converts enthalpy value to selected ums.
		/// </summary>
		public static double EnthalpyTo(double val, int umSystem)
		{
			double bth = 0.430210432968179;

			// The SI branch divides, treating the input as non-SI; the other branch multiplies,
			// treating it as SI.
			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val/bth;
			else
				return val*bth;
		}

		/// <summary>
		/// Converts entropy value to selected ums.
		/// </summary>
		public static double EntropyTo(double val, int umSystem)
		{
			double bth = 0.239005796093433;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val/bth;
			else
				return val*bth;
		}

		/// <summary>
		/// Converts internal specific energy to selected ums.
		/// </summary>
		public static double InternalEnergyTo(double val, int umSystem)
		{
			double bth = 0.430210432968179;

			if (umSystem == (int)UnitsMeasurementSystems.SI)
				return val/bth;
			else
				return val*bth;
		}

		/// <summary>
		/// Converts specific volume to selected ums.
		/// </summary>
		public static double VolumeTo(double val, int umSystem)
		{
			double ro = 16.0184633739601;
			
			if(umSystem == (int)UnitsMeasurementSystems.SI)
				return val/ro;
			else 
				return val*ro;
		}


	}
}
