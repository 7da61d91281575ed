using UnityEngine;

public class ObstacleDogControl : MonoBehaviour {
	
	public bool inWalking;
	/// <summary>
	/// Solid bodies in the dog's trigger; DogControl counts them.
	/// </summary>
	public int stopMoving;
	public AudioSource barkSound;
	
	public Transform[] pathPoints;
	public float speed = 1;
	int nextPoint;
	
	// Walks from point to point, back to the first after the last.
	void Update () {
		if(!inWalking || stopMoving!=0)
		{
			return;
		}
		Vector3 target=pathPoints[nextPoint].position;
		transform.position=Vector3.MoveTowards(transform.position,target,speed*Time.deltaTime);
		if(transform.position==target)
		{
			nextPoint=(nextPoint+1)%pathPoints.Length;
		}
	}
}
