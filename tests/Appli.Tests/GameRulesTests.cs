using System;
using System.IO;
using appli.obj;
using appli.resource;
using appli.script;
using mySystem.io;
using mySystem.util;
using Xunit;

namespace Appli.Tests
{
	/// <summary>Map chip, stock, save and table rules, used as FieldMapManager, EventWindow, BootForm and AppData call them.</summary>
	public class GameRulesTests
	{
		// Row formats as written at the top of each table class.
		private static readonly string[] CARD_ROWS = {
			"Grass,100,1,-1,0,1,-1,3,5,6,7,Turns a panel, any panel, into grass",
			"Pond,300,2,2,0,32,0,3,0,0,9,Digs a pond",
			"Joint,500,3,0,1,-1,-1,3,0,0,0,Joins two panels",
			"Hammer,200,2,0,2,0,-1,3,0,0,0,Breaks a panel",
		};
		// card change on event 1 -> chip 5 after card 0 twice and card 1 once; a connect change
		// on event 1; a card change on event 3 -> chip 7 after card 0 once.
		private static readonly string[] CHANGE_ROWS = { "0,1,5,2,2,0,2,2,1,1", "1,1,6,1,2,2,3", "0,3,7,1,2,0,1" };
		// header line first, as BootForm skips it
		private static readonly string[] PANEL_ROWS = {
			"defName,connectAddParam,panelName,harvestList,harvestRate,harvestGetLv,itemList,presentScript",
			"Waste,0,6,W1,W2,W3,W4,W5,W6,0,0,0,0,0",
			"Grass,10,6,G1,G2,G3,G4,G5,G6,3,0,1,-1,3,3,5,9,3,1,3,1,6,0,0,0,0,0,7,2,2,1,10,2,3,500",
		};
		private static readonly string[] HARVEST_ROWS = { "0,Work,0,0,0,0,0,0,100", "1,Food,1,0,0,0,0,0,100" };

		/// <summary>Boot in the game's order: AppData, the tables (BootForm), the save (newGame), the player's lists (initGameData).</summary>
		private static AppData Boot()
		{
			UnityEngine.Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "t3_" + Guid.NewGuid().ToString("N"));
			AppData ap = AppData.getInstance();
			ap.panelEventList = Array.ConvertAll(PANEL_ROWS[1..], PanelData.load);
			PanelData.harvestTypeList = Array.ConvertAll(HARVEST_ROWS, r => int.Parse(r.Split(',')[0]));
			ap.cardList = new CardList[CARD_ROWS.Length];
			for (int i = 0; i < ap.cardList.Length; i++) ap.cardList[i] = CardList.load(CARD_ROWS[i], i);
			ap.changeList = Array.ConvertAll(CHANGE_ROWS, ChangeList.load);
			ap.save_ = new Property(AppData.defSaveP_, AppData.defSaveI_, AppData.defSaveL_, AppData.defSaveS_, AppData.defSaveB_);
			ap.player = ShapedPlayer(ap.cardList);
			return ap;
		}

		private static int[][] Grid(int rows, int cols)
		{
			int[][] g = new int[rows][];
			for (int i = 0; i < rows; i++) g[i] = new int[cols];
			return g;
		}

		/// <summary>A player whose lists have the shapes initGameData gives them.</summary>
		private static Player ShapedPlayer(CardList[] cards)
		{
			Player p = new Player();
			p.itemList = new int[Item.TYPE_ALL_NUM][][];
			for (int i = 0; i < p.itemList.Length; i++) p.itemList[i] = Grid(2, 2);
			p.fishPictureBook = Grid(3, 3); p.addFishInfo = new int[3];
			p.openWorkType = new int[2]; p.getTitleList = new int[2]; p.openTitle = new int[2];
			p.initCardList(cards);
			p.openDish = new int[2]; p.harvestList = Grid(2, 3); p.openTourList = new int[2];
			p.openService = new int[2]; p.openPanel = new int[2]; p.openResearch = Grid(3, 6);
			p.getRankList = Grid(3, 2);
			return p;
		}

		// The save streams of packSaveData / unpackSaveData (internal to the game assembly).
		private static readonly Type OUT_TYPE = typeof(DataOutputStream).Assembly.GetType("mySystem.io.ByteArrayOutputStream");
		private static readonly Type IN_TYPE = typeof(DataInputStream).Assembly.GetType("mySystem.io.ByteArrayInputStream");

		/// <summary>Writes as packSaveData does, with an end mark after the section.</summary>
		private static byte[] Pack(Action<DataOutputStream> write)
		{
			OutputStream ms = (OutputStream)Activator.CreateInstance(OUT_TYPE);
			DataOutputStream ds = new DataOutputStream(ms);
			write(ds);
			MyConnection.writeIntToSp(ds, 0x7e57);
			byte[] save = (byte[])OUT_TYPE.GetMethod("toByteArray").Invoke(ms, null);
			MyConnection.streamSafeClose(ds);
			return save;
		}

		/// <summary>Reads as unpackSaveData does and checks the section ended where it was written.</summary>
		private static void Unpack(byte[] save, Action<DataInputStream> read)
		{
			DataInputStream dis = new DataInputStream((InputStream)Activator.CreateInstance(IN_TYPE, new object[] { save }));
			read(dis);
			Assert.Equal(0x7e57, MyConnection.readIntFromSp(dis));
			MyConnection.streamSafeClose(dis);
		}

		/// <summary>A card used on a chip, as FieldMapManager's card drop checks the card changes.</summary>
		private static int UseCard(AppData ap, MapChip2 chip, int card)
		{
			chip.cardAddInfo[card]++;
			for (int i = 0; i < ap.changeList.Length; i++)
			{
				if (ap.changeList[i].changeType == ChangeList.CHANGE_TYPE_CARD)
				{
					int changeNum = chip.changeCheck(ap.changeList[i]);
					if (changeNum != AppData.ERR_NUM) return changeNum;
				}
			}
			return AppData.ERR_NUM;
		}

		[Fact]
		public void ChipLevelFollowsTheParameterSumUpToTheLastLevel()
		{
			Boot();
			MapChip2 chip = new MapChip2(1);
			Assert.Equal(0, chip.getLv());
			chip.defParamNature = 300;
			int lv = chip.getLv();
			Assert.True(0 < lv);
			// only the sum counts
			chip.defParamNature = 100; chip.defParamSightseeing = 100; chip.defPramaPopular = 100;
			Assert.Equal(lv, chip.getLv());
			// the work end caps each parameter at 999; that is the last level FieldMapManager checks for
			chip.defParamNature = 999; chip.defParamSightseeing = 999; chip.defPramaPopular = 999;
			Assert.Equal(PanelData.MAX_LV - 1, chip.getLv());
		}

		[Fact]
		public void CardChangeNeedsEveryCardOfTheRuleOnItsTargetAndRestartsTheCount()
		{
			AppData ap = Boot();
			MapChip2 chip = new MapChip2(1);
			Assert.Equal(AppData.ERR_NUM, UseCard(ap, chip, 0));
			Assert.Equal(AppData.ERR_NUM, UseCard(ap, chip, 1));
			Assert.Equal(5, UseCard(ap, chip, 0));

			chip.init(5);
			chip.defType = MapChip2.getImgIDtoDefType(chip.chipType);
			Assert.Equal(5, chip.getEventType());
			Assert.Equal(MapChip2.DEF_TYPE_GROUND, chip.defType);
			Assert.All(chip.cardAddInfo, n => Assert.Equal(0, n));

			// a rule only applies on its own target event
			MapChip2 other = new MapChip2(3);
			Assert.Equal(AppData.ERR_NUM, other.changeCheck(ap.changeList[0]));
			Assert.Equal(7, UseCard(ap, other, 0));
		}

		[Fact]
		public void FoodAndMoneyStopAtTheirStockLimits()
		{
			AppData ap = Boot();
			Player p = ap.player;
			p.addFood(Player.FOOD_STOCK_SIZE_MIN + 50);
			p.clampFoodNum();	// as drawMap does every frame
			Assert.Equal(ap.save_.ints[AppData.SAVEI_FOOD_STOCK_MAX], p.getFoodsNum());
			p.subFood(Player.FOOD_STOCK_SIZE_MIN + 1);
			Assert.Equal(0, p.getFoodsNum());
			p.addFoodSize(950);
			Assert.Equal(999, ap.save_.ints[AppData.SAVEI_FOOD_STOCK_MAX]);

			p.addMoney((int)Player.MONEY_STOCK_SIZE_MIN - 1);
			p.addMoney(5);
			Assert.Equal(Player.MONEY_STOCK_SIZE_MIN, p.getMoney());
			// costs are paid even past zero
			p.subMoney((int)Player.MONEY_STOCK_SIZE_MIN + 1);
			Assert.Equal(-1L, p.getMoney());
			p.addMoneySize(int.MaxValue);
			Assert.Equal(999999999L, ap.save_.lngs[AppData.SAVEL_MONEY_STOCK_MAX]);
		}

		[Fact]
		public void CardsBeyondTheStockAreGivenUp()
		{
			AppData ap = Boot();
			Player p = ap.player;
			int max = ap.save_.ints[AppData.SAVEI_CARD_STOCK_MAX];
			p.addCard(0, max - 2);
			Assert.False(p.cardListIsFull());
			p.addCard(1, 5);
			Assert.Equal(2, p.getCardsNum(1));
			Assert.True(p.giveUpCard_ && p.cardListIsFull());	// the shop turns the player away
			Assert.Equal(100, p.getAllCardsNum() * 100 / ap.save_.ints[AppData.SAVEI_CARD_STOCK_MAX]);

			p.subCard(1, 5);
			Assert.Equal(0, p.getCardsNum(1));
			p.addCardSize(10);
			p.giveUpCard_ = false;
			p.addCard(2, 12);
			Assert.True(p.getCardsNum(2) == 12 && !p.giveUpCard_);
		}

		[Fact]
		public void PlayerIsSavedAndLoadedBackWithTheSlotDate()
		{
			AppData ap = Boot();
			Player a = ap.player;
			a.playerName = "Ann";
			a.stateList[Player.STATE_DAY] = 2 * 48 + 5 * 4 + 3;
			a.addFood(40); a.addWorkPoint(30);
			a.moneyTable[Player.TABLE_TIME_MONTH][Player.TABLE_HOTEL][0] = 1234;
			a.addCard(2, 3);
			a.setCardFind(1, true);
			a.fishPictureBook[1][Player.FISHING_MAX_SIZE] = 57;
			a.openResearch[2][1] = 4; a.openPanel[1] = AppData.YES;
			a.getTitleTermMoney = 5000000000L; a.rankingNum[1] = 3;
			a.itemList[Item.TYPE_ALL_NUM - 1][1][Item.EXP] = 77;
			byte[] save = Pack(a.savePlayerData);

			// the slot list rebuilds the day from the date savePlayerData put in save_ (BootForm)
			int[] d = ap.save_.ints;
			Assert.Equal(a.stateList[Player.STATE_DAY], d[AppData.SAVEI_YEAR] * 48 + d[AppData.SAVEI_MONTH] * 4 + d[AppData.SAVEI_WEEK]);

			Player b = ShapedPlayer(ap.cardList);
			Unpack(save, b.loadPlayerData);
			Assert.Equal(("Ann", 40, 3, 5000000000L), (b.playerName, b.getFoodsNum(), b.getCardsNum(2), b.getTitleTermMoney));
			Assert.True(b.cardIsFind(1) && !b.cardIsFind(3));
			Assert.Equal(save, Pack(b.savePlayerData));

			// after an update with fewer cards the extra saved ones are dropped and the stream stays in step
			Player c = ShapedPlayer(new CardList[] { ap.cardList[0], ap.cardList[1], ap.cardList[2] });
			Unpack(save, c.loadPlayerData);
			Assert.Equal(3, c.getCardsNum(2));
			Assert.Equal(77, c.itemList[Item.TYPE_ALL_NUM - 1][1][Item.EXP]);
		}

		[Fact]
		public void MapChipAndGuestsAreSavedAndLoadedBack()
		{
			Boot();
			MapChip2 chip = new MapChip2(32);
			chip.defParamNature = 120; chip.defParamSightseeing = 7; chip.defPramaPopular = 33;
			chip.connectID = 4; chip.workFocus = 2; chip.workTime = 9;
			chip.setFishInfo.Add(new[] { 3, 12 });
			chip.addNewFishID[1] = 6; chip.cardAddInfo[1] = 2;
			byte[] save = Pack(o => chip.save(o));

			MapChip2 back = null;
			Unpack(save, i => back = MapChip2.load(i, 2, 1));	// column 2, row 1 as FieldMapManager.load
			Assert.Equal(MapChip2.DEF_TYPE_FISHING_AREA, back.defType);
			Assert.Equal(chip.getLv(), back.getLv());
			Assert.Equal(12, ((int[])back.setFishInfo[0])[1]);
			Assert.Equal((2, 1), (back.Apos.x, back.Apos.y));
			Assert.Equal((40, 60), (back.pos.x, back.pos.y));	// (x-y)*STEP_X, (x+y)*STEP_Y
			Assert.Equal(save, Pack(o => back.save(o)));

			// one guest on its way, one staying at a spot; count first, as FieldMapManager.save
			Human walking = new Human(0, MapChip2.VEHICLE_STOP_TYPE_CAR, Human.SCR_GO_SPOT, 4, 5, 800, 40960, 81920);
			Human staying = new Human(1, 1, Human.SCR_STAY, 3, 2, 0, 4096, 8192);
			staying.stayPos_ = new mySystem.lib.geom.Vector2D(3, 2);
			staying.paradeNum = 5;
			Action<DataOutputStream> SaveAll(Human[] all) => o =>
			{
				MyConnection.writeIntToSp(o, all.Length);
				foreach (Human h in all) h.save(o);
			};
			byte[] saveGuests = Pack(SaveAll(new[] { walking, staying }));
			Human[] loaded = null;
			Unpack(saveGuests, i =>
			{
				loaded = new Human[MyConnection.readIntFromSp(i)];
				for (int k = 0; k < loaded.Length; k++) loaded[k] = Human.load(i);
			});
			Assert.Null(loaded[0].stayPos_);
			Assert.Equal(-1, loaded[0].paradeNum);
			Assert.Equal((3, 2, 5), (loaded[1].stayPos_.x, loaded[1].stayPos_.y, loaded[1].paradeNum));
			Assert.Equal(saveGuests, Pack(SaveAll(loaded)));
		}

		[Fact]
		public void PanelAndCardRowsAreReadAsTheirCallersReadThem()
		{
			AppData ap = Boot();
			// header skipped: event 1 is the second data row
			PanelData grass = ap.panelEventList[1];
			MapChip2 chip = new MapChip2(1);

			// harvests open by level and add up by kind (FieldMapManager's work end)
			int[] Points()
			{
				int[] sum = new int[2];
				PanelData pd = ap.panelEventList[chip.getEventType()];
				for (int i = 0; i < pd.harvestList.Length; i++)
				{
					if (pd.harvestList[i] != -1 && pd.harvestGetLv[i] - 1 <= chip.getLv())
					{
						sum[PanelData.harvestTypeList[pd.harvestList[i]]] += pd.harvestRate[i];
					}
				}
				return sum;
			}
			Assert.Equal("G1", grass.panelName[chip.getLv()]);
			Assert.Equal(new[] { 3, 0 }, Points());
			chip.defParamNature = chip.defParamSightseeing = chip.defPramaPopular = 999;
			Assert.Equal("G6", grass.panelName[chip.getLv()]);
			Assert.Equal(new[] { 3, 5 }, Points());
			Assert.Equal(7, grass.itemList[chip.getLv()]);	// the present box's special harvest
			Assert.Equal(new[] { 3, 500 }, grass.presentScript[1]);

			// a card row: its id, the points a used card adds (in WorkList's order) and an explanation with commas
			CardList card = ap.cardList[0];
			Assert.Equal((0, 1), (card.ID, card.changeAfter));
			Assert.Equal((6, 7), (card.addPoints_[WorkList.ADD_POPULAR], card.addPoints_[WorkList.ADD_NATURE]));
			Assert.Equal("Turns a panel, any panel, into grass", card.explain);
		}
	}
}
