// Stand-in for tk2d's animation clip: its name and its length in seconds (the clip asset is missing).
public class tk2dSpriteAnimationClip
{
	public string name;
	public float length;

	public tk2dSpriteAnimationClip(string name, float length)
	{
		this.name = name;
		this.length = length;
	}
}
