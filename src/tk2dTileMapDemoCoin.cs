/*
 * Keeps a coin's sprite animator running only while its renderer is visible to a camera, and
 * disables the component if no animator is assigned.
 */
using UnityEngine;

public class tk2dTileMapDemoCoin : MonoBehaviour {
	public tk2dSpriteAnimator animator ;
	
	// Use this for initialization
	private void Awake() {
		if (animator == null) {
			Debug.LogError("Coin - Assign animator in the inspector before proceeding.");
			enabled = false;
			return;
		}
		animator.enabled = false;
	}
	
	private void OnBecameInvisible() {
		if (animator.enabled)
		   animator.enabled = false;
	}
	
	private void OnBecameVisible() {
		if (!animator.enabled)
			animator.enabled = true;
	}
}
