/*
 * Describes one physical quantity: its numeric code, its name, its unit labels for the metric and
 * English systems and its valid input range in each system.
 */
namespace SteamCalculator.UI
{
    public class Parameter
    {
        /// <summary>
        /// -1 marks a Parameter whose code was never set; Globals assigns codes from 0 upward.
        /// </summary>
        public int Code = -1;
        public string Name = "";
        /// <summary>
        /// The default limits span every double, so a quantity given no limits accepts any value.
        /// </summary>
        public double MinValidMetric = double.MinValue;
        public double MaxValidMetric = double.MaxValue;
        public double MinValidEnglish = double.MinValue;
        public double MaxValidEnglish = double.MaxValue;
        public string UMMetric = "";
        public string UMEnglish = "";

        public Parameter()
        {
        }

        public Parameter(int code, string name, double minValidMetric, double maxValidMetric,
            double minValidEnglish, double maxValidEnglish, string umMetric, string umEnglish)
        {
            Code = code;
            Name = name;
            MinValidMetric = minValidMetric;
            MaxValidMetric = maxValidMetric;
            MinValidEnglish = minValidEnglish;
            MaxValidEnglish = maxValidEnglish;
            UMMetric = umMetric;
            UMEnglish = umEnglish;
        }

        /// <summary>
        /// Returns a new instance with equal field values, so changing the copy leaves the original
        /// untouched, for example a shared Globals entry.
        /// </summary>
        public Parameter Copy()
        {
            Parameter p = new Parameter(
                this.Code, this.Name,
                this.MinValidMetric, this.MaxValidMetric,
                this.MinValidEnglish, this.MaxValidEnglish,
                this.UMMetric, this.UMEnglish);

            return p;
        }
    }
}
