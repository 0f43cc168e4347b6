// Stand-in for tk2d's sprite collection: the collection asset is missing, so every sprite name exists and is numbered as it is first asked for.
using System.Collections.Generic;

public class tk2dSpriteCollectionData
{
	public static readonly tk2dSpriteCollectionData Default = new tk2dSpriteCollectionData();

	private List<string> spriteNames = new List<string>();

	public int GetSpriteIdByName(string name)
	{
		int id = spriteNames.IndexOf(name);
		if (id < 0) { id = spriteNames.Count; spriteNames.Add(name); }
		return id;
	}
}
