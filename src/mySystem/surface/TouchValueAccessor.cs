/*
 * Reads touch values by type and index, and writes them by type only.
 */
namespace mySystem.surface
{
	// タッチ位置値操作インターフェース
	public interface TouchValueAccessor
	{
		int getTouchValue(int type,int index);
		void setTouchValue(int type,int value);
	}
}
