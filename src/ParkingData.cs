/*
 * Holds the state of one parking area: its level, spot count, upgrade timing and its parked cars.
 */
using System.Collections.Generic;

public class ParkingData 
{
    public int level;
    public int parkingSpotsNumber = 8;
    public float upgradingTimePassed;
    public float upgradingTimeInSeconds;
    public bool upgradingInProgress;

    public List<ParkingCarData> parkingCars = new List<ParkingCarData>();
    public int numberOfCreatedCars;
}
