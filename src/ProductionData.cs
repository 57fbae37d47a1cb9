/*
 * Serializable production state: the car being built, all cars, developed car ids (0 at start) and
 * development end times.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ProductionData {
    public int currentlyManufacturedCarId;
    public List<CarInformation> cars = new List<CarInformation>();
    public List<int> developedCars = new List<int>() {0};
    public Dictionary<int, DateTime> endOfDevelopment = new Dictionary<int, DateTime>();
}
