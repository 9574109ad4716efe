/*
 * Serializable UnityEvent with one int argument, usable as a component field.
 */
using UnityEngine.Events;

[System.Serializable]
public class UnityIntEvent : UnityEvent<int> {}
