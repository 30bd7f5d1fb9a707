/*
 * Holds only the chosen upgrade area, which the tests set to suspension, weight, engine or ecu.
 */
using UnityEngine;

public class menu : MonoBehaviour {
	public string performancearea;
}
