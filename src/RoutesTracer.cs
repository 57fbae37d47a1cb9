using System.Collections.Generic;

public class RoutesTracer : Singleton<RoutesTracer>
{
	private int firstRowSize = 10;

	private int secondRowSize = 8;

	private Dictionary<int, List<string>> routesToParkingSpot;

	private Dictionary<int, List<string>> routesToAway;

	/// <summary>
	/// Maps a spot number to the last waypoint before it, e.g. spot 5 gives 5, spot 12 gives
	/// 12-9=3, spot 20 gives 20-8=12, spot 27 gives 27-16=11.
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
		List<string> value;
		int key = waypoint.GetParkingSpotNumber();
		// A cached route is returned as the same list instance every time, so changes made by a
		// caller also change later results.
		routesToParkingSpot.TryGetValue(key, out value);
		if (value != null)
		{
			return value;
		}
		list = new List<string>();
		list.Add("init");
		value = list;
		if (waypoint.id == "underground")
		{
			value.Add("underground_turn_1");
		}
		value.AddRange(new List<string> { "pass", "entrance", "waypoint00" });
		// Spots 1-18 take the waypoint19/20 branch first and then walk up from waypoint01; later
		// spots walk up from waypoint11.
		bool flag = key <= firstRowSize + secondRowSize;
		if (flag)
		{
			List<string> second = value;
			list = new List<string>();
			list.Add("waypoint19");
			list.Add("waypoint20");
			second.AddRange(list);
		}
		int num = 1;
		if (!flag)
		{
			num += firstRowSize;
		}
		for (int num2 = GetPreParkingSpotWaypoint(key), i = num; i <= num2; i++)
		{
			value.Add("waypoint" + i.ToString().PadLeft(2, '0'));
		}
		value.Add("parkingSpot" + key.ToString().PadLeft(2, '0'));
		// Add throws on a duplicate key, but this is reached only after the cache lookup missed.
		routesToParkingSpot.Add(key, value);
		return value;
	}

	/// <summary>
	/// Both caches exist only after Start has run; route requests for non-underground spots made
	/// earlier fail on a null dictionary.
	/// </summary>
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
		List<string> list;
		int num = waypoint.GetParkingSpotNumber();
		routesToAway.TryGetValue(num, out list);
		if (list != null)
		{
			return list;
		}
		list = new List<string> { "init" };
		if (waypoint.id == "underground")
		{
			list.Add("underground_turn_1");
		}
		list.AddRange(new List<string> { "parkingSpot" + num.ToString().PadLeft(2, '0') });
		bool flag = num <= firstRowSize + secondRowSize;
		int preParkingSpotWaypoint = GetPreParkingSpotWaypoint(num);
		// The walk continues from the pre-spot waypoint up to 10 for spots 1-18, or up to 18 for
		// later spots.
		for (int num2 = (flag ? firstRowSize : (firstRowSize + secondRowSize)), i = preParkingSpotWaypoint; i <= num2; i++)
		{
			list.Add("waypoint" + i.ToString().PadLeft(2, '0'));
		}
		if (flag)
		{
			list.AddRange(new string[2] { "waypoint21", "waypoint22" });
		}
		list.AddRange(new string[4] { "waypoint23", "exit", "halfway_exit", "away" });
		routesToAway.Add(num, list);
		return list;
	}
}
