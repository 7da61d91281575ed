/*
 * Measures how long an object whose rigidbody is named "Car" stays inside this trigger, storing it
 * on entry and resetting the time and the stage's winOver flag on exit.
 */
using UnityEngine;

public class StopCube : MonoBehaviour {
	public float time;
	public GameObject hitObject;
	public StopStage stage;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (time > 0 && time <= 2) {
			
		}
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.attachedRigidbody.gameObject.name == "Car") {
			hitObject = other.attachedRigidbody.gameObject;
		}
	}
	
	void OnTriggerStay (Collider other) {
		if (other.attachedRigidbody.gameObject.name == "Car") {
			// Adds one fixed step per stay call, so time counts seconds.
			time += Time.fixedDeltaTime;
		}
	}
	
	void OnTriggerExit (Collider other) {
		if (other.attachedRigidbody.gameObject.name == "Car") {
			time = 0;
			stage.winOver = false;
		}
	}
}
