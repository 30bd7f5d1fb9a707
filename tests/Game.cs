using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game {
	public static StringWriter output;

	// Starts the game as the example does, from cleared prefs and a fresh title scene, then runs the example's commands.
	public static void Play (params string[] commands) {
		foreach(GameObject g in Engine.objects.ToArray()) Object.Destroy(g);
		PlayerPrefs.DeleteAll();
		output = new StringWriter();
		System.Console.SetOut(output);
		Program.Register();
		Application.LoadLevel("title");
		Run(commands);
	}

	// Taps the title screen, so the round's scene is built and waits for its first frame.
	public static void Round (params string[] commands) {
		Play("touch 400 240 Ended", "run 1");
		Run(commands);
	}

	public static void Run (params string[] commands) {
		foreach(string c in commands) Program.Run(c);
	}

	public static T Find<T> () where T : class => Object.FindObjectOfType(typeof(T)) as T;
}
