// Plain stand-in for the vehicle-physics package: only the parts and values that the car's scripts read.
using UnityEngine;

public class CarDynamics : MonoBehaviour {
	public float airDensity = 1.2f;
}

public class CarController : MonoBehaviour {
	public float throttleInput;
	public float veloKmh;

	void FixedUpdate () {
		veloKmh = rigidbody.velocity.magnitude * 3.6f;
	}
}

public class MobileCarController : CarController {
}
