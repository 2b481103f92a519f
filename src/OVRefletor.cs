/*
 * Holds the current state, UpLeft or UpRight, as a public field.
 */
using UnityEngine;

public class OVRefletor : MonoBehaviour {
	public enum ReflektorState {UpLeft, UpRight};
	public ReflektorState currentState;
}
