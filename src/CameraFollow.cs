using UnityEngine;

public class CameraFollow : MonoBehaviour {
	
	public GameObject target;
	public GameObject godPoint;
	public float changeValue;
	public bool isGod;
	
	/// <summary>
	/// Puts the camera at godPoint at once, looking at target.
	/// </summary>
	public void SetIn()
	{
		transform.position=godPoint.transform.position;
		transform.LookAt(target.transform);
	}
	
	// Each frame closes changeValue x deltaTime of the gap to godPoint.
	void LateUpdate () {
		if(isGod)
		{
			transform.position=Vector3.Lerp(transform.position,godPoint.transform.position,changeValue*Time.deltaTime);
			transform.LookAt(target.transform);
		}
	}
}
