/*
 * Keeps one persistent instance that survives scene loads, together with its listed objects, and
 * hides the building used by the current level.
 */
using UnityEngine;

public class ParkingLotsControl : MonoBehaviour {
	public GameObject[] dontDestroyGameobjects;
	public bool autoLoadLevel=false;
	public GameObject[] buildings;
	public int currentLevelBuildIndex;
	/// <summary>
	/// Holds a one-based building number for each level index; for example, index 2 gives 5, which
	/// is buildings[4].
	/// </summary>
	int[] levelBuildIndex=new int[]{5,8,5,3,11,9,1,4,7,10,4,5,7,2,3,8,4,2,1,10};
	static ParkingLotsControl instance;
	
	public static ParkingLotsControl GetInstance(){
		return instance;
	}
	
	void Awake () {
		if(instance!=null){
			// Unity reports a destroyed object as null, so a stale instance is replaced.
			if(instance.gameObject==null){
				instance=this;
			}
			if(instance.gameObject!=gameObject){
				Destroy (gameObject);
				return;
			}
		}else{
			instance=this;
		}
		if(dontDestroyGameobjects.Length>0){
			for(int i=0;i<dontDestroyGameobjects.Length;i++){
				DontDestroyOnLoad(dontDestroyGameobjects[i]);
			}
		}
		DontDestroyOnLoad (gameObject);
		if(autoLoadLevel){
			Application.LoadLevel(Application.loadedLevel+1);
		}
	}
	void Start(){
	}
	public void FreshLoadLevel(int index){
		// Reactivates the previous level's building before hiding the new level's building.
		buildings[levelBuildIndex[currentLevelBuildIndex]-1].gameObject.SetActive(true);
		currentLevelBuildIndex=index;
		buildings[levelBuildIndex[currentLevelBuildIndex]-1].gameObject.SetActive(false);
	}
}
