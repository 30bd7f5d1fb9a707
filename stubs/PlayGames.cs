// Plain stand-in for the Play Games plug-in: activation is printed; sign-in and the leaderboard are UnityEngine.Social's stand-in.
namespace GooglePlayGames {

public class PlayGamesPlatform {
	public static void Activate () => System.Console.WriteLine("Play Games activated");
}

}
