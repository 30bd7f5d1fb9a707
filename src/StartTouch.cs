/*
 * Drives the title screen. On start it plays the text animation, caches a Chartboost interstitial,
 * activates Google Play Games, signs in and starts the ads wrapper. A single finished touch on the
 * background shows a loading indicator and loads factory3.
 */
using UnityEngine;
using ChartboostSDK;
using GooglePlayGames;

public class StartTouch : MonoBehaviour {
	
	public GUITexture background;
	public GUIText text;
	GoogleAdsTest googleads;
	// Use this for initialization
	
	void Awake() {
	googleads = FindObjectOfType(typeof(GoogleAdsTest)) as GoogleAdsTest;
	}

	void Start () {
	text.animation.Play();
		Chartboost.cacheInterstitial(CBLocation.HomeScreen);

GooglePlayGames.PlayGamesPlatform.Activate();
Social.localUser.Authenticate((bool success) => {
        });
		googleads.Adstart();
		
	 
	}
	
	// Update is called once per frame
	void Update () {
	
	if(Input.touchCount == 1){
	Touch first = Input.touches[0];
	if(first.phase == TouchPhase.Ended && background.HitTest(first.position)){
		text.text = "Loading...";
			Handheld.StartActivityIndicator();
			Application.LoadLevel("factory3");
		}
	}
	}
}
