/*
 * Runs the title screen: an 80-frame intro slides the background into place and fades out a white
 * overlay, then a menu offers a start button that opens a two-slot save picker, a left button that
 * pushes the ranking form and a right soft key that opens the site. Each update calls main, which
 * advances counters, animations and button brightness and then steps the titleExeNum_ state
 * machine. Drawing reads the same fields and registers touch areas whose ids and values come back
 * through onTouchEvent, getTouchValue and setTouchValue. Picking an empty slot walks newGameState_
 * through name entry before newGame runs; a filled slot goes to continueGame, and confirmed
 * dialogs start a game over the slot or erase it. init must run first, because it loads the title
 * images that drawing reads and finish disposes.
 */
using appli.resource;

using bririlin.unity;
using bririlin.unity.form;

using mySystem.common;
using mySystem.graph;
using mySystem.io;
using mySystem.ui;
using mySystem.util;

using bririlin;

namespace form
{
	public class TitleForm : MyFormBase
	{

		/// <summary>
		/// Shared AppData singleton fetched in init; it supplies the sound manager and receives the
		/// title images loaded by loadResource.
		/// </summary>
		private AppData ap_;

		/// <summary>
		/// Free-running frame counter for bobbing arrows and wiggling icons; main wraps it to 0
		/// before int.MaxValue, so the modulo expressions never see a negative value.
		/// </summary>
		private int frame_;

		/// <summary>
		/// Intro timer capped at 80. Below 75 the menu reads only SELECT, which skips ahead to 75,
		/// and the logo and buttons are drawn from 75 on.
		/// </summary>
		private int frame2_;

		#region buttonAndImage
		/// <summary>
		/// Steps of the new-game flow in the save picker: NONE waits for input, SHOW_PANEL opens
		/// name entry, WAITING_INPUT polls the native panel, and BUTTON_PRESSED starts the game on
		/// the following frame.
		/// </summary>
		private const int NEW_GAME_STATE_NONE = 0;
		private const int NEW_GAME_STATE_SHOW_PANEL = 1;
		private const int NEW_GAME_STATE_WAITING_INPUT = 2;
		private const int NEW_GAME_STATE_BUTTON_PRESSED = 3;
		
		// buttons
		private static readonly int BUTTON_START = 0;
		private static readonly int BUTTON_L = 1;
		private static readonly int BUTTON_R = 2;
		private static readonly int BUTTON_END = 3;
		private static readonly int BUTTON_STATE_NONE = 0;
		private static readonly int BUTTON_STATE_PRESS = 1;
		/// <summary>
		/// Press state per button, indexed by BUTTON_START, BUTTON_L and BUTTON_R; onTouchEvent
		/// sets it and updateButtons turns it into buttonBrightnesses_.
		/// </summary>
		private int[] buttonStates_;
		/// <summary>
		/// Alpha for each button, kept between 128 and 255 by updateButtons and passed to
		/// setRenderMode when the button is drawn.
		/// </summary>
		private int[] buttonBrightnesses_;
		/// <summary>
		/// Time in milliseconds when the right soft button was first touched; 0 means no long press
		/// is being timed.
		/// </summary>
		private long webTouchBegin_;

		// images
		private static readonly int TEX_BACK = 0;
		private static readonly int TEX_START_BUTTON = 1;
		private static readonly int TEX_ICON_KAIROKUN = 2;
		private static readonly int TEX_ICON_TREE = 3;
		private static readonly int TEX_ICON_FISH_RED = 4;
		private static readonly int TEX_ICON_FISH_BLUE = 5;
		private static readonly int TEX_BUTTON_R = 6;
		private static readonly int TEX_BUTTON_L = 7;
		private static readonly int TEX_LOGO = 8;

		/// <summary>
		/// Each row is one sprite: source image index, draw offset x and y, source u and v, width
		/// and height, read through the T_ constants. The logo row's height depends on jp() when
		/// the class is initialised.
		/// </summary>
		private static readonly int[][] TEXTURES = new int[][] {
			new int[] { AppData.TITLE_IMA_TITLE, 0, 0, 0, 0, 240, 480 },
			new int[] { AppData.TITLE_IMA_SET, 0, 0, 0, 0, 152, 74 },
			new int[] { AppData.TITLE_IMA_SET, 0, 0, 155, 0, 19, 15 },
			new int[] { AppData.TITLE_IMA_SET, 0, 0, 175, 0, 19, 15 },
			new int[] { AppData.TITLE_IMA_SET, 0, 0, 194, 0, 19, 15 },
			new int[] { AppData.TITLE_IMA_SET, 0, 0, 213, 0, 19, 15 },
			new int[] { AppData.TITLE_IMA_SET, 0, 0, 155, 16, 78, 29 },
			new int[] { AppData.TITLE_IMA_SET, 0, 0, 155, 45, 78, 29 },
			new int[] { AppData.TITLE_IMA_LOGO, 0, 0, 0, 0, 232, jp() ? 135 : 168 }
		};

		protected static readonly int T_IMG = 0;
		protected static readonly int T_X = 1;
		protected static readonly int T_Y = 2;
		protected static readonly int T_U = 3;
		protected static readonly int T_V = 4;
		protected static readonly int T_W = 5;
		protected static readonly int T_H = 6;
		#endregion

		#region titleAnimation
		private static readonly int ANIM_ANGLER = 0;
		private static readonly int ANIM_CHICKEN = 1;
		private static readonly int ANIM_KUMAX = 2;
		private static readonly int ANIM_FISH = 3;
		private static readonly int ANIM_END = 4;
		/// <summary>
		/// Frame lists per character in the TEXTURES layout, plus a wait in ticks at A_WAIT. The
		/// last fish frame has image index -1, so drawAnim draws nothing for its 100 ticks: the
		/// fish shows four 4-tick frames and then stays hidden.
		/// </summary>
		private static readonly int[][][] ANIMES = new int[][][] {
			new int[][] {
				new int[] { AppData.TITLE_IMA_CHARA, -8, -25, 0, 0, 91, 43, 10 },
				new int[] { AppData.TITLE_IMA_CHARA, -8, -25, 0, 43, 91, 43, 10 }
			},
			new int[][] {
				new int[] { AppData.TITLE_IMA_CHARA, -9, -18, 91, 0, 17, 19, 10 },
				new int[] { AppData.TITLE_IMA_CHARA, -9, -18, 91, 19, 17, 19, 10 }
			},
			new int[][] {
				new int[] { AppData.TITLE_IMA_CHARA, -9, -25, 91, 38, 17, 25, 10 },
				new int[] { AppData.TITLE_IMA_CHARA, -9, -25, 91, 63, 17, 25, 10 }
			},
			new int[][] {
				new int[] { AppData.TITLE_IMA_CHARA, -21, -14, 0, 88, 27, 16, 4 },
				new int[] { AppData.TITLE_IMA_CHARA, -21, -14, 27, 88, 27, 16, 4 },
				new int[] { AppData.TITLE_IMA_CHARA, -21, -14, 54, 88, 27, 16, 4 },
				new int[] { AppData.TITLE_IMA_CHARA, -21, -14, 81, 88, 27, 16, 4 },
				new int[] { -1, 0, 0, 0, 0, 0, 0, 100 }
			}
		};

		/// <summary>
		/// Current frame index per animation; animWaits_ holds the ticks left before the next
		/// frame.
		/// </summary>
		private int[] animFrames_ = new int[ANIM_END];

		private int[] animWaits_ = new int[ANIM_END];

		protected static readonly int A_WAIT = 7;
		#endregion

		#region takeOut
		/// <summary>
		/// Current title state, one of the TITLE_PRO values; main dispatches on it each frame, and
		/// _draw uses it to decide what to show and which touch areas to register.
		/// </summary>
		public int titleExeNum_ = TITLE_PRO_SELECT;
		/// <summary>
		/// State that main restores when the error message is dismissed with SELECT.
		/// </summary>
		private int titleOldExeNum_ = -99;

		private static readonly int TITLE_PRO_SELECT = 0;
		public static readonly int TITLE_PRO_SAVE_SLOT = 1;
		private static readonly int TITLE_PRO_NETRANK = 2;
		private static readonly int TITLE_PRO_GO_SITE = 3;
		private static readonly int TITEL_PRO_ERR = 4;

		/// <summary>
		/// Confirmation dialog pushed from the save picker; dialogId_ 99 marks the overwrite
		/// question and 98 the delete question.
		/// </summary>
		private SubForm dialog_;
		// セーブタイプ(selectSaveType) 0:中断セーブ、1:通常セーブ
		private int selectSaveType_;
		// セーブ番号(selectSave)
		private int selectSave_;

		/// <summary>
		/// Name for a new park; init seeds it from a translated default, and newGame replaces it
		/// with the name that was entered.
		/// </summary>
		public string newGameName_;

		public int newGameFrame1_;
		public int newGameFrame2_;

		/// <summary>
		/// Whether the sub-menu buttons that send KEYID_1 and KEYID_2 are shown; touching the
		/// second save box latches it on, and keys or touches elsewhere clear it.
		/// </summary>
		private bool drawSubButton_;

		private int newGameState_;

		/// <summary>
		/// Native name-entry panel, created only on Android and iOS while newGameState_ passes
		/// through SHOW_PANEL and WAITING_INPUT.
		/// </summary>
		private BririlinPlugin.MainPanel panel_;
		#endregion

		/// <summary>
		/// Alias for titleSelectFocus_, exposed to touch areas through the 196608 group in
		/// getTouchValue and setTouchValue.
		/// </summary>
		private int selMenu_
		{
		get{
			return titleSelectFocus_;
		}set{
			titleSelectFocus_ = value;
		}}


		private appli.panel.NameInputPanel titlePanel;

		private int titleSelectFocus_;

		private string ver_;

		private int logoCount_;


		/// <summary>
		/// Menu labels, split in init from a comma-separated string table entry.
		/// </summary>
		private static string[] titleSelectStr;
		public TitleForm() : base(AppData.FORMID_TITLE)
		{
		}

		/// <summary>
		/// Resets all per-visit state. It loads the title images, restores the save slot last used
		/// from system save data, selects the normal save (type 1), zeroes the timers, initialises
		/// NetRank, and seeds the animation waits and button states.
		/// </summary>
		public override bool init()
		{
			base.init();
			ap_ = AppData.getInstance();

			this.gc_ = MyCanvas.getInstance();

			loadResource();

			newGameName_ = LT("轻松自然公园") + "\u0008";

			titleExeNum_ = TITLE_PRO_SELECT;
			titleSelectFocus_ = 0;
			selectSave_ = apdat_.sysSave_.ints[AppData.SYSSAVEI_CURRENT_SAVE];
			selectSaveType_ = 1;

			frame_ = 0;
			frame2_ = 0;


			appli.resource.NetRank.init();

			titleSelectStr = MyCanvas.split(AppData.STRTBL[AppData.STR_TITLE_MENUS], ",", false, false, false);

			setSoftLabel(AppData.softLabels_[AppData.SOFT_SITE], AppData.softLabels_[AppData.SOFT_NONE]);

			initAnimes();
			initButtons();

			newGameState_ = NEW_GAME_STATE_NONE;
			return true;
		}

		/// <summary>
		/// Reads the title resource record as a jar, loads every image listed in its
		/// readFileList.txt into the title image set, and then closes the jar.
		/// </summary>
		private void loadResource()
		{
			JarInflater jar = new JarInflater(RecordStore.readRecord(AppData.RS_RESOURCE,AppData.RSRES_TITLE));
			string[] readFileList = StringUtil.loadStringArray(jar, "readFileList.txt", true);
			ap_.setTitleImg(MyConnection.loadImageArray(jar, readFileList));
			jar.close();
			jar = null;
		}

		/// <summary>
		/// Seeds each animation with the wait of its first frame, so animFrame counts down from
		/// there.
		/// </summary>
		private void initAnimes()
		{
			for (int i = 0;i<animWaits_.Length;i ++)
			{
				animWaits_[i] = ANIMES[i][0][A_WAIT];
			}
		}

		/// <summary>
		/// All buttons start released at full brightness, 255.
		/// </summary>
		private void initButtons()
		{
			buttonStates_ = new int[BUTTON_END];
			buttonBrightnesses_ = new int[BUTTON_END];
			for (int i = 0;i<buttonStates_.Length;i++)
			{
				buttonStates_[i] = BUTTON_STATE_NONE;
				buttonBrightnesses_[i] = 255;
			}
		}

		/// <summary>
		/// Runs one frame of logic and switches to the form at the index main returns when that
		/// differs from this form's id_; every return in main yields getMyNum().
		/// </summary>
		public override bool update()
		{
			base.update();

			int result = main(0);

			if (result != id_)
			{
				formMan_.changeCurrentForm(gc_.forms_[result]);
			}

			return true;
		}

		public int main(int count)
		{
			frame_ = (frame_ + 1) % int.MaxValue;
			frame2_++;
			if (frame2_ > 80)
			{
				frame2_ = 80;
			}

			updateAnimes();
			updateButtons();


			ap_.sndManager.playBgm(AppData.BGM_TITLE, true);


			// タイトル
			if (titleExeNum_ == TITLE_PRO_SELECT)
			{
				//  メニュー選択
				gc_.setSoftLabel(AppData.STRTBL[AppData.STR_SOFT_SITE], string.Empty);
				// During the intro only SELECT is checked, and it moves the timer to 75 so the
				// menu takes input from the next frame.
				if (frame2_ < 75)
				{
					if (this.canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
					{
						frame2_ = 75;
					}
					else
					{
						return getMyNum();
					}
				}
				// タイトルキーの状況チェック
				else
				{

					// 中央キー
					if (this.canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
					{
						// SELECT on the menu opens the save picker with a fresh new-game flow and
						// a back label on the right soft key.
						gc_.setSoftLabel(string.Empty, AppData.softLabels_[AppData.SOFT_MODORU]);

						titleExeNum_ = titleSelectFocus_ + 1;
						titleExeNum_ = TITLE_PRO_SAVE_SLOT;
						newGameState_ = NEW_GAME_STATE_NONE;
					}
					else if (gc_.checkKeyPulse(MyCanvas.KEY_SOFT_1))
					{
						gc_.setSoftLabel(string.Empty, string.Empty);
						titleExeNum_ = TITLE_PRO_SELECT;
						// The left soft key pushes the ranking form over the title.
						push(new RankForm());
					}
					else if (gc_.checkKeyPulse(MyCanvas.KEY_SOFT_2))
					{
						gc_.setSoftLabel(string.Empty, string.Empty);
						// The right soft key opens the configured site URL in a browser.
						MyCanvas.openBrowser(Config.URL_SITE);
					}
				}

			}
			else if (titleExeNum_ == TITLE_PRO_SAVE_SLOT)
			{
				gc_.setSoftLabel(string.Empty, AppData.softLabels_[AppData.SOFT_MODORU]);
				if (newGameState_ == NEW_GAME_STATE_SHOW_PANEL)
				{
					// On Android and iOS a native panel collects the park name. Other platforms
					// skip straight to BUTTON_PRESSED, and newGame then uses the default name.
					if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
					{
						try
						{
							// Character limit for the panel. When jp() is true the label shows
							// half of it (14 is shown as 7); otherwise it shows 20.
							int graphLimit = jp() ? 14 : 20;
							panel_ = new BririlinPlugin.MainPanel(LT("景区名字") + (jp() ? string.Empty : "\n") + "(" + system.BririlinText.LT("全角<0>字", jp() ? graphLimit / 2 : graphLimit) + ")", newGameName_, graphLimit);
							panel_.show();
						}
						finally
						{
							// The finally block sets the soft labels even if building or showing
							// the panel throws; the exception still propagates, and newGameState_
							// stays at SHOW_PANEL.
							setSoftLabel(AppData.softLabels_[AppData.SOFT_NONE], AppData.softLabels_[AppData.SOFT_MODORU]);
						}
						newGameState_ = NEW_GAME_STATE_WAITING_INPUT;
					}
					else
					{
						newGameState_ = NEW_GAME_STATE_BUTTON_PRESSED;
					}
					return getMyNum();
				}
				else if (newGameState_ == NEW_GAME_STATE_WAITING_INPUT)
				{
					// A null result means the entry was cancelled, so the flow returns to NONE
					// without starting a game; any other result starts the game on the next frame.
					if (panel_.buttonPressed())
					{
						if (panel_.getResult() == null)
						{
							newGameState_ = NEW_GAME_STATE_NONE;
							return getMyNum();
						}
						newGameState_ = NEW_GAME_STATE_BUTTON_PRESSED;

					}

					return getMyNum();
				}
				else if (newGameState_ == NEW_GAME_STATE_BUTTON_PRESSED)
				{
					// The state is reset before newGame runs, so a failed start leaves the picker
					// idle instead of retrying on every frame.
					newGameState_ = NEW_GAME_STATE_NONE;

					if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
					{
						newGame(panel_.getResult());
					}
					else
					{
						newGame(LT("轻松自然公园"));
					}
					return getMyNum();
				}

				bool left = canvas_.checkKeyRepeat(MyCanvas.KEY_LEFT);
				bool right = canvas_.checkKeyRepeat(MyCanvas.KEY_RIGHT);
				bool up = canvas_.checkKeyRepeat(MyCanvas.KEY_UP);
				bool down = canvas_.checkKeyRepeat(MyCanvas.KEY_DOWN);

				if (left)
				{
					// Adding 2 before the modulo keeps the result non-negative, so the two slots
					// toggle: 0 becomes 1 and 1 becomes 0. Up and down toggle selectSaveType_ in
					// the same way.
					selectSave_ = (selectSave_ - 1 + 2) % 2;
				}
				if (right)
				{
					selectSave_ = (selectSave_ + 1 + 2) % 2;
				}
				if (up)
				{
					selectSaveType_ = (selectSaveType_ - 1 + 2) % 2;
				}
				if (down)
				{
					selectSaveType_ = (selectSaveType_ + 1 + 2) % 2;
				}

				// The suspend save (type 0) cannot stay selected while its date entry is -1, which
				// marks an empty slot; the cursor falls back to the normal save.
				if (selectSaveType_ == 0 && apdat_.sysSave_.ints[AppData.SYSSAVEI_AUTO1_DATE + selectSave_] == -1)
				{
					selectSaveType_ = 1;
				}

				// 131073 is 131072 | 1, the tag of the second save box, which _draw registers with
				// FLAG_MARKER.
				bool isTouchedNowLayer = appli.surface.GameView.checkMarker(10, 131073);

				// Once that box is touched the flag stays on until the reset below clears it.
				if (!drawSubButton_)
				{
					drawSubButton_ = isTouchedNowLayer;
				}
				
				// Any direction key, a selected suspend save, KEY_3 (from the full-screen fallback
				// area in _draw), or no touch on that box or the two sub-menu buttons hides the
				// sub-menu.
				if (left || right || up || down || (selectSaveType_ == 0) || canvas_.checkKeyPulse(MyCanvas.KEY_3)
					||
						(!isTouchedNowLayer &&
					!view_.isTouch() &&
						!view_.checkTouch(4, TOUCH_TYPE_FAKE_KEY | appli.surface.GameView.KEYID_1) &&
					!view_.checkTouch(4, TOUCH_TYPE_FAKE_KEY | appli.surface.GameView.KEYID_2)))
				{
					drawSubButton_ = false;
				}

				// A pushed dialog is consumed on the next pass: id 99 answered YES starts name
				// entry, and id 98 answered YES erases the slot. In every case the reference is
				// dropped and the frame ends.
				if (dialog_ != null)
				{
					if (dialog_.dialogId_ == 99)
					{
						if (dialog_.result_ == AppData.YES)
						{
							newGameState_ = NEW_GAME_STATE_SHOW_PANEL;
						}
					}
					else if (dialog_.dialogId_ == 98)
					{
						if (dialog_.result_ == AppData.YES)
						{
							deleteGame();
						}
					}
					dialog_ = null;
					return getMyNum();
				}

				// SELECT loads the chosen save if its date entry is set, and otherwise starts the
				// new-game flow for that slot.
				if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
				{
					if (apdat_.sysSave_.ints[(selectSaveType_ == 0 ? AppData.SYSSAVEI_AUTO1_DATE : AppData.SYSSAVEI_SAVE1_DATE) + selectSave_] != -1)
					{
						continueGame();
						return getMyNum();
					}
					else
					{
						newGameState_ = NEW_GAME_STATE_SHOW_PANEL;
						return getMyNum();
					}
				}

				// KEY_1 asks before starting a new game over the slot; KEY_2 below asks before
				// deleting it.
				if (canvas_.checkKeyPulse(MyCanvas.KEY_1))
				{
					dialog_ = SubForm.makeDialog("覆盖当前存档", SubForm.BUTTONSTR_HAI_IIE, 1);
					dialog_.dialogId_ = 99;
					push(dialog_);
					return getMyNum();
				}

				if (canvas_.checkKeyPulse(MyCanvas.KEY_2))
				{
					dialog_ = SubForm.makeDialog("删除当前存档", SubForm.BUTTONSTR_HAI_IIE, 1);
					dialog_.dialogId_ = 98;
					push(dialog_);
					return getMyNum();
				}
				
				// The back label returns to the menu; newGameState_ and the slot choice are kept.
				if (apdat_.isPushSoftLabel(AppData.SOFT_MODORU))
				{
					titleExeNum_ = TITLE_PRO_SELECT;
				}
			} // ランキング画面に移動
			else if (titleExeNum_ == TITLE_PRO_NETRANK)
			{
				// These states have no screen of their own in main: NETRANK falls straight back to
				// the menu, GO_SITE waits until systemMenuPro returns true, and the error state
				// returns to titleOldExeNum_ on SELECT.
				titleExeNum_ = TITLE_PRO_SELECT;
			} else if (titleExeNum_ == TITLE_PRO_GO_SITE)
			{
				if (ap_.systemMenuPro())
				{
					titleExeNum_ = TITLE_PRO_SELECT;
				}
			} else if (titleExeNum_ == TITEL_PRO_ERR && gc_.getKeyD(MyCanvas.KEY_SELECT))
			{
				titleExeNum_ = titleOldExeNum_;
			}

			return getMyNum();
		}

		/// <summary>
		/// Checks the slot again, resets AppData, loads the chosen save (as a suspend save when the
		/// type is 0), and replaces the title with a new GameForm. Any exception clears save_, is
		/// logged when Config.PRINT is set, and shows a load-failure dialog, leaving the title in
		/// place.
		/// </summary>
		private void continueGame()
		{
			if (apdat_.sysSave_.ints[(selectSaveType_ == 0 ? AppData.SYSSAVEI_AUTO1_DATE : AppData.SYSSAVEI_SAVE1_DATE) + selectSave_] != -1)
			{
				try
				{
					canvas_.setSoftLabel(string.Empty, string.Empty);
					canvas_.updateSoftLabel();
					apdat_.init();
					apdat_.initGameData(false);
					apdat_.loadGame(selectSave_, selectSaveType_ == 0);
					ap_.sndManager.stopBgm();

					apdat_.frmGame_ = new GameForm();
					formMan_.changeCurrentForm(apdat_.frmGame_);
				}
				catch (System.Exception e)
				{
					apdat_.save_ = null;
					if (Config.PRINT)
					{
						Log.println(e);
					}
					formMan_.push(SubForm.makeDialog("读取存档失败"));
				}
			}
			else
			{
				formMan_.push(SubForm.makeDialog("没有存档"));
			}
		}

		/// <summary>
		/// A null name, from a cancelled entry, returns from inside the try, so no game form is
		/// created. On success AppData builds a new game in selectSave_ and a GameForm replaces the
		/// title. On an exception save_ is cleared and an error dialog is pushed instead.
		/// </summary>
		private void newGame(string name)
		{
			try
			{
				setSoftLabel(string.Empty, string.Empty);
				canvas_.updateSoftLabel();

				if (name == null)
				{
					return;
				}
				
				newGameName_ = name;

				apdat_.newGame(selectSave_, newGameName_);
			}
			catch (System.Exception e)
			{
				apdat_.save_ = null;
				if (Config.PRINT)
				{
					Log.println(e);
				}
				apdat_.save_ = null;
				push(SubForm.makeDialog("游戏开始失败"));
				return;
			}
			apdat_.frmGame_ = new GameForm();
			formMan_.changeCurrentForm(apdat_.frmGame_);
		}

		/// <summary>
		/// Marks the slot empty by writing -1 to its date entry, saves the system data (a failure
		/// is only logged), and then overwrites the slot's record with zero bytes. The record index
		/// is RSSYS_AUTO1 or RSSYS_SAVE1 plus selectSave_, matching the date entry.
		/// </summary>
		private void deleteGame()
		{
			apdat_.sysSave_.ints[(selectSaveType_ == 0 ? AppData.SYSSAVEI_AUTO1_DATE : AppData.SYSSAVEI_SAVE1_DATE) + selectSave_] = -1;
			try
			{
				apdat_.saveSystem();
			}
			catch (System.Exception e)
			{
				Log.println(e);
			}
			RecordStore.writeRecord(AppData.RS_SYSTEM, (selectSaveType_ == 0 ? AppData.RSSYS_AUTO1 : AppData.RSSYS_SAVE1) + selectSave_, new byte[0]);
		}

		private void updateAnimes()
		{
			for (int animId = 0; animId < ANIM_END; animId++)
			{
				animFrame(animId);
			}
		}

		/// <summary>
		/// Released buttons brighten by 40 up to 255; pressed ones dim by 20 down to 128. From 255,
		/// a held button reaches 128 after 7 frames (255 − 140 = 115, clamped). From 128, a
		/// released button recovers in 4 frames: 168, 208, 248, 255.
		/// </summary>
		private void updateButtons()
		{
			for (int i = 0;i<BUTTON_END;i++)
			{
				if (buttonStates_[i] == BUTTON_STATE_NONE)
				{
					buttonBrightnesses_[i]+=40;
					if (buttonBrightnesses_[i] > 255)
					{
						buttonBrightnesses_[i] = 255;
					}
				}else if (buttonStates_[i] == BUTTON_STATE_PRESS)
				{
					buttonBrightnesses_[i]-=20;
					if (buttonBrightnesses_[i] < 128)
					{
						buttonBrightnesses_[i] = 128;
					}
				}
			}
		}

		/// <summary>
		/// Draws the base form and then the title; any exception from _draw is logged and rethrown.
		/// </summary>
		public override void draw(Graphics g)
		{
			base.draw(g);
			try
			{
				_draw(g, 0);
			}
			catch (System.Exception e)
			{
				Log.println(e);
				throw e;
			}
		}

		private void _draw(Graphics g, int frameCount)
		{
			int width = view_.getGameWidth();
			int height = view_.getGameHeight();

			// Offset eased by frame2_ between the background's height beyond the screen and 0. The
			// background and all characters are drawn relative to it, so they move together.
			int addy = mySystem.graph.Graph.easing(ap_.getTitleImg(AppData.TITLE_IMA_TITLE).getHeight() - height, 0, 60, frame2_, 80);

			drawImage(g, 0, addy + height - TEXTURES[TEX_BACK][T_H], TEX_BACK);

			drawAnim(g, 16, addy + height - 93, ANIM_ANGLER);
			drawAnim(g, 123, addy + height - 47, ANIM_CHICKEN);
			drawAnim(g, 206, addy + height - 94, ANIM_KUMAX);
			drawAnim(g, 158, addy + height - 79, ANIM_FISH);

			// Alpha of the white overlay, eased by frame2_ from 255 toward 0; once it reaches 0
			// the fill is skipped.
			int a = mySystem.graph.Graph.easing(255, 0, 50, frame2_, 80);
			if (a > 0)
			{
				g.setColor(255, 255, 255, a);
				g.fillRect(0, 0, width, height);
			}

			if (frame2_ >= 75)
			{
			    logoCount_++;

				// The logo sits higher when jp() is false (379 instead of 344 above the bottom)
				// but never above y = 10. add is 4 * MyCanvas.sin(logoCount_ * 4) / 10000, a small
				// bob driven by logoCount_.
				int startY = height - (jp() ? 344 : 379);
				int logoY = AppData.clampMin(startY, 10);
				int add = 4 * MyCanvas.sin(logoCount_ * 4) / 10000;

				drawImage(g, 4, logoY + add, TEX_LOGO);
				drawStartButton(g);
			    drawButtonL(g, "最高分", TEX_ICON_TREE);
			}
			else
			{
				if (titleExeNum_ == TITLE_PRO_SELECT)
				{
					appli.surface.GameView.addTouch(2);
				}
			}

			// ベースデータ表示
			if (titleExeNum_ == TITLE_PRO_SAVE_SLOT)
			{
				// The save picker is drawn only while this form is on top, or while the top form
				// is a SubForm menu.
				if (apdat_.isTopForm(this) ||
					formMan_.getTopForm().getId() == AppData.FORMID_SUB && ((SubForm)formMan_.getTopForm()).isMenu())
				{


					int tmpY = 0;

					// ウィンドウ
					int[] winRect = apdat_.DrawWindow(g, 198, 240 - 46 - 48, tmpY, LT("存档位置") + " " + (selectSave_ + 1) + "/2");

					// 矢印
				g.setOriginEnabled(true);
					// Later coordinates in the panel are relative to this origin until
					// setOriginEnabled(false) is called.
					g.setOrigin(winRect[0] - 21, winRect[1] - 45);
					if (active())
					{
					// frame_ % 20 / 5 cycles from 0 to 3, nudging the arrows outward every 5
					// frames. The arrow touch areas, sending KEYID_LEFT and KEYID_RIGHT, are
					// registered only while the form is active.
					appli.surface.GameView.addTouch(g, 1, 34 - frame_ % 20 / 5, 54, null, 3, appli.surface.GameView.KEYID_LEFT, mySystem.surface.TouchOption.create().margin(120,120,120,20));
					appli.surface.GameView.addTouch(g, 1, (int)(203 + frame_ % 20 / 5), 54, null, 1, appli.surface.GameView.KEYID_RIGHT, mySystem.surface.TouchOption.create().margin(120,120,120,20));
					}

					// 未中断メッセージ
					tmpY = tmpY + 74 + 6;
					g.setColor(60, 100, 200);
					if (selectSaveType_ == 0)
					{
                        g.drawString("从中断存档开始", 120, tmpY-11, Graphics.ANCHOR_CENTER);
					}
					else
					{
                        g.drawString("读取存档", 120, tmpY - 11, Graphics.ANCHOR_CENTER);
					}

					// 各セーブデータの描画
					int boxX = 29;
					int boxW = 181;
					int boxH = 41;
					tmpY += 4;
					// Row 0 shows the suspend save of the chosen slot and row 1 its normal save;
					// each row is drawn 47 pixels below the one before.
					for (int i = 0; i < 2; i++)
					{
						// 場所指定
						apdat_.DrawBox(g, boxX, tmpY, boxX + boxW, tmpY + boxH);
						int dat = apdat_.sysSave_.ints[(i == 0 ? AppData.SYSSAVEI_AUTO1_DATE : AppData.SYSSAVEI_SAVE1_DATE) + selectSave_];
						// An empty suspend save is drawn dimmed and gets no touch area, so it
						// cannot be picked by touch.
						if (dat == -1 && i == 0)
						{
							g.drawImage(apdat_.commonImgMana_[AppData.COMMON_IMG_SAVE_LOAD], boxX + 10 - 4, tmpY + 15 - 2 - 10, 2, 23, 25, 20);
							g.setColor(Graphics.getColorOfRGB(30, 30, 30));
							g.drawString("无中断存档", 7 + boxX + boxW / 2, tmpY + 15, Graphics.ANCHOR_CENTER);
							g.setRenderMode(Graphics.OP_ADD, 128);
							g.setColor(0, 0, 0);
							g.fillRect(boxX, tmpY, boxW, boxH);
							g.setRenderMode();
							if (selectSaveType_ == i)
							{
								if (apdat_.isTopForm(this))
								{
									gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), 7 + boxX + boxW - 40 - 11 + frame_ / 6 % 2, tmpY + 21 - 4, 174, 50, 16, 10);
								}
							}
						}
						else if (dat == -1 && i == 1)
						{
							if (selectSaveType_ == i)
							{
								g.setColor(Graphics.getColorOfRGB(200, 200, 255));
								g.fillRect(7 + boxX + boxW / 2 - 36 - 5, tmpY + 15 - 1, 82, 14);
							}
						appli.surface.GameView.addTouch(g, 10, boxX, tmpY - 2, boxW, boxH + 2, 131072 | i);

							g.drawImage(apdat_.commonImgMana_[AppData.COMMON_IMG_SAVE_LOAD], boxX + 10, tmpY + 15 - 10, 6, 3, 16, 16);

							g.setColor(Graphics.getColorOfRGB(30, 30, 30));
							g.drawString("空位置", 7 + boxX + boxW / 2, tmpY + 15, Graphics.ANCHOR_CENTER);

							if (selectSaveType_ == i)
							{
								if (apdat_.isTopForm(this))
								{
									gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), 7 + boxX + boxW - 40 - 11 + frame_ / 6 % 2, tmpY + 21 - 4, 174, 50, 16, 10);
								}
							}
						}
						else
						{
							if (selectSaveType_ == i)
							{
								g.setColor(Graphics.getColorOfRGB(200, 200, 255));
								if (jp())
								{
									g.fillRect(7 + boxX + boxW / 2 - 42 - 5, tmpY + 7 - 1, 94, 14);
								}
								else
								{
									g.fillRect(7 + boxX + boxW / 2 - 42 - 5 - 15, tmpY + 7 - 1, 94 + 30, 14);
								}
							}

							// Tag 131072 | i sends the box through the 131072 case of
							// getTouchValue and setTouchValue; the second row also gets
							// FLAG_MARKER, which main checks with checkMarker.
							appli.surface.GameView.addTouch(g, 10, boxX, tmpY - 2, boxW, boxH + 2, 131072 | i, mySystem.surface.TouchOption.create(i == 1 ? mySystem.surface.TouchOption.FLAG_MARKER : 0));

							if (i == 0)
							{
								g.drawImage(apdat_.commonImgMana_[AppData.COMMON_IMG_SAVE_LOAD], boxX + 10 - 4, tmpY + 15 - 2 - 10, 2, 23, 25, 20);
							}
							else
							{
								g.drawImage(apdat_.commonImgMana_[AppData.COMMON_IMG_SAVE_LOAD], boxX + 10, tmpY + 15 - 10, 6, 3, 16, 16);
							}

							g.setColor(Graphics.getColorOfRGB(30, 30, 30));
							g.drawString(apdat_.sysSave_.strs[(i == 0 ? AppData.SYSSAVES_AUTO1_NAME : AppData.SYSSAVES_SAVE1_NAME) + selectSave_], 7 + boxX + 90, tmpY + 7, Graphics.ANCHOR_CENTER);
							
							// The date entry packs the play time: cnt = dat / 48, day = dat / 4 −
							// cnt × 12 and hour = dat % 4, each shown plus one. For dat = 100: cnt
							// is 2, day is 25 − 24 = 1 and hour is 0, shown as 3, 2 and 1.
							int cnt = dat / (24 * 2);
							int day = dat / 4 - dat / (24 * 2) * 12;
							int hour = dat % 4;
							g.setColor(Graphics.getColorOfRGB(30, 30, 30));

							g.drawString(LF("10,,+2"), LT("<0>年<1>月<2>周",
								StringUtil.formatString((cnt + 1).ToString(), 2, ' ') + "\t" + StringUtil.formatString((day + 1).ToString(), 2, ' ', false) + "\t" + (hour + 1)), 7 + boxX + 70 - 72, tmpY + 24);

							// Money is stored as a string and parsed with Int64.Parse; text that
							// does not parse throws, and draw logs and rethrows it.
							g.drawString(YEN("金", System.Int64.Parse(apdat_.sysSave_.strs[(i == 0 ? AppData.SYSSAVES_AUTO1_MONEY : AppData.SYSSAVES_SAVE1_MONEY) + selectSave_])), boxX + 172, tmpY + 24, Graphics.ANCHOR_RIGHT);

							if (selectSaveType_ == i)
							{
								if (apdat_.isTopForm(this))
								{
									gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), 7 + boxX + 145 - 11 + frame_ / 6 % 2 + (jp() ? 0 : 15), tmpY + 12 - 4, 174, 50, 16, 10);
								}
							}
						}

						tmpY = tmpY + 47;

					}
					tmpY -= 2;

					g.setColor(Graphics.getColorOfRGB(125, 158, 116));
					g.drawString("请选择存档", 120, tmpY, Graphics.ANCHOR_CENTER);

					g.setOriginEnabled(false);

					// The sub-menu buttons send KEYID_1 and KEYID_2 as fake keys; main opens the
					// overwrite question on KEY_1 and the delete question on KEY_2.
					if (drawSubButton_)
					{
						// サブメニュー
						int rectY = view_.getGameHeight() - 92;
						int rectW = 106;
						int rectH = 32;

						g.setColor(255, 255, 255);

						int rectX = 8;
						gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_SUB_MENU), rectX, rectY, 0, 0, rectW, rectH);
						gc_.drawStringBold(g, "从头开始", rectX + 7, rectY + 10, Graphics.getColorOfRGB(50, 74, 132));
						appli.surface.GameView.addTouch(g, 4, rectX, rectY, rectW, rectH, TOUCH_TYPE_FAKE_KEY | appli.surface.GameView.KEYID_1);

						rectX = 126;
						gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_SUB_MENU), rectX, rectY, 0, 0, rectW, rectH);
						gc_.drawStringBold(g, "删除", rectX + 7, rectY + 10, Graphics.getColorOfRGB(50, 74, 132));
						appli.surface.GameView.addTouch(g, 4, rectX, rectY, rectW, rectH, TOUCH_TYPE_FAKE_KEY | appli.surface.GameView.KEYID_2);
					}

					// Full-screen area at minimum priority: a tap not caught by any other area
					// sends KEYID_3, and main hides the sub-menu on KEY_3.
					appli.surface.GameView.addTouch(g, 4, 0, 0, width, height, TOUCH_TYPE_FAKE_KEY | appli.surface.GameView.KEYID_3, mySystem.surface.TouchOption.create(mySystem.surface.TouchOption.FLAG_MIN_PRIORITY));

				}
			}

			// セーブデータなし
			if (titleExeNum_ == TITEL_PRO_ERR)
			{
				// Error message window; main returns to titleOldExeNum_ when SELECT is down.
				appli.resource.AppData.drawWindow(g, AppData.WINDOW_TYPE_NORMAL, AppData.STRTBL[AppData.STR_MESSAGE_L], 200, 110, 1, null);
				gc_.drawString(g, AppData.STRTBL[AppData.STR_LOAD_DEKIRU_DATA], 120, 117, -1);
				gc_.drawString(g, AppData.STRTBL[AppData.STR_GA_ARIMASEN], 120, 133, -1);

				gc_.setColor(g, 175, 175, 255);
				gc_.fillRect(g, 107, 155, 26, 14);
				gc_.setColor(g, 0, 0, 0);
				gc_.drawString(g, AppData.STRTBL[AppData.STR_RYOUKAI], 120, 168, -1);
				appli.surface.GameView.addTouch(2);
			}

			// バージョン
			if (Config.DEBUG && !formMan_.isPause())
			{
				if (ver_ == null)
				{
					// Built once and cached in ver_: APPLI_VERSION is split into a major part and
					// a two-digit minor part, so 105 becomes 1.05.
					ver_ = "ver [" + AppData.APPLI_VERSION / 100 + '.' + StringUtil.formatString("" + AppData.APPLI_VERSION % 100, 2, '0') + ']';
					ver_ += " 6/30";
				}
				g.setColor(Graphics.getColorOfRGB(255, 0, 0));
				g.drawString(ver_, 2, 2);
				g.drawString("DEBUG MODE", view_.getGameWidth() - 2, 2, Graphics.ANCHOR_RIGHT);
				if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
				{
					g.drawStringBold("2016/02/24 12:46:52", view_.getGameWidth() - 2, 19, Graphics.getColorOfRGB(255, 255, 255), Graphics.ANCHOR_RIGHT);
				}
			}

			g.clearClip();
		}

		/// <summary>
		/// Centres the start button horizontally and places it higher when jp() is true, but never
		/// above y = 145; it is drawn at the start button's current brightness.
		/// </summary>
		private void drawStartButton(Graphics g)
		{
			int width = view_.getGameWidth();
			int height = view_.getGameHeight();
			int imgW = TEXTURES[TEX_START_BUTTON][T_W];
			int imgH = TEXTURES[TEX_START_BUTTON][T_H];
			int imgX = (width - imgW) / 2;
			int imgY = AppData.clampMin(height - (jp() ? 211 : 176), 145);

			g.setRenderMode(Graphics.OP_REPL, buttonBrightnesses_[BUTTON_START], 0);

			drawImage(g, imgX, imgY, TEX_START_BUTTON);
			mySystem.ui.Font f = g.getFont();
			int defaultSize = f.getSize();
			// The label is drawn at font size 20, and the previous size is restored afterwards.
			f.setSize(20);
			g.setFont(f);
			g.setColor(Graphics.WHITE);
			g.drawStringBold(LF(", +4"), "开始", imgX + imgW / 2, imgY + imgH / 2 - 3, Graphics.getColorOfRGB(255, 145, 16), Graphics.ANCHOR_CENTER | Graphics.ANCHOR_MIDDLE);
			f.setSize(defaultSize);
			g.setFont(f);

			// The two fish icons shift toward and away from each other by one pixel every 10
			// frames.
			drawImage(g, imgX + 18 + frame_ / 10 % 2, imgY + 26, TEX_ICON_FISH_BLUE);
			drawImage(g, imgX + 118 - frame_ / 10 % 2, imgY + 26, TEX_ICON_FISH_RED);

			g.setRenderMode();

			if (titleExeNum_ == TITLE_PRO_SELECT)
			{
				// Touch id 0 with value 0 is the area that onTouchEvent treats as the start
				// button.
				appli.surface.GameView.addTouch(g, 0, imgX, imgY, imgW, imgH, 0);
			}
		}

		/// <summary>
		/// Draws the bottom-left button with its label and icon. While in the menu it registers a
		/// fake-key area with KEYID_SOFT1, which onTouchEvent maps to press feedback for BUTTON_L.
		/// </summary>
		private void drawButtonL(Graphics g, string str, int iconImgId)
		{
			int width = view_.getGameWidth();
			int height = view_.getGameHeight();
			
			int barX = 4;
			int barY = height - 43;

			g.setRenderMode(Graphics.OP_REPL, buttonBrightnesses_[BUTTON_L], 0);

			drawImage(g, barX, barY, TEX_BUTTON_L);
			g.setColor(Graphics.WHITE);
			g.drawString(LF("9, , +2"), str, barX + 29, barY + 8, Graphics.ANCHOR_CENTER);
			drawImage(g, barX + 55, barY + 6, iconImgId);

			g.setRenderMode();

			if (titleExeNum_ == TITLE_PRO_SELECT)
			{
				appli.surface.GameView.addTouch(g, 4, barX, barY, TEXTURES[TEX_BUTTON_L][T_W], TEXTURES[TEX_BUTTON_L][T_H], TOUCH_TYPE_FAKE_KEY | appli.surface.GameView.KEYID_SOFT1);
			}
		}

		/// <summary>
		/// Mirror of drawButtonL, placed 82 pixels from the right edge with the icon before the
		/// text; its area sends KEYID_SOFT2, which onTouchEvent also times for a long press.
		/// </summary>
		private void drawButtonR(Graphics g, string str, int iconImgId)
		{
			int width = view_.getGameWidth();
			int height = view_.getGameHeight();
			
			int barX = width - 82;
			int barY = height - 43;

			g.setRenderMode(Graphics.OP_REPL, buttonBrightnesses_[BUTTON_R], 0);

			drawImage(g, barX, barY, TEX_BUTTON_R);
			g.setColor(Graphics.WHITE);
			g.drawString(str, barX + 49, barY + 8, Graphics.ANCHOR_CENTER);
			drawImage(g, barX + 6, barY + 6, iconImgId);

			g.setRenderMode();

			if (titleExeNum_ == TITLE_PRO_SELECT)
			{
				appli.surface.GameView.addTouch(g, 4, barX, barY, TEXTURES[TEX_BUTTON_R][T_W], TEXTURES[TEX_BUTTON_R][T_H], TOUCH_TYPE_FAKE_KEY | appli.surface.GameView.KEYID_SOFT2);
			}
		}

		/// <summary>
		/// Disposes the title images that loadResource loaded.
		/// </summary>
		public override bool finish()
		{
			AppData.disposeImg(ap_.getTitleImg());
			return true;
		}

		/// <summary>
		/// Restarts the background music when the form becomes active again, if a sound manager
		/// exists.
		/// </summary>
		public override bool resume()
		{
			if (ap_.sndManager != null)
			{
			    ap_.sndManager.replay(mySystem.resource.SoundManager.SOUND_BGM);
			}
			return true;
		}

		/// <summary>
		/// Draws one TEXTURES sprite: the row's offset is added to x and y, and u, v, width and
		/// height select the source rectangle.
		/// </summary>
		private void drawImage(Graphics g, int x, int y, int imgId)
		{
			int[] imageData = TEXTURES[imgId];
			mySystem.ui.Image titleImg = apdat_.titleImgMana_[imageData[T_IMG]];
			g.drawImage(titleImg, x + imageData[T_X], y + imageData[T_Y], imageData[T_U], imageData[T_V], imageData[T_W], imageData[T_H]);
		}

		/// <summary>
		/// Counts down the current frame's wait; at zero it advances the frame, wrapping to frame
		/// 0, and loads the new frame's wait. The angler has two 10-tick frames, so it alternates
		/// every 10 ticks.
		/// </summary>
		private void animFrame(int animId)
		{
			animWaits_[animId]--;
			if (animWaits_[animId] <= 0)
			{
				animFrames_[animId]++;
				int[][] animation = ANIMES[animId];

				if (animFrames_[animId] >= animation.Length)
				{
					animFrames_[animId] = 0;
				}

				animWaits_[animId] = animation[animFrames_[animId]][A_WAIT];
			}
		}

		/// <summary>
		/// Draws the current frame of an animation at x and y plus the frame's offset; a frame with
		/// image index -1 draws nothing.
		/// </summary>
		private void drawAnim(Graphics g, int x, int y, int animId)
		{
			int[][] animation = ANIMES[animId];
			int[] imageData = animation[animFrames_[animId]];

			if (imageData[T_IMG] == -1)
			{
				return;
			}

			mySystem.ui.Image titleImg = apdat_.titleImgMana_[imageData[T_IMG]];
			g.drawImage(titleImg, x + imageData[T_X], y + imageData[T_Y], imageData[T_U], imageData[T_V], imageData[T_W], imageData[T_H]);
		}

		/// <summary>
		/// Masking with -65536 clears the low 16 bits, so a tag such as 131073 (131072 | 1) falls
		/// into the 131072 case and yields selectSaveType_. 196608 yields selMenu_, and any other
		/// group goes to the base class.
		/// </summary>
		public override int getTouchValue(int type, int index)
		{
			type &= -65536;
			switch (type)
			{
				case 196608:
					return selMenu_;
				case 131072:
					return selectSaveType_;
			}
			return base.getTouchValue(type, index);
		}

		/// <summary>
		/// Uses the same masking as getTouchValue, writing value into selMenu_ or selectSaveType_
		/// for the matching group and passing any other group to the base class.
		/// </summary>
		public override void setTouchValue(int type, int value)
		{
			type &= -65536;
			switch (type)
			{
				case 196608:
					selMenu_ = value;
					break;
				case 131072:
					selectSaveType_ = value;
					break;
				default:
					base.setTouchValue(type, value);
					break;
			}
		}

		public override bool onTouchEvent(mySystem.surface.TouchEvent e)
		{
			mySystem.surface.TouchComponent c = e.component;
			int id = c.id;
			int eventType = e.type;
			// The low 16 bits hold the key id that was ORed with TOUCH_TYPE_FAKE_KEY when the area
			// was registered.
			int value = c.value & 65535;
			// Right soft button: type 5 forwards a key click. Holding the button for more than
			// 5000 ms as the first touch while the title is on top pushes SpForm, and types 6 and
			// 10 stop the timing.
			if (id == 4 && value == appli.surface.GameView.KEYID_SOFT2)
			{
				if (eventType == 5)
				{
					canvas_.keyClick(1 << value);
				}

				FormManager fm = FormManager.getInstance();
				bririlin.unity.form.FormBase topForm = fm.getTopForm();

				if (eventType == 0)
				{
					webTouchBegin_ = java.lang.System.currentTimeMillis();
				}
				else if (eventType == 13 &&
					webTouchBegin_ > 0 &&
					view_.checkFirstTouch(id) &&
					topForm.getId() == AppData.FORMID_TITLE &&
					(java.lang.System.currentTimeMillis() - webTouchBegin_) > 5000)
				{
					webTouchBegin_ = 0;
					fm.push(new SpForm());
					buttonStates_[BUTTON_R] = BUTTON_STATE_NONE;
				}

				if (eventType == 10 || eventType == 6)
				{
					webTouchBegin_ = 0;
				}
			}

			// Event type 0 marks the matching button pressed, and types 1, 3, 6 and 10 release it;
			// updateButtons turns this into dimming and recovery.
			if (eventType == 0)
			{
				if (value == appli.surface.GameView.KEYID_SOFT1)
				{
					buttonStates_[BUTTON_L] = BUTTON_STATE_PRESS;
				}
				else if (value == appli.surface.GameView.KEYID_SOFT2)
				{
					buttonStates_[BUTTON_R] = BUTTON_STATE_PRESS;
				}
				else if (id == 0 && value == 0)
				{
					buttonStates_[BUTTON_START] = BUTTON_STATE_PRESS;
				}
			}

			if (eventType == 1 || eventType == 6 ||
				eventType == 10 || eventType == 3)
			{
				if (value == appli.surface.GameView.KEYID_SOFT1)
				{
					buttonStates_[BUTTON_L] = BUTTON_STATE_NONE;
				}
				else if (value == appli.surface.GameView.KEYID_SOFT2)
				{
					buttonStates_[BUTTON_R] = BUTTON_STATE_NONE;
				}
				else if (id == 0 && value == 0)
				{
					buttonStates_[BUTTON_START] = BUTTON_STATE_NONE;
				}
			}

			// On type 0, a component with a paint position gets a touch effect built from its
			// button's sprite at scale 1.
			if (eventType == 0 && c.paintX != int.MaxValue)
			{
				int imgId;
				if (value == appli.surface.GameView.KEYID_SOFT1)
				{
					imgId = TEX_BUTTON_L;
				}
				else if (value == appli.surface.GameView.KEYID_SOFT2)
				{
					imgId = TEX_BUTTON_R;
				}
				else if (id == 0 && value == 0)
				{
					imgId = TEX_START_BUTTON;
				}
				else
				{
					imgId = -1;
				}

				if (imgId != -1)
				{
					int[] data = TEXTURES[imgId];
					mySystem.ui.Image titleImg = apdat_.titleImgMana_[data[T_IMG]];

					float magnigication = 1.0f;

					var touchImage = new object[] { titleImg, new float[] { data[T_W], data[T_H], data[T_U] * magnigication, data[T_V] * magnigication, data[T_W] * magnigication, data[T_H] * magnigication } };

					appli.surface.TouchEffectManager tem = appli.surface.TouchEffectManager.getInstance();

					tem.addEffect(view_, appli.surface.TouchEffect.ID_BUTTON, c.paintX + data[T_X], c.paintY + data[T_Y], c, touchImage);
				}
			}
			return true;
		}
	}
}
