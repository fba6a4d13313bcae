using UnityEngine;

/// <summary>
/// A wheel of the car: how far its suspension is compressed, and the extra suspension force that
/// AntiRollBar asks of it.
/// </summary>
public class Wheel : MonoBehaviour {

	public float compression;
	public float suspensionForceInput;

}
