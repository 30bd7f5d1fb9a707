/*
 * Scores drifting. Every 0.02 s Current adds points to the running chain, and every 3 s Combo
 * raises the multiplier up to 8 while drifting. Update reads slip score and speed from
 * SoundController, decides drifting, clears the chain on collision and shows the texts. When the
 * CarSpawner countdown reaches 0, it banks the chain once, pays Money and updates the level's high
 * score.
 */
using UnityEngine;

public class ScoreListener : MonoBehaviour {
	
	public GUIText overallscr;
	public GUIText overallscr_black;
	public GUIText currentscr;
	public GUIText currentscr_black;
	public GUIText kmh_;
	public GUIText kmh_black;
	public float currentscore;
	public float overall;
	public float score;
	public float kmh;
	public bool drifting;
	public bool collision;
	public bool final_add;
	public int combo = 1;
	public SoundController sc;
	public CarSpawner carspawner;
	public Transform car;
	RoundOver roundover;

	
	void Start () {
	carspawner = FindObjectOfType(typeof(CarSpawner)) as CarSpawner;
	sc = FindObjectOfType(typeof(SoundController)) as SoundController;
	roundover = FindObjectOfType(typeof(RoundOver)) as RoundOver;
	overall = sc.overallscore;
	score = sc.score;
	final_add = false;
	overallscr.text = "0";
	overallscr_black.text = "0";
	InvokeRepeating("Current", 0, 0.02f);
	InvokeRepeating("Combo", 0, 3);
	}
	
	// Combos to mulitply the score
	void Combo(){
		if(drifting){
			if (combo >= 8){
			 combo = 8;
			}
			else{
			combo = combo + 1;
			}
		}
		else{ combo = 1;}
	}

	void Overall(){
	}
	
	// Determine the current score of the player
	void Current(){
		// Update zeroes score when not drifting, so ticks with only combo above 1 add nothing. The
		// chain is banked on the first tick after Combo drops to 1.
		if (drifting | combo > 1){
			// With score 3, combo 2 and 60 km/h: 3/6 * 2 * 60/20 = 3 points per tick, 150 per
			// second.
			currentscore = currentscore + score/6 * combo * kmh/20; 
			
		}else{
		overall = overall + currentscore;
			overallscr.text = Mathf.RoundToInt(overall).ToString();
			overallscr_black.text = Mathf.RoundToInt(overall).ToString();
			currentscore = 0;
		}
		
	}

	
void RoundOver(){
	PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 200);
	PlayerPrefs.Save();
		
		}
	
	// Update is called once per frame
	void Update () {
	kmh_.text = (kmh).ToString();
	kmh_black.text = kmh_.text;
	collision = sc.collision;
	
	if(collision){
		combo = 1;
		currentscore = 0;
	}
	
	 // Keeps two decimals of the slip value.
	 score = Mathf.Round(sc.score * 100)/100;
	 kmh = Mathf.RoundToInt(sc.carController.veloKmh);
	
	Overall();
	
	 
	// Drifting needs slip above 2.5 and at least 9 km/h.
	if(score > 2.5f && kmh >= 9){
		drifting = true;
	}else{
		score = 0;
		drifting = false;}
		
		if(currentscore > 1){
			currentscr.enabled = true;
			currentscr_black.enabled = true;
			currentscr.text = Mathf.RoundToInt(currentscore).ToString() + " " + combo + "x";
			currentscr_black.text = Mathf.RoundToInt(currentscore).ToString() + " " + combo + "x";
		}else{
			currentscr.enabled = false;
			currentscr_black.enabled = false;
			currentscr.text = Mathf.RoundToInt(currentscore).ToString() + " " + combo + "x";
			currentscr_black.text = Mathf.RoundToInt(currentscore).ToString() + " " + combo + "x";}

	// final_add makes this run once. Pay is the integer tenth of the total: 12345 gives 1234.
	if(final_add == false && carspawner.countdown == 0){
		overall = overall + currentscore;
		currentscore = 0;
		final_add = true;
		PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") +(int)(overall/10));
		if(PlayerPrefs.GetInt(Application.loadedLevelName + "highscore") <= (int)overall){
		PlayerPrefs.SetInt(Application.loadedLevelName + "highscore", (int)(overall));
		}
		PlayerPrefs.Save();
		roundover.ShowAdRoundEnd();
	}
	}
}
