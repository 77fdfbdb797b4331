// Stand-in for the native plug-in (not the real plug-in): there is no native audio session, so
// the check reports nothing.

public static class NativePlugin
{
	/// <summary>Asks the native side whether another app is playing audio; here it does nothing.</summary>
	public static void CheckIfOtherAudioIsPlaying()
	{
	}
}
