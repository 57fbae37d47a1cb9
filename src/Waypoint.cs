/*
 * Scene waypoint with a string id that may be a parking spot, and helpers that give its spot
 * number and tell whether a car may arrive there again.
 */
using System;
using UnityEngine;

public class Waypoint : MonoBehaviour
{
    public string id;
    public bool isParkingSpot = false;
    public bool isUndergroundParkingSpot = false;
    public int parkingSpotNumber = 0;
    public int sortingIndex = 0;
    public DateTime lastDateTimeCarWasHere;

    public bool IsAwayWaypoint() {
        return id == "away";
    }

    /// <summary>
    /// Non-parking waypoints give -1, and underground spots all share the single number in Parking.
    /// </summary>
    public int GetParkingSpotNumber() {
        if (!this.isParkingSpot) {
            return -1;
        }
        if (this.isUndergroundParkingSpot) {
            return Parking.undergroundParkingSpotNumber;
        }
        return this.parkingSpotNumber;
    }

    public bool CanCarArriveHere() {
        // True once more than 0.1 seconds have passed since lastDateTimeCarWasHere; an unset field
        // holds DateTime.MinValue, so the answer is true.
        return (DateTime.UtcNow - this.lastDateTimeCarWasHere).TotalSeconds > 0.1;
    }
}
