/*
 * Runs the level-select screen. Dragging to the right of world x = -3 moves pagesParent
 * vertically, clamped between limitVector.x and limitVector.y. A scrollbar follows the drag, and
 * moving the scrollbar moves the pages, through the shared 0–1 value held in percent. The screen
 * also starts the background music if needed, and both the back button and Escape return to
 * StartSurface.
 */
using UnityEngine;

public class ChooseLevelControl : MonoBehaviour {
	
    public AudioSource bgMusic;
	public tk2dUIItem b_Goback;
	public GameObject loadingPlayerPrefs;
	
	public GameObject pagesParent;
	
	/// <summary>
	/// Used as a range, not as a position: x is the lowest local y (percent 0) and y is the highest
	/// (percent 1). The two values must differ, because the percent maths divides by their
	/// difference.
	/// </summary>
	public Vector2 limitVector;
	
	float percent;
	
	public tk2dUIScrollbar silder;
	
	Vector3 begin;
	Vector3 tempPos;
	float initPos;
	bool isTouch;
	
	void OnEnable()
	{
	   // Subscribing in OnEnable and unsubscribing in OnDisable keeps a re-enabled screen from
	   // stacking duplicate handlers.
	   b_Goback.OnClick+=GameData.LoadStartSurface;
	}
	
	void OnDisable()
	{
	   b_Goback.OnClick-=GameData.LoadStartSurface;
	}
	
	private static ChooseLevelControl instance;
	public static ChooseLevelControl GetInstance()
	{

		return instance;
	}
	
	void Awake ()
	{
		instance=this;
	}
	
	void Start () {
	   // GameData.InstantiateLoading clones this prefab, so it has to be set before any loading
	   // indicator is created.
	   GameData.loadingPlayerPrefs=loadingPlayerPrefs;
	   
       bgMusic.mute = !GameData.isOnBgm;
       bgMusic.volume = GameData.bgmValue;
       if (!bgMusic.isPlaying)
       {
           bgMusic.Play();
       }
	   
	   	// The pages start at the lower limit, which matches a scrollbar value of 0.
	   	tempPos=pagesParent.transform.localPosition;
		tempPos.y=limitVector.x;
		pagesParent.transform.localPosition=tempPos;percent=0.0f;
		silder.Value=percent;
	}
	
	void Update () {
		
		if (Input.GetKeyUp(KeyCode.Escape))
		{
		   Application.LoadLevel("StartSurface");
		}
	   
        
		if(Input.GetMouseButtonDown(0))
		{
			begin=camera.ScreenToWorldPoint(Input.mousePosition);
			// A press at world x -3 or further left does not start a drag.
			if(begin.x>-3)
			{
				initPos=pagesParent.transform.localPosition.y;
				isTouch=true;
			}
		}
		if(isTouch)
		{
			// The new y is the start y plus the pointer's vertical travel in world units. For
			// example, initPos 2 with the pointer moving from 1.0 to 1.5 gives 2.5.
			tempPos.y=initPos+(camera.ScreenToWorldPoint(Input.mousePosition).y-begin.y);
			if(tempPos.y>limitVector.y)
			{
			   tempPos.y=limitVector.y;
			   pagesParent.transform.localPosition=tempPos;
			   
			    // After clamping, the drag is re-anchored at the limit. Reversing direction then
			    // moves the pages at once instead of first working off the overshoot.
			    begin=camera.ScreenToWorldPoint(Input.mousePosition);
			    initPos=pagesParent.transform.localPosition.y;
			   
			}
			else if(tempPos.y<limitVector.x)
			{
			   tempPos.y=limitVector.x;
			   pagesParent.transform.localPosition=tempPos;
			   
			   begin=camera.ScreenToWorldPoint(Input.mousePosition);
			   initPos=pagesParent.transform.localPosition.y;
			}
			else
			{
			   pagesParent.transform.localPosition=tempPos;
			}
			
			 // Example: with limits (0, 10), y = 2.5 gives 0.25.
			 percent=(tempPos.y-limitVector.x)/(limitVector.y-limitVector.x);
			 silder.Value=percent;
		}
		else
		{
				// When not dragging, only a scrollbar change of more than 0.01 moves the pages, so
				// small float differences are ignored.
				if(Mathf.Abs(silder.Value-percent)>0.01f)
				{
					tempPos.y=limitVector.x+(limitVector.y-limitVector.x)*silder.Value;
					pagesParent.transform.localPosition=tempPos;
					percent=silder.Value;
				}
		}
		// Release is checked after the move, so the pointer position on the release frame is still
		// applied.
		if(Input.GetMouseButtonUp(0))
		{
			isTouch=false;
      }
	}
}
