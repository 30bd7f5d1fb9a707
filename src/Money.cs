/*
 * Reads the stored Money pref once at Start and then shows it as a dollar amount every frame.
 */
using UnityEngine;

public class Money : MonoBehaviour {
	public int dollar;
	public GUIText text;

	void Start () {
		dollar = PlayerPrefs.GetInt("Money");
	}

	void Update () {
		text.text = "$" + System.Convert.ToString(dollar);
	}
}
