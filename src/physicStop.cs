using UnityEngine;

/// <summary>
/// Pauses this rigidbody while GameData.isStop is set, saving its velocities and making it
/// kinematic, and restores them when the flag clears.
/// </summary>
public class physicStop : MonoBehaviour {
	Vector3 saveVelocity,saveAngleVelocity;
	bool hasSave;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// hasSave makes each branch run once per pause.
		if(GameData.isStop && !hasSave){
			hasSave = true;
			saveVelocity = rigidbody.velocity;
			saveAngleVelocity = rigidbody.angularVelocity;
			rigidbody.isKinematic = true;
		}
		if(!GameData.isStop && hasSave){
			rigidbody.isKinematic = false;
			hasSave = false;
			rigidbody.velocity = saveVelocity;
			rigidbody.angularVelocity = saveAngleVelocity;
		}
	}
	void FixUpdate(){
		
	}
}
