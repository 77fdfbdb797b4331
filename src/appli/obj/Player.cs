using System;
using appli.resource;
using appli.script;
using mySystem.io;
using mySystem.ui;
using mySystem.util;

namespace appli.obj
{
	/// <summary>
	/// The park owner's state: stocks, cards, the week clock, the money tables and every
	/// progress list. Money and the stock limits live in AppData.save_ (the slot list reads them
	/// from there); everything else is written by savePlayerData.
	/// </summary>
	public class Player
	{
		// Stock limits never go below these; they are also the new-game limits.
		public static readonly int FOOD_STOCK_SIZE_MIN = 100;
		public static readonly int WORK_STOCK_SIZE_MIN = 100;
		public static readonly int CARD_STOCK_SIZE_MIN = 30;
		public static readonly long MONEY_STOCK_SIZE_MIN = 1000000L;
		// The stock limits can grow up to these.
		private static readonly int STOCK_SIZE_MAX = 999;
		private static readonly long MONEY_STOCK_SIZE_MAX = 999999999L;

		// stateList: slots 0..Item.TYPE_ALL_NUM-1 hold the equipped item of each type.
		public static readonly int STATE_DAY = Item.TYPE_ALL_NUM;		// weeks since the start
		public static readonly int STATE_HOUR = STATE_DAY + 1;			// ticks into the week
		public static readonly int STATE_GUEST_YEAR = STATE_HOUR + 1;
		public static readonly int STATE_SHOP_COME_TIME = STATE_GUEST_YEAR + 1;
		public static readonly int STATE_HARVEST_UP_TIME = STATE_SHOP_COME_TIME + 1;	// weeks left
		public static readonly int STATE_TOUR_OPEN = STATE_HARVEST_UP_TIME + 1;
		public static readonly int STATE_TOUR_WAIT = STATE_TOUR_OPEN + 1;
		public static readonly int STATE_CUSTOM_OFFICE = STATE_TOUR_WAIT + 1;	// office slots / level
		public static readonly int STATE_PANEL_CONNECT_ALL_NUM = STATE_CUSTOM_OFFICE + 1;	// next connectID
		public static readonly int STATE_FISH_TYPE_ALL_NUM = STATE_PANEL_CONNECT_ALL_NUM + 1;
		public static readonly int STATE_OPEN_FISHING_AREA = STATE_FISH_TYPE_ALL_NUM + 1;
		public static readonly int STATE_PRESENT_OPEN_PRICE = STATE_OPEN_FISHING_AREA + 1;
		private static readonly int STATE_ALL_NUM = STATE_PRESENT_OPEN_PRICE + 1;

		// moneyTable[period][row][in/out]
		public static readonly int TABLE_TIME_WEEK = 0;
		public static readonly int TABLE_TIME_MONTH = 1;
		public static readonly int TABLE_TIME_YEAR = 2;
		// Money rows come first; the monthly balance sums the rows below TABLE_GUEST.
		public static readonly int TABLE_WORK = 0;
		public static readonly int TABLE_TOUR = 1;
		public static readonly int TABLE_INFO_OFFICE = 2;
		public static readonly int TABLE_HOTEL = 3;
		public static readonly int TABLE_RESEACH = 4;
		public static readonly int TABLE_AOTHR = 5;
		public static readonly int TABLE_GUEST = 6;
		public static readonly int TABLE_FOOD = 7;
		public static readonly int TABLE_WORK_POINT = 8;
		private static readonly int TABLE_ALL_NUM = 9;
		public static readonly int TABLE_MONEY_IN = 0;
		public static readonly int TABLE_MONEY_OUT = 1;

		// fishPictureBook[fish][...]
		public static readonly int FISHING_NUM = 0;
		public static readonly int FISHING_MAX_SIZE = 1;
		public static readonly int FISHING_NEW_ICON = 2;

		public static readonly int RANKING_TYPE_FISH = 0;
		public static readonly int RANKING_TYPE_POPULAR = 1;
		public static readonly int RANKING_TYPE_NATURE = 2;
		// Rival areas in the rankings (EventWindow's area names).
		private static readonly int RANKING_AREA_NUM = 7;

		private static readonly int FISH_HISTORY_NUM = 10;

		public string playerName = "";
		public int[] stateList;
		public int[][][] moneyTable;
		public int[][] moneyTableAdd;

		private int foodNum_;
		private int workPoint_;

		// cards
		public int cardListSize_;
		public int useCardTypeFocus_ = -1;
		public bool giveUpCard_;
		private int[] cardNum_ = new int[0];
		private bool[] cardFind_ = new bool[0];

		// fishing
		public Item[][] fishingItemList;
		public int[][][] itemList;
		public int[] itemPow_ = new int[0];
		public int[][] fishPictureBook;
		public int[] addFishInfo;
		public Fish[] fishHistory;

		// progress
		public int[][] harvestList;
		public int[][] openResearch;
		public int[] openWorkType;
		public int[] openService;
		public int[] openDish;
		public int[] openTourList;
		public int[] openPanel;
		public int[] openTitle;
		public int[] getTitleList;
		public int getTitleFocus;
		public long getTitleTermMoney;
		public int getTitleTermGuest;

		// rankings
		public int[][] getRankList;
		public int[][] rankinList;
		public int[] rankingNum;

		public Player()
		{
			init();
		}

		/// <summary>Resets the state that does not come from the script tables.</summary>
		public void init()
		{
			stateList = new int[STATE_ALL_NUM];
			stateList[STATE_SHOP_COME_TIME] = AppData.ERR_NUM;
			stateList[STATE_TOUR_OPEN] = AppData.NO;
			stateList[STATE_CUSTOM_OFFICE] = 2;
			stateList[STATE_OPEN_FISHING_AREA] = AppData.NO;
			stateList[STATE_PRESENT_OPEN_PRICE] = 2000;

			moneyTable = new int[3][][];
			for (int i = 0; i < moneyTable.Length; i++)
			{
				moneyTable[i] = newTable();
			}
			moneyTableAdd = newTable();

			foodNum_ = 0;
			workPoint_ = 0;
			useCardTypeFocus_ = AppData.ERR_NUM;
			giveUpCard_ = false;
			fishHistory = new Fish[FISH_HISTORY_NUM];

			rankingNum = new int[] { AppData.ERR_NUM, AppData.ERR_NUM, AppData.ERR_NUM };
			rankinList = new int[3][];
			for (int i = 0; i < rankinList.Length; i++)
			{
				rankinList[i] = new int[RANKING_AREA_NUM];
				for (int j = 0; j < rankinList[i].Length; j++)
				{
					rankinList[i][j] = j;
				}
			}
		}

		private static int[][] newTable()
		{
			int[][] table = new int[TABLE_ALL_NUM][];
			for (int i = 0; i < table.Length; i++)
			{
				table[i] = new int[2];
			}
			return table;
		}

		private static Property save()
		{
			return AppData.getInstance().save_;
		}

		/// <summary>Week of the month, 1 to 4.</summary>
		public int getWeek()
		{
			return stateList[STATE_DAY] % 4 + 1;
		}

		// ---- money (kept in save_.lngs[SAVEL_MONEY]) ----
		public long getMoney()
		{
			return save().lngs[AppData.SAVEL_MONEY];
		}

		public void addMoney(int num)
		{
			long money = save().lngs[AppData.SAVEL_MONEY] + num;
			if (save().lngs[AppData.SAVEL_MONEY_STOCK_MAX] < money)
			{
				money = save().lngs[AppData.SAVEL_MONEY_STOCK_MAX];
			}
			save().lngs[AppData.SAVEL_MONEY] = money;
		}

		// Costs may take the money below zero.
		public void subMoney(int num)
		{
			save().lngs[AppData.SAVEL_MONEY] -= num;
		}

		public void addMoneySize(int num)
		{
			long size = save().lngs[AppData.SAVEL_MONEY_STOCK_MAX] + num;
			if (MONEY_STOCK_SIZE_MAX < size)
			{
				size = MONEY_STOCK_SIZE_MAX;
			}
			save().lngs[AppData.SAVEL_MONEY_STOCK_MAX] = size;
		}

		// ---- food (bait) ----
		public int getFoodsNum()
		{
			return foodNum_;
		}

		// The stock limit is applied by clampFoodNum, which the map calls every frame.
		public void addFood(int num)
		{
			foodNum_ += num;
		}

		public void subFood(int num)
		{
			foodNum_ -= num;
			if (foodNum_ < 0)
			{
				foodNum_ = 0;
			}
		}

		public void clampFoodNum()
		{
			if (save().ints[AppData.SAVEI_FOOD_STOCK_MAX] < foodNum_)
			{
				foodNum_ = save().ints[AppData.SAVEI_FOOD_STOCK_MAX];
			}
		}

		public void addFoodSize(int num)
		{
			save().ints[AppData.SAVEI_FOOD_STOCK_MAX] = Math.Min(save().ints[AppData.SAVEI_FOOD_STOCK_MAX] + num, STOCK_SIZE_MAX);
		}

		// ---- work points (building materials) ----
		public int getWorkPoint()
		{
			return workPoint_;
		}

		public void addWorkPoint(int num)
		{
			workPoint_ += num;
		}

		public void subWorkPoint(int num)
		{
			workPoint_ -= num;
			if (workPoint_ < 0)
			{
				workPoint_ = 0;
			}
		}

		public void clampWorkPoint()
		{
			if (save().ints[AppData.SAVEI_WORK_STOCK_MAX] < workPoint_)
			{
				workPoint_ = save().ints[AppData.SAVEI_WORK_STOCK_MAX];
			}
		}

		public void addWorkPointSize(int num)
		{
			save().ints[AppData.SAVEI_WORK_STOCK_MAX] = Math.Min(save().ints[AppData.SAVEI_WORK_STOCK_MAX] + num, STOCK_SIZE_MAX);
		}

		// ---- cards ----
		public void initCardList(CardList[] list)
		{
			cardListSize_ = list.Length;
			cardNum_ = new int[list.Length];
			cardFind_ = new bool[list.Length];
		}

		// ERR_NUM: no card chosen, so none held
		public int getCardsNum(int id)
		{
			return id == AppData.ERR_NUM ? 0 : cardNum_[id];
		}

		public int getAllCardsNum()
		{
			int num = 0;
			for (int i = 0; i < cardNum_.Length; i++)
			{
				num += cardNum_[i];
			}
			return num;
		}

		public bool cardListIsFull()
		{
			return save().ints[AppData.SAVEI_CARD_STOCK_MAX] <= getAllCardsNum();
		}

		public bool cardIsFind(int id)
		{
			return cardFind_[id];
		}

		public int getFindCardsNum()
		{
			int num = 0;
			for (int i = 0; i < cardFind_.Length; i++)
			{
				if (cardFind_[i])
				{
					num++;
				}
			}
			return num;
		}

		public void setCardFind(int id, bool find)
		{
			cardFind_[id] = find;
		}

		public void setCardNum(int id, int num)
		{
			cardNum_[id] = num;
		}

		/// <summary>Adds cards up to the stock limit; the rest is given up (giveUpCard_).</summary>
		public void addCard(int id, int num)
		{
			addCard(id, num, true, true);
		}

		/// <summary>
		/// limit: keep the total within the card stock limit, setting giveUpCard_ for what does
		/// not fit. find: the card becomes known (listed in the card window).
		/// </summary>
		public void addCard(int id, int num, bool limit, bool find)
		{
			if (limit)
			{
				int space = save().ints[AppData.SAVEI_CARD_STOCK_MAX] - getAllCardsNum();
				if (space < num)
				{
					num = Math.Max(space, 0);
					giveUpCard_ = true;
				}
			}
			cardNum_[id] += num;
			if (find)
			{
				cardFind_[id] = true;
			}
		}

		public void subCard(int id, int num)
		{
			cardNum_[id] -= num;
			if (cardNum_[id] < 0)
			{
				cardNum_[id] = 0;
			}
		}

		public void addCardSize(int num)
		{
			save().ints[AppData.SAVEI_CARD_STOCK_MAX] = Math.Min(save().ints[AppData.SAVEI_CARD_STOCK_MAX] + num, STOCK_SIZE_MAX);
		}

		/// <summary>Comma list, one entry per card: -1 when never found, else the count.</summary>
		public string getEndingCardList()
		{
			string list = "";
			for (int i = 0; i < cardNum_.Length; i++)
			{
				if (0 < i)
				{
					list += ",";
				}
				list += cardFind_[i] ? cardNum_[i].ToString() : "-1";
			}
			return list;
		}

		// ---- fishing items ----
		/// <summary>The equipped item of a type.</summary>
		public Item getItemInfo(int type)
		{
			return fishingItemList[type][stateList[type]];
		}

		/// <summary>Level 0.. of an item: the last nextLvExp step the experience reaches.</summary>
		public int getItemLv(int type, int num, int exp)
		{
			int[] next = fishingItemList[type][num].nextLvExp;
			int lv = 0;
			for (int i = 1; i < next.Length && i < Item.MAX_LV; i++)
			{
				if (next[i] <= exp)
				{
					lv = i;
				}
			}
			return lv;
		}

		/// <summary>Recomputes itemPow_, the skill points of the equipped items by type.</summary>
		public void reflectionItemPow()
		{
			itemPow_ = new int[Item.TYPE_ALL_NUM];
			for (int i = 0; i < itemPow_.Length; i++)
			{
				int num = stateList[i];
				int lv = getItemLv(i, num, itemList[i][num][Item.EXP]);
				itemPow_[i] = fishingItemList[i][num].addSkilPoint[lv];
			}
		}

		// ---- rankings ----
		/// <summary>
		/// Takes the player's new place for each ranking type (ERR_NUM keeps the old one) and
		/// shuffles the rival areas around it.
		/// </summary>
		public void rankingShuffle(int[] rank)
		{
			MyCanvas gc = MyCanvas.getInstance();
			for (int i = 0; i < rankinList.Length; i++)
			{
				if (rank[i] != AppData.ERR_NUM)
				{
					rankingNum[i] = rank[i];
				}
				int[] list = rankinList[i];
				for (int j = list.Length - 1; 0 < j; j--)
				{
					int k = gc.getRandInt(j + 1);
					int tmp = list[j];
					list[j] = list[k];
					list[k] = tmp;
				}
			}
		}

		// ---- save ----
		/// <summary>
		/// Layout (all through MyConnection *Sp): name, stateList, food, work points, the 3 money
		/// tables (row count, rows), card counts, card found flags (YES/NO), then the 2D lists
		/// fishPictureBook, harvestList, openResearch (row count, rows), the lists addFishInfo,
		/// openWorkType, openService, openDish, openTourList, openPanel, openTitle, getTitleList,
		/// getTitleFocus, getTitleTermMoney (long), getTitleTermGuest, getRankList, rankinList
		/// (row count, rows), rankingNum, and itemList (type count, then row count and rows).
		/// The date also goes into save_ for the slot list.
		/// </summary>
		public void savePlayerData(DataOutputStream output)
		{
			int day = stateList[STATE_DAY];
			save().ints[AppData.SAVEI_YEAR] = day / 48;
			save().ints[AppData.SAVEI_MONTH] = day / 4 % 12;
			save().ints[AppData.SAVEI_WEEK] = day % 4;
			save().ints[AppData.SAVEI_TIME] = day;

			MyConnection.writeStringToSp(output, playerName);
			MyConnection.writeIntArrayToSp(output, stateList);
			MyConnection.writeIntToSp(output, foodNum_);
			MyConnection.writeIntToSp(output, workPoint_);
			for (int i = 0; i < moneyTable.Length; i++)
			{
				writeTable(output, moneyTable[i]);
			}
			MyConnection.writeIntArrayToSp(output, cardNum_);
			int[] find = new int[cardFind_.Length];
			for (int i = 0; i < find.Length; i++)
			{
				find[i] = cardFind_[i] ? AppData.YES : AppData.NO;
			}
			MyConnection.writeIntArrayToSp(output, find);

			writeTable(output, fishPictureBook);
			writeTable(output, harvestList);
			writeTable(output, openResearch);
			MyConnection.writeIntArrayToSp(output, addFishInfo);
			MyConnection.writeIntArrayToSp(output, openWorkType);
			MyConnection.writeIntArrayToSp(output, openService);
			MyConnection.writeIntArrayToSp(output, openDish);
			MyConnection.writeIntArrayToSp(output, openTourList);
			MyConnection.writeIntArrayToSp(output, openPanel);
			MyConnection.writeIntArrayToSp(output, openTitle);
			MyConnection.writeIntArrayToSp(output, getTitleList);
			MyConnection.writeIntToSp(output, getTitleFocus);
			MyConnection.writeLongToSp(output, getTitleTermMoney);
			MyConnection.writeIntToSp(output, getTitleTermGuest);
			writeTable(output, getRankList);
			writeTable(output, rankinList);
			MyConnection.writeIntArrayToSp(output, rankingNum);
			MyConnection.writeIntToSp(output, itemList.Length);
			for (int i = 0; i < itemList.Length; i++)
			{
				writeTable(output, itemList[i]);
			}
		}

		/// <summary>
		/// Reads what savePlayerData wrote. initGameData has already built the lists from the
		/// current tables, so saved values are copied into them (extra saved entries are dropped).
		/// </summary>
		public void loadPlayerData(DataInputStream input)
		{
			playerName = MyConnection.readStringToSp(input);
			readInto(stateList, MyConnection.readIntArrayFromSp(input));
			foodNum_ = MyConnection.readIntFromSp(input);
			workPoint_ = MyConnection.readIntFromSp(input);
			for (int i = 0; i < moneyTable.Length; i++)
			{
				readTable(input, moneyTable[i]);
			}
			readInto(cardNum_, MyConnection.readIntArrayFromSp(input));
			int[] find = MyConnection.readIntArrayFromSp(input);
			for (int i = 0; i < find.Length && i < cardFind_.Length; i++)
			{
				cardFind_[i] = find[i] == AppData.YES;
			}

			readTable(input, fishPictureBook);
			readTable(input, harvestList);
			readTable(input, openResearch);
			readInto(addFishInfo, MyConnection.readIntArrayFromSp(input));
			readInto(openWorkType, MyConnection.readIntArrayFromSp(input));
			readInto(openService, MyConnection.readIntArrayFromSp(input));
			readInto(openDish, MyConnection.readIntArrayFromSp(input));
			readInto(openTourList, MyConnection.readIntArrayFromSp(input));
			readInto(openPanel, MyConnection.readIntArrayFromSp(input));
			readInto(openTitle, MyConnection.readIntArrayFromSp(input));
			readInto(getTitleList, MyConnection.readIntArrayFromSp(input));
			getTitleFocus = MyConnection.readIntFromSp(input);
			getTitleTermMoney = MyConnection.readLongFromSp(input);
			getTitleTermGuest = MyConnection.readIntFromSp(input);
			readTable(input, getRankList);
			readTable(input, rankinList);
			readInto(rankingNum, MyConnection.readIntArrayFromSp(input));
			int types = MyConnection.readIntFromSp(input);
			for (int i = 0; i < types; i++)
			{
				if (i < itemList.Length)
				{
					readTable(input, itemList[i]);
				}
				else
				{
					readTable(input, new int[0][]);
				}
			}
		}

		private static void writeTable(DataOutputStream output, int[][] table)
		{
			MyConnection.writeIntToSp(output, table.Length);
			for (int i = 0; i < table.Length; i++)
			{
				MyConnection.writeIntArrayToSp(output, table[i]);
			}
		}

		private static void readTable(DataInputStream input, int[][] table)
		{
			int len = MyConnection.readIntFromSp(input);
			for (int i = 0; i < len; i++)
			{
				int[] row = MyConnection.readIntArrayFromSp(input);
				if (i < table.Length)
				{
					readInto(table[i], row);
				}
			}
		}

		private static void readInto(int[] dst, int[] src)
		{
			Array.Copy(src, 0, dst, 0, Math.Min(src.Length, dst.Length));
		}
	}
}
