using UnityEngine;
using System.Collections;

public class changeScene : MonoBehaviour {
	public static string changeSceneName = "sad";
	private AsyncOperation async;
	public tk2dTextMesh text;

	// Use this for initialization
	void Start () {
		// The coroutine runs to its first yield here, so async is set before Update.
		StartCoroutine(loadScene());
	}
	
	IEnumerator loadScene() {
		async = Application.LoadLevelAsync(changeSceneName);
		yield return async;
	}

	// Update is called once per frame
	void Update () {
		text.text = "" + async.progress;
		text.Commit();
	}
}
