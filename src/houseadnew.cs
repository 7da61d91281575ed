/*
 * Shows a downloaded ad banner on this NGUI object and opens its link when clicked. Start launches
 * loadbanner, which fetches a response holding a click URL and an image URL, loads the image into
 * a texture and attaches a UITexture. OnClick uses the stored click URL, and OnDestroy frees the
 * texture.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("NGUI/Interaction/Button")]
public class houseadnew: MonoBehaviour
{
	public int timer;
	public  bool destroyads;
	string bannerid="YOUR_BANNER_ID";
	public int bwidth=200;
	public  int bheight=166;
	public float bxp=0.75f;
	public float byp=0.4f;
	Texture2D bannerimg;
	string bannerurl;
	bool loadedinfo=false;
	public System.Collections.Generic.List<EventDelegate> onClick = new System.Collections.Generic.List<EventDelegate>();
	public static UIButton current;

	void Start()
	{
		// Renames the object four levels up, so the hierarchy must have that many ancestors.
		transform.parent.parent.parent.parent.name="housead";
		StartCoroutine(loadbanner());
	}

	void OnClick()
	{
		print ("click");
		StartCoroutine(makeclick());

	}

	float ratioscale;
	float newObjectWidth;
	float newObjectHeight;

	IEnumerator loadbanner()
	{

		print (" loadhttp://ads.example/md.request.php?s="+bannerid+"&o=YOUR_DEVICE_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
		WWW www = new WWW ("http://ads.example/md.request.php?s="+bannerid+"&o=YOUR_DEVICE_ID&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");

		yield return www;

		// Splits on "-vg-": "a-vg-b-vg-c" gives index 1 "b" as the click URL and index 2 "c" as
		// the image URL.
		string[] arr =www.text.Split (new string[]{"-vg-"},System.StringSplitOptions.None);
		// With fewer than three parts the coroutine stops and no banner is shown.
		if(arr.Length<3) yield break;

		bannerurl=arr[1];

		www = new WWW (arr[2]);

		bannerimg=new Texture2D(300,250,TextureFormat.ARGB32,false);

		yield return www;

		www.LoadImageIntoTexture (bannerimg);

		print ("start "+Screen.width);




			newObjectWidth = bwidth;

			newObjectHeight =bheight;

		loadedinfo=true;
		
		print ("loadbanner");

		// The UITexture is added only after the image has loaded.
		gameObject.AddComponent(typeof(UITexture));

		tempmat.mainTexture=bannerimg;
		gameObject.GetComponent<UITexture>().material=tempmat;

		gameObject.GetComponent<UITexture>().shader=null;

	}

	public Material tempmat;

	IEnumerator makeclick()
	{
		// Asks the server for the target link and opens the text it returns.
		WWW www=new WWW(bannerurl+"&givelink=1");
		yield return www;
		Application.OpenURL(www.text);
	}




	void OnDestroy()
	{
		print ("bye ads");
		// Frees the texture created in loadbanner.
		if(bannerimg!=null) Destroy(bannerimg);

	}

}
