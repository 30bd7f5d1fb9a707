/*
 * On its first frame, loads the level whose name is stored in the level pref.
 */
using UnityEngine;

public class LoadScreen : MonoBehaviour {

	void Start () {
		Application.LoadLevel(PlayerPrefs.GetString("level"));
	}
}
