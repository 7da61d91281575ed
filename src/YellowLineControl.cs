/*
 * At wake, detaches this line and its two end markers from their parents, then centres, stretches
 * and turns the line between the ends and tiles its texture.
 */
using UnityEngine;

public class YellowLineControl : MonoBehaviour {
	public Transform[] bothEnds;

	// Use this for initialization
	void Awake () {
		transform.parent = null;
		if (bothEnds.Length == 2) {
			bothEnds[0].parent = null;
			bothEnds[0].localScale = Vector3.one * 5;
			bothEnds[1].parent = null;
			bothEnds[1].localScale = Vector3.one * 5;
			Vector3 center = (bothEnds[0].position + bothEnds[1].position) / 2;			
			center.y = transform.position.y;
			transform.position = center;
			
			Vector3 scale = transform.localScale;
			// Scale x is twice the end-to-end distance, so ends 10 apart give 20.
			scale.x = (bothEnds[0].position - bothEnds[1].position).magnitude * 2;
			transform.localScale = scale;
			
			Vector3 lookup = bothEnds[0].position - bothEnds[1].position;
			lookup.y = 0;
			// Vector3.Angle is unsigned, so the sign of z chooses the reference axis.
			if (lookup.z < 0) {
				lookup.y = Vector3.Angle(lookup, Vector3.right);
			} else {
				lookup.y = Vector3.Angle(lookup, Vector3.left);
			}			
			lookup.x = transform.rotation.eulerAngles.x;
			lookup.z = transform.rotation.eulerAngles.z;
			transform.rotation = Quaternion.Euler(lookup);
		}
		name = "YellowLine";
		// One texture repeat per 5 units of scale, so 20 tiles it 4 times.
		renderer.materials[0].mainTextureScale = new Vector2(transform.localScale.x / 5, 1);
	}
}
