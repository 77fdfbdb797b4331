namespace mySystem.resource
{
	/// <summary>Plays one media resource; the source of MediaListener events.</summary>
	public class MediaPresenter
	{
	}
}
