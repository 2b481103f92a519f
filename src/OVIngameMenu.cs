/*
 * Holds the in-game menu's three labels and next-level button; no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class OVIngameMenu : MonoBehaviour {

	public Text inGameAchievementsLabel;
	public Text levelNameNameLabel;
	public Text levelNameNumberLabel;
	public Button nextLevelButton;
}
