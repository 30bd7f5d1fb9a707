// Plain stand-in for the Chartboost ad SDK: an interstitial is cached, then shown once as a printed line.
using System;
using System.Collections.Generic;

namespace ChartboostSDK {

public class CBLocation {
	public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
	readonly string name;
	CBLocation (string name) { this.name = name; }
	public override string ToString () => name;
}

public static class Chartboost {
	static HashSet<CBLocation> cached = new HashSet<CBLocation>();

	public static void cacheInterstitial (CBLocation location) {
		cached.Add(location);
		Console.WriteLine("Chartboost: interstitial cached at " + location);
	}

	public static bool hasInterstitial (CBLocation location) => cached.Contains(location);

	public static void showInterstitial (CBLocation location) {
		if(cached.Remove(location)) Console.WriteLine("Chartboost: interstitial shown at " + location);
	}
}

}
