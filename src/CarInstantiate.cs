using UnityEngine;

/// <summary>
/// Builds the car at index from its prefab and works out its stats from the values stored for that index.
/// </summary>
public class CarInstantiate : MonoBehaviour {
	public CarStats[] carprefab;
	public int index;
	public GameObject car;

	void Start () {
		Instantiat();
	}

	public void Instantiat () {
		car = Instantiate(carprefab[index].gameObject) as GameObject;
		if(PlayerPrefs.HasKey(System.Convert.ToString(index) + "weight"))
		car.GetComponent<Rigidbody>().mass = PlayerPrefs.GetFloat(System.Convert.ToString(index) + "weight");
	}

	public void CalculatePerformance () {
		CarStats stats = carprefab[index];
		float suspension = 1f;
		if(PlayerPrefs.HasKey(System.Convert.ToString(index) + "weight"))
		stats.weight = PlayerPrefs.GetFloat(System.Convert.ToString(index) + "weight");
		if(PlayerPrefs.HasKey(System.Convert.ToString(index) + "hp"))
		stats.hp = PlayerPrefs.GetFloat(System.Convert.ToString(index) + "hp");
		if(PlayerPrefs.HasKey(System.Convert.ToString(index) + "nm"))
		stats.nm = PlayerPrefs.GetFloat(System.Convert.ToString(index) + "nm");
		if(PlayerPrefs.HasKey(System.Convert.ToString(index) + "suspension"))
		suspension = PlayerPrefs.GetFloat(System.Convert.ToString(index) + "suspension");
		// Scaled so that 8000 fills the bar: a 1200 kg car with 200 hp and 250 nm scores 3000.
		stats.performance = (int)((stats.hp + stats.nm) / stats.weight * 8000f);
		stats.handling = (int)(4000000f / (suspension * stats.weight));
	}
}
