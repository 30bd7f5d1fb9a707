/*
 * Handles the end of a round. Start finds its collaborators, hides the results panel and preloads
 * interstitials from the Google ads wrapper and Chartboost. Round_Over swaps the game GUI for the
 * results panel, destroys the dashboard, pause menu and car, and shows score, prize (score divided
 * by 10) and best score. While the panel is active, Update waits for a tap on the continue button
 * to load the next scene.
 */
using UnityEngine;
using ChartboostSDK;

public class RoundOver : MonoBehaviour {
	
	
	public GameObject roundover;
	public GameObject gui;
	public GameObject dashboard;
	
	
	public GUIText myscore;
	public GUIText prize;
	public GUIText highestscore;
	
	public GUITexture continue_button;
	
	public float overallscore;
	
	public bool over = false;
	public bool added;
	
	public float yourprize;
	public int yourprizeint;
	public int money;
	
	public int highscore;

	public int third = 1000;
	public int second = 2000;
	public int first = 3000;
	
	public int thirdprize = 200;
	public int secondprize = 300;
	public int firstprize = 500;
	
	ScoreListener scorelistener;
	CarSpawner carspawner;
	GoogleAdsTest googleads;

	public string leaderboardid;
	
	// Use this for initialization
	void Start () {
	scorelistener = FindObjectOfType(typeof(ScoreListener)) as ScoreListener;
	carspawner = FindObjectOfType(typeof(CarSpawner)) as CarSpawner;
	googleads = FindObjectOfType(typeof(GoogleAdsTest)) as GoogleAdsTest;
	dashboard = GameObject.Find("DashBoard");
	roundover.SetActive(false);
	googleads.RequestInterstitial();
	Chartboost.cacheInterstitial(CBLocation.HomeScreen);
	}
	
	// Update is called once per frame
	void Update () {
	
	overallscore = scorelistener.overall;
	
		money = PlayerPrefs.GetInt("Money");	
	if(roundover.activeSelf){
	if(Input.touchCount == 1){
	Touch first = Input.touches[0];
		if(first.phase == TouchPhase.Ended && continue_button.HitTest(first.position)){
	// Resets time scale so the next scene runs at normal speed whatever it was set to here.
	Time.timeScale = 1f;
	PlayerPrefs.SetString("level", "factory3");
	PlayerPrefs.Save();
		Application.LoadLevel("loadscreen");
		
		}
		}
	}
	}
	
	public void AddMoney(){
	if(added == false){
	// The added flag makes this compute the prize only once.
	yourprizeint = (int)(scorelistener.overall/10f);
	added = true;
	}
	}
	
	// Show an ad in the round over screen
	public void ShowAdRoundEnd(){
	// Chartboost is used when its ad is cached; otherwise the Google interstitial is shown.
	if(Chartboost.hasInterstitial(CBLocation.HomeScreen)){
					            Chartboost.showInterstitial(CBLocation.HomeScreen);
					            
					    }
					    else{
	googleads.ShowInterstitial();
		}
		}
	
	public void Round_Over(){

	over = true;
	gui.SetActive(false);
	roundover.SetActive(true);
	Destroy(dashboard);
	Destroy(GameObject.Find("Pause Menu"));	
	yourprizeint = (int)(overallscore/10f);
	myscore.text = Mathf.RoundToInt(overallscore).ToString();
	prize.text = "$" + yourprizeint.ToString();
	
	// Only displays the higher value: stored 5000 with score 4200 shows 5000, score 6100 shows
	// 6100.
	if(PlayerPrefs.GetInt(Application.loadedLevelName + "highscore") >= overallscore){
		highestscore.text = System.Convert.ToString(PlayerPrefs.GetInt(Application.loadedLevelName + "highscore"));
	}else{
	highestscore.text = System.Convert.ToString((int)overallscore);
	}
	Destroy(carspawner.car);

	Social.ReportScore(PlayerPrefs.GetInt(Application.loadedLevelName + "highscore"), leaderboardid, success => {});
	
	ShowAdRoundEnd();
	}
}
