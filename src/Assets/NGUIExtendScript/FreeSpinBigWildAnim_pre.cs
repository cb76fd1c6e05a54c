/*
 * Attaches a component whose Start and Update do nothing.
 */
using UnityEngine;

public class FreeSpinBigWildAnim_pre : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
