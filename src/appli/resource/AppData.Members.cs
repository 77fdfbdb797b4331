using System;

using mySystem.ui;
using mySystem.surface;

namespace appli.resource
{
	public partial class AppData
	{
		// 現在のゲーム画面
		public bririlin.unity.form.FormBase frmGame_;

		// タイトル画面 (the title form held in MyCanvas.forms_)
		public bririlin.unity.form.FormBase frmTitle_
		{
			get
			{
				return MyCanvas.getInstance().forms_[FORMID_TITLE];
			}
		}

		/// <summary>
		/// The single shared instance, created on first use.
		/// </summary>
		public static AppData getInstance()
		{
			if (ap_ == null) {
				ap_ = new AppData();
			}
			return ap_;
		}

		/// <summary>
		/// One-time set-up, run by the constructor. BootForm saves the settings before any load,
		/// so the settings and the system save must exist from here on.
		/// </summary>
		private void _init()
		{
			// Set first, so code reached from here finds the instance
			ap_ = this;
			gc_ = MyCanvas.getInstance();

			platform_ = UnityEngine.SystemInfo.deviceModel;
			os_ = UnityEngine.Application.platform.ToString();

			initSystemInfo();
			initSystemSaveData();

			init_ = true;
		}

		/// <summary>
		/// Resets the state of one game session before a new game or a load. The player object is
		/// kept: BootForm made it and loaded its item table, and newGame has set its name.
		/// </summary>
		public void init()
		{
			subEvent.Clear();
			fixedEventStock.Clear();
			endFixedEventCount = new int[fixedEvent.Length];

			// メニュー
			menuClose();
			menuMainFocus_ = 0;
			subMenuFocus_ = 0;
			fishHistoryFocus_ = 0;
			fishHistoryWorkFocus_ = 0;
			pictureBookFocus_ = 0;
			pictureBookPageFocus_ = 0;
			fishPictureBook_ = null;
			manualPage_ = 0;
			manualText_ = null;

			// システムメニュー
			systemMenuExeNum_ = ERR_NUM;
			inProExeNum_ = IN_PROCESS_INIT;
			inProFocus_ = 0;

			fishAreaMana = null;

			// デバック
			mapOpenNum = 0;
			debugFlag = new bool[DEBUG_FLAG_ALL_NUM];
		}

		/// <summary>
		/// Default settings, used when no settings have been saved yet.
		/// </summary>
		public void initSystemInfo()
		{
			systemSettingInfo_ = new int[SYSTEM_ALL_NUM];
			// 0 is the normal speed (the speed row is stored reversed)
			systemSettingInfo_[SYSTEM_GAME_SPEED] = 0;
			systemSettingInfo_[SYSTEM_BGM_VOLUME] = 3;
			systemSettingInfo_[SYSTEM_SE_VOLUME] = 3;
			systemSettingInfo_[SYSTEM_NEW_GAME_FLAG] = YES;
			systemSettingInfo_[SYSTEM_VERSION_INFO] = APPLI_VERSION;
			systemSettingInfo_[SYSTEM_USE_VIB] = 1;
			systemSettingInfo_[SYSTEM_FIRST_BOOT_CHECK] = YES;

			systemSettingString_ = new string[SYSTEMSTR_ALL_NUM];
			for (int i = 0; i < systemSettingString_.Length; i++) {
				systemSettingString_[i] = string.Empty;
			}

			playPointMaxMoney = 0;
			playPoint = new int[PLAY_POINT_ALL_NUM];
		}

		//--------------------------------------------------
		//- 画像
		//--------------------------------------------------
		public Image getCommonImg(int id)
		{
			return commonImgMana_[id];
		}

		public Image[] getCommonImg()
		{
			return commonImgMana_;
		}

		// resCom_ tells that the common resources are loaded
		public void setCommonImg(Image[] img)
		{
			commonImgMana_ = img;
			resCom_ = img;
		}

		public Image getMapImg(int id)
		{
			return mapImgMana_[id];
		}

		public Image[] getMapImg()
		{
			return mapImgMana_;
		}

		public void setMapImg(Image[] img)
		{
			mapImgMana_ = img;
		}

		public Image getHumanImg(int id)
		{
			return humanImgMana_[id];
		}

		public void setHumanImg(Image[] img)
		{
			humanImgMana_ = img;
		}

		public Image getVehicleImg(int id)
		{
			return vehicleImgMana_[id];
		}

		public void setVehicleImg(Image[] img)
		{
			vehicleImgMana_ = img;
		}

		public Image getFishingAreaImg(int id)
		{
			return fishingAreaImgMana_[id];
		}

		public void setFishingAreaImg(Image[] img)
		{
			fishingAreaImgMana_ = img;
		}

		public Image getFishImg(int id)
		{
			return fishImgMana_[id];
		}

		public void setFishImg(Image[] img)
		{
			fishImgMana_ = img;
		}

		public Image getTitleImg(int id)
		{
			return titleImgMana_[id];
		}

		public Image[] getTitleImg()
		{
			return titleImgMana_;
		}

		public void setTitleImg(Image[] img)
		{
			titleImgMana_ = img;
		}

		// 画像を解放する
		public static void disposeImg(Image[] img)
		{
			for (int i = 0; i < img.Length; i++) {
				img[i].dispose();
				img[i] = null;
			}
		}

		//--------------------------------------------------
		//- 描画
		//--------------------------------------------------
		public static int[] drawWindow(Graphics g, int type, string title, int w, int h)
		{
			return drawWindow(g, type, title, w, h, 0, null);
		}

		public static int[] drawWindow(Graphics g, int type, string title, int w, int h, int buttonNum)
		{
			return drawWindow(g, type, title, w, h, buttonNum, null);
		}

		public static void smallLRMoveArrow(Graphics g, int imgType, int type, int x, int y, int w, bool move)
		{
			smallLRMoveArrow(g, imgType, type, x, y, w, move,
							TouchOption.create().margin(60, 10, 20, 20),
							TouchOption.create().margin(5, 60, 20, 20));
		}

		public static void smallLRMoveArrow(Graphics g, int imgType, int type, int x, int y, int w, bool move, TouchOption leftOpt, TouchOption rightOpt)
		{
			smallLRMoveArrow(g, imgType, type, x, y, w, move, leftOpt, rightOpt, false);
		}

		public static void smallLRMoveArrow(Graphics g, int imgType, int type, int x, int y, int w, bool move, TouchOption leftOpt, TouchOption rightOpt, bool repeat)
		{
			smallLRMoveArrow(g, imgType, type, x, y, w, posTable, move, leftOpt, rightOpt, repeat);
		}

		/// <summary>
		/// Draws the bobbing finger arrow. angleList[angle] holds the arrow's cell in the common
		/// image (u, v, w, h) and the direction it bobs in (dx, dy).
		/// </summary>
		public static void drawFingerSelectArrow(Graphics g, int angle, bool move, int x, int y)
		{
			if (move) {
				fingerSelectArrowCount_++;
			}
			if (posTable.Length - 1 < fingerSelectArrowCount_) {
				fingerSelectArrowCount_ = 0;
			}
			int[] a = angleList[angle];
			int ofs = posTable[fingerSelectArrowCount_];
			gc_.drawImage(g, ap_.getCommonImg(COMMON_IMG_COMMON),
						   x + a[4] * ofs, y + a[5] * ofs, a[0], a[1], a[2], a[3]);
		}

		/// <summary>
		/// The four lowest decimal digits, most significant first. Example: 2015 gives {2,0,1,5}.
		/// </summary>
		public static int[] colScore_4(int value)
		{
			int[] ret = new int[4];
			ret[0] = value / 1000 % 10;
			ret[1] = value / 100 % 10;
			ret[2] = value / 10 % 10;
			ret[3] = value % 10;
			return ret;
		}
	}
}
