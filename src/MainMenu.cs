using UnityEngine;

/// <summary>
/// Holds no state or logic; Start and Update have empty bodies.
/// </summary>
public class MainMenu : MonoBehaviour {




	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
