// Stand-in for 2D Toolkit (tk2d): sprites, tiled sprites, text meshes and UI items with only the members the
// scripts call. Clicks, presses and releases come from the start; a disabled or inactive item ignores them.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData
{
	public string[] spriteNames = new string[0];
}

[RequireComponent(typeof(Renderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
	public int spriteId;
	public tk2dSpriteCollectionData Collection = new tk2dSpriteCollectionData();

	public int GetSpriteIdByName(string name) { return Array.IndexOf(Collection.spriteNames, name); }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dTiledSprite : tk2dBaseSprite
{
	public Vector2 dimensions;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public void Commit() { }
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;

	public void Click()
	{
		if (enabled && gameObject.activeInHierarchy) OnClick?.Invoke();
	}
}

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);
	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonUpEvent;

	public void Press()
	{
		if (enabled && gameObject.activeInHierarchy) ButtonDownEvent?.Invoke(this);
	}

	public void Release()
	{
		if (enabled && gameObject.activeInHierarchy) ButtonUpEvent?.Invoke(this);
	}
}

public class tk2dUIToggleButton : MonoBehaviour
{
	public GameObject onStateGO, offStateGO;
	public event Action<tk2dUIToggleButton> OnToggle;
	bool isOn;

	// Shows the state object that matches.
	public bool IsOn
	{
		get { return isOn; }
		set
		{
			isOn = value;
			onStateGO?.SetActive(value);
			offStateGO?.SetActive(!value);
		}
	}

	public void Click()
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		IsOn = !IsOn;
		OnToggle?.Invoke(this);
	}
}

public class tk2dUIScrollbar : MonoBehaviour
{
	float value;
	public float Value { get { return value; } set { this.value = Mathf.Clamp01(value); } }
}

public class tk2dUIManager : MonoBehaviour { }
