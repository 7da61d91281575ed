/*
 * Holds static game state shared across scenes: sound and music settings, pause, game-over and win
 * flags, remaining time, level numbers and game-over messages. It also has scene-loading and
 * loading-indicator helpers. GameMain sets gameTime for each level and calls Reset, and other
 * scripts read and write these fields directly.
 */
using UnityEngine;
using System.Collections;

public class GameData : MonoBehaviour
{
	   public static GameObject loadingPlayerPrefs;
	
	void Update () {
	

	}
    
    public static bool isOnSound = true;
    public static bool isOnBgm = true;
    public static float soundValue =1.0f;
    public static float bgmValue =1.0f;
    public static bool isPC=true;
	
	
	public static bool isStop=false;
	
	public static float  gameTime=30.0f;
	
	public static bool isGameOver=false;
	
	public static bool isWin=false;
	
	/// <summary>
	/// Grade thresholds in seconds of time left. GetCurrentGrade counts how many of them gameTime
	/// reaches.
	/// </summary>
	public static int[] winTime=new int[3]{40, 75, 120};
	
	public static int currentLevel = 16;
	
	public static int totalLevel =20;

	public static bool isDebugVersion = false;
	
	public static bool isEnglishVersion = false;
	
	
	/// <summary>
	/// Indexed by cause: DogControl uses 1 and the GameMain timeout uses 3.
	/// </summary>
	public static string[] gameOverMsg={"You just bumped\ninto a passer-by.","You just bumped\ninto a dog.","Ambulance crash.","Timeout"};
	/// <summary>
	/// Reset clears only the flags, not gameTime, so callers set the time themselves.
	/// </summary>
	public static void Reset()
	{
		isGameOver=false;
		isStop=false;
		isWin=false;
	}
	
    public static void SetSound(bool isOn)
    {
        isOnSound=isOn;
    }
	
	public static IEnumerator WaitAndLoadLevel (float waitTime)
	{
        // Wait for X seconds
        yield return new WaitForSeconds(waitTime);
	}
	
	public static IEnumerator Wait(float waitTime)
	{
        // Wait for X seconds
        yield return new WaitForSeconds(waitTime);
	}
	
    public static GameObject InstantiateLoading(Vector3 position)
    {
        // The prefab itself is moved before it is cloned, so the clone appears at the given
        // position. The current scene's controller must assign loadingPlayerPrefs first.
        loadingPlayerPrefs.transform.position=position;
        return (GameObject)Instantiate(loadingPlayerPrefs);
    }
	
	
    public static void MoreGames()
    {
      Debug.Log("MoreGame");
    }
	
    public static void Rate()
    {
     Debug.Log("Rate");
    }
	
	
    public static void LoadChooseLevel()
    {

	   Application.LoadLevel("ChooseLevel");
    }
	
    public static void LoadStartSurface()
    {
      Application.LoadLevel("StartSurface");
    }
	
	
	
	
	/// <summary>
	/// Example: gameTime 80 meets 40 and 75, giving grade 2. gameTime 30 gives 0.
	/// </summary>
	public static int GetCurrentGrade()
	{
      int grade=0;
      
      	for (int i = 0; i < winTime.Length; i++)
		{
			if (GameData.gameTime >= winTime[i])
			{
				grade++;
			}
		}
		
      
	  return grade;
	}
}
