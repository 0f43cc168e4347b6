// Stand-in for tk2d's tk2dSpriteAnimator: plays a clip for its length of game time, then stops and calls AnimationCompleted.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dSpriteAnimator : MonoBehaviour
{
	// Clip name -> length in seconds, as the missing animation assets would say; a clip not listed lasts DefaultClipLength.
	public static Dictionary<string, float> ClipLengths = new Dictionary<string, float>();
	public static float DefaultClipLength = 1f;

	public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public tk2dSpriteAnimationClip CurrentClip;
	private float clipTime;
	private bool playing;

	public tk2dSprite Sprite
	{
		get { return GetComponent<tk2dSprite>() ?? gameObject.AddComponent<tk2dSprite>(); }
	}

	// With no clip named, the current clip plays again (a clip named "default" before any).
	public void Play()
	{
		Play(CurrentClip != null ? CurrentClip.name : "default");
	}

	public void Play(string name)
	{
		float length;
		CurrentClip = new tk2dSpriteAnimationClip(name, ClipLengths.TryGetValue(name, out length) ? length : DefaultClipLength);
		clipTime = 0f;
		playing = true;
	}

	public void Stop()
	{
		playing = false;
	}

	void Update()
	{
		if (!playing) return;
		clipTime += Time.deltaTime;
		if (clipTime < CurrentClip.length) return;
		playing = false;
		if (AnimationCompleted != null) AnimationCompleted(this, CurrentClip);
	}
}
