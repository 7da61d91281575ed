/*
 * Pulses the object's uniform scale between roughly 0.9 and 1.1 and spins it about z. Both steps
 * are per frame, not per second, so the speed depends on the frame rate.
 */
using UnityEngine;

public class FlashControlScale : MonoBehaviour {
	
	 public Vector3 localScale;
	
	 public float currentScale;
		
     public float rotateSpeed;
	 
	 public float currentRotateAxis;
	
	public int upOrDown;
    
    int frame = 5;

    public int flashSpeed = 10;
    
    public float scaleSpeed =0.01f;
    
    public float deltaTime=0.5f;
    
    // Use this for initialization
    void Start()
    {
        // The x scale is the starting value for all three axes, so a non-uniform starting scale
        // becomes uniform.
        currentScale = gameObject.transform.localScale.x;
        gameObject.transform.localScale=Vector3.one*currentScale;
        Debug.Log("FlashControlScale :  " + gameObject.name + " Root : " + gameObject.transform.root.gameObject.name);
		upOrDown=1;
	}
    
    // Update is called once per frame
    void Update()
    {
			
			// Direction flips only after a bound is crossed, so the scale overshoots by up to one
			// step. With scaleSpeed 0.01 it reaches about 1.11 before shrinking.
			if(currentScale>1.1f&&upOrDown==1){
				upOrDown=-1;
			}
			if(currentScale<0.9f&&upOrDown==-1){
				upOrDown=1;
			}
				
			currentScale=currentScale+scaleSpeed*upOrDown;
			gameObject.transform.localScale=Vector3.one*currentScale;
			
			// rotateSpeed is subtracted in degrees each frame.
			currentRotateAxis=currentRotateAxis-rotateSpeed;
			
			gameObject.transform.localRotation=Quaternion.Euler(0,0,currentRotateAxis);
    }
}
