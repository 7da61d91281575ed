/*
 * Gives a dog random behaviour while the game runs. Every stateChangeSpeedTime seconds it picks
 * walking, standing or one of two looks, and passes the choice to the animator float DogWalkState
 * and to ObstacleDogControl.inWalking. The trigger callbacks count overlapping non-trigger
 * colliders in stopMoving, and walking is allowed only while that count is zero. Hitting the Car
 * ends the game with the dog message and a bark.
 */
using UnityEngine;
using System.Collections;

public class DogControl : MonoBehaviour {
	
	
	public GameObject dogGameobject;
	public Animator dogAnimator;
	public float currentState;
	public bool inWalkState;	
	public float stateLeftTime;

	
	public ObstacleDogControl dotSplineAnimator;
	public float stateChangeSpeedTime = 5;
	
	// Use this for initialization
	void Start () {
		dotSplineAnimator.inWalking = false;
		// Starting at 0 makes the first state get picked on the first unpaused frame.
		stateLeftTime=0;
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if (!GameData.isStop && !GameData.isGameOver)
		{
			stateLeftTime-=Time.deltaTime;
			
			if(stateLeftTime<=0)
			{
			    // Adding rather than assigning carries any overshoot into the next interval.
			    stateLeftTime+=stateChangeSpeedTime;
			
				
				// Range splits on [-1, 1): up to -0.4 looks right (30%), up to -0.1 looks left
				// (15%), above 0 walks (50%), and -0.1 to 0 stands (5%). For example, 0.3 leads to
				// SetWalkState.
				currentState = Random.Range(-1.0f, 1.0f);
				if (currentState <= -0.4f)
				{
					SetLookRighState();
				}
				else if (currentState <= -0.1f)
				{
					SetLookLeftState();
				}
				else if (currentState > 0)
				{
					SetWalkState();
				}
				else
				{
					SetStandState();
				}
			}
		}
		else
		{
			// While paused or after game over, a walking dog is stopped once, and after that
			// nothing happens.
			if(inWalkState)
			{
			   SetStandState();
			}
		}
		
	}
	
	public void SetWalkState()
	{
		// Walking starts only when no obstacle is inside the trigger. Otherwise the dog falls back
		// to standing.
		if(dotSplineAnimator.stopMoving==0)
		{
		inWalkState = true;
		dotSplineAnimator.inWalking=true;
		
		currentState = 1.0f;
		
		// DogWalkState values used here are 1 for walk, 0 for stand, -0.5 for look right and -0.2
		// for look left.
		dogAnimator.SetFloat("DogWalkState", currentState);
		}
		else
		{
		SetStandState();
		}
	}
	
	public void SetStandState()
	{
		inWalkState=false;
		dotSplineAnimator.inWalking=false;
		
		currentState=0.0f;
		
		dogAnimator.SetFloat("DogWalkState", currentState);
	}
	
	
	public void SetLookRighState()
	{
		inWalkState=false;
		dotSplineAnimator.inWalking=false;
		
		currentState=0.0f;
		dogAnimator.SetFloat("DogWalkState", currentState);
	
		// The animator first gets 0, and the coroutine sets -0.5 after 0.1 s.
		StartCoroutine(StartSetLookRightState());
		
	}
		 
	private IEnumerator StartSetLookRightState(){	
		
	    yield return new WaitForSeconds(0.1f);	
		currentState=-0.5f;
		dogAnimator.SetFloat("DogWalkState", currentState);
	}
	
	public void SetLookLeftState()
	{
		inWalkState=false;
		dotSplineAnimator.inWalking=false;
		
		currentState=0.0f;
		dogAnimator.SetFloat("DogWalkState", currentState);
		
		// Unlike looking right, the look-left value is written in the same frame as the 0.
		currentState=-0.2f;
		dogAnimator.SetFloat("DogWalkState", currentState);
	
	}
	
	void OnTriggerEnter(Collider other)
	{
	   // Only solid colliders count as obstacles, so other trigger zones do not block the dog.
	   if(!other.isTrigger){ 
	     dotSplineAnimator.stopMoving++;
		 SetStandState();
		}
	}
	
	void OnTriggerExit(Collider other)
	{ 
	   if(!other.isTrigger){ 
	     // The dog resumes walking when the last obstacle leaves, whatever random state it was in.
	     dotSplineAnimator.stopMoving--;
		 if(dotSplineAnimator.stopMoving==0)
		 {
		    SetWalkState();
		 }
	  }
	}
	void OnCollisionEnter(Collision collision){
		

		if (collision.gameObject.name == "Car")
        {
		  	GameData.isGameOver=true;
            // Index 1 of gameOverMsg is the dog message.
            GameOverMenu.GetInstance().SetGameOverTip(GameData.gameOverMsg[1]);
            if (GameData.isOnSound)
            {            
                dotSplineAnimator.barkSound.volume =GameData.soundValue;
                dotSplineAnimator.barkSound.Play();
            }
        }
		
	}
	
	
}
