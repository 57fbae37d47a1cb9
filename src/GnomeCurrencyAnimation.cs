/*
 * Floats the object up to a random peak, rises 0.5 units more, then destroys it; Start fixes the
 * points and Update walks them in order.
 */
using UnityEngine;

public class GnomeCurrencyAnimation : MonoBehaviour {	

	Vector3 startPosition;
	Vector3 peakPosition;
	Vector3 endPosition;
	float riseProgress;
	float driftProgress;
	// Use this for initialization
	void Start () 
	{
		riseProgress = 0;
		driftProgress = 0;
		startPosition = gameObject.transform.position;
		// Peak is 1.75 to 2.5 above start and up to 1 sideways, with z forced to 0.
		peakPosition = new Vector3(gameObject.transform.position.x + Random.Range (-1f, 1f), gameObject.transform.position.y + Random.Range(0.75f, 1.5f) + 1, 0);
		endPosition = new Vector3(peakPosition.x, peakPosition.y + 0.5f, 0);
	}

	// Update is called once per frame
	void Update () 
	{
		if(riseProgress < 1)
		{
			// Dividing by distance keeps speed at 1.5 units per second whatever the gap.
			riseProgress += Time.deltaTime / Vector3.Distance(peakPosition, startPosition) * 1.5f;
			gameObject.transform.position = Vector3.Lerp(startPosition, peakPosition, riseProgress);
		}
		else
		{
			// The 0.5 drift therefore lasts about a third of a second.
			driftProgress += Time.deltaTime / Vector3.Distance(peakPosition, endPosition) * 1.5f;
			gameObject.transform.position = Vector3.Lerp(peakPosition, endPosition, driftProgress);
			if(driftProgress>1)
			{
				Destroy(gameObject);
			}
		}	
	}
}
