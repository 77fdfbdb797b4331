/*
 * Draws shared interface pieces: bobbing left/right and up/down arrows, main and sub menus, and
 * framed windows with inner boxes. Most of them also register touch regions through
 * GameView.addTouch, and the small arrows register a touch instead of drawing an image. The arrows
 * share the static counters smallLRMoveArrowCount_ and smallTBMoveArrowCount_, which step only
 * when move is true and index a table of pixel offsets, and the menus share KeyAnimeT_ for the
 * blinking cursor. The file also has a fixed-point quadratic Bezier and the save and load of
 * system settings. saveSystem packs the settings into sysSave_.bins[0] before writing the whole
 * property, and loadSystem reads them back in the same order.
 */
using System;

using mySystem.ui;
using mySystem.util;
using mySystem.surface;

using appli.surface;

using ext.util;
using mySystem.io;
using appli.resource;

namespace appli.resource {
public partial class AppData {

	/// <summary>
	/// Registers only a touch region for the left key and draws nothing. Its x is pulled left by
	/// the posTable entry at the shared LR counter, so the counter must already be wrapped into
	/// range, as smallLRMoveArrow does first. repeat picks 23 or 18 as the first addTouch argument.
	/// </summary>
	public static void smallLeftMoveArrow(Graphics g, int imgType, int type, int x, int y, int w, int[] posTable, bool move, TouchOption opt, bool repeat)
	{
		GameView.addTouch(g, repeat?23:18, x-posTable[smallLRMoveArrowCount_] + MyCanvas.drawOffsetPos_x, y+4 + MyCanvas.drawOffsetPos_y, null, 3, GameView.KEYID_LEFT, opt);
	}

	/// <summary>
	/// Mirrors smallLeftMoveArrow: the touch sits past the right edge at x+w plus the same offset
	/// and reports the right key.
	/// </summary>
	public static void smallRightMoveArrow(Graphics g, int imgType, int type, int x, int y, int w, int[] posTable, bool move, TouchOption opt, bool repeat)
	{
		GameView.addTouch(g, repeat?23:18, x+w+posTable[smallLRMoveArrowCount_] + MyCanvas.drawOffsetPos_x, y+4 + MyCanvas.drawOffsetPos_y, null, 1, GameView.KEYID_RIGHT, opt);
	}

	public static void smallLRMoveArrow(Graphics g, int imgType, int type, int x, int y, int w, int[] posTable, bool move, TouchOption leftOpt, TouchOption rightOpt, bool repeat) {

		// The counter is static and shared, so every call with move true in one frame advances the
		// bob one more step.
		if (move) {
			smallLRMoveArrowCount_++;
		}
		// Wraps the counter back to 0 once it passes the last index. With an 8-entry table, 7
		// steps to 8 and resets to 0. This also covers a counter left high by a longer table from
		// an earlier call.
		if (posTable.Length - 1 < smallLRMoveArrowCount_) {
			smallLRMoveArrowCount_ = 0;
		}

		// MOVE_LR_ARROW_LR satisfies both conditions, so both arrows are handled.
		if (type == MOVE_LR_ARROW_LEFT || type == MOVE_LR_ARROW_LR) {
			smallLeftMoveArrow(g, imgType, type, x, y, w, posTable, move, leftOpt, repeat);
		}

		if (type == MOVE_LR_ARROW_RIGHT || type == MOVE_LR_ARROW_LR) {
			smallRightMoveArrow(g, imgType, type, x, y, w, posTable, move, rightOpt, repeat);
		}
	}

	/// <summary>
	/// Draws sprite arrows instead of touches. It reads the posTable field rather than a parameter,
	/// but still advances the same LR counter as smallLRMoveArrow.
	/// </summary>
	public static void drawLRMoveArrow(Graphics g, int imgType, int type,
			int x, int y, int w, bool move) {

		if (move) {
			smallLRMoveArrowCount_++;
		}
		if (posTable.Length - 1 < smallLRMoveArrowCount_) {
			smallLRMoveArrowCount_ = 0;
		}

		if (type == MOVE_LR_ARROW_LEFT || type == MOVE_LR_ARROW_LR) {
			// Only ARROW_TYPE_S and ARROW_TYPE_M draw, each from its own image. Any other imgType
			// draws nothing.
			if (imgType == ARROW_TYPE_S) {
				gc_.drawImage(g, ap_.getCommonImg(COMMON_IMG_FISH_INFO_WINDOW),
							   x - posTable[smallLRMoveArrowCount_], y, 0,
							   66, 3, 5);
			}

			if (imgType == ARROW_TYPE_M) {
				gc_.drawImage(g, ap_.getCommonImg(COMMON_IMG_COMMON),
							   x - posTable[smallLRMoveArrowCount_], y, 128,
							   50, 4, 8);
			}
		}

		if (type == MOVE_LR_ARROW_RIGHT || type == MOVE_LR_ARROW_LR) {
			if (imgType == ARROW_TYPE_S) {
				gc_.drawImage(g, ap_.getCommonImg(COMMON_IMG_FISH_INFO_WINDOW),
							   x + w + posTable[smallLRMoveArrowCount_], y, 4,
							   66, 3, 5);
			}

			if (imgType == ARROW_TYPE_M) {
				gc_.drawImage(g, ap_.getCommonImg(COMMON_IMG_COMMON),
							   x + w + posTable[smallLRMoveArrowCount_], y, 124,
							   50, 4, 8);
			}
		}

	}

	public static void smallTBMoveArrow(Graphics g, int imgType, int type, int x, int y, int h, bool move) {
		// Default bob offsets rise to 2 and fall back over eight steps.
		int[] posTable = {0, 0, 1, 1, 2, 1, 1, 0};
		smallTBMoveArrow(g, imgType, type, x, y, h, posTable, move);
	}

	public static void smallTBMoveArrow(Graphics g, int imgType, int type, int x, int y, int h, int[] posTable, bool move) {
		// Supplies different default touch margins for the up and down arrows.
		smallTBMoveArrow(g, imgType, type, x, y, h, posTable, move,
						TouchOption.create().margin(30, 30, 40, 5),
						TouchOption.create().margin(30, 30, 5, 30));
	}

	public static void smallTBMoveArrow(Graphics g, int imgType, int type, int x, int y, int h, int[] posTable, bool move, TouchOption upOpt, TouchOption downOpt) {

		// Uses its own counter, so vertical arrows bob independently of horizontal ones.
		if (move) {
			smallTBMoveArrowCount_++;
		}
		if (posTable.Length - 1 < smallTBMoveArrowCount_) {
			smallTBMoveArrowCount_ = 0;
		}

		if (type == MOVE_TB_ARROW_TOP || type == MOVE_TB_ARROW_TB) {
			// The small type only registers a touch, and the medium type only draws an image with
			// no touch. The up arrow subtracts the offset and the down arrow adds it below y+h.
			if (imgType == ARROW_TYPE_S) {
				GameView.addTouch(g, 30, x + MyCanvas.drawOffsetPos_x, y - posTable[smallTBMoveArrowCount_] + MyCanvas.drawOffsetPos_y, null, 2, GameView.KEYID_UP, upOpt);
			}

			if (imgType == ARROW_TYPE_M) {
				gc_.drawImage(g, ap_.getCommonImg(COMMON_IMG_COMMON),
							   x, y - posTable[smallTBMoveArrowCount_], 190, 54,
							   8, 4);
			}
		}

		if (type == MOVE_TB_ARROW_BOTTOM || type == MOVE_TB_ARROW_TB) {
			if (imgType == ARROW_TYPE_S) {
				GameView.addTouch(g, 30, x + MyCanvas.drawOffsetPos_x, y + h + posTable[smallTBMoveArrowCount_] + MyCanvas.drawOffsetPos_y, null, 0, GameView.KEYID_DOWN, downOpt);
			}

			if (imgType == ARROW_TYPE_M) {
				gc_.drawImage(g, ap_.getCommonImg(COMMON_IMG_COMMON),
							   x, y + h + posTable[smallTBMoveArrowCount_], 190,
							   50, 8, 4);
			}
		}

	}

	/// <summary>
	/// Unselected rows grow with openTime, clamped to 3. At openTime 1 a row is drawn MENU_W/3 wide
	/// and 32/3 = 10 high. The selected row is always full size, drawn from the second 32-pixel
	/// band of the image.
	/// </summary>
	public void drawMenu(Graphics g, string[] T_Menu, int tx, int ty, int curPos, int openTime, bool nowFocus) {

		if (3 < openTime) {
			openTime = 3;
		}

		for (int i = 0; i < T_Menu.Length; i++) {
			if (i == curPos) {
				gc_.drawImage(g, ap_.getCommonImg(COMMON_IMG_MAIN_MENU), tx, ty +
							   curPos * 32, 0, 32, MENU_W, 32);
			}
			else {
				gc_.drawImage(g, ap_.getCommonImg(COMMON_IMG_MAIN_MENU), tx, ty +
							   i * 32, 0, 0,
							   MENU_W * openTime / 3, 32 * openTime / 3);
			}

			// The first value of each menuExeList entry is the action id. It picks the icon band
			// (MENU_ICONS[actionId]*20) and the new-flag check.
			int actionId = ((int[][])menuExeList[i])[0][0];
			gc_.drawImage(g, ap_.getCommonImg(COMMON_IMG_MENU_ICON), tx + 6, ty + 7 +
						   i * 32, 0, MENU_ICONS[actionId] * 20, 20, 20);

			if (checkMenuNewFlag(actionId) ) {
				gc_.drawImage(g, ap_.getCommonImg(COMMON_IMG_NEW_ICON), tx + 47, ty + 21 + i * 32);
			}
			// The touch id ORs the row index into TOUCH_TYPE_GUM_INDEX.
			GameView.addTouch(g, 8, tx, ty + i * 32,
							MENU_W, 32, TOUCH_TYPE_GUM_INDEX | i);
		}
		gc_.setColor(g, Graphics.WHITE);
		// Labels are drawn in a second pass after all row images, so no later row background
		// covers them.
		for (int i = 0; i < T_Menu.Length; i++) {

			gc_.drawStringBold(Lib.LF(", +3"), g, T_Menu[i], 
					tx + 26 + 20,
					ty + 10 + i * 32, 
					Graphics.getColorOfRGB(0x32, 0x4a, 0x84), 
					Graphics.ANCHOR_CENTER);
		}
		if (nowFocus) {
			// The counter wraps at 100000. KeyAnimeT_/6%2 shifts the cursor 1 pixel every 6
			// frames: values 0–5 give 0 and 6–11 give 1.
			KeyAnimeT_++;
			KeyAnimeT_ %= 100000;
			gc_.drawImage(g, ap_.getCommonImg(COMMON_IMG_COMMON),
						   tx + 63 + KeyAnimeT_ / 6 % 2, ty + 15 + curPos * 32,
						   174, 50, 16, 10);
		}

		// The soft-key touch is registered with minimum priority.
		GameView.addTouch(4, GameView.KEYID_SOFT2, TouchOption.create(TouchOption.FLAG_MIN_PRIORITY));
	}

	public void drawSubMenu(Graphics g, string[] T_Menu, int tx, int ty, int curPos, int openTime, int parentTime) {
		// Advances KeyAnimeT_ on every call. If a focused main menu is drawn in the same frame,
		// the counter steps twice.
		KeyAnimeT_++;
		KeyAnimeT_ %= 100000;
		if (3 < openTime) {
			openTime = 3;
		}
		for (int i = 0; i < T_Menu.Length; i++) {
			if (i == curPos) {
				gc_.drawImage(g, ap_.getCommonImg(COMMON_IMG_SUB_MENU), tx, ty +
							   curPos * 32, 0, 32, SUB_MENU_W, 32);
			}
			else {
				gc_.drawImage(g, ap_.getCommonImg(COMMON_IMG_SUB_MENU), tx, ty +
							   i * 32, 0, 0,
							   SUB_MENU_W * openTime / 3, 32 * openTime / 3);
			}

			// Sub-menu action ids come from the second array of the entry under menuMainFocus_,
			// indexed by row.
			int actionId = ((int[][])menuExeList[menuMainFocus_])[1][i];
			if (checkMenuNewFlag(actionId)) {
				gc_.drawImage(g, ap_.getCommonImg(COMMON_IMG_NEW_ICON), tx + 47, ty + 21 + i * 32);
			}
			// Since + binds tighter than |, the id is GUM_INDEX | (i + 1000). Row 2 gives
			// GUM_INDEX | 1002, which keeps sub rows apart from main rows.
			GameView.addTouch(g, 9, tx, ty + i * 32,
							SUB_MENU_W, 32, TOUCH_TYPE_GUM_INDEX | i + 1000);
		}
		gc_.setColor(g, Graphics.WHITE);
		for (int i = 0; i < T_Menu.Length; i++) {

			gc_.drawStringBold(g, T_Menu[i],
					tx + 6,
					ty + 10 + i * 32, Graphics.getColorOfRGB(0x32, 0x4a, 0x84));
		}

		gc_.drawImage(g, ap_.getCommonImg(COMMON_IMG_COMMON),
					   tx + SUB_MENU_W - 7 + KeyAnimeT_ / 6 % 2,
					   ty + 15 + curPos * 32, 174, 50, 16, 10);
	}

	public int[] DrawWindow(Graphics g, int GWidth, int GHeight, int GTop, string T_S) {
		return drawWindow(g, -1, T_S, GWidth, GHeight, 0, null);
	}

	public static int[] drawWindow(Graphics g, int w, int h, int offset, string title) {
		return drawWindow(g, WINDOW_TYPE_NORMAL, title, w, h, 0, null);
	}

	public static int[] drawWindow(Graphics g, string title, int w, int h) {
		return drawWindow(g, WINDOW_TYPE_NORMAL, title, w, h, 0, null);
	}

	/// <summary>
	/// Centres a w×h window in a 240×240 area, then shifts that area into the game screen. A game
	/// width of 320 adds (320-240)/2 = 40 to x. It returns the top-left corner so callers can place
	/// content relative to it.
	/// </summary>
	public static int[] drawWindow(Graphics g, int type, string title, int w, int h, int buttonNum, string[] s) {
		int[] arrayPos = MyCanvas.getAnchorPos(w, h, 0, 0,
											   240, 240, MyCanvas.ANCHOR_CENTER);

		GameView gv = GameView.getInstance();
		arrayPos[0] += (gv.getGameWidth() - 240) / 2;
		arrayPos[1] += (gv.getGameHeight() - FieldMapManager.VIEW_Y - 18 - 15 - 240) / 2;

		int tx = arrayPos[0];
		int ty = arrayPos[1];
		int titleH = 0;

		titleH = ap_.getCommonImg(COMMON_IMG_SYSTEM_WINDOW_BAR).getHeight();
		gc_.setColor(g, 80, 80, 80);
		gc_.drawRect(g, tx, ty, w, h);
		gc_.setColor(g, 0xe4, 0xfa, 0xe3);
		// The fill starts below the title bar. The grey right and bottom lines drawn next give the
		// frame its shade.
		gc_.fillRect(g, tx + 1, ty + 1 + titleH, w - 1, h - 1 - titleH);
		gc_.setColor(g, 144, 144, 144);
		gc_.drawLine(g, tx + w - 1, ty + 1, tx + w - 1, ty + h - 1);
		gc_.drawLine(g, tx + 1, ty + h - 1, tx + w - 1, ty + h - 1);

		// Each button line reserves 18 pixels, which shortens the inner box for the normal and
		// talk types.
		int buttonH = buttonNum * 18;

		if (type == WINDOW_TYPE_NORMAL) {
			drawBox(g, tx + 7 - 1, ty + 6 - 1 + titleH, w - 12, h - 12 - titleH - buttonH);
		}
		if (type == WINDOW_TYPE_TALK) {
			drawBox(g, tx + 11, ty + titleH + 12, w - 22, h - titleH - buttonH - EV_MSG_WORK_POINT_SIZE_UP + 3);
		}
		if (type == WINDOW_TYPE_INFO) {
			drawBox(g, tx + 9 + 1, ty + titleH + 10 + 10 + 1, 201, 107);
		}
		if (type == WINDOW_TYPE_INFO_ADD_SCROLLBAR) {
			drawBox(g, tx + 9 + 1, ty + titleH + 10 + 10 + 1, 197, 107);
		}
		if (type == WINDOW_TYPE_NEWS) {
			drawBox(g, tx + 7 - 1, ty + titleH + 37, 176, 124);
		}

		// Tiles the title bar in full-width pieces plus a partial one amari-1 wide. With w 200 and
		// a 64-wide bar, that is 3 tiles and then 7 pixels from tx+193.
		int count = w / ap_.getCommonImg(COMMON_IMG_SYSTEM_WINDOW_BAR).getWidth();
		int amari = w - count * ap_.getCommonImg(COMMON_IMG_SYSTEM_WINDOW_BAR).getWidth();

		for (int i = 0; i < count; i++) {
			gc_.drawImage(g, ap_.getCommonImg(COMMON_IMG_SYSTEM_WINDOW_BAR), tx + 1 +
						   i * ap_.getCommonImg(COMMON_IMG_SYSTEM_WINDOW_BAR).getWidth(), ty + 1, 0, 0,
						   ap_.getCommonImg(COMMON_IMG_SYSTEM_WINDOW_BAR).getWidth(),
						   ap_.getCommonImg(COMMON_IMG_SYSTEM_WINDOW_BAR).getHeight());
		}
		if (amari != 0) {
			gc_.drawImage(g, ap_.getCommonImg(COMMON_IMG_SYSTEM_WINDOW_BAR), tx + 1 +
						   count * ap_.getCommonImg(COMMON_IMG_SYSTEM_WINDOW_BAR).getWidth(), ty + 1, 0, 0,
						   amari - 1, ap_.getCommonImg(COMMON_IMG_SYSTEM_WINDOW_BAR).getHeight());
		}

		gc_.setColor(g, 30, 30, 30);
		gc_.drawAnchorString(g, title, tx, ty + 12 + 4, w, 0,
							  MyCanvas.ANCHOR_WIDTH_CENTER);

		// The first button string sits 7 above the bottom edge, and each further string is 18
		// lower.
		if (s != null) {
			gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
			for (int i = 0; i < s.Length; i++) {
				gc_.drawAnchorString(g, s[i], tx, ty + h - 9 + 2 + i * 18, w, 0,
									  MyCanvas.ANCHOR_WIDTH_CENTER);
			}
		}

		return arrayPos;
	}

	public void DrawBox(Graphics g, int BoxX1, int BoxY1, int BoxX2, int BoxY2) {
		DrawBox(g, BoxX1, BoxY1, BoxX2, BoxY2, 0);
	}

	/// <summary>
	/// Converts corner coordinates to a size: (10,20,110,70) becomes 100×50.
	/// </summary>
	public void DrawBox(Graphics g, int BoxX1, int BoxY1, int BoxX2, int BoxY2,
						int head) {
		int w = BoxX2 - BoxX1;
		int h = BoxY2 - BoxY1;
		drawBox(g, BoxX1, BoxY1, w, h);
	}

	/// <summary>
	/// Draws the outline, then a rounded rectangle one pixel outside it, then fills from x+1, so
	/// the fill leaves both borders visible.
	/// </summary>
	public static void drawBox(Graphics g, int x, int y, int w, int h) {
		gc_.setColor(g, 182, 233, 255);
		gc_.drawRect(g, x, y, w, h);
		gc_.setColor(g, 185, 218, 184);
		gc_.drawArcRect(g, x - 1, y - 1, w + 2, h + 2, 3);
		gc_.setColor(g, 246, 246, 246);
		gc_.fillRect(g, x + 1, y + 1, w - 1, h - 1);
	}

	/// <summary>
	/// Quadratic Bezier in fixed point, where t runs 0..4096 for 0..1 and the sum is divided by
	/// 4096². For x points 0, 100 and 200 at t=2048: (200+2·100)·2048²/4096² = 100. Division
	/// truncates toward zero. A passed result array is reused.
	/// </summary>
	public static int[] bezier(long x1, long y1, long x2, long y2, long x3, long y3, int t, int[] result) {
		if (result == null) {
			result = new int[2];
		}

		long x = x3 * t * t
				 + 2 * x2 * t * (4096 - t)
				 + x1 * (4096 - t) * (4096 - t);
		long y = y3 * t * t
				 + 2 * y2 * t * (4096 - t)
				 + y1 * (4096 - t) * (4096 - t);
		result[0] = (int) (x / (4096L * 4096L));
		result[1] = (int) (y / (4096L * 4096L));
		return result;
	}

	public void saveSettingData() {
		saveSystem();
	}

	public bool loadSettingData() {
		return loadSystem();
	}

	public void initSystemSaveData() {
		// Resets sysSave_ to the default values.
		sysSave_ = new Property(defSysSaveP_, defSysSaveI_, defSysSaveL_,
								   defSysSaveS_, defSysSaveB_);
	}

	/// <summary>
	/// Returns false only when the store has no records. A parse error is logged and still returns
	/// true, and fields read before the error keep their new values.
	/// </summary>
	public bool loadSystem() {
		RecordStore rs = null;
		DataInputStream dis = null;

		try {
			rs = RecordStore.openRecordStore(RS_SYSTEM);
			if (rs.getNumRecords() == 0) {
				return false;
			}

			byte[] loadBytes = RecordStore.readRecord(RS_SYSTEM, RSSYS_SYSSAVE);
			// Builds a fresh property before loading, so stale bins don't survive.
			initSystemSaveData();
			sysSave_.load(loadBytes);
			dis = new DataInputStream(new ByteArrayInputStream(sysSave_.bins[0]));

			try {
				// The start and end stamps are read and discarded, but they must stay in the order
				// saveSystem writes them.
				string dammy = MyConnection.readStringToSp(dis);
				// Arrays are sized to the full count before copying. A shorter saved array leaves
				// zeros at the end, and a longer one makes Array.Copy throw into the catch.
				systemSettingInfo_ = new int[SYSTEM_ALL_NUM];
				int[] loadInt = MyConnection.readIntArrayFromSp(dis);
				Array.Copy(loadInt, 0, systemSettingInfo_, 0, loadInt.Length);

				systemSettingString_ = new string[SYSTEMSTR_ALL_NUM];
				string[] loadStr = MyConnection.readStringArrayFromSp(dis);
				Array.Copy(loadStr, 0, systemSettingString_, 0, loadStr.Length);

				playPointMaxMoney = MyConnection.readLongFromSp(dis);
				playPoint = new int[PLAY_POINT_ALL_NUM];
				int[] loadPoint = MyConnection.readIntArrayFromSp(dis);
				Array.Copy(loadPoint, 0, playPoint, 0, loadPoint.Length);

				dammy = MyConnection.readStringToSp(dis);
			}
			catch (Exception e) {
				Log.println(e);
			}
		}
		finally {
			// Closes the stream and then the store, including on the early false return.
			if (dis != null) {
				dis.close();
				dis = null;
			}
			if (rs != null) {
				rs.closeRecordStore();
				rs = null;
			}
		}

		return true;
	}

	/// <summary>
	/// The write order must mirror loadSystem. sysSave_ must already exist, and exceptions
	/// propagate after the finally block closes the stream and store.
	/// </summary>
	public void saveSystem() {
		RecordStore rs = null;
		ByteArrayOutputStream bos = null;
		DataOutputStream dos = null;

		try {
			bos = new ByteArrayOutputStream();
			dos = new DataOutputStream(bos);
			MyConnection.writeStringToSp(dos, SETTING_SAVE_START_STAMP);
			MyConnection.writeIntArrayToSp(dos, systemSettingInfo_);
			MyConnection.writeStringArrayToSp(dos, systemSettingString_);

			MyConnection.writeLongToSp(dos, playPointMaxMoney);
			MyConnection.writeIntArrayToSp(dos, playPoint);

			MyConnection.writeStringToSp(dos, SETTING_SAVE_END_STAMP);

			// Only bins[0] is replaced; the rest of sysSave_ is written as it stands.
			sysSave_.bins[0] = bos.toByteArray();
			bos.close();
			rs = RecordStore.openRecordStore(RS_SYSTEM);
			rs.writeRecord(RSSYS_SYSSAVE, sysSave_.toByteArray());
		}
		finally {
			if (dos != null) {
				dos.close();
				dos = null;
			}
			if (rs != null) {
				rs.closeRecordStore();
				rs = null;
			}
		}
	}
}
}
