// Stand-in for tk2d's tk2dSprite: keeps its sprite id (numbered by name) and color (nothing is drawn).
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public int spriteId;

	public int GetSpriteIdByName(string name)
	{
		return tk2dSpriteCollectionData.Default.GetSpriteIdByName(name);
	}

	public void SetSprite(string name)
	{
		spriteId = GetSpriteIdByName(name);
	}
}
