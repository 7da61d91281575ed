using UnityEngine;

public class FlashControl : MonoBehaviour {
	
	public tk2dSprite sprite;
	
	public bool inflash;
	
	public Color darkColor;
	
	public Color lightColor;
	
	int frame = 5;
	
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
               // Dark at frame 0 and light at FlashSpeed/2, in a cycle of FlashSpeed frames; with
               // 10 the colour changes every 5 frames.
               if (frame == 0)
               {
				  
				  sprite.color=darkColor;
				  
               }
               else if (frame == FlashSpeed / 2)
               {
                 sprite.color=lightColor;
               }

               frame += 1;
               frame = frame % FlashSpeed;
	   }
}
	
	public void StartFlash()
	{
		inflash=true;
		frame=0;
		
	}
	/// <summary>
	/// Stopping leaves the sprite at the dark colour.
	/// </summary>
	public void StopFlash()
	{
		inflash=false;
		frame=0;
		sprite.color=darkColor;
	}
}
