/*
 * Holds one car's mutable data, with two checks that read its state value and its moving-away
 * flag.
 */
using UnityEngine;

public class ParkingCarData {
    public int id;

    public int typeId;

    public string parkingSpotId;

    public ParkingCarState state;

    public float sellingTime;

    public long price;
    public int idealPoints;

    public int sortingOrder;

    public ParkingCarRotateDirection rotateDirection;
    public bool isMovingAway;

    public bool WasParked() {
        return state == ParkingCarState.Parked;
    }

    public bool WasEnteringParking() {
        // default(ParkingCarState) is the enum's zero value, so a newly created car counts as
        // entering until isMovingAway is set.
        return (state == default(ParkingCarState) || state == ParkingCarState.Ready || state == ParkingCarState.Moving) && isMovingAway == false;
    }
}
