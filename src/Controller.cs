/*
 * Each frame, any touch still in progress over the left button sets the throttle input to 1 on the
 * car taken at start from this object's CarSpawner.
 */
using UnityEngine;

public class Controller : MonoBehaviour {
    public GUITexture leftButton;
	public CarController carcontroller;
	public CarSpawner carspawner;
	public GameObject car;
	public MobileCarController mobilecarcontroller;

	// Use this for initialization
	void Start () {
		carspawner = GetComponent<CarSpawner>();
		car = carspawner.car;
		mobilecarcontroller = car.GetComponent<MobileCarController>();
	
	}
	
	// Update is called once per frame
	void Update () {
		int i = 0;
		while (i < Input.touchCount) {
			Touch t = Input.GetTouch(i);
			// Ended touches are skipped, and a missing button or texture skips the hit test.
			if (t.phase != TouchPhase.Ended && leftButton != null && leftButton.texture != null && leftButton.HitTest(t.position)){
				mobilecarcontroller.throttleInput = 1;
			}
			i++;
		}
	}
}
