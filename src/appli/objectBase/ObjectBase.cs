using appli.resource;
using mySystem.lib.counter;
using mySystem.lib.geom;
using mySystem.lib.graphics;
using mySystem.ui;

namespace appli.objectBase
{
	/// <summary>
	/// A small animated object on the map or in a window: the steward's bottom balloon, a moving
	/// balloon icon, a building worker, a bait splash or a fan "+1".
	/// </summary>
	public class ObjectBase
	{
		public static readonly int OBJ_TYPE_NONE = 0;
		public static readonly int OBJ_TYPE_COL_ICON_ANIME = 1;
		public static readonly int OBJ_TYPE_BOTTOM_INFO_WINDO_2 = 2;
		public static readonly int OBJ_TYPE_SPLASH = 3;
		public static readonly int OBJ_TYPE_PLAYER_CHAR = 4;

		// What a steward balloon is about. OTHERS and CARD_BIRTH go away by themselves; the
		// others stay until the mode that asked for them deletes them.
		public static readonly int HITUJI_TALK_TYPE_OTHERS = 0;
		public static readonly int HITUJI_TALK_TYPE_USE_CARD = 1;
		public static readonly int HITUJI_TALK_TYPE_WORK = 2;
		public static readonly int HITUJI_TALK_TYPE_SELECT_PLACE = 3;
		public static readonly int HITUJI_TALK_TYPE_CARD_BIRTH = 4;

		public static readonly int WORKER_WORK_HAMMER = 0;

		// frames a self-closing steward balloon stays up
		private static readonly int BOTTOM_WINDOW_TIME = 60;
		private static readonly int BOTTOM_WINDOW_H = 30;
		// frames a fan "+1" rises before its exp counts
		private static readonly int FUN_ADD_TIME = 30;
		private static readonly int SPLASH_FRAMES = 4;
		private static readonly int SPLASH_WAIT = 3;

		/// <summary>
		/// Where and how the object is drawn: a sprite plus its shown flag and animation.
		/// </summary>
		public class DrawInfo : MySprite
		{
			public bool drawFlag;
			public int animeState;

			public DrawInfo() : base(0, 0, 0, 0, 0, 0, 0)
			{
			}
		}

		public int objType;
		public DrawInfo drawInfo = new DrawInfo();
		// counts the frames of the running animation
		public Counter animeCount = new Counter(1);
		private int animeWait_ = 1;
		private bool animeLoop_;

		// steward balloon
		public int hitujiTalkType;
		public MyString bottomWindowInfoMyStr;
		private int bottomWindowCount_;

		// moving balloon icon
		public bool moveIconDrawFlag;
		public int moveIconDelayFrame_;
		public int moveIconWaitTime;
		public int moveIconDivRate_;
		private int moveIconCount_;

		// thrown bait
		public int flyingCount;
		public bool splashFlag;

		// fan "+1"
		public int funHumanType_;
		public int funHumanSex_;
		private int funAddCount_;

		// building worker
		public Vector2D workerArrayPos = new Vector2D();
		public int workerWorkType;

		public ObjectBase(int objType)
		{
			this.objType = objType;
			drawInfo.drawFlag = true;
		}

		/// <summary>
		/// Steps the animation and returns true once a non-looping one has shown its last frame.
		/// Changing the animation restarts it.
		/// </summary>
		public bool playAnime(MySprite[][][] anime, int id, int wait, bool loop)
		{
			if (drawInfo.animeState != id)
			{
				drawInfo.animeState = id;
				animeCount.reset();
			}
			animeWait_ = wait < 1 ? 1 : wait;
			animeLoop_ = loop;
			animeCount.count();
			if (loop)
			{
				return false;
			}
			return anime[id].Length * animeWait_ <= animeCount.getPassCount();
		}

		public bool playAnime(MySprite[][][] anime, int id)
		{
			return playAnime(anime, id, 3, false);
		}

		private int getAnimeFrame(int frames)
		{
			int frame = animeCount.getPassCount() / animeWait_;
			if (animeLoop_)
			{
				return frame % frames;
			}
			return frame < frames ? frame : frames - 1;
		}

		/// <summary>
		/// Draws the current frame of anime (one animation: frames of sprite parts) at x, y.
		/// </summary>
		public void drawAnime(Graphics g, Image[] imgs, MySprite[][] anime, int x, int y)
		{
			MyCanvas gc = MyCanvas.getInstance();
			MySprite[] parts = anime[getAnimeFrame(anime.Length)];
			for (int i = 0; i < parts.Length; i++)
			{
				gc.drawImage(g, imgs[parts[i].imageID], parts[i], x, y);
			}
		}

		public void drawAnime(Graphics g, Image[] imgs, MySprite[][] anime)
		{
			drawAnime(g, imgs, anime, drawInfo.x, drawInfo.y);
		}

		/// <summary>
		/// Counts the steward balloon's time; true when it should be removed.
		/// </summary>
		public bool proBottomWindow()
		{
			bottomWindowCount_++;
			if (hitujiTalkType != HITUJI_TALK_TYPE_OTHERS && hitujiTalkType != HITUJI_TALK_TYPE_CARD_BIRTH)
			{
				return false;
			}
			return BOTTOM_WINDOW_TIME <= bottomWindowCount_;
		}

		/// <summary>
		/// Draws the steward balloon above bottomY: it slides up, then shows the face and text.
		/// </summary>
		public void drawBottomWindow(Graphics g, int bottomY)
		{
			MyCanvas gc = MyCanvas.getInstance();
			AppData ap = AppData.getInstance();
			int slide = bottomWindowCount_ * 6;
			if (BOTTOM_WINDOW_H < slide)
			{
				slide = BOTTOM_WINDOW_H;
			}
			int y = bottomY - slide;
			gc.setColor(g, 255, 255, 255);
			gc.fillRect(g, 2, y, 236, BOTTOM_WINDOW_H);
			gc.setColor(g, 60, 100, 200);
			gc.drawRect(g, 2, y, 235, BOTTOM_WINDOW_H - 1);
			gc.drawImage(g, ap.getCommonImg(AppData.COMMON_IMG_COMMON), 6, y + 5, 119, 0, 14, 20);
			gc.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
			if (bottomWindowInfoMyStr != null)
			{
				string[] lines = bottomWindowInfoMyStr.getPage(0);
				for (int i = 0; i < lines.Length && i < 2; i++)
				{
					gc.drawString(g, lines[i], 26, y + 13 + i * 13);
				}
			}
		}

		/// <summary>
		/// A balloon icon waits moveIconDelayFrame_ frames bobbing, waits moveIconWaitTime more,
		/// then rises over moveIconDivRate_ frames. True when it has gone.
		/// </summary>
		public bool moveIconPro()
		{
			if (!moveIconDrawFlag)
			{
				return false;
			}
			moveIconCount_++;
			if (moveIconCount_ <= moveIconDelayFrame_ + moveIconWaitTime)
			{
				return false;
			}
			int div = moveIconDivRate_ < 1 ? 1 : moveIconDivRate_;
			drawInfo.y -= 2;
			return moveIconDelayFrame_ + moveIconWaitTime + div <= moveIconCount_;
		}

		public void drawIcon(Graphics g)
		{
			if (!moveIconDrawFlag)
			{
				return;
			}
			int[] bob = { 0, 1, 2, 2, 3, 2, 2, 1 };
			int y = drawInfo.y + bob[moveIconCount_ / 2 % bob.Length];
			MyCanvas.getInstance().drawImage(g, AppData.getInstance().getCommonImg(AppData.COMMON_IMG_BALLOON), drawInfo.x, y, 0, 40, 50, 20);
		}

		/// <summary>
		/// Starts a splash on the water at x (4096 units).
		/// </summary>
		public void initSplash(int x4096)
		{
			drawInfo.x = x4096 / 4096 - 8;
			drawInfo.y = -8;
			drawInfo.imageID = AppData.COMMON_IMG_HARVEST_ICON;
			drawInfo.u = 0;
			drawInfo.v = 80;
			drawInfo.w = 16;
			drawInfo.h = 16;
			animeCount.reset();
		}

		/// <summary>
		/// Steps the splash frames; true when it has played out.
		/// </summary>
		public bool splashPro()
		{
			animeCount.count();
			int frame = animeCount.getPassCount() / SPLASH_WAIT;
			if (SPLASH_FRAMES <= frame)
			{
				return true;
			}
			drawInfo.u = frame * 16;
			return false;
		}

		/// <summary>
		/// The fan "+1" rises over the fan bar; when it is done the visit counts as one exp for its
		/// fan group and sex. True when done.
		/// </summary>
		public bool funAddProcess(FieldMapManager fmm)
		{
			funAddCount_++;
			if (funAddCount_ < FUN_ADD_TIME)
			{
				return false;
			}
			fmm.funExpList[funHumanType_][funHumanSex_] += 1;
			return true;
		}

		public void drawFunAddNum(Graphics g)
		{
			MyCanvas gc = MyCanvas.getInstance();
			appli.surface.GameView view = appli.surface.GameView.getInstance();
			int barY = view.getGameHeight() - view.getSideSoftHeight() - 33;
			int x = 18 + 59 * funHumanType_ + 20 * funHumanSex_;
			int y = barY + 2 - funAddCount_ / 3;
			gc.setColor(g, 255, 120, 0);
			gc.drawString(g, "+1", x, y);
		}

		/// <summary>
		/// A worker hammers on its chip; true on each finished swing, so the map can check whether
		/// the build is done.
		/// </summary>
		public bool workerProcess(FieldMapManager fmm)
		{
			appli.script.MapChip2 chip = fmm.getMapChip(workerArrayPos.x, workerArrayPos.y);
			drawInfo.x = chip.pos.x + appli.script.MapChip2.CHIP_SIZE_W / 2 - 16;
			drawInfo.y = chip.pos.y - 8;
			int anime = AppData.WORKER_ANIME_LEFT_HUMMER;
			return playAnime(AppData.workerAnime, anime, 6, false) && restartAnime();
		}

		private bool restartAnime()
		{
			animeCount.reset();
			return true;
		}

		public void drawWoker(Graphics g)
		{
			drawAnime(g, AppData.getInstance().getCommonImg(), AppData.workerAnime[drawInfo.animeState]);
		}
	}
}
