using System.Collections.Generic;
using System.Formats.Nrbf;
using System.IO;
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

	/// <summary>
	/// Reads a level file that the BinaryFormatter wrote, record by record, so that a file from
	/// another player builds tiles and no other object.
	/// </summary>
	public static List<OVSaveObject> readList(Stream stream) {
		ClassRecord list = (ClassRecord)NrbfDecoder.Decode(stream);
		SerializationRecord[] items = ((SZArrayRecord<SerializationRecord>)list.GetArrayRecord("_items")).GetArray();
		List<OVSaveObject> referenceList = new List<OVSaveObject>();
		for (int i = 0; i < list.GetInt32("_size"); i++) {
			ClassRecord o = (ClassRecord)items[i];
			referenceList.Add(new OVSaveObject(o.GetInt32("ID"), new Vector3(o.GetSingle("posX"), o.GetSingle("posY"), o.GetSingle("posZ")),
				new Quaternion(o.GetSingle("rotX"), o.GetSingle("rotY"), o.GetSingle("rotZ"), o.GetSingle("rotW"))) {
				objRef = o.GetString("objRef"), overrideName = o.GetString("overrideName") });
		}
		return referenceList;
	}
}
