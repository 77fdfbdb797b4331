/*
 * Declares AppData's instance state: event lists, step counters, flags and small int arrays, all
 * set by field initializers before the private constructor calls _init.
 */
using System.Collections.Generic;

namespace appli.resource
{
	public partial class AppData
	{	
		public List<object> fixedEventStock = new List<object>();
		public List<object> subEvent = new List<object>();
		private int debugExeNum_ = DEBUG_PRO_INIT;
		
		/// <summary>
		/// Every flag starts false, and the array length is fixed by DEBUG_FLAG_ALL_NUM.
		/// </summary>
		public bool[] debugFlag = new bool[DEBUG_FLAG_ALL_NUM];
		public int inProExeNum_ = IN_PROCESS_INIT;
		
		public int menuExeNum_ = MENU_WINDOW_OPEN;
		
		private int str_r=30;
		private int str_g=30;
		private int str_b=30;
		private int rect_r=255;
		private int rect_g=184;
		private int rect_b=97;
		private int[] getIsometricView_tmp = new int[2];
		private int[] getCellLocation_tmp = new int[2];
		private int[] transormTopView_tmp = new int[2];
		public int[] playPoint = new int[PLAY_POINT_ALL_NUM];
		
		
		private int[] getEvenlyDivisionArea_tmp_ = new int[2];
		
		
		/// <summary>
		/// Private, so only code inside AppData can create an instance.
		/// </summary>
		private AppData(){
			_init();
		}
}
}
