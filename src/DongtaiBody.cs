/*
 * Acts as a one-time penalty object. The first collision with "Car" or "Carrier" takes 3 seconds
 * off GameData.gameTime and plays the hit sound if sound is on. After that, hasHit makes every
 * later collision do nothing.
 */
using UnityEngine;

public class DongtaiBody : MonoBehaviour {

	public AudioSource hitSound;
	private bool hasHit;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter(Collision collision){
		
		if(!hasHit)
		{
		if (collision.gameObject.name == "Car" ||collision.gameObject.name == "Carrier" )
		{
			GameData.gameTime-=3;
            if (GameData.isOnSound)
            {
                hitSound.volume = GameData.soundValue;
                hitSound.Play();
            }
			hasHit=true;
		}
		}
		
		
	}

}
