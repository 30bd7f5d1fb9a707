/*
 * Runs the upgrade shop for the selected car, keeping each car's upgrade stages and tuned stats in
 * PlayerPrefs under keys made of the car index followed by a name such as "suspensionstage" or
 * "hp". Every Upgrade method calls Stage to read the current stage and SetPrefs to seed base
 * stats, then pays through Purchase. On success it writes the next stage and a scaled stat, and
 * rebuilds the car through CarInstantiate. Stage and CalculateProgress then refresh the labels and
 * bars. Purchase reports its result only through the shared canpurchase field.
 */
using UnityEngine;

public class Performance : MonoBehaviour {
public CarInstantiate carinstantiate;
public menu Menu;
public Money money;
public int stageindex;
public int price;
public GUIText stagetext;
public GUIText performanceprice;
public GUITexture performance;
public GUITexture handling;
public GUIText performance_text;
public GUIText handling_text;
public GUIText weight_text;

public float suspension_;
public float hp_;
public float weight_;

bool canpurchase = true;

	// Use this function to initialize variables
	void Start () {
	
		carinstantiate = FindObjectOfType(typeof(CarInstantiate)) as CarInstantiate;
		Menu = FindObjectOfType(typeof(menu)) as menu;
		money = FindObjectOfType(typeof(Money)) as Money;

	}
	

	// Determine the stage of upgrade
	public void Stage(){
		// The branch is picked by Menu.performancearea, so the upgrade methods get the stage of
		// whichever area is selected; an unmatched area leaves stageindex at its previous value.
		if(Menu.performancearea == "suspension"){
			stageindex = PlayerPrefs.GetInt(System.Convert.ToString(carinstantiate.index) + "suspensionstage");
		}
		else if(Menu.performancearea == "weight"){
			stageindex = PlayerPrefs.GetInt(System.Convert.ToString(carinstantiate.index) + "weightstage");
		}
		else if(Menu.performancearea == "engine"){
			stageindex = PlayerPrefs.GetInt(System.Convert.ToString(carinstantiate.index) + "enginestage");
		}
		else if(Menu.performancearea == "ecu"){
			stageindex = PlayerPrefs.GetInt(System.Convert.ToString(carinstantiate.index) + "ecustage");
		}
		
		// A missing key reads as 0, so an untouched car shows Stage 1. Price is integer division:
		// price 25005 at stageindex 1 gives 25005/10 = 2500, times 2 = 5000.
		if(stageindex == 0){
		stagetext.text = "Stage 1";
		performanceprice.text = "$" + System.Convert.ToString(carinstantiate.carprefab
		[carinstantiate.index].price/10*(stageindex + 1));
		}
		else if(stageindex == 1){
		stagetext.text = "Stage 2";
		performanceprice.text = "$" + System.Convert.ToString(carinstantiate.carprefab
		[carinstantiate.index].price/10*(stageindex + 1));
		}
		else if(stageindex == 2) {
		stagetext.text = "Stage 3";
		performanceprice.text = "$" + System.Convert.ToString(carinstantiate.carprefab
		[carinstantiate.index].price/10*(stageindex + 1));
		}
		else if(stageindex == 3) {
		// Only values 0 to 3 change the labels; any other stageindex leaves the previous text
		// showing.
		stagetext.text = "Maxed";
			performanceprice.text = string.Empty;
		}	
	}
	
	// Save the base values of the car on the hard drive
	public void SetPrefs(){
	
		// Each stat is seeded only when absent, so saved upgrades survive. Without the seed,
		// GetFloat would read 0 and the multiplications in the upgrades would stay at 0.
		if(!PlayerPrefs.HasKey(System.Convert.ToString(carinstantiate.index) + "suspension"))
		PlayerPrefs.SetFloat(System.Convert.ToString(carinstantiate.index) + "suspension", 1f);
		if(!PlayerPrefs.HasKey(System.Convert.ToString(carinstantiate.index) + "weight"))
		PlayerPrefs.SetFloat(System.Convert.ToString(carinstantiate.index) + "weight", 
		carinstantiate.carprefab[carinstantiate.index].weight);
		if(!PlayerPrefs.HasKey(System.Convert.ToString(carinstantiate.index) + "hp"))
		PlayerPrefs.SetFloat(System.Convert.ToString(carinstantiate.index) + "hp", 
		carinstantiate.carprefab[carinstantiate.index].hp);
		if(!PlayerPrefs.HasKey(System.Convert.ToString(carinstantiate.index) + "nm"))
		PlayerPrefs.SetFloat(System.Convert.ToString(carinstantiate.index) + "nm", 
		carinstantiate.carprefab[carinstantiate.index].nm);
		PlayerPrefs.Save();
	}
	
	// Calculate the new performance stats
	public void CalculateProgress(){
	
carinstantiate.CalculatePerformance();
		
performance_text.text = System.Convert.ToString(carinstantiate.carprefab
[carinstantiate.index].performance);
handling_text.text = System.Convert.ToString(carinstantiate.carprefab
[carinstantiate.index].handling);
weight_text.text = System.Convert.ToString((int)carinstantiate.carprefab
[carinstantiate.index].weight) + " kg";

// Bars scale against 8000: a performance of 4000 spans half the screen width.
performance.pixelInset = new Rect(0f, 0f, (carinstantiate.carprefab
[carinstantiate.index].performance/8000f) * Screen.width , 0f);
handling.pixelInset = new Rect(0f, 0f, (carinstantiate.carprefab
[carinstantiate.index].handling /8000f) * Screen.width , 0f);
}

void Update(){
// Copies the stored stats for the current car each frame.
suspension_ = PlayerPrefs.GetFloat(System.Convert.ToString(carinstantiate.index) + "suspension");
hp_ = PlayerPrefs.GetFloat(System.Convert.ToString(carinstantiate.index) + "hp");
weight_ = PlayerPrefs.GetFloat(System.Convert.ToString(carinstantiate.index) + "weight");
}

	public void UpgradeSuspension(){
	
 		// Stage must run first so stageindex is current before the maxed check and the price.
 		Stage();
		SetPrefs();
		
		if(stageindex <= 2){
		
		Purchase(carinstantiate.carprefab[carinstantiate.index].price/10*(stageindex + 1));
		
		// canpurchase was just set by Purchase; on false nothing is saved and the car is left as
		// it was.
		if(canpurchase){
		PlayerPrefs.SetInt(System.Convert.ToString(carinstantiate.index) + "suspensionstage", stageindex + 1);
		// Each stage multiplies by 0.82: starting at 1, three stages give 0.82, 0.6724, 0.551368.
		PlayerPrefs.SetFloat(System.Convert.ToString(carinstantiate.index) + "suspension", 0.82f * PlayerPrefs.GetFloat(
		System.Convert.ToString(carinstantiate.index) + "suspension"));
		PlayerPrefs.Save();

		Destroy(carinstantiate.car);
		carinstantiate.Instantiat();
		Stage();
		CalculateProgress();
		}		
	}
	}  
	
	public void UpgradeWeight(){

		Stage();

		SetPrefs();		
		if(stageindex <= 2){
		
		Purchase(carinstantiate.carprefab[carinstantiate.index].price/10*(stageindex + 1));
		
		if(canpurchase){
		PlayerPrefs.SetInt(System.Convert.ToString(carinstantiate.index) + "weightstage", stageindex + 1);
		// Each stage keeps 95 percent of the weight: 1200 kg becomes 1140, 1083, then 1028.85.
		PlayerPrefs.SetFloat(System.Convert.ToString(carinstantiate.index) + "weight", 0.95f * PlayerPrefs.GetFloat(
		System.Convert.ToString(carinstantiate.index) + "weight"));
		PlayerPrefs.Save();

		Destroy(carinstantiate.car);		
		carinstantiate.Instantiat();
		Stage();
		CalculateProgress();
		}		
	}
	}
	
	public void UpgradeEngine(){

		Stage();

		SetPrefs();		
		if(stageindex <= 2){
		
		Purchase(carinstantiate.carprefab[carinstantiate.index].price/10*(stageindex + 1));
		
		if(canpurchase){
		PlayerPrefs.SetInt(System.Convert.ToString(carinstantiate.index) + "enginestage", stageindex + 1);
		// Engine and ECU both scale the same hp and nm keys, so all six stages compound to about
		// 1.06^6 = 1.42 times the base.
		PlayerPrefs.SetFloat(System.Convert.ToString(carinstantiate.index) + "hp", 1.06f * PlayerPrefs.GetFloat(
		System.Convert.ToString(carinstantiate.index) + "hp"));
		PlayerPrefs.SetFloat(System.Convert.ToString(carinstantiate.index) + "nm", 1.06f * PlayerPrefs.GetFloat(
		System.Convert.ToString(carinstantiate.index) + "nm"));		
		PlayerPrefs.Save();

		Destroy(carinstantiate.car);
		carinstantiate.Instantiat();
		Stage();
		CalculateProgress();
		}		
	}
	}

	public void UpgradeEcu(){

		Stage();
		SetPrefs();		
		if(stageindex <= 2){
		
		Purchase(carinstantiate.carprefab[carinstantiate.index].price/10*(stageindex + 1));
		
		if(canpurchase){
		PlayerPrefs.SetInt(System.Convert.ToString(carinstantiate.index) + "ecustage", stageindex + 1);
		PlayerPrefs.SetFloat(System.Convert.ToString(carinstantiate.index) + "hp", 1.06f * PlayerPrefs.GetFloat(
		System.Convert.ToString(carinstantiate.index) + "hp"));
		PlayerPrefs.SetFloat(System.Convert.ToString(carinstantiate.index) + "nm", 1.06f * PlayerPrefs.GetFloat(
		System.Convert.ToString(carinstantiate.index) + "nm"));		
		PlayerPrefs.Save();
		Destroy(carinstantiate.car);
		carinstantiate.Instantiat();
		Stage();
		CalculateProgress();
		}		
	}
	}	
	
	// Purchase something
	public void Purchase(int cost){
		
		// The cost is charged only if the balance stays at zero or above: 3000 against a cost of
		// 5000 fails and leaves Money unchanged.
		if(PlayerPrefs.GetInt("Money") - cost >=0){
		PlayerPrefs.SetInt("Money",PlayerPrefs.GetInt("Money") - cost);
		PlayerPrefs.Save();
		canpurchase = true;
		money.dollar = PlayerPrefs.GetInt("Money");
		canpurchase = true;
		}
		else {
		canpurchase = false;
		}
		}

}
