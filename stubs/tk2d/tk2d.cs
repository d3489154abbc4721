// Stand-in for the 2D Toolkit asset: buttons with their events (the host presses them), sprites with
// colour, scale and sprite choice, sprite collections of blank placeholder art, and the camera.
using System.Collections.Generic;
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);
	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonPressedEvent;

	/// <summary>Host side: a touch on the button, down and then released on it.</summary>
	public void Press()
	{
		ButtonDownEvent?.Invoke(this);
		ButtonPressedEvent?.Invoke(this);
	}
}

/// <summary>Blank placeholder art: a definition of spriteSize for each name asked.</summary>
public class tk2dSpriteCollectionData : Object
{
	public Vector3 spriteSize = new Vector3(4, 4, 0);
	public readonly List<tk2dSpriteDefinition> spriteDefinitions = new List<tk2dSpriteDefinition>();

	public int GetSpriteIdByName(string name)
	{
		int id = spriteDefinitions.FindIndex(d => d.name == name);
		if (id >= 0) return id;
		spriteDefinitions.Add(new tk2dSpriteDefinition { name = name, size = spriteSize });
		return spriteDefinitions.Count - 1;
	}
}

public class tk2dSpriteDefinition
{
	public string name;
	public Vector3 size;
	public Bounds GetUntrimmedBounds() { return new Bounds(Vector3.zero, size); }
}

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(Renderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public tk2dSpriteCollectionData Collection;
	public int spriteId;

	public tk2dSpriteDefinition CurrentSprite { get { return Collection.spriteDefinitions[spriteId]; } }
	public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }
	public void SetSprite(string spriteName) { spriteId = Collection.GetSpriteIdByName(spriteName); }
	public void SetSprite(tk2dSpriteCollectionData newCollection, string spriteName) { Collection = newCollection; SetSprite(spriteName); }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite { }

public class tk2dCamera : MonoBehaviour { }
