namespace Assets.Scripts.Production_line.OfflineIncome
{
    /// <summary>
    /// The keys of a car's entry in Car.CarTable. Taps is 0: the production panel skips the
    /// feature whose key is 0 when it lists the resources.
    /// </summary>
    public enum CarParams
    {
        Taps,
        FirstResource,
        SecondResource,
        ThirdResource,
        FourthResource,
        FifthResource
    }
}
