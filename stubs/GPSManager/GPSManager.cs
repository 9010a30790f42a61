// Stand-in for the Google Play Games sign-in and leaderboard service (plain stand-in, service not rebuilt): prints each call.
using UnityEngine;

public class GPSManager : Torronor.SingletonGame<GPSManager>
{
	public void PutLevel(int world, int level) { Engine.Log("GPS PutLevel " + world + " " + level); }

	public void PutHighestScore() { Engine.Log("GPS PutHighestScore"); }

	public void AuthenticateAndShowLeaderBoard() { Engine.Log("GPS AuthenticateAndShowLeaderBoard"); }
}
