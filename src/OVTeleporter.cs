/*
 * Marks a teleporter tile and holds one name string; no behaviour.
 */
using UnityEngine;

public class OVTeleporter : MonoBehaviour {

	public string referenceTeleporterName;
}
