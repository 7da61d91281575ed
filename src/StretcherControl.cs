using UnityEngine;

public class StretcherControl : MonoBehaviour {
	
	public Transform carBack;
	public float speed = 2;
	public bool inWalking;
	
	private static StretcherControl instance;
	public static StretcherControl GetInstance()
	{
		return instance;
	}
	
	void Awake () {
		instance=this;
	}
	
	/// <summary>
	/// Starts the walk to the ambulance's back.
	/// </summary>
	public void SetWalkState()
	{
		inWalking=true;
	}
	
	// On arrival the stretcher stops and the car closes its doors and gives control back.
	void Update () {
		if(!inWalking || GameData.isStop)
		{
			return;
		}
		transform.position=Vector3.MoveTowards(transform.position,carBack.position,speed*Time.deltaTime);
		if(transform.position==carBack.position)
		{
			inWalking=false;
			Car.GetInstance().EndShowMoving();
		}
	}
}
