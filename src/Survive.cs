using UnityEngine;

public class Survive : MonoBehaviour {

	// Use this for initialization
	void Start () {
			// Keeps this object alive through later scene loads.
			DontDestroyOnLoad(this);
	}
	

}
