/*
 * Integer result codes for a license check: six codes from 0 to 5 and three error codes from 0x101
 * to 0x103.
 */
namespace com.android.vending.licensing
{
	public class LicenseValidator
	{
		public const int LICENSED = 0;
		public const int NOT_LICENSED = 1;
		public const int LICENSED_OLD_KEY = 2;
		public const int ERROR_NOT_MARKET_MANAGED = 3;
		public const int ERROR_SERVER_FAILURE = 4;
		public const int ERROR_OVER_QUOTA = 5;
		
		public const int ERROR_CONTACTING_SERVER = 0x101;
		public const int ERROR_INVALID_PACKAGE_NAME = 0x102;
		public const int ERROR_NON_MATCHING_UID = 0x103;
	}
}
