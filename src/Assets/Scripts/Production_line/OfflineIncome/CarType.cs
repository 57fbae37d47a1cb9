namespace Assets.Scripts.Production_line.OfflineIncome
{
    /// <summary>
    /// The car models. The order is inferred from Car.CarTable, whose index is the car id.
    /// </summary>
    public enum CarType
    {
        Compact,
        Sedan,
        Hatchback,
        Minivan,
        Coupe,
        Combi,
        Cabriolet,
        Suv,
        Limousine,
        Offroad,
        Van,
        Lcv,
        Truck,
        Pickup,
        LargeCoupe,
        Dumper
    }
}
