/*
 * Shows a progress stripe while a level scene loads. Start hides a few objects, sets the stripe to
 * zero width, and starts the load after 1.5 seconds. Update stretches the stripe as the load
 * advances.
 */
using UnityEngine;
using System.Collections;

public class LoadingWidgetControl : MonoBehaviour {
	public Vector2 dimensionsVector;
	public tk2dTiledSprite stripe;
	AsyncOperation operation;
	// Use this for initialization
	void Start () {
		Destroy(GameObject.Find("housead"));
		Destroy(GameObject.Find("moregames"));
		dimensionsVector=stripe.dimensions;
		dimensionsVector.x=0;
		stripe.dimensions=dimensionsVector;
		StartCoroutine(loadlevel());
	}
	IEnumerator loadlevel(){
		yield return new WaitForSeconds(1.5f);
		operation=Application.LoadLevelAsync("Level"+GameData.currentLevel.ToString());
	}
	void OnDestroy(){
		Debug.Log ("bye! :");
		AdsHandler.Instance.LoadAd();
	}
	// Update is called once per frame
	void Update () {
		// Stays null for the first 1.5 seconds, until the coroutine starts the load.
		if(operation==null){
			return;
		}
		Debug.Log("percent :"+operation.progress);
		// The stripe is 448 units wide at full progress, so a progress of 0.5 gives 224.
		dimensionsVector.x=448*operation.progress;
		stripe.dimensions=dimensionsVector;
	}
}
