using System.Collections.Generic;
using appli.obj;
using appli.objectBase;
using appli.script;
using mySystem.ui;

namespace appli.resource
{
	/// <summary>
	/// The fishing scene of a fishing area. The player casts (the rod sets the distance), waits
	/// for a bite (the lure shortens the wait), strikes when the float dips, then reels the fish
	/// in by pressing select while the line tension stays under what the line holds (the reel
	/// sets how far each press winds). A caught fish goes into the picture book and the history
	/// and is sold at once.
	/// </summary>
	public class FishAreaManager
	{
		private static readonly int STATE_THROW_WAIT = 0;
		private static readonly int STATE_THROW = 1;
		private static readonly int STATE_WAIT = 2;
		private static readonly int STATE_HIT = 3;
		private static readonly int STATE_PULL = 4;
		private static readonly int STATE_RESULT = 5;
		private static readonly int STATE_MISS = 6;

		// frames to strike after a bite
		private static readonly int HIT_TIME = 20;
		private static readonly int TENSION_MAX = 100;
		private static readonly int MESSAGE_TIME = 40;

		public ObjectBase fishPlayer_;

		private string name_;
		private MapChip2 chip_;
		private int state_;
		private int count_;
		// float distance, in 0.1 m
		private int distance_;
		private int tension_;
		private Fish catch_;
		private string message_;

		public FishAreaManager(string name)
		{
			name_ = name;
			fishPlayer_ = new ObjectBase(ObjectBase.OBJ_TYPE_PLAYER_CHAR);
			// relative to the water's edge; the bait scene of the map draws it at this place too
			fishPlayer_.drawInfo.x = -56;
			fishPlayer_.drawInfo.y = -44;
		}

		/// <summary>
		/// Casting distance, in 0.1 m, of a rod with the given power.
		/// </summary>
		public static int getFlyingLength(int power)
		{
			return 50 + power * 3 / 2;
		}

		public void init(MapChip2 chip)
		{
			chip_ = chip;
			AppData.getInstance().player.reflectionItemPow();
			state_ = STATE_THROW_WAIT;
			fishPlayer_.drawInfo.animeState = AppData.PLAYER_ANIME_ID_THROW_WAIT;
		}

		private int pow(int type)
		{
			return AppData.getInstance().player.itemPow_[type];
		}

		/// <summary>
		/// Returns true when the player leaves the fishing area.
		/// </summary>
		public bool process()
		{
			AppData ap = AppData.getInstance();
			MyCanvas gc = MyCanvas.getInstance();
			count_++;
			if (state_ == STATE_THROW_WAIT)
			{
				gc.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
				fishPlayer_.playAnime(AppData.fishManAnime, AppData.PLAYER_ANIME_ID_THROW_WAIT, 8, true);
				if (gc.getKeyD(MyCanvas.KEY_SOFT_2))
				{
					gc.setSoftLabel(string.Empty, string.Empty);
					return true;
				}
				if (gc.getKeyD(MyCanvas.KEY_SELECT))
				{
					setState(STATE_THROW);
				}
			}
			else if (state_ == STATE_THROW)
			{
				if (fishPlayer_.playAnime(AppData.fishManAnime, AppData.PLAYER_ANIME_ID_THROW, 4, false))
				{
					distance_ = getFlyingLength(pow(Item.TYPE_ROD));
					setState(STATE_WAIT);
					count_ = -(gc.getRandInt(90) + 30) * 100 / (100 + pow(Item.TYPE_LURE));
				}
			}
			else if (state_ == STATE_WAIT)
			{
				fishPlayer_.playAnime(AppData.fishManAnime, AppData.PLAYER_ANIME_ID_NORMAL_WAIT, 8, true);
				if (gc.getKeyD(MyCanvas.KEY_SOFT_2))
				{
					setState(STATE_THROW_WAIT);
				}
				else if (0 <= count_)
				{
					int id = pickFish(gc);
					if (id < 0)
					{
						message_ = ext.util.Lib.LT("没有鱼上钩……");
						setState(STATE_MISS);
					}
					else
					{
						catch_ = ap.defFishData[id].getCopy();
						catch_.fishState[Fish.STATE_ID] = id;
						setState(STATE_HIT);
					}
				}
			}
			else if (state_ == STATE_HIT)
			{
				fishPlayer_.playAnime(AppData.fishManAnime, AppData.PLAYER_ANIME_ID_FISH_WAIT, 3, true);
				if (gc.getKeyD(MyCanvas.KEY_SELECT))
				{
					FishSizeList size = ap.sizeList[catch_.sizeCategory];
					int cm = size.minSize + gc.getRandInt(size.maxSize - size.minSize + 1);
					catch_.fishState[Fish.STATE_SIZE] = cm;
					catch_.fishState[Fish.STATE_PRICE] = (long)cm * size.price;
					catch_.fishState[Fish.STATE_LIVING_AREA] = chip_.fishingAreaType < 0 ? 0 : chip_.fishingAreaType;
					tension_ = 0;
					setState(STATE_PULL);
				}
				else if (HIT_TIME < count_)
				{
					message_ = ext.util.Lib.LT("鱼跑掉了……");
					setState(STATE_MISS);
				}
			}
			else if (state_ == STATE_PULL)
			{
				fishPlayer_.playAnime(AppData.fishManAnime, AppData.PLAYER_ANIME_ID_FISH_PULL, 3, true);
				int fishPower = (int)catch_.fishState[Fish.STATE_SIZE] / 10 + 1;
				distance_ += fishPower / 3;
				tension_ -= 2 + pow(Item.TYPE_LINE) / 100;
				if (tension_ < 0)
				{
					tension_ = 0;
				}
				if (gc.getKeyD(MyCanvas.KEY_SELECT))
				{
					distance_ -= 5 + pow(Item.TYPE_REEL) / 10;
					tension_ += fishPower;
				}
				if (TENSION_MAX < tension_)
				{
					message_ = ext.util.Lib.LT("线断了……");
					setState(STATE_MISS);
				}
				else if (distance_ <= 0)
				{
					distance_ = 0;
					landFish(ap);
					setState(STATE_RESULT);
				}
			}
			else if (state_ == STATE_RESULT)
			{
				fishPlayer_.playAnime(AppData.fishManAnime, AppData.PLAYER_ANIME_ID_FISHING_RESULT, 8, true);
				if (MESSAGE_TIME < count_ && gc.getKeyD(MyCanvas.KEY_SELECT))
				{
					catch_ = null;
					setState(STATE_THROW_WAIT);
				}
			}
			else if (state_ == STATE_MISS)
			{
				fishPlayer_.playAnime(AppData.fishManAnime, AppData.PLAYER_ANIME_ID_NORMAL_WAIT, 8, true);
				if (MESSAGE_TIME < count_ || gc.getKeyD(MyCanvas.KEY_SELECT))
				{
					catch_ = null;
					setState(STATE_THROW_WAIT);
				}
			}
			return false;
		}

		private void setState(int state)
		{
			state_ = state;
			count_ = 0;
		}

		/// <summary>
		/// Picks the biting fish among those released into the area, weighted by how many there
		/// are and by the fish's addRate. -1 when the area is empty.
		/// </summary>
		private int pickFish(MyCanvas gc)
		{
			AppData ap = AppData.getInstance();
			int total = 0;
			for (int i = 0; i < chip_.setFishInfo.Count; i++)
			{
				int[] info = (int[])chip_.setFishInfo[i];
				total += info[MapChip2.SET_FISH_INFO_FISH_NUM] * ap.defFishData[info[MapChip2.SET_FISH_INFO_FISH_ID]].addRate;
			}
			if (total <= 0)
			{
				return -1;
			}
			int r = gc.getRandInt(total);
			for (int i = 0; i < chip_.setFishInfo.Count; i++)
			{
				int[] info = (int[])chip_.setFishInfo[i];
				r -= info[MapChip2.SET_FISH_INFO_FISH_NUM] * ap.defFishData[info[MapChip2.SET_FISH_INFO_FISH_ID]].addRate;
				if (r < 0)
				{
					return info[MapChip2.SET_FISH_INFO_FISH_ID];
				}
			}
			return -1;
		}

		/// <summary>
		/// Records the catch, sells it and gives each equipped item one exp.
		/// </summary>
		private void landFish(AppData ap)
		{
			Player player = ap.player;
			int id = (int)catch_.fishState[Fish.STATE_ID];
			int size = (int)catch_.fishState[Fish.STATE_SIZE];
			player.fishPictureBook[id][Player.FISHING_NUM]++;
			if (player.fishPictureBook[id][Player.FISHING_MAX_SIZE] < size)
			{
				player.fishPictureBook[id][Player.FISHING_MAX_SIZE] = size;
			}
			for (int i = player.fishHistory.Length - 1; 0 < i; i--)
			{
				player.fishHistory[i] = player.fishHistory[i - 1];
			}
			player.fishHistory[0] = catch_;
			int price = (int)catch_.fishState[Fish.STATE_PRICE];
			player.addMoney(price);
			player.moneyTableAdd[Player.TABLE_AOTHR][Player.TABLE_MONEY_IN] += price;
			for (int type = 0; type < Item.TYPE_ALL_NUM; type++)
			{
				player.itemList[type][player.stateList[type]][Item.EXP] += 1;
			}
			player.reflectionItemPow();
		}

		public void draw(Graphics g)
		{
			AppData ap = AppData.getInstance();
			MyCanvas gc = MyCanvas.getInstance();
			int area = chip_.fishingAreaType < 0 ? 0 : chip_.fishingAreaType;
			gc.drawImage(g, ap.getFishingAreaImg(area), 0, FieldMapManager.VIEW_Y);
			gc.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
			gc.drawString(g, name_, 8, FieldMapManager.VIEW_Y + 16);

			// the water's edge on screen
			int baseX = 70;
			int baseY = 150;
			fishPlayer_.drawAnime(g, ap.getCommonImg(), AppData.fishManAnime[fishPlayer_.drawInfo.animeState], baseX + fishPlayer_.drawInfo.x, baseY + fishPlayer_.drawInfo.y);

			if (state_ == STATE_WAIT || state_ == STATE_HIT || state_ == STATE_PULL)
			{
				// the float, further right the further out
				int fx = baseX + distance_ / 2;
				int fy = baseY + (state_ == STATE_HIT ? 3 : 0);
				gc.setColor(g, 230, 40, 40);
				gc.fillRect(g, fx, fy, 4, 4);
				gc.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
				gc.drawString(g, distance_ / 10 + "." + distance_ % 10 + "m", 170, FieldMapManager.VIEW_Y + 16);
			}
			if (state_ == STATE_HIT)
			{
				gc.setColor(g, 230, 40, 40);
				gc.drawString(g, "!", 40, 110);
			}
			if (state_ == STATE_PULL)
			{
				gc.setColor(g, 255, 255, 255);
				gc.fillRect(g, 20, 200, 200, 6);
				gc.setColor(g, 230, 40, 40);
				gc.fillRect(g, 20, 200, 200 * tension_ / TENSION_MAX, 6);
			}
			if (state_ == STATE_RESULT && catch_ != null)
			{
				int[] pos = AppData.drawWindow(g, -1, catch_.name, 160, 70);
				gc.setOffsetPos(pos[0], pos[1]);
				gc.drawImage(g, ap.getCommonImg(AppData.COMMON_IMG_FISH_ICON), 12, 34, catch_.sizeCategory * 16, 0, 16, 16);
				gc.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
				gc.drawString(g, catch_.fishState[Fish.STATE_SIZE] + "cm", 40, 46);
				gc.drawString(g, EventWindow.YEN(catch_.fishState[Fish.STATE_PRICE]), 40, 62);
				gc.setOffsetPos(0, 0);
			}
			if (state_ == STATE_MISS && message_ != null)
			{
				gc.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
				gc.drawString(g, message_, 60, 110);
			}
		}
	}
}
