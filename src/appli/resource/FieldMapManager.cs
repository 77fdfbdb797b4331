/*
 * Holds the field map's state: the grid of MapChip2 cells, camera and cursor values, and the state
 * numbers of many small menu flows, each kept in its own integer field and compared against the
 * constant groups declared here. The constructor allocates the fixed-size jagged arrays so later
 * code can index them without null checks. select_ sends one shared focus value to whichever flow
 * is active, testing the flows in the same priority order in its getter and setter. loadMap turns
 * comma-separated text rows into the cell grid, places each cell isometrically and applies unlock
 * pairs; in this code mapData stays null until it runs.
 */
using System;
using System.Collections.Generic;
using appli.obj;
using appli.script;
using appli.objectBase;
using appli.surface;

namespace appli.resource
{
public partial class FieldMapManager
    {
        #region 定数
        private const int OBJ_TYPE_HUMAN = 0;
        private const int OBJ_TYPE_MAPCHIP = 1;
        private const int OBJ_TYPE_VEHICLE = 2;
        private const int OBJ_TYPE_WORKER = 3;
        private const int WORK_END_TYPE_NORMAL = 0;
        private const int WORK_END_TYPE_CARD = 1;
        private const int STOCK_TYPE_FOOD = 0;
        private const int STOCK_TYPE_WORK = 1;
        private const int STOCK_TYPE_CARD = 2;
        private const int STOCK_TYPE_MONEY = 3;
        private const int CURSOR_TYPE_ORANGE = 0;
        private const int CURSOR_TYPE_YELLOW = 1;
        private const int CURSOR_TYPE_BLUE = 2;
        public static readonly int TimeDayWidth = 210;


        #region マップ本体関係
        /// <summary>
        /// The four human types use indices 0 to 3, and HUMAN_TYPE_ALL_NUM is their count. That
        /// count sizes the outer dimension of funList_ and funExpList, so adding a type means
        /// raising it as well.
        /// </summary>
        public static readonly int HUMAN_TYPE_NEAR = 0;
        public static readonly int HUMAN_TYPE_CAR = 1;
        public static readonly int HUMAN_TYPE_CITY = 2;
        public static readonly int HUMAN_TYPE_FOREIGN = 3;
        public static readonly int HUMAN_TYPE_ALL_NUM = 4;

        /// <summary>
        /// These four values, 0 to 3, span the same range as the four-element inner arrays that the
        /// constructor gives funExpList.
        /// </summary>
        public static readonly int MAN_EXP = 0;
        public static readonly int WOMAN_EXP = 1;
        public static readonly int MAN_LV = 2;
        public static readonly int WOMAN_LV = 3;
        // ====
        private static readonly int PARAM_NATURE = 0;
        /// <summary>
        /// Together with PARAM_NATURE above, these indices 0 to 2 cover the three-element arrays
        /// mapNowParam_ and mapMaxParam_.
        /// </summary>
        private static readonly int PARAM_SIGHTSEEING = 1;
        private static readonly int PARAM_POPULAR = 2;

        public static readonly int MAX_PARAM = 200;

        // --------------------------
        public static readonly int TOUR_INFO_ID = 0;
        /// <summary>
        /// With TOUR_INFO_ID these are positions 0 to 6 inside one tour record, and
        /// TOUR_INFO_ALL_NUM is their count, 7. A new field has to take the next index, and the
        /// count has to rise with it.
        /// </summary>
        public static readonly int TOUR_INFO_POS_X = 1;
        public static readonly int TOUR_INFO_POS_Y = 2;
        public static readonly int TOUR_INFO_PRICE = 3;
        public static readonly int TOUR_PANEL_ID = 4;
        public static readonly int TOUR_OPEN_TIME = 5;
        public static readonly int TOUR_INFO_GUEST = 6;
        public static readonly int TOUR_INFO_ALL_NUM = 7;

        // process実行用state定数
        private static readonly int IN_PROCESS_INIT = -999999999;
		/// <summary>
		/// The process sentinels are large negative numbers, so they cannot collide with the small
		/// non-negative state numbers used elsewhere. proTourDetailsExeNum_ starts at
		/// IN_PROCESS_INIT.
		/// </summary>
		private static readonly int IN_PROCESS_RUN = -888888888;
		private static readonly int IN_PROCESS_END = -777777777;


        // マップ表示範囲＆マップ開始位置定数
        public static readonly int VIEW_X = 0;
        public static readonly int VIEW_Y = 21;
        public static int VIEW_W = 240;
        /// <summary>
        /// VIEW_H depends on static initializer order. VIEW_Y is declared above it, so it is
        /// already 21 and VIEW_H becomes 240 - 21 = 219. If VIEW_Y were moved below, it would still
        /// read 0 here and VIEW_H would be 240. VIEW_W and VIEW_H are not readonly, so other code
        /// can change them at run time.
        /// </summary>
        public static int VIEW_H = (240 - VIEW_Y);
        private static readonly int CURSOR_HIDE_WAIT = 40;
        public static readonly int PINCH_SACLE_PADDING = 40;

        #endregion

        /// <summary>
        /// The values 0 to 18 are the top-level states held in proExeNum_. select_ compares
        /// proExeNum_ with PRO_TOUR_DELETE_CHECK, so each value must stay distinct.
        /// </summary>
        public static readonly int PRO_MAP_SELECT = 0;
        public static readonly int PRO_MENU_MODE = 1;
        public static readonly int PRO_RIVER_WITH_FISH = 2;
        public static readonly int PRO_SELECT_MAP_CHIP = 3;
        public static readonly int PRO_SAVE = 4;
        public static readonly int PRO_USE_CARD_MODE = 5;
        public static readonly int PRO_TOUR_DELETE_CHECK = 6;
        public static readonly int PRO_WORK_END = 7;
        public static readonly int PRO_FUN_ADD = 8;
        public static readonly int PRO_GET_TITLE = 9;
        public static readonly int PRO_GET_SERVICE = 10;
        public static readonly int PRO_FIND_NEW_FISH = 11;
        public static readonly int PRO_FINE_NEW_TITLE = 12;
        public static readonly int PRO_WORK_SELECT = 13;
        public static readonly int PRO_SHOW_INFO_OFFICE = 14;
        public static readonly int PRO_CREATE_TOUR = 15;
        public static readonly int PRO_FIND_NEW_TOUR = 16;
        public static readonly int PRO_FISHING = 17;
        public static readonly int PRO_RESEARCH_END = 18;

        // ジャンプメニュー
        public static readonly int GO_TO_THIS=0;

        private static readonly int MINI_MENU_W = 19;
        private static readonly int MINI_MENU_FRAME_LENGTH = 5;


        #region ゲームオブジェクト複数枚使用時
        //zsort用。ｘｙと1次元配列要素数差
        private static readonly int GOBJP_TYPE = 0;
        /// <summary>
        /// Together with GOBJP_TYPE these are column indices into each ZSrotList row. GOBJP_END is
        /// the row length, 4, that the constructor allocates, so a new column must come before
        /// GOBJP_END and that value must rise.
        /// </summary>
        private static readonly int GOBJP_ID = 1;
        private static readonly int GOBJP_POS_Y = 2;
        private static readonly int GOBJP_ANGLE = 3;
        private static readonly int GOBJP_END = 4;
        #endregion

        #region お仕事終了関係
        /// <summary>
        /// These are the states of workEndExeNum_, which starts at WORK_END_PRO_INIT.
        /// </summary>
        private static readonly int WORK_END_PRO_INIT = 0;
        private static readonly int WORK_END_PRO_ANIME = 1;
        private static readonly int WORK_END_PRO_SELECT = 2;
        private static readonly int WORK_END_PRO_LV_UP_PAGE_1 = 3;
        private static readonly int WORK_END_PRO_LV_UP_PAGE_2 = 4;
        private static readonly int WORK_END_PRO_END = 5;
        #endregion


        #region カードを使用時
        /// <summary>
        /// These are the states of useCardExeNum_, which starts at USE_CARD_INIT. useCardOldExeNum_
        /// starts at AppData.ERR_NUM instead.
        /// </summary>
        private static readonly int USE_CARD_INIT = 0;
        private static readonly int USE_CARD_SELECT = 1;
        private static readonly int USE_CARD_CONNECT_PANEL = 2;
        private static readonly int USE_CARD_NEAR_PANEL = 3;
        private static readonly int USE_CARD_CARD_DROP = 4;
        private static readonly int USE_CARD_EFFECT_BALLOON = 5;
        private static readonly int USE_CARD_DIALOG = 6;
        private static readonly int USE_CARD_END = 7;

        private static readonly int USE_CARD_DROP_WAIT = 50;

        /// <summary>
        /// These are the values of cardChangeType_, which starts at CARD_CHANGE_TYPE_NONE.
        /// </summary>
        public static readonly int CARD_CHANGE_TYPE_NONE = 0;
        public static readonly int CARD_CHANGE_TYPE_ADD = 1;
        public static readonly int CARD_CHANGE_TYPE_CONNECT = 2;
        public static readonly int CARD_CHANGE_TYPE_CONNECT_WATER = 3;

        private static readonly int WATER_CONNECT_TYPE_RIVER = 0;
        private static readonly int WATER_CONNECT_TYPE_BIG_RIVER = 1;
        private static readonly int WATER_CONNECT_TYPE_LAKE = 2;

        private static readonly int USE_CARD_RETURN_STATE_THIS = 0;
        private static readonly int USE_CARD_RETURN_STATE_RETURN = 1;
        private static readonly int USE_CARD_RETURN_STATE_COMPLETE = 2;
        #endregion





        #region マップチップにタッチした時
        /// <summary>
        /// These are the states of selectMapChipExeNum_. They run 0 to 3 and then jump to 8 for the
        /// end state. SELECT_MAP_CHIP_SELECT is public and is the state in which select_ sends
        /// focus to selectMapChipFocus_.
        /// </summary>
        private static readonly int SELECT_MAP_CHIP_INIT = 0;
        public static readonly int SELECT_MAP_CHIP_SELECT = 1;
        private static readonly int SELECT_MAP_CHIP_EXE = 2;
        private static readonly int SELECT_MAP_CHIP_ERR_DIALOG = 3;
        private static readonly int SELECT_MAP_CHIP_END = 8;

        /// <summary>
        /// The array has eight entries, matching the COMMAND_ indices 0 to 7 below by position. The
        /// last entry is String.Empty and sits at COMMAND_NONE.
        /// </summary>
        private static string[] selectMapCommandList_ ={
			"去钓鱼","变更鱼"
			,"变更料理","撒鱼饵","变更服务"
			,"使用卡牌"
			,"改良"
			,String.Empty
		};
		
		/// <summary>
		/// Column 0 of each selectMapCommand_ row holds one of these IDs. select_ compares that
		/// column against COMMAND_CHANGE_FISH and COMMAND_NONE, so the values must stay distinct.
		/// </summary>
		private static readonly int COMMAND_GO_FISHING_AREA=0;
		private static readonly int COMMAND_CHANGE_FISH=1;
		private static readonly int COMMAND_CHANGE_SERVICE=2;
		private static readonly int COMMAND_ADD_FOOD=3;
		private static readonly int COMMAND_INFO_CHANGE_SERVICE=4;
		private static readonly int COMMAND_USE_CARD=5;
		private static readonly int COMMAND_WORK=6;
		private static readonly int COMMAND_NONE=7;
		

		// 魚変更
		private static readonly int FISH_CHANGE_INIT = 0;
		/// <summary>
		/// Along with FISH_CHANGE_INIT, these are the states of fishChangeExeNum_.
		/// FISH_CHANGE_SELECT and FISH_CHANGE_LIST_SELECT choose which focus field select_ uses.
		/// </summary>
		private static readonly int FISH_CHANGE_SELECT=1;
		private static readonly int FISH_CHANGE_LIST_SELECT=2;
		private static readonly int FISH_CHANGE_DIALOG=3;
		private static readonly int FISH_CHANGE_END=4;
		// 実り
		private static readonly int HARVEST_CHANGE_INIT = 0;
		/// <summary>
		/// These are the states of harvestChangeExeNum_.
		/// </summary>
		private static readonly int HARVEST_CHANGE_SELECT=1;
		private static readonly int HARVEST_CHANGE_END=2;
		// ホテル
		private static readonly int HOTEL_INIT = 0;
		/// <summary>
		/// These are the states of hotelProExeNum_. While the selected panel is a hotel,
		/// HOTEL_SELECT and HOTEL_LIST_SELECT make select_ use hotelSelectFocus_ and hotelFocus_.
		/// </summary>
		private static readonly int HOTEL_SELECT=1;
		private static readonly int HOTEL_LIST_SELECT=2;
		private static readonly int HOTEL_DELETE_CHECK=3;
		private static readonly int HOTEL_END=4;
		private static readonly string[] notDishStr = new string[]
			{ext.util.Lib.LT("「<0>」一个也没有设置。#@「<0>」一个都不设置的话，就不会有游客来。#@请务必注意。","料理")};
		
        /// <summary>
        /// These are the states of riverWithFishProExeNum_.
        /// </summary>
        private static readonly int RIVER_WITH_FISH_INIT = 0;
        private static readonly int RIVER_WITH_FISH_RUN = 1;
        private static readonly int RIVER_WITH_FISH_ERR = 2;
        private static readonly int RIVER_WITH_FISH_END = 3;
		
        // 餌撒き
		private static readonly int ADD_FOOD_INIT = 0;
		/// <summary>
		/// With ADD_FOOD_INIT these are the states of addFoodExeNum_. select_ reads
		/// addFoodDicedeFocus_ in SELECT and THROW_END, and yields 0 in the two RESULT states.
		/// </summary>
		private static readonly int ADD_FOOD_SELECT = 1;
		private static readonly int ADD_FOOD_THROW_FOOD = 2;
		private static readonly int ADD_FOOD_THROW_END = 3;
		private static readonly int ADD_FOOD_RESULT = 4;
		private static readonly int ADD_FOOD_RESULT_END = 5;
		private static readonly int ADD_FOOD_ERR = 6;
		private static readonly int ADD_FOOD_END = 7;
		
		private int addFoodExeNum_ = ADD_FOOD_INIT;
		private int addFoodFocus_ = 5;
		
		// 営業所
		public int officeExeNum_ = OFFICE_INIT;
		/// <summary>
		/// officeExeNum_ above uses OFFICE_INIT in its initializer even though OFFICE_INIT is
		/// declared later. This works because static readonly fields are set before any instance
		/// initializer runs.
		/// </summary>
		private static readonly int OFFICE_INIT = 0;
		public static readonly int OFFICE_SELECT = 1;
		private static readonly int OFFICE_LIST_SELECT = 2;
		private static readonly int OFFICE_DELETE_CHECK = 3;
		private static readonly int OFFICE_END = 4;
		private static readonly string[] notServiceStr = new string[]
			{ext.util.Lib.LT("「<0>」一个也没有设置。#@「<0>」一个都不设置的话，就不会有游客来。#@请务必注意。","服务")};
		

        #endregion


		#region 地引網、篝火
		/// <summary>
		/// The return states are 0, 1 and 3; the value 2 is not used in this group.
		/// </summary>
		private static readonly int SELECT_MAP_CHIP_RETURN_STATE_THIS=0;
		private static readonly int SELECT_MAP_CHIP_RETURN_STATE_MAP=1;
		private static readonly int SELECT_MAP_CHIP_RETURN_STATE_FISH_AREA=3;
		#endregion


        #region カーソル関係
        /// <summary>
        /// There are three cursor types, 0 to 2, and two cursor modes. cursorType_ starts at -1,
        /// which matches none of these types.
        /// </summary>
        private static readonly int CURSOR_TYPE_1 = 0;
        private static readonly int CURSOR_TYPE_2 = 1;
        private static readonly int CURSOR_TYPE_3 = 2;
        private static readonly int CURSOR_MODE_NORMAL = 0;
        private static readonly int CURSOR_MODE_GRIP = 1;
        #endregion
        

		#region 設置範囲
		public static readonly int MAP_VIEW_AREA_X = 0;
		public static readonly int MAP_VIEW_AREA_Y = 21;
		public static readonly int MAP_VIEW_AREA_W = 240;
		public static int MAP_VIEW_AREA_H = 186;
		#endregion
		
		// 時間帯の背景色
		public static readonly int[] TIME_ZONE_COLORS = new int[]{
				mySystem.ui.Graphics.getColorOfRGB(255,240,230, 12)
				,mySystem.ui.Graphics.getColorOfRGB(190,232,255, 12)
				,mySystem.ui.Graphics.getColorOfRGB(255,129, 51,48)
				,mySystem.ui.Graphics.getColorOfRGB( 31, 55,126,96)
		};
		
		// 働く家人
		private static readonly int WORK_SELECT_INIT = 0;
		/// <summary>
		/// These are the states of workSelectExeNum_. select_ uses workProFocus_ only while this is
		/// WORK_SELECT_WINDOW and workProExeNum_ is WORK_SELECT.
		/// </summary>
		private static readonly int WORK_SELECT_SELECT = 1;
		private static readonly int WORK_SELECT_WINDOW = 2;
		private static readonly int WORK_SELECT_END = 3;
		
		/// <summary>
		/// These are the states of workProExeNum_, which is checked together with
		/// workSelectExeNum_.
		/// </summary>
		private static readonly int WORK_INIT = 0;
		private static readonly int WORK_SELECT = 1;
		private static readonly int WORK_DIALOG = 2;
		private static readonly int WORK_END = 3;
		
		// ツアー一覧
		private static readonly int TOUR_CHANGE_INIT = 0;
		/// <summary>
		/// These are the states of tourChangeExeNum_. In TOUR_CHANGE_SELECT_PANEL_2 and
		/// TOUR_CHANGE_MONTH, select_ reads and writes tourFocus_.
		/// </summary>
		private static readonly int TOUR_CHANGE_SELECT_PANEL = 1;
		private static readonly int TOUR_CHANGE_SELECT_PANEL_2 = 2;
		private static readonly int TOUR_CHANGE_MONTH = 3;
		private static readonly int TOUR_CHANGE_HARVEST_LIST = 4;
		private static readonly int TOUR_CHANGE_ERR = 5;
		private static readonly int TOUR_CHANGE_END = 6;
		
		// 料理、宿、服務の施設あり、家人あり
		public static readonly int TOUR_ALL_OK = 0;
		/// <summary>
		/// The result codes are 0 or distinct powers of two (1, 2, 4), so a combination such as 1 |
		/// 4 = 5 can be told apart by bit tests.
		/// </summary>
		public static readonly int TOUR_NOT_FOOD = 1;
		public static readonly int TOUR_NOT_SHIZAI = 2;
		public static readonly int TOUR_NOT_MONEY = 4;
		private static readonly int[][] CHECK = new int[][]{
			new int[]{0,1}
			,new int[]{1,0}
			,new int[]{1,1}
		};

		#endregion

        #region メンバ
        /// <summary>
        /// canvas_ is only a property wrapper over gc_, which starts as the MyCanvas singleton.
        /// </summary>
        private mySystem.ui.MyCanvas gc_ = mySystem.ui.MyCanvas.getInstance();
        private mySystem.ui.MyCanvas canvas_
        {
            get { return gc_; }
            set { gc_ = value; }
        }
        private AppData ap_ = AppData.getInstance();
        /// <summary>
        /// apdat_ is an alias for ap_. loadMap writes through apdat_ and select_ reads through ap_,
        /// and both reach the same AppData object.
        /// </summary>
        private AppData apdat_
        {
            get { return ap_; }
            set { ap_ = value; }
        }
        /// <summary>
        /// view_ is set in the constructor from the GameView singleton.
        /// </summary>
        private appli.surface.GameView view_;

        #region 挿し絵イベント
        public appli.script.ParadeList paradeList;
        #endregion

        #region マップ配列(先にメモリを確保)
        /// <summary>
        /// mapData is indexed as [row][column]. loadMap builds it whole and assigns it only at the
        /// end.
        /// </summary>
        public MapChip2[][] mapData;
        public mySystem.lib.geom.Vector2D arrayPos_ = new mySystem.lib.geom.Vector2D();
        #endregion

        #region カーソル
        private int cursorX_;
        private int cursorY_;
        /// <summary>
        /// oldLoc_ is allocated as a two-element array in the constructor.
        /// </summary>
        private int[] oldLoc_;
        /// <summary>
        /// 列車オブジェクト
        /// </summary>
        public List<object> trains_;
        /// <summary>
        /// 子供オブジェクト
        /// </summary>
        public List<object> humans_;
        public int carNowCount_;
        public int carNextCount_;
        public int trainNowCount_;
        public int trainNextCount_;
        public int[] vehicleMana_;
        /// <summary>
        /// 魚釣り関係
        /// </summary>
        public FishAreaManager fishArea_;
        private int cursorHideWait_ = 0;
        #endregion
        
        
        #region マップの移動等
        /// <summary>
        /// The constructor sets scale_ to 100 again after this initializer.
        /// </summary>
        public int scale_ = 100;
        public int pinchScaleValue_ = 0;

        public bool isBuildTrack_ = false;
        public int buildDownX_;
        public int buildDownY_;
        public bool buildLock_ = false;
        public int touchBuildDragFrame_;
        public bool touchSkip_;		// touchUp時に、特定条件で、次のフレームのupをスキップするフラグ。主にマップチップ、カーソルタッチ
        public bool touchCursorRevision_;	// thisTouchUpでカーソル操作中フラグ
        #endregion

        #region マップカメラ
        private int camX_;
        private int camY_;

        private int qCamX_;
        private int qCamY_;

        private int[] getScaleRange_tmp = new int[2];
        #endregion

        #region フォーカス(ワールド座標255,255の位置で中央で表示)
        public appli.obj.Human focus_;
        public bool trackingFocus_ = false;
        private int focusWait_ = 0;
        #endregion

        #region 遊び人
        #region ドラッグ取得中の情報
        public appli.obj.Human catchHuman_;
        public MapChip2 catchMapChip_;
        private int catchFrame_;
        private int catchStartCursorX_;
        private int catchStartCursorY_;
        #endregion
        #endregion
        /// <summary>
        /// 自動セーブフラグ
        /// </summary>
        public bool autoSave_;

        public int viewX_;
        public int viewY_;
        public int viewW_;
        public int viewH_;
        public int lotLeft_;
        public int lotTop_;
        public int lotRight_;
        public int lotBottom_;
        private bool fishAreaFirstDrawFrame_;
        private int buildTouchFrame_;
        /// <summary>
        /// proExeNum_ holds one of the PRO_ constants.
        /// </summary>
        public int proExeNum_;
        private int old2Week_;
        public bool updataFishingArea;
        private int getTitlefocus_;
        private bool paradeBGMFlag_;
        private int angle_;
        private List<object> miniMenuList_;
        private int miniMenuSelect_;
        private int miniMenuFrame_;
        private int miniMenuOffsetX_;
        private bool hideMiniMenu_;
        private int cursorInvisibleCount_;
        private int ZsortCount_;
        private int maxSortNum_;
        #endregion
        
		#region ライン演出
		#region カメラ座標

		private mySystem.lib.geom.Vector2D panleCamera_ = new mySystem.lib.geom.Vector2D();
		private mySystem.lib.geom.Vector2D panelCameraPos_ = new mySystem.lib.geom.Vector2D();
		private mySystem.lib.geom.Vector2D curCamera_ = new mySystem.lib.geom.Vector2D();
		private mySystem.lib.geom.Vector2D curCameraPos_ = new mySystem.lib.geom.Vector2D();	//カメラ座標
		private List<object> smokeEffect_ = new List<object>();
		#endregion

		public List<object> moveIcon = new List<object>();
		private List<object> moveBalloon_ = new List<object>();

		#region draw関係
		private mySystem.lib.geom.Vector2D curDrawPos_ = new mySystem.lib.geom.Vector2D();
		#endregion
		
		#endregion


		public List<object> workers_=new List<object>();


		
		// 豊かさパラメータ(人数Exp思い出)
		public int[][] funList_ = new int[HUMAN_TYPE_ALL_NUM][];
		/// <summary>
		/// The constructor gives each of the four funList_ entries a two-element array and each
		/// funExpList entry a four-element array.
		/// </summary>
		public int[][] funExpList= new int[HUMAN_TYPE_ALL_NUM][];
		// 豊かさパラメータ表示用
		public List<object> funAddList_ = new List<object>();
		public List<object> funExpAddNum=new List<object>();
		
		// マップ内の最大、現状の各パラメータ
		private int[] mapNowParam_ = new int[3];
		/// <summary>
		/// mapNowParam_ and mapMaxParam_ each have three slots, one per PARAM_ index.
		/// </summary>
		private int[] mapMaxParam_ = new int[3];
		
		// ツアー一覧について
		public List<object> tourList=new List<object>();
		
		// イベント用のパレードの状態
		public int[] eventParadeList = new int[10];
		
		// 宿事情
		public appli.obj.Human[][][] stayTable_ = new appli.obj.Human[10][][];

		// ★旧変数
		private int oldYear_ = AppData.ERR_NUM;
		private int oldMonth_ = AppData.ERR_NUM;
		private int oldWeek_ = AppData.ERR_NUM;
		private int oldExeNum_ = AppData.ERR_NUM;
		
		/// <summary>
		/// ZSrotList has a fixed capacity of 200 rows, and the constructor allocates each row with
		/// GOBJP_END ints.
		/// </summary>
		private int[][] ZSrotList = new int[200][];

		#region お仕事終了画面
		/// <summary>
		/// workEndExeNum_ starts at WORK_END_PRO_INIT.
		/// </summary>
		private int  workEndExeNum_ = WORK_END_PRO_INIT;
		private mySystem.lib.geom.Vector2D workEndArrayPos_ = new mySystem.lib.geom.Vector2D();
		private mySystem.lib.counter.Counter workLvAnimeBlinkCount_ = new mySystem.lib.counter.Counter(6);
		private mySystem.lib.counter.Counter workLvAnimeBlink_ = new mySystem.lib.counter.Counter(12);
		private int workLvAnimeCount_ = 0;
		private bool workEndLvUpCheck=false;
		
		// 報告あり、家人の表示位置
		private int workEndChipFocus_;
		private appli.objectBase.ObjectBase workerHappy_;
		
		private int[] workEndAddPoint_;
		private int[] workEndOrgPoint_;
		private int workEndNewOpenWork_;
		private int workEndNewHarvest_;
		// ７以上つながってた数で、大ボーナスがあるかどうか
		private int workEndConnectAddFlag_;
		private int workEndNotUpFlag_;
		private int workEndConnectAddRatio_;
		private int workEndBigBonusType;
		
		private int workEndLvUpWorkPoint_;
		private int workEndLvUpFoodPoint_;
		private int[] workEndAnimeCount_;
		private int workEndType_;
		#endregion

		#region ツアー実施中
		/// <summary>
		/// The tour-details state starts at the IN_PROCESS_INIT sentinel. proTourDetailsFocus_ is
		/// the field that select_ uses while proExeNum_ equals PRO_TOUR_DELETE_CHECK.
		/// </summary>
		private int proTourDetailsExeNum_ = IN_PROCESS_INIT;
		private int proTourDetailsFocus_ = AppData.NO;
		#endregion

		#region カードを使用時
		private int useCardExeNum_ = USE_CARD_INIT;
		private int useCardOldExeNum_ = AppData.ERR_NUM;
		private int useCardAnimeCount_;
		private int useCardDropCount_;
		private mySystem.lib.geom.Vector2D useCardNearPos_ = new mySystem.lib.geom.Vector2D();
		private mySystem.lib.geom.Vector2D useCardArrayPos_ = new mySystem.lib.geom.Vector2D();
		private mySystem.lib.geom.Vector2D useCardConnectPos_ = new mySystem.lib.geom.Vector2D();
		private mySystem.lib.counter.Counter useCardBlinkCount_ = new mySystem.lib.counter.Counter(5);
		private appli.objectBase.ObjectBase cardEffect_;
		private bool cardChangeCheck_=false;
		private List<object> cardEffectList_;
		private List<object> cardEffectBalloon_;
		private int useCardInfoOfficeNum_;
		
		private EventWindow useCardDialog;
		

		
		
		#region 建造物の連結チェック
		
		/// <summary>
		/// cardChangeScrNum_ and waterConnectType_ start at AppData.ERR_NUM, and cardChangeType_
		/// starts at NONE.
		/// </summary>
		public int cardChangeType_ = CARD_CHANGE_TYPE_NONE;
		public int cardChangeScrNum_ = AppData.ERR_NUM;
		private int waterConnectType_ = AppData.ERR_NUM;
		private int[] cardChangeList_;
		private int waterConnectNum_;
		private bool isChangeNone_;
		#endregion
		#endregion

		#region マップチップにタッチした時
		public int selectMapChipExeNum_ = SELECT_MAP_CHIP_INIT;
		/// <summary>
		/// The old state starts at -99, which differs from every SELECT_MAP_CHIP_ value (0 to 8),
		/// so any first state compares as a change.
		/// </summary>
		private int selectMapChipOldExeNum_ = -99;

		private int selectMapChipFocus_;	// コマンド選択用のフォーカス
		private int selectMapChipExeFocus_;	// コマンド実行中のフォーカス
		/// <summary>
		/// select_ reads selectMapCommand_[selectMapChipFocus_][0] and selectMapCommand_[0][0].
		/// When the array is non-null it needs at least one row, and the focus must be a valid row
		/// index, or those branches throw IndexOutOfRangeException.
		/// </summary>
		public int[][] selectMapCommand_;
		/// <summary>
		/// When it is non-null, select_ uses this dialog's dialogFocus_. It does so after the
		/// office and hotel checks, but ahead of the fish list and the command menu.
		/// </summary>
		private EventWindow selectMapChipDialog;
		
		// 地引網、篝火
		private mySystem.lib.geom.Vector2D selectPanelPos_ = new mySystem.lib.geom.Vector2D();
		/// <summary>
		/// selectPanel_ decides whether the office, hotel and fishing-area branches of select_
		/// apply. Each of those branches checks it for null before reading its type fields.
		/// </summary>
		private MapChip2 selectPanel_;
		private int selectPanelConnectAddRatio_;
		
		// 魚変更
		private int fishChangeExeNum_ = FISH_CHANGE_INIT;
		private int fishChangeFocus_;
		private int fishChangeWorkFocus_;
		private List<object> fishPictureBook_;
		#region 図鑑選択状態
		/// <summary>
		/// select_ uses pictureBookFocus_ while fishChangeExeNum_ is FISH_CHANGE_LIST_SELECT and no
		/// selectMapChipDialog is open.
		/// </summary>
		private int pictureBookFocus_;
		private int pictureBookPageFocus_;	// 今選択しているページ
		#endregion
		
		// 実り変更
		private int harvestChangeExeNum_ = HARVEST_CHANGE_INIT;
		private int harvestChangeFocus_;
		
		// ホテル
		#region ホテル関係変数
		private int hotelProExeNum_ = HOTEL_INIT;
		/// <summary>
		/// hotelSelectFocus_ and hotelFocus_ are the focus fields for HOTEL_SELECT and
		/// HOTEL_LIST_SELECT.
		/// </summary>
		private int hotelSelectFocus_ = 0;
		private int hotelFocus_;
		private int hotelPageFocus_ = 0;	//今選択しているページ
		private int fishChangeSetMaxNum_;
		#endregion
		private List<object> hotelSelectList_;
		
		// 川with魚
		private int riverWithFishProExeNum_ = RIVER_WITH_FISH_INIT;
		
		// エサ撒き
		#region えさ撒き変数
		private int addFoodDicedeFocus_;
		/// <summary>
		/// These fields hold the add-food flow's working state. addFoodDicedeFocus_ is the one that
		/// select_ exposes.
		/// </summary>
		private int addFoodEndCount_;
		private List<object> addFoods_;
		private List<object> addFoodSplash_;
		private int[] addFoodAddFish_;
		private int[] addFoodAddFishAnime_;
		private int addFoodWordFocus_;
		private int addFoodPollution_;
		private int addFoodEndFontAnime_;
		private bool addFoodSECheck_;
		private int addFoodNewFishBalloonCount_;
		private int[] addFoodAddOrgFishNum_;
		private bool addFoodAddFishCheck_;
		#endregion
		
		// 営業所
		private int officeFocus_;
		/// <summary>
		/// officeFocus_ and officeChangeFocus_ are used for OFFICE_SELECT and OFFICE_LIST_SELECT
		/// respectively.
		/// </summary>
		private int officeChangeFocus_;
		private int officePageFocus_;
		private List<object> officeList_;
		#endregion

		private bool flashDrawFlag_ = false;
		private int cursorPressCnt_=0;
		
		// 指さしアイコンの移動範囲
		private readonly int flyingStartPos_x_ = -11;
		private readonly int flyingStartPos_y_ = -15;
		
		private bool firstDrawFlag = false;
		
		private int ballonCount_;
		
		private mySystem.lib.counter.Counter blink_ = new mySystem.lib.counter.Counter(6);
		
		public bool updateOffscreenMapFlag;
		
		private int oldTime_ = AppData.ERR_NUM;
		private long oldMoney_ = AppData.ERR_NUM;
		private int oldFoodNum_ = AppData.ERR_NUM;
		private int oldWorkPoint_ = AppData.ERR_NUM;
		private int oldCardAllNum_ = AppData.ERR_NUM;
		private int oldHumanNum_ = AppData.ERR_NUM;
		
		private mySystem.lib.counter.Counter throwCount_ = new mySystem.lib.counter.Counter(2);
		private static int aa = 0;


		#region まめ知識のFirstDrawVec座標とカメラ座標
		private mySystem.lib.geom.Vector2D miniWindowCamera_ = new mySystem.lib.geom.Vector2D();
		private mySystem.lib.geom.Vector2D defCamera_ = new mySystem.lib.geom.Vector2D(122880,-307200);
		#endregion
		#region お仕事関係
		private int workSelectExeNum_ = WORK_SELECT_INIT;
		private int workProExeNum_ = WORK_INIT;
		private int workProPageFocus_;
		private int workProFocus_;
		private int[] workList_;
		#endregion

		#region ツアー一覧関係
		private int tourChangeExeNum_ = TOUR_CHANGE_INIT;
		private int tourChangeOldExeNum_ = AppData.ERR_NUM;
		private int tourSelectFocus_ = 0;
		private int[] tourSelectList_;
		private bool tourDrawFlash_ = false;
		
		private int tourOpenTimeFocus_;
		private int[] tourOpenTime_;
		private int tourFocus_ = 0;

		#endregion
		
		/// <summary>
		/// The cursor type starts at -1, outside the cursor type values 0 to 2.
		/// </summary>
		private int cursorType_= -1;
		
		#region Init
		/// <summary>
		/// The constructor fetches the view singleton and allocates every nested array up front:
		/// ZSrotList as 200 by 4, stayTable_ as 10 by 10 by 7, funList_ as 4 by 2 and funExpList as
		/// 4 by 4. Code that indexes these arrays needs no null checks on the inner levels.
		/// </summary>
		public FieldMapManager()
		{
			view_ = appli.surface.GameView.getInstance();

			scale_ = 100;
			
			// 座標確保
			oldLoc_ = new int[2];
			// Each ZSrotList row gets GOBJP_END ints, so every GOBJP_ index from 0 to 3 is valid.
			for( int i=0;i<ZSrotList.Length;i++ )
				ZSrotList[i] = new int[GOBJP_END];
				
			// stayTable_ has three levels. All ten outer entries get ten rows of seven Human
			// slots, and those slots start as null.
			for( int i=0;i<stayTable_.Length;i++ )
			{
				stayTable_[i] = new appli.obj.Human[10][];
				for( int j=0;j<stayTable_[i].Length;j++ )
					stayTable_[i][j] = new appli.obj.Human[7];
			}
			// The sizes come from the outer array lengths, which are HUMAN_TYPE_ALL_NUM (4) for
			// both arrays.
			for( int i=0;i<funList_.Length;i++ )
				funList_[i] = new int[2];
			for( int i=0;i<funExpList.Length;i++ )
				funExpList[i] = new int[4];
			
		}
		#endregion
		
		// マップ初期化用
		private mySystem.lib.geom.Rect mapBBox = new mySystem.lib.geom.Rect(2147483647,2147483647,-2147483648,-2147483648);
		private List<object> connectInfo_ = new List<object>();
		private List<object> drawWorker_ = new List<object>();
		

		// ========================================================================================
		// ビジュアル

		#region 座標から建てた座標を計算します
		private int[] getCurCellLocation_tmp = new int[2];
		#endregion

		private int[] getCellLocation_tmp = new int[2];
		
		private int[] balloonPosTable_ = new int[]{0,1,2,2,3,2,2,1  };
		
		private mySystem.lib.geom.Vector2D oldCameraPos_ = new mySystem.lib.geom.Vector2D(mySystem.ui.MyCanvas.getCamera());
		
		#region タッチドラッグ
		protected bool touchDragCamera_;
		protected bool touchBuildDrag_;
		private int dragX_;
		private int dragY_;
		
		protected UnityEngine.Vector3 touchCameraSpeed_;
		protected UnityEngine.Vector3 touchCameraDecimal_;
		protected List<int[]> touchCameraPoint_ = new List<int[]>();
		#endregion

        /// <summary>
        /// The shared focus index goes to exactly one backing field. The getter stops at the first
        /// matching case, in priority order: fishing history, worker list, tour panels, tour delete
        /// check, office, hotel, open dialog, fish list, command menu, and then the fishing-area
        /// sub-flows. The setter uses the same order, so a value read and written back lands in the
        /// same field.
        /// </summary>
        public int select_
        {
            get
            {
                // The fishing-history menu is checked first and overrides every map dialog. The
                // setter checks it first as well, so a write made in this state lands in the
                // same field.
                if (ap_.menuState == AppData.MENU_INFO_FISHING_HISTORY)
                    return ap_.fishHistoryFocus_;
                // The worker window needs both state fields to match. A worker window in any other
                // sub-state falls through to the later checks.
                if (workSelectExeNum_ == WORK_SELECT_WINDOW && workProExeNum_ == WORK_SELECT)
                    return workProFocus_;
                if (tourChangeExeNum_ == TOUR_CHANGE_SELECT_PANEL_2 || tourChangeExeNum_ == TOUR_CHANGE_MONTH)
                    return tourFocus_;
                if (proExeNum_ == PRO_TOUR_DELETE_CHECK)
                    return proTourDetailsFocus_;
                // Testing selectPanel_ for null first keeps defType from being read on a null
                // panel. The same guard repeats in each panel branch.
                if (selectPanel_ != null && selectPanel_.defType == MapChip2.DEF_TYPE_INFO_OFFICE && officeExeNum_ == OFFICE_SELECT)
                    return officeFocus_;
                if (selectPanel_ != null && selectPanel_.defType == MapChip2.DEF_TYPE_INFO_OFFICE && officeExeNum_ == OFFICE_LIST_SELECT)
                    return officeChangeFocus_;
                // For a hotel panel the getter always returns here. If neither hotel state applies
                // and no dialog is open, it yields 0 and skips all later checks.
                if (selectPanel_ != null && selectPanel_.defType == MapChip2.DEF_TYPE_HOTEL)
                {
                    if (hotelProExeNum_ == HOTEL_SELECT)
                        return hotelSelectFocus_;
                    if (hotelProExeNum_ == HOTEL_LIST_SELECT)
                        return hotelFocus_;
                    if (selectMapChipDialog != null)
                        return selectMapChipDialog.dialogFocus_;
                    return 0;
                }
                // An open dialog wins over the fish list and the command menu. As long as
                // selectMapChipDialog is non-null, those lower fields are neither read nor
                // written.
                if (selectMapChipDialog != null)
                    return selectMapChipDialog.dialogFocus_;
                if (fishChangeExeNum_ == FISH_CHANGE_LIST_SELECT)
                    return pictureBookFocus_;
                if (selectMapCommand_ != null && selectMapChipExeNum_ == SELECT_MAP_CHIP_SELECT)
                    return selectMapChipFocus_;
                if (selectPanel_ != null)
                {
                    // Both fishing-area panels and sea chips use the add-food and fish-change
                    // focus fields. In every other case this block yields 0.
                    if (selectPanel_.defType == MapChip2.DEF_TYPE_FISHING_AREA || selectPanel_.chipType == MapChip2.CHIP_SEA)
                    {
                        if (addFoodExeNum_ == ADD_FOOD_SELECT || addFoodExeNum_ == ADD_FOOD_THROW_END)
                            return addFoodDicedeFocus_;
                        if (addFoodExeNum_ == ADD_FOOD_RESULT || addFoodExeNum_ == ADD_FOOD_RESULT_END)
                            return 0;
                        // This check indexes the menu row at selectMapChipFocus_. The focus must
                        // still point at a valid row, or the read throws.
                        if (selectMapCommand_ != null && selectMapCommand_[selectMapChipFocus_][0] == COMMAND_CHANGE_FISH && fishChangeExeNum_ == FISH_CHANGE_SELECT)
                            return fishChangeFocus_;
                        return 0;
                    }
                }
                // This is the last fallback, reached when no panel is selected. It returns
                // selectMapChipFocus_ only if row 0 of the menu does not hold COMMAND_NONE.
                if (selectMapCommand_ != null && selectMapCommand_[0][0] != COMMAND_NONE)
                    return selectMapChipFocus_;
                return 0;
            }
            set
            {
                // Each branch here mirrors the getter's condition in the same order, so a write
                // reaches the field the getter would have read.
                if (ap_.menuState == AppData.MENU_INFO_FISHING_HISTORY)
                    ap_.fishHistoryFocus_ = value;
                else if (workSelectExeNum_ == WORK_SELECT_WINDOW && workProExeNum_ == WORK_SELECT)
                    workProFocus_ = value;
                else if (tourChangeExeNum_ == TOUR_CHANGE_SELECT_PANEL_2 || tourChangeExeNum_ == TOUR_CHANGE_MONTH)
                    tourFocus_ = value;
                else if (proExeNum_ == PRO_TOUR_DELETE_CHECK)
                    proTourDetailsFocus_ = value;
                else if (selectPanel_ != null && selectPanel_.defType == MapChip2.DEF_TYPE_INFO_OFFICE && officeExeNum_ == OFFICE_SELECT)
                    officeFocus_ = value;
                else if (selectPanel_ != null && selectPanel_.defType == MapChip2.DEF_TYPE_INFO_OFFICE && officeExeNum_ == OFFICE_LIST_SELECT)
                    officeChangeFocus_ = value;
                else if (selectPanel_ != null && selectPanel_.defType == MapChip2.DEF_TYPE_HOTEL)
                {
                    // For a hotel panel with no matching state and no dialog, the write is
                    // dropped, which matches the getter returning 0 there.
                    if (hotelProExeNum_ == HOTEL_SELECT)
                        hotelSelectFocus_ = value;
                    else if (hotelProExeNum_ == HOTEL_LIST_SELECT)
                        hotelFocus_ = value;
                    else if (selectMapChipDialog != null)
                        selectMapChipDialog.dialogFocus_ = value;
                }
                else if (selectMapChipDialog != null)
                    selectMapChipDialog.dialogFocus_ = value;
                else if (fishChangeExeNum_ == FISH_CHANGE_LIST_SELECT)
                    pictureBookFocus_ = value;
                else if (selectMapCommand_ != null && selectMapChipExeNum_ == SELECT_MAP_CHIP_SELECT)
                    selectMapChipFocus_ = value;
                else if (selectPanel_ != null)
                {
                    // In the add-food RESULT states, writes are dropped, which matches the getter
                    // returning 0. Fish-change focus is written only outside those states.
                    if (selectPanel_.defType == MapChip2.DEF_TYPE_FISHING_AREA || selectPanel_.chipType == MapChip2.CHIP_SEA)
                    {
                        if (addFoodExeNum_ == ADD_FOOD_SELECT || addFoodExeNum_ == ADD_FOOD_THROW_END)
                            addFoodDicedeFocus_ = value;
                        else if (addFoodExeNum_ != ADD_FOOD_RESULT && addFoodExeNum_ != ADD_FOOD_RESULT_END
                            && selectMapCommand_ != null && selectMapCommand_[selectMapChipFocus_][0] == COMMAND_CHANGE_FISH && fishChangeExeNum_ == FISH_CHANGE_SELECT)
                            fishChangeFocus_ = value;
                    }
                }
            }
        }

        /// <summary>
        /// map[0] gives the row count and map[1] the column count, and each later line is one row
        /// of comma-separated chip numbers. For example, {"2","3","1,1,1","0,0,0"} builds a 2 by 3
        /// grid. A text row longer than the column count, or more text rows than the row count,
        /// throws IndexOutOfRangeException. A short row leaves null cells, and the placement loop
        /// then throws NullReferenceException on them.
        /// </summary>
        public void loadMap(string[] map, string[] unlock)
        {
            string[][] tmp = new string[map.Length][];
            for (int i = 0; i < map.Length; i++)
            {
                tmp[i] = mySystem.ui.MyCanvas.split(map[i], ",", true);
            }

            // array[0][0] ... マップ縦の長さ
            // array[1][0] ... マップ横の長さ
            MapChip2[][] array = new MapChip2[int.Parse(tmp[0][0])][];
            // Every row is given the same width, taken from tmp[1][0].
            for (int j = 0; j < array.Length; j++)
            {
                array[j] = new MapChip2[int.Parse(tmp[1][0])];
            }

            for (int j = 2; j < tmp.Length; j++)
            {
                int k = 0;
                for (int l = 0; l < tmp[j].Length; l++)
                {
                    int num = int.Parse(tmp[j][l]);
                    // Text line j fills grid row j - 2, because the first two lines hold the grid
                    // size. k always equals l here.
                    array[j - 2][k] = new MapChip2(num);
                    k++;
                }
            }
            // アイソメトリック配置計算
            for (int i = 0; i < array.Length; i++)
            {
                for (int j = 0; j < array[i].Length; j++)
                {
                    // The projection is x = (j - i) * STEP_X and y = (i + j) * STEP_Y. For
                    // example, row 1, column 2 gives x = STEP_X and y = 3 * STEP_Y. Cells with the
                    // same i + j share a screen y, and Apos keeps the grid position as (column,
                    // row).
                    int x = j * MapChip2.STEP_X - i * MapChip2.STEP_X;
                    int y = i * MapChip2.STEP_Y + j * MapChip2.STEP_Y;
                    array[i][j].pos.setPos(x, y);
                    array[i][j].Apos.setPos(j, i);
                }
            }

            // Unlock line i maps to grid row i and is read as pairs of unlock state and unlock
            // number, with pair k at text positions 2k and 2k + 1. An odd number of entries, more
            // pairs than columns, or more lines than rows throws IndexOutOfRangeException.
            tmp = new string[unlock.Length][];
            for (int i = 0; i < unlock.Length; i++)
            {
                tmp[i] = mySystem.ui.MyCanvas.split(unlock[i], ",", true);
            }
            for (int i = 0; i < tmp.Length; i++)
            {
                int k = 0;
                for (int l = 0; l < tmp[i].Length; l += 2)
                {
                    array[i][k].unLockState = int.Parse(tmp[i][l]);
                    array[i][k].unLockNum = int.Parse(tmp[i][l + 1]);
                    // mapOpenMaxNum is only ever raised here and never reset. If a map with
                    // smaller unlock numbers is loaded after a larger one, the earlier maximum
                    // remains.
                    if (apdat_.mapOpenMaxNum < array[i][k].unLockNum)
                    {
                        apdat_.mapOpenMaxNum = array[i][k].unLockNum;
                    }
                    k++;
                }
            }
            // The grid is published only after parsing and placement are finished. If an exception
            // is thrown earlier, the previous mapData stays in place.
            mapData = array;
        }


    }
}
