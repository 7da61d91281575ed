/*
 * Cycles three lights, enabling one at a time and moving to the next once its lightTimes duration
 * runs out.
 */
using UnityEngine;

public class TrafficLightControl : MonoBehaviour {
	public int currentLightIndex = 1;
	public Light[] lights;
	public int[] lightTimes;
	public float lightLeftTime;

	// Use this for initialization
	void Start () {
        /*
         * fixed position lights
		 */

        Light tempLight = lights[1];
        // Entries 1 and 2 of both arrays are swapped together so each light keeps its own
        // duration.
        lights[1] = lights[2];
        lights[2] = tempLight;
        int tempTime = lightTimes[1];
        lightTimes[1] = lightTimes[2];
        lightTimes[2] = tempTime;

		for (int i = 0; i < 3; i++) {
			lights[i].enabled = false;
		}
		lightLeftTime = lightTimes[currentLightIndex];
		lights[currentLightIndex].enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		lightLeftTime -= Time.deltaTime;
		if (lightLeftTime < 0) {
			lights[currentLightIndex].enabled = false;
			currentLightIndex++;
			// Wraps to 0..2, so after light 2 comes light 0.
			currentLightIndex %= 3;
			lightLeftTime = lightTimes[currentLightIndex];
			lights[currentLightIndex].enabled = true;
		}
	}
}
