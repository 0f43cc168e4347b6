/*
 * A struct, so it is copied on assignment; it holds a long score, a texture, two ints and a
 * string.
 */
using UnityEngine;

public struct WorldInfo
{
	public long score;

	public Texture2D texture;

	public int data_index;

	public string imgurl;

	public int imagebird;
}
