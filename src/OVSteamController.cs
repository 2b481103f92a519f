using UnityEngine;
using Steamworks;

public class OVSteamController : MonoBehaviour {

	/// <summary>
	/// Steam names each achievement by the digits of its id, 0 to 314.
	/// </summary>
	public void UnlockAchievement(int id) {
		SteamUserStats.SetAchievement(id.ToString());
		SteamUserStats.StoreStats();
	}
}
