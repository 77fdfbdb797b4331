using System;

using bririlin.unity.ui;
using bririlin.unity.util;

using mySystem.resource;
using UnityEngine;

namespace mySystem.ui
{
	public class MyCanvas : Canvas_
	{
		///////////////////////////////////////////////////////////////
		// @@ ゲーム定数
		///////////////////////////////////////////////////////////////

		protected Graphics graphics_ = null;
		protected static MyCanvas gc_ = null;
		private static appli.resource.AppData ap_ = null;

		private static readonly int KEYID_0 = 0;
		private static readonly int KEYID_1 = 1;
		private static readonly int KEYID_2 = 2;
		private static readonly int KEYID_3 = 3;
		private static readonly int KEYID_4 = 4;
		private static readonly int KEYID_5 = 5;
		private static readonly int KEYID_6 = 6;
		private static readonly int KEYID_7 = 7;
		private static readonly int KEYID_8 = 8;
		private static readonly int KEYID_9 = 9;
		private static readonly int KEYID_ASTERISK = 10;
		private static readonly int KEYID_POUND = 11;

		private static readonly int KEYID_LEFT = 12;
		private static readonly int KEYID_UP = 13;
		private static readonly int KEYID_RIGHT = 14;
		private static readonly int KEYID_DOWN = 15;
		private static readonly int KEYID_SELECT = 16;

		private static readonly int KEYID_SOFT1 = 17;
		private static readonly int KEYID_SOFT2 = 18;
		private static readonly int KEYID_BACK = 19;
		private static readonly int KEYID_MENU = 20;

		public static readonly int KEY_0 = 1 << (MyCanvas.KEYID_0);
		public static readonly int KEY_1 = 1 << (MyCanvas.KEYID_1);
		public static readonly int KEY_2 = 1 << (MyCanvas.KEYID_2);
		public static readonly int KEY_3 = 1 << (MyCanvas.KEYID_3);
		public static readonly int KEY_4 = 1 << (MyCanvas.KEYID_4);
		public static readonly int KEY_5 = 1 << (MyCanvas.KEYID_5);
		public static readonly int KEY_6 = 1 << (MyCanvas.KEYID_6);
		public static readonly int KEY_7 = 1 << (MyCanvas.KEYID_7);
		public static readonly int KEY_8 = 1 << (MyCanvas.KEYID_8);
		public static readonly int KEY_9 = 1 << (MyCanvas.KEYID_9);

		public static readonly int KEY_AST = 1 << (MyCanvas.KEYID_ASTERISK); // "*"
		public static readonly int KEY_SHA = 1 << (MyCanvas.KEYID_POUND);    // "#"
		public static readonly int KEY_LEFT = 1 << (MyCanvas.KEYID_LEFT);
		public static readonly int KEY_UP = 1 << (MyCanvas.KEYID_UP);
		public static readonly int KEY_RIGHT = 1 << (MyCanvas.KEYID_RIGHT);
		public static readonly int KEY_DOWN = 1 << (MyCanvas.KEYID_DOWN);
		public static readonly int KEY_SELECT = 1 << (MyCanvas.KEYID_SELECT);
		public static readonly int KEY_SOFT_1 = 1 << (MyCanvas.KEYID_SOFT1);
		public static readonly int KEY_SOFT_2 = 1 << (MyCanvas.KEYID_SOFT2);
		public static readonly int KEY_BACK = 1 << (MyCanvas.KEYID_BACK);
		public static readonly int KEY_MENU = 1 << (MyCanvas.KEYID_MENU);


		public static readonly int ALL_KEY_NUM = 21; //キーの種類

		private static readonly int KEY_DEF_WAIT = 10; //押し続けたときに、繰り返し行く際の待ち

		// シーン一覧(override前提)
		public static readonly int SCENE_BOOT = 0;
		public static readonly int SCENE_TITLE = (SCENE_BOOT + 1);
		public static readonly int SCENE_GAME = (SCENE_TITLE + 1);
		public static readonly int SCENE_ALL_NUM = (SCENE_GAME + 1);

		private int[] usekey = new int[ALL_KEY_NUM];
		private bool[] result = new bool[ALL_KEY_NUM];
		private bool[] result_one = new bool[ALL_KEY_NUM];
		private bool[] releasedKeyFlag = new bool[ALL_KEY_NUM];

		private int[] keyWaitBuff_ = new int[ALL_KEY_NUM];

		///////////////////////////////////////////////////////////////
		// @@ 汎用定数
		///////////////////////////////////////////////////////////////
		public static readonly int ANCHOR_LEFT = 1;
		public static readonly int ANCHOR_TOP = 2;
		public static readonly int ANCHOR_RIGHT = 4;
		public static readonly int ANCHOR_BOTTOM = 8;
		public static readonly int ANCHOR_CENTER = 16;
		public static readonly int ANCHOR_WIDTH_CENTER = 256;
		public static readonly int ANCHOR_HEIGHT_CENTER = 512;

		public static readonly int DISPLAY_AREA_WIDTH = 240;
		public static int DISPLAY_AREA_HEIGHT = 240;

		public static readonly int DEFAULT_COLOR_BLACK = Graphics.getColorOfRGB(30, 30, 30);
		public static readonly int DEFAULT_COLOR_RED = Graphics.getColorOfRGB(255, 0, 0);
		public static readonly int DEFAULT_COLOR_BLUE = Graphics.getColorOfRGB(60, 100, 200);
		public static readonly int DEFAULT_COLOR_GRAY = Graphics.getColorOfRGB(179, 179, 179);
		public static readonly int DEFAULT_CURSOR_COLOR = Graphics.getColorOfRGB(255, 184, 97);

		///////////////////////////////////////////////////////////////
		// @@ ゲーム変数
		///////////////////////////////////////////////////////////////
		private System.Random m_Rand = new System.Random();

		private string platform_;

		private static Font font_ = null;   // フォント

		/** draw原点座標 */
		public static int drawOriginPos_x = 0;
		public static int drawOriginPos_y = 0;
		public static mySystem.lib.geom.Rect drawAreaRect =
								  new mySystem.lib.geom.Rect(0, 0,
															 DISPLAY_AREA_WIDTH,
															 DISPLAY_AREA_HEIGHT);
		private int VibWait_ = 0;
		private int VibTime_ = 0;
		private bool VibSwitch_ = false;
		private bool UseVib_ = true;


		private static mySystem.lib.geom.Vector2D cameraPos_ =
												new mySystem.lib.geom.Vector2D();
		private static mySystem.lib.geom.Vector2D minCameraArea_ = null;
		private static mySystem.lib.geom.Vector2D maxCameraArea_ = null;
		public static mySystem.lib.geom.Rect cameraFrameRect =
													new mySystem.lib.geom.Rect();

		private string label_1 = "";
		private string label_2 = "";

		public form.MyFormBase[] forms_ = null;    // プロセス集
		private int ExeSceneNum = appli.resource.AppData.FORMID_BOOT; // 実行中のシーン
		//デバッグ用のシーン名
		public string[] SceneName = {"BOOT","TITLE","GAME"};
		private int FrameCount = 0;
		private int fpsCountstart_;          // fps計測用の変数
		private int fpsCountold_;            // fps計測用の変数
		private bool debugFps_ = false;      // fps表示切り替え用
		private long aveUseViewMemory_ = 0;

		/** スクリーン座標のオフセット */
		public static int drawOffsetPos_x;
		public static int drawOffsetPos_y;

		private long nextTime_ = java.lang.System.currentTimeMillis() + 1000;
		private bool fpsChange_ = true;

		//フォントオフセット
		public static readonly int OP_REPL = 0;
		public static readonly int OP_ADD = 1;
		public static readonly int OP_SUB = 2;

		public static readonly int FONT_SIZE_S = 0;
		public static readonly int FONT_SIZE_M = 1;
		public static readonly int FONT_SIZE_L = 2;
		public static readonly int FONT_SIZE_T = 3;
		private static int fontOffset_ = 0;

		private long oldAudioCheckTime_ = 0L;

		/** 音ずらしてangle指定でsin計算する用 */
		private static readonly int[] sin_angle = {
			/* 0 */0, 175, 349, 523, 698, 872, 1045, 1219, 1392, 1564, // 9
			1736, 1908, 2079, 2250, 2419, 2588, 2756, 2924, 3090, 3256, // 19
			3420, 3584, 3746, 3907, 4067, 4226, 4384, 4540, 4695, 4848, // 29
			5000, 5150, 5299, 5446, 5592, 5736, 5878, 6018, 6157, 6293, // 39
			6428, 6561, 6691, 6820, 6947, 7071, 7193, 7314, 7431, 7547, // 49
			7660, 7771, 7880, 7986, 8090, 8192, 8290, 8387, 8480, 8572, // 59
			8660, 8746, 8829, 8910, 8988, 9063, 9135, 9205, 9272, 9336, // 69
			9397, 9455, 9511, 9563, 9613, 9659, 9703, 9744, 9781, 9816, // 79
			9848, 9877, 9903, 9925, 9945, 9962, 9976, 9986, 9994, 9998, //89
			10000, // 90
		};

		private bool AppliTerminateFlag_ = false; // アプリケーションの終了のフラグ
		private static long oldTime_ = 0;
		private long sleepTime = 0;

		public bool debugUseCameraFlag = false;
		private long oldUseMemory_ = 0;

		private long aveUseMemory_ = 0;
		public static mySystem.resource.SoundManager.AudioPresenter jingle_ = null;
		public static int jingleWait_ = 0;

		private bool imeOpen_ = false;
		private string imeText_ = null;

		private void Awake()
		{
			if (gc_ == null)
			{
				gc_ = this;
			}
		} // Awake

		/**
		 * コンストラクタ
		 */
		protected override void Start()
		{
			base.Start();
			_init();
		}

		/** インスタンスを取得 */
		public static new MyCanvas getInstance()
		{
			return gc_;
		} // getInstance

		/************************************************* *
		 * 初期化処理
		 * ************************************************/
		private void _init()
		{
			// 初期化(下請け)
			try
			{
				font_ = Font.getDefaultFont();
				font_ = Font.getFont(Font.FACE_SYSTEM | Font.STYLE_PLAIN | Font.SIZE_TINY);

				// 基本の描画位置情報
				usekey[KEYID_0] = 1 << Display.KEY_0;      // 0
				usekey[KEYID_1] = 1 << Display.KEY_1;      // 1
				usekey[KEYID_2] = 1 << Display.KEY_2;      // 2
				usekey[KEYID_3] = 1 << Display.KEY_3;      // 3
				usekey[KEYID_4] = 1 << Display.KEY_4;      // 4
				usekey[KEYID_5] = 1 << Display.KEY_5;      // 5
				usekey[KEYID_6] = 1 << Display.KEY_6;      // 6
				usekey[KEYID_7] = 1 << Display.KEY_7;      // 7
				usekey[KEYID_8] = 1 << Display.KEY_8;      // 8
				usekey[KEYID_9] = 1 << Display.KEY_9;      // 9

				usekey[KEYID_ASTERISK] = 1 << Display.KEY_ASTERISK;  // "*"
				usekey[KEYID_POUND] = 1 << Display.KEY_POUND;        // "#"

				usekey[KEYID_LEFT] = 1 << Display.KEY_LEFT;          // カーソル左
				usekey[KEYID_UP] = 1 << Display.KEY_UP;              // カーソル上
				usekey[KEYID_RIGHT] = 1 << Display.KEY_RIGHT;        // カーソル右
				usekey[KEYID_DOWN] = 1 << Display.KEY_DOWN;          // カーソル下
				usekey[KEYID_SELECT] = 1 << Display.KEY_SELECT;      // 決定

				usekey[KEYID_SOFT1] = 1 << Display.KEY_SOFT1;      // ソフト1
				usekey[KEYID_SOFT2] = 1 << Display.KEY_SOFT2;      // ソフト2
				usekey[KEYID_BACK] = 1 << Display.KEY_BACK;      // BACK
				usekey[KEYID_MENU] = 1 << Display.KEY_MENU;      // メニュー

				label_1 = "";
				label_2 = "";

				updataKeyFlag_ = true;

				// 各プロセスの追加
				forms_ = new form.MyFormBase[SCENE_ALL_NUM];
				forms_[SCENE_BOOT] = new form.BootForm();
				forms_[SCENE_TITLE] = new form.TitleForm();
				forms_[SCENE_GAME] = new form.GameForm();


				AppliTerminateFlag_ = false;

				drawOffsetPos_x = 0;
				drawOffsetPos_y = 0;

				// 不要になってるゴミは集める
				System.GC.Collect();

			}
			catch (System.Exception err)
			{
				if (appli.resource.AppData.DEBUG_PRINT)
				{
					mySystem.util.Log.println("init err");
					mySystem.util.Log.println(err);
				}
			}
		} // _init

		private bririlin.unity.form.Dialog errorDialog_ = null;

		///////////////////////////////////////////////////////////////////////
		// @@ レンダリング初期設定
		///////////////////////////////////////////////////////////////////////
		public void initSystemGraphics(Graphics g)
		{
			drawOriginPos_x = (getWidth() - DISPLAY_AREA_WIDTH) / 2;
			drawOriginPos_y = (getHeight() - DISPLAY_AREA_HEIGHT) / 2;
			appli.surface.GameView gv = appli.surface.GameView.getInstance();
			

			g.setOrigin(drawOriginPos_x, drawOriginPos_y );
			g.setClip(0, 0, 
					  gv.getGameWidth(), gv.getGameHeight());
			g.setFont(font_);
			fontOffset_ = -font_.getDescent() + 1;
		} // initSystemGraphics

		///////////////////////////////////////////////////////////////////////
		// @@ アプリケーション終了のフラグ設定
		///////////////////////////////////////////////////////////////////////
		public void setAppliTerminateFlag(bool flag)
		{
			AppliTerminateFlag_ = flag;
		} // setAppliTerminateFlag

		///////////////////////////////////////////////////////////////////////
		// @@ アプリケーション終了のフラグ取得
		///////////////////////////////////////////////////////////////////////
		public bool getAppliTerminateFlag()
		{
			return AppliTerminateFlag_;
		} // getAppliTerminateFlag

		/************************************************* *
		 * game implementaion
		 * ************************************************/
		/** スレッド */
		public void run()
		{
		} // run

		private bool updataKeyFlag_ = true;

		//////////////////////////////////////////////////////////////////////////
		// @@ Update
		//////////////////////////////////////////////////////////////////////////
		override protected void Update()
		{
			base.Update();

			appli.resource.AppData appData = appli.resource.AppData.getInstance();
			form.FormManager formManager = form.FormManager.getInstance();

			if ( errorDialog_ != null )
			{
				if(errorDialog_.getResult() == -1 )
				{
					return;
				}
				errorDialog_ = null;
				IApplication.getCurrentApp().terminate();
			}

			try
			{
				if (formManager.getFormsNum() <= 0)
				{
					IApplication.getCurrentApp().terminate();
					return;
				}
				else
				{
					formManager.setTargetFps(20);
					formManager.execute();

					if (jingle_ != null)
					{
						if (jingle_.getState() == mySystem.resource.SoundManager.AudioPresenter.AUDIO_PAUSED)
						{
							if(jingleWait_-- <= 0)
							{
								setJingle(null);
							}
						}
					}

					// ボリューム変更が行われていないか確認
					if ((java.lang.System.currentTimeMillis() - oldAudioCheckTime_ >= 1000)
						)
					{
						oldAudioCheckTime_ = java.lang.System.currentTimeMillis();
						
						// 音がなっていない
						int preNum = appli.resource.AppData.otherAudioPlayingNum;
						appData.update_otherAudioPlayingNum();
						if (preNum != appli.resource.AppData.otherAudioPlayingNum)
						{
							appData.proc_otherAudioIsPlaying(false);
						}

						if (jingle_ == null && appData.sndManager != null && appData.sndManager.getNowVolBgm() == 0)
						{
							appData.proc_otherAudioIsPlaying(false);
						}
					}

					// エディタ以外はフレームレートを固定化する
#if !UNITY_EDITOR
					QualitySettings.vSyncCount = 0;
					Application.targetFrameRate = formManager.getTargetFps();
#endif
				}
			}
			catch (bririlin.unity.util.NotPermitException ex)
			{
				bririlin.unity.form.Dialog dialog = new bririlin.unity.form.Dialog(bririlin.unity.form.Dialog.DIALOG_INFO, "确认");
				dialog.setText("无法启动。<br>请在开启权限后重新启动。\n※需要保存游戏。");
				dialog.show();
				formManager.removeAllForms();
				if (formManager.getFormsNum() == 0)
				{
					IApplication.getCurrentApp().terminate();
				}
			}
			catch (System.Exception err)
			{
				mySystem.util.Log.println( err );
				
				// エディタの場合はスルー
				if(Application.platform == RuntimePlatform.WindowsEditor )
				{
					return;
				}

				bool cont = false;

				if (appData.save_ == null)
				{ // ロードデータがないなら→通常のエラー処理
					errorDialog_ = new bririlin.unity.form.Dialog(bririlin.unity.form.Dialog.DIALOG_INFO, "错误");
					errorDialog_.setText("发生错误。" + (mySystem.common.Config.DEBUG ? "\n" + err : ""));
					errorDialog_.show();
					if ((getKeypadState() & KEY_SHA) != 0)
					{
						cont = true;
					}
				}
				else
				{
					string str = "";

					for (int i = 0; i < formManager.getFormsNum(); ++i)
					{
						str += formManager.getForm(i) + "\n";
					}
					string[] strs = mySystem.util.StringUtil.split(err.ToString(), "\n");
					for (int i = 0; i < strs.Length; ++i)
					{
						if (strs[i].StartsWith("at"))
						{
							int start = strs[i].IndexOf(")") + 2;
							int end = strs[i].LastIndexOf(System.IO.Path.DirectorySeparatorChar);
							strs[i] = "  " + (start <= end ? strs[i].Remove(start, end - start + 1) : strs[i]);
						}

						appData.sysSave_.strs[appli.resource.AppData.SYSSAVES_ERROR] += strs[i] + "\n";
					}
					appData.sysSave_.strs[appli.resource.AppData.SYSSAVES_ERROR] += ":" + str;
					mySystem.util.Log.println(appData.sysSave_.strs[appli.resource.AppData.SYSSAVES_ERROR]);

					if (1024 < appData.sysSave_.strs[appli.resource.AppData.SYSSAVES_ERROR].Length)
					{
						appData.sysSave_.strs[appli.resource.AppData.SYSSAVES_ERROR] = appData.sysSave_.strs[appli.resource.AppData.SYSSAVES_ERROR].Substring(appData.sysSave_.strs[appli.resource.AppData.SYSSAVES_ERROR].Length - 1024);
					}

					try
					{
						appData.saveSystem();
					}
					catch (System.Exception err2)
					{
						mySystem.util.Log.println(err2);
					}
					errorDialog_ = new bririlin.unity.form.Dialog(bririlin.unity.form.Dialog.DIALOG_INFO, "错误");
					errorDialog_.setText("发生错误。" + (mySystem.common.Config.DEBUG ? "\n" + appData.sysSave_.strs[appli.resource.AppData.SYSSAVES_ERROR] : ""));
					errorDialog_.show();

					if ((getKeypadState() & KEY_SHA) != 0)
					{
						cont = true;
					}
				}

				if (cont)
				{
					cont = false;
					formManager.removeAllForms();
					formManager.push(new form.SpForm(err));
				}
			}
		}

		public static void setJingle(mySystem.resource.SoundManager.AudioPresenter sound)
		{
			appli.resource.AppData appData = appli.resource.AppData.getInstance();

			jingle_ = sound;
			jingleWait_ = 20;
			if (jingle_ == null)
			{
				appData.sndManager.setJingle(null);
				appData.update_otherAudioIsPlaying(false);
				if (!appli.resource.AppData.otherAudioIsPlaying)
				{
					appData.sndManager.setVol(mySystem.resource.SoundManager.SOUND_BGM, mySystem.resource.SoundManager.toVol(appData.systemSettingInfo_[appli.resource.AppData.SYSTEM_BGM_VOLUME]));
				}
			}
			else
			{
				appData.sndManager.setVol(mySystem.resource.SoundManager.SOUND_BGM, 0);
			}
		}

		/** p実行中のプロセスを取得 */
		public form.MyFormBase getMyProcess()
		{
			return forms_[ExeSceneNum];
		}



		public static new int showDialog(string title, string message)
		{
			return showDialog(title, message, bririlin.unity.form.Dialog.DIALOG_INFO);
		}

		public static int showDialog(string title, string message, int type)
		{
			bririlin.unity.form.Dialog dialog = new bririlin.unity.form.Dialog(type, title );
			dialog.setText(message);
			
			return dialog.show();
		}

		public bool setSoftLabel(int key, string s)
		{
			bool flag = false;

			if (MyCanvas.KEY_SOFT_1 == key)
			{
				if (label_1 != s)
				{
					this.label_1 = s;
					base.setSoftLabel(Frame.SOFT_KEY_1, s);
					return true;
				}
			}

			if (MyCanvas.KEY_SOFT_2 == key)
			{
				if (label_2 != s)
				{
					this.label_2 = s;
					base.setSoftLabel(Frame.SOFT_KEY_2, s);
					return true;
				}
			}
			return flag;
		}

		public bool setSoftLabel(string s1, string s2)
		{
			bool flag = setSoftLabel(MyCanvas.KEY_SOFT_1, s1);

			flag = setSoftLabel(MyCanvas.KEY_SOFT_2, s2);

			return flag;
		}

		public static void setDrawArea(int x, int y, int w, int h)
		{
			drawAreaRect.set(x, y, w, h);
		} // setDrawArea
		public static void setDrawArea(Graphics g, int x, int y, int w, int h)
		{
			g.setClip(x, y, w, h);
		} // setDrawArea

		public void setClip(Graphics g, int x, int y,
								   int w, int h)
		{
			x += drawOffsetPos_x;
			y += drawOffsetPos_y;

			g.setClip(x, y, w, h);
		} // setClip

		public void clipRect(Graphics g, int x, int y,
									int w, int h)
		{
			x += drawOffsetPos_x;
			y += drawOffsetPos_y;

			g.clipRect(x, y, w, h);
		} // clipRect

		public void clearClip(Graphics g)
		{
			g.clearClip();
		} // clearClip

		public static void setDefDrawArea()
		{
			appli.surface.GameView gv = appli.surface.GameView.getInstance();
			drawAreaRect.set(
							 0,
							 0,
							 DISPLAY_AREA_WIDTH,
							 gv.getGameHeight() - gv.getSideSoftHeight());
		} // setDrawArea
		public static void setDefDrawArea(Graphics g)
		{
			appli.surface.GameView gv = appli.surface.GameView.getInstance();
			drawAreaRect.set(
							 0,
							 0,
							 DISPLAY_AREA_WIDTH,
							 gv.getGameHeight()-gv.getSideSoftHeight());
			g.clearClip();
		} // setDrawArea
		public void paint(Graphics g)
		{
		} // paint

		/** カメラとオブジェクトの位置関係を見て、ターゲットをカメラ内に
		  * 収めるようにする
		  * @param cameraPos カメラ位置
		  * @param obj オブジェクトのワールド座標
		  * @param drawArea_w 描画領域の横幅
		  * @param drawArea_h 描画領域の高さ
		  * @param nearRate 近寄る倍率
		  * @param margin 追従しない幅
		  */
		public static void centerCamera(mySystem.lib.geom.Vector2D cameraPos,
										mySystem.lib.geom.Vector2D obj, int drawArea_w,
										int drawArea_h,
										int nearRate, int margin)
		{
			//描画領域の半分のサイズ
			int half_w = drawArea_w * MyMath.NORMARIZE_PARAM / 2;
			int half_h = drawArea_h * MyMath.NORMARIZE_PARAM / 2;
			int target_x = obj.x - half_w;
			int target_y = obj.y - half_h;

			if (nearRate <= 100)
			{
				cameraPos.x = target_x;
				cameraPos.y = target_y;
			}
			else
			{
				int diff_x = (obj.x - cameraPos.x) * 100;
				half_w *= 100;
				if (half_w < diff_x)
				{
					diff_x -= half_w;
				}
				else
				{
					diff_x = -(half_w - diff_x);
				}
				if (margin * MyMath.NORMARIZE_PARAM < Math.Abs(diff_x / 100) && diff_x / nearRate != 0)
				{
					diff_x /= nearRate;
					cameraPos.x += diff_x;
				}

				int diff_y = (obj.y - cameraPos.y) * 100;
				half_h *= 100;
				if (half_h < diff_y)
				{
					diff_y -= half_h;
				}
				else
				{
					diff_y = -(half_h - diff_y);
				}
				if (margin * MyMath.NORMARIZE_PARAM < Math.Abs(diff_y / 100) && diff_y / nearRate != 0)
				{
					diff_y /= nearRate;
					cameraPos.y += diff_y;
				}
			}

			//デバッグ処理。画面外参照不可処理
			if (minCameraArea_ != null)
			{
				if (cameraPos.x < minCameraArea_.x)
				{
					cameraPos.x = minCameraArea_.x;
				}
				if (cameraPos.y < minCameraArea_.y)
				{
					cameraPos.y = minCameraArea_.y;
				}
			}
			//デバッグ処理。画面外参照不可処理
			if (maxCameraArea_ != null)
			{
				if (maxCameraArea_.x < cameraPos.x + drawArea_w *
					MyMath.NORMARIZE_PARAM)
				{
					cameraPos.x = maxCameraArea_.x - drawArea_w *
								   MyMath.NORMARIZE_PARAM;
				}
				if (maxCameraArea_.y < cameraPos.y + drawArea_h *
					MyMath.NORMARIZE_PARAM)
				{
					cameraPos.y = maxCameraArea_.y - drawArea_h *
								   MyMath.NORMARIZE_PARAM;
				}
			}
		}

		/**
		  * カメラワーク：Ｙ軸移動型7/17
		  * @param pos ターゲット（倍率付の座標）
		  * @param fx 中心の四角（倍率付の座標）
		  * @param fy 中心の四角（倍率付の座標）
		  * @param fw 中心の四角（倍率付の座標）
		  * @param fh 中心の四角（倍率付の座標）
		  * @param nearRate カメラが問う速さ
		  */
		public static void frameMoveCamera(mySystem.lib.geom.Vector2D cameraPos,
										   mySystem.lib.geom.Vector2D obj, int fx, int fy,
										   int fw, int fh, int nearRate)
		{

			cameraFrameRect.set(fx/MyMath.NORMARIZE_PARAM,
								fy/MyMath.NORMARIZE_PARAM,
								fw/MyMath.NORMARIZE_PARAM,
								fh/MyMath.NORMARIZE_PARAM);

			int pos_x = (obj.x - cameraPos.x);
			int pos_y = (obj.y - cameraPos.y);

			int diff_x = 0;
			int diff_y = 0;

			if (pos_x < fx)
			{
				diff_x -= (fx) - (pos_x);
			}
			if ((fx + fw) < pos_x)
			{
				diff_x += pos_x - (fx + fw);
			}

			if (pos_y < fy)
			{
				diff_y -= (fy) - (pos_y);
			}
			if ((fy + fh) < pos_y)
			{
				diff_y += pos_y - (fy + fh);
			}

			if (diff_x / nearRate == 0)
			{
				diff_x %= nearRate;
			}
			else
			{
				diff_x /= nearRate;
			}
			if (diff_y / nearRate == 0)
			{
				diff_y %= nearRate;
			}
			else
			{
				diff_y /= nearRate;
			}

			cameraPos.x  += diff_x;
			cameraPos.y += diff_y;

			//デバッグ処理。画面外参照不可処理
			if (minCameraArea_ != null)
			{
				if (cameraPos.x < minCameraArea_.x)
				{
					cameraPos.x = minCameraArea_.x;
				}
				if (cameraPos.y < minCameraArea_.y)
				{
					cameraPos.y = minCameraArea_.y;
				}
			}
			//デバッグ処理。画面外参照不可処理
			if (maxCameraArea_ != null)
			{
				if (maxCameraArea_.x < cameraPos.x + 240 *
					MyMath.NORMARIZE_PARAM)
				{
					cameraPos.x = maxCameraArea_.x - 240 *
								   MyMath.NORMARIZE_PARAM;
				}
				if (maxCameraArea_.y < cameraPos.y + 240 *
					MyMath.NORMARIZE_PARAM)
				{
					cameraPos.y = maxCameraArea_.y - 240 *
								   MyMath.NORMARIZE_PARAM;
				}
			}

		} // frameMoveCamera

		/** カメラの移動限界設定 */
		public static void setCameraMinMaxArea(int minx, int miny,
											   int maxx, int maxy)
		{
			if (minCameraArea_ == null ||
				maxCameraArea_ == null
				)
			{
				minCameraArea_ = new mySystem.lib.geom.Vector2D(
										   minx * MyMath.NORMARIZE_PARAM,
										   miny * MyMath.NORMARIZE_PARAM);
				maxCameraArea_ = new mySystem.lib.geom.Vector2D(
										   maxx * MyMath.NORMARIZE_PARAM,
										   maxy * MyMath.NORMARIZE_PARAM);
			}
			else
			{
				minCameraArea_.setPos(minx * MyMath.NORMARIZE_PARAM,
									  miny * MyMath.NORMARIZE_PARAM);
				maxCameraArea_.setPos(maxx * MyMath.NORMARIZE_PARAM,
									  maxy * MyMath.NORMARIZE_PARAM);
			}
		} // setCameraMinMaxArea

		/** カメラの移動限界削除 */
		public static void deleteCameraMinMaxArea()
		{
			minCameraArea_ = null;
			maxCameraArea_ = null;
		} // deleteCameraMinMaxArea

		/** カメラの移動限界設定 */
		public static void setCameraMinArea(int x, int y)
		{
			minCameraArea_ = new mySystem.lib.geom.Vector2D(x, y);
		} // setCameraMinArea

		/** カメラの位置を取得 */
		public static mySystem.lib.geom.Vector2D getCamera()
		{
			return cameraPos_;
		} // getCamera

		/** カメラの位置を設定 */
		public static void setCamera(mySystem.lib.geom.Vector2D camera)
		{
			cameraPos_.x = camera.x / MyMath.NORMARIZE_PARAM; ;
			cameraPos_.y = camera.y / MyMath.NORMARIZE_PARAM; ;
		} // setCamera

		/** カメラの使用 */
		public static void useCamera()
		{
			gc_.setOffsetPos(-cameraPos_.x, -cameraPos_.y);
		} // useCamera

		/** カメラの解除*/
		public static void unuseCamera()
		{
			gc_.setOffsetPos(0, 0);
		} // unuseCamera

		public void setRenderMode(Graphics2 g, int op, int src, int dst)
		{
			g.setRenderMode(op, src, dst);
		} // setRenderMode

		public void setRenderMode2(Graphics g, int op, int src, int dst)
		{
			if (src < 0)
			{
				src = 0;
			}
			if (100 < src)
			{
				src = 100;
			}
			if (dst < 0)
			{
				dst = 0;
			}
			if (100 < dst)
			{
				dst = 100;
			}
			src = 25500 * src / 10000;
			dst = 25500 * dst / 10000;

			g.setRenderMode(op, src, dst);
		} // setRenderMode

		public void setOffsetPos(int x, int y)
		{
			drawOffsetPos_x = x;
			drawOffsetPos_y = y;
		} // setOffsetPos

		public void drawImage(Graphics g, Image img, int clipX, int clipY)
		{
			g.drawImage(img, clipX + drawOffsetPos_x,
						clipY + drawOffsetPos_y);
		} // drawImage

		/** 描画判定するか*/
		public bool drawJudge_ = false;
		public bool drawImage(Graphics g, Image img, int clipX, int clipY,
							  int U, int V,
							  int Width, int Height)
		{
			bool result = false;
			int x = clipX + drawOffsetPos_x;
			int y = clipY + drawOffsetPos_y;

			if (drawJudge_)
			{
				if (
					(drawAreaRect.x < (x + Width)) &&
					(x < drawAreaRect.w) &&
					(drawAreaRect.y < (y + Height)) &&
					(y < drawAreaRect.h)
				   )
				{
					result = true;
					g.drawImage(img, x, y, U, V, Width, Height);
				}
			}
			else
			{
				result = true;
				g.drawImage(img, x, y, U, V, Width, Height);
			}
		
			return result;
		} // drawImage
		public void drawImage(Graphics g, Image img, int clipX, int clipY, int[] uvwh)
		{
			g.drawImage(img, clipX + drawOffsetPos_x,
						clipY + drawOffsetPos_y,
						uvwh[0], uvwh[1], uvwh[2], uvwh[3]
						);
		} // drawImage



		public void drawImage(Graphics g, Image img, mySystem.lib.graphics.MySprite sp, int offx, int offy)
		{
			gc_.drawImage(g, img, offx + sp.x, offy + sp.y, sp.u, sp.v, sp.w, sp.h);
		}


		/** Imageを拡大縮小して描画 */
		public void drawScaledImage(Graphics g, Image img,
									int dx, int dy, int width, int height,
									int sx, int sy, int swidth, int sheight)
		{

			g.drawScaledImage(img,
							  dx + drawOffsetPos_x, dy + drawOffsetPos_y,
							  width, height,
							  sx, sy, swidth, sheight
							  );
		} // drawScaledImage1

		/** フォントサイズをデフォルトに変更し、設定します */
		public void setDefFont(Graphics g)
		{
			font_ = Font.getFont(Font.FACE_SYSTEM | Font.STYLE_PLAIN | Font.SIZE_TINY);
			g.setFont(font_);
		} // setDefFont

		/** フォントサイズをsizeに変更し、設定します */
		public void setFontSize(Graphics g, int size)
		{
			if (size == MyCanvas.FONT_SIZE_S)
			{
				font_ = Font.getFont(Font.FACE_SYSTEM | Font.STYLE_PLAIN | Font.SIZE_SMALL);
			}
			else if (size == MyCanvas.FONT_SIZE_M)
			{
				font_ = Font.getFont(Font.FACE_SYSTEM | Font.STYLE_PLAIN | Font.SIZE_MEDIUM);
			}
			else if (size == MyCanvas.FONT_SIZE_L)
			{
				font_ = Font.getFont(Font.FACE_SYSTEM | Font.STYLE_PLAIN | Font.SIZE_LARGE);
			}
			else if (size == MyCanvas.FONT_SIZE_T)
			{
				font_ = Font.getFont(Font.FACE_SYSTEM | Font.STYLE_PLAIN | Font.SIZE_TINY);
			}
			g.setFont(font_);
		} // setFontSize

		/** 文字列を描画する */
		public void drawString(Graphics g, string str, int clipX, int clipY)
		{
			drawString(null, g, str, clipX, clipY);
		}

		public void drawString(TextFormat lf, Graphics g, string str, int clipX, int clipY)
		{
			g.drawString(lf, str, clipX + drawOffsetPos_x,
						 clipY + fontOffset_ + drawOffsetPos_y);
		} // drawString

		/** 指定アンカーに文字列を描く */
		public void drawString(Graphics g, string Str,
									  int X, int Y,
									  int TMode)
		{
			if (TMode == -1 ||
				mySystem.util.BitUtil.check(TMode, Graphics.ANCHOR_CENTER))
			{
				g.drawString(Str, X - font_.stringWidth(Str) / 2,
							 Y + -font_.getDescent() + 1);
			}
			else if (TMode == 0)
			{
				g.drawString(Str, X,
							 Y + -font_.getDescent() + 1);
			}
			else if (TMode == 1)
			{
				g.drawString(Str, X - font_.stringWidth(Str),
							 Y + -font_.getDescent() + 1);
			}
		} // drawString

		/** 文字列を縁取りして描画する */
		public void drawStringBold(Graphics g, string str, int clipX, int clipY,
									 int color)
		{
			g.drawStringBold(str, clipX + drawOffsetPos_x,
						 clipY + fontOffset_ + drawOffsetPos_y + 11, color);
		} // drawString

		/** 指定の場所に文字を描画 */
		public void drawStringBold(Graphics g, string str,
									 int x, int y, int color,
									 int anchor)
		{
			g.drawStringBold(str,
						 x + drawOffsetPos_x,
						 y + fontOffset_ + drawOffsetPos_y + 11,
						 color, anchor);
		}
		/** 指定の場所に文字を描画 */

		public void drawStringBold(TextFormat lf, Graphics g, string str,
						 int x, int y, int color,
						 int anchor)
		{
			g.drawStringBold(lf, str,
						 x + drawOffsetPos_x,
						 y + fontOffset_ + drawOffsetPos_y + 11,
						 color, anchor);
		}

		/**
		 * 指定の位置に文字列描画
		 */
		public void drawStringAnchor(Graphics g,
									 string str,
									 int x, int y, int anchor)
		{
			g.drawString(str,
						 x + drawOffsetPos_x,
						 y + fontOffset_ + drawOffsetPos_y,
						 anchor);
		}

		/** 指定場所のアンカーに文字列を出す */
		public int[] drawAnchorString(Graphics g, string str,
									  int offSet_x, int offSet_y,
									  int drawArea_w, int drawArea_h,
									  int anchor)
		{
			return drawAnchorString(null, g, str, offSet_x, offSet_y, drawArea_w, drawArea_h, anchor);
		}

		public int[] drawAnchorString(TextFormat lf, Graphics g, string str,
								  int offSet_x, int offSet_y,
								  int drawArea_w, int drawArea_h,
								  int anchor)
		{
			int[] pos = getAnchorPos(font_.stringWidth(lf, str),
									   font_.getHeight(),
									   offSet_x, offSet_y,
									   drawArea_w, drawArea_h,
									   anchor);
			g.drawString(lf, str,
					 pos[0] + drawOffsetPos_x,
					 pos[1] + fontOffset_ + drawOffsetPos_y);
			return pos;
		} // drawAnchorString

		public static int[] getAnchorPos(int object_w, int object_h,
									  int offSet_x, int offSet_y,
									  int drawArea_w, int drawArea_h,
									  int anchor)
		{
			int[] pos = new int[2];
			if ((anchor & ANCHOR_CENTER) != 0)
			{
				pos[0] = (drawArea_w - object_w) / 2;
				pos[1] = (drawArea_h - object_h) / 2;
			}
			if ((anchor & ANCHOR_WIDTH_CENTER) != 0)
			{
				pos[0] = (drawArea_w - object_w) / 2;
			}
			if ((anchor & ANCHOR_HEIGHT_CENTER) != 0)
			{
				pos[1] = (drawArea_h - object_h) / 2;
			}
			if ((anchor & ANCHOR_TOP) != 0)
			{
				pos[1] = 0;
			}
			if ((anchor & ANCHOR_BOTTOM) != 0)
			{
				pos[1] = (drawArea_h - object_h);
			}
			if ((anchor & ANCHOR_LEFT) != 0)
			{
				pos[0] = 0;
			}
			if ((anchor & ANCHOR_RIGHT) != 0)
			{
				pos[0] = (drawArea_w - object_w);
			}

			pos[0] += offSet_x;
			pos[1] += offSet_y;
			return pos;
		} // getAnchorString

		public Font getFont()
		{
			return font_;
		} // getFont

		public void setPixel(Graphics g, int x, int y)
		{
			g.setPixel(x + drawOffsetPos_x, y + drawOffsetPos_y);
		} // setPixel

		public void drawLine(Graphics g, int start_x, int start_y,
							 int end_x, int end_y)
		{
			g.drawLine(start_x + drawOffsetPos_x, start_y + drawOffsetPos_y,
					   end_x + drawOffsetPos_x, end_y + drawOffsetPos_y);
		} // drawLine
		public void drawLine(Graphics g, mySystem.lib.geom.Line line)
		{
			g.drawLine(line.startPos.x + drawOffsetPos_x,
					   line.startPos.y + drawOffsetPos_y,
					   line.endPos.x + drawOffsetPos_x,
					   line.endPos.y + drawOffsetPos_y);
		} // drawLine

		/** 多角形で塗る */
		public bool fillPolygon(Graphics g, float[] x, float[] y,
							  int vertexNum)
		{
			float minX = x[0] + drawOffsetPos_x;
			float minY = y[0] + drawOffsetPos_y;
			float maxX = x[0] + drawOffsetPos_x;
			float maxY = y[0] + drawOffsetPos_y;
			for (int i = 0; i < x.Length; i++)
			{
				x[i] += drawOffsetPos_x;
				if (x[i] < minX)
				{
					minX = x[i];
				}
				if (maxX < x[i])
				{
					maxX = x[i];
				}
			}
			for (int i = 0; i < y.Length; i++)
			{
				y[i] += drawOffsetPos_y;
				if (y[i] < minY)
				{
					minY = y[i];
				}
				if (maxY < y[i])
				{
					maxY = y[i];
				}
			}

			if (minX < 240 &&
				0 < maxX &&
				minY < 240 &&
				0 < maxY)
			{
				g.fillPolygon(x, y, vertexNum);
				return true;
			}
			return false;
		} // fillPolygon

		/** 線の枠の四角 */
		public void drawRect(Graphics g, int x, int y, int w, int h)
		{
			x += drawOffsetPos_x;
			y += drawOffsetPos_y;
			g.drawRect(x, y, w, h);
		} // drawRect

		/** 色付きの四角 */
		public void fillRect(Graphics g, int x, int y, int Width, int Height)
		{
			x += drawOffsetPos_x;
			y += drawOffsetPos_y;
			g.fillRect(x, y, Width, Height);
		} // fillRect

		public void fillRect(Graphics g, int x, int y, int w, int h,
							 int cr, int cg, int cb)
		{
			x += drawOffsetPos_x;
			y += drawOffsetPos_y;
			if (drawAreaRect.x < (x + w) && x < drawAreaRect.w &&
				drawAreaRect.y < (y + h) && y < drawAreaRect.h)
			{
				gc_.setColor(g, cr, cg, cb);
				g.fillRect(x, y, w, h);
			}
		} // fillRect


		/** 枠だけの丸い四角 */

		public void drawArcRect(Graphics g, int x, int y, int w, int h, int r)
		{
			x += drawOffsetPos_x;
			y += drawOffsetPos_y;
			g.drawLine(x, y + r, x, y + h - r);
			g.drawLine(x + w, y + r, x + w, y + h - r);
			g.drawLine(x + r, y, x + w - r, y);
			g.drawLine(x + r, y + h, x + w - r, y + h);

			g.drawArc(x, y, r * 2, r * 2, 90, 90);
			g.drawArc(x, y + h - r * 2, r * 2, r * 2, 180, 90);
			g.drawArc(x + w - r * 2, y, r * 2, r * 2, 0, 90);
			g.drawArc(x + w - r * 2, y + h - r * 2, r * 2, r * 2, 270, 90);
		} // drawArcRect

		/** 色を設定する */
		public void setColor(Graphics gr, int r, int g, int b)
		{
			gr.setColor(Graphics.getColorOfRGB(r, g, b));
		} // setColor

		public void setColor(Graphics g, int color)
		{
			g.setColor(color);
		} // setColor

		/**
		  * キー入力状態の更新
		  */
		public void decideKeyState()
		{
			UpdataKey();
		} // decideKeyState

		/*****************
		  * 文字の更新
		  ***************/
		public void UpdataKey()
		{
			//画面の再描画を挟む（細かい挙動がありそう）
			if (updataKeyFlag_)
			{
				int keyState = getKeypadState() | keyStateWork_ |
							   keyEventState_;
				//=========これより前に押しっぱなしキーの処理をする=========

				for (int i = 0; i < ALL_KEY_NUM; ++i)
				{
					result_one[i] = false;
					releasedKeyFlag[i] = false;
				}

				for (int i = 0; i < ALL_KEY_NUM; ++i)
				{

					if ((usekey[i] & keyState) != 0)
					{ // キー成立
						if (!result[i])
						{//result_one[i]をtrueに成功
							result_one[i] = true;
							if (surfaceManager_ != null)
							{
								surfaceManager_.onKeyDown(i);
							}
						}
						result[i] = true;
					}
					else
					{
						// キーが離れた
						if (result[i])
						{
							releasedKeyFlag[i] = true;
						}
						result[i] = false;
					}
				}
			}
			else
			{
				for (int i = 0; i < ALL_KEY_NUM; ++i)
				{
					result[i] = false;
					result_one[i] = false;
					releasedKeyFlag[i] = false;
					keyWaitBuff_[i] = 0;
				}
			}
			keyStateWork_ = 0;
		} // UpdateKey

		public void clearKeyBuffer()
		{
			for (int i = 0; i < ALL_KEY_NUM; ++i)
			{
				result[i] = false;
				result_one[i] = false;
				releasedKeyFlag[i] = false;
				keyWaitBuff_[i] = 0;
			}
		}

		public void stopUpDataKey()
		{
			updataKeyFlag_ = false;
		}

		public void reStartUpDataKey()
		{
			updataKeyFlag_ = true;
		}

		/*****************
		  * keyに対応した行を選択する
		  ***************/
		private int _key(int key)
		{
			return (int)Math.Log(key, 2);
		}

		/*****************
		  * keyの現状を示す
		  * @param key keyの行
		  *          行は9行edge仕様
		  * @return  判定結果
		  *               0:押していない
		  *               1:現在押している
		  ***************/
		public bool getKeyA(int k, bool count)
		{
			k = _key(k);
			if (count)
			{
				if (this.result[k])
				{
					this.keyWaitBuff_[k]++;
				}
				else
				{
					this.keyWaitBuff_[k] = 0;
				}
			}
			return this.result[k];
		} // getKeyA
		public bool getKeyA(int k)
		{
			return getKeyA(k, true);
		} // getKeyA

		/*******************
		  * keyの現状を示す
		  * 押した時以外は0をという処理のみ行う
		  * @param key keyの行
		  *          行は9行edge仕様
		  * @return  判定結果
		  *               true:押した瞬間
		  *               false:、、、、、、それ以外
		  ******************/
		public bool getKeyD(int k)
		{
			return this.result_one[_key(k)];
		} // getKeyD

		/** キーの状態を取得 */
		public bool checkKeyState(int key)
		{
			return getKeyA(key);
		} // checkKeyState

		/** キーが押されているか */
		public bool checkKeyPulse(int key)
		{
			return getReleasedKey(key);
		} // checkKeyPulse

		/** キーを繰り返し処理で利用したい時 */
		public bool checkKeyRepeat(int key)
		{
			return getKeyDtoA(key);
		} // checkKeyRepeat

		public bool getReleasedKey(int k)
		{
			if(k == 0)
			{
				return false;
			}
			k = _key(k);
			if (releasedKeyFlag[k])
			{
				keyWaitBuff_[k] = 0;
			}
			return this.releasedKeyFlag[k];
		} // getReleasedKey

		public bool getKeyDtoA(int k, int dis)
		{
			
			k = _key(k);
			if (this.result[k])
			{
				this.keyWaitBuff_[k]++;
			}
			else
			{
				this.keyWaitBuff_[k] = 0;
			}
			if (this.keyWaitBuff_[k] > dis)
			{
				return this.result[k];
			}
			else
			{
				return this.result_one[k];
			}
		} // getKeyDtoA
		/*****************
		  *
		  * getKeyA8の入力を繰り返されたときの遅延析を加えます
		  * ある一定回数{今回はMIN個}getKeyA8が続くと、getKeyA8は
		  * trueを返します。
		  *
		  * @param key keyの行
		  * @param dis 待ち時間
		  * @return  判定結果
		  *               true 押している
		  *               false
		  *                      押していない
		  *                      ※ぼたんがおけべし
		  ******************/
		public bool getKeyDtoA(int k)
		{
			k = _key(k);
			if (this.result[k])
			{
				this.keyWaitBuff_[k]++;
			}
			else
			{
				this.keyWaitBuff_[k] = 0;
			}
			if (this.keyWaitBuff_[k] > KEY_DEF_WAIT)
			{
				return this.result[k];
			}
			else
			{
				return this.result_one[k];
			}
		} // getKeyDtoA

		public int getKeyWaitTime(int k)
		{
			k = _key(k);
			return this.keyWaitBuff_[k];
		} // getKeyWaitTime

		public void setKeyWaitTime(int k, int num)
		{
			k = _key(k);
			this.keyWaitBuff_[k] = 0;
		} // setKeyWaitTime

		/** キー入力情報の登録 */
		private int keyStateWork_ = 0;
		private int keyEventState_ = 0;

		public void keyDown(int key)
		{
			if (key == -1)
			{
				return;
			}
			keyEventState_ |= key;

			keyStateWork_ |= key;

			if (surfaceManager_ != null)
			{
				surfaceManager_.onKeyDown(key);
			}
		} // keyDown

		/** キー入力情報の登録 */
		public void keyUp(int key)
		{
			if (key == -1)
			{
				return;
			}
			keyEventState_ &= ~key;
			keyStateWork_ &= ~key;
			if (surfaceManager_ != null)
			{
				surfaceManager_.onKeyUp(key);
			}
		} // keyUp

		/** キー入力情報の登録 */
		public void keyClick(int key)
		{
			if (key == -1)
			{
				return;
			}
			keyStateWork_ |= key;
			if (surfaceManager_ != null)
			{
				surfaceManager_.onKeyDown(key);
			}
		} // keyClick

		/** 更新処理 */
		public void UpdataVibration()
		{
			if (UseVib_)
			{
				if (VibSwitch_)
				{
					if (VibWait_ == 0)
					{
						PhoneSystem.setAttribute(PhoneSystem.DEV_VIBRATOR,
											PhoneSystem.ATTR_VIBRATOR_ON);
						VibWait_ = 1;
					}
					else if (VibWait_ > 0)
					{
						VibWait_++;
					}

					// 設定値以上たっていたらストップ
					if (VibWait_ >= VibTime_)
					{
						PhoneSystem.setAttribute(PhoneSystem.DEV_VIBRATOR,
						   PhoneSystem.ATTR_VIBRATOR_OFF);
						VibWait_ = 0;
						VibSwitch_ = false;
					}
				}
			}
			else
			{ //UseVib_がfalseの時バイブレーションを切る。
				PhoneSystem.setAttribute(PhoneSystem.DEV_VIBRATOR,
				   PhoneSystem.ATTR_VIBRATOR_OFF);
			}
		} // UpdataVibration

		/** 開始処理 */
		public void VibStart(int t)
		{
			VibTime_ = t;
			VibSwitch_ = true;
		} // VibStart

		public void setUseVib(bool b)
		{
			UseVib_ = b;
		} // setUseVib

		public bool getUseVib()
		{
			return UseVib_;
		} // getUseVib

		/** 乱数を取得する */
		public int getRand(int range)
		{
			return m_Rand.Next() % range;
		} // rand

		/** 乱数を取得する */
		public int getRandInt(int range)
		{
			return Math.Abs(m_Rand.Next() % range);
		} // rand

		public int getRand(int range1, int range2)
		{
			int res = 0;
			int rangeMax = 0;
			int rangeMin = 0;
			if (range1 >= range2)
			{
				rangeMax = range1;
				rangeMin = range2;
			}
			else if (range1 <= range2)
			{
				rangeMax = range2;
				rangeMin = range1;
			}
			res = rangeMin + getRandInt(rangeMax - rangeMin + 1);
			return res;
		} // getRand
		

		/**
		 * 半角１全角２換算して文字列を途中で切る
		 * 
		 * @param s 切る文字列
		 * @param n 全角に換算して何文字か
		 * @return
		 */
		public static int getStrLenIndex(string s, int n)
		{
			int len = s.Length;
			int i_len = n * 2;

			for (int i = 0; i < len; i++ )
			{
				if (isSimpleChara(s[i]))
				{
					i_len--;
				}
				else
				{
					i_len -= 2;
				}
				if (i_len < 0)
				{
					return i;
				}
			}

			return len;
		}

		/**
		 * 通常文字ならばtrueを返す
		 * 
		 * @param c 
		 * @return
		 */
		public static bool isSimpleChara(char c)
		{
			if ((c < 127 && 31 < c) || (65376 < c && c <= 65439 /*半角カタカナ*/))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/**
		  * 指定された文字列を指定された幅毎に分割します。
		  *
		  * @param s 分割する文字列
		  * @param row 行数
		  * @param width 横の数
		  * @return
		  */
		public static string[][] toStrCustomArray(string[] s, int row, int width)
		{

			System.Collections.Generic.List<object> strs = new System.Collections.Generic.List<object>(row);
			System.Collections.Generic.List<object> linesShift = new System.Collections.Generic.List<object>();
			string[][] res = null;

			if (s == null)
			{
				return null;
			}

			for (int i = 0; i < s.Length; ++i)
			{
				String str = s[i];

				if (str == null)
				{
					strs.Add(string.Empty);
					continue;
				}

				do
				{
					// 改行コードを探す
					int index2 = str.IndexOf("#@", 0);
					int index1, index;
					bool trans = false;

					index = index1 = getStrLenIndex(str, width);

					if ( (0 <= index2) && (index > index2) )
					{
						index = index2;
						index1 = index2 + "#@".Length;
						trans = true;
					}

					if (index < str.Length)
					{
						strs.Add(str.Substring(0, index));
						str = str.Substring(index1);
					}
					else
					{
						strs.Add(str);
						str = string.Empty;
					}

					// 改行コードを見つけた
					if (trans || (row <= strs.Count))
					{
						string[] str2 = new string[row];
						strs.CopyTo(str2);
						linesShift.Add(str2);
						
						strs.Clear();
					}
				}
				while (!string.Empty.Equals(str));
			}

			if (0 < strs.Count)
			{
				string[] str2 = new string[row];
				strs.CopyTo(str2);
				linesShift.Add(str2);
				strs.Clear();
			}

			//余っている配列番号分消す
			res = new string[linesShift.Count][];

			for (int i = 0; i < linesShift.Count; i++)
			{
				string[] str = (string[])linesShift[i];
				int num = 0;

				//空白をなくすためにnullが何個あるか調べる
				for (int j = 0; j < str.Length; j++)
				{
					if (str[j] != null)
					{
						num++;
					}
				}
				res[i] = new string[num];
				for (int j = 0; j < str.Length; j++)
				{
					if (str[j] != null)
					{
						res[i][j] = str[j].Clone() as string;
					}
				}
			}

			return res;
		}

		/******************
		  * 整数を角度を使ってsinを求める
		  * @param angle 角度
		  * @return sin
		  ***************/
		public static int sin(int angle)
		{
			if (angle < 0)
			{
				angle = -angle;
				int num = (angle / 360) + 1;
				angle = (360 * num) - angle;

			}

			int w = angle / 180;
			angle -= w * 180;

			if (90 < angle)
			{
				angle = 90 - (angle - 90);
			}

			if (w % 2 == 0)
			{

				return sin_angle[angle];
			}
			else if (w % 2 == 1)
			{
				return -sin_angle[angle];
			}
			else
			{
				return 0;
			}
		} // sin

		/******************
		  * 整数を角度を使ってcosを求める
		  * @param angle 角度
		  * @return cos
		  ***************/
		public static int cos(int angle)
		{
			angle += 90;

			if (angle < 0)
			{
				angle = -angle;
				int num = (angle / 360) + 1;
				angle = (360 * num) - angle;

			}

			int w = angle / 180;
			angle -= w * 180;

			if (90 < angle)
			{
				angle = 90 - (angle - 90);
			}

			if (w % 2 == 0)
			{

				return sin_angle[angle];
			}
			else if (w % 2 == 1)
			{
				return -sin_angle[angle];
			}
			else
			{
				return 0;
			}
		} // cos

		/** 平方根(整数)を求める */
		public static int sqrt(int c)
		{
			int i, j;
			int Num = 10;

			if (c <= 0)
			{
				return 0;
			}

			i = 0;
			do
			{
				i++;
			} while (i * i < c);

			for (j = 0; j < Num; j++)
			{
				i = (i + c / i) / 2;
			}

			return i;
		} // sqrt

		/**
		 * 数値表示の際にカンマを入れる。
		 * @param value 数値
		 * @return
		 */
		public static string commaSeparate(long value)
		{
			bool isMinus = value < 0;
			if (isMinus)
				value = -value;
			string ans = "" + value;
			string result = "";
			int digits = 0;
			for (int i = ans.Length - 1; 0 <= i; i--)
			{
				if (0 < digits && digits % 3 == 0)
				{
					result = ',' + result;
				}
				result = ans[i] + result;
				digits++;
			}

			if (isMinus)
				result = "-" + result;
			return result;
		}

		/**===================================================================
		 * 感嘆符を何かに置き換える
		 * formのstop前提
		 *===================================================================*/
		public static string replace(string value, string args)
		{
			string[] replaces = split(args, "\t");
			for (int i = 0; i < replaces.Length; ++i)
			{
				value = replace(value, "<" + i + ">", replaces[i]);
			}
			return value;
		}

		/**==================================================================
		  *　指定された部分文字列を指定された文字列に置き換えたものを返す
		  *　Ex
		  *   replace("ABCD","BC","*")
		  *   returns A*D
		  * @param value
		  * @param oldStr 置き換え元の部分文字列
		  * @param newStr 置き換え先の文字列
		  * @return 置き換え後の文字列
		  *==================================================================*/

		public static string replace(string value,
												  string oldStr,
												  string newStr)
		{
			int pos = 0;
			while (true)
			{
				int i = value.IndexOf(oldStr, pos);
				if (i == -1)
					break;
				value = value.Substring(0, i) +
						newStr +
						value.Substring(i + oldStr.Length);
				pos = i + newStr.Length;
			}
			return value;
		} // replace

		/**
		  * 文字列を区切る
		  * @param trim 余分な空白を消す
		  * @param exeludeZeroLength 長さがゼロならばそのデータを消す
		  */
		public static string[] split(string value, string
									  sep)
		{
			return split(value, sep, true, false, false);
		}

		public static string[] split(string value, string
									  sep, bool zeroSkip)
		{
			return split(value, sep, true, zeroSkip, false);
		}

		public static string[] split(string text, string sep,
		   bool trim, bool excludeZeroLength, bool escapes)
		{
			System.Collections.Generic.List<object> list  = new System.Collections.Generic.List<object>();

			int i = 0;
			string buf = string.Empty;
			while (true)
			{
				int j = text.IndexOf(sep, i);
				if (j == -1)
				{
					// sepが見つからない場合は，ここまで．
					buf += text.Substring(i);
				}
				else
				{
					// sepが見つかった場合
					if (escapes)
					{
						// エスケープ文字\のチェック
						bool ok = true;
						for (int n = j - 1; i <= n; n--)
						{
							if (text[n] == '\\')
							{
								ok = !ok;
							}
							else
							{
								break;
							}
						}
						if (!ok)
						{
							// sepがエスケープされていた場合
							buf = buf + text.Substring(i, j - 1 - i) + sep;
							// escot文字の分を削除する必要がある。
							// ：ように文字コードがぶれるので\を含めて
							//   削除するらしい。
							i = j + sep.Length;
							continue;
						}
					}
					buf += text.Substring(i, j - i);
					i = j + sep.Length;
				}

				if (escapes)
				{
					// エスケープを実施する場合
					// \t -> tab
					// \n -> newline
					// \\ -> \
					buf = escape(buf);
				}

				if (trim)
				{
					// 両端の空白を削除する場合
					buf = buf.Trim();
				}

				if (!excludeZeroLength || 0 < buf.Length)
				{
					// 結果格納処理
					list.Add(buf);
				}
				buf = string.Empty;
				if (j == -1)
				{
					// 最後
					break;
				}
			}

			string[] strs = new string[list.Count];

			for (int n = 0; n < strs.Length; ++n)
			{
				strs[n] = (string)list[n];
			}

			return strs;
		} // split

		/** \tや\n，\\のエスケープ文字を処理する関数
		 * \t -> tab
		 * \n -> newline
		 * \\ -> \
		 **/
		public static string escape(string text)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			int i = 0;
			while (i < text.Length)
			{
				int j = text.IndexOf( (char)0x5C /*'\\'*/, i);
				if (j == -1)
				{
					sb.Append(text.Substring(i));
					break;
				}
				sb.Append(text.Substring(i, j - i));
				if (j + 1 < text.Length)
				{
					char ch = text[j + 1];
					if (ch == (char)0x5C /*'\\'*/)
					{
						sb.Append((char)0x5C /*'\\'*/);
					}
					else if (ch == 't')
					{
						sb.Append('\t');
					}
					else if (ch == 'n')
					{
						sb.Append('\n');
					}
				}
				i = j + 2;
			}
			return sb.ToString();
		} // escape

		/**
		  * 配列を二次元配列部分(int配列は必ず)の指定した要素の大きさを基準に
		  * 左右に入れ替える
		  *  aData = < 0,2 > <1,6>  < 0,2 > <1,6>
		  *        < 2,6 > <2,6> ->< 2,6 > <2,6>
		  *        < 1,8 > <1,7>  < 1,8 > <1,7>
		  *  整理します
		  * @param data int型二次元配列を指定(forループ作らないと
		  *             わかんねーじゃん)
		  * @param target int配列を指定したのものから何番目を比較するのか？
		  * @param upOrDown 入れ換え時に大きい順に並べるか?
		  */

		public static int[][] qSort(int[][] data, int target,
							  bool upOrDown)
		{

			int[][] orderData = null;
			quickSort(data, 0, data.Length - 1, target);

			if (!upOrDown)
			{
				orderData = new int[data.Length][];
				for (int i = 0; i < orderData.Length; i++)
				{
					orderData[i] = data[orderData.Length - i - 1];
				}
			}
			else
			{
				orderData = data;
			}

			return orderData;
		} // qSort

		private static int pivot(int[][] a, int i, int j, int target)
		{
			int k = i + 1;
			while (k <= j && a[i][target] ==
				a[k][target])k++;
			if (k > j)return -1;
			if (a[i][target] >=
				a[k][target])
			{
				return i;
			}
			else
			{
				return k;
			}
		}

		private static int partition(int[][] a, int i, int j, int x, int target)
		{
			int L = i;
			int R = j;
			while (L <= R)
			{
				while (L <= j && a[L][target] < x)L++;
				while (R >= i && a[R][target] >= x)R--;
				if (L > R)
					break;
				int[] Tmp = a[L];
				a[L] = a[R];
				a[R] = Tmp;
			}
			return L;
		}

		private static void quickSort(int[][] a, int i,
									  int j, int target)
		{
			if (i == j) return;
			int p = pivot(a, i, j, target);
			if (p != -1)
			{
				int k = partition(a, i, j, a[p][target],
					target);
				quickSort(a, i, k - 1, target);
				quickSort(a, k, j, target);
			}
		}

		public int[] getRangeRandArray(int range1, int range2)
		{
			if (range1 == range2)
			{
				return null;
			}

			// 配列数算出
			int no = range1;
			int no2 = range2;
			if (no < 0)
			{
				no *= -1;
			}

			if (no2 < 0)
			{
				no2 *= -1;
			}
			int n = no + no2;

			if ((0 < range1 && 0 < range2) || (range1 < 0 && range2 < 0))
			{
				if (no < no2)
				{
					n = no2 - no;
				}
				else
				{
					n = no - no2;
				}
			}
			int[] data = new int[n + 1];
			int[] data2 = new int[n + 1];
			int defNum = 0;

			if (range1 < range2)
			{
				defNum = range1 - 1;
			}
			else
			{
				defNum = range2 - 1;
			}

			int num = 0;
			if (range1 < range2)
			{
				for (int i = range1; i <= range2; i++)
				{
					data[num] = i;
					num++;
				}
			}
			else
			{
				for (int i = range2; i <= range1; i++)
				{
					data[num] = i;
					num++;
				}
			}

			num = 0;
			if (range1 < range2)
			{
				if (0 < range2)
				{
					range2++;
				}
			}
			if (range2 < range1)
			{
				if (0 < range1)
				{
					range1++;
				}
			}

			while (true)
			{
				int randomNum = getRand(range1, range2);
				int index = 0;

				for (int i = 0; i < data.Length; ++i)
				{
					if (randomNum == data[i])
					{
						index = i;
						break;
					}
				}
				if (data[index] != defNum)
				{
					data2[num] = data[index];
					data[index] = defNum;
					num++;
				}

				if (data.Length <= num)
				{
					break;
				}
			}

			return data2;
		} // getRangeRandArray

		private surface.SurfaceManagerBase surfaceManager_ = null;

		public void setSurfaceManager(surface.SurfaceManagerBase surfaceManager)
		{
			surfaceManager_ = surfaceManager;
		} // setSurfaceManager

		public mySystem.surface.SurfaceManagerBase getSurfaceManager()
		{
			return surfaceManager_;
		} // getSurfaceManager

		public int getWidth2()
		{
			IApplication app = IApplication.getCurrentApp();

			return app.getWidth();
		} // getWidth2

		public int getHeight2()
		{
			IApplication app = IApplication.getCurrentApp();

			return app.getHeight();
		} // getHeight2

		public static void vibrator(bool on)
		{
		} // vibrator

		public static void backLight(bool on)
		{
		} // backLight

		/** ブラウザ起動 */
		public static bool openBrowser(string url)
		{
			try
			{
				IApplication app = IApplication.getCurrentApp();

				UnityEngine.Application.OpenURL(url);

				return true;
			}
			catch (Exception ex)
			{
				if (mySystem.common.Config.PRINT)
				{
					mySystem.util.Log.println("浏览器启动失败" + url);
				}
			} // try ～ catch
			return false;
		} // openBrowser

		/** ソフトウェアキーラベルを更新する。 */
		public void updateSoftLabel()
		{
			return;
		} // updateSoftLabel

		public Graphics beginPaint()
		{
			return beginPaint(graphics_);
		} // beginPaint

		public Graphics beginPaint(Graphics g)
		{
			if (g == null)
			{
				if (graphics_ != null)
				{
					// 描画処理中なので、この呼び出しはできない
					return null;
				}

				if (graphics_ == null)
				{
					graphics_ = getGraphics();
				}
				g = graphics_;
			}
			return g;
		} // beginPaint

		public void endPaint()
		{
			endPaint(graphics_);
		} // endPaint

		public void endPaint(Graphics g)
		{
		} // endPaint

		public string imeOnBlock(string text, int displayMode, int inputMode)
		{
			bririlin.unity.ui.IApplication app = bririlin.unity.ui.IApplication.getCurrentApp();
			return imeText_;
		} // imeOnBlock

		public void drawTextButton(Graphics g,
								   string text,
								   int x, int y, int w, int h,
								   int rectColor,
								   int fillColor,
								   int textColor,
								   int key)
		{
			drawBoxText(g, text, x, y, w, h, rectColor, fillColor, textColor);

			appli.surface.GameView.addTouch(g, 4,
								   x+drawOffsetPos_x,
								   y+drawOffsetPos_y,
								   w, h,
								   65536 | key,
								   mySystem.surface.TouchOption.create().
																margin(20,20,20,10));
		} // drawTextButton

		public void drawBoxText(Graphics g,
						   string text,
						   int x, int y, int w, int h,
						   int rectColor,
						   int fillColor,
						   int textColor)
		{
			drawBox(g, x, y, w, h, rectColor, fillColor);
			setColor(g,textColor);
			drawStringAnchor(g, text,
							 x+w/2, y+h/2-fontOffset_,
							 Graphics.ANCHOR_CENTER|Graphics.ANCHOR_MIDDLE);
		} // drawBoxText

		public void drawBox(Graphics g,
						   int x, int y, int w, int h,
						   int rectColor,
						   int fillColor)
		{
			setColor(g,rectColor);
			drawRect(g,x, y, w ,h);
			setColor(g,fillColor);
			fillRect(g,x+1,y+1,w-2,h-2);
		}
	}
}
