/*
 * Keeps the player car's wheel colliders, door models, cameras and sounds, and publishes itself
 * through a static instance that is set in Awake. On Start it swings the doors open with HOTween
 * and starts ShowMoving, which hides the driving buttons and, after a delay, enables the moving
 * camera and puts the stretcher into its walk state. EndShowMoving is the counterpart: it closes
 * the doors, plays the door sound and gives the buttons back. GameMain reads the wheel colliders,
 * torque fields and lights every frame to drive the car, and Update ends the game once the car
 * drops below y = -10.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
public class Car : MonoBehaviour {
	
	public WheelCollider wfl;
	public WheelCollider wfr;
	public WheelCollider wbl;
	public WheelCollider wbr;

    public tk2dSprite rightLight;
    public tk2dSprite leftLight;

	
	public float maxSteer=30;
	public float maxMoto=10;
	public float carBreakToque = 5;
	/// <summary>
	/// Brake torque currently in force. Start copies carBreakToque into it, and GameMain sets it to
	/// 100 while the brake button is held. GameMain applies it to all four wheels only while the
	/// front motor torque is zero.
	/// </summary>
	public float nowCarBreakToque;
	
	public AudioSource motoSound;
	
	
	public GameObject godPoint;
	public Camera fistCamera;
	
	
	public GameObject leftDoor;
	public GameObject rightDoor;
	public GameObject targetPoint;
	public int trafficLightState;
	
	public Camera movingCamera;
    
    public AudioSource whistle;
    public AudioSource door;
	
	private static Car instance;
	public static Car GetInstance()
	{

		return instance;
	}

	// Use this for initialization
	void Awake () {
		// Set in Awake so that other scripts can reach the car through GetInstance in their Start.
		// A second Car would replace it.
		instance=this;
		// GameMain locates the car with GameObject.Find("Car"), and DogControl and DongtaiBody
		// check collisions by this name, so the rename must happen before any of them run.
		this.gameObject.name="Car";
		fistCamera.gameObject.SetActive(false);
	}
	
	void Start () {
	

		
	   nowCarBreakToque=carBreakToque;
		
       // Assigned before ShowMoving starts, because that coroutine calls stretcher.SetWalkState
       // once its wait ends.
       stretcher=StretcherControl.GetInstance();
		
		
		OpenDoor();
		StartCoroutine(ShowMoving(1.0f));
		
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.y<-10)
		{
          GameData.isGameOver=true;
		}
		
	}
	
	
	/// <summary>
	/// Button hiding happens at once, before the wait. The buttons stay hidden until EndShowMoving
	/// turns them back on.
	/// </summary>
	public IEnumerator ShowMoving (float timeValue){
		
		GameMain.GetInstance().SetButtonsEnable(false);
		yield return new WaitForSeconds (timeValue);
		
		movingCamera.enabled=true;
		
		stretcher.SetWalkState();
		
	}
	
	public void EndShowMoving()
	{

			CloseDoor();

            // Plays once with the current sound settings. Unlike PlayDoorEffect, it does not stop
            // a door sound that is already playing.
            door.loop = false;
            door.mute = !GameData.isOnSound;
            door.volume = GameData.soundValue;
            door.Play();
		
		movingCamera.enabled=false;
		GameMain.GetInstance().SetButtonsEnable(true);
	}
    
    public void PlayDoorEffect()
    {   
        door.Stop();
        door.mute = !GameData.isOnSound;
        door.volume = GameData.soundValue;
        door.Play();
    }
	
	public void OpenDoor()
	{
        PlayDoorEffect();
		// Killing running tweens on both doors first stops an unfinished close from fighting this
		// open over localRotation.
		HOTween.Kill(leftDoor.transform);
		HOTween.Kill(rightDoor.transform);
		// Both doors turn 135 degrees in opposite directions over m_time seconds.
		HOTween.To(leftDoor.transform,m_time,new TweenParms().Prop("localRotation",new Vector3(0,135,0)));
		HOTween.To(rightDoor.transform,m_time,new TweenParms().Prop("localRotation",new Vector3(0,-135,0)));
		
	}
	
	public void CloseDoor()
	{
		HOTween.Kill(leftDoor.transform);
		HOTween.Kill(rightDoor.transform);
		HOTween.To(leftDoor.transform,m_time,new TweenParms().Prop("localRotation",new Vector3(0,0,0)));
		HOTween.To(rightDoor.transform,m_time,new TweenParms().Prop("localRotation",new Vector3(0,0,0)));
        // The whistle loops until StopWhistle is called. It is not started at all while sound is
        // off.
        PlayWhistle();
		
	}
    public void PlayWhistle()
    {
        if (GameData.isOnSound)
        {
            whistle.loop = true;
            whistle.mute = false;
            whistle.volume = GameData.soundValue;
            whistle.Play();
        }
    }
    public void StopWhistle()
    {
        whistle.Stop();
    }
	
	public StretcherControl stretcher;
	
	public float m_time;
}
