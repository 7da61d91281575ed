using UnityEngine;

/// <summary>
/// Pause panel, hidden by zero scale like the game-over panel.
/// </summary>
public class StopMenu : MonoBehaviour {
	
	void Start () {
		transform.localScale=Vector3.zero;
	}
	
	public void Show()
	{
		GameData.isStop=true;
		transform.localScale=Vector3.one;
	}
	
	public void Hide()
	{
		GameData.isStop=false;
		transform.localScale=Vector3.zero;
	}
}
