// Stand-in for NGUI: the button and event delegate types the house ad names, and UITexture, which holds
// the material and shader it is given.
using UnityEngine;

public class UIButton : MonoBehaviour { }

public class EventDelegate { }

public class UITexture : MonoBehaviour
{
	public Material material;
	public Shader shader;
}
