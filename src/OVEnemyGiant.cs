/*
 * Counts hits. The third triggers Die and disables the collider; earlier ones trigger Take Damage.
 */
using UnityEngine;

public class OVEnemyGiant : MonoBehaviour {
	
	private int hits = 0;
	private int maxHealth = 3;
	
	public void registerHit() {
		
		hits++;
		
		if (hits >= maxHealth) {
			GetComponent<Animator>().SetTrigger("Die");
			GetComponent<Collider>().enabled = false;
		}
		
		else {
			GetComponent<Animator>().SetTrigger("Take Damage");
		}
	}
}
