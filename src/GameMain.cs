/*
 * Runs a driving level. Awake sets the time limit from the level number, resets the game flags and
 * registers the loading prefab. Start finds the Car, lowers its centre of mass, wires the gas,
 * brake, view and pause buttons, and sets up the cameras and music. Each frame Update counts down
 * the timer and ends the game at zero, then turns the pan angle or keyboard axis into front-wheel
 * steering. It also drives the brake and turn lights, applies brakes, and fades the engine sound
 * by whether gas torque is on. Tips are shown by scale and hidden after tipShowTime runs out.
 */
using UnityEngine;
using Holoville.HOTween;

public class GameMain : MonoBehaviour {
	
   public Car carTarget;
   public tk2dTextMesh Timetext;
   public tk2dButton gasButton;
   public tk2dButton breakeButton;
   public tk2dUIToggleButton TierodButton;
   public tk2dUIToggleButton changeViewButton;
   public tk2dUIToggleButton stopButton;
   public tk2dUIManager uiManager;
   
   public GameObject winMenu;
   public StopMenu stopMenu;
   public Camera fistCamera;
   
   public CameraFollow godCamera;
   
   public AudioSource bgmSound;
   
   public PanCtrl pan;
   
   public float time = 100;
   public GameObject loadingPlayerPrefs;
   
   private static GameMain instance =null;
   
   public static GameMain GetInstance()
   {
	 return instance;   
   }
	
	void Awake()
	{
		instance = this;

		// Example: levels below 6 get 160 s, 6–10 get 180 s, 11–15 get 200 s, and all others get
		// 240 s.
		if(GameData.currentLevel<6)
		{
			GameData.gameTime=160.0f;
		}
		else if (GameData.currentLevel<11)
		{
			GameData.gameTime=180.0f;
		}
		else if (GameData.currentLevel<16)
		{
			GameData.gameTime=200.0f;
		}
		else
		{
			GameData.gameTime=240.0f;
		}
		
		// Reset runs after the time is set, so a new level always starts unpaused, not over and
		// not won.
		GameData.Reset();
		
		GameData.loadingPlayerPrefs=loadingPlayerPrefs;
	}
	
	
	
	// Use this for initialization
	void Start () {
	   
	   
	   // This relies on Car.Awake having renamed its object to "Car", which happens before any
	   // Start runs.
	   carTarget=GameObject.Find("Car").GetComponent<Car>();
	   
	   // Only y is changed, to -1. A lower centre of mass makes the car harder to tip over.
	   carTarget.rigidbody.centerOfMass=new Vector3(carTarget.rigidbody.centerOfMass.x,-1,carTarget.rigidbody.centerOfMass.z);
	   
	   // Gas torque is held from button down until button up. Update reads the torque to decide
	   // whether to brake.
	   gasButton.ButtonUpEvent +=new tk2dButton.ButtonHandlerDelegate(OnGasUp);
	   gasButton.ButtonDownEvent +=new tk2dButton.ButtonHandlerDelegate(OnGasDown);
	   
	   breakeButton.ButtonUpEvent +=new tk2dButton.ButtonHandlerDelegate(OnBreakUp);
	   breakeButton.ButtonDownEvent +=new tk2dButton.ButtonHandlerDelegate(OnBreakDown);
	   
	   changeViewButton.OnToggle +=new System.Action<tk2dUIToggleButton>(ChangeView);

	   stopButton.OnToggle+=new System.Action<tk2dUIToggleButton>(StopGame);
	
	   
	   // 0.6 alpha marks an idle button and full alpha marks a pressed one.
	   gasButton.GetComponent<tk2dSprite>().color=new Color(1,1,1,0.6f);
	   breakeButton.GetComponent<tk2dSprite>().color=new Color(1,1,1,0.6f);
	   
	   TierodButton.offStateGO.GetComponent<tk2dSprite>().color=new Color(1,1,1,0.6f);
	   TierodButton.onStateGO.GetComponent<tk2dSprite>().color=new Color(1,1,1,0.6f);
	   
	   
	   godCamera.target=carTarget.targetPoint;
	   godCamera.godPoint=carTarget.godPoint;
	    
	   godCamera.changeValue=5;
	   godCamera.isGod=true;
	   godCamera.SetIn();
	    
	   fistCamera=carTarget.fistCamera;
	   
	   godCamera.enabled=true;
	   fistCamera.enabled=false;
	   
       if (GameData.isOnBgm)
	   { 
	   bgmSound.volume = GameData.bgmValue;
       bgmSound.loop = true;
       bgmSound.Play();
	   }
	   
	   if(carTarget.rightLight!=null)
	   {
	   carTarget.rightLight.renderer.enabled=false;
	   carTarget.leftLight.renderer.enabled=false;
	  }
	  }
	
	void StopGame(tk2dUIToggleButton obj)
	{

		// The menu is shown when the toggle is off and hidden when it is on.
		if (!stopButton.IsOn)
		{
			stopMenu.Show();
		}
		else 
		{   
		    stopMenu.Hide();
		}
	}
	
	void ChangeView(tk2dUIToggleButton obj)
	{
		
		 // godCamera.enabled decides the current view. Both the camera component and its
		 // GameObject are switched.
		 if(godCamera.enabled){
		  	godCamera.enabled=false;
			fistCamera.enabled=true;
			
			fistCamera.gameObject.active=true;
			godCamera.gameObject.active=false;
		 }else{
			 godCamera.enabled=true;
			 fistCamera.enabled=false;
			 
			 
			 fistCamera.gameObject.active=false;
			 godCamera.gameObject.active=true;
		 }
		
	}
	
	void OnGasDown(tk2dButton source)
	{
		
	  gasButton.GetComponent<tk2dSprite>().color=new Color(1,1,1,1f);
	  
	   // With the toggle on the car drives forward; with it off the torque is negated. For
	   // example, maxMoto 10 gives -10.
	   int sign =1;
	   if(!TierodButton.IsOn){
		  sign=-1;
	   }
	   
	  carTarget.wfr.motorTorque = sign*carTarget.maxMoto;
	  carTarget.wfl.motorTorque = sign*carTarget.maxMoto;
	 
	    // The flag keeps repeated presses from restarting the engine sound. Update clears it once
	    // the fade-out reaches zero volume.
	    if(!isMotoSoundPlaying)
		{
		 carTarget.motoSound.Play();
		 isMotoSoundPlaying=true;
		}
	}
	
	bool isMotoSoundPlaying=false;
	void OnGasUp(tk2dButton source)
	{
	  
	  gasButton.GetComponent<tk2dSprite>().color=new Color(1,1,1,0.6f);
	  
	  // Zero torque is the signal Update uses to apply brakes and fade the engine.
	  carTarget.wfr.motorTorque = 0;
	  carTarget.wfl.motorTorque = 0;	
        
    }
	
	void OnBreakDown(tk2dButton source)
	{
	    // Update also treats the value 100 as the sign to light both lamps.
	    carTarget.nowCarBreakToque=100;
		breakeButton.GetComponent<tk2dSprite>().color=new Color(1,1,1,1f);
      }
	
	void OnBreakUp(tk2dButton source)
	{
	  carTarget.nowCarBreakToque=carTarget.carBreakToque;
	  
	  breakeButton.GetComponent<tk2dSprite>().color=new Color(1,1,1,0.6f);
	  
    }
	
	// Update is called once per frame
	void Update () {
	   
	   if(GameData.isGameOver)
	   {
	     bgmSound.Stop();
	   }
	   if(GameData.isWin)
	   {
	     bgmSound.Stop();
		}
	   
	   if(!GameData.isStop){
	   GameData.gameTime-= Time.deltaTime;
	   // The cast truncates: 7.9 s shows as "Time : 07S".
	   Timetext.text="Time : "+((int)GameData.gameTime).ToString("D2")+"S";
	   Timetext.Commit();
	   
       // Nothing stops this branch from repeating, so it runs every unpaused frame while the time
       // is below zero.
       if (GameData.gameTime < 0)
       {
           GameData.isGameOver=true;
           GameOverMenu.GetInstance().SetGameOverTip(GameData.gameOverMsg[3]);
       }
       
        // The tip timer counts down only while the game is unpaused. All tips are hidden when it
        // crosses zero.
        if(tipShowTime > 0)
        {
	       tipShowTime -= Time.deltaTime;
	       if (tipShowTime < 0) {
	       	   OnHideAllTips();
	       }
	 }
      }
  
       // A full 360 degrees of pan maps to -maxSteer. For example, 90 degrees with maxSteer 30
       // gives -7.5.
       carTarget.wfl.steerAngle = -(pan.angle/360)*carTarget.maxSteer;
       carTarget.wfr.steerAngle = -(pan.angle/360)*carTarget.maxSteer;
	 
	  
	 // On PC the keyboard axis overwrites the pan value set just above.
	 if(GameData.isPC){
	   carTarget.wfl.steerAngle =  Input.GetAxis ("Horizontal") * carTarget.maxSteer;
	   carTarget.wfr.steerAngle =  Input.GetAxis ("Horizontal") * carTarget.maxSteer;
	 }
	  
	  // The lights are optional. When the left light is set, the right one is used as well.
	  if (carTarget.leftLight != null)
      {

	  if(carTarget.nowCarBreakToque==100)
	  {
	     carTarget.leftLight.renderer.enabled=true;
		 carTarget.rightLight.renderer.enabled=true;
	  }
	  else
	  {
	     carTarget.leftLight.renderer.enabled=false;
	     carTarget.rightLight.renderer.enabled=false;
	  }
	  
	  
	  // With forward torque, steering past ±5 degrees lights only that side's lamp, which
	  // overrides the brake-light state. Negative (reverse) torque skips this.
	  if(carTarget.wfl.motorTorque>0)
	  {
	  if(carTarget.wfl.steerAngle>5)
	  {
	    carTarget.rightLight.renderer.enabled=true;
		 carTarget.leftLight.renderer.enabled=false;
	  }
	  
	  if(carTarget.wfl.steerAngle<-5)
	  {
	   carTarget.rightLight.renderer.enabled=false;
		 carTarget.leftLight.renderer.enabled=true;
	  }
	  }
	  
	  }
	  

	  
		 // Gas released: all four wheels get the current brake torque. Engine pitch falls toward
		 // 0.5 and volume drops by 0.01 per frame, and the sound stops once volume reaches 0.01 or
		 // less.
		 if(carTarget.wfr.motorTorque==0){
		 
		  carTarget.wfl.brakeTorque =carTarget.nowCarBreakToque;
		  carTarget.wfr.brakeTorque =carTarget.nowCarBreakToque;
		  carTarget.wbl.brakeTorque =carTarget.nowCarBreakToque;
		  carTarget.wbr.brakeTorque =carTarget.nowCarBreakToque;
		  
		   if(carTarget.motoSound.pitch>0.5f)
		   {
			carTarget.motoSound.pitch-=0.01f;
			}
		   
		   if(carTarget.motoSound.volume>0.01f)
		   {
			carTarget.motoSound.volume-=0.01f;
			}else{
			carTarget.motoSound.volume=0.0f;
			
			isMotoSoundPlaying=false;
			carTarget.motoSound.Stop();
			}
		  
	    }
	   else
	   {

		  // Gas held: brakes are released, and pitch rises toward 0.95 and volume toward
		  // soundValue by 0.01 per frame.
		  carTarget.wfl.brakeTorque =0;
		  carTarget.wfr.brakeTorque =0;
		  carTarget.wbl.brakeTorque =0;
		  carTarget.wbr.brakeTorque =0;
		  
		  if(carTarget.motoSound.pitch<0.95f)
		   {
			carTarget.motoSound.pitch+=0.01f;
			}
		   
		   if(carTarget.motoSound.volume<GameData.soundValue)
		   {
			carTarget.motoSound.volume+=0.01f;
			}
	   }
	   

	}
	
    public GameObject[] tips; 
    public float tipShowTime;
    /// <summary>
    /// tips[0] is always shown, plus one specific tip per known name, so an unknown name shows only
    /// tips[0]. The tips array needs at least four entries.
    /// </summary>
    public void OnShowTip(string tipName, int timeValue = 3)
    {
        tipShowTime = timeValue;
        // Hiding everything first keeps only one specific tip visible at a time.
        OnHideAllTips();
        
        tips[0].transform.localScale = Vector3.one;
        if (tipName == "Dog")
        {
        	tips[1].transform.localScale = Vector3.one;
        }
        else if (tipName == "Human")
        {
        	tips[2].transform.localScale = Vector3.one;
        }
        else if (tipName == "TrafficLights")
        {
        	tips[3].transform.localScale = Vector3.one;
        }
        
    }
    
    public void OnHideAllTips()
    {
    	for (int index = 0; index < tips.Length; index++) {
    		tips[index].transform.localScale = Vector3.zero;	
    	}
    }
	
	
	/// <summary>
	/// This switches the components' enabled flag, unlike SetButtonsEnable, which switches whole
	/// objects. The brake button is not touched here.
	/// </summary>
	public void FreshButtonEnable(bool flag)
	{ 
	   gasButton.enabled=flag;
	   stopButton.enabled=flag;
	   changeViewButton.enabled=flag;
	   TierodButton.enabled=flag;
	}
	
   /// <summary>
   /// ShowTip works through SetActive, while OnShowTip works through scale, so a tip is visible
   /// only when both allow it.
   /// </summary>
   public void ShowTip()
   {
	 tips[0].gameObject.SetActive(true);
   }
   public void HideTip()
   {
	 tips[0].gameObject.SetActive(false);
   }
   
   public void SetButtonsEnable(bool flag)
   {
       gasButton.gameObject.SetActive(flag);
	    TierodButton.gameObject.SetActive(flag);
		breakeButton.gameObject.SetActive(flag);
   }
}
