/*
 * Sets up one level-select button: it works out the level number from the button's name, draws
 * that number with digit sprites, and reads the saved star grade from PlayerPrefs. The grade
 * chooses lit or dark stars and whether the level is locked, and debug builds unlock every button.
 * LoadLevel records the chosen level, has ParkingLotsControl swap buildings, spawns the loading
 * widget and then waits to load the scene.
 */
using UnityEngine;

public class LevelButtonControl : MonoBehaviour {
	
	public tk2dSprite[] levelNum;
	public tk2dUIItem button;
	public tk2dSprite lockSprte;
	public int currenLandMarkIndex;
	public tk2dSprite star1;
	public tk2dSprite star2;
	public tk2dSprite star3;
	[HideInInspector]
	public 	int level=-1;
	/// <summary>
	/// Stored star count: -1 means the level has no save, and 0 to 3 means it was played with that
	/// many stars.
	/// </summary>
	int grade=-1;

	// Use this for initialization
	void Start () {
		// Everything after the first seven characters of the name must parse as an integer, or
		// Convert throws.
		level=System.Convert.ToInt32(button.name.Substring(7));
		if(level<10){
			levelNum[0].spriteId=levelNum[0].GetSpriteIdByName("Num"+level%10);
		}else{
			levelNum[1].spriteId=levelNum[1].GetSpriteIdByName("Num"+level%10);
			levelNum[0].spriteId=levelNum[0].GetSpriteIdByName("Num"+level/10);
		}
		if(GameData.isDebugVersion){
			grade=PlayerPrefs.GetInt("DebugLevel"+level.ToString(),-1);
		}else{
			grade=PlayerPrefs.GetInt("Level"+level.ToString(),-1);
		}
		lockSprte.renderer.enabled=false;
		switch(grade){
		case -1:
			star1.spriteId=star1.GetSpriteIdByName("DarkStar");
			star2.spriteId=star2.GetSpriteIdByName("DarkStar");
			star3.spriteId=star3.GetSpriteIdByName("DarkStar");
			// Level 1 is never locked, and later levels unlock once the previous level's stored
			// grade is above 0.
			if(level==1){
				button.enabled=true;
			}else if(PlayerPrefs.GetInt("Level"+(level-1).ToString(),-1)>0){
				button.enabled=true;
			}else{
				button.enabled=false;
				lockSprte.renderer.enabled=true;
				star1.renderer.enabled=false;
				star2.renderer.enabled=false;
				star3.renderer.enabled=false;
			}
			break;
		case 0:
			star1.spriteId=star1.GetSpriteIdByName("DarkStar");
			star2.spriteId=star2.GetSpriteIdByName("DarkStar");
			star3.spriteId=star3.GetSpriteIdByName("DarkStar");
			break;
		case 1:
			star1.spriteId=star1.GetSpriteIdByName("LightStar");
			star2.spriteId=star2.GetSpriteIdByName("DarkStar");
			star3.spriteId=star3.GetSpriteIdByName("DarkStar");
			break;
		case 2:
			star1.spriteId=star1.GetSpriteIdByName("LightStar");
			star2.spriteId=star2.GetSpriteIdByName("LightStar");
			star3.spriteId=star3.GetSpriteIdByName("DarkStar");
			break;
		case 3:
			star1.spriteId=star1.GetSpriteIdByName("LightStar");
			star2.spriteId=star2.GetSpriteIdByName("LightStar");
			star3.spriteId=star3.GetSpriteIdByName("LightStar");
			break;
		}
		// Debug builds override any lock chosen above.
		if(GameData.isDebugVersion){
			button.enabled=true;
			lockSprte.renderer.enabled=false;
			star1.renderer.enabled=true;
			star2.renderer.enabled=true;
			star3.renderer.enabled=true;
		}
	}
	void LoadLevel(){
		GameData.currentLevel=level;
		// FreshLoadLevel takes a zero-based index, so level 1 maps to 0.
		ParkingLotsControl.GetInstance().FreshLoadLevel(GameData.currentLevel-1);
		GameData.InstantiateLoading(new Vector3(0,-1000,-2));
		StartCoroutine(GameData.WaitAndLoadLevel(2f));
	}
}
