/*
 * Each physics step sets opposite suspension forces on the two wheels, proportional to their
 * compression difference times coefficient.
 */
using UnityEngine;

public class AntiRollBar : MonoBehaviour {

	public Wheel wheel1;
	public Wheel wheel2;

	public float coefficient = 10000f;

	void FixedUpdate() {
		float force = (wheel1.compression - wheel2.compression) * coefficient;
		wheel1.suspensionForceInput = force;
		wheel2.suspensionForceInput = -force;
	}

}
