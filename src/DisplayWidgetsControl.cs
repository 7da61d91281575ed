/*
 * Shows a two-step overlay. The first click anywhere hides widgets[0] and shows widgets[1], and
 * the second click destroys the object. Start writes a "Display" flag into PlayerPrefs.
 */
using UnityEngine;

public class DisplayWidgetsControl : MonoBehaviour {
	
	public GameObject[] widgets;
	
	private int currentWidgetIndex=0;
	
	// Use this for initialization
	void Start () {
	
	   PlayerPrefs.SetInt("Display",-1);
		
       	if(PlayerPrefs.GetInt("Display",-1)==1)
		{ 
		  Destroy(gameObject);
		}else
		{
	      PlayerPrefs.SetInt("Display",1);
		}
	}
	
	// Update is called once per frame
	void Update () {
	  if(Input.GetMouseButtonDown(0))
	  {
	     OnDestroyDisplay();
	  }
	}
	
	void OnGUI()
	{
	}
	
	void OnDestroyDisplay()
	{
	   if(currentWidgetIndex==0)
	   {
		  // Hiding and showing is done through scale, not SetActive. The widgets array needs at
		  // least two entries.
		  widgets[0].transform.localScale=Vector3.zero;
		  widgets[1].transform.localScale=Vector3.one;
		  currentWidgetIndex=1;
	   }
	   else
	   {
	      Destroy(this.gameObject);
	   }
	}
}
