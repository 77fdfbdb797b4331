namespace mySystem.ui
{
	/// <summary>i-appli Frame: the soft key numbers used with Canvas_.setSoftLabel.</summary>
	public class Frame
	{
		public const int SOFT_KEY_1 = 0;
		public const int SOFT_KEY_2 = 1;
	}
}
