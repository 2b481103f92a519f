/*
 * Unity component holding an inspector-assignable texture array, with no methods.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;

public class OVLutChangeHelper : MonoBehaviour {

	public Texture2D[] luts;
}
