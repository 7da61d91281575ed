using UnityEngine;

public class StopStage : MonoBehaviour {
	
	public StopCube[] cubes;
	public bool winOver;
	
	// The level is won once every cube has held the car past StopCube's 2 s.
	void Update () {
		if(winOver || GameData.isGameOver || GameData.isWin)
		{
			return;
		}
		for(int i=0;i<cubes.Length;i++)
		{
			if(cubes[i].time<=2)
			{
				return;
			}
		}
		winOver=true;
		GameData.isWin=true;
		GameMain.GetInstance().winMenu.SetActive(true);
	}
}
