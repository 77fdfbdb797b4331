/*
 * Runs the boot screen as a per-frame state machine. init loads or creates the system records and
 * settings, creates a fresh Player and enters the boot state. Each update calls run, which
 * advances one state per call: saved-version and registration-countdown bookkeeping, a ten-frame
 * fade-in, an optional online registration, then load(), which fills AppData fields and static
 * lookup tables from the resource archives. After loading, control passes to the title form.
 * Failures record the exception and a message and switch to an error state that shows a dialog and
 * clears the form stack. state_ and frame_ are shared by run and draw, and changeState resets
 * frame_ on every transition.
 */
using System;
using appli.resource;
using mySystem.common;
using mySystem.io;
using mySystem.lib.graphics;
using mySystem.resource;
using mySystem.ui;
using bririlin.unity.form;
using mySystem.util;
using appli.script;

namespace form
{
	public class BootForm : MyFormBase
	{
		/// <summary>
		/// Alias for apdat_; the two are used interchangeably throughout this class.
		/// </summary>
		private AppData ap_ {
			get{ return apdat_; }
		}
		/// <summary>
		/// These values also index softLabels_, so they must stay contiguous from 0 and match its
		/// rows one to one.
		/// </summary>
		private static readonly int STATE_FADE_IN = 0;
		private static readonly int STATE_BOOT = 1;
		private static readonly int STATE_LOAD = 2;
		private static readonly int STATE_REGIST = 3;
		private static readonly int STATE_ERROR = 4;
		private static readonly int STATE_FINISH = 5;
		
		private int state_;
		/// <summary>
		/// Counts run calls since the last changeState; only the fade-in state reads it.
		/// </summary>
		private int frame_;
		/// <summary>
		/// One row per state, holding the left and right indices into AppData.softLabels_. Every
		/// row is SOFT_NONE, so no soft labels appear during boot. A new state needs a new row, or
		/// changeState will index past the array.
		/// </summary>
		private static readonly int[][] softLabels_ = new int[][]{
			new int[]{AppData.SOFT_NONE, AppData.SOFT_NONE}
			,new int[]{AppData.SOFT_NONE, AppData.SOFT_NONE}
			,new int[]{AppData.SOFT_NONE, AppData.SOFT_NONE}
			,new int[]{AppData.SOFT_NONE, AppData.SOFT_NONE}
			,new int[]{AppData.SOFT_NONE, AppData.SOFT_NONE}
			,new int[]{AppData.SOFT_NONE, AppData.SOFT_NONE}
		};
		
		/// <summary>
		/// Incremented before most load steps, so a failure dialog in debug builds shows how far
		/// loading got. Some steps do not increment it, so it is not a file index into scr.inf.
		/// </summary>
		public int loadCnt_ = 0;
		/// <summary>
		/// Set from the registration call and cleared in init; nothing else in this class reads it.
		/// </summary>
		private byte[] regist_;
		/// <summary>
		/// Message shown by whichever error dialog the ERROR state opens.
		/// </summary>
		private String error_;
		/// <summary>
		/// Cleared in run's finally block, and joined in load's failure path if it is set.
		/// </summary>
		private System.Threading.Thread th_;
		/// <summary>
		/// Last caught exception, handed to SpForm when the error path ends with KEY_SHA held.
		/// </summary>
		private Exception e_;
		/// <summary>
		/// Platform dialog, used only when no common resources are available to build an in-app
		/// dialog.
		/// </summary>
		private Dialog sysDialog_;

		public BootForm()
			: base(AppData.FORMID_BOOT)
		{
			
		}
		
		/**
		 * 初期化を行います。
		 * @return 初期化に成功した場合は、trueを返します。失敗した場合はfalseを返します。
		 */
		public override bool init()
		{
			base.init();
			// If the system record cannot be loaded, this is treated as a first run, and initApp
			// creates the record store and default data.
			if(!apdat_.loadSystem()) {
				initApp();
			}
			// sndManager is still null on a first boot. It is set only when a previous pass of
			// load built it.
			if(ap_.sndManager != null) {
				// システムBGMを停止する
				ap_.sndManager.removeAllElement();
			}

			// load writes fishingItemList into this Player, so init must run before the first LOAD
			// step.
			ap_.player = new appli.obj.Player();
			// The version slot is rewritten and saved only when it differs from APPLI_VERSION.
			// When the settings cannot be loaded, defaults are created and saved instead.
			if(ap_.loadSettingData()) {
				if(AppData.APPLI_VERSION != ap_.systemSettingInfo_[AppData.SYSTEM_VERSION_INFO]) {
					ap_.systemSettingInfo_[AppData.SYSTEM_VERSION_INFO] = AppData.APPLI_VERSION;
					ap_.saveSettingData();
				}
			} else {
				ap_.initSystemInfo();
				ap_.saveSettingData();
			}
			
			// Starts in BOOT rather than FADE_IN so that the first run call does the save
			// bookkeeping before any fading.
			changeState(STATE_BOOT);
			error_ = null;
			regist_ = null;
			// Clearing dialogForm makes the ERROR state's first pass open a new dialog instead of
			// taking the second-pass branch.
			dialogForm = null;
			ap_.update_otherAudioIsPlaying(false);
			return true;
		}
		
		/**
		 * 画面の状態を更新します。
		 * @return 画面の更新に失敗した場合はfalseを返しますが、アプリケーションは続行します。
		 */
		public override bool update()
		{
			// Returns run's result, which is true on every path except when pushing the error
			// dialog reports failure.
			base.update();
			return run();
		}
		
		/**
		 * 画面の描画を行います。
		 * @param g 描画に使用するGraphicsオブジェクト
		 */
		public override void draw(Graphics g)
		{
			base.draw(g);
			// During fade-in frame_ runs from 0 to 10. Graph.easing turns it into a level in the 0
			// to 255 range, and that level is used for all three channels, so the screen is a
			// shade of gray. Every other state fills the screen with white (255).
			if(state_ == STATE_FADE_IN) {
				int val = mySystem.graph.Graph.easing(0, 255, 10, frame_, 80);
				g.setColor(val, val, val);
				g.fillRect(0, 0, view_.getGameWidth(), view_.getGameHeight());
			} else {
				int val = 255;
				g.setColor(val, val, val);
				g.fillRect(0, 0, view_.getGameWidth(), view_.getGameHeight());
			}
		}

		/**
		 * 画面が表示される時に呼ばれます。
		 * @return 画面開始に成功した場合は、trueを返します。失敗した場合はfalseを返します。
		 */
		public override bool resume()
		{
			base.resume();
			return true;
		}
		
		/**
		 * 画面が閉じられる時に呼ばれます。
		 * @return 画面終了に成功した場合は、trueを返します。失敗した場合はfalseを返します。
		 */
		public override bool finish()
		{
			base.finish();
			return true;
		}
		
		
		/// <summary>
		/// Performs exactly one state step per call. Exceptions raised outside the inner try blocks
		/// still pass through the finally block.
		/// </summary>
		public bool run()
		{
			try {
				
				
				if(state_ == STATE_BOOT) {
					try {
						// The saved version is only ever raised. A saved value below APPLI_VERSION
						// is updated and saved.
						if(apdat_.sysSave_.ints[AppData.SYSSAVEI_VER] < AppData.APPLI_VERSION) {
							apdat_.sysSave_.ints[AppData.SYSSAVEI_VER] = AppData.APPLI_VERSION;
							apdat_.saveSystem();
						}
						// The registration countdown drops by one on every boot, and registration
						// is due once it reaches 0 or below. For example, a reset to 3 leaves 2, 1
						// and then 0 on the next three boots, and the third of those registers.
						apdat_.sysSave_.ints[AppData.SYSSAVEI_REGIST_WAIT]--;
						apdat_.saveSystem();
						changeState(STATE_FADE_IN);
					} catch(Exception e) {
						if(Config.PRINT) mySystem.util.Log.println(e);
						e_ = e;
						error_ = "读取失败了。";
						changeState(STATE_ERROR);
					}

				} else if(state_ == STATE_FADE_IN) {
					// On the 11th call frame_ becomes 11 and the state leaves fade-in; changeState
					// then resets frame_ to 0.
					frame_++;
					if(frame_ > 10) {
						frame_ = 10;
						// Registration happens only when REGIST_ENABLE is set and the app runs on
						// Android. It is then triggered when fewer than two boots have completed
						// (BOOT_COUNT rises only in FINISH) or when the countdown has expired.
						if(Config.REGIST_ENABLE && UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android) {
							if(apdat_.sysSave_.ints[AppData.SYSSAVEI_BOOT_COUNT] < 2 || apdat_.sysSave_.ints[AppData.SYSSAVEI_REGIST_WAIT] <= 0) {
								changeState(STATE_REGIST);
								// Returning here skips the LOAD transition below; LOAD follows
								// after registration succeeds.
								return true;
							}
						}
						changeState(STATE_LOAD);
					}

				} else if(state_ == STATE_REGIST) {
					try {

						// The countdown is reset and saved only after a successful call. After a
						// failure it stays expired, so the next boot tries again.
						regist_ = apdat_.cgiRegist("-1", "0");
						apdat_.sysSave_.ints[AppData.SYSSAVEI_REGIST_WAIT] = AppData.REGIST_WAIT;
						apdat_.saveSystem();
						changeState(STATE_LOAD);

					} catch(Exception e) {
						if(Config.PRINT) mySystem.util.Log.println(e);
						e_ = e;
						// On failure the message comes from the HTTP layer rather than the fixed
						// load-failure text.
						error_ = apdat_.getHttpErrorText();
						changeState(STATE_ERROR);
					}

				} else if(state_ == STATE_LOAD) {
					try {

						// load catches its own exceptions and returns false, and its result is not
						// checked here. This catch therefore sees only failures from saveSystem or
						// from load's own error handling.
						load();
						apdat_.saveSystem();
						changeState(STATE_FINISH);

					} catch(Exception e) {
						if(Config.PRINT) mySystem.util.Log.println(e);
						e_ = e;
						error_ = "读取失败了。";
						changeState(STATE_ERROR);
					}

				} else if(state_ == STATE_ERROR) {
					// A second pass through ERROR after a dialog exists. Both the in-app dialog
					// (dialogForm) and the system dialog end here, and the form stack is cleared.
					if(dialogForm != null || sysDialog_ != null) {
						// A result of -1 keeps the form in ERROR and returns, so this branch polls
						// the system dialog every frame until it yields a result. The in-app
						// dialogForm is not polled here.
						if(sysDialog_ != null) {
							if(sysDialog_.getResult() == -1) {
								return true;
							}
							// Only the YES button of the YES/NO variant opens the FAQ page at its
							// licence anchor.
							if(sysDialog_.getType() == Dialog.DIALOG_YESNO && sysDialog_.getResult() == Dialog.BUTTON_YES) {
								MyCanvas.openBrowser(Config.URL_FAQ + "#licence");
							}
						}
						// Every form is removed. SpForm is pushed with the stored exception only
						// if KEY_SHA is held at that moment; otherwise the stack is left empty.
						formMan_.removeAllForms();
						if((canvas_.getKeypadState() & MyCanvas.KEY_SHA) != 0) {
							formMan_.push(new SpForm(e_));
						}
						return true;
					}

					// When common resources exist, the error is shown as an in-app SubForm dialog;
					// otherwise a platform Dialog is used. Either way, the next run call reaches
					// the second-pass branch above.
					if(apdat_.resCom_ != null) {
						dialogForm = SubForm.makeDialog(error_);
						return formMan_.push(dialogForm);

					} else {
						// An HTTP error code of -1 gives a YES/NO dialog that can open the FAQ.
						// Any other code gives an information dialog.
						if(mySystem.io.Http.getErrorCode() == -1) {
							sysDialog_ = new Dialog(Dialog.DIALOG_YESNO, "错误");
							sysDialog_.setText(error_);
							sysDialog_.show();
						} else {
							sysDialog_ = new Dialog(Dialog.DIALOG_INFO, "错误");
							sysDialog_.setText(error_);
							sysDialog_.show();
						}
						return true;
					}
					
				} else if(state_ == STATE_FINISH) {
					// The guard stops the counter at int.MaxValue instead of letting it wrap to a
					// negative value.
					if(apdat_.sysSave_.ints[AppData.SYSSAVEI_BOOT_COUNT] < int.MaxValue) {
						apdat_.sysSave_.ints[AppData.SYSSAVEI_BOOT_COUNT]++;
						apdat_.saveSystem();
					}
					// Switches to the title form held in AppData; this is the end of the boot
					// sequence.
					formMan_.changeCurrentForm(apdat_.frmTitle_);
				}
				
			} finally {
				th_ = null;
			}
			return true;
		}
		/// <summary>
		/// Reads each resource record through a JarInflater, using an index file inside it to find
		/// its members, and stores the results in AppData fields and static tables. It returns true
		/// on success. On any exception it shows a dialog, requests termination and returns false.
		/// </summary>
		bool load()
		{
			loadCnt_ = 0;
			try {

				JarInflater resJi = null;
				try {
					// drawInfo gets one entry fewer than there are map images, so the last image
					// in the list gets no MySprite.
					resJi = new JarInflater(RecordStore.readRecord(AppData.RS_RESOURCE, AppData.RSRES_MAP));
					string[] fileList = mySystem.util.StringUtil.loadStringArray(resJi, "readFileList.txt", true);
					ap_.setMapImg(MyConnection.loadImageArray(resJi, fileList));
					MapChip2.drawInfo = new MySprite[ap_.getMapImg().Length - 1];
					for(int i=0; i<MapChip2.drawInfo.Length; i++) {
						// The vertical offset is the chip height minus the image height. For
						// example, a chip height of 32 and a 48-pixel image give -16.
						int dh = MapChip2.CHIP_SIZE_H - ap_.getMapImg(i).getHeight();
						MapChip2.drawInfo[i] = new MySprite(i, 0, dh, 0, 0, ap_.getMapImg(i).getWidth(), ap_.getMapImg(i).getHeight());
					}

					string fileListName = "readFileList.txt";
					
					// Each later archive is closed and nulled as soon as it is used, so the
					// finally block closes only an archive that was still open when an exception
					// occurred.
					resJi = new JarInflater(
						RecordStore.readRecord(AppData.RS_RESOURCE, AppData.RSRES_HUMAN)
					);
					fileList = mySystem.util.StringUtil.loadStringArray(resJi, fileListName, true);
					ap_.setHumanImg(MyConnection.loadImageArray(resJi, fileList));
					resJi.close(); resJi = null;

					resJi = new JarInflater(
						RecordStore.readRecord(AppData.RS_RESOURCE, AppData.RSRES_VEHICLE)
						);
					fileList = mySystem.util.StringUtil.loadStringArray(resJi, fileListName, true);
					ap_.setVehicleImg(MyConnection.loadImageArray(resJi, fileList));
					resJi.close(); resJi = null;
					
					resJi = new JarInflater(
						RecordStore.readRecord(AppData.RS_RESOURCE, AppData.RSRES_FISHING_AREA)
					);
					fileList = mySystem.util.StringUtil.loadStringArray(resJi, fileListName, true);
					ap_.setFishingAreaImg(MyConnection.loadImageArray(resJi, fileList));
					resJi.close(); resJi = null;
					
					resJi = new JarInflater(
						RecordStore.readRecord(AppData.RS_RESOURCE, AppData.RSRES_FISH)
					);
					fileList = mySystem.util.StringUtil.loadStringArray(resJi, fileListName, true);
					ap_.setFishImg(MyConnection.loadImageArray(resJi, fileList));
					resJi.close(); resJi = null;
					
					resJi = new JarInflater(
						RecordStore.readRecord(AppData.RS_RESOURCE, AppData.RSRES_COM)
					);
					fileList = mySystem.util.StringUtil.loadStringArray(resJi, fileListName, true);
					ap_.setCommonImg(MyConnection.loadImageArray(resJi, fileList));
					resJi.close(); resJi = null;
					

					resJi = new JarInflater(
						RecordStore.readRecord(AppData.RS_RESOURCE, AppData.RSRES_SOUND)
					);
					// BGM names come from one list and SE names from another, which is split on
					// newlines. Each sound is fetched from MediaManager and marked with use()
					// before the SoundManager is built with the SE array first and the BGM array
					// second.
					fileList = mySystem.util.StringUtil.loadStringArray(resJi, "bgmlist.txt", true);
					mySystem.ui.MediaSound[] _bgm = new mySystem.ui.MediaSound[fileList.Length];
					for(int i=0; i<fileList.Length; i++) {
						_bgm[i] = MediaManager.getSound(fileList[i]);
						_bgm[i].use();
					}
					fileList = mySystem.io.MyConnection.loadStringArray(resJi, "selist.txt", "\n");
					mySystem.ui.MediaSound[] _se = new mySystem.ui.MediaSound[fileList.Length];
					for(int i=0; i<fileList.Length; i++) {
						_se[i] = MediaManager.getSound(fileList[i]);
						_se[i].use();
					}
					ap_.sndManager = new mySystem.resource.SoundManager(_se, _bgm, 0, 0);
					ap_.sndManager.getAudioPresenter();
					// Volumes come from the saved settings, converted through SoundManager.toVol.
					ap_.sndManager.setVol(SoundManager.SOUND_SE, SoundManager.toVol(ap_.systemSettingInfo_[AppData.SYSTEM_SE_VOLUME]));
					ap_.sndManager.setVol(SoundManager.SOUND_BGM, SoundManager.toVol(ap_.systemSettingInfo_[AppData.SYSTEM_BGM_VOLUME]));
					resJi.close(); resJi = null;

					resJi = new JarInflater(
						RecordStore.readRecord(AppData.RS_RESOURCE, AppData.RSRES_XLS)
					);
					// scr.inf lists the data files, and fcount takes them strictly in order.
					// Adding, removing or reordering an entry shifts every read after it.
					string[] filter = new string[]{
						"scr.inf"
					};
					fileList = mySystem.util.StringUtil.loadStringArray(resJi, filter[0], true);

					
					int fcount = 0;

					string[] wkarray;
					loadCnt_++;
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], false);
					ap_.talkList = appli.script.TalkData.load(wkarray);
					loadCnt_++;
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					ap_.newsList = new string[wkarray.Length];
					for(int i=0; i<ap_.newsList.Length; i++) {
						ap_.newsList[i] = String.Copy(wkarray[i]);
					}
					loadCnt_++;
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					ap_.evMsgList = new appli.script.EvMsgData[wkarray.Length];
					for(int i=0; i<ap_.evMsgList.Length; i++) {
						ap_.evMsgList[i] = appli.script.EvMsgData.load(wkarray[i]);
					}
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					// The first line of this file is skipped, so the array is one shorter than the
					// line count and line i+1 fills slot i.
					ap_.panelEventList = new appli.script.PanelData[wkarray.Length-1];
					for(int i=0; i<ap_.panelEventList.Length; i++) {
						ap_.panelEventList[i] = appli.script.PanelData.load(wkarray[i+1]);
					}
					loadCnt_++;
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					// Each line needs at least nine comma-separated fields: type, name, draw X,
					// draw Y, then the food, work, money and card increases and the success rate.
					// A missing or non-numeric field throws and ends the whole load.
					appli.script.PanelData.harvestNameList = new string[wkarray.Length];
					appli.script.PanelData.harvestTypeList = new int[wkarray.Length];
					appli.script.PanelData.harvestDrawX = new int[wkarray.Length];
					appli.script.PanelData.harvestDrawY = new int[wkarray.Length];
					appli.script.PanelData.harvestFoodMaxUp = new int[wkarray.Length];
					appli.script.PanelData.harvestWorkMaxUp = new int[wkarray.Length];
					appli.script.PanelData.harvestMoneyMaxUp = new int[wkarray.Length];
					appli.script.PanelData.harvestCardMaxUp = new int[wkarray.Length];
					appli.script.PanelData.harvestSuccessRate = new int[wkarray.Length];
					for(int i=0; i<wkarray.Length; i++) {
						string[] data = mySystem.ui.MyCanvas.split(wkarray[i], ",");
						appli.script.PanelData.harvestTypeList[i] = int.Parse(data[0]);
						appli.script.PanelData.harvestNameList[i] = data[1];
						appli.script.PanelData.harvestDrawX[i] = int.Parse(data[2]);
						appli.script.PanelData.harvestDrawY[i] = int.Parse(data[3]);
						appli.script.PanelData.harvestFoodMaxUp[i] = int.Parse(data[4]);
						appli.script.PanelData.harvestWorkMaxUp[i] = int.Parse(data[5]);
						appli.script.PanelData.harvestMoneyMaxUp[i] = int.Parse(data[6]);
						appli.script.PanelData.harvestCardMaxUp[i] = int.Parse(data[7]);
						appli.script.PanelData.harvestSuccessRate[i] = int.Parse(data[8]);
					}
					loadCnt_++;
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					ap_.workList = new appli.script.WorkList[wkarray.Length];
					for(int i=0; i<ap_.workList.Length; i++) {
						ap_.workList[i] = appli.script.WorkList.load(wkarray[i]);
					}
					loadCnt_++;
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					ap_.carList = new appli.script.CarList[wkarray.Length];
					for(int i=0; i<ap_.carList.Length; i++) {
						ap_.carList[i] = appli.script.CarList.load(wkarray[i]);
					}
					loadCnt_++;
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					ap_.titleList = new appli.script.TitleList[wkarray.Length];
					for(int i=0; i<ap_.titleList.Length; i++) {
						ap_.titleList[i] = appli.script.TitleList.load(wkarray[i]);
					}
					loadCnt_++;
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					ap_.cardList = new appli.script.CardList[wkarray.Length];
					for(int i=0; i<ap_.cardList.Length; i++) {
						ap_.cardList[i] = appli.script.CardList.load(wkarray[i], i);
					}
					loadCnt_++;
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					// Each line needs at least three integer fields: class, type and absolute
					// number.
					appli.script.WorkList.getCardClass = new int[wkarray.Length];
					appli.script.WorkList.getCardType = new int[wkarray.Length];
					appli.script.WorkList.getCardAbsNum = new int[wkarray.Length];
					for(int i=0; i<wkarray.Length; i++) {
						string[] data = mySystem.ui.MyCanvas.split(wkarray[i], ",");
						appli.script.WorkList.getCardClass[i] = int.Parse(data[0]);
						appli.script.WorkList.getCardType[i] = int.Parse(data[1]);
						appli.script.WorkList.getCardAbsNum[i] = int.Parse(data[2]);
					}
					loadCnt_++;
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					ap_.changeList = new appli.script.ChangeList[wkarray.Length];
					for(int i=0; i<ap_.changeList.Length; i++) {
						ap_.changeList[i] = appli.script.ChangeList.load(wkarray[i]);
					}
					loadCnt_++;
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					ap_.defFishData = new appli.obj.Fish[wkarray.Length];
					for(int i=0; i<ap_.defFishData.Length; i++) {
						ap_.defFishData[i] = appli.obj.Fish.loadDefData(wkarray[i]);
						// Each fish's ID is forced to its line index, replacing whatever
						// loadDefData stored there.
						ap_.defFishData[i].fishState[appli.obj.Fish.STATE_ID] = i;
					}
					loadCnt_++;
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					ap_.hotelList = new appli.script.HotelList[wkarray.Length];
					for(int i=0; i<ap_.hotelList.Length; i++) {
						ap_.hotelList[i] = appli.script.HotelList.load(wkarray[i]);
					}
					loadCnt_++;
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					// 引数、ランク、最小値or最大値、内容定義
					appli.script.HotelList.guestDefRatio = new int[3][][];
					for(int i=0; i<appli.script.HotelList.guestDefRatio.Length; i++) {
						appli.script.HotelList.guestDefRatio[i] = new int[4][];
						for(int j=0; j<appli.script.HotelList.guestDefRatio[i].Length; j++) {
							appli.script.HotelList.guestDefRatio[i][j] = new int[6];
						}
					}
					for(int i=0; i<appli.script.HotelList.guestDefRatio.Length; i++) {
						for(int j=0; j<appli.script.HotelList.guestDefRatio[i].Length; j++) {
							string[] data = mySystem.ui.MyCanvas.split(wkarray[j + i*4], ",");
							for(int k=0; k<appli.script.HotelList.guestDefRatio[i][j].Length; k++) {
								appli.script.HotelList.guestDefRatio[i][j][k] = int.Parse(data[k]);
							}
						}
					}
					
					loadCnt_++;
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					ap_.sizeList = new appli.script.FishSizeList[wkarray.Length];
					for(int i=0; i<ap_.sizeList.Length; i++) {
						ap_.sizeList[i] = appli.script.FishSizeList.load(wkarray[i]);
					}
					loadCnt_++;
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					ap_.humanList = new appli.script.HumanList[wkarray.Length];
					for(int i=0; i<ap_.humanList.Length; i++) {
						ap_.humanList[i] = appli.script.HumanList.load(wkarray[i]);
					}
					loadCnt_++;
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					ap_.tourList = new appli.script.TourList[wkarray.Length];
					for(int i=0; i<ap_.tourList.Length; i++) {
						ap_.tourList[i] = appli.script.TourList.load(wkarray[i]);
					}
					loadCnt_++;
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					ap_.paradeList = new appli.script.ParadeList[wkarray.Length];
					for(int i=0; i<ap_.paradeList.Length; i++) {
						ap_.paradeList[i] = appli.script.ParadeList.load(wkarray[i]);
					}
					loadCnt_++;
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					// Stores the item list on the Player created in init.
					ap_.player.fishingItemList = appli.obj.Item.load(wkarray);
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					ap_.loadEvent(wkarray);
					
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					ap_.officeList = new appli.script.InfoOffice[wkarray.Length];
					for(int i=0; i<ap_.officeList.Length; i++) {
						ap_.officeList[i] = appli.script.InfoOffice.load(wkarray[i]);
					}
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					ap_.guestEvent = new appli.script.GuestEvent[wkarray.Length];
					for(int i=0; i<ap_.guestEvent.Length; i++) {
						ap_.guestEvent[i] = appli.script.GuestEvent.load(wkarray[i]);
					}

					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					ap_.dialogList = new string[wkarray.Length];
					for(int i=0; i<ap_.dialogList.Length; i++) {
						ap_.dialogList[i] = String.Copy(wkarray[i]);
					}


					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					ap_.researchList = new appli.script.Research[wkarray.Length];
					for(int i=0; i<ap_.researchList.Length; i++) {
						ap_.researchList[i] = appli.script.Research.load(wkarray[i]);
					}
					
					
					// The manual is read as raw bytes, decoded as UTF-8 and split on '|', without
					// the line-based loader.
					byte[] manual = mySystem.util.StreamUtil.read(resJi.getInputStream(fileList[fcount++]));
					string manualText = System.Text.Encoding.UTF8.GetString(manual);
					ap_.manualList = mySystem.ui.MyCanvas.split(manualText, "|", true);
					
					
					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], false);
					// STRTBL is replaced by the file's lines, and each literal backslash-n
					// sequence is turned into a real newline in place.
					AppData.STRTBL = wkarray;
					for(int i=0; i<AppData.STRTBL.Length; i++) {
						AppData.STRTBL[i] = mySystem.ui.MyCanvas.replace(AppData.STRTBL[i], "\\n", "\n");
					}
					

					wkarray = mySystem.util.StringUtil.loadStringArray(resJi, fileList[fcount++], true);
					int pt = 0;
					pt = appli.script.Ranking.load2(wkarray, pt);
					ap_.fishRankList = new appli.script.Ranking[int.Parse(wkarray[pt++])];
					ap_.popularRankList = new appli.script.Ranking[int.Parse(wkarray[pt++])];
					ap_.natureRankList = new appli.script.Ranking[int.Parse(wkarray[pt++])];
					for(int i=0; i<ap_.fishRankList.Length; i++) {
						ap_.fishRankList[i] = appli.script.Ranking.load(wkarray[pt++]);
					}
					for(int i=0; i<ap_.popularRankList.Length; i++) {
						ap_.popularRankList[i] = appli.script.Ranking.load(wkarray[pt++]);
					}
					for(int i=0; i<ap_.natureRankList.Length; i++) {
						ap_.natureRankList[i] = appli.script.Ranking.load(wkarray[pt++]);
					}
					
					
				} finally {
					if(resJi != null) {
						resJi.close();
						resJi = null;
					}
				}
				
				// The final increment marks a complete load, and the debug print gives the maximum
				// value for comparison with a failure's count.
				loadCnt_++;
				if(AppData.DEBUG_PRINT) {
					Log.println("load count max = " + loadCnt_);
				}
				return true;
			} catch(Exception e) {
				if(AppData.DEBUG_PRINT) {
					Log.println(e);
				}

				if(Config.DEBUG) {
					// Debug builds add loadCnt_ to the dialog so the failing step can be located.
					MyCanvas.showDialog("init err", "読込でエラーが発生しました\nアプリを終了します。\nloadCount=" + loadCnt_);
				} else {
					MyCanvas.showDialog("错误", "读取失败了。");
				}
				// The first-boot check is cleared and saved. A failure to save is only logged, so
				// termination still proceeds.
				ap_.systemSettingInfo_[AppData.SYSTEM_FIRST_BOOT_CHECK] = AppData.NO;
				try {
					ap_.saveSettingData();
				} catch(Exception ex) {
					Log.println(ex);
				}
				// Termination is requested and the init flag cleared before returning false; th_
				// is joined only if it is set.
				gc_.setAppliTerminateFlag(true);
				setInitFlag(false);
				if(th_ != null) th_.Join();
			}
			return false;
		}
		/// <summary>
		/// Copies the stream in 1024-byte chunks until read returns 0 or less. An empty stream
		/// yields an empty array.
		/// </summary>
		public static byte[] read(InputStream input)
		{
			ByteArrayOutputStream output = new ByteArrayOutputStream();
			byte[] buf = new byte[1024];
			while(true) {
				int rcnt = input.read(buf, 0, buf.Length);
				if(rcnt <= 0) break;
				output.write(buf, 0, rcnt);
			}
			return output.toByteArray();
		}
		
		/**
		 * 画面の状態を変更します。
		 * @param state 変更後の状態
		 */
		private void changeState(int state) {
			// The soft labels are looked up before state_ changes, so an out-of-range state throws
			// and leaves the current state untouched.
			int[] a = softLabels_[state];
			setSoftLabel(AppData.softLabels_[a[0]], AppData.softLabels_[a[1]]);
			state_ = state;
			frame_ = 0;
		}
		/**
		 * 初期設定を行います
		 */
		private void initApp()
		{
			// Creates the record store, then adds the system records in a fixed order. That order,
			// shown by the trailing comments, fixes each record's index.
			RecordStore.createRecordStore();
			
			RecordStore rs = null;
			try {
				rs = RecordStore.openRecordStore(AppData.RS_SYSTEM);
				rs.addRecord(4096);		// SYSTEM
				rs.addRecord(100352);	// SAVE1
				rs.addRecord(100352);	// SAVE2
				rs.addRecord(100352);	// SAVE3
				rs.addRecord(100352);	// EXTERNAL
			} finally {
				if(rs != null) {
					rs.closeRecordStore();
					rs = null;
				}
			}
			
			// Fills in default system save data and saves default settings.
			ap_.initSystemSaveData();

			
			ap_.saveSettingData();
			
			// Debug builds only: imports a save.bytes file, if present, into the SAVE2 slot.
			if(Config.DEBUG) {
				try {
					// save.bytesから移行
					byte[] oldData = Storage.read(Storage.MEDIA_RESOURCE, false, "save.bytes");
					// The file must hold at least 7 bytes and begin with the four characters save.
					// After skipping those four bytes, three signed header bytes are read, and
					// only the third is checked. A negative value means no payload is copied.
					if(7 <= oldData.Length && (oldData[0] == 's' && oldData[1] == 'a' && oldData[2] == 'v' && oldData[3] == 'e')) {
						ByteArrayInputStream ssIs = new ByteArrayInputStream(oldData);
						ssIs.skip(4);
						int ssp = (sbyte)StreamUtil.readByte(ssIs);
						int ssi = (sbyte)StreamUtil.readByte(ssIs);
						int ssl = (sbyte)StreamUtil.readByte(ssIs);
						if(ssl >= 0) {
							// The rest of the stream is written to the SAVE2 record as it stands
							// and then also decoded, so that its summary can be copied into the
							// system save.
							byte[] saveBA = mySystem.util.StreamUtil.read(ssIs, true);

							// save2に書き込み
							RecordStore.writeRecord(AppData.RS_SYSTEM, AppData.RSSYS_SAVE2, saveBA);
							// 復号
							Property wkSave = new Property(AppData.defSaveP_, AppData.defSaveI_, AppData.defSaveL_, AppData.defSaveS_, AppData.defSaveB_);
							// The date is packed as year*48 + month*4 + week. For example, year 1,
							// month 2 and week 3 give 48 + 8 + 3 = 59.
							wkSave.load(saveBA);

							// 最終記録時間のセット
							apdat_.sysSave_.ints[AppData.SYSSAVEI_SAVE2_DATE]
							                     = wkSave.ints[AppData.SAVEI_YEAR] * 48 +
								wkSave.ints[AppData.SAVEI_MONTH] * 4 +
									wkSave.ints[AppData.SAVEI_WEEK];
							// Money is stored as text in the system save, converted with ToString.
							apdat_.sysSave_.strs[AppData.SYSSAVES_SAVE2_MONEY]
							                     = wkSave.lngs[AppData.SAVEL_MONEY].ToString();
							apdat_.sysSave_.strs[AppData.SYSSAVES_SAVE2_NAME]
							                     = wkSave.strs[AppData.SAVES_NAME];
							
							apdat_.saveSystem();
							
						}
					}
				} catch(Exception e) {
					// Any failure during migration is only logged, and only when Config.PRINT is
					// set; initialisation continues regardless.
					if(Config.PRINT) Log.println(e);
				}
			}
		}
	}
}
