namespace mySystem.io
{
	// 出力ストリーム
	public interface DataOutput
	{
		// 書き込み
		void write(byte[] b);
	}
}
