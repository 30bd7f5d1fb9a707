using UnityEngine;

public class CarSpawner : MonoBehaviour {
	public GameObject carprefab;
	public GameObject car;
	public int countdown = 60;
	RoundOver roundover;

	void Awake () {
		car = Instantiate(carprefab) as GameObject;
	}

	void Start () {
		roundover = FindObjectOfType(typeof(RoundOver)) as RoundOver;
		InvokeRepeating("Countdown", 1, 1);
	}

	void Countdown () {
		if(countdown > 0){
			countdown = countdown - 1;
		}
	}

	void Update () {
		// The scene runs this after ScoreListener and RoundOver, so the round ends on the final score.
		if(countdown == 0 && roundover.over == false){
			roundover.Round_Over();
		}
	}
}
