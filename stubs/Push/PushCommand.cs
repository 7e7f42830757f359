// Stand-in for the push-notification plugin (not available here): the command a notification carries.
// No notification arrives here, so the command stays None.
namespace Assets.Plugins.PushPlugin
{
	public enum PushCommand
	{
		None,
		OpenGameCenterMessages
	}
}
