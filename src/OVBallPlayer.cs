using UnityEngine;

public class OVBallPlayer : MonoBehaviour {

	public bool isDead;
	public GameObject currentLevel;

	int achievements;

	/// <summary>
	/// The count of achievements collected in the running stage starts again at 0.
	/// </summary>
	public void resetAchievements() {
		achievements = 0;
	}
}
