/*
 * Unity component exposing a name and two integer values, with no behaviour.
 */
using UnityEngine;

public class OVLocalizationHelper : MonoBehaviour {

    public string  name;
    public int haveValue;
    public int maxValue;
}
