/*
 * Draws and handles the on-screen controls around the game view: bottom soft-key buttons, a
 * slide-in side pad with four direction keys and a select key, a pad toggle button, and debug
 * buttons. Each draw pass paints the images and also re-registers the touch areas through
 * addTouchComponent, so the touch layout follows what was drawn that frame. onTouchEvent turns
 * touches on those areas into key down, up and click calls on the shared canvas, or into state
 * flips such as hiding the pad. Sprites are rectangles from the TEXTURES table, cut from the
 * static images_ array that load fills, and scaled by each image's real width over its listed
 * width. getInstance creates one instance lazily, and a capture request sets flags that the next
 * draw consumes.
 */
using System;

namespace appli.surface
{

	using MyCanvas = mySystem.ui.MyCanvas;
	using Image = mySystem.ui.Image;
	using SurfaceBase = mySystem.surface.SurfaceBase;
	using TouchOption = mySystem.surface.TouchOption;
	using TouchEvent = mySystem.surface.TouchEvent;
	using TouchComponent = mySystem.surface.TouchComponent;
	using Graphics = mySystem.ui.Graphics;
	using Font = mySystem.ui.Font;
	using Language = mySystem.util.Language;
	using JarInflater = mySystem.util.JarInflater;
	using Graph = mySystem.graph.Graph;
	using Config = mySystem.common.Config;
	using AppData = appli.resource.AppData;
	using TitleForm = form.TitleForm;
	using System = java.lang.System;
	using AndroidJavaClass = UnityEngine.AndroidJavaClass;
	using AndroidJavaObject = UnityEngine.AndroidJavaObject;
	using Input = UnityEngine.Input;
	using RuntimePlatform = UnityEngine.RuntimePlatform;
	using Application = UnityEngine.Application;
	using FormBase = bririlin.unity.form.FormBase;
	using mySystem.common;
	using mySystem.surface;
	using mySystem.ui;
	using mySystem.util;
	using form;
	using UnityEngine;

	/// <summary>
	/// Singleton surface; the constructor is private, so instances come only from getInstance.
	/// </summary>
	public class GamePad : SurfaceBase
	{
		// software
		protected bririlin.unity.ui.IApplication app_;
		/// <summary>
		/// Shared canvas that receives every key down, key up and click produced here, and supplies
		/// the soft-key labels.
		/// </summary>
		protected MyCanvas canvas_;
		/// <summary>
		/// Receives press effects from onTouchEvent and drawSidePad.
		/// </summary>
		protected TouchEffectManager effMan_;
		/// <summary>
		/// Consulted for the current forms (index 0 and top) and for the debug pause state.
		/// </summary>
		protected FormManager formMan_;

		// resource
		protected static mySystem.ui.Image[] images_;

		// work
		protected mySystem.ui.Font font_; // font
		/// <summary>
		/// Flipped by a completed tap on the hit button; it is public and is not read in this
		/// class.
		/// </summary>
		public bool visibleTouchRange_;
		/// <summary>
		/// Milliseconds when a press on the web key began; 0 means no hold is being timed.
		/// </summary>
		protected long webTouchBegin_;
		/// <summary>
		/// Set by capture and cleared at the end of every draw, so only the next draw pass skips
		/// painting the debug group (debug, skip, dialog, hit, hide, menu).
		/// </summary>
		protected bool hideDebugButton_;

		public static readonly int SIZE_FULL = 65; // 画面下ソフトキー領域高 フル画面 通常 最小
		public static int SIZE_PLAIN = 65;
		public static readonly int SIZE_PLAIN_MIN = 40;
		protected static string[] WEB_NAMES = new string[] { "网站", "site", "web" }; // ホームページ
		/// <summary>
		/// The constructor starts in MODE_OVERLAP; MODE_FULL changes how addTouch treats the skip
		/// key.
		/// </summary>
		public static readonly int MODE_FULL = 0, MODE_PLAIN = 1, MODE_OVERLAP = 2;
		protected int mode_;
		/// <summary>
		/// Set by capture, consumed and cleared by the next draw.
		/// </summary>
		private bool capture_;
		/// <summary>
		/// Starts true, so the side pad begins closed and isSidePadOpen returns false until the
		/// toggle is tapped.
		/// </summary>
		private bool hidePad_ = true;
		/// <summary>
		/// When true, draw skips the whole side pad and addTouch skips the toggle button image, but
		/// the toggle touch area stays registered so a long hold can bring it back.
		/// </summary>
		private bool hideTogglePad_;
		/// <summary>
		/// Start time of a press on the toggle button for the one-second hold; 0 means not timing.
		/// </summary>
		private long togglePadTouchBegin_;
		/// <summary>
		/// Start time of a menu press, recorded only in debug builds while paused; 0 means not
		/// timing.
		/// </summary>
		private long menuTouchBegin_;

		// const
		protected static readonly string[] FILENAMES = new string[] { "pad_cursor.png", "pad_select.png", "pad_toggle.png", "softkey.png", "debug_button.png", "keypad02.png" }; // 画像リソース
		/// <summary>
		/// Reference widths matching FILENAMES by index; TEXTURES coordinates are in these units
		/// and are scaled by real width over this. Example: if pad_cursor.png loads 224 pixels
		/// wide, the scale is 224/112 = 2.0, so TEX_CURSOR's source rectangle 0,0,112,160 becomes
		/// 0,0,224,320.
		/// </summary>
		protected static int[] IMAGE_WIDTH = new int[] { 112, 95, 22, 124, 32, 240 };// 画像リソース幅

		/// <summary>
		/// Component ids index COMPONENTS, so they must stay in the same order as its rows; the
		/// side pad instead uses id 32, which has no row and is registered directly in drawSidePad.
		/// </summary>
		protected const int ID_SOFT1 = 0, ID_SOFT2 = 1, ID_WEB = 2;
		protected const int ID_UP = 3, ID_DOWN = 4, ID_LEFT = 5, ID_RIGHT = 6, ID_SELECT = 7, ID_DEBUG = 8, ID_SKIP = 9, ID_DIALOG = 10, ID_HITTEST = 11;
		protected const int ID_PAD_ON = 12, ID_PAD_OFF = 13;
		protected const int ID_TOGGLE_DEBUG_SHOW = 14;
		protected const int ID_MENU = 15, ID_PAD_UNDER = 16;
		protected const int ID_TOGGLE_PAD_ON = 17, ID_TOGGLE_PAD_OFF = 18;
		protected const int ID_LANG = 19;

		/// <summary>
		/// Indices into TEXTURES; each value must match the position of its row in that table.
		/// </summary>
		protected static readonly int TEX_BG_SHOW = 0, TEX_BG_HIDE1 = 1, TEX_BG_HIDE2_TOP = 2, TEX_BG_HIDE2_BOTTOM = 3, TEX_BUTTON = 4, TEX_BUTTON_L = 5, TEX_BUTTON_H = 6, TEX_SBUTTON = 7, TEX_SBUTTON_L = 8, TEX_SBUTTON_H = 9, TEX_UP_L = 10, TEX_DOWN_L = 11, TEX_LEFT_L = 12, TEX_RIGHT_L = 13, TEX_SELECT_L = 14, TEX_BRIRILIN1 = 15, TEX_BRIRILIN2 = 16, TEX_COPYLIGHT = 17, TEX_COPYLIGHT_EN = 18, TEX_PAD_ON = 19, TEX_PAD_OFF = 20, TEX_SOFT1_FRAME = 21, TEX_SOFT2_FRAME = 22, TEX_AM = 23, TEX_PM = 24, TEX_0 = 25, TEX_1 = 26, TEX_2 = 27, TEX_3 = 28, TEX_4 = 29, TEX_5 = 30, TEX_6 = 31, TEX_7 = 32, TEX_8 = 33, TEX_9 = 34, TEX_COLON = 35, TEX_BATTERY0 = 36, TEX_BATTERY1 = 37, TEX_BATTERY2 = 38, TEX_BATTERY3 = 39, TEX_BATTERY4 = 40, TEX_BATTERY5 = 41, TEX_BATTERY6 = 42, TEX_BATTERY7 = 43, TEX_BATTERY8 = 44, TEX_BATTERY9 = 45, TEX_BATTERY10 = 46, TEX_BATTERY11 = 47, TEX_BATTERY12 = 48, TEX_BATTERY13 = 49, TEX_BATTERY_CHARGE = 50, TEX_TOGGLE_DEBUG_SHOW = 51, TEX_CURSOR = 52, TEX_SELECT = 53, TEX_SOFT1_FRAME_L = 54, TEX_SOFT2_FRAME_L = 55, TEX_SOFT1_FRAME_D = 56, TEX_SOFT2_FRAME_D = 57, TEX_DEBUG_BUTTON = 58, TEX_DEBUG_BUTTON_L = 59, TEX_BG_PAD = 60, TEX_TOGGLE_BUTTON_ON = 61, TEX_TOGGLE_BUTTON_OFF = 62;
		// 画像id, x, y, u, v, w, h
		protected static readonly int[][] TEXTURES = new int[][]{new int[]{0, 0, 0, 0, 0, 0, 0}, // 下タッチバー
			new int[]{1, 0, 0, 0, 0, 320, 65}, // 下タッチバー上
			new int[]{1, 0, 0, 0, 67, 320, 50}, // 下タッチバー下
			new int[]{1, 0, 0, 0, 117, 320, 90}, // 下タッチバー下2
			new int[]{0, 0, 0, 1, 1, 73, 37}, // タッチボタン
			new int[]{0, -5, -7, 75, 1, 81, 47},// タッチボタン 選択時
			new int[]{0, -1, 1, 237, 1, 73, 34}, // タッチボタン 無効時
			new int[]{0, 0, 0, 0, 38, 75, 20}, // ソフトキーボタン
			new int[]{0, -5, -2, 320, 70, 82, 22},// ソフトキーボタン 選択時
			new int[]{0, -1, 0, 237, 36, 73, 17}, // ソフトキーボタン 選択不可時
			new int[]{0, 0, 2, 36, 162, 39, 51}, // 上キー タッチ時
			new int[]{0, 0, 0, 36, 265, 39, 51}, // 下キー タッチ時
			new int[]{0, 0, 0, 1, 213, 39, 51}, // 左キー タッチ時
			new int[]{0, 0, 0, 72, 213, 39, 51}, // 右キー タッチ時
			new int[]{1, 0, 0, 0, 95, 95, 95},// 決定キー タッチ時
			new int[]{0, 0, 0, 432, 13, 21, 19},
			new int[]{0, 0, 0, 454, 13, 20, 19},
			new int[]{0, 0, 0, 432, 0, 52, 12},
			new int[]{0, 0, 0, 432, 53, 52, 12},
			new int[]{0, 0, 0, 432, 65, 22, 12},
			new int[]{0, 0, 0, 453, 65, 22, 12},
			new int[]{3, 0, 0, 0, 0, 62, 34}, // 装飾左
			new int[]{3, 0, 0, 0, 34, 62, 34}, // 装飾右
			new int[]{2, 0, 0, 106, 1, 10, 5}, // AM
			new int[]{2, 0, 0, 106, 7, 10, 5}, // PM
			new int[]{2, 0, 0, 2, 1, 8, 10}, // 0
			new int[]{2, 0, 0, 12, 1, 8, 10}, // 1
			new int[]{2, 0, 0, 22, 1, 8, 10}, // 2
			new int[]{2, 0, 0, 32, 1, 8, 10}, // 3
			new int[]{2, 0, 0, 42, 1, 8, 10}, // 4
			new int[]{2, 0, 0, 52, 1, 8, 10}, // 5
			new int[]{2, 0, 0, 62, 1, 8, 10}, // 6
			new int[]{2, 0, 0, 72, 1, 8, 10}, // 7
			new int[]{2, 0, 0, 82, 1, 8, 10}, // 8
			new int[]{2, 0, 0, 92, 1, 8, 10}, // 9
			new int[]{2, 0, 0, 102, 1, 3, 10}, // .
			new int[]{2, 0, 0, 0, 15, 21, 11}, // 電池
			new int[]{2, 0, 0, 21, 15, 21, 11},
			new int[]{2, 0, 0, 42, 15, 21, 11},
			new int[]{2, 0, 0, 63, 15, 21, 11},
			new int[]{2, 0, 0, 84, 15, 21, 11},
			new int[]{2, 0, 0, 0, 27, 21, 11},
			new int[]{2, 0, 0, 21, 27, 21, 11},
			new int[]{2, 0, 0, 42, 27, 21, 11},
			new int[]{2, 0, 0, 63, 27, 21, 11},
			new int[]{2, 0, 0, 84, 27, 21, 11},
			new int[]{2, 0, 0, 0, 39, 21, 11},
			new int[]{2, 0, 0, 21, 39, 21, 11},
			new int[]{2, 0, 0, 42, 39, 21, 11},
			new int[]{2, 0, 0, 63, 39, 21, 11},
			new int[]{2, 0, 0, 84, 39, 21, 11},
			new int[]{0, 0, 0, 0, 0, 0, 0},
			new int[]{0, 0, 0, 0, 0, 112, 160},
			new int[]{1, 0, 0, 0, 0, 95, 95},
			new int[]{3, 0, 0, 62, 0, 62, 34},
			new int[]{3, 0, 0, 62, 34, 62, 34},
			new int[]{3, 0, 0, 0, 0, 0, 0},
			new int[]{3, 0, 0, 0, 0, 0, 0},
			new int[]{4, 0, 0, 0, 0, 32, 14},
			new int[]{4, 0, 0, 0, 14, 32, 14},
			new int[]{5, 0, 0, 0, 0, 240, 34},
			new int[]{2, 0, 0, 0, 0, 10, 43},
			new int[]{2, 0, 0, 12, 0, 10, 43}};
	// タッチパネル位置情報
		protected static readonly int[][] COMPONENTS = new int[][]{new int[]{0, 0, 0, 0, TEX_SOFT1_FRAME, TEX_SOFT1_FRAME_L, -1}, new int[]{-2, 2, 0, 0, TEX_SOFT2_FRAME, TEX_SOFT2_FRAME_L, -1}, new int[]{0, 0, 0, 0, TEX_SOFT1_FRAME, TEX_SOFT1_FRAME_L, -1}, new int[]{50, 50, 10, 0, TEX_UP_L, TEX_UP_L, -1}, new int[]{50, 50, 0, 10, TEX_DOWN_L, TEX_DOWN_L, -1}, new int[]{10, 0, 60, 60, TEX_LEFT_L, TEX_LEFT_L, -1}, new int[]{0, 10, 60, 60, TEX_RIGHT_L, TEX_RIGHT_L, -1}, new int[]{0, 0, 0, 0, TEX_SELECT_L, TEX_SELECT_L, -1}, new int[]{5, 5, 2, 2, 0, 0, 0}, new int[]{5, 5, 2, 2, 0, 0, 0}, new int[]{5, 5, 2, 2, 0, 0, 0}, new int[]{5, 5, 2, 2, 0, 0, 0}, new int[]{10, 10, 10, 10, 0, 0, 0}, new int[]{10, -7, 10, 10, 0, 0, 0}, new int[]{5, 5, 2, 2, 0, 0, 0}, new int[]{5, 5, 2, 2, 0, 0, 0}, new int[]{0, 0, 0, 0, TEX_DEBUG_BUTTON, TEX_DEBUG_BUTTON_L, -1}, new int[]{30, 0, 10, 10, TEX_TOGGLE_BUTTON_ON, TEX_TOGGLE_BUTTON_ON, -1}, new int[]{30, 0, 10, 10, TEX_TOGGLE_BUTTON_OFF, TEX_TOGGLE_BUTTON_OFF, -1}, new int[]{5, 5, 2, 2, 0, 0, 0}}; // タッチ余白(left, right, top, bottom), 画像(通常, 選択時, 非表示)
		/// <summary>
		/// A TEXTURES row is: index into images_, draw offset x and y, source u and v in reference
		/// pixels, and size w and h. A COMPONENTS row is: touch margins left, right, top and
		/// bottom, the normal texture, and the pressed texture. A pressed texture of -1 means no
		/// pressed overlay and no touch area. The pressed texture also sets the base size of the
		/// touch rectangle.
		/// </summary>
		protected static readonly int T_IMG = 0, T_X = 1, T_Y = 2, T_U = 3, T_V = 4, T_W = 5, T_H = 6, // 画像情報
			C_L = 0, C_R = 1, C_T = 2, C_B = 3, C_TEX = 4, C_TEX_ON = 5, C_TEX_HIDE = 6; // タッチ情報
		/// <summary>
		/// Slide animation frame, clamped at 5 in drawSidePad and reset to 0 when the pad is tapped
		/// open or shut; it is static, so all instances share it.
		/// </summary>
		private static int keyPadFrame_ = 5; // キーパッド移動中フレーム

		/// <summary>
		/// Order must match keyUpList_ and the keyTouch and keyLabel rows in drawSidePad, which are
		/// read by the same index.
		/// </summary>
		private static int[] keyList_ = new int[]{GameView.KEYID_UP, GameView.KEYID_DOWN, GameView.KEYID_LEFT, GameView.KEYID_RIGHT, GameView.KEYID_SELECT}; // キーパッドキー候補
		/// <summary>
		/// Set on key release in onTouchEvent and cleared in drawSidePad after it spawns that key's
		/// release effect, so each release yields one effect.
		/// </summary>
		private static bool[] keyUpList_ = new bool[5];

		// インスタンス
		// --------------------------------

		protected static GamePad instance_; // instance

		// コンストラクタ
		private GamePad(): base()
		{
			app_ = bririlin.unity.ui.IApplication.getCurrentApp();
			canvas_ = MyCanvas.getInstance();
			effMan_ = TouchEffectManager.getInstance();
			formMan_ = FormManager.getInstance();
			// The surface scale follows the app's scale over a 240x320 layout. Example: app ratio
			// 150 gives w = 360, and 360*100/320 = 112 after integer division.
			int scaleRatio = app_.getScaleRatio();
			int w = 240 * scaleRatio / 100;
			int h = 320;
			setScaleRatio(w * 100 / h);
			font_ = new Font();
			font_.setSize(14);
			// 描画モード
			mode_ = MODE_OVERLAP;
		}

		// static

		public static void load(JarInflater jar)
		{
			// Any exception stops loading and leaves images_ holding only the files read so far.
			try
			{
				// load image
				images_ = new Image[FILENAMES.Length];
				for (int i = 0; i < images_.Length; i++)
				{
					// A size of -1 skips the file and leaves its slot null.
					if (jar.getSize(FILENAMES[i]) != -1)
					{
						images_[i] = Image.load(jar.getData(FILENAMES[i]));
					}
				}
			}
			catch (Exception)
			{
				; // jar実態なし
			}
		}

		// get instance
		public static GamePad getInstance()
		{
			// Created on the first call only; later calls return the same object.
			if (instance_ == null)
			{
				instance_ = new GamePad();
			}
			return instance_;
		}

		// 描画モード
		public int getMode()
		{
			return mode_;
		}
		public void setMode(int mode)
		{
			mode_ = mode;
		}

		// view
		// --------------------------------

		// isGameSurface
		public override bool isGameSurface()
		{
			// Marks this as the control surface rather than the game surface.
			return false;
		}

		// タッチパネルを追加する
		private void addTouch(Graphics g, int x, int y, int id)
		{
			// Shorthand for a component with key value 0 that is enabled.
			addTouch(g, x, y, id, 0, true);
		}
		private void addTouch(Graphics g, int x, int y, int id, int value)
		{
			addTouch(g, x, y, id, value, true);
		}
		/// <summary>
		/// Paints one control and registers its touch area. Coordinates are relative to the
		/// graphics origin, and with null g only the touch area is registered. If enable is false,
		/// nothing is drawn and no touch area is added.
		/// </summary>
		private void addTouch(Graphics g, int x, int y, int id, int value, bool enable)
		{
			int[] comp = COMPONENTS[id];
			int texIndex = comp[C_TEX];
			int[] tex = TEXTURES[texIndex];

			int ox = 0, oy = 0;

			// The origin is folded into x and y, and then reset to zero, so the touch rectangle
			// and setPaint get absolute coordinates; finally puts the origin back even if drawing
			// throws.
			if (g != null)
			{
				ox = g.getOriginX();
				oy = g.getOriginY();
				x += ox;
				y += oy;
				g.setOrigin(0, 0);
			}

			try
			{
			if (g != null)
			{

		switch (id)
		{
			// Side-pad keys have their base art drawn by drawSidePad, so only the pressed overlay
			// is drawn here, and only on the first touch.
			case ID_UP:
			case ID_DOWN:
			case ID_LEFT:
			case ID_RIGHT:
			case ID_SELECT:
				if (enable && checkFirstTouch(id) && comp[C_TEX_ON] != -1)
				{
					drawImage(g, x, y, comp[C_TEX_ON]);
				}
				break;
			default:
				bool enableGui = true;
				// The toggle button art hides with the pad, and the debug group hides during a
				// capture frame; their touch areas are still registered below.
				if (id == ID_TOGGLE_PAD_ON || id == ID_TOGGLE_PAD_OFF)
				{
					if (hideTogglePad_)
					{
						enableGui = false;
					}
				}
				if (id == ID_DEBUG || id == ID_SKIP || id == ID_DIALOG || id == ID_HITTEST || id == ID_TOGGLE_DEBUG_SHOW || id == ID_MENU)
				{
					if (hideDebugButton_)
					{
						enableGui = false;
					}
				}

				if (enable && enableGui)
				{
					// normal guiが基本
					if (id != ID_SOFT1 && id != ID_SOFT2)
					{
						drawImage(g, x, y, texIndex);
					}

					// 選択時
					if (checkFirstTouch(id) && comp[C_TEX_ON] != -1)
					{
						drawImage(g, x, y, comp[C_TEX_ON]);
					}

					string label = null;
					// The web key shows the left soft label because it takes the left soft key's
					// place.
					if (id == ID_SOFT1 || id == ID_WEB)
					{
						label = canvas_.getSoftLabelL();
					}
					else if (id == ID_SOFT2)
					{
						label = canvas_.getSoftLabelR();
					}
					else if (id == ID_DEBUG)
					{
						label = "debug";
					}
					else if (id == ID_SKIP)
					{
						label = "skip";
					}
					else if (id == ID_DIALOG)
					{
						label = "dialog";
					}
					else if (id == ID_HITTEST)
					{
						label = "hit";
					}
					else if (id == ID_TOGGLE_DEBUG_SHOW)
					{
						label = "hide";
					}
					else if (id == ID_MENU)
					{
						label = "menu";
					}
					else if (id == ID_LANG)
					{
						label = "lang";
					}

					// label
					if (label != null)
					{
						// The label is centred in the normal texture. Example: ID_SOFT2 uses
						// TEX_SOFT2_FRAME (62x34, no offset), so lx = x + 30 and ly = y + 16, and
						// then lx moves right by 2 or 4 and ly down by 1.
						int lx = x + (tex[T_W] + tex[T_X]) / 2 - 1;
						int ly = y + (tex[T_H] + tex[T_Y]) / 2 - 1;
						if (id == ID_SOFT1)
						{
							lx -= 1;
							ly += 1;
						}
						else if (id == ID_SOFT2)
						{
							lx += ext.util.Lib.jp() ? 2 : 4;
							ly += 1;
						}
						if (id == ID_WEB) // kai1 アニメーション
						{
							// Swaps between two frames every 400 ms of an 800 ms cycle.
							drawImage(g, lx - 27, ly - 10, (System.currentTimeMillis() % 800 < 400 ? TEX_BRIRILIN1 : TEX_BRIRILIN2));
							lx += 12;
						}

						// Debug and other labels use a size 8 font; soft and web labels keep
						// font_.
						if (id != ID_SOFT1 && id != ID_SOFT2 && id != ID_WEB)
						{
							Font font = new Font();
							font.setSize(8);
							g.setFont(font);
						}

						g.setColor(255, 255, 255);
						g.drawString(Language.translateSoftLabel(label), lx, ly, Graphics.ANCHOR_CENTER | Graphics.ANCHOR_MIDDLE);
						
						if (id != ID_SOFT1 && id != ID_SOFT2)
						{
							g.setFont(font_);
						}
					}
				}
				else
				{
					if ((id == ID_WEB || id == ID_DEBUG || id == ID_SKIP || id == ID_DIALOG || id == ID_HITTEST) && mode_ == MODE_FULL) // fullではwebTouchの代わりに下記ボタンを確保
					{
						break;
					}
				}
				break;
			}
			}

			// touchRange
			if (enable && comp[C_TEX_ON] != -1)
			{

				tex = TEXTURES[comp[C_TEX_ON]];

				// The rectangle is the pressed texture grown by the margins. Example: ID_SOFT2 has
				// margins -2, 2, 0, 0 and TEX_SOFT2_FRAME_L is 62x34, giving x+2, y, 62, 34; the
				// soft-key step below makes it x-8, y-30, 72, 64.
				int width = tex[T_W] + comp[C_L] + comp[C_R] - tex[T_X];
				int height = tex[T_H] + comp[C_T] + comp[C_B] - tex[T_Y];
				int tx = x - comp[C_L] + tex[T_X];
				int ty = y - comp[C_T] + tex[T_Y];

				TouchOption option = null;
				// These ids get a TouchOption with FLAG_THROUGH; the others pass a null option
				// unless the skip rule below applies.
				if (id == ID_UP || id == ID_DOWN || id == ID_LEFT || id == ID_RIGHT || id == ID_DIALOG) // シングルリスナー
				{
					option = TouchOption.create(TouchOption.FLAG_THROUGH);
				}
				if (id == ID_SKIP && mode_ == MODE_FULL) // fullではwebTouchの代わりに下記ボタンを確保
				{
					option = TouchOption.create(TouchOption.FLAG_THROUGH);
				}

				string softLabelR = canvas_.getSoftLabelR();
				if (id == ID_SOFT1)
				{
					// Soft keys reach 30 pixels above their frame and 10 pixels toward the screen
					// edge, which makes them easier to hit.
					width += 10;
					ty -= 30;
					height += 30;
				}
				else if (id == ID_SOFT2)
				{
					tx -= 10;
					width += 10;
					ty -= 30;
					height += 30;
				}
				TouchComponent comptmp = addTouchComponent(id, tx, ty, width, height, value, option);
				if (comptmp != null)
				{
					// Records the draw position; onTouchEvent places the press effect from
					// comp.paintX and paintY.
					comptmp.setPaint(x, y);
				}
			}
			}
			finally
			{
				if (g != null)
				{
					g.setOrigin(ox, oy);
				}
			}
		}

		// IView

		// onTouch
		protected override void onTouchEvent(TouchEvent ev)
		{
			TouchComponent comp = ev.component;
			// id picks the handler, value is the key sent to the canvas, and type is the touch
			// phase.
			int id = ev.component.id;
			int type = ev.type;
			int value = comp.value;

			switch (id)
			{
				// Touches on the side pad arrive as id 32, so these ids need no key handling here.
				case ID_UP:
				case ID_DOWN:
				case ID_LEFT:
				case ID_RIGHT:
				{
					break;
				}

				// キー
				case 32:
				{
				   // Value 0 is the backing area over the whole cursor image, and touches while
				   // the pad is closed are dropped.
				   if (!isSidePadOpen() || value == 0)
					{
						return;
					}

					FormBase topForm = formMan_.getForm(0);
					// In the game form at index 0, direction keys also follow slides in and out,
					// so a finger can roll between keys. Elsewhere, and for the select key, only
					// press and release count. Unlike other ids, value is a bit position here:
					// value 3 sends mask 1 << 3 = 8.
					bool enableState = (topForm.getId() == AppData.FORMID_GAME && !(value == GameView.KEYID_SELECT));

				   // 制御可能ならそのまま処理
				   if (enableState)
				   {
					  switch (type)
					  {
						 case TouchEvent.TYPE_BEGIN:
						 case TouchEvent.TYPE_FIRSTTOUCH:
						 case TouchEvent.TYPE_SLIDE_MOVE_IN:
							canvas_.keyDown(1 << value);
							break;
						 case TouchEvent.TYPE_FINISH:
						 case TouchEvent.TYPE_MOVE_OUT:
						 case TouchEvent.TYPE_CANCEL:
						 case TouchEvent.TYPE_SLIDE_MOVE_OUT:
							// Flags the released key so drawSidePad shows its release effect on
							// the next frame.
							for (int i = 0; i < keyList_.Length; i++)
							{
							   if (keyList_[i] != value)
							   {
								  continue;
							   }
							   keyUpList_[i] = true;
							}
							canvas_.keyUp(1 << value);
							break;
					  }
				   }
				   else
				   {
					   switch (type)
					   {
						  case TouchEvent.TYPE_BEGIN:
						  {
							 canvas_.keyDown(1 << value);
							 break;
						  }
						  case TouchEvent.TYPE_FINISH:
						  case TouchEvent.TYPE_CANCEL:
						  {
							for (int i = 0; i < keyList_.Length; i++)
							{
							   if (keyList_[i] != value)
							   {
								  continue;
							   }
							   keyUpList_[i] = true;
							}
							canvas_.keyUp(1 << value);
							 break;
						  }
					   }
				   }
				   break;
				}

				// デバッグボタン
				case ID_SKIP:
				{
					// Presses on the first touch only if the key is not already down, so a
					// repeated event does not send a second key down.
					if (type == TouchEvent.TYPE_BEGIN || (type == TouchEvent.TYPE_FIRSTTOUCH && !canvas_.getKeyA(comp.value) && checkFirstTouch(id)))
					{
						canvas_.keyDown(comp.value);
					}
					if (type == TouchEvent.TYPE_FINISH || type == TouchEvent.TYPE_CANCEL)
					{
						canvas_.keyUp(comp.value);
					}
					break;
				}
				case ID_DIALOG:
				{
					if (type == TouchEvent.TYPE_BEGIN || (type == TouchEvent.TYPE_FIRSTTOUCH && !canvas_.getKeyA(comp.value) && checkFirstTouch(id)))
					{
						canvas_.keyDown(comp.value);
					}
					if (type == TouchEvent.TYPE_FINISH || type == TouchEvent.TYPE_CANCEL)
					{
						canvas_.keyUp(comp.value);
					}
					break;
				}
				case ID_HITTEST:
				{
					// A completed tap flips the touch-range flag; press and release alone do
					// nothing.
					if (type == TouchEvent.TYPE_FIRSTTOUCH_FINISH)
					{
						visibleTouchRange_ = !visibleTouchRange_;
					}
					break;
				}
				// クリック
				case ID_WEB:
				{
					// A short tap clicks the key, and a hold also times a long press.
					if (type == TouchEvent.TYPE_FIRSTTOUCH_FINISH)
					{
						canvas_.keyClick(comp.value);
					}

					// 5秒ホールドでproページ起動
					FormManager manager = FormManager.getInstance();

					FormBase topForm = manager.getTopForm();
					if (type == TouchEvent.TYPE_BEGIN)
					{
						webTouchBegin_ = System.currentTimeMillis();
					}
					// A hold longer than 5000 ms on the title form pushes SpForm once, and
					// webTouchBegin_ is zeroed so the same press cannot push it again. Example: a
					// begin at t and a first-touch event at t+5200 gives 5200 > 5000.
					if (type == TouchEvent.TYPE_FIRSTTOUCH && webTouchBegin_ > 0 && checkFirstTouch(id) && topForm.getId() == AppData.FORMID_TITLE && (System.currentTimeMillis() - webTouchBegin_) > 5000)
					{
						webTouchBegin_ = 0;
						manager.push(new SpForm());
					}
					if (type == TouchEvent.TYPE_FINISH || type == TouchEvent.TYPE_CANCEL)
					{
						webTouchBegin_ = 0;
					}
					break;
				}
				case ID_SOFT1:
				{
					if (type == TouchEvent.TYPE_FIRSTTOUCH_FINISH)
					{
						canvas_.keyClick(comp.value);
					}
					break;
				}
  case ID_MENU:
      // Menu timing starts only in debug builds while paused.
      if (type == TouchEvent.TYPE_BEGIN)
      {
         if (mySystem.common.Config.DEBUG && formMan_ != null && formMan_.isPause())
         {
            menuTouchBegin_ = System.currentTimeMillis();
         }
      }
      else if (type == TouchEvent.TYPE_FIRSTTOUCH && menuTouchBegin_ > 0 && checkFirstTouch(id) && (System.currentTimeMillis() - menuTouchBegin_) > 1500)
      {
         // Holding more than 1500 ms requests a capture and clears the registered touch areas.
         if (mySystem.common.Config.DEBUG && formMan_ != null && formMan_.isPause())
         {
            menuTouchBegin_ = 0;
            capture();
            clearTouchComponent();
         }
      }
      else if (type == TouchEvent.TYPE_FINISH && mySystem.common.Config.DEBUG && formMan_ != null)
      {
         menuTouchBegin_ = 0;
         formMan_.setPause(!formMan_.isPause());
      }
      break;
  case ID_TOGGLE_PAD_ON:
  case ID_TOGGLE_PAD_OFF:
      if (type == TouchEvent.TYPE_BEGIN)
      {
         togglePadTouchBegin_ = System.currentTimeMillis();
      }

      // Holding more than 1000 ms switches the whole pad and its toggle art between hidden and
      // shown, and makes hidePad_ match.
      if (type == TouchEvent.TYPE_FIRSTTOUCH && togglePadTouchBegin_ > 0 && checkFirstTouch(id) && (System.currentTimeMillis() - togglePadTouchBegin_) > 1000)
      {
         togglePadTouchBegin_ = 0;
         hideTogglePad_ = !hideTogglePad_;

         hidePad_ = hideTogglePad_;
         clearTouchComponent();
      }
      else
      {
         if (type == TouchEvent.TYPE_FINISH)
         {
            togglePadTouchBegin_ = 0;
         }
         // A short tap opens or closes the pad and restarts the slide animation from frame 0.
         if (type == TouchEvent.TYPE_FIRSTTOUCH_FINISH)
         {
            hidePad_ = !hidePad_;
            keyPadFrame_ = 0;
         }
         break;
      }
      break;
				default:
				{
					// Soft key 2, language and other buttons send a click on a completed tap.
					if (type == TouchEvent.TYPE_FIRSTTOUCH_FINISH)
				   {
					  canvas_.keyClick(comp.value);
				   }

				   break;
				}
			}

		 // エフェクト
			if (type == TouchEvent.TYPE_FIRSTTOUCH_FINISH && comp.paintX != int.MaxValue && COMPONENTS[id][C_TEX_ON] != -1 && id != ID_PAD_ON && id != ID_PAD_OFF)
			{
				int[] tex = TEXTURES[COMPONENTS[id][C_TEX_ON]];
				Image image = images_[tex[T_IMG]];
				float imscale = (float)image.getWidth() / IMAGE_WIDTH[tex[T_IMG]];
				effMan_.addEffect(this, TouchEffect.ID_BUTTON, comp.paintX + tex[T_X], comp.paintY + tex[T_Y], comp, new object[]{images_[tex[T_IMG]], new float[]{tex[T_W], tex[T_H], tex[T_U] * imscale, tex[T_V] * imscale, tex[T_W] * imscale, tex[T_H] * imscale}});
			}
		}

		// draw
		public override void draw(Graphics g)
		{
			// The caller's font is restored in finally.
			Font oldFont = g.getFont();

			try
			{
				// ソフトキーエリア

				g.setRenderRect(getX(), getY(), getWidth(), getHeight());
				// After scaling, layout works in unscaled units: with a 480 pixel wide surface at
				// ratio 200, width is 240.
				g.scale(getScaleRatio());
				g.setFont(font_);

		//webフラグ処理
				bool webFlg = false;
		//soft1
				string softLabel1 = canvas_.getSoftLabelL();
				// The left soft label turns on web mode only on an exact match with one of
				// WEB_NAMES.
				for (int i = 0; i < WEB_NAMES.Length; i++)
				{
					if (WEB_NAMES[i].Equals(softLabel1))
					{
						webFlg = true;
						break;
					}
				}

				int width = getWidth() * 100 / getScaleRatio();
				int height = getHeight() * 100 / getScaleRatio();

				FormBase main = formMan_.getForm(0);
				// Boot and title forms get no pad background, side pad or toggle button; other
				// forms get TEX_BG_PAD stretched across the full width at the bottom.
				if (main.getId() != AppData.FORMID_BOOT && main.getId() != AppData.FORMID_TITLE)
				{
					drawScaledImage(g, 0, height - TEXTURES[TEX_BG_PAD][T_H], width, TEXTURES[TEX_BG_PAD][T_H], TEX_BG_PAD);
				}
				// In debug builds, when not paused, shows the camera frame rate as number images.
				if (mySystem.common.Config.DEBUG && !formMan_.isPause())
				{
					appli.resource.AppData app = appli.resource.AppData.getInstance();
					GameView gv = GameView.getInstance();
					if (app.commonImgMana_ != null)
					{
						AppData.drawNumImage(g, app.getCommonImg(AppData.COMMON_IMG_MENU_LIST), "" + (int)MyCamera.fps_, gv.getSideSoftWidth() + 25, height - 12, 40, 71, 7, 9, 0, AppData.ANCHOR_CENTER);
					}
				}
				if (main.getId() != AppData.FORMID_BOOT && main.getId() != AppData.FORMID_TITLE)
				{
					if (!hideTogglePad_)
					{
						drawSidePad(g);
					}
				}

				if (main.getId() != AppData.FORMID_BOOT && main.getId() != AppData.FORMID_TITLE)
				{
					// The toggle sits on the right edge (its texture is 10 wide), above the side
					// soft area and fixed gaps, with its 43 pixel height subtracted.
					int tx = width - TEXTURES[TEX_TOGGLE_BUTTON_OFF][T_W] - 0;
					int ty = height - GameView.getInstance().getSideSoftHeight() - 15 - 18 - TEXTURES[TEX_TOGGLE_BUTTON_OFF][T_H] - 20 - 24 - 7;
					// While the pad is hidden the ON button is offered, otherwise the OFF button.
					if (hidePad_)
					{
						addTouch(g, tx, ty, ID_TOGGLE_PAD_ON);
					}
					else
					{
						addTouch(g, tx, ty, ID_TOGGLE_PAD_OFF);
					}
				}

				// 下ソフトキー
				if (main.getId() != AppData.FORMID_BOOT && main.getId() != AppData.FORMID_TITLE || (main.getId() == AppData.FORMID_TITLE && ((TitleForm)main).titleExeNum_ == TitleForm.TITLE_PRO_SAVE_SLOT || main.getId() == AppData.FORMID_TITLE && (formMan_.getTopForm().getId() == AppData.FORMID_SP || formMan_.getTopForm().getId() == AppData.FORMID_RANK)))
				{
					int x1;
					int x2;
					int y;
					x1 = 0;
					// The 62 and 34 match the soft frame texture, so both frames sit flush in the
					// bottom corners.
					x2 = width - 62;
					y = height - 34;

					// frame
					drawImage(g, x1, y, TEX_SOFT1_FRAME);
					drawImage(g, x2, y, TEX_SOFT2_FRAME);

					x1 = 0;
					x2 = width - 62;
					y = height - 34;

					// 選択ボタン
					if (webFlg)
					{
						// In web mode the left key is always enabled, and the right key only when
						// its label is non-empty.
						addTouch(g, x1, y, ID_WEB, mySystem.ui.MyCanvas.KEY_SOFT_1);
						addTouch(g, x2, y, ID_SOFT2, mySystem.ui.MyCanvas.KEY_SOFT_2, canvas_.getSoftLabelR().Length > 0);

						if (mySystem.util.Language.japanese())
						{
							drawImage(g, x1 + 10, y - 20, TEX_COPYLIGHT);
						}
						else
						{
							drawImage(g, x1 + 10, y - 20, TEX_COPYLIGHT_EN);
						}
					}
					else
					{
						// An empty label disables the key, so it is neither drawn nor touchable.
						addTouch(g, x1, y, ID_SOFT1, mySystem.ui.MyCanvas.KEY_SOFT_1, canvas_.getSoftLabelL().Length > 0);
						addTouch(g, x2, y, ID_SOFT2, mySystem.ui.MyCanvas.KEY_SOFT_2, canvas_.getSoftLabelR().Length > 0);
					}
				}

			// デバッグボタン
				if (mySystem.common.Config.DEBUG)
				{
					// Rows are id, visibility mode and key value. Mode 0 shows in any debug build,
					// mode 1 only when PTW is off, and -1 means no key value (the value 0
					// overload).
					int[][] debugLabel = new int[][]{
					new int[]{ID_MENU, 0, mySystem.ui.MyCanvas.KEY_MENU},
					new int[]{ID_HITTEST, 1, -1},
					new int[]{ID_DIALOG, 1, mySystem.ui.MyCanvas.KEY_6},
					new int[]{ID_TOGGLE_DEBUG_SHOW, 0, -1},
					new int[]{ID_DEBUG, 0, mySystem.ui.MyCanvas.KEY_0},
					new int[]{ID_SKIP, 0, mySystem.ui.MyCanvas.KEY_4}
					};

					int disposX = 0;
					int disposY = 0;
					int columnMax = 3;

					// The slot advances even for a skipped button, so positions are fixed. Tracing
					// columnMax from 3 gives two rows of three: x = 110 + column*34 and y = height
					// - 31 + row*17.
					for (int n = 0; n < debugLabel.Length; n++)
					{
						int[] b = debugLabel[n];
						int l = b[0];
						int m = b[1];
						int c = b[2];

						if ((m == 0 && mySystem.common.Config.DEBUG) || (m == 1 && !mySystem.common.Config.PTW))
						{
							int x1 = 80 + 20 + 10 + disposX * 34;
							int y1 = height - 31 + disposY * 17;
							if (c == -1)
							{
								addTouch(g, x1, y1, l);
							}
							else
							{
								addTouch(g, x1, y1, l, c);
							}
						}
						disposX++;
						if (disposX >= columnMax)
						{
							disposX = 0;
							disposY++;
							columnMax++;
						}
					}
				}

				// capture
				if (capture_)
				{
    // The file name comes from the local time to the second.
    string fname = DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".png";
    RuntimePlatform platform = Application.platform;
    switch (platform)
    {
       case RuntimePlatform.Android:
       {
          using (AndroidJavaClass environmentClass = new AndroidJavaClass("android.os.Environment"))
          {
             using (AndroidJavaObject directoryObject = environmentClass.CallStatic<AndroidJavaObject>("getExternalStorageDirectory"))
             {
                // On Android the screenshot path is relative and is also shown in a toast.
                string path = "../../../../external_sd/welmelia/" + fname;
                Application.CaptureScreenshot(path);
                android.widget.Toast.show(path);
             }
          }
          break;
       }
       case RuntimePlatform.IPhonePlayer:
       {
                                Application.CaptureScreenshot(fname);
                                string path = Application.persistentDataPath;
          break;
       }
       default:
       {
          Application.CaptureScreenshot(fname);
          string path = string.Empty;
          break;
       }
    }
		  }
			}
			catch (Exception ex)
			{
				// Errors during drawing are logged and not rethrown; finally still restores the
				// state.
				mySystem.util.Log.println(ex);
			}
			finally
			{
				// Finally undoes the scale, render rect and font, and ends the capture frame by
				// clearing both capture flags, whether or not drawing succeeded.
				g.scale(100);
				g.clearRenderRect();
				g.setFont(oldFont);
				capture_ = false;
				hideDebugButton_ = false;
			}
		}

		private void drawSidePad(Graphics g)
		{
			int width = getWidth() * 100 / getScaleRatio();
			// キー移動
			int height = getHeight() * 100 / getScaleRatio();
			// The frame moves one step per draw up to 5, so a slide lasts five draws after a tap
			// resets it.
			keyPadFrame_++;
			if (keyPadFrame_ > 5)
			{
				keyPadFrame_ = 5;
			}
			int hideRate;
			// When hidePad_ is set, the offset eases from 0 to -120; otherwise it eases from -120
			// to 0, over 5 frames.
			if (hidePad_) // 出す
			{
				hideRate = Graph.easing(0, -120, 5, keyPadFrame_, -8 * 10);
			}
			else
			{
				hideRate = Graph.easing(-120, 0, 5, keyPadFrame_, 8 * 10);
			}

			// 四方向キー描画
			int x = 3 + hideRate;
			int y = height - 34 - 160 - 50;
			drawImage(g, x, y, TEX_CURSOR);
		// カーソル中心
			addTouchComponent(32, x, y - 10, 112, 170, 0, null);

			// 選択のみ
			int x2 = width - 100 - hideRate;
			int y2 = height - 34 - 125 - 50;
			drawImage(g, x2, y2, TEX_SELECT);

			// keyTouch rows are x, y, width and height relative to the pad's corner; in keyLabel
			// only index 1 (x), 2 (y) and 5 (texture) are read. Both are rebuilt on every call, so
			// the in-place offsets below never accumulate.
			int[][] keyTouch = new int[][]{
			new int[]{0, -10, 112, 71},
			new int[]{0, 97, 112, 71},
			new int[]{2, -10, 39, 170},
			new int[]{72, -10, 49, 170},
			new int[]{0, 0, 95, 95}
		};
			int[][] keyLabel = new int[][]{
			new int[]{0, 36, 0, 36, 162, TEX_UP_L},
			new int[]{0, 36, 107, 36, 265, TEX_DOWN_L},
			new int[]{0, 2, 55, 1, 213, TEX_LEFT_L},
			new int[]{0, 72, 55, 72, 213, TEX_RIGHT_L},
			new int[]{1, 0, 0, 0, 95, TEX_SELECT_L},
		};
			for (int n = 0; n < keyList_.Length; n++) // target
			{
				bool enableButton = false;
				int value = keyList_[n];
				if (value == GameView.KEYID_SELECT) // 決定キーは別処理
				{
					// Select lights only on a first touch, while direction keys light for any
					// touch on their area.
					enableButton = checkFirstTouch(32, value);
				}
				else
				{
					enableButton = checkTouch(32, value);
				}


				int[] point = keyTouch[n];
				int[] label = keyLabel[n];

				if (value == GameView.KEYID_SELECT) // 決定キー
				{
					point[0] += x2;
					point[1] += y2;
					label[1] += x2;
					label[2] += y2;
				}
				else // 決定キー以外
				{
					// Example: with hideRate 0, x = 3 and y = height - 244, so the up key area
					// becomes 3, height - 254, 112, 71.
					point[0] += x;
					point[1] += y;
					label[1] += x;
					label[2] += y;
				}

				if (enableButton) // 選択キーもタッチあり
				{
					drawImage(g, label[1], label[2], label[5]);
				}

				// タッチエフェクト
				if (keyUpList_[n])
				{
					keyUpList_[n] = false;
					int effLabel = label[5];
					int[] imageInfo = TEXTURES[effLabel];
					Image image = images_[imageInfo[T_IMG]];
					int w = imageInfo[T_W];
					int h = imageInfo[T_H];
					int u = imageInfo[T_U];
					int v = imageInfo[T_V];
					int pointX = label[1];
					int pointY = label[2];
					float imscale = (float)image.getWidth() / IMAGE_WIDTH[imageInfo[T_IMG]];
					effMan_.addEffect(this, TouchEffect.ID_BUTTON, pointX, pointY, null, new object[]{image, new float[]{w, h, u * imscale, v * imscale, w * imscale, h * imscale}});
				}
				if (value == GameView.KEYID_SELECT && Input.touchCount > 1)
				{
					continue; // canvas上では左右キー入力後に選択キー入力すると、押したまま状態となってしまう。ここではマルチタッチの場合は登録しないことで対応するが、ネイティブでは別の対応方法が必要
				}
				// Direction keys get FLAG_THROUGH, while select gets a null option.
				addTouchComponent(32, point[0], point[1], point[2], point[3], value, value != GameView.KEYID_SELECT ? TouchOption.create(TouchOption.FLAG_THROUGH) : null);
			}
		}

		// タッチエリアに描画
		private void drawImage(Graphics g, float x, float y, int imgId)
		{
			// Draws a texture at its natural size.
			int[] texId = TEXTURES[imgId];
			drawScaledImage(g, x, y, texId[T_W], texId[T_H], imgId);
		}
		private void drawScaledImage(Graphics g, float x, float y, float w, float h, int imgId)
		{
			int[] texId = TEXTURES[imgId];
			Image image = images_[texId[T_IMG]];
			// Source coordinates are scaled to the real image and rounded to the nearest pixel: u
			// 75 at scale 1.5 gives 112.5 + 0.5, truncated to 113. The draw offset from the table
			// is added to x and y.
			float imscale = (float)image.getWidth() / IMAGE_WIDTH[texId[T_IMG]];
			g.drawScaledImage(image, x + texId[T_X], y + texId[T_Y], w, h, (int)(texId[T_U] * imscale + 0.5f), (int)(texId[T_V] * imscale + 0.5f), (int)(texId[T_W] * imscale + 0.5f), (int)(texId[T_H] * imscale + 0.5f));
		}

		// キャプチャ
		public void capture()
		{
			capture(null, 100);
		}
		public void capture(int scale)
		{
			capture(null, scale);
		}
		public void capture(string file, int scale)
		{
			// While a capture is pending, further requests do nothing until draw clears the flag.
			if (capture_) // 重複禁止
			{
				return;
			}
			capture_ = true;
			hideDebugButton_ = true;
		}

		// その他

		// サイドキーの開閉状態取得
		public bool isSidePadOpen()
		{
			// onTouchEvent drops side-pad touches while this is false.
			return !hidePad_;
		}
	}
}
