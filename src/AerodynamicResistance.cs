using UnityEngine;

public class AerodynamicResistance : MonoBehaviour 
    {
	// Cx - Drag Coefficient
	// A - Frontal area of your vehicle in square meters, W*H, Wheight*Height
	// Typical Cx and A values from Wikipedia: http://en.wikipedia.org/wiki/Automobile_drag_coefficient
	// Volkswagen Golf Mk2 : Looks like 0.34 Cx, Unknown A
	/*
	Cd of a Ferrari Testarossa: 0.36
Cd of a conventional Ford focus hatchback: 0.32
Cd of a Mazda Miata with wood doors or cloth top: 0.36
Cd of a generic 1950s American convertible: 0.7-0.8, (the higher value if fitted with a soft top and side-screens)
Cd of the Bristol 603: 0.29
Cd of Space Shuttle Orbiter: 0.84
Cd of a Semi (Semi-trailer truck): 0.96-1.02
	*/
	public float Cx = 0.30f;
	public float Area = 1.858f;
	
	public float dragForce;
	
	Rigidbody body;
	CarDynamics cardynamics;
	
	// Use this for initialization
	void Start () {
		body = rigidbody;
		cardynamics = GetComponent<CarDynamics>();	
	}
	
	/// <summary>
	/// Below a squared speed of 0.001 the drag is set to zero instead of computed.
	/// </summary>
	void FixedUpdate()
	{
		// Drag = 0.5 * Cd * A(m^2) * AirDensity * v^2
		// Cd = Drag Coefficient
		// A = Model cross-sectional area( W*H )
		// AirDensity = you can get it from Car Dynamic component
		// v = speed, m/s
		
		if(body.velocity.sqrMagnitude <= 0.001f)
			dragForce = 0f;
		else
			dragForce = 0.5f * Cx * Area * cardynamics.airDensity * body.velocity.sqrMagnitude;
		
		// The force opposes the direction of travel. With Cx 0.30, area 1.858 and air density 1.2,
		// a speed of 30 m/s gives about 301 N.
		body.AddForce(-dragForce * body.velocity.normalized);
	}
}
