/*
 * Hands a MediaPresenter's actions to a listener as an integer type and parameter.
 */
namespace mySystem.resource
{
	// メディアのアクション
	public interface MediaListener
	{
		void mediaAction(MediaPresenter source, int type, int param);
	}
}
