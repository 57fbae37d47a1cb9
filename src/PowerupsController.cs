/*
 * Keeps one live powerup of each kind (plane, gnome, kite, roe) and serves their bonus factors to
 * the rest of the game. Awake copies spawn anchors from three position containers into static
 * lists and collects the powerup components from four containers. Once the save is loaded, Prepare
 * arms one powerup per kind, at most once. After that, each "powerupHidden" event arms the next
 * powerup of the same kind, so each kind cycles on its own. Clicks are routed by type and id, and
 * a chance-and-cooldown gate controls a timed coroutine that sends a burst of planes.
 */
#define ENABLE_LOG

using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Class responsible for triggering and handling powerups.
/// </summary>
public class PowerupsController : Singleton<PowerupsController>
{
	/// <summary>
	/// Logged as a warning on every call to GetRandomTestingTimeout.
	/// </summary>
	private const string TIMEOUTS_ARE_SHORTENED_FOR_TESTING =
		"Powerups are using shortened testing show up timeouts. Be sure to change `PowerupsController.isTestingMode` to `false` before building APK.";

	/// <summary>
	/// Bounds in seconds for the float Random.Range, which can return either end.
	/// </summary>
	private const float MIN_RANDOM_TIMEOUT_FOR_TESTING = 10f;
	private const float MAX_RANDOM_TIMEOUT_FOR_TESTING = 15f;

	[SerializeField] private Transform _planePowerupsContainer = null;
	[SerializeField] private Transform _gnomePowerupsContainer = null;
	[SerializeField] private Transform _kitePowerupsContainer = null;
	[SerializeField] private Transform _roePowerupsContainer = null;

	[SerializeField] private Transform _gnomePositionsContainer = null;
	[SerializeField] private Transform _kitePositionsContainer = null;
	[SerializeField] private Transform _roePositionsContainer = null;

	[SerializeField] private List<PlanePowerup> manyPlanes = null;

	public static		bool							isTestingMode			= false;

	private readonly	List<PlanePowerup> 				_planePowerups 			= new List<PlanePowerup>();
	private readonly	List<GnomePowerup> 				_gnomePowerups 			= new List<GnomePowerup>();
	private readonly	List<KitePowerup> 				_kitePowerups 			= new List<KitePowerup>();
	private readonly	List<RoePowerup> 				_roePowerups  			= new List<RoePowerup>();

	/// <summary>
	/// These lists are static so other code can read them without the instance;
	/// FindPowerupsPositions clears them before refilling, so a second Awake does not append
	/// duplicates.
	/// </summary>
	public static readonly		List<Transform> 				gnomePositions 			= new List<Transform>();
	public static readonly		List<Transform> 				kitePositions 			= new List<Transform>();
	public static readonly		List<Transform> 				roePositions  			= new List<Transform>();

	public static								Vector2				initialPosition			= new Vector2(-10, 0);

	private const		string							countdownAnimationResourcePath	= "Countdown";
	/// <summary>
	/// Starts as default(DateTime), so the first cooldown check in CanShowManyPlanesCoroutine
	/// always sees a long gap.
	/// </summary>
	private				System.DateTime 				_lastManyPlanesDateTime;
	
	private readonly	WaitForSeconds					_delayBetweenPlanes				= new WaitForSeconds(0.1f);
	private readonly	WaitForSeconds					_delayCountdownAnimation		= new WaitForSeconds(3f);
	
	/// <summary>
	/// Cooldown in seconds between plane bursts; the chance is compared against Random.value in [0,
	/// 1].
	/// </summary>
	private const		float							MANY_PLANES_TIMEOUT				= 120f;
	private const		float							MANY_PLANES_CHANCE				= 0.25f;
	
	/// <summary>
	/// Prepare can be reached from both Start and the loading event; this flag makes the second
	/// call do nothing.
	/// </summary>
	private								bool			_isInitiated = false;

	protected PowerupsController() {} // guarantee this will be always a singleton only - can't use the constructor!
    
	void OnDisable()
	{
		EventManager.RemoveListener("quickUpgradesLoadingCompleted", Prepare);
		EventManager.RemoveListener<string>("powerupHidden", OnPowerupHidden);
		EventManager.RemoveListener<string, string>("powerupClicked", OnPowerupClicked);
	}
	
	void OnPowerupClicked(string type, string id)
	{
		var powerup = FindPowerupById(type, id);
		powerup.OnPowerupClick();
	}
	
	/// <summary>
	/// Subscriptions are paired with the removals in OnDisable, so a disabled controller receives
	/// no events.
	/// </summary>
	void OnEnable()
	{
		EventManager.AddListener("quickUpgradesLoadingCompleted", Prepare);
		EventManager.AddListener<string>("powerupHidden", OnPowerupHidden);
		EventManager.AddListener<string, string>("powerupClicked", OnPowerupClicked);
	}

	/// <summary>
	/// Covers a save that is already loaded by Start; otherwise Prepare waits for
	/// "quickUpgradesLoadingCompleted".
	/// </summary>
	private									void					Start							()
    {
        if(SaveGame.IsGameLoaded())
        Prepare();
    }

    private									void					Awake							()
    {
	    FindPowerupsPositions();
	    FindPowerups();
    }

	/// <summary>
	/// Each direct child transform of a container becomes one anchor, in hierarchy order.
	/// </summary>
	private									void					FindPowerupsPositions			()
	{
		gnomePositions.Clear();
		kitePositions.Clear();
		roePositions.Clear();
          
		foreach (Transform position in _gnomePositionsContainer)
		{
			gnomePositions.Add(position);
		}

		foreach (Transform position in _kitePositionsContainer)
		{
			kitePositions.Add(position);
		}

		foreach (Transform position in _roePositionsContainer)
		{
			roePositions.Add(position);
		}
	}
	
	/// <summary>
	/// Child order matters: PrepareNextPlanePowerup treats the last plane child as the super plane.
	/// A child without the expected component adds null, since GetComponent returns null when
	/// nothing is found.
	/// </summary>
	private									void					FindPowerups					()
	{
		foreach (Transform powerup in _planePowerupsContainer)
		{
			_planePowerups.Add(powerup.GetComponent<PlanePowerup>());
		}

		foreach (Transform powerup in _gnomePowerupsContainer)
		{
			_gnomePowerups.Add(powerup.GetComponent<GnomePowerup>());
		}

		foreach (Transform powerup in _kitePowerupsContainer)
		{
			_kitePowerups.Add(powerup.GetComponent<KitePowerup>());
		}

		foreach (Transform powerup in _roePowerupsContainer)
		{
			_roePowerups.Add(powerup.GetComponent<RoePowerup>());
		}
	}

    private									void					Prepare							()
    {
	    if (_isInitiated)
	    {
		    return;
	    }
	    _isInitiated = true;
	    
	    PrepareNextPlanePowerup();
	    PrepareNextGnomePowerup();
	    // Bonus state is prepared before its flags are read, so kite or roe arming is skipped
	    // while that bonus is running.
	    PowerupBonuses.Prepare();

	    if (!PowerupBonuses.kiteBonusIsActive)
	    {
		    PrepareNextKitePowerup();
	    }
	    if (!PowerupBonuses.roeBonusIsActive)
	    {
		    PrepareNextRoePowerup();
	    }
    }

	public static float GetRandomTestingTimeout()
	{
		Debug.LogWarning(TIMEOUTS_ARE_SHORTENED_FOR_TESTING);
		return Random.Range(MIN_RANDOM_TIMEOUT_FOR_TESTING, MAX_RANDOM_TIMEOUT_FOR_TESTING);
	}

	/// <summary>
	/// Two gates, in order: a 25% roll (Random.value 0.3 returns false), then more than 120 seconds
	/// since the last burst began.
	/// </summary>
	public bool CanShowManyPlanesCoroutine()
	{
		if (Random.value >= MANY_PLANES_CHANCE)
		{
			return false;
		}

		if ((Player.DateTimeUtcNow() - _lastManyPlanesDateTime).TotalSeconds <= MANY_PLANES_TIMEOUT)
		{
			return false;
		}

		return true;
	}
	
	/// <summary>
	/// The timestamp is set before any waiting, so the cooldown counts from the start of the burst.
	/// The coroutine waits 3 s for the countdown, then prepares each plane 0.1 s apart and calls
	/// callback last. Five planes take 3.5 s in total.
	/// </summary>
	public	System.Collections.IEnumerator ShowManyPlanes(UnityAction callback)
	{
		_lastManyPlanesDateTime = Player.DateTimeUtcNow();
		ShowPlaneCountdownAnimation();
		yield return _delayCountdownAnimation;
		foreach (var plane in manyPlanes)
		{
			plane.Prepare();
			yield return _delayBetweenPlanes;
		}
		callback();
	}

	private void ShowPlaneCountdownAnimation()
	{
		// The loaded prefab is parented under PanelManager's transform and moved to the first
		// sibling slot.
		var prefab = Resources.Load(countdownAnimationResourcePath);
		var countdownAnimation = (GameObject) Instantiate(prefab, PanelManager.Instance.transform);
		countdownAnimation.transform.SetAsFirstSibling();
	}

	/// <summary>
	/// "Plane" and "Fast plane" both rearm from the same plane list; unrecognised types are
	/// ignored, and nothing is rearmed for them.
	/// </summary>
	private void OnPowerupHidden(string type)
	{
		switch (type)
		{
			case "Plane":
				PrepareNextPlanePowerup();
				break;
			case "Fast plane":
				PrepareNextPlanePowerup();
				break;
			case "Kite":
				PrepareNextKitePowerup();
				break;
			case "Roe":
				PrepareNextRoePowerup();
				break;
			case "Gnome":
				PrepareNextGnomePowerup();
				break;
		}
	}

	/// <summary>
	/// Returns null for an unknown type or when no powerup has that id.
	/// </summary>
	private DefaultPowerup FindPowerupById(string type, string id)
	{
		switch (type)
		{
			case "Plane":
			case "Fast plane":
				return _planePowerups.FirstOrDefault(p => p.powerupId == id);
			case "Gnome":
				return _gnomePowerups.FirstOrDefault(p => p.powerupId == id);
			case "Kite":
				return _kitePowerups.FirstOrDefault(p => p.powerupId == id);
			case "Roe":
				return _roePowerups.FirstOrDefault(p => p.powerupId == id);
			default:
				return null;
		}
	}
	
	/// <summary>
	/// Example: the upgrade gives 10, so the threshold is 43. A roll of 40 picks the last plane
	/// (the super plane), and a roll of 50 picks a normal plane. The int Random.Range excludes its
	/// upper bound, so with 4 planes the normal pick is index 0 to 2 and never the super plane.
	/// </summary>
	private void PrepareNextPlanePowerup()
	{
		var luckyNumber = Random.Range(0f, 100f);

		var normalPropability = 33f;
		var upgradeBonus = Singleton<QuickUpgrades>.Instance.GetUpgrade(QuickUpgradeType.SuperPlaneChances, false, false);
		var superPlaneThreshold = normalPropability + upgradeBonus;
		var showSuperPlane = luckyNumber < superPlaneThreshold;
		
		var powerup = showSuperPlane ? _planePowerups.Last() : _planePowerups[Random.Range(0, _planePowerups.Count - 1)];
		powerup.Prepare();
	}

	private void PrepareNextGnomePowerup()
	{
		// The int Random.Range excludes Count, so every index is possible.
		var index = Random.Range(0, _gnomePowerups.Count);
		var powerup = _gnomePowerups[index];
		
		powerup.Prepare();
	}

	private void PrepareNextKitePowerup()
	{
		var index = Random.Range(0, _kitePowerups.Count);
		var powerup = _kitePowerups[index];
        	
		powerup.Prepare();
	}
	
	private void PrepareNextRoePowerup()
	{
		var index = Random.Range(0, _roePowerups.Count);
		var powerup = _roePowerups[index];
        	
		powerup.Prepare();
	}
	
	/// <summary>
	/// Static linear search through the singleton's kite list; returns the first match by id, or
	/// null.
	/// </summary>
	public static KitePowerup GetKitePowerupById(string powerupId)
	{
		var kitePowerups = Instance._kitePowerups;
		foreach (var kitePowerup in kitePowerups)
		{
			if (kitePowerup.powerupId == powerupId)
			{
				return kitePowerup;
			}
		}

		return null;
	}
	
	public static RoePowerup GetRoePowerupById(string powerupId)
	{
		var roePowerups = Instance._roePowerups;
		foreach (var roePowerup in roePowerups)
		{
			if (roePowerup.powerupId == powerupId)
			{
				return roePowerup;
			}
		}

		return null;
	}
	
	/// <summary>
	/// The result is 1 minus the distance of bonusFactor from 1. A factor of 0.8 gives 0.8, and 1.2
	/// also gives 0.8 because of Abs, so the result is never above 1.
	/// </summary>
	public float GetFasterCarsProductionFactor()
	{
		if (!RoePowerup.fasterCarsProductionPowerupIsOn)
		{
			return 1f;
		}
		
		var productionFactor = 1f; // 1 == 100%
		var bonusFactor = _roePowerups
			.FirstOrDefault(p => p.roePowerupType == RoePowerupType.FasterCarsProduction).bonusFactor;
		var result = productionFactor - Mathf.Abs(bonusFactor - 1f);
		return result;
	}
	
	public float GetFasterCarsSellingFactor()
	{
		if (!RoePowerup.fasterCarsSellingPowerupIsOn)
		{
			return 1f;
		}
		
		var productionFactor = 1f; // 1 == 100%
		var bonusFactor = _roePowerups
			.FirstOrDefault(p => p.roePowerupType == RoePowerupType.FasterCarsSelling).bonusFactor;
		var result = productionFactor - Mathf.Abs(bonusFactor - 1f);
		return result;
	}

	/// <summary>
	/// Unlike the reducing factors, this one returns the roe bonusFactor unchanged, or 1 when the
	/// powerup is off.
	/// </summary>
	public float GetMoreExpensiveCarsFactor()
	{
		if (!RoePowerup.moreExpensiveCarsPowerupIsOn)
		{
			return 1f;
		}
		
		var bonusFactor = _roePowerups
			.FirstOrDefault(p => p.roePowerupType == RoePowerupType.MoreExpensiveCars).bonusFactor;
		return bonusFactor;
	}
	
	/// <summary>
	/// Returns an additive bonus rather than a multiplier: 0 when off, and a bonusFactor of 1.5
	/// gives 0.5.
	/// </summary>
	public float GetHigherTapPowerFactor()
	{
		if (!KitePowerup.higherTapPowerPowerupIsOn)
		{
			return 0f;
		}
		
		var bonusFactor = _kitePowerups
			.FirstOrDefault(p => p.kitePowerupType == KitePowerupType.HigherTapPower).bonusFactor;
		var result = bonusFactor - 1;
		return result;
	}

	public float GetCheaperBuildingsUpgradeFactor()
	{
		if (!KitePowerup.cheaperBuildingsUpgradePowerupIsOn)
		{
			return 1f;
		}
		
		var productionFactor = 1f; // 1 == 100%
		var bonusFactor = _kitePowerups
			.FirstOrDefault(p => p.kitePowerupType == KitePowerupType.CheaperBuildingsUpgrade).bonusFactor;
		// Same formula as the faster-cars factors: a bonusFactor of 0.7 or 1.3 gives 0.7.
		var result = productionFactor - Mathf.Abs(bonusFactor - 1);
		return result;
	}
	
	public float GetCheaperRawMaterialsFactor()
	{
		if (!KitePowerup.cheaperRawMaterialsPowerupIsOn)
		{
			return 1f;
		}
		
		var productionFactor = 1f; // 1 == 100%
		var bonusFactor = _kitePowerups
			.FirstOrDefault(p => p.kitePowerupType == KitePowerupType.CheaperRawMaterials).bonusFactor;
		// Same formula again, with productionFactor (1) in place of the literal.
		var result = productionFactor - Mathf.Abs(bonusFactor - productionFactor);
		return result;
	}
}
