// Stand-in for 2D Toolkit's sprite: it keeps the name of the sprite it shows; its object has a
// renderer.
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dSprite : MonoBehaviour
{
	[SerializeField]
	private string spriteName = string.Empty;

	public Color color = Color.white;

	public void SetSprite(string name)
	{
		spriteName = name;
	}

	public tk2dSpriteDefinition GetCurrentSpriteDef()
	{
		return new tk2dSpriteDefinition { name = spriteName };
	}
}
