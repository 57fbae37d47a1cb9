using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This single instance helps to run coroutines from the outside world.
/// </summary>
public class Invoker : Singleton<Invoker>
{
	private void Start()
	{
		// Survives scene loads so pending delayed calls are not stopped.
		DontDestroyOnLoad(gameObject);
	}

	// Invokes the given method after delay
	public void ShowMethodAfterDelay(System.Action method, float delay)
	{
		StartCoroutine(ShowMethodAfterDelayCoroutine(method, delay));
	}

	private IEnumerator ShowMethodAfterDelayCoroutine(System.Action method, float delay)
	{
		// Waits in scaled time, so setting Time.timeScale to zero holds back pending calls.
		yield return new WaitForSeconds(delay);
		if (method != null)
		{
			method();
		}
	}
} // public class Invoker : Singleton<Invoker>
