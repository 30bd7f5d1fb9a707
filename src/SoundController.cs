using UnityEngine;

public class SoundController : MonoBehaviour {
	public CarController carController;
	public float score;
	public float overallscore;
	public bool collision;

	void Start () {
		carController = GetComponent<CarController>();
	}

	// The score is the sideways slip: the part of the velocity across the car's forward direction.
	void FixedUpdate () {
		Vector3 velocity = rigidbody.velocity;
		score = (velocity - Vector3.Dot(velocity, transform.forward) * transform.forward).magnitude;
	}

	void OnCollisionEnter () {
		collision = true;
	}

	void OnCollisionExit () {
		collision = false;
	}
}
