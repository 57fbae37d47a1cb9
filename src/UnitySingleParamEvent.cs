/*
 * A serializable one-argument UnityEvent subclass with no added members.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class UnitySingleParamEvent<T> : UnityEvent<T> {}
