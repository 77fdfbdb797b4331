namespace mySystem.io
{
	// 接続
	public interface Connection
	{
		// 閉じる
		void close();
	}
}
