// Stand-in for SmoothMoves' collider trigger event: a bone of the animation touched another collider.
using UnityEngine;

namespace SmoothMoves
{
	public delegate void ColliderTriggerDelegate(ColliderTriggerEvent triggerEvent);

	public class ColliderTriggerEvent
	{
		// The game names the same values both ways.
		public enum TRIGGER_TYPE
		{
			ENTER = 0,
			EXIT = 1,
			TRIGGER_ENTER = ENTER,
			TRIGGER_EXIT = EXIT,
		}

		public TRIGGER_TYPE triggerType;
		public string boneName;
		public Collider otherCollider;
	}
}
