namespace mySystem.ui
{
	/// <summary>Fixed-point helpers: 1.0 is NORMARIZE_PARAM.</summary>
	public class MyMath
	{
		public const int NORMARIZE_PARAM = 4096;
	}
}
