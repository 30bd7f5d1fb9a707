/*
 * Holds a car's price, weight, hp and nm, plus the performance and handling scores computed from
 * them.
 */
using UnityEngine;

public class CarStats : MonoBehaviour {
	public int price;
	public float weight;
	public float hp;
	public float nm;
	public int performance;
	public int handling;
}
