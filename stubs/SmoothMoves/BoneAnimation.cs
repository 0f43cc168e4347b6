// Stand-in for SmoothMoves' BoneAnimation: plays a clip for its length of game time, raising the clip's user triggers on the way, and passes its collider's triggers on as bone collider events (nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
	[RequireComponent(typeof(MeshRenderer))]
	public class BoneAnimation : MonoBehaviour
	{
		// What the missing animation assets would say: clip name -> length in seconds (DefaultClipLength when absent),
		// and clip name -> the user triggers it raises, in time order (seconds from the clip's start, tag, bone name).
		public static Dictionary<string, float> ClipLengths = new Dictionary<string, float>();
		public static float DefaultClipLength = 1f;
		public static Dictionary<string, List<(float time, string tag, string boneName)>> ClipTriggers = new Dictionary<string, List<(float time, string tag, string boneName)>>();

		private UserTriggerDelegate userTriggers;
		private ColliderTriggerDelegate colliderTriggers;
		private string clip;
		private float clipTime;
		private int nextTrigger;
		private int playCount;
		private bool playing;

		public void Play(string clipName)
		{
			clip = clipName;
			clipTime = 0f;
			nextTrigger = 0;
			playCount++;
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}

		public bool IsPlaying(string clipName)
		{
			return playing && clip == clipName;
		}

		public void RegisterUserTriggerDelegate(UserTriggerDelegate d)
		{
			userTriggers += d;
		}

		public void RegisterColliderTriggerDelegate(ColliderTriggerDelegate d)
		{
			colliderTriggers += d;
		}

		// Raises a bone collider event to the registered delegates; the engine's trigger messages to this object come here with the object's name as the bone.
		public void RaiseColliderTrigger(string boneName, Collider other, ColliderTriggerEvent.TRIGGER_TYPE type)
		{
			if (colliderTriggers != null)
				colliderTriggers(new ColliderTriggerEvent { triggerType = type, boneName = boneName, otherCollider = other });
		}

		void OnTriggerEnter(Collider other)
		{
			RaiseColliderTrigger(gameObject.name, other, ColliderTriggerEvent.TRIGGER_TYPE.ENTER);
		}

		void OnTriggerExit(Collider other)
		{
			RaiseColliderTrigger(gameObject.name, other, ColliderTriggerEvent.TRIGGER_TYPE.EXIT);
		}

		// The bone's transform: a child of that name, made on first lookup.
		public Transform GetBoneTransform(string boneName)
		{
			Transform bone = transform.Find(boneName);
			if (bone == null)
			{
				bone = new GameObject(boneName).transform;
				bone.parent = transform;
				bone.localPosition = Vector3.zero;
			}
			return bone;
		}

		// Texture and bone visibility only change what is drawn.
		public void SwapTexture(string fromAtlas, string fromTexture, string toAtlas, string toTexture) { }

		public void RestoreBoneTexture(string boneName) { }

		public void HideBone(string boneName, bool hide) { }

		void Update()
		{
			if (!playing) return;
			clipTime += Time.deltaTime;
			List<(float time, string tag, string boneName)> triggers;
			if (ClipTriggers.TryGetValue(clip, out triggers))
			{
				int count = playCount;
				while (playing && count == playCount && nextTrigger < triggers.Count && triggers[nextTrigger].time <= clipTime)
				{
					var t = triggers[nextTrigger++];
					if (userTriggers != null) userTriggers(new UserTriggerEvent { tag = t.tag, boneName = t.boneName });
				}
				if (!playing || count != playCount) return;
			}
			float length;
			if (clipTime >= (ClipLengths.TryGetValue(clip, out length) ? length : DefaultClipLength)) playing = false;
		}
	}
}
