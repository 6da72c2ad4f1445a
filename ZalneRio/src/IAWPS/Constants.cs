namespace ZalneRio.IAWPS
{
    static class Constants
    {
        /// <summary>
        /// the specific gas constant – based on IAPWS-IF97 value
        /// </summary>
        public const double R = 0.461526;
        /// <summary>
        /// the critical temperature
        /// </summary>
        public const double Tc = 647.096;
        /// <summary>
        /// the critical pressure
        /// </summary>
        public const double Pc = 22.064;
        /// <summary>
        /// the critical density
        /// </summary>
        public const double ROc = 322;
        /// <summary>
        /// the critical specific entropy
        /// </summary>
        public const double Sc = 4.41202148223476;
        /// <summary>
        /// the triple-point pressure 
        /// </summary>
        public const double Pt = 0.000611657;  // Mpa
        /// <summary>
        /// triple-point temperature
        /// </summary>
        public const double Tt = 273.16;
        /// <summary>
        /// triple-point enthalpy
        /// </summary>
        public const double Ht = 0.000611783;
    }
}
