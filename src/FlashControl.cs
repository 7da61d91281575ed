using UnityEngine;

public class FlashControl : MonoBehaviour {
	
	public tk2dSprite sprite;
	
	public bool inflash;
	
	public Color darkColor;
	
	public Color lightColor;
	
	int i = 5;
	
	public int FlashSpeed =10;
	
	// Use this for initialization
	void Start () {
        
		Debug.Log("FlashControl : " + gameObject.name + " in " + gameObject.transform.root.gameObject.name);
		
        darkColor= new Color(1,1,1,0.6f);
		
		lightColor= new Color(1,1,1,1);
		
		StopFlash();
}

	// Update is called once per frame
	void Update () {
	
	   if(inflash)
	   {
               // One frame dark at i = 0 and one light at FlashSpeed/2 per cycle of FlashSpeed
               // frames; with 10 the colour changes every 5 frames.
               if (i == 0)
               {
				  
				  sprite.color=darkColor;
				  
               }
               else if (i == FlashSpeed / 2)
               {
                 sprite.color=lightColor;
               }

               i += 1;
               i = i % FlashSpeed;
	   }
}
	
	public void StartFlash()
	{
		inflash=true;
		i=0;
		
	}
	/// <summary>
	/// Stopping leaves the sprite at the dark colour.
	/// </summary>
	public void StopFlash()
	{
		inflash=false;
		i=0;
		sprite.color=darkColor;
	}
}
