using UnityEngine;

public class OVPlayerController : MonoBehaviour {

	public Animator animator;
	public bool isDead;
	public bool isRotating;
	public GameObject currentLevel;

	int achievements;

	/// <summary>
	/// The count of achievements collected in the running stage starts again at 0.
	/// </summary>
	public void resetAchievements() {
		achievements = 0;
	}
}
