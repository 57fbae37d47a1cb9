/*
 * Bundles a time value, a creation count and a subassembly list.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class SubassembliesData
{
	public float timeLeft;
	public int numberOfCreatedSubassemblies;
	/// <summary>
	/// Starts as an empty list rather than null.
	/// </summary>
	public List<SubassemblyData> subassemblies = new List<SubassemblyData>();
}
