/*
 * Marks an object as an activator or receiver, with a reference name.
 */
using UnityEngine;

public class OVActivatorButton : MonoBehaviour {

	public enum ActivatorButtonType {Activator, Receiver};
	public ActivatorButtonType activatorButtonType;
	public string referenceName;
}
