/*
 * Wires the back button to the start screen and sets background music from the stored settings.
 */
using UnityEngine;

public class HelpControl : MonoBehaviour {

	public AudioSource bgMusic;
	public tk2dUIItem b_Goback;

	void Start () {

		b_Goback.OnClick += GameData.LoadStartSurface;

		bgMusic.mute = !GameData.isOnBgm;
		bgMusic.volume = GameData.bgmValue;
		if(GameData.isOnBgm)
			bgMusic.Play();

	
	}
}
