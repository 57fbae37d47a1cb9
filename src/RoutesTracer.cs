/*
 * Builds and caches ordered lists of waypoint names that lead a vehicle from the start point into
 * a numbered parking spot, and from that spot out to the exit. Both route methods derive their
 * path from the spot number through GetPreParkingSpotWaypoint. They store each result by spot
 * number and return the stored list on later calls. Underground spots get fixed routes that are
 * rebuilt on each call and never stored. Start must create the dictionaries before either route
 * method runs.
 */
using System.Collections.Generic;

public class RoutesTracer : Singleton<RoutesTracer>
{
	private int firstRowSize = 10;

	private int secondRowSize = 8;

	private Dictionary<int, List<string>> routesToParkingSpot;

	private Dictionary<int, List<string>> routesToAway;

	/// <summary>
	/// Maps a spot number to the last row waypoint passed before turning in, using rows of 10 and
	/// 8: spot 12 gives 12-9=3, spot 20 gives 20-8=12, and spot 30 gives 30-16=14.
	/// </summary>
	private int GetPreParkingSpotWaypoint(int spotNumber)
	{
		if (spotNumber <= firstRowSize + secondRowSize)
		{
			return spotNumber - ((spotNumber > firstRowSize) ? (firstRowSize - 1) : 0);
		}
		return spotNumber - ((spotNumber > firstRowSize + secondRowSize * 2) ? (secondRowSize * 2) : secondRowSize);
	}

	public List<string> GetRouteFromInitToParkingSpot(Waypoint waypoint)
	{
		List<string> list;
		if (waypoint.isUndergroundParkingSpot)
		{
			list = new List<string>();
			list.Add("init");
			list.Add("underground_turn_1");
			list.Add("underground_turn_2");
			list.Add("underground_turn_2_0");
			list.Add("underground_turn_2_1");
			list.Add("underground_turn_2_2");
			list.Add("underground_turn_3");
			list.Add("underground");
			return list;
		}
		List<string> route;
		int spotNumber = waypoint.GetParkingSpotNumber();
		routesToParkingSpot.TryGetValue(spotNumber, out route);
		if (route != null)
		{
			// The cached list itself is returned, so any change a caller makes to it shows up in
			// later routes for that spot.
			return route;
		}
		list = new List<string>();
		list.Add("init");
		route = list;
		if (waypoint.id == "underground")
		{
			route.Add("underground_turn_1");
		}
		route.AddRange(new List<string> { "pass", "entrance", "waypoint00" });
		bool isInFirstTwoRows = spotNumber <= firstRowSize + secondRowSize;
		if (isInFirstTwoRows)
		{
			List<string> second = route;
			list = new List<string>();
			list.Add("waypoint19");
			list.Add("waypoint20");
			second.AddRange(list);
		}
		int firstWaypoint = 1;
		if (!isInFirstTwoRows)
		{
			firstWaypoint += firstRowSize;
		}
		// Row waypoints start at 1 for spots up to 18 and at 11 otherwise, so spot 12 gets
		// waypoint01 to waypoint03 after waypoint19 and waypoint20.
		for (int lastWaypoint = GetPreParkingSpotWaypoint(spotNumber), i = firstWaypoint; i <= lastWaypoint; i++)
		{
			route.Add("waypoint" + i.ToString().PadLeft(2, '0'));
		}
		route.Add("parkingSpot" + spotNumber.ToString().PadLeft(2, '0'));
		routesToParkingSpot.Add(spotNumber, route);
		return route;
	}

	private void Start()
	{
		routesToParkingSpot = new Dictionary<int, List<string>>();
		routesToAway = new Dictionary<int, List<string>>();
	}

	public List<string> GetRouteFromParkingSpotToAwayWaypoint(Waypoint waypoint)
	{
		if (waypoint.isUndergroundParkingSpot)
		{
			return new List<string>
			{
				"underground", "underground_turn_3", "underground_turn_4", "underground_turn_5", "underground_turn_5_1", "underground_turn_6", "underground_turn_7", "away"
			};
		}
		List<string> route;
		int spotNumber = waypoint.GetParkingSpotNumber();
		routesToAway.TryGetValue(spotNumber, out route);
		if (route != null)
		{
			return route;
		}
		route = new List<string> { "init" };
		if (waypoint.id == "underground")
		{
			route.Add("underground_turn_1");
		}
		route.AddRange(new List<string> { "parkingSpot" + spotNumber.ToString().PadLeft(2, '0') });
		bool isInFirstTwoRows = spotNumber <= firstRowSize + secondRowSize;
		int preParkingSpotWaypoint = GetPreParkingSpotWaypoint(spotNumber);
		// The way out runs from the pre-spot waypoint to the end of the row, 10 or 18, so spot 20
		// gets waypoint12 to waypoint18.
		for (int lastWaypoint = (isInFirstTwoRows ? firstRowSize : (firstRowSize + secondRowSize)), i = preParkingSpotWaypoint; i <= lastWaypoint; i++)
		{
			route.Add("waypoint" + i.ToString().PadLeft(2, '0'));
		}
		if (isInFirstTwoRows)
		{
			route.AddRange(new string[2] { "waypoint21", "waypoint22" });
		}
		route.AddRange(new string[4] { "waypoint23", "exit", "halfway_exit", "away" });
		routesToAway.Add(spotNumber, route);
		return route;
	}
}
