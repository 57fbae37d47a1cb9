/*
 * Moves parking cars one step at a time, either toward their assigned parking spot or toward the
 * away waypoint. MoveParkingCar checks that the car is ready and that its target is free, then
 * sets and starts the move. After a successful move, MoveWaitingCars retries every car in priority
 * order. When a target cannot accept a car, a coroutine keeps retrying waiting cars at short
 * intervals until a deadline, and each new blocked attempt pushes that deadline back.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ParkingDriver : Singleton<ParkingDriver>
{
    public Waypoint awayWaypoint;
    public Waypoint undergroundParkingSpot;
    public List<Waypoint> parkingSpots;
    public const double waitingTimeWhenNextCarCanArrive = 0.1;
    private const float randomValueForCarSpawn = 60f;
    private System.DateTime nextTimeForCarSpawn;

    internal Waypoint GetParkingSpotByNumber(int N)
    {
        if (N == Parking.undergroundParkingSpotNumber)
            return undergroundParkingSpot;
        // Ids are zero padded to two digits, so N = 7 looks up "parkingSpot07"; the result is null
        // if no active spot has that id.
        string id = "parkingSpot" + N.ToString().PadLeft(2, '0');
        return GetWaypointInList(parkingSpots, id);
    }

    public void MoveParkingCar(ParkingCar car, bool bTry = true)
    {
        if (!car.IsReadyToMove())
            return;

        Waypoint oldWaypoint = car.sourceWaypoint;

        Waypoint targetWaypoint = car.isMovingAway ? awayWaypoint : car.parkingSpot;
        if (!CarCanMoveToWaypoint(car, targetWaypoint))
            return;

        car.SetNextWaypoint(targetWaypoint);
        car.Move();
        // Passing false skips the cascade; MoveWaitingCars calls back with the default true, so
        // each successful move starts another pass over all cars.
        if (bTry)
            MoveWaitingCars();
    }

    private void MoveWaitingCars()
    {
        // Higher MovingPriority goes first. Ties go to the highest spot number, except for cars
        // waiting to leave, whose number is negated: spot 3 becomes -3 and sorts before spot 5's
        // -5.
        List<ParkingCar> carsInMoveOrder = Singleton<Parking>.Instance.parkingCars.OrderByDescending(c => c.MovingPriority()).ThenByDescending(c => c.GetParkingSpotNumber() * (c.state == ParkingCarState.WaitingToLeave ? -1 : 1)).ToList();
        foreach (ParkingCar car in carsInMoveOrder)
        {
            MoveParkingCar(car);
        }
    }

    private bool CarCanMoveToWaypoint(ParkingCar car, Waypoint destWaypoint)
    {
        //* see if the target waypoint has already a car on it or if the target waypoint
        //* doesn't have a next one (parking spot)
        if (destWaypoint.IsAwayWaypoint() || destWaypoint.GetParkingSpotNumber() == Parking.undergroundParkingSpotNumber)
            return true;

        if (!destWaypoint.CanCarArriveHere())
        {
            //* move the cars that can move first
            TryToMoveWaitingCarsInNearFuture();
            return false;
        }

        foreach (ParkingCar anotherParkingCar in Singleton<Parking>.Instance.parkingCars)
        {
            if (anotherParkingCar.id == car.id)
                continue;

            bool anotherCarMoving = anotherParkingCar.state == ParkingCarState.Moving;

            // A spot counts as taken if another car stands on it without moving, or is already
            // heading to it.
            if ((destWaypoint == anotherParkingCar.sourceWaypoint && !anotherCarMoving) || (anotherParkingCar.targetWaypoint == destWaypoint))
            {
                //* can't move to destWaypoint because another car is there
                return false;
            }
        }
        return true;
    }

    #region WhileRoutineTryToMoveWaitingCars

    private bool firstRoutine = false;
    private void TryToMoveWaitingCarsInNearFuture()
    {
        // Each blocked attempt resets the retry window to 60 seconds from now.
        nextTimeForCarSpawn = System.DateTime.UtcNow.AddSeconds(randomValueForCarSpawn);

        // The flag allows only one retry coroutine at a time; the coroutine sets it and clears it
        // once the window has passed.
        if (!firstRoutine)
            StartCoroutine(TryToMoveWaitingCars());
    }

    private IEnumerator TryToMoveWaitingCars()
    {
        firstRoutine = true;
        while (System.DateTime.UtcNow < nextTimeForCarSpawn)
        {
            MoveWaitingCars();
            float randomValue = 0.1f;
            // Waits 0.1 + 0.1 = 0.2 seconds between passes.
            yield return new WaitForSeconds((float)waitingTimeWhenNextCarCanArrive + randomValue);
        }

        firstRoutine = false;
    }

    #endregion

    Waypoint GetNextWaypointToParkingSpot(Waypoint parkingSpot, Waypoint targetWaypoint, bool toParkingSpot)
    {
        List<string> route = new List<string>();
        if (toParkingSpot)
            route = Singleton<RoutesTracer>.Instance.GetRouteFromInitToParkingSpot(parkingSpot);
        else
            route = Singleton<RoutesTracer>.Instance.GetRouteFromParkingSpotToAwayWaypoint(parkingSpot);
        return GetNextWaypoint(route, targetWaypoint);
    }

    Waypoint GetNextWaypoint(List<string> route, Waypoint targetWaypoint)
    {
        int currentWaypointIndex = route.FindIndex(id => id == targetWaypoint.id);
        // Returns the id that follows targetWaypoint on the route; if the id is not found,
        // FindIndex gives -1 and the first route entry is used.
        return GetWaypointByID(route[currentWaypointIndex + 1]);
    }

    Waypoint GetWaypointByID(string ID)
    {
        // Any id other than "away" is searched only in parkingSpots.
        if (ID == "away")
            return awayWaypoint;

        return GetWaypointInList(parkingSpots, ID);
    }

    Waypoint GetWaypointInList(List<Waypoint> waypoints, string ID)
    {
        foreach (Waypoint waypoint in waypoints)
        {
            // Inactive waypoints are skipped, and the first active match is returned.
            if (waypoint.gameObject.activeInHierarchy)
            {
                if (waypoint.id == ID)
                {
                    return waypoint;
                }
            }
        }
        return null;
    }
}
