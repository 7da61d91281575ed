// Stand-in for the ad service's handler: LoadAd only logs a line.
using UnityEngine;

public class AdsHandler
{
	public static AdsHandler Instance { get; } = new AdsHandler();
	public void LoadAd() { Debug.Log("AdsHandler: LoadAd"); }
}
