/*
 * Moves the object up and down forever, pausing 1.5 s at the bottom, then rising, then falling,
 * each leg ending when counter reaches moveTime.
 */
using UnityEngine;
using System.Collections;

public class OVAxe : MonoBehaviour {

	private float counter;
	private float waitDown = 1.5f;
	private float moveTime = 3.2f;
	private float speed = 2.0f;

	// Use this for initialization
	void Start () {
		StartCoroutine(MoveUp());
	}

	IEnumerator MoveUp(){

		yield return new WaitForSeconds (waitDown);

		while (counter < moveTime) {
			// Counter grows at the same rate as the position, so each leg travels 3.2 units in 1.6
			// s.
			counter += Time.deltaTime * speed;
			gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + Time.deltaTime * speed, gameObject.transform.localPosition.z);
			yield return null;
		}

		// Reset before chaining, or the next leg would end at once.
		counter = 0;
		StartCoroutine(MoveDown ());
		
	}

	IEnumerator MoveDown(){
		
		while (counter < moveTime) {
			counter += Time.deltaTime * speed;
			gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x, gameObject.transform.localPosition.y - Time.deltaTime * speed, gameObject.transform.localPosition.z);
			yield return null;
		}

		counter = 0;
		StartCoroutine (MoveUp ());
		
	}
}
