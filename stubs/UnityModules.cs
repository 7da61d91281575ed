// Stand-in for the rest of the Unity engine API the scripts call: time, input, cameras, colliders, rigid
// bodies, sound, lights, rendering, scenes, coroutine waits, WWW, PlayerPrefs and logging. Plain state
// holders; nothing is rendered or simulated, and the start feeds input and contacts through Stubs.Engine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Stubs;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get { return Engine.step; } }
		public static float time { get { return (float)Engine.now; } }
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// Fed by the start, one frame at a time: a key or button is up or down only in the frame it changes.
	public static class Input
	{
		internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static bool buttonDown, buttonUp;
		internal static List<Touch> touchList = new List<Touch>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 600;
	}

	// An orthographic camera looking along +z: orthographicSize world units from the screen's middle to its top.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		float Unit { get { return orthographicSize * 2 / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / Unit + Screen.width / 2f, (p.y - c.y) / Unit + Screen.height / 2f, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
	}

	// A box the size of its transform's scale around the transform's position.
	public class Collider : Component
	{
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; !(t is null); t = t.parent)
					if (t.GetComponent<Rigidbody>() is Rigidbody body) return body;
				return null;
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 c = transform.position, size = transform.localScale;
			float near = 0, far = maxDistance;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i], low = c[i] - size[i] / 2, high = c[i] + size[i] / 2;
				if (d == 0)
				{
					if (o < low || o > high) return false;
					continue;
				}
				float t1 = (low - o) / d, t2 = (high - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			hitInfo.distance = near;
			hitInfo.point = ray.origin + ray.direction * near;
			return true;
		}
	}

	public class WheelCollider : Collider
	{
		public float motorTorque, steerAngle, brakeTorque;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass, velocity, angularVelocity;
		public bool isKinematic;
	}

	// Records what the scripts ask of it; no sound is played.
	public class AudioSource : Behaviour
	{
		public bool loop, mute;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Light : Behaviour { }

	public class Animator : Behaviour
	{
		public Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string name, float value) { floats[name] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1, 1);
	}

	public class Shader : Object { }

	public class Texture : Object
	{
		public int width, height;
	}

	public enum TextureFormat { ARGB32 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Engine.LoadLevel(Engine.SceneIndex(name)); }
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.LoadLevelAsync(Engine.SceneIndex(levelName)); }
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public class YieldInstruction { }

	// Progress rises over some frames; the scene loads when it is done.
	public class AsyncOperation : YieldInstruction
	{
		internal int scene, steps;
		public float progress { get { return steps / 10f; } }
		public bool isDone { get { return steps >= 10; } }
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A real HTTP GET through HttpClient, which honours the machine's proxy setting. It finishes before the
	// constructor returns, so a coroutine that yields it goes on in the next coroutine pass.
	public class WWW
	{
		public byte[] bytes = new byte[0];
		public string error;
		public bool isDone { get { return true; } }

		public WWW(string url)
		{
			try
			{
				using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
					bytes = client.GetByteArrayAsync(url).Result;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
				Debug.Log("WWW " + url + ": " + error);
			}
		}

		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		// Takes the image's size from its PNG header.
		public void LoadImageIntoTexture(Texture2D tex)
		{
			if (bytes.Length < 24 || Encoding.ASCII.GetString(bytes, 1, 3) != "PNG") return;
			tex.width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
			tex.height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.resources.TryGetValue(path, out Object o) ? o : null; }
	}

	public static class Handheld
	{
		public static void Vibrate() { Debug.Log("Vibrate"); }
	}
}
