/*
 * Runs one tick of the field map's mode machine. Each call first handles cursor tracking, any
 * queued event windows and the background music. It then branches on proExeNum_: in map-select
 * mode it advances the simulation clock, spawns vehicles, progresses workers, research, tours,
 * titles and the money tables, and moves people; other modes pass control to their own handlers
 * and usually fall back to map select when those report done. Mode changes and queued windows in
 * ap_.subEvent are the main channel between ticks, and many steps return early so that only one
 * new window sequence starts per tick.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using ext;
using ext.util;
using mySystem;
using mySystem.common;
using mySystem.graph;
using mySystem.resource;
using mySystem.ui;
using mySystem.surface;

using appli;

using appli.resource;
using appli.script;
using appli.obj;
using appli.objectBase;

namespace appli.resource
{
	public partial class FieldMapManager {
		/// <summary>
		/// frameCount of 0 marks the tick that may read keys. When it is non-zero, map-select
		/// simulation still runs, but soft keys, cursor movement and selection are skipped, and
		/// every other mode except PRO_RESEARCH_END is skipped too. Every exit returns GO_TO_THIS.
		/// </summary>
		public int process(int frameCount)
		{
			// On non-input ticks, a pending event window freezes everything, including the clock.
			if(frameCount > 0 && 0 < ap_.subEvent.Count)
				return GO_TO_THIS;

			// Cursor tracking glides the cursor toward the caught chip, offset by one chip step,
			// and blocks the rest of the tick until it finishes.
			if(isBuildTrack_){
				int setX = catchMapChip_.pos.x + MapChip2.STEP_X;
				int setY = catchMapChip_.pos.y + MapChip2.STEP_Y;

				// Graph.easing computes each axis from the stored start cursor, the target and
				// catchFrame_. The 5 and 80 arguments are passed through as they stand.
				setX = Graph.easing(catchStartCursorX_ , setX, 5, catchFrame_, 80);
				setY = Graph.easing(catchStartCursorY_ , setY, 5, catchFrame_, 80);
				setCursor(setX,setY);
				// Resetting the hide wait keeps the cursor visible while it is being moved.
				cursorHideWait_ = 0;

				// The counter is pre-incremented, so tracking ends on the tick where catchFrame_
				// reaches 6. In map-select mode a select key press is then injected into the
				// canvas, so the chip is opened as if the player had pressed it.
				if(++catchFrame_ >= 6){
					if(proExeNum_ == PRO_MAP_SELECT){
						canvas_.keyClick(MyCanvas.KEY_SELECT);
					}
					isBuildTrack_ = false;
				}
			}
			if(isBuildTrack_)
				return GO_TO_THIS;

			// The modulo wraps the counter back to 0 just before the int limit. When animFrame_ is
			// Int32.MaxValue - 1, the sum equals MaxValue and the remainder is 0.
			MapChip2.animFrame_ = (MapChip2.animFrame_ + 1) % Int32.MaxValue;
			flashDrawFlag_ = true;
			
			// Debug build, editor only: holding Q or W feeds a synthetic pinch of -10 or +10 into
			// onTouchCamera, which stands in for touch zoom on the desktop.
			if(Config.DEBUG)
			{//DEBUG
				if(Application.platform == RuntimePlatform.WindowsEditor)
				{
					if(Input.GetKey(KeyCode.Q))
					{
						mySystem.surface.TouchEvent te = new mySystem.surface.TouchEvent();
						te.pinch = -10;
						onTouchCamera(12,0,te);
					}else
					if(Input.GetKey(KeyCode.W))
					{
						mySystem.surface.TouchEvent te = new mySystem.surface.TouchEvent();
						te.pinch = 10;
						onTouchCamera(12,0,te);
					}
				}
			}
			updateMiniMenu();

			// The first-talk fixed event is fired here on any tick in which it is still eligible,
			// before the queued windows are looked at.
			if(ap_.checkExeEvent(AppData.EVENT_FIRST_TALK))
				ap_.exeFixedEvent(AppData.EVENT_FIRST_TALK);

			// Only the head window is processed each tick. Any later windows wait until it closes,
			// which keeps dialog sequences in order.
			if(0 < ap_.subEvent.Count)
			{
				EventWindow ew = (EventWindow)ap_.subEvent[0];
				int returnNum = ew.process();

				// A window counts as finished on end, yes or no. Any other return keeps it on
				// screen, and the tick ends.
				if(returnNum == EventWindow.RETURN_STATE_END || returnNum == EventWindow.RETURN_STATE_DIALOG_YES || returnNum == EventWindow.RETURN_STATE_DIALOG_NO)
				{
					// A negative afterExeNum leaves the current mode unchanged. This lets windows
					// that were queued with -1 simply close.
					if(0 <= ew.afterExeNum)
					{
						proExeNum_ = ew.afterExeNum;
					}
					ap_.subEvent.Remove(ew);

					// Fishing mode needs its area redrawn. Every other target mode instead
					// schedules an offscreen map rebuild, unless the target is chip selection.
					if(proExeNum_ == PRO_FISHING)
					{
						updataFishingArea = true;
					}else
					{
						// Use-card mode without a selected card type cannot proceed, so control
						// drops back to map select.
						if(proExeNum_ == PRO_USE_CARD_MODE && ap_.player.useCardTypeFocus_ == AppData.ERR_NUM)
							proExeNum_ = PRO_MAP_SELECT;
						
						if(proExeNum_ != PRO_SELECT_MAP_CHIP)//カード使用からの変異点だったのでここだけnull禁止
							updateOffscreenMapFlag = true;
					}
					return GO_TO_THIS;
				}
				else
				{
					return GO_TO_THIS;
				}

			}else
			{
				// With no window pending and no fishing in progress, the music follows the parade
				// state. A parade of any type other than 5 plays the parade track, and type 5 or
				// no parade plays the map track.
				if(proExeNum_ != PRO_FISHING)
				{
					//イベント中のBGMの変更
					if(this.paradeList != null)
					{
						if(paradeList.type != 5){
							if(ap_.sndManager.playBgm(AppData.BGM_PRADE,true))
							{
							}
						}else{
							ap_.sndManager.playBgm(AppData.BGM_MAP,true);
						}
					}else
					{
						// The parade BGM flag is cleared whenever no parade is active.
						paradeBGMFlag_ = false;
						ap_.sndManager.playBgm(AppData.BGM_MAP,true);
					}
				}
			}


			// Main play mode. The simulation below advances once per call in this mode, whether or
			// not the tick reads input.
			if(proExeNum_ == PRO_MAP_SELECT)
			{
				gc_.setSoftLabel(AppData.STRTBL[AppData.STR_SOFT_SAVE],AppData.STRTBL[AppData.STR_SOFT_MENU]);



				// The soft keys are read only on the input tick. Either one switches mode and ends
				// the tick before any simulation runs.
				if(gc_.getKeyD(MyCanvas.KEY_SOFT_1) && frameCount == 0)
				{
					proExeNum_ = PRO_SAVE;
					ap_.setSystemMenuExeNum(AppData.SYSTEM_MENU_SAVE);

					return GO_TO_THIS;
				}else
				if(gc_.getKeyD(MyCanvas.KEY_SOFT_2) && frameCount == 0)
				{
					// The menu list is rebuilt on every menu open, so it reflects current state.
					ap_.menuExeList = null;
					ap_.menuExeList = ap_.createMenuExeList();

					proExeNum_ = PRO_MENU_MODE;
					return GO_TO_THIS;
				}




				ballonCount_ = (ballonCount_ + 1) % Int32.MaxValue;

				// Pending money deltas are folded into each of the first three time rows of
				// moneyTable, then cleared. Bonuses that write moneyTableAdd elsewhere, such as
				// the title rewards below, become visible only on the next map-select tick.
				for(int i = 0; i < 3; i++)
				{
					for(int j = 0; j < ap_.player.moneyTableAdd.Length; j++)
					{
						ap_.player.moneyTable[i][j][appli.obj.Player.TABLE_MONEY_IN] +=ap_.player.moneyTableAdd[j][appli.obj.Player.TABLE_MONEY_IN];
						ap_.player.moneyTable[i][j][appli.obj.Player.TABLE_MONEY_OUT] += ap_.player.moneyTableAdd[j][appli.obj.Player.TABLE_MONEY_OUT];
					}
				}

				for(int i = 0; i < ap_.player.moneyTableAdd.Length; i++)
				{
					ap_.player.moneyTableAdd[i][appli.obj.Player.TABLE_MONEY_IN] = 0;
					ap_.player.moneyTableAdd[i][appli.obj.Player.TABLE_MONEY_OUT] = 0;
				}

				// These are running maxima: the highest money held and the highest yearly guest
				// count seen.
				if(ap_.playPointMaxMoney <ap_.player.getMoney())
					ap_.playPointMaxMoney = ap_.player.getMoney();

				if(ap_.playPoint[AppData.PLAY_POINT_MAX_GUEST] < ap_.player.stateList[appli.obj.Player.STATE_GUEST_YEAR])
					ap_.playPoint[AppData.PLAY_POINT_MAX_GUEST] = ap_.player.stateList[appli.obj.Player.STATE_GUEST_YEAR];



				// Each tutorial-style fixed event fires at most when checkExeEvent allows it. The
				// tick ends right after it, so its window becomes the head of subEvent on the next
				// tick.
				if(ap_.player.getFoodsNum() < 5 && ap_.checkExeEvent(AppData.EVENT_FIRST_FOOD))
				{
					ap_.exeFixedEvent(AppData.EVENT_FIRST_FOOD);
					return GO_TO_THIS;
				}
				// A single harvestList entry whose second field is YES is enough to trigger the
				// first-harvest event.
				for(int i = 0; i < ap_.player.harvestList.Length; i++){
					if(ap_.player.harvestList[i][1] == AppData.YES && ap_.checkExeEvent(AppData.EVENT_FIRST_GET_HARVEST))
					{
						ap_.exeFixedEvent(AppData.EVENT_FIRST_GET_HARVEST);
						return GO_TO_THIS;
					}
				}

				// Only the head money balloon animates. It is removed once proBottomWindow reports
				// it has finished.
				if(0 < moveBalloon_.Count)
				{//お金窓
					appli.objectBase.ObjectBase ob = (appli.objectBase.ObjectBase)moveBalloon_[0];
					if(ob.proBottomWindow())
					{
						moveBalloon_.Remove(ob);
					}
				}else if(ap_.player.getMoney() <= 20000 && ap_.endFixedEventCount[AppData.EVNET_NO_MONEY] <1)
				{
					ap_.exeFixedEvent(AppData.EVNET_NO_MONEY);
					return GO_TO_THIS;
				}

				// Both the icon list and the worker list are walked backwards, so that removing
				// the current element does not shift entries that have not been visited yet.
				for(int i = moveIcon.Count - 1; 0 <= i; i--)
				{//動くアイコン
					appli.objectBase.ObjectBase ob = (appli.objectBase.ObjectBase)moveIcon[i];
					if(ob.moveIconPro())
					{
						moveIcon.Remove(ob);
					}
				}

				for(int i = workers_.Count - 1; 0 <= i; i--)
				{//家を建てる

					appli.objectBase.ObjectBase workerOwn = (appli.objectBase.ObjectBase)workers_[i];
					// workerProcess returning true means the worker's current action finished this
					// tick. Hammer workers may complete a construction; all other finished workers
					// just leave the list.
					if(workerOwn.workerProcess(this))
					{
						if(workerOwn.workerWorkType == appli.objectBase.ObjectBase.WORKER_WORK_HAMMER)
						{
							MapChip2 mc = getMapChip(workerOwn.workerArrayPos.x,workerOwn.workerArrayPos.y);

							//釣り場かつ親であるもの（もしくは釣り場でないもの）のみエフェクト発射
							//釣り場は1度に作ったもの全てを削除
							if((mc.defType == MapChip2.DEF_TYPE_FISHING_AREA  && mc.fishingAreaParent == AppData.YES)||mc.defType != MapChip2.DEF_TYPE_FISHING_AREA){

								// The job is complete when the chip's accumulated workTime, in
								// whole days, reaches the job's workTime divided by 10. For
								// example, a job workTime of 30 needs 3 days; with a TimeDayWidth
								// of 100, the chip must reach 300. Integer division truncates both
								// sides.
								if(ap_.workList[mc.workFocus].workTime / 10 <= mc.workTime / TimeDayWidth)
								{

									// workEndArrayPos_ and workEndType_ 0 tell the work-end screen
									// where construction finished and that a worker, not a card,
									// caused it.
									workEndArrayPos_.setPos(workerOwn.workerArrayPos.x,workerOwn.workerArrayPos.y);

									//釣り場はまとめて消える
									if(mc.defType == MapChip2.DEF_TYPE_FISHING_AREA)
									{
										List<object> fishingPondList = new List<object>();
										// The search collects every fishing-area chip that shares
										// the parent's connectID, reached from its anchor
										// position. initSearchFlag follows it immediately; keep
										// the two calls together.
										searchEqualDefTypeChip(fishingPondList,MapChip2.DEF_TYPE_FISHING_AREA,mc.connectID,mc.Apos.x,mc.Apos.y);
										initSearchFlag();

										int fishingPondIndex = 0;
										if(0 < fishingPondList.Count){
											//流してる釣り場をワーカーリストから削除する
											for(int pos = 0; pos < fishingPondList.Count; pos++)
											{
												MapChip2 mapChipPost = (MapChip2)fishingPondList[pos];//対象のマップチップ
												
												// Any worker standing on one of the collected chips
												// is dropped, so the whole pond finishes at once.
												for(int work = 0; work < workers_.Count; work++)
												{
													appli.objectBase.ObjectBase workers = (appli.objectBase.ObjectBase)workers_[work];
													if(mapChipPost.Apos.x == workers.workerArrayPos.x && mapChipPost.Apos.y == workers.workerArrayPos.y)
													{
														workers_.Remove(workers);
														fishingPondIndex++;
													}
												}
											}
										}else{
											workers_.Remove(workerOwn);
										}
									}else
									{
										workers_.Remove(workerOwn);
									}
									workEndType_ = 0;
									proExeNum_ = PRO_WORK_END;
									// Switching to PRO_WORK_END and returning stops the worker
									// loop midway. The remaining workers resume on the next
									// map-select tick.
									return GO_TO_THIS;
								}
							}
						}
						workers_.Remove(workerOwn);
					}
				}

				//評判範囲算出　評判に置く

				ap_.player.stateList[appli.obj.Player.STATE_HOUR] += 1;


				int hyouban = 0;
				carNowCount_++;
				// hyouban adds, for each active tour, the current popularity multiplied by that
				// tour's addPopular. mapNowParam_ still holds the previous tick's values here,
				// because it is recomputed later in this tick.
				for(int i = 0; i < tourList.Count; i++){
					int[] tourInfo = (int[])tourList[i];
					hyouban += this.mapNowParam_[PARAM_POPULAR] * ap_.tourList[tourInfo[TOUR_INFO_ID]].addPopular;
				}

				if(carNextCount_ <= carNowCount_)
				{
					carNowCount_ = 0;

					// The car interval shrinks as popularity approaches its maximum. For example,
					// popularity 40 of a maximum of 100 with no tours gives 40, then 60 after
					// subtraction, then 15 after the division by 4. With a TimeDayWidth of 140,
					// carNextCount_ becomes 140/7*15/3 = 100 ticks.
					int addCount = (mapNowParam_[PARAM_POPULAR] + hyouban) * 100 / this.mapMaxParam_[PARAM_POPULAR];
					addCount = 100-addCount;
					// At or above maximum popularity the value would be zero or negative. It is
					// clamped to 1, the division by 4 makes it 0, and the second clamp raises it
					// back to 1, the shortest interval.
					if(addCount <= 1)addCount = 1;
					addCount /= 4;
					if(addCount <= 0) addCount = 1;

					carNowCount_ = 0;
					carNextCount_ = TimeDayWidth / 7 * addCount / 3;

					// Parade types 0 to 2 set the interval to zero, so a car starts on every
					// following tick. Type 3 halves the interval, type 4 takes four fifths of it,
					// and type 5 replaces it with a fixed value of TimeDayWidth/7*25/3.
					if(paradeList != null)
					{
						if(paradeList.type == 0 || paradeList.type == 1  ||paradeList.type == 2)
						{
							carNextCount_ = 0;
						}else if(paradeList.type == 3)
						{
							carNextCount_ /= 2;
						}else if(paradeList.type == 4)
						{
							carNextCount_ = carNextCount_ * 4/5;
						}else if(paradeList.type == 5)
						{
							carNextCount_ = TimeDayWidth / 7 * 25/3;
						}
					}
					
					startingVehicleCheck(appli.obj.Vehicle.TYPE_CAR);
				}

				bool tunnelHoreFlag = false;
				// Trains run only if at least one chip whose unLockState is UNLOCK_STATE_OFF has
				// chipType 26 or 27.
				for(int i = 0; i < mapData.Length; i++)
				{
					for(int j = 0; j < mapData[i].Length; j++)
					{
						if(mapData[i][j].unLockState == MapChip2.UNLOCK_STATE_OFF)
						{
							if(mapData[i][j].chipType == 26 || mapData[i][j].chipType == 27 )
							{
								tunnelHoreFlag = true;
							}
						}
					}
				}

				if(tunnelHoreFlag)
				{
					trainNowCount_++;
					if(trainNextCount_ <= trainNowCount_)
					{
						trainNowCount_ = 0;
						
						// The train interval uses the car formula and is then tripled. Parade type
						// 5 uses TimeDayWidth/7*25, without the division by 3 that the car rule
						// applies.
						int addCount = (mapNowParam_[PARAM_POPULAR] + hyouban) * 100 / this.mapMaxParam_[PARAM_POPULAR];
						addCount = 100-addCount;
						
						if(addCount <= 1)addCount = 1;
						addCount /= 4;
						if(addCount <= 0) addCount = 1;
						
						trainNowCount_ = 0;
						trainNextCount_ = TimeDayWidth / 7 * addCount / 3;
						trainNextCount_ = trainNextCount_ * 300/100;

						if(paradeList != null)
						{
							if(paradeList.type == 0 || paradeList.type == 1  ||paradeList.type == 2)
							{
								trainNextCount_ = 0;
							}else if(paradeList.type == 3)
							{
								trainNextCount_ /= 2;
							}else if(paradeList.type == 4)
							{
								trainNextCount_ = trainNextCount_ * 4/5;
							}else if(paradeList.type == 5)
							{
								trainNextCount_ = TimeDayWidth / 7 * 25;
							}
						}
						
						startingVehicleCheck(appli.obj.Vehicle.TYPE_TRAIN);
					}
				}
				// carW keeps the day value from before any rollover. It is compared later to
				// detect that a day passed on this tick. oldW is overwritten right after the
				// rollover.
				int oldW = ap_.player.stateList[appli.obj.Player.STATE_DAY];
				int carW = ap_.player.stateList[appli.obj.Player.STATE_DAY];
				if(TimeDayWidth <= ap_.player.stateList[appli.obj.Player.STATE_HOUR])
				{
					ap_.player.stateList[appli.obj.Player.STATE_HOUR] = 0;
					ap_.player.stateList[appli.obj.Player.STATE_DAY] += 1;

					// oneWeekProcess runs once per day rollover, and an autosave is requested at
					// the same time.
					oneWeekProcess();
					autoSave_ = true;
				}

				oldW = ap_.player.stateList[appli.obj.Player.STATE_DAY];
				// STATE_DAY is split into three counters: nengetu counts blocks of 48 days, getsu
				// counts 4-day groups from 1 to 12 within a block, and sw is the position 1 to 4
				// within a group. For example, day 45 gives nengetu 1, getsu 12 and sw 2, and day
				// 48 gives nengetu 2, getsu 1 and sw 1.
				int nengetu = (oldW / 48) + 1;
				int getsu = ((oldW / 4) - ((oldW / 48) * 12)) + 1 ;
				int sw = (oldW % 4) + 1;

				// The ranking explanation event needs an exact hour match, half of TimeDayWidth,
				// so it is checked on only one tick of that day.
				if(nengetu == 1 && getsu == 11 && sw == 4 && TimeDayWidth/2 == ap_.player.stateList[appli.obj.Player.STATE_HOUR] && ap_.checkExeEvent(AppData.EVENT_RANKING_EXP))
					ap_.exeFixedEvent(AppData.EVENT_RANKING_EXP);


				// Dated news events are keyed on nengetu, getsu and sw. checkExeEvent keeps each
				// one from repeating while the date matches.
				if(nengetu == 1 && getsu == 11 && sw == 1 && ap_.checkExeEvent(AppData.EVENT_NEWS_1_11_1))
					ap_.exeFixedEvent(AppData.EVENT_NEWS_1_11_1);


				if(nengetu == 2 && getsu == 11 && sw == 1 && ap_.checkExeEvent(AppData.EVENT_NEWS_2_11_1))
					ap_.exeFixedEvent(AppData.EVENT_NEWS_2_11_1);


				if(nengetu == 3 && getsu == 11 && sw== 1 && ap_.checkExeEvent(AppData.EVENT_NEWS_3_11_1))
					ap_.exeFixedEvent(AppData.EVENT_NEWS_3_11_1);
				

				if(nengetu == 4 && getsu == 10 && sw== 1 && ap_.checkExeEvent(AppData.EVENT_NEWS_4_10_1))
					ap_.exeFixedEvent(AppData.EVENT_NEWS_4_10_1);
				

				if(nengetu == 5 && getsu == 11 && sw == 1 && ap_.checkExeEvent(AppData.EVENT_NEWS_5_11_1))
					ap_.exeFixedEvent(AppData.EVENT_NEWS_5_11_1);
				

				if(nengetu == 7 && getsu == 11 && sw == 1 && ap_.checkExeEvent(AppData.EVENT_NEWS_7_11_1))
					ap_.exeFixedEvent(AppData.EVENT_NEWS_7_11_1);

				// If any of the fixed events above queued a window, the tick stops here, so its
				// window shows before the steps that follow.
				if(0 < ap_.subEvent.Count)
					return GO_TO_THIS;
				


				// When getsu is a multiple of 4 and sw is 1, the steward message is queued at hour
				// 0. The ranking check follows at hour 100 of the same day.
				if(getsu %4 == 0 && sw == 1 && ap_.player.stateList[appli.obj.Player.STATE_HOUR] == 0)
				{
					addStewardWindow("排名有更新",false,ObjectBase.HITUJI_TALK_TYPE_SELECT_PLACE);
				}

				if(getsu %4 == 0 && sw == 1 && ap_.player.stateList[appli.obj.Player.STATE_HOUR] == 100){
					
					checkGetRanking();
					if(0 < ap_.subEvent.Count)
						return GO_TO_THIS;
					
				}

				// The year-end sequence fires at three quarters through the last day of getsu 12.
				// It queues the fixed event followed by a talk window that shows STATE_GUEST_YEAR.
				if(getsu == 12 && sw == 4 && TimeDayWidth*3/4 == ap_.player.stateList[appli.obj.Player.STATE_HOUR])
				{
					ap_.exeFixedEvent(AppData.EVENT_ONE_YEAR_END);

					string[] noStrs =
					{
						ext.util.Lib.LT("今年的来客数为\n<0>人。明年还要继续努力。",ap_.player.stateList[appli.obj.Player.STATE_GUEST_YEAR])
					};
					ap_.subEvent.Add(EventWindow.createTalkWindow(PRO_MAP_SELECT,EventWindow.TALK_CHAR_HITUJI,string.Empty,noStrs,string.Empty));

					return GO_TO_THIS;
				}
				
				if(getsu == 1 || getsu == 7)
				{
					// STATE_SHOP_COME_TIME stores the day value on which the card shop was opened.
					// This limits the shop to one opening per day value in those periods.
					if(sw == 3 && ap_.player.stateList[appli.obj.Player.STATE_SHOP_COME_TIME] != ap_.player.stateList[appli.obj.Player.STATE_DAY]){
						ap_.player.stateList[appli.obj.Player.STATE_SHOP_COME_TIME] = ap_.player.stateList[appli.obj.Player.STATE_DAY];
						
						ap_.subEvent.Add(EventWindow.createCardShopWindow(PRO_MAP_SELECT));
						return GO_TO_THIS;
					}
				}

				List<object> dialogWin = null;

				for(int i = 0; i < ap_.player.openResearch.Length; i++)
				{
					// A warning is queued 70 ticks before a research step matures, but only if the
					// invested money will reach the goal at that step.
					if(TimeDayWidth-70 == ap_.player.openResearch[i][4] )
					{
						if(ap_.researchList[i].maxMoney <= ap_.player.openResearch[i][3] + ap_.player.openResearch[i][2] ){
							Research re = ap_.researchList[i];
							addStewardWindow(ext.util.Lib.LT("｢<0>｣研究完成",re.name),false,ObjectBase.HITUJI_TALK_TYPE_OTHERS);
						}
					}
				}

				// Layout of each openResearch row as used here: [2] is the amount added per
				// matured step, [3] is the amount accumulated, [4] is a tick counter, [1] is the
				// completion count, and [5] flags a completion that still awaits its bonus. [5] is
				// cleared on every tick before it can be set again.
				for(int i = 0; i < ap_.player.openResearch.Length; i++)
				{
					ap_.player.openResearch[i][5] = AppData.NO;
					if(0 < ap_.player.openResearch[i][2])
					{
						ap_.player.openResearch[i][4] ++;
						
						//研究完了
						if(TimeDayWidth <= ap_.player.openResearch[i][4])
						{
							ap_.player.openResearch[i][4] = 0;
							ap_.player.openResearch[i][3] += ap_.player.openResearch[i][2];

							// On completion the row is reset and the goal rises by 500000 for the
							// next round. The end-script entries are turned into windows according
							// to their type.
							if(ap_.researchList[i].maxMoney <= ap_.player.openResearch[i][3])
							{
								if(dialogWin == null)
									dialogWin = new List<object>();

								ap_.player.openResearch[i][1] ++;
								ap_.player.openResearch[i][2] = 0;
								ap_.player.openResearch[i][3] = 0;
								ap_.player.openResearch[i][4] = 0;
								ap_.player.openResearch[i][5] = AppData.YES;


								Research re = ap_.researchList[i];
								
								re.maxMoney += 500000;
								
								for(int sc = 0; sc < re.endScript.Length; sc++)
								{
									int[] tableRe = re.endScript[sc];
									if(tableRe[0] == Research.EVENT_TYPE_TALK)
									{
										TalkData td = ap_.talkList[tableRe[1]];
										dialogWin.Add(EventWindow.createTalkWindow(-1,td.charID,td.charName,td.talkList,ap_.player.playerName));
									}
									
									if(tableRe[0] == Research.EVENT_TYPE_MESSAGE)
									{
										dialogWin.Add(EventWindow.createEventWindow(-1,tableRe[1],ap_.player.playerName));
									}
									if(tableRe[0] == Research.EVENT_TYPE_DIALOG)
									{
										dialogWin.Add(EventWindow.createDialogWindow(-1,ap_.dialogList[tableRe[1]],re.name));
									}
									if(tableRe[0] == Research.EVENT_TYPE_NEWS)
									{
										dialogWin.Add(EventWindow.createNewsWindow(-1,string.Empty,ap_.newsList[tableRe[1]],ap_.player.playerName));
									}
									
								}
							}
						}
					}
				}

				// Completion windows are appended after any already pending. The last one hands
				// control to PRO_RESEARCH_END, which applies the bonuses for every row flagged in
				// [5].
				if(dialogWin != null)
				{
					for(int i = 0; i < dialogWin.Count; i++)
					{
						EventWindow ew = (EventWindow)dialogWin[i];
						ap_.subEvent.Add(ew);
					}
					EventWindow lastWindow = (EventWindow)ap_.subEvent[ap_.subEvent.Count-1];
					lastWindow.afterExeNum = PRO_RESEARCH_END;
					return GO_TO_THIS;
				}



				// The steps in this block run once per day rollover.
				if(carW != ap_.player.stateList[appli.obj.Player.STATE_DAY])
				{
					for(int i = 0; i < ap_.player.moneyTable[appli.obj.Player.TABLE_TIME_WEEK].Length; i++)
					{
						ap_.player.moneyTable[appli.obj.Player.TABLE_TIME_WEEK][i][appli.obj.Player.TABLE_MONEY_IN] = 0;
						ap_.player.moneyTable[appli.obj.Player.TABLE_TIME_WEEK][i][appli.obj.Player.TABLE_MONEY_OUT] = 0;
					}

					// Weekly money rows are cleared before the first-news check. Returning early
					// here leaves the remaining daily steps undone for that rollover.
					if(ap_.checkExeEvent(AppData.EVENT_FIRST_NEWS))
					{
						ap_.exeFixedEvent(AppData.EVENT_FIRST_NEWS);
						return GO_TO_THIS;
					}

					if(0 < ap_.player.stateList[appli.obj.Player.STATE_HARVEST_UP_TIME])
						ap_.player.stateList[appli.obj.Player.STATE_HARVEST_UP_TIME]--;
					
					receiveVehicle();

					if(this.paradeList != null){
						// A parade with paradeTime 0 lasts one more day, because it is cleared
						// only once the count goes below zero.
						this.paradeList.paradeTime--;
						if(paradeList.paradeTime < 0)
							paradeList = null;
					}

					// While tours are unlocked but none is running, each idle day is counted. On
					// the 13th day a prompt is queued that leads into tour creation.
					if(ap_.player.stateList[appli.obj.Player.STATE_TOUR_OPEN] == AppData.YES && tourList.Count <= 0)
					{
						ap_.player.stateList[appli.obj.Player.STATE_TOUR_WAIT] ++;
						if(12 < ap_.player.stateList[appli.obj.Player.STATE_TOUR_WAIT])
						{
							ap_.player.stateList[appli.obj.Player.STATE_TOUR_WAIT] = 0;
							string[] noStrs =
							{
								AppData.STRTBL[AppData.STR_TOUR_SIMASYOU]
							};
							ap_.subEvent.Add(EventWindow.createTalkWindow(PRO_CREATE_TOUR,EventWindow.TALK_CHAR_HITUJI,string.Empty,noStrs,string.Empty));
							return GO_TO_THIS;
						}
					}

				}


				// At most one tour ends per tick, because of the return below. Any other expired
				// tours close on the following ticks.
				for(int i = 0; i < tourList.Count; i++){
					int[] tourInfo = (int[])tourList[i];

					if(tourInfo[TOUR_OPEN_TIME] <= ap_.player.stateList[appli.obj.Player.STATE_DAY])
					{
						MapChip2 tourMc = getMapChip(tourInfo[TOUR_INFO_POS_X],tourInfo[TOUR_INFO_POS_Y]);
						
						// The tour's host chip is reset, and everyone staying there is sent home,
						// before the result window is queued.
						tourMc.tourStayNow = AppData.NO;
						tourMc.tourFlag = AppData.NO;
						tourMc.tourFocus = AppData.ERR_NUM;
						tourMc.tourParadeHumanList = 0;
						
						//ツーリング撤去
						for(int stay = 0; stay < humans_.Count; stay++)
						{
							appli.obj.Human hu = (appli.obj.Human)humans_[stay];
							if(hu.stayPos_ != null && hu.stayPos_.x == tourInfo[TOUR_INFO_POS_X] && hu.stayPos_.y == tourInfo[TOUR_INFO_POS_Y])
							{
								//移動中のアニメを解除しておこう。
								hu.goHome(this);
							}
						}
						
						string[] noStrs =
						{
							ext.util.Lib.LT("<0>结束了",ap_.tourList[tourInfo[TOUR_INFO_ID]].name),
							ext.util.Lib.LT("这次的来客数为<0>人。",tourInfo[TOUR_INFO_GUEST]),
							AppData.STRTBL[AppData.STR_TOUR_KEKKA4]
						};
						ap_.subEvent.Add(EventWindow.createTalkWindow(PRO_CREATE_TOUR,EventWindow.TALK_CHAR_HITUJI,string.Empty,noStrs,string.Empty));


						//開放情報削除
						tourList.Remove(tourInfo);
						
						return GO_TO_THIS;
					}
					
				}

				// oldMonth_ holds the getsu value from the last settlement, so settlement runs on
				// the first tick with a new value.
				if(oldMonth_ != getsu)
				{
					oldMonth_ = getsu;

					int cost = colAllCost();
					int incomeAndExpenditure = 0;
					// Only money-in values from rows before TABLE_GUEST count toward the reported
					// total. All month rows are cleared while they are summed.
					for(int i = 0; i < ap_.player.moneyTable[appli.obj.Player.TABLE_TIME_MONTH].Length; i++)
					{
						if(i < appli.obj.Player.TABLE_GUEST)
							incomeAndExpenditure += ap_.player.moneyTable[appli.obj.Player.TABLE_TIME_MONTH][i][appli.obj.Player.TABLE_MONEY_IN];
						ap_.player.moneyTable[appli.obj.Player.TABLE_TIME_MONTH][i][appli.obj.Player.TABLE_MONEY_IN] = 0;
						ap_.player.moneyTable[appli.obj.Player.TABLE_TIME_MONTH][i][appli.obj.Player.TABLE_MONEY_OUT] = 0;
					}

					addStewardWindow(ext.util.Lib.LT("本月全体的收支是<0>金",currency(incomeAndExpenditure)),false,ObjectBase.HITUJI_TALK_TYPE_OTHERS);
					addStewardWindow(ext.util.Lib.LT("维持费是<0>金",currency(cost)),false,ObjectBase.HITUJI_TALK_TYPE_OTHERS);
					// The upkeep cost is deducted right after the two messages are queued. The
					// balance is the summed income minus the cost, and its sign picks the deficit
					// or surplus message.
					ap_.player.subMoney(cost);

					int balance = incomeAndExpenditure - cost;
					
					if(balance < 0)
					{
						addStewardWindow(ext.util.Lib.LT("<0>金的赤字",currency(balance)),false,ObjectBase.HITUJI_TALK_TYPE_OTHERS);
					}else{
						addStewardWindow(ext.util.Lib.LT("<0>金的黑字",currency(balance)),false,ObjectBase.HITUJI_TALK_TYPE_OTHERS);
					}
				}

				// A change of nengetu resets the yearly money rows, the per-chip guest counters
				// and the yearly guest count, then ends the tick.
				if(oldYear_ != nengetu)
				{
					oldYear_ = nengetu;
					
					//1月１日にお金を決算
					for(int i = 0; i < ap_.player.moneyTable[appli.obj.Player.TABLE_TIME_YEAR].Length; i++)
					{
						ap_.player.moneyTable[appli.obj.Player.TABLE_TIME_YEAR][i][appli.obj.Player.TABLE_MONEY_IN] = 0;
						ap_.player.moneyTable[appli.obj.Player.TABLE_TIME_YEAR][i][appli.obj.Player.TABLE_MONEY_OUT] = 0;
					}

					//インフォメーションクリア
					for(int i = 0; i < mapData.Length; i++)
					{
						for(int j = 0; j < mapData[i].Length; j++)
						{
							mapData[i][j].infoOfficeGuest = 0;
							mapData[i][j].hotelComeGuest = 0;
						}
					}

					ap_.player.stateList[appli.obj.Player.STATE_GUEST_YEAR] = 0;

					return GO_TO_THIS;
				}



				//マップ数字パラメータ
				int nature = 0;
				int sightseeing = 0;
				int popular = 0;
				// Each chip's own process runs here. Only chips whose unLockState is
				// UNLOCK_STATE_OFF add to the map totals, and those totals replace mapNowParam_ in
				// full on every tick.
				for(int i = 0; i < mapData.Length; i++)
				{
					for(int j = 0; j < mapData[i].Length; j++)
					{
						mapData[i][j].process(this);

						if(mapData[i][j].unLockState == MapChip2.UNLOCK_STATE_OFF)
						{
							nature += mapData[i][j].defParamNature;
							sightseeing += mapData[i][j].defParamSightseeing;
							popular += mapData[i][j].defPramaPopular;
							
						}
					}
				}
				mapNowParam_[PARAM_NATURE] = nature;
				mapNowParam_[PARAM_SIGHTSEEING] = sightseeing;
				mapNowParam_[PARAM_POPULAR] = popular;




				//称号受け取り取得

				if(ap_.player.getTitleFocus != AppData.ERR_NUM)
				{

					if(ap_.player.getTitleTermMoney < ap_.player.getMoney())
						ap_.player.getTitleTermMoney = ap_.player.getMoney();

					if(ap_.player.getTitleTermGuest < ap_.player.stateList[appli.obj.Player.STATE_GUEST_YEAR])
						ap_.player.getTitleTermGuest = ap_.player.stateList[appli.obj.Player.STATE_GUEST_YEAR];
				}

				//2週ごとに称号判定
				if(sw%2==0 && old2Week_ != sw )
				{
					// Title 0 opens once STATE_GUEST_YEAR exceeds 5.
					if(ap_.player.getTitleFocus == 0 && 5 < ap_.player.stateList[appli.obj.Player.STATE_GUEST_YEAR] && ap_.player.openTitle[0] == AppData.NO )
					{
						ap_.player.openTitle[0] = AppData.YES;
						exeTitleScript(ap_.titleList[0].openScript);
						ap_.subEvent.Add(EventWindow.createTitleWindow(-1));
						ap_.addMenuNewMark(AppData.CALL_MENU_ACTION_TITLE);
					}

					old2Week_ = sw;


					int titleNum = ap_.player.getTitleFocus;
					// A title is awarded when it is open, not yet obtained, and both tracked
					// maxima meet its terms. getTitleList stores the day it was obtained; ERR_NUM
					// means not yet obtained.
					if(ap_.player.openTitle[titleNum] == AppData.YES && ap_.player.getTitleList[ap_.player.getTitleFocus] == AppData.ERR_NUM
					   && ap_.titleList[titleNum].termGuest <= ap_.player.getTitleTermGuest && ap_.titleList[titleNum].termMoney <= ap_.player.getTitleTermMoney)
					{
						getTitlefocus_ = ap_.player.getTitleFocus;
						ap_.player.getTitleList[getTitlefocus_] = ap_.player.stateList[appli.obj.Player.STATE_DAY];
						
						titleBonus();
						
						if(ap_.playPointMaxMoney <ap_.player.getMoney())
							ap_.playPointMaxMoney = ap_.player.getMoney();

						//エンディング処理
						bool endingFlag = true;
						// The ending is reached only when no entry of getTitleList is still
						// ERR_NUM.
						for(int i = 0; i < ap_.player.getTitleList.Length; i++)
						{
							if(ap_.player.getTitleList[i] == AppData.ERR_NUM)
							{
								endingFlag = false;
							}
						}
						
						if(endingFlag)
						{
							ap_.systemSettingString_[AppData.SYSTEMSTR_ED_CARDS] = ap_.player.getEndingCardList();
							// PLAY_POINT_TITLE_ALL_OK keeps the earliest day on which all titles
							// were obtained. A value of 0 counts as unset.
							if(ap_.playPoint[AppData.PLAY_POINT_TITLE_ALL_OK] == 0
							   || ap_.player.stateList[appli.obj.Player.STATE_DAY] < ap_.playPoint[AppData.PLAY_POINT_TITLE_ALL_OK] )
							{
								ap_.playPoint[AppData.PLAY_POINT_TITLE_ALL_OK] = ap_.player.stateList[appli.obj.Player.STATE_DAY];
							}
							
							string eding = string.Empty;
							// Four save maxima are halved and joined with commas, then stored with
							// the ending data and saved immediately.
							eding += apdat_.save_.ints[AppData.SAVEI_FOOD_STOCK_MAX]/2 + "," + apdat_.save_.ints[AppData.SAVEI_WORK_STOCK_MAX]/2 + "," + apdat_.save_.ints[AppData.SAVEI_CARD_STOCK_MAX]/2 + "," + apdat_.save_.lngs[AppData.SAVEL_MONEY_STOCK_MAX]/2;
							
							ap_.systemSettingString_[AppData.SYSTEMSTR_ED_STOCK_MAX] = eding;
							ap_.systemSettingInfo_[AppData.SYSTEM_ENDING_ALREADY] = 1;
							ap_.saveSettingData();
						}

						
						exeTitleScript(ap_.titleList[titleNum].getScript);

						ap_.player.getTitleTermMoney = 0;
						ap_.player.getTitleTermGuest = 0;
						// The focus moves to the next title and is clamped at the last index. The
						// pursuit counters start again from zero.
						ap_.player.getTitleFocus += 1;
						if(ap_.player.getTitleList.Length-1 < ap_.player.getTitleFocus)
							ap_.player.getTitleFocus = ap_.player.getTitleList.Length-1;

						// This step needs at least one window in subEvent, which the title scripts
						// queue above. The last window returns control to map select.
						EventWindow lastWindow = (EventWindow)ap_.subEvent[ap_.subEvent.Count-1];
						lastWindow.afterExeNum = PRO_MAP_SELECT;
						return GO_TO_THIS;
					}
				}

				// On a day rollover, openings are checked in priority order: research, then
				// services, then dishes, then the focused title, then tours. Only the first match
				// is handled on that tick.
				if(carW != ap_.player.stateList[appli.obj.Player.STATE_DAY])
				{
					int pos = researchOpenCheck();
					if(pos != -1)
					{
						// The menu's new mark is set only the first time a research entry opens.
						// Its script windows are queued on every opening.
						if(ap_.player.openResearch[pos][0] == AppData.NO)
						{
							ap_.player.openResearch[pos][0] = AppData.YES;
							ap_.addMenuNewMark(AppData.CALL_MENU_RESEARCH);
						}

						Research re = ap_.researchList[pos];
						
						for(int sc = 0; sc < re.script.Length; sc++)
						{
							int[] tableRe = re.script[sc];
							if(tableRe[0] == Research.EVENT_TYPE_TALK)
							{
								TalkData td = ap_.talkList[tableRe[1]];
								ap_.subEvent.Add(EventWindow.createTalkWindow(-1,td.charID,td.charName,td.talkList,re.name));
							}
							
							if(tableRe[0] == Research.EVENT_TYPE_MESSAGE)
							{
								ap_.subEvent.Add(EventWindow.createEventWindow(-1,tableRe[1],ap_.player.playerName));
							}
							if(tableRe[0] == Research.EVENT_TYPE_DIALOG)
							{
								ap_.subEvent.Add(EventWindow.createDialogWindow(-1,ap_.dialogList[tableRe[1]],ap_.player.playerName));
							}
							if(tableRe[0] == Research.EVENT_TYPE_NEWS)
							{
								ap_.subEvent.Add(EventWindow.createNewsWindow(-1,string.Empty,ap_.newsList[tableRe[1]],ap_.player.playerName));
							}
							
						}

						return GO_TO_THIS;
					}else {

						pos = checkNewService(AppData.ERR_NUM);
						if(pos != -1)
						{
							openServeicePro(pos);
							return GO_TO_THIS;
						}else {

							pos = checkOpenDish(AppData.ERR_NUM);
							if(pos != -1)
							{
								openDishPro(pos);
								return GO_TO_THIS;
							}

							if(ap_.player.getTitleFocus != 0 && ap_.player.openTitle[ap_.player.getTitleFocus] == AppData.NO)
							{
								ap_.player.openTitle[ap_.player.getTitleFocus] = AppData.YES;
								exeTitleScript(ap_.titleList[ap_.player.getTitleFocus].openScript);
								ap_.subEvent.Add(EventWindow.createTitleWindow(-1));
								ap_.addMenuNewMark(AppData.CALL_MENU_ACTION_TITLE);
								return GO_TO_THIS;
							}

							pos = checkOpenTour(AppData.ERR_NUM);
							if(pos != -1){
								openTourPro(pos);
								return GO_TO_THIS;
							}

						}

					}

				}


				// When a guest group's fun process reports done, its experience is compared with
				// the threshold for its level. funExpList[type][sex] holds the experience and
				// [type][MAN_LV + sex] holds the level.
				for(int i = this.funExpAddNum.Count-1;0 <= i; i--)
				{
					appli.objectBase.ObjectBase ob = (appli.objectBase.ObjectBase)funExpAddNum[i];
					
					if(ob.funAddProcess(this))
					{
						int lv = funExpList[ob.funHumanType_][MAN_LV + ob.funHumanSex_];
						int[][] dt = new int[4][];
						for(int j = 0; j < dt.Length; j++)
						{
							dt[j] = new int[2];
						}

						int neddExp = 0;
						int neddPrize = 0;

						// Higher levels need more experience but give a smaller prize. For
						// example, level 15 needs 200 and calls getRand with 2 and 4, because
						// 2*15/10+1 = 4. Level 0 or 1 needs 30 and calls getRand with 7 and 11.
						if(21<= lv)
						{
							neddExp = 300;
							neddPrize = 1;
						}else if(11<= lv && lv <= 20)
						{
							neddExp = 200;
							neddPrize = 2;
						}else if(3<= lv && lv <= 10)
						{
							neddExp = 75;
							neddPrize = 3;
						}else if(lv == 2){
							neddExp = 60;
							neddPrize = 5;
						}else{
							neddExp = 30;
							neddPrize = 7;
						}
						if(neddExp <= funExpList[ob.funHumanType_][ob.funHumanSex_])
						{
							funExpList[ob.funHumanType_][ob.funHumanSex_] = 0;
							funExpList[ob.funHumanType_][MAN_LV + ob.funHumanSex_] +=1;

							// dt is a 4 by 2 table, and only the cell for this guest type and sex
							// is filled before the level-up window shows it.
							dt[ob.funHumanType_][ob.funHumanSex_] = gc_.getRand(neddPrize,neddPrize*15/10+1);
							exeGuestEvent(ob.funHumanType_,ob.funHumanSex_);
							ap_.subEvent.Add(EventWindow.createFunListWindow(PRO_FUN_ADD,EventWindow.FUN_LIST_MODE_UP_DOWN,funList_,dt));

							funExpAddNum.Remove(ob);
							return GO_TO_THIS;
						}else{
							funExpAddNum.Remove(ob);
						}
					}
				}


				for(int i = trains_.Count-1;0 <= i; i--)
				{
					appli.obj.Vehicle ve = (appli.obj.Vehicle)trains_[i];

					if(ve.process(this))
					{					
						trains_.Remove(ve);
					}
				}








				//移動
				int nowMove = 0;

				//マップチップ滞在リセット
				resetStayTable();


				for(int i = humans_.Count-1;0 <= i; i--)
				{
					appli.obj.Human hu = (appli.obj.Human)humans_[i];
					if(hu.vehicleType_ == MapChip2.VEHICLE_STOP_TYPE_CAR)
					{
						nowMove ++;
					}

					// A human whose process reports done gets its stay position recorded before it
					// is removed.
					if(hu.process(this,i))
					{
						//滞在情報新規登録
						if(hu.stayPos_ != null){
							setStayTable(hu,hu.stayPos_.x,hu.stayPos_.y,hu.paradeNum,null);
						}

						humans_.Remove(hu);
					}
				}

















				//無操作やスクロールなど
				if(frameCount == 0)
				{
					moveCursor();

				}

				//プレイモード時のみの△ボタンすべて

				if(gc_.getKeyD(MyCanvas.KEY_SELECT) && frameCount == 0)
				{
					//建設現場はツアー、仕事関係ではクリックできない
					if(getMapChip() != null && getMapChip().defType != MapChip2.DEF_TYPE_ROAD){

						MapChip2 selectedChip = getParentPanel(arrayPos_.x,arrayPos_.y);
						
						//エラー防止
						if(selectedChip == null)
							selectedChip = getMapChip(arrayPos_.x,arrayPos_.y);
						
						if(selectedChip.presentFlag == AppData.YES){
							ap_.subEvent.Add(EventWindow.createPresentWindow(-1,selectedChip));
							return GO_TO_THIS;
						}
						
						
						// Chips with neither a tour nor a job open chip selection. A tour opens
						// the tour-delete check, and a job in progress only shows a steward
						// message.
						if(selectedChip.tourFlag == AppData.NO && selectedChip.workFocus == AppData.ERR_NUM){

							proExeNum_ = PRO_SELECT_MAP_CHIP;
							initSelectMapChip();
						}else
						if(selectedChip.tourFlag == AppData.YES)
						{
							proExeNum_ = PRO_TOUR_DELETE_CHECK;
						}else
						if(selectedChip.workFocus != AppData.ERR_NUM)
						{
							addStewardWindow(AppData.STRTBL[AppData.STR_KOUZITYU],true,ObjectBase.HITUJI_TALK_TYPE_OTHERS);
						}
					}
					else{
						// Road or empty positions can only be selected when the chip at the cursor
						// is sea.
						MapChip2 selectedChip = getMapChip(arrayPos_.x,arrayPos_.y);
						//ツアー　仕事に関わらず、可能であるもの

						if(selectedChip != null && selectedChip.chipType == MapChip2.CHIP_SEA)
						{
							proExeNum_ = PRO_SELECT_MAP_CHIP;
							initSelectMapChip();
						}
					}
				}






				// The give-up flag is consumed here, so its message shows once.
				if(apdat_.player.giveUpCard_)
				{
					apdat_.player.giveUpCard_ = false;
					addStewardWindow("卡牌满了，只能放弃。",false,ObjectBase.HITUJI_TALK_TYPE_OTHERS);
				}








				//プレイモード時のみのメインメニューボタン
			}else if(proExeNum_ == PRO_MENU_MODE && frameCount == 0){

				// Of the menu results, EXE_MENU, WORK and TOUR rebuild the offscreen map. CLOSE,
				// WORK and TOUR switch the mode.
				int menuExeNum = ap_.proMenu();

				if(menuExeNum == AppData.MENU_RETURN_STATE_EXE_MENU)
					updateOffscreenMapFlag = true;

				if(menuExeNum == AppData.MENU_RETURN_STATE_CLOSE)
					proExeNum_ = PRO_MAP_SELECT;

				if(menuExeNum == AppData.MENU_RETURN_STATE_WORK)
				{
					updateOffscreenMapFlag = true;
					proExeNum_ = PRO_WORK_SELECT;
				}

				if(menuExeNum == AppData.MENU_RETURN_STATE_TOUR)
				{
					updateOffscreenMapFlag = true;
					proExeNum_ = PRO_CREATE_TOUR;
				}



			}else if(proExeNum_ == PRO_SELECT_MAP_CHIP && frameCount == 0){

				int retMapProNum = proSelectMapChip();
				if(retMapProNum == SELECT_MAP_CHIP_RETURN_STATE_MAP)
					proExeNum_ = PRO_MAP_SELECT;

				// Entering fishing mode sets fishAreaFirstDrawFrame_ so the area is drawn on its
				// first frame.
				if(retMapProNum == SELECT_MAP_CHIP_RETURN_STATE_FISH_AREA)
				{
					proExeNum_ = PRO_FISHING;
					fishAreaFirstDrawFrame_ = true;
				}


			}else if(proExeNum_ == PRO_SAVE && frameCount == 0){

				if(ap_.systemMenuPro())
					proExeNum_ = PRO_MAP_SELECT;
				

			}else if(proExeNum_ == PRO_USE_CARD_MODE && frameCount == 0){//カードを使用だとかそんな感じのところ

				//カードタイプフォーカス選択されていなかったら諦める
				if(ap_.player.useCardTypeFocus_ != AppData.ERR_NUM)
				{
					int retNum = proUseCard();
					if(retNum == USE_CARD_RETURN_STATE_COMPLETE)
					{

						// A full transformation whose card has a positive sum of addPoints_ plays
						// the work-end sequence at the card's position, with workEndType_ 1.
						// Otherwise the game returns to the map.
						if(isChangeNone_){//完全変化したら
							int typePoint = 0;
							foreach(int pointFocus in ap_.cardList[ap_.player.useCardTypeFocus_].addPoints_)
							{
								typePoint += pointFocus;
							}

							if(typePoint > 0)
							{
								workEndArrayPos_.x = useCardArrayPos_.x;
								workEndArrayPos_.y = useCardArrayPos_.y;
								workEndType_ = 1;
								proExeNum_ = PRO_WORK_END;
							}else{
								proExeNum_ = PRO_MAP_SELECT;
							}
						}else{
							proExeNum_ = PRO_MAP_SELECT;
						}
					}else if(retNum == USE_CARD_RETURN_STATE_RETURN)
					{
						proExeNum_ = PRO_MAP_SELECT;
					}
				}

			}else if(proExeNum_ == PRO_TOUR_DELETE_CHECK && frameCount == 0)
			{
				if(proTourDetails())
				{
					proExeNum_ = PRO_MAP_SELECT;
				}

			}else if(proExeNum_ == PRO_WORK_END && frameCount == 0){
				if(proWorkEnd()){
					proExeNum_ = PRO_MAP_SELECT;
				}

			}else if(proExeNum_ == PRO_FUN_ADD && frameCount == 0){

				proExeNum_ = PRO_MAP_SELECT;

			}else if(proExeNum_ == PRO_GET_TITLE && frameCount == 0){


				int[][] getTitle;

				// Each bonus entry holds its type in [0]. Card rewards take an id from [1] and a
				// count from [2]; work, food and money rewards take an amount from [1], and these
				// go into moneyTableAdd, which the map-select tick folds into moneyTable.
				getTitle = ap_.titleList[getTitlefocus_].bonusScript;
				addStewardWindow(ext.util.Lib.LT("获得了「<0>」",ap_.titleList[getTitlefocus_].name),false,ObjectBase.HITUJI_TALK_TYPE_OTHERS);

				for(int i = 0; i < getTitle.Length; i++)
				{
					int[] bonusEvent = getTitle[i];




					if(bonusEvent[0] == TitleList.BONUS_SCR_CARD)
					{
						int cardId = bonusEvent[1];
						int addCardNum = bonusEvent[2];
						ap_.player.addCard(cardId,addCardNum);

						addStewardWindow(ext.util.Lib.LT("<0>获赠了<1>张", ap_.cardList[cardId].name +"\t"+ addCardNum),false,ObjectBase.HITUJI_TALK_TYPE_OTHERS);
					}
					if(bonusEvent[0] == TitleList.BONUS_SCR_WORK)
					{

						ap_.player.addWorkPoint(bonusEvent[1]);
						ap_.player.moneyTableAdd[appli.obj.Player.TABLE_WORK_POINT][appli.obj.Player.TABLE_MONEY_IN] += bonusEvent[1];

						addStewardWindow(ext.util.Lib.LT("<0>获赠了<1>个","材料" +"\t"+ bonusEvent[1]),false,ObjectBase.HITUJI_TALK_TYPE_OTHERS);
					}
					if(bonusEvent[0] == TitleList.BONUS_SCR_FOOD)
					{
						ap_.player.moneyTableAdd[appli.obj.Player.TABLE_FOOD][appli.obj.Player.TABLE_MONEY_IN] += bonusEvent[1];
						ap_.player.addFood(bonusEvent[1]);

						addStewardWindow(ext.util.Lib.LT("<0>获赠了<1>个","鱼饵" +"\t"+ bonusEvent[1]),false,ObjectBase.HITUJI_TALK_TYPE_OTHERS);
					}
					if(bonusEvent[0] == TitleList.BONUS_SCR_MONEY)
					{
						ap_.player.addMoney(bonusEvent[1]);
						ap_.player.moneyTableAdd[appli.obj.Player.TABLE_AOTHR][appli.obj.Player.TABLE_MONEY_IN] += bonusEvent[1];

						addStewardWindow(ext.util.Lib.LT("获赠了<0>金的奖金",currency(bonusEvent[1])),false,ObjectBase.HITUJI_TALK_TYPE_OTHERS);
					}
				}

				proExeNum_ = PRO_MAP_SELECT;
				
			}else if(proExeNum_ == PRO_GET_SERVICE && frameCount == 0){
				
				proExeNum_ = PRO_MAP_SELECT;
				
			}else if(proExeNum_ == PRO_FIND_NEW_FISH && frameCount == 0){
				
				proExeNum_ = PRO_MAP_SELECT;
				
			}else if(proExeNum_ == PRO_FINE_NEW_TITLE && frameCount == 0){

				proExeNum_ = PRO_MAP_SELECT;
				
			}else if(proExeNum_ == PRO_WORK_SELECT && frameCount == 0){
				//会話イベント

				if(ap_.checkExeEvent(AppData.EVENT_FIRST_WORK_SELECT))
				{
					ap_.exeFixedEvent(AppData.EVENT_FIRST_WORK_SELECT);
				}





				if(proWorkSelect()){
					proExeNum_ = PRO_MAP_SELECT;
				}

			}else if(proExeNum_ == PRO_CREATE_TOUR && frameCount == 0){
				
				if(proCreateTour()){

					proExeNum_ = PRO_MAP_SELECT;
				}

			}else if(proExeNum_ == PRO_FIND_NEW_TOUR && frameCount == 0){
				
				proExeNum_ = PRO_MAP_SELECT;
				






			}else if(proExeNum_ == PRO_FISHING && frameCount == 0){

				// The fishing area is created lazily on the first input tick of fishing mode, from
				// the parent panel or the chip under the cursor.
				if(fishArea_ == null)
				{
					ap_.menuMainFocus_  =0;
					ap_.sndManager.playBgm(AppData.BGM_FISHING,true);
					MapChip2 mc = getParentPanel(arrayPos_.x,arrayPos_.y);
					if(mc == null)
						mc = getMapChip(arrayPos_.x,arrayPos_.y);

					fishArea_ = new FishAreaManager(mc.getFishingAreaName());
					fishArea_.init(mc);

					updataFishingArea = true;
				}

				// When the fishing area finishes, it is discarded and chip selection reopens on
				// the same spot.
				if(fishArea_.process())
				{
					fishArea_ = null;
					ap_.menuMainFocus_ = 0;
					this.flashDrawFlag_ = true;
					proExeNum_ = PRO_SELECT_MAP_CHIP;
					initSelectMapChip();
				}



			}else if(proExeNum_ == PRO_RESEARCH_END){

				bool tourWarpFlag = false;

				for(int i = 0; i < ap_.player.openResearch.Length; i++)
				{
					// readBonusScript runs only for rows flagged [5]. If any of them returns true,
					// the game goes to tour creation instead of the map.
					if(ap_.player.openResearch[i][5] == AppData.YES && readBonusScript(i))
					{
						tourWarpFlag = true;
					}
					ap_.player.openResearch[i][5] = AppData.NO;
				}

				if(tourWarpFlag)
					proExeNum_ = PRO_CREATE_TOUR;
				else
					proExeNum_ = PRO_MAP_SELECT;
			}
			// Food and work points are clamped on every tick that reaches the end, whatever the
			// mode.
			ap_.player.clampFoodNum();
			ap_.player.clampWorkPoint();
			return GO_TO_THIS;
		}
	}
}
