/*
 * A serializable two-argument UnityEvent subclass with no added members.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class UnityDoubleParamEvent<T0,T1> : UnityEvent<T0,T1> {}
