namespace ZalneRio
{
    /// <summary>
    /// The unit system id that every engine function takes as umSystem: 0=Metric (SI), 1=English.
    /// </summary>
    public enum UnitsMeasurementSystems { SI = 0, English = 1 }
}
