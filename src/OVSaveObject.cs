using UnityEngine;

/// <summary>
/// One tile of a saved level. The position and rotation are kept as plain floats, because the
/// engine's Vector3 and Quaternion cannot be serialized.
/// </summary>
[System.Serializable]
public class OVSaveObject {

	public int ID;
	public string objRef;
	public string overrideName;

	float posX, posY, posZ;
	float rotX, rotY, rotZ, rotW;

	public OVSaveObject(int ID, Vector3 pos, Quaternion rot) {
		this.ID = ID;
		posX = pos.x;
		posY = pos.y;
		posZ = pos.z;
		rotX = rot.x;
		rotY = rot.y;
		rotZ = rot.z;
		rotW = rot.w;
	}

	public Vector3 returnPos() {
		return new Vector3(posX, posY, posZ);
	}

	public Quaternion returnRot() {
		return new Quaternion(rotX, rotY, rotZ, rotW);
	}
}
