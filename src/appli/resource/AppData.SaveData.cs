/*
 * Builds, stores and restores the per-save game state held by AppData, and runs the system menu's
 * save and settings screens. newGame and loadGame both go through initGameData, which rebuilds the
 * player's item, picture-book, unlock and ranking tables from the definition lists and the map
 * archive; loadGame then overwrites those defaults with unpackSaveData. packSaveData and
 * unpackSaveData write and read the same fixed sequence of sections, so a change to one must be
 * mirrored in the other. saveGame wraps the packed bytes in the save_ Property record and copies a
 * slot summary into sysSave_. The system menu is a small state machine: setSystemMenuExeNum picks
 * the screen, systemMenuPro advances it each frame through inProExeNum_, and drawSystemMenu
 * renders the same screen.
 */
namespace appli.resource
{

	using System;
	using Rs = mySystem.io.RecordStore;
	using MyConnection = mySystem.io.MyConnection;
	using DataOutputStream = mySystem.io.DataOutputStream;
	using ByteArrayOutputStream = mySystem.io.ByteArrayOutputStream;
	using ByteArrayInputStream = mySystem.io.ByteArrayInputStream;
	using DataInputStream = mySystem.io.DataInputStream;
	using JarInflater = mySystem.util.JarInflater;
	using Log = mySystem.util.Log;
	using Property = mySystem.util.Property;
	using StringUtil = mySystem.util.StringUtil;
	using MyCanvas = mySystem.ui.MyCanvas;
	using Graphics = mySystem.ui.Graphics;
	using SoundManager = mySystem.resource.SoundManager;
	using appli.script;


	public partial class AppData
	{
		/// <summary>
		/// Resets every per-save table to its starting value, sizing each one from a definition
		/// list (fishingItemList, defFishData, workList, titleList, hotelList, tourList,
		/// officeList, panelEventList, researchList and the rank lists), so those must already be
		/// loaded. When isNewGame is true and an ending was already reached, the final block
		/// carries data over from the finished run.
		/// </summary>
		public void initGameData(bool isNewGame)
		{
			// プレイヤー系初期化
			player.init();
			// Each item entry is a pair of ints indexed by Item.EXP and Item.HAVE, with one entry
			// for each item that player.fishingItemList defines for that type.
			player.itemList = new int[appli.obj.Item.TYPE_ALL_NUM][][];
			player.itemList[appli.obj.Item.TYPE_LURE] = new int[player.fishingItemList[appli.obj.Item.TYPE_LURE].Length][];
			for (int i = 0; i < player.itemList[appli.obj.Item.TYPE_LURE].Length; i++)
			{
				player.itemList[appli.obj.Item.TYPE_LURE][i] = new int[2];
			}
			player.itemList[appli.obj.Item.TYPE_ROD] = new int[player.fishingItemList[appli.obj.Item.TYPE_ROD].Length][];
			for (int i = 0; i < player.itemList[appli.obj.Item.TYPE_ROD].Length; i++)
			{
				player.itemList[appli.obj.Item.TYPE_ROD][i] = new int[2];
			}
			player.itemList[appli.obj.Item.TYPE_REEL] = new int[player.fishingItemList[appli.obj.Item.TYPE_REEL].Length][];
			for (int i = 0; i < player.itemList[appli.obj.Item.TYPE_REEL].Length; i++)
			{
				player.itemList[appli.obj.Item.TYPE_REEL][i] = new int[2];
			}
			player.itemList[appli.obj.Item.TYPE_LINE] = new int[player.fishingItemList[appli.obj.Item.TYPE_LINE].Length][];
			for (int i = 0; i < player.itemList[appli.obj.Item.TYPE_LINE].Length; i++)
			{
				player.itemList[appli.obj.Item.TYPE_LINE][i] = new int[2];
			}
			// Clears every entry to zero experience and not owned before the starter items are
			// granted below.
			for (int j = 0; j < player.itemList.Length; j++)
			{
				for (int k = 0; k < player.itemList[j].Length; k++)
				{
					player.itemList[j][k][appli.obj.Item.EXP] = 0;
					player.itemList[j][k][appli.obj.Item.HAVE] = NO;
				}
			}

			// The first item of each of the four types starts owned, so a fresh save always has a
			// complete starter set.
			player.itemList[appli.obj.Item.TYPE_LURE][0][appli.obj.Item.EXP] = 0;
			player.itemList[appli.obj.Item.TYPE_LURE][0][appli.obj.Item.HAVE] = YES;
			player.itemList[appli.obj.Item.TYPE_ROD][0][appli.obj.Item.EXP] = 0;
			player.itemList[appli.obj.Item.TYPE_ROD][0][appli.obj.Item.HAVE] = YES;
			player.itemList[appli.obj.Item.TYPE_REEL][0][appli.obj.Item.EXP] = 0;
			player.itemList[appli.obj.Item.TYPE_REEL][0][appli.obj.Item.HAVE] = YES;
			player.itemList[appli.obj.Item.TYPE_LINE][0][appli.obj.Item.EXP] = 0;
			player.itemList[appli.obj.Item.TYPE_LINE][0][appli.obj.Item.HAVE] = YES;

			// 魚図鑑を初期化する
			player.stateList[appli.obj.Player.STATE_FISH_TYPE_ALL_NUM] = defFishData.Length;
			// Each fish gets three ints: the first two start at 0 and the third at NO. Only fish 0
			// then has its first value set to 1.
			player.fishPictureBook = new int[defFishData.Length][];

			for (int i = 0; i < player.fishPictureBook.Length; i++)
			{
				player.fishPictureBook[i] = new int[3];
				player.fishPictureBook[i][0] = 0;
				player.fishPictureBook[i][1] = 0;
				player.fishPictureBook[i][2] = NO;
			}

			player.fishPictureBook[0][0] = 1;

			player.addFishInfo = new int[defFishData.Length];
			for (int i = 0; i < player.addFishInfo.Length; i++)
			{
				player.addFishInfo[i] = NO;
			}

			player.addFishInfo[0] = YES;

			// MAP系初期化
			{
				JarInflater ji = null;
				try
				{
					// The map archive is inflated from the RS_RESOURCE record, and map.txt plus
					// unlockdat.txt feed a new FieldMapManager. The work, tour and panel unlocks
					// below all read fieldMapMana, so this block must stay ahead of them.
					ji = new JarInflater(Rs.readRecord(RS_RESOURCE, RSRES_MAP));
					string[] mapData = StringUtil.loadStringArray(ji, "map.txt", true);
					string[] tileData = StringUtil.loadStringArray(ji, "unlockdat.txt", true);
					fieldMapMana = new FieldMapManager();
					fieldMapMana.init(mapData, tileData);
				}
				catch (System.Exception e)
				{
					throw e;
				}
				finally
				{
					// Runs whether or not loading succeeded, so the inflater is released even when
					// the rethrown exception aborts initialisation.
					if (ji != null)
					{
						ji.close();
						ji = null;
					}
				}
			}

			//演出可能なアルバイトを選択し、初期化する
			player.openWorkType = new int[workList.Length];
			// An unlocked work stores its own index and a locked one stores ERR_NUM, so callers
			// test the value against ERR_NUM rather than YES/NO.
			for (int i = 0; i < player.openWorkType.Length; i++)
			{
				player.openWorkType[i] = ERR_NUM;
			}

			for (int i = 0; i < workList.Length; i++)
			{
				bool add = false;
				for (int ii = 0; ii < fieldMapMana.mapData.Length; ii++)
				{
					for (int j = 0; j < fieldMapMana.mapData[ii].Length; j++)
					{
						// A work opens when any map chip has event type term[0] and a level of at
						// least term[1]-1. For example, term {5, 3} opens as soon as any chip of
						// type 5 reaches level 2.
						if (workList[i].term[0] == fieldMapMana.mapData[ii][j].getEventType()
							&& workList[i].term[1] - 1 <= fieldMapMana.mapData[ii][j].getLv())
						{
							add = true;
						}
					}
				}
				if (add)
				{
					player.openWorkType[i] = i;
				}
			}

			// 称号をリストから読み出す
			{
				// One counter per carList entry, all starting at zero.
				fieldMapMana.vehicleMana_ = new int[carList.Length];
				for (int i = 0; i < fieldMapMana.vehicleMana_.Length; i++)
				{
					fieldMapMana.vehicleMana_[i] = 0;
				}

				player.getTitleList = new int[titleList.Length];
				player.openTitle = new int[titleList.Length];
				for (int i = 0; i < player.getTitleList.Length; i++)
				{
					// ERR_NUM marks an empty title slot; openTitle uses YES/NO instead.
					player.getTitleList[i] = ERR_NUM;
					player.openTitle[i] = NO;
				}
				player.getTitleFocus = 0;
				player.getTitleTermMoney = 0;
				player.getTitleTermGuest = 0;
				player.initCardList(cardList);
			}

			// ホテルの料理を開く
			{
				player.openDish = new int[hotelList.Length];
				for (int i = 0; i < player.openDish.Length; i++)
				{
					player.openDish[i] = NO;
				}

				for (int i = 0; i < hotelList.Length; i++)
				{
					// A dish is open from the start only when its checkLv is negative and at least
					// one of its script rows has check type SCR_TYPE_NONE.
					if (hotelList[i].checkLv < 0)
					{
						for (int j = 0; j < hotelList[i].script.Length; j++)
						{
							int script = hotelList[i].script[j][appli.script.HotelList.CHECK_SCR_TYPE];
							if (script == appli.script.HotelList.SCR_TYPE_NONE)
							{
								player.openDish[i] = YES;
							}
						}
					}
				}
			}

			//収穫物を開く
			{
				// harvestList gets one entry for each harvest type equal to
				// HARVEST_TYPE_SIGHTSEEING. Column 2 of an entry is the value that tour conditions
				// with command 1 compare against.
				int sightseeing = 0;
				for (int i = 0; i < appli.script.PanelData.harvestTypeList.Length; i++)
				{
					if (appli.script.PanelData.harvestTypeList[i] == appli.script.PanelData.HARVEST_TYPE_SIGHTSEEING)
					{
						sightseeing++;
					}
				}
				player.harvestList = new int[sightseeing][];
				for (int i = 0; i < player.harvestList.Length; i++)
				{
					player.harvestList[i] = new int[3];
				}
				for (int i = 0; i < player.harvestList.Length; i++)
				{
					player.harvestList[i][0] = 0;
					player.harvestList[i][1] = NO;
					player.harvestList[i][2] = 0;
				}
			}

			// ツアーを開く
			{
				player.openTourList = new int[tourList.Length];
				for (int ii = 0; ii < player.openTourList.Length; ii++)
				{
					player.openTourList[ii] = NO;

					// One flag per find condition. Command 0 needs a map chip of event type NAME
					// with a level of at least PARAM-1, and command 1 needs harvestList[NAME][2]
					// to be at least PARAM. The tour opens only when every flag is set, so a tour
					// with no conditions (length 0, count 0) opens at once.
					bool[] tourCheck = new bool[tourList[ii].findScript.Length];
					for (int i = 0; i < tourList[ii].findScript.Length; i++)
					{
						if (tourList[ii].findScript[i][appli.script.TourList.FIND_SCRIPT_COMMAND] == 0)
						{

							for (int j = 0; j < fieldMapMana.mapData.Length; j++)
							{
								for (int k = 0; k < fieldMapMana.mapData[j].Length; k++)
								{

									// getMapChip takes the inner index first, and it may return
									// null, which is why the chip is checked before use.
									MapChip2 mapChip = fieldMapMana.getMapChip(k, j);

									if (mapChip != null && mapChip.getEventType() == tourList[ii].findScript[i][appli.script.TourList.FIND_SCRIPT_NAME] && tourList[ii].findScript[i][appli.script.TourList.FIND_SCRIPT_PARAM] - 1 <= mapChip.getLv())
									{
										tourCheck[i] = true;
									}
								}
							}
						}

						// harvestList was just reset to zeros, so during initialisation a
						// command-1 condition passes only when PARAM is 0 or less.
						if (tourList[ii].findScript[i][appli.script.TourList.FIND_SCRIPT_COMMAND] == 1 && tourList[ii].findScript[i][appli.script.TourList.FIND_SCRIPT_PARAM] <= player.harvestList[tourList[ii].findScript[i][appli.script.TourList.FIND_SCRIPT_NAME]][2])
						{
							tourCheck[i] = true;
						}
					}
					int openCunt = 0;
					for (int i = 0; i < tourCheck.Length; i++)
					{
						if (tourCheck[i])
						{
							openCunt++;
						}
					}
					if (openCunt == tourCheck.Length)
					{
						player.openTourList[ii] = YES;
					}
				}
			}

			// オフィスサービスを開く
			{
				player.openService = new int[officeList.Length];
				for (int i = 0; i < player.openService.Length; i++)
				{
					player.openService[i] = NO;
				}

				for (int i = 0; i < officeList.Length; i++)
				{
					// Only the first script row of each service is examined; SCR_TYPE_NONE there
					// means the service is open from the start.
					if (officeList[i].script[0][appli.script.InfoOffice.COMMAND_TYPE] == appli.script.InfoOffice.SCR_TYPE_NONE)
					{
						player.openService[i] = YES;
					}
				}
			}

			//盤面イベントをマップから読み込んで開く

			{
				player.openPanel = new int[panelEventList.Length];
				for (int ii = 0; ii < player.openPanel.Length; ii++)
				{
					player.openPanel[ii] = NO;
				}
				for (int map = 0; map < fieldMapMana.mapData.Length; map++)
				{
					for (int j = 0; j < fieldMapMana.mapData[map].Length; j++)
					{
						MapChip2 mapChip = fieldMapMana.mapData[map][j];
						// openPanel is indexed by the chip's event type, so every non-road chip's
						// event type must be below panelEventList.Length.
						if (mapChip.defType != MapChip2.DEF_TYPE_ROAD)
						{
							player.openPanel[mapChip.getEventType()] = YES;
						}
					}
				}
			}

			// 研究リストを開く
			{
				player.openResearch = new int[researchList.Length][];
				for (int i = 0; i < player.openResearch.Length; i++)
				{
					// Six ints per research entry. Only the first four are set here, and the last
					// two keep the zero from allocation. Column 0 is the YES/NO open flag.
					player.openResearch[i] = new int[6];
				}
				for (int i = 0; i < player.openResearch.Length; i++)
				{
					player.openResearch[i][0] = NO;
					player.openResearch[i][1] = 0;
					player.openResearch[i][2] = 0;
					player.openResearch[i][3] = 0;
				}
				for (int i = 0; i < researchList.Length; i++)
				{
					// A research entry is open from the start when the first value of its first
					// find script is negative.
					if (researchList[i].findScript[0][0] < 0)
					{
						player.openResearch[i][0] = YES;
					}
				}
			}

			// ランキングの初期設定
			{
				// One table per RANKING_TYPE index, each with one NO flag per entry of its rank
				// list, followed by a shuffle seeded with ERR_NUM for all three types.
				player.getRankList = new int[3][];
				player.getRankList[appli.obj.Player.RANKING_TYPE_FISH] = new int[fishRankList.Length];
				for (int i = 0; i < player.getRankList[appli.obj.Player.RANKING_TYPE_FISH].Length; i++)
				{
					player.getRankList[appli.obj.Player.RANKING_TYPE_FISH][i] = NO;
				}
				player.getRankList[appli.obj.Player.RANKING_TYPE_POPULAR] = new int[popularRankList.Length];
				for (int i = 0; i < player.getRankList[appli.obj.Player.RANKING_TYPE_POPULAR].Length; i++)
				{
					player.getRankList[appli.obj.Player.RANKING_TYPE_POPULAR][i] = NO;
				}
				player.getRankList[appli.obj.Player.RANKING_TYPE_NATURE] = new int[natureRankList.Length];
				for (int i = 0; i < player.getRankList[appli.obj.Player.RANKING_TYPE_NATURE].Length; i++)
				{
					player.getRankList[appli.obj.Player.RANKING_TYPE_NATURE][i] = NO;
				}

				player.rankingShuffle(new int[3] { ERR_NUM, ERR_NUM, ERR_NUM });
			}

			// Carry-over for a new game after the ending. SYSTEMSTR_ED_CARDS is a comma list with
			// one value per card index: -1 marks the card as not found, and any other value marks
			// it found and stores the value through setCardNum. For example, "3,-1" makes card 0
			// found with 3 and leaves card 1 unfound. A non-numeric value makes int.Parse throw
			// out of this method.
			if (isNewGame && systemSettingInfo_[SYSTEM_ENDING_ALREADY] == 1)
			{
				string[] findCards = MyCanvas.split(systemSettingString_[SYSTEMSTR_ED_CARDS], ",");
				for (int i = 0; i < findCards.Length; i++)
				{
					int cardNum = int.Parse(findCards[i]);
					if (cardNum == -1)
					{
						player.setCardFind(i, false);
					}
					else
					{
						player.setCardFind(i, true);
						player.setCardNum(i, cardNum);
					}
				}
				if (save_ != null) // ゲームスタートなら必ずいる筈だが
				{
					try
					{
						string[] stockInfo = StringUtil.split(systemSettingString_[SYSTEMSTR_ED_STOCK_MAX], ",");
						// The stock string holds four comma-separated values: food, work and card
						// stock as ints, then money as a long. clampMin raises each value to at
						// least its Player minimum. A parse error or fewer than four fields jumps
						// to the catch, which sets all four back to their minimums, including any
						// already assigned.
						save_.ints[SAVEI_FOOD_STOCK_MAX] = clampMin(int.Parse(stockInfo[0]), appli.obj.Player.FOOD_STOCK_SIZE_MIN);
						save_.ints[SAVEI_WORK_STOCK_MAX] = clampMin(int.Parse(stockInfo[1]), appli.obj.Player.WORK_STOCK_SIZE_MIN);
						save_.ints[SAVEI_CARD_STOCK_MAX] = clampMin(int.Parse(stockInfo[2]), appli.obj.Player.CARD_STOCK_SIZE_MIN);
						save_.lngs[SAVEL_MONEY_STOCK_MAX] = clampMin(long.Parse(stockInfo[3]), appli.obj.Player.MONEY_STOCK_SIZE_MIN);
						Log.println("鱼饵继承 = " + int.Parse(stockInfo[0]));
						Log.println("材料继承 = " + int.Parse(stockInfo[1]));
						Log.println("卡牌继承 = " + int.Parse(stockInfo[2]));
						Log.println("金钱继承 = " + long.Parse(stockInfo[3]));
					}
					catch (System.Exception)
					{
						// broken format.
						save_.ints[SAVEI_FOOD_STOCK_MAX] = appli.obj.Player.FOOD_STOCK_SIZE_MIN;
						save_.ints[SAVEI_WORK_STOCK_MAX] = appli.obj.Player.WORK_STOCK_SIZE_MIN;
						save_.ints[SAVEI_CARD_STOCK_MAX] = appli.obj.Player.CARD_STOCK_SIZE_MIN;
						save_.lngs[SAVEL_MONEY_STOCK_MAX] = appli.obj.Player.MONEY_STOCK_SIZE_MIN;
					}
				}
				// The first three research entries are opened, with column 1 set to 1, and their
				// bonus scripts are applied. The camera is then reset to match the updated map.
				for (int j = 0; j < 3; j++)
				{
					player.openResearch[j][0] = YES;
					player.openResearch[j][1] = 1;
					fieldMapMana.readBonusScript(j, true);
				}
				fieldMapMana.initCamera();
			}
		}

		/// <summary>
		/// The chosen slot is written to the system save and persisted first, and only then is
		/// save_ rebuilt from the default tables. save_ must exist before initGameData(true) runs,
		/// because the carry-over block writes stock limits into it.
		/// </summary>
		public void newGame(int slot, string name)
		{
			currentSaveSlot_ = slot;
			sysSave_.ints[SYSSAVEI_CURRENT_SAVE] = slot;
			saveSystem();
			save_ = new Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
			save_.strs[SAVES_NAME] = name;
			player.playerName = name; // MyCanvas.load()でプレイヤー名を戻したいのでplayerにも入れておく
			init(); // どうせ読み込んでるのでこれで
			initGameData(true); // ゲームスタート
			// Quality defaults to 0 and becomes 1 when either screen side is 480 or less; for
			// example, a 480x800 screen gets 1.
			save_.ints[SAVEI_QUALITY] = 0;
			bririlin.unity.ui.IApplication currentApp = bririlin.unity.ui.IApplication.getCurrentApp();
			if (currentApp.getWidth() <= 480 || currentApp.getHeight() <= 480)
			{
				save_.ints[SAVEI_QUALITY] = 1;
			}
		}


		/*
		 * ゲームデータの取り扱い
		 */
		public byte[] packSaveData()
		{
			// Writes, in order: APPLI_VERSION, player data, map manager, each card, the
			// fixed-event counts, each guest event and each research entry. No counts are written
			// for the card, guest and research arrays, so reading back depends on those arrays
			// having the same lengths.
			ByteArrayOutputStream ms = null;
			DataOutputStream ds = null;
			try
			{
				ms = new ByteArrayOutputStream();
				ds = new DataOutputStream(ms);
				ds.writeInt(APPLI_VERSION);
				ap_.player.savePlayerData(ds);
				ap_.fieldMapMana.save(ds);
				for (int i = 0; i < ap_.cardList.Length; i++)
				{
					ap_.cardList[i].save(ds);
				}
				MyConnection.writeIntArrayToSp(ds, ap_.endFixedEventCount);
				for (int i = 0; i < ap_.guestEvent.Length; i++)
				{
					ap_.guestEvent[i].save(ds);
				}
				for (int i = 0; i < ap_.researchList.Length; i++)
				{
					ap_.researchList[i].save(ds);
				}
				// The byte array is taken before the finally block closes both streams, which
				// happens even when a section's save throws.
				return ms.toByteArray();
			}
			finally
			{
				MyConnection.streamSafeClose(ds);
				MyConnection.streamSafeClose(ms);
			}
		}

		/// <summary>
		/// Reads the sections in exactly the order packSaveData writes them. It replaces
		/// fieldMapMana with a newly loaded instance and loads the card, guest and research objects
		/// in place.
		/// </summary>
		public void unpackSaveData(byte[] save)
		{
			ByteArrayInputStream bs = null;
			DataInputStream dis = null;
			try
			{
				bs = new ByteArrayInputStream(save);
				dis = new DataInputStream(bs);
				// seriarize ver
				int ver = dis.readInt();
				ap_.player.loadPlayerData(dis);
				// Map,Vehicle
				ap_.fieldMapMana = FieldMapManager.load(dis);
				// CardList
				for (int i = 0; i < ap_.cardList.Length; i++)
				{
					ap_.cardList[i].load(dis);
				}
				// Guest
				int[] loadCount = MyConnection.readIntArrayFromSp(dis);
				// Copies the loaded counts over the start of the existing endFixedEventCount array
				// and leaves any later entries unchanged. A loaded array longer than the
				// destination makes Array.Copy throw.
				Array.Copy(loadCount, 0, ap_.endFixedEventCount, 0, loadCount.Length);
				for (int i = 0; i < ap_.guestEvent.Length; i++)
				{
					ap_.guestEvent[i].load(dis);
				}
				for (int i = 0; i < ap_.researchList.Length; i++)
				{
					ap_.researchList[i].load(dis);
				}
			}
			finally
			{
				MyConnection.streamSafeClose(dis);
				MyConnection.streamSafeClose(bs);
			}

			System.GC.Collect();
		}



		/*
		 * システムメニュー関連
		 */
		public void setSystemMenuExeNum(int num)
		{
			// Switching to a different screen resets its sub-state to IN_PROCESS_INIT, while
			// choosing the same screen again keeps its progress. Net ranking pushes a RankForm and
			// is marked IN_PROCESS_END straight away.
			if (systemMenuExeNum_ != num)
			{
				inProExeNum_ = IN_PROCESS_INIT;
			}
			// ネットランキング画面受け口
			if (num == SYSTEM_MENU_NETRANK)
			{
				form.FormManager.getInstance().push(new form.RankForm());
				inProExeNum_ = IN_PROCESS_END;
			}
			systemMenuExeNum_ = num;
		}

		/// <summary>
		/// Runs the handler for the current screen; each handler returns true once its screen has
		/// finished.
		/// </summary>
		public bool systemMenuPro()
		{
			bool isEnd = false;

			if (systemMenuExeNum_ == SYSTEM_MENU_SAVE)
			{
				isEnd = menuSystemSave();
			}
			if (systemMenuExeNum_ == SYSTEM_MENU_SETTING)
			{
				isEnd = this.menuSystemGameSetting();
			}

			if (systemMenuExeNum_ == SYSTEM_MENU_HELP)
			{
				isEnd = menuSystemHelp();
			}

			if (systemMenuExeNum_ == SYSTEM_MENU_NETRANK)
			{
				isEnd = menuNetRank();
			}
			if (systemMenuExeNum_ == SYSTEM_MENU_GAMEEND)
			{
				isEnd = menuGameEnd();
			}
			if (systemMenuExeNum_ == SYSTEM_MENU_GO_SITE)
			{
				isEnd = menuGoSite();
			}
			if (systemMenuExeNum_ == SYSTEM_MENU_TITLE)
			{
				isEnd = menuTitle();
			}

			// IN_PROCESS_INIT lasts only one frame, so a handler sees it exactly once and can run
			// its setup then, as menuSystemGameSetting does with the focus.
			if (inProExeNum_ == IN_PROCESS_INIT)
			{
				inProExeNum_ = 0;
			}

			if (isEnd)
			{
				// Resets the state on finish so the next time the menu is entered it starts from
				// setup again.
				inProExeNum_ = IN_PROCESS_INIT;
			}

			return isEnd;
		}

		/// <summary>
		/// Uses the same dispatch as systemMenuPro but only reads state, so drawing never advances
		/// a screen.
		/// </summary>
		public void drawSystemMenu(Graphics g)
		{
			if (systemMenuExeNum_ == SYSTEM_MENU_SAVE)
			{
				drawSystemSave(g);
			}
			if (systemMenuExeNum_ == SYSTEM_MENU_SETTING)
			{
				drawSystemSetteng(g);
			}
			if (systemMenuExeNum_ == SYSTEM_MENU_HELP)
			{
				drawMenuHelp(g);
			}
			if (systemMenuExeNum_ == SYSTEM_MENU_NETRANK)
			{
				drawMenuNetRank(g);
			}
			if (systemMenuExeNum_ == SYSTEM_MENU_GAMEEND)
			{
				drawMenuGameEnd(g);
			}
			if (systemMenuExeNum_ == SYSTEM_MENU_GO_SITE)
			{
				drawMenuGoSite(g);
			}
			if (systemMenuExeNum_ == SYSTEM_MENU_TITLE)
			{
				drawMenuTitle(g);
			}
		}

		/// <summary>
		/// The focus index is routed by menuExeNum_: the picture-book focus, the fishing-history
		/// focus, or inProFocus_ for every other menu.
		/// </summary>
		public int select_
		{
			get
			{
				if (menuExeNum_ == MENU_INFO_PICTURE_BOOK)
				{
					return pictureBookFocus_;
				}
				if (menuExeNum_ == MENU_INFO_FISHING_HISTORY)
				{
					return fishHistoryFocus_;
				}
				else
				{
					return inProFocus_;
				}
			}
			set
			{
				if (menuExeNum_ == MENU_INFO_PICTURE_BOOK)
				{
					pictureBookFocus_ = value;
				}
				else if (menuExeNum_ == MENU_INFO_FISHING_HISTORY)
				{
					fishHistoryFocus_ = value;
				}
				else
				{
					inProFocus_ = value;
				}
			}
		}

		/// <summary>
		/// Only the fishing-history menu has a scroll value. Every other menu reads 0, and writes
		/// to it are ignored.
		/// </summary>
		private int scrollValue_
		{
			get
			{
				if (menuExeNum_ == MENU_INFO_FISHING_HISTORY)
				{
					return fishHistoryWorkFocus_;
				}
				return 0;
			}
			set
			{
				if (menuExeNum_ == MENU_INFO_FISHING_HISTORY)
				{
					fishHistoryWorkFocus_ = value;
				}
			}

		}

		public void save()
		{
			saveGame();
		}

		public void loadSaveData()
		{
		}

		public void saveGame() {saveGame(false);}
		/// <summary>
		/// auto chooses between the auto-save and manual-save ranges, and the record number is the
		/// range base plus currentSaveSlot_. saveLine_ records the last step reached, which shows
		/// how far saving got if a write throws.
		/// </summary>
		public void saveGame(bool auto)
		{
			Rs rs = null;
			ByteArrayOutputStream ss = null;
			try
			{
				// single rs
				save_.ints[SAVEI_SAVEDATA_VERSION] = 1;
				save_.bins[SAVEB_IAPPLI] = packSaveData();
				saveLine_ = 0;
				rs = Rs.openRecordStore(RS_SYSTEM);
				rs.writeRecord((auto? RSSYS_AUTO1: RSSYS_SAVE1) + currentSaveSlot_, save_.toByteArray());
				saveLine_ = 31;
				// The slot summary (day, money and name) is written to sysSave_ at the same slot
				// offset and persisted by the following saveSystem call.
				sysSave_.ints[(auto?SYSSAVEI_AUTO1_DATE: SYSSAVEI_SAVE1_DATE) + currentSaveSlot_] = player.stateList[appli.obj.Player.STATE_DAY];
				sysSave_.strs[(auto?SYSSAVES_AUTO1_MONEY: SYSSAVES_SAVE1_MONEY) + currentSaveSlot_] = player.getMoney().ToString();
				sysSave_.strs[(auto?SYSSAVES_AUTO1_NAME: SYSSAVES_SAVE1_NAME) + currentSaveSlot_] = save_.strs[SAVES_NAME];
				saveLine_ = 1;
				saveSystem();
				saveLine_ = 2;
				if (mySystem.common.Config.PRINT)
				{
					int sizeL = save_.toByteArray().Length;
					// Prints whole kilobytes and then hundredths, without zero padding. For
					// example, 2560 bytes gives 2 and 512*100/1024=50, so "2.50kb", while 1050
					// bytes gives 26*100/1024=2 and prints "1.2kb".
					Log.println("save:" + sizeL + "byte (" + (sizeL / 1024) + "." + (sizeL % 1024 * 100 / 1024) + "kb)");
				}
				saveLine_ = 3;
			}
			finally
			{
				if (ss != null)
				{
					ss.close();
					ss = null;
				}
				if (rs != null)
				{
					rs.closeRecordStore();
					rs = null;
				}
			}
		}

		public void loadGame(int slot) { loadGame(slot, false); }
		/// <summary>
		/// The slot is stored and persisted before reading, so the current slot is updated even if
		/// loading then fails.
		/// </summary>
		public void loadGame(int slot, bool auto)
		{
			Rs rs = null;
			ByteArrayInputStream bs = null;
			currentSaveSlot_ = slot;
			sysSave_.ints[SYSSAVEI_CURRENT_SAVE] = slot;
			saveSystem();
			try
			{
				rs = Rs.openRecordStore(RS_SYSTEM);
				// The record is read with the static readRecord; the store opened on the previous
				// line is only closed in finally.
				byte[] data = Rs.readRecord(RS_SYSTEM, (auto? RSSYS_AUTO1: RSSYS_SAVE1) + currentSaveSlot_);
				save_ = new Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
				save_.load(data);
				// Default tables are built first and then overwritten by the packed data. The
				// order matters because unpackSaveData loads into the cardList, guestEvent and
				// researchList objects and replaces fieldMapMana.
				initGameData(false);
				unpackSaveData(save_.bins[SAVEB_IAPPLI]);
			}
			finally
			{
				if (bs != null)
				{
					bs.close();
					bs = null;
				}
				if (rs != null)
				{
					rs.closeRecordStore();
					rs = null;
				}
			}
		}

		private bool menuSystemSave()
		{
			// Saving happens synchronously in the frame that sees the save state. The soft labels
			// are cleared for that frame, and then the finished dialog waits for select or soft
			// key 2.
			if (inProExeNum_ == SVAE_PRO_SVAE_NOW)
			{
				gc_.setSoftLabel(string.Empty, string.Empty);
				save();
				inProExeNum_ = SVAE_PRO_SVAE_END;
			}

			if (inProExeNum_ == SVAE_PRO_SVAE_END)
			{
				gc_.setSoftLabel(string.Empty, STRTBL[STR_MODORU]);
				if (gc_.getKeyD(MyCanvas.KEY_SELECT) || gc_.getKeyD(MyCanvas.KEY_SOFT_2))
				{
					inProExeNum_ = IN_PROCESS_END;
				}
			}

			if (inProExeNum_ == IN_PROCESS_END)
			{
				return true;
			}

			return false;
		}

		private void drawSystemSave(Graphics g)
		{
			// The dialog is chosen by the same sub-state, so the saving and finished messages
			// follow menuSystemSave exactly.
			if (inProExeNum_ == SVAE_PRO_SVAE_NOW || inProExeNum_ == SVAE_PRO_SVAE_END)
			{
				if (inProExeNum_ == SVAE_PRO_SVAE_NOW)
				{
					EventWindow.drawDialog(g, STRTBL[STR_SAVE_CHU], EventWindow.DIALOG_TYPE_OK, -1);
				}
				if (inProExeNum_ == SVAE_PRO_SVAE_END)
				{
					EventWindow.drawDialog(g, STRTBL[STR_SAVE_FIN], EventWindow.DIALOG_TYPE_OK, -1);
				}
			}
		}

		private bool menuSystemGameSetting()
		{

			if (inProExeNum_ == IN_PROCESS_INIT)
			{
				inProFocus_ = SETTING_SPEED;
			}
			if (inProExeNum_ == GAME_SETTING_SCENE_SELECT)
			{
				gc_.setSoftLabel(string.Empty, STRTBL[STR_MODORU]);
				if (gc_.getKeyDtoA(MyCanvas.KEY_UP))
				{
					// Focus wraps around: with SETTING_END items, moving up from 0 goes to
					// SETTING_END-1, and moving down from the last item returns to 0.
					inProFocus_ = ((inProFocus_ - 1) + SETTING_END) % SETTING_END;
				}
				else
					if (gc_.getKeyDtoA(MyCanvas.KEY_DOWN))
					{

						inProFocus_ = (inProFocus_ + 1) % SETTING_END;
					}
				if (inProFocus_ == SETTING_SPEED)
				{
					if (gc_.getKeyDtoA(MyCanvas.KEY_RIGHT) || gc_.getKeyDtoA(MyCanvas.KEY_LEFT))
					{
						//シナリオが終了していないと切り替えられないように
						if (systemSettingInfo_[SYSTEM_ENDING_ALREADY] == 1)
						{
							// Left and right both toggle the speed between 0 and 1, and only once
							// the ending flag is set.
							systemSettingInfo_[SYSTEM_GAME_SPEED] = (systemSettingInfo_[SYSTEM_GAME_SPEED] + 1) % 2;
						}
					}
				}

				if (inProFocus_ == SETTING_BGM_VOLUME)
				{
					if (gc_.getKeyDtoA(MyCanvas.KEY_LEFT))
					{
						// BGM volume cycles through 0 to 5, so left from 0 gives 5. On iPhone the
						// volume is applied through proc_otherAudioIsPlaying(false) instead of
						// setting the BGM volume directly.
						ap_.systemSettingInfo_[SYSTEM_BGM_VOLUME] = ((ap_.systemSettingInfo_[SYSTEM_BGM_VOLUME] - 1) + 6) % 6;
						if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
						{
							proc_otherAudioIsPlaying(false);
						}
						else
						{
							sndManager.setVol(SoundManager.SOUND_BGM, SoundManager.toVol(ap_.systemSettingInfo_[SYSTEM_BGM_VOLUME]));
						}
					}
					if (gc_.getKeyDtoA(MyCanvas.KEY_RIGHT))
					{
						ap_.systemSettingInfo_[SYSTEM_BGM_VOLUME] = (ap_.systemSettingInfo_[SYSTEM_BGM_VOLUME] + 1) % 6;
						if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
						{
							proc_otherAudioIsPlaying(false);
						}
						else
						{
							sndManager.setVol(SoundManager.SOUND_BGM, SoundManager.toVol(ap_.systemSettingInfo_[SYSTEM_BGM_VOLUME]));
						}
					}
				}

				if (inProFocus_ == SETTING_SE_VOLUME)
				{
					if (gc_.getKeyDtoA(MyCanvas.KEY_LEFT))
					{
						// SE volume cycles through 0 to 5 like BGM and takes effect immediately. A
						// preview sound plays only when the new level is above 0.
						ap_.systemSettingInfo_[SYSTEM_SE_VOLUME] = ((ap_.systemSettingInfo_[SYSTEM_SE_VOLUME] - 1) + 6) % 6;
						sndManager.setVol(SoundManager.SOUND_SE, SoundManager.toVol(ap_.systemSettingInfo_[SYSTEM_SE_VOLUME]));
						if (0 < ap_.systemSettingInfo_[SYSTEM_SE_VOLUME])
						{
							sndManager.playSe(SE_1);
						}
					}
					if (gc_.getKeyDtoA(MyCanvas.KEY_RIGHT))
					{
						ap_.systemSettingInfo_[SYSTEM_SE_VOLUME] = (ap_.systemSettingInfo_[SYSTEM_SE_VOLUME] + 1) % 6;
						sndManager.setVol(SoundManager.SOUND_SE, SoundManager.toVol(ap_.systemSettingInfo_[SYSTEM_SE_VOLUME]));
						if (0 < ap_.systemSettingInfo_[SYSTEM_SE_VOLUME])
						{
							sndManager.playSe(SE_1);
						}
					}
				}

				if (gc_.getKeyD(MyCanvas.KEY_SELECT) || gc_.getKeyD(MyCanvas.KEY_SOFT_2))
				{
					inProExeNum_ = IN_PROCESS_END;
				}
			}


			if (inProExeNum_ == IN_PROCESS_END)
			{
				// Settings are saved once on leaving the screen, not on each change.
				ap_.saveSettingData();
				return true;
			}

			// The counter wraps before reaching int.MaxValue, so it never overflows.
			loopCounter_ = (loopCounter_ + 1) % int.MaxValue;
			return false;
		}
	}
}
