// Stand-in for iTween: MoveTo moves the object to "position", if given, over "time" seconds of game time,
// then sends "oncomplete" to the object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	Vector3 from;
	float elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.from = target.transform.position;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
		float p = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
		if (args["position"] is Vector3 to) transform.position = Vector3.Lerp(from, to, p);
		if (p < 1) return;
		Destroy(this);
		if (args["oncomplete"] is string method) gameObject.SendMessage(method);
	}
}
