using UnityEngine;

public class CarController : MonoBehaviour {

	/// <summary>
	/// The car's speed, kept each physics step for Damages to read.
	/// </summary>
	public static float my_speed;

	void FixedUpdate () {
		my_speed = rigidbody.velocity.magnitude;
	}

}
