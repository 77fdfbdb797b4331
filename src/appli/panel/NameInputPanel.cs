namespace appli.panel
{
	// The title's name-entry panel; TitleForm keeps a field of it and enters the name through
	// BririlinPlugin.MainPanel, so nothing more is called on it.
	public class NameInputPanel
	{
	}
}
