// Stand-in for SmoothMoves' user trigger event: a tag that a clip raises at a set time, on a bone.
namespace SmoothMoves
{
	public delegate void UserTriggerDelegate(UserTriggerEvent triggerEvent);

	public class UserTriggerEvent
	{
		public string tag;
		public string boneName;
	}
}
