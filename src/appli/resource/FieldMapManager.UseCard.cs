/*
 * Runs the card-use sequence as a state machine that moves one step per call, with useCardExeNum_
 * holding the current stage. The stages are: reset, pick a target panel, optionally pick a second
 * panel for a connect card, ease cursor and camera onto it, play the card effect while changing or
 * linking panels, show result balloons, then tally what the use unlocked. Per-use state lives in
 * fields of the partial class; it is reset on entry and nulled at the end or on cancel. The caller
 * keeps calling while THIS comes back, and stops on RETURN (cancel) or COMPLETE (end stage
 * finished).
 */
using System;
using System.Collections.Generic;
using mySystem.ui;
using mySystem.resource;
using mySystem.lib;
using appli.script;
using appli.obj;
using appli.objectBase;
using mySystem.lib.geom;
using ext.util;
namespace appli.resource
{
	public partial class FieldMapManager
	{
		/// <summary>
		/// 使用卡片流程
		/// </summary>
		/// <returns></returns>
		private int proUseCard()
		{
			// Stays THIS unless the cancel path returns RETURN or the end stage sets COMPLETE; the
			// catch block also falls through to this value, so a thrown exception looks like an
			// ordinary frame.
			int stateFlow = USE_CARD_RETURN_STATE_THIS;
			try {
				// Initial stage: resets every per-use field, then moves to SELECT. Because SELECT
				// is an else-if branch of this one, target selection first runs on the next call.
				if (useCardExeNum_ == USE_CARD_INIT) {
					useCardExeNum_ = USE_CARD_SELECT;
					useCardNearPos_ = new Vector2D();
					useCardAnimeCount_ = 0;
					useCardDropCount_ = 0;
					cardChangeCheck_ = false;
					cardEffectBalloon_ = new List<object>();
					cardEffectList_ = new List<object>();
					useCardDialog = null;
					useCardOldExeNum_ = AppData.ERR_NUM;
					cardEffect_ = new ObjectBase(ObjectBase.OBJ_TYPE_NONE);
					useCardInfoOfficeNum_ = 0;
					isChangeNone_ = false;
					// Counts info-office panels on the whole map before the card is used; the end
					// stage repeats the count and compares to detect a destroyed office.
					for (int i = 0; i < mapData.Length; i++) {
						for (int j = 0; j < mapData[i].Length; j++) {
							if (mapData[i][j].defType == MapChip2.DEF_TYPE_INFO_OFFICE) {
								useCardInfoOfficeNum_++;
							}
						}
					}
					waterConnectType_ = AppData.ERR_NUM;
					waterConnectNum_ = 0;
					cardChangeType_ = CARD_CHANGE_TYPE_NONE;
					cardChangeScrNum_ = AppData.ERR_NUM;
				}
				//カードの使用制御
				else if (useCardExeNum_ == USE_CARD_SELECT) {
					// Only the second soft key gets a label here, the back text, matching the
					// cancel check just below.
					gc_.setSoftLabel(
						string.Empty,
						AppData.STRTBL[AppData.STR_MODORU]);
					//選択取消処理
					if (gc_.getKeyD(MyCanvas.KEY_SOFT_2)) {
						useCardExeNum_ = USE_CARD_END;
						cardEffectBalloon_ = null;
						cardChangeCheck_ = false;
						useCardDropCount_ = 0;
						cardEffect_ = null;
						useCardConnectPos_ = null;
						useCardNearPos_ = null;
						useCardExeNum_ = USE_CARD_INIT;
						return USE_CARD_RETURN_STATE_RETURN;
					}
					//誘導ウィンドウを表示する
					if (0 < moveBalloon_.Count) {
						ObjectBase work = (ObjectBase)moveBalloon_[0];
						if (work.proBottomWindow()) {
							moveBalloon_.Remove(work);
						}
					}

					moveCursor();
					if (gc_.getKeyD(MyCanvas.KEY_SELECT)) {
						// Nothing happens if the cursor is on no chip, and the stage stays SELECT.
						MapChip2 getChip = getMapChip();
						if (getChip != null) {
							List<object> balloonList = new List<object>();
							// Gathers the chips sharing the cursor chip's connectID so the tour
							// check below covers the whole linked group, not just the chip under
							// the cursor.
							searchConnectChip(balloonList, getMapChip().connectID, arrayPos_.x, arrayPos_.y);
							initSearchFlag();
							int friendCount = 0;
							// A single group member with tourFlag YES is enough to block the card,
							// as is the chosen chip itself.
							for (int i = 0; i < balloonList.Count; i++) {
								MapChip2 work = (MapChip2)balloonList[i];
								if (work.tourFlag == AppData.YES) {
									++friendCount;
								}
							}
							deleteStewardWindow(ObjectBase.HITUJI_TALK_TYPE_USE_CARD);
							//工事中は使用できない
							if (getChip.workFocus != AppData.ERR_NUM) {
								//工事中のパネルには使用できない！
								addStewardWindow(AppData.STRTBL[AppData.STR_KOUZITYU_NOUSE], true,
													ObjectBase.HITUJI_TALK_TYPE_USE_CARD);
								return USE_CARD_RETURN_STATE_THIS;
							}
							//友好地への使用はできない
							else if (friendCount != 0 || getChip.tourFlag == AppData.YES) {
								//観光地への使用はできない！
								addStewardWindow(AppData.STRTBL[AppData.STR_TOURPLACE_NOUSE], true,
													ObjectBase.HITUJI_TALK_TYPE_USE_CARD);
								return USE_CARD_RETURN_STATE_THIS;
							}
							else if (ap_.cardList[ap_.player.useCardTypeFocus_].defType != CardList.TYPE_CONNECT) {
								int defType = ap_.cardList[ap_.player.useCardTypeFocus_].defType;
								//地面は全チェンジカードでチェンジ可能
								//観光案内所は分解遷移か全遷移のみチェンジ可能
								if (getChip.defType == MapChip2.DEF_TYPE_GROUND ||
									getChip.defType == MapChip2.DEF_TYPE_FISHING_AREA ||
									(((defType == CardList.TYPE_DESTROY) || (defType == CardList.TYPE_UN_CONNECT)) && getChip.defType == MapChip2.DEF_TYPE_HOTEL) ||
										(defType == CardList.TYPE_DESTROY && getChip.defType == MapChip2.DEF_TYPE_INFO_OFFICE)) {
									int changeNum = ap_.cardList[ap_.player.useCardTypeFocus_].changeAfter;
									//観光案内所への遷移はここから移行すると弾かれる
									if (changeNum == 21 && getChip.getEventType() != 0 && getChip.getEventType() != 1) {

										addStewardWindow(AppData.STRTBL[AppData.STR_PANEL_NOUSE], true,
													ObjectBase.HITUJI_TALK_TYPE_USE_CARD);
										return USE_CARD_RETURN_STATE_THIS;
									}
									// Remembers the grid cell of the target; later stages read it
									// for the effect markers and for the actual change.
									useCardArrayPos_ = new Vector2D(arrayPos_.x, arrayPos_.y);
									// Isometric projection of grid cell to screen: x = (col - row)
									// * STEP_X, y = (row + col) * STEP_Y. For cell (3,1) that
									// gives x = 2*STEP_X, y = 4*STEP_Y.
									useCardNearPos_.x =
										(arrayPos_.x * MapChip2.STEP_X - arrayPos_.y * MapChip2.STEP_X);
									useCardNearPos_.y =
										(arrayPos_.y * MapChip2.STEP_Y + arrayPos_.x * MapChip2.STEP_Y);

									//使用時の座標補正
									useCardNearPos_.x = (useCardNearPos_.x + 34 + 6) * 4096;
									useCardNearPos_.y = (useCardNearPos_.y - 6 + 6 + 1 + 2) * 4096;
									useCardExeNum_ = USE_CARD_NEAR_PANEL;
								}
								else {
									addStewardWindow(AppData.STRTBL[AppData.STR_PANEL_NOUSE], true,
													ObjectBase.HITUJI_TALK_TYPE_USE_CARD);
									return USE_CARD_RETURN_STATE_THIS;
								}
							}//道の接続は全チェンジカードでチェンジ可能。
							else if (getChip.defType != MapChip2.DEF_TYPE_ROAD) {
								// Chips with event type 21 only get a refusal message; the stage
								// stays SELECT, so the connect-panel block below does nothing this
								// call.
								if (getChip.getEventType() == 21) {
									addStewardWindow(AppData.STRTBL[AppData.STR_ANNAIZYO_NOUSE], true,
													ObjectBase.HITUJI_TALK_TYPE_USE_CARD);
								}
								else {
									List<object> balloonList2 = new List<object>();
									searchConnectChip(balloonList2, getMapChip(arrayPos_.x, arrayPos_.y).connectID, arrayPos_.x, arrayPos_.y);
									initSearchFlag();
									// The first panel may join only while its current linked group
									// has fewer than 4 chips. A group of 3 is accepted and a group
									// of 4 is refused.
									if (balloonList2.Count < 4) {
										useCardArrayPos_ = new Vector2D(arrayPos_.x, arrayPos_.y);
										useCardNearPos_.x =
												(arrayPos_.x * MapChip2.STEP_X - arrayPos_.y * MapChip2.STEP_X);
										useCardNearPos_.y =
													(arrayPos_.y * MapChip2.STEP_Y + arrayPos_.x * MapChip2.STEP_Y);
										//使用時の座標補正
										useCardNearPos_.x = (useCardNearPos_.x + 34 + 6) * 4096;
										useCardNearPos_.y = (useCardNearPos_.y - 6 + 6 + 1 + 2) * 4096;

										//接続先の保持
										useCardConnectPos_ = new Vector2D();
										useCardConnectPos_.x = useCardNearPos_.x;
										useCardConnectPos_.y = useCardNearPos_.y;
										deleteStewardWindow(ObjectBase.HITUJI_TALK_TYPE_OTHERS);
										addStewardWindow("请选择要连接的地点",
										    false,
										    ObjectBase.HITUJI_TALK_TYPE_USE_CARD);
										// CONNECT_PANEL is tested by a separate if below, so it
										// starts running in this same call.
										useCardExeNum_ = USE_CARD_CONNECT_PANEL;
									}
									else {
										deleteStewardWindow(ObjectBase.HITUJI_TALK_TYPE_OTHERS);
										addStewardWindow("无法连接四个以上\n",
											true,
											ObjectBase.HITUJI_TALK_TYPE_USE_CARD);
										return USE_CARD_RETURN_STATE_THIS;
									}
								}
							}
						}
					}
				}
				//接続パネルの選択
				if (useCardExeNum_ == USE_CARD_CONNECT_PANEL) {
					gc_.setSoftLabel(
						string.Empty,
						AppData.STRTBL[AppData.STR_MODORU]);
					//選択取消処理
					if (gc_.getKeyD(MyCanvas.KEY_SOFT_2)) {
						useCardArrayPos_ = null;
						useCardConnectPos_ = null;
						useCardExeNum_ = USE_CARD_SELECT;
					}
					else {
						//誘導ウィンドウを表示する
						if (0 < moveBalloon_.Count) {
							ObjectBase work = (ObjectBase)moveBalloon_[0];
							if (work.proBottomWindow()) {
								moveBalloon_.Remove(work);
							}
						}

						moveCursor();
						if (gc_.getKeyD(MyCanvas.KEY_SELECT)) {
							MapChip2 getChip = getMapChip();
							if (getChip != null) {
								// Road chips are ignored without a message.
								if (getChip.defType != MapChip2.DEF_TYPE_ROAD) {
									//距離を算出
									int absX = Math.Abs(arrayPos_.x - useCardArrayPos_.x);
									int absY = Math.Abs(arrayPos_.y - useCardArrayPos_.y);
									int distance = Math.Abs(absX + absY);
									//隣接チェック
									if (distance == 1) {
										// Three searches follow: the candidate's group, the first
										// panel's group, and a third from the cursor chip for the
										// tour check. Every search in this file is followed by
										// initSearchFlag before the next one.
										List<object> balloonList = new List<object>();
										searchConnectChip(
											balloonList,
											getMapChip(arrayPos_.x, arrayPos_.y).connectID,
											arrayPos_.x,
											arrayPos_.y);
										initSearchFlag();
										List<object> balloonList2 = new List<object>();
										searchConnectChip(
											balloonList2,
											getMapChip(useCardArrayPos_.x, useCardArrayPos_.y).connectID,
											useCardArrayPos_.x,
											useCardArrayPos_.y);
										initSearchFlag();
										//接続数チェック
										List<object> balloonList3 = new List<object>();
										searchConnectChip(
											balloonList3,
											getMapChip().connectID,
											arrayPos_.x,
											arrayPos_.y);
										initSearchFlag();
										int friendCount = 0;
										for (int i = 0; i < balloonList3.Count; i++) {
											MapChip2 work = (MapChip2)balloonList3[i];
											if (work.tourFlag == AppData.YES) {
												++friendCount;
											}
										}
										//工事中は使用できない
										if (getChip.workFocus != AppData.ERR_NUM) {
											//工事中のパネルには使用できない！
											addStewardWindow(AppData.STRTBL[AppData.STR_KOUZITYU_NOUSE],
																true,
																ObjectBase.HITUJI_TALK_TYPE_USE_CARD);
											return USE_CARD_RETURN_STATE_THIS;
										}
										//友好地への使用はできない
										if (friendCount != 0 || getChip.tourFlag == AppData.YES) {
											//観光地への使用はできない！
											addStewardWindow(AppData.STRTBL[AppData.STR_TOURPLACE_NOUSE],
																true,
																ObjectBase.HITUJI_TALK_TYPE_USE_CARD);
											return USE_CARD_RETURN_STATE_THIS;
										}
										//観光案内所は接続に使えない
										if (getChip.getEventType() == 21) {
											addStewardWindow(AppData.STRTBL[AppData.STR_ANNAIZYO_NOUSE],
															true,
															ObjectBase.HITUJI_TALK_TYPE_USE_CARD);
										}
										else {
											//接続チェック
											int targetCount = balloonList2.Count;
											// An unlinked first panel yields an empty group, but
											// it still adds one chip to the merged group, so it
											// counts as 1.
											if (targetCount <= 0) {
												targetCount = 1;
											}
											// The merged size may not exceed 4. A candidate group
											// of 3 plus an unlinked first panel gives 3 + 1 = 4
											// and is allowed; 3 plus a group of 2 gives 5 and is
											// refused.
											if ((balloonList.Count + targetCount) <= 4) {
												// The near-position is recomputed for the second
												// panel, so the approach stage moves the cursor onto
												// the candidate rather than the first panel.
												useCardNearPos_.x =
													(arrayPos_.x * MapChip2.STEP_X - arrayPos_.y * MapChip2.STEP_X);
												useCardNearPos_.y =
													(arrayPos_.y * MapChip2.STEP_Y + arrayPos_.x * MapChip2.STEP_Y);

												//使用時の座標補正
												useCardNearPos_.x = (useCardNearPos_.x + 34 + 6) * 4096;
												useCardNearPos_.y = (useCardNearPos_.y - 6 + 6 + 1 + 2) * 4096;
												useCardExeNum_ = USE_CARD_NEAR_PANEL;
											}
											else {
												addStewardWindow("无法连接四个以上\n",
													true,
													ObjectBase.HITUJI_TALK_TYPE_USE_CARD);
												return USE_CARD_RETURN_STATE_THIS;
											}
										}
									}
								}
							}
						}
					}
				}
				//カードの使用対象のパネルへ近づく処理
				if (useCardExeNum_ == USE_CARD_NEAR_PANEL) {
					useCardAnimeCount_++;
					//移動演出
					curDrawPos_.x += (useCardNearPos_.x - curDrawPos_.x) / 3;
					curDrawPos_.y += (useCardNearPos_.y - curDrawPos_.y) / 3;
					// The camera target is the unscaled cursor goal (divided by 4096), stepped by
					// a third of its distance from cursorX_/cursorY_.
					setCameraPosition(
						camX_ + ((useCardNearPos_.x / 4096) - cursorX_) / 3,
						camY_ + ((useCardNearPos_.y / 4096) - cursorY_) / 3);
					// The counter is bumped before this test, so the snap happens on the fourth
					// call of this stage.
					if (3 < useCardAnimeCount_) {

						curDrawPos_.setPos(
							useCardNearPos_.x,
							useCardNearPos_.y);
						setCursor(
							((useCardNearPos_.x / 4096)),
							((useCardNearPos_.y / 4096)));
						useCardAnimeCount_ = 0;
						// Builds one effect marker per chip of the first panel's group, then one
						// per chip of the cursor panel's group. A panel with no group gets a
						// single marker at its own cell.
						if (useCardArrayPos_ != null) {
							{
								List<object> balloonList = new List<object>();
								MapChip2 book = getMapChip(useCardArrayPos_.x, useCardArrayPos_.y);
								searchConnectChip(
									balloonList,
									book.connectID,
									useCardArrayPos_.x,
									useCardArrayPos_.y);
								initSearchFlag();
								if (0 < balloonList.Count) {
									for (int i = 0; i < balloonList.Count; i++) {
										MapChip2 work = (MapChip2)balloonList[i];
										// Turns the chip's pixel centre back into grid indices,
										// then projects them like the near-position but without
										// the +40/+3 offsets or the 4096 scale.
										int[] pos = AppData.getCellLocation(
											work.pos.x + MapChip2.CHIP_SIZE_W / 2,
											work.pos.y + MapChip2.CHIP_SIZE_H / 2,
											null);
										int x = pos[0] * MapChip2.STEP_X - pos[1] * MapChip2.STEP_X;
										int y = pos[1] * MapChip2.STEP_Y + pos[0] * MapChip2.STEP_Y;
										ObjectBase objInfo = new ObjectBase(ObjectBase.OBJ_TYPE_NONE);
										objInfo.drawInfo.x = x;
										objInfo.drawInfo.y = y;
										cardEffectList_.Add(objInfo);
									}
								}
								else {
									int x = useCardArrayPos_.x * MapChip2.STEP_X - useCardArrayPos_.y * MapChip2.STEP_X;
									int y = useCardArrayPos_.y * MapChip2.STEP_Y + useCardArrayPos_.x * MapChip2.STEP_Y;
									ObjectBase objInfo = new ObjectBase(ObjectBase.OBJ_TYPE_NONE);
									objInfo.drawInfo.x = x;
									objInfo.drawInfo.y = y;
									cardEffectList_.Add(objInfo);
								}
								balloonList = new List<object>();
								book = getMapChip(arrayPos_.x, arrayPos_.y);
								searchConnectChip(
									balloonList,
									book.connectID,
									arrayPos_.x,
									arrayPos_.y);
								initSearchFlag();
								if (0 < balloonList.Count) {
									for (int i = 0; i < balloonList.Count; i++) {
										MapChip2 work = (MapChip2)balloonList[i];
										int[] pos = AppData.getCellLocation(
											work.pos.x + MapChip2.CHIP_SIZE_W / 2,
											work.pos.y + MapChip2.CHIP_SIZE_H / 2,
											null);
										int x = pos[0] * MapChip2.STEP_X - pos[1] * MapChip2.STEP_X;
										int y = pos[1] * MapChip2.STEP_Y + pos[0] * MapChip2.STEP_Y;
										ObjectBase objInfo = new ObjectBase(ObjectBase.OBJ_TYPE_NONE);
										objInfo.drawInfo.x = x;
										objInfo.drawInfo.y = y;
										cardEffectList_.Add(objInfo);
									}
								}
								else {
									int x = arrayPos_.x * MapChip2.STEP_X - arrayPos_.y * MapChip2.STEP_X;
									int y = arrayPos_.y * MapChip2.STEP_Y + arrayPos_.x * MapChip2.STEP_Y;
									ObjectBase objInfo = new ObjectBase(ObjectBase.OBJ_TYPE_NONE);
									objInfo.drawInfo.x = x;
									objInfo.drawInfo.y = y;
									cardEffectList_.Add(objInfo);
								}
							}
						}
						ap_.sndManager.playSe(AppData.SE_CARD_EFFECT, false);
						// CARD_DROP is tested by a separate if, so its first frame runs in this
						// same call.
						useCardExeNum_ = USE_CARD_CARD_DROP;
					}
					// The camera is centred on the drawn cursor on every approach frame, including
					// the frame that snaps.
					MyCanvas.centerCamera(
						curCamera_,
						curDrawPos_,
						MyCanvas.DISPLAY_AREA_WIDTH,
						MyCanvas.DISPLAY_AREA_HEIGHT,
						100,
						1);
				}
				//カードの使用
				if (useCardExeNum_ == USE_CARD_CARD_DROP) {
					// The counter advances by 2 per call, so the effect waits roughly
					// USE_CARD_DROP_WAIT / 2 calls before it starts.
					useCardDropCount_ += 2;
					if (USE_CARD_DROP_WAIT <= useCardDropCount_) {
						// Once the card animation has passed 10 frames, the cursor is kept hidden
						// and any balloon already set visible is advanced and dropped when
						// moveIconPro reports done.
						if (10 < cardEffect_.animeCount.getPassCount()) {
							cursorInvisibleCount_ = 2000;
							for (int i = 0; i < cardEffectBalloon_.Count; i++) {
								ObjectBase work = (ObjectBase)cardEffectBalloon_[i];
								if (work.objType == ObjectBase.OBJ_TYPE_COL_ICON_ANIME &&
									work.moveIconDrawFlag &&
									work.moveIconPro()) {
									cardEffectBalloon_.Remove(work);
								}
							}
						}

						{
							// Iterates backwards so removing a finished marker does not shift the
							// indices still to be visited.
							for (int i = cardEffectList_.Count - 1; 0 <= i; i--) {
								ObjectBase work = (ObjectBase)cardEffectList_[i];
								if (work.playAnime(AppData.cardEffectAnime, 0)) {
									cardEffectList_.Remove(work);
								}
							}
						}

						//カードアニメが終了した場合
						if (cardEffect_.playAnime(AppData.cardEffectAnime, 0)) {
							ap_.player.subCard(ap_.player.useCardTypeFocus_, 1);
							useCardExeNum_ = USE_CARD_END;
							// With result balloons pending the flow shows them first; otherwise
							// END runs in this same call, since it is tested by a separate if.
							if (0 < cardEffectBalloon_.Count) {
								useCardExeNum_ = USE_CARD_EFFECT_BALLOON;
							}
							// Balloons stay hidden until this point; they are switched visible
							// here and given their first movement step.
							for (int i = 0; i < cardEffectBalloon_.Count; i++) {
								ObjectBase work = (ObjectBase)cardEffectBalloon_[i];
								if (work.objType == ObjectBase.OBJ_TYPE_COL_ICON_ANIME) {
									work.moveIconDrawFlag = true;
									if (work.moveIconPro()) { }
								}
							}

						}
						//カードを引いた時のチェンジ処理
						if (cardEffect_.animeCount.getPassCount() == 5 && cardChangeCheck_ == false) {
							updateOffscreenMapFlag = true;
							cardChangeCheck_ = true;
							cursorInvisibleCount_ = 2000;
							MapChip2 sourceChip = getMapChip(useCardArrayPos_.x, useCardArrayPos_.y);
							if (ap_.cardList[ap_.player.useCardTypeFocus_].defType != CardList.TYPE_CONNECT &&
								ap_.cardList[ap_.player.useCardTypeFocus_].defType != CardList.TYPE_UN_CONNECT) {
								int changeNum = AppData.ERR_NUM;
								// The chip's per-card-type use counter is raised before the rule
								// check, so changeCheck already sees this use.
								sourceChip.cardAddInfo[ap_.player.useCardTypeFocus_]++;
								bool cardChangeFlag = false;
								// Only card-type change rules are tried, in list order; the first
								// one changeCheck accepts wins, and its index is kept for the
								// summary text at the end.
								for (int i = 0; i < ap_.changeList.Length; i++) {
									if (ap_.changeList[i].changeType == ChangeList.CHANGE_TYPE_CARD) {
										changeNum = sourceChip.changeCheck(ap_.changeList[i]);
										//使用カードによるチェンジに成功した場合
										if (changeNum != AppData.ERR_NUM) {
											cardChangeType_ = CARD_CHANGE_TYPE_ADD;
											cardChangeScrNum_ = i;
											cardChangeFlag = true;
											//草原の海特殊処理
											if ( ap_.cardList[ap_.player.useCardTypeFocus_].fishingAreaType != -1 ) {
												int fishingType = ap_.cardList[ap_.player.useCardTypeFocus_].fishingAreaType;
												if ( fishingType == MapChip2.FISHING_AREA_TYPE_VALLEY ) {
													changeNum = MapChip2.CHIP_VALLEY;
												}
											}
											break;
										}
									}
								}
								//使用カードによるチェンジに失敗した場合
								if (changeNum == AppData.ERR_NUM) {
									// 分解遷移カードなら特殊効果
									if (ap_.cardList[ap_.player.useCardTypeFocus_].defType == CardList.TYPE_DESTROY) {
										changeNum = ap_.cardList[ap_.player.useCardTypeFocus_].changeAfter;
										// 分解したパネルと未接続にする
										MapChip2 target = getMapChip(useCardArrayPos_.x, useCardArrayPos_.y);
										// Un-linking sweep: the target's connectID is cleared,
										// then every linked cell with no neighbour from
										// getAngleChip sharing its connectID is also cleared to
										// -1.
										target.connectID = -1;
										for ( int y=0; y<mapData.Length; y++) {
											for ( int x=0; x<mapData[y].Length; x++ ) {
												if ( mapData[y][x].connectID != -1 ) {
													MapChip2[] connections = getAngleChip( x, y );
													int myConnect = 0;
													for ( int j=0; j<connections.Length; j++ ) {
														if ( connections[j] != null &&
															 connections[j].connectID != -1 && 
															 connections[j].connectID == mapData[y][x].connectID  ){
															++myConnect;
														}
													}
													//周囲が孤立しているなら解除する
													if ( myConnect == 0 ) {
														mapData[y][x].connectID = -1;
													}
												}
											}
										}
										// Afterwards checkConnectPanel is called with true for the
										// broken-off panel.
										checkConnectPanel( target, true );
									}
									// Chips of type 0 or 1 also fall back to the card's
									// changeAfter when no rule matched.
									if (sourceChip.chipType == 0
										|| sourceChip.chipType == 1) {
										changeNum = ap_.cardList[ap_.player.useCardTypeFocus_].changeAfter;
									}
								}
								//変化後が自分のイベントでなければイベントを実行する
								if (changeNum != AppData.ERR_NUM &&
									sourceChip.chipType != changeNum) {
									updateOffscreenMapFlag = true;
									// Pond and valley overrides are applied only when no change
									// rule fired, i.e. on the fallback path.
									if (!cardChangeFlag && (ap_.cardList[ap_.player.useCardTypeFocus_].fishingAreaType != -1)) {
										// 草原の海特殊処理（突然開通用）
										int fishingType = ap_.cardList[ap_.player.useCardTypeFocus_].fishingAreaType;
										if (fishingType == MapChip2.FISHING_AREA_TYPE_POND) {
											changeNum = MapChip2.CHIP_FISHING_AREA_TOP;
										}
										if (fishingType == MapChip2.FISHING_AREA_TYPE_VALLEY) {
											changeNum = MapChip2.CHIP_VALLEY;
										}
									}
									// init resets the chip to the new type. defType is then
									// derived again from the new chipType, and the card's
									// fishing-area type is copied onto the chip.
									sourceChip.init(changeNum);
									//defTypeを再定義
									sourceChip.defType = MapChip2.getImgIDtoDefType(sourceChip.chipType);
									sourceChip.fishingAreaType = ap_.cardList[ap_.player.useCardTypeFocus_].fishingAreaType;
									checkConnectPanel(sourceChip,false);
									// At most one change balloon is created. It starts at the
									// chip's projected cell shifted 15 right and 10 up, and stays
									// hidden until the card animation ends.
									if (cardEffectBalloon_.Count <= 0) {
										//フキダシを出す
										ObjectBase change = new ObjectBase(ObjectBase.OBJ_TYPE_COL_ICON_ANIME);
										int[] pos = AppData.getCellLocation(
												sourceChip.pos.x + MapChip2.CHIP_SIZE_W / 2,
												sourceChip.pos.y + MapChip2.CHIP_SIZE_H / 2,
												null);
										change.drawInfo.x = pos[0] * MapChip2.STEP_X - pos[1] * MapChip2.STEP_X;
										change.drawInfo.y = pos[1] * MapChip2.STEP_Y + pos[0] * MapChip2.STEP_Y;
										change.drawInfo.x += 15;
										change.drawInfo.y -= 10;
										change.moveIconDelayFrame_ = 15;
										change.moveIconWaitTime = 0;
										change.moveIconDivRate_ = 20;
										change.moveIconDrawFlag = false;
										cardEffectBalloon_.Add(change);
									}
								}
								else {
									addStewardWindow(AppData.STRTBL[AppData.STR_HENKANASHI],
													false,
													ObjectBase.HITUJI_TALK_TYPE_OTHERS);
									isChangeNone_ = true;
								}
							}
							else if (ap_.cardList[ap_.player.useCardTypeFocus_].defType == CardList.TYPE_CONNECT) {
								List<object> balloonList = new List<object>();
								searchConnectChip(
									balloonList,
									sourceChip.connectID,
									useCardArrayPos_.x,
									useCardArrayPos_.y);
								initSearchFlag();
								MapChip2 target = getMapChip();
								// When neither panel is linked, both take the player's running
								// group counter, which is then incremented so the next new group
								// gets a fresh ID.
								if ( target.connectID == -1 && sourceChip.connectID == -1 ) {
									sourceChip.connectID = ap_.player.stateList[Player.STATE_PANEL_CONNECT_ALL_NUM];
									target.connectID = ap_.player.stateList[Player.STATE_PANEL_CONNECT_ALL_NUM];
									++ap_.player.stateList[Player.STATE_PANEL_CONNECT_ALL_NUM];
								}
								else if (target.connectID == -1 ) {
									target.connectID = sourceChip.connectID;
								}
								else if (0 < balloonList.Count) {
									for (int i = 0; i < balloonList.Count; i++) {
										MapChip2 work = (MapChip2)balloonList[i];
										work.connectID = target.connectID;
									}
								}
								else if ( sourceChip.connectID == -1 && target.connectID != -1 ) {
									sourceChip.connectID = target.connectID;
								}
								else {
									target.connectID = sourceChip.connectID;
								}
								checkConnectPanel(sourceChip, false);
								// The joined message appears only when no result balloon is
								// pending.
								if (cardEffectBalloon_.Count <= 0) {
									addStewardWindow(AppData.STRTBL[AppData.STR_JOINED],
													false,
													ObjectBase.HITUJI_TALK_TYPE_OTHERS);
								}
							}
							else if (ap_.cardList[ap_.player.useCardTypeFocus_].defType == CardList.TYPE_UN_CONNECT) {
								MapChip2 target = getMapChip(useCardArrayPos_.x, useCardArrayPos_.y);
								target.connectID = -1;
								for ( int y=0; y<mapData.Length; y++) {
									for ( int x=0; x<mapData[y].Length; x++ ) {
										if ( mapData[y][x].connectID != -1 ) {
											MapChip2[] connections = getAngleChip( x, y );
											int myConnect = 0;
											for ( int j=0; j<connections.Length; j++ ) {
												if ( connections[j] != null &&
													 connections[j].connectID != -1 && 
													 connections[j].connectID == mapData[y][x].connectID  ){
													++myConnect;
												}
											}
											//周囲が孤立しているなら解除する
											if ( myConnect == 0 ) {
												mapData[y][x].connectID = -1;
											}
										}
									}
								}
								checkConnectPanel( target, true );
							}
						}
					}
				}
				//カード使用効果（フキダシ）
				else if (useCardExeNum_ == USE_CARD_EFFECT_BALLOON) {
					//フキダシ＆アイコンアニメ追跡
					for (int i = cardEffectBalloon_.Count - 1; 0 <= i; i--) {
						ObjectBase work = (ObjectBase)cardEffectBalloon_[i];
						if (work.objType == ObjectBase.OBJ_TYPE_COL_ICON_ANIME
							&& work.moveIconPro()) {
							cardEffectBalloon_.Remove(work);
						}
						if (work.objType == ObjectBase.OBJ_TYPE_BOTTOM_INFO_WINDO_2
							&& work.proBottomWindow()) {
							cardEffectBalloon_.Remove(work);
						}
					}
					if (cardEffectBalloon_.Count <= 0) {
						useCardExeNum_ = USE_CARD_END;
					}
				}
				
				else if (useCardExeNum_ == USE_CARD_DIALOG) {
					// Waits on the dialog every call and resumes the saved stage once the dialog
					// returns yes.
					int dialogRes = useCardDialog.process();
					if (dialogRes == EventWindow.RETURN_STATE_DIALOG_YES) {
						useCardExeNum_ = useCardOldExeNum_;
						useCardDialog = null;
					}
				}
				//カード使用終了
				if (useCardExeNum_ == USE_CARD_END) {
					deleteStewardWindow(ObjectBase.HITUJI_TALK_TYPE_USE_CARD);
					//カーソルを点滅させる
					if (useCardArrayPos_ != null) {
						cursorInvisibleCount_ = 2000;
					}

					int useAfterInfoOfficeNum = 0;
					int useAfterFishingArea = 0;
					for (int i = 0; i < mapData.Length; i++) {
						for (int j = 0; j < mapData[i].Length; j++) {
							if (mapData[i][j].defType == MapChip2.DEF_TYPE_INFO_OFFICE) {
								useAfterInfoOfficeNum++;
							}
							if (mapData[i][j].defType == MapChip2.DEF_TYPE_FISHING_AREA) {
								useAfterFishingArea++;
							}
						}
					}
					// Fewer info offices than at the start means one was destroyed. The player
					// then gets one copy of the last card whose changeAfter is 21, the fixed break
					// event runs, and a refill message is shown.
					if (useAfterInfoOfficeNum < useCardInfoOfficeNum_) {
						// 使用前の観光案内所の数より使用後の観光案内所の数の方が少なかったら、
						// 観光案内所パネルを破壊したのでカードを配布して、案内ウインドウを出す。
						int infoOfficeCardNumber = -1;
						if ( AppData.DEBUG_PRINT ) {
							Console.WriteLine("before="+useCardInfoOfficeNum_);
							Console.WriteLine("after="+useAfterInfoOfficeNum);
						}
						// 観光案内所カードのカードNo探し
						for (int i = 0; i < ap_.cardList.Length; i++) {
							if ( ap_.cardList[i].changeAfter == 21 ) {
								infoOfficeCardNumber = i;
							}
						}
						ap_.player.addCard(infoOfficeCardNumber, 1);
						ap_.exeFixedEvent(AppData.EVENT_BREAK_INFFO_OFFICE);
						addStewardWindow(AppData.STRTBL[AppData.STR_ANNAIZYO_HOKYU], false,
											ObjectBase.HITUJI_TALK_TYPE_OTHERS);
					}

					//パネル解放状態チェック
					cardChangeList_ = new int[ap_.player.openPanel.Length];
					for (int i = 0; i < cardChangeList_.Length; i++) {
						cardChangeList_[i] = AppData.NO;
					}
					for (int i = 0; i < ap_.fieldMapMana.mapData.Length; i++) {
						for (int j = 0; j < ap_.fieldMapMana.mapData[i].Length; j++) {
							MapChip2 getChip = ap_.fieldMapMana.mapData[i][j];
							if ( getChip.defType != MapChip2.DEF_TYPE_ROAD ) {
								cardChangeList_[getChip.getEventType()] = AppData.YES;
							}
						}
					}
					// A summary window is built only when a card-type change rule fired, using
					// that rule's target, script and result names. Lib.LT receives each template
					// together with the values for its <0> slot.
					if (cardChangeScrNum_ != AppData.ERR_NUM) {
						ChangeList scr = ap_.changeList[cardChangeScrNum_];
						if (cardChangeType_ == CARD_CHANGE_TYPE_ADD) {
							//○か×カードを○枚使用…
							//□パネルに変わりました
							string text = Lib.LT("对「<0>」",
								ap_.panelEventList[scr.changeTargetType].defName);
							for (int i = 0; i < scr.changeScript.Length; i++) {
								//○のカードを使用
								text += Lib.LT("使用<0>",
										ap_.cardList[
											scr.changeScript[i][ChangeList.EFFECT_TYPE]].name);
								text += Lib.LT("<0>张……\n#@",
										scr.changeScript[i][ChangeList.EFFECT_NUM]);
							}
							//□パネルに変わりました
							text += Lib.LT("变成了<0>",
										ap_.panelEventList[scr.changeAfter].defName);

							ap_.subEvent.Add(EventWindow.createTalkWindow(
										-1, -1, string.Empty,
										new string[] { text },
										"\n"));

						}
						else if (cardChangeType_ == CARD_CHANGE_TYPE_CONNECT) {
							//○と×に接続
							//△パネルに変わりました…
							string text = Lib.LT("对<0>和",
								ap_.panelEventList[scr.changeTargetType].defName);
							// The final script entry is joined without the trailing connector that
							// the earlier entries get.
							for (int i = 0; i < scr.changeScript.Length; i++) {
								if (i < scr.changeScript.Length - 1) {
									//○と
									text += ap_.panelEventList[scr.changeScript[i][ChangeList.EFFECT_TYPE]].defName
											+ "";
									//○と
									text += Lib.LT("<0>个和",
										scr.changeScript[i][ChangeList.EFFECT_NUM]);
								}
								else {
									//○か
									text += ap_.panelEventList[scr.changeScript[i][ChangeList.EFFECT_TYPE]].defName
										   + "";
									//○か
									text += Lib.LT("<0>个",
										scr.changeScript[i][ChangeList.EFFECT_NUM]);
								}
							}
							//に接続し…
							text += Lib.LT("进行连接……\n#@");
							//△パネルに変わりました
							text += Lib.LT("变成了「<0>」",
										ap_.panelEventList[scr.changeAfter].defName);

							ap_.subEvent.Add(EventWindow.createTalkWindow(
										-1, -1, string.Empty,
										new string[] { text },
										"\n"));

						}
					}
					// A water message is queued only when waterConnectType_ has been set to
					// something other than ERR_NUM. The three known types pick the label; any
					// other value leaves it empty.
					if (waterConnectType_ != AppData.ERR_NUM) {
						string text = Lib.LT("<0>",
										waterConnectNum_);
						string type = string.Empty;
						if (waterConnectType_ == WATER_CONNECT_TYPE_RIVER) {
							type = "河";
						}
						if (waterConnectType_ == WATER_CONNECT_TYPE_BIG_RIVER) {
							type = "大河";
						}
						if (waterConnectType_ == WATER_CONNECT_TYPE_LAKE) {
							type = "湖";
						}
						text += Lib.LT("<0>", type);
						ap_.subEvent.Add(EventWindow.createTalkWindow(
										-1, -1, string.Empty,
										new string[] { text },
										"\n"));

					}

					string buildName = string.Empty;
					//工事の解放チェック
					for (int j = 0; j < ap_.player.openWorkType.Length; j++) {
						//開放されていなかったら
						if (ap_.player.openWorkType[j] == AppData.ERR_NUM) {
							//フィールド全てのタグをチェック
							for (int i = 0; i < ap_.fieldMapMana.mapData.Length; i++) {
								for (int k = 0; k < ap_.fieldMapMana.mapData[i].Length; k++) {
									if (ap_.workList[j].term[0] == ap_.fieldMapMana.mapData[i][k].getEventType() &&
										//先頭レベル非開放仕様化のためレベル引く一はデータ作る時からやめます。
										ap_.workList[j].term[1] - 1 <= ap_.fieldMapMana.mapData[i][k].getLv()) {
										//デバッグ
										mySystem.util.Log.println("term="+(ap_.workList[j].term[1] - 1));
										mySystem.util.Log.println("lv="+ap_.fieldMapMana.mapData[i][k].getLv());
										//開放
										ap_.player.openWorkType[j] = j;
										ap_.addMenuNewMark(AppData.CALL_MENU_ACTION_WORK);
										buildName = AppData.STRTBL[AppData.STR_BUILD_INC2];
									}
								}
							}
						}
					}
					
					bool CreateRiverFlag = false;
					//使用したパネルの中で未使用だったパネルが精製されたか判定。
					for (int i = 0; i < cardChangeList_.Length; i++) {
						// Every panel type now on the map but not yet opened is marked opened, and
						// a discovery window is queued for it.
						if (ap_.player.openPanel[i] == AppData.NO && cardChangeList_[i] == AppData.YES) {
							ap_.player.openPanel[i] = AppData.YES;
							//精製された場合は発見ウインドウを突っ込む
							string text = Lib.LT("「<0>」\n诞生了。\n<1>",
									ap_.panelEventList[i].defName
									+ "\t"
									+ buildName);
							EventWindow openPanelWindow = EventWindow.createEventWindow(
									-1, EventWindow.EVENT_TYPE_OPNE_PANEL,
									text, "\n");
							openPanelWindow.eventOpenPanelType = i;
							//突然変異特殊処理
							if (i == 22) {
								openPanelWindow.eventOpenPanelType = 32;
							}
							if (i == 23) {
								openPanelWindow.eventOpenPanelType = 34;
								CreateRiverFlag = true;
							}
							if (i == 24) {
								openPanelWindow.eventOpenPanelType = 44;
							}
							if (i == 25) {
								openPanelWindow.eventOpenPanelType = 34;
							}
							if (i == 26) {
								openPanelWindow.eventOpenPanelType = 33;

							}
							ap_.subEvent.Add(openPanelWindow);
						}
					}
					//突然変異河がクリエートされた時に、草原に接続されていたら、フィッシングエリアが発見
					if (CreateRiverFlag && ap_.checkExeEvent(AppData.EVENT_FIRST_CREATE_RIVER)) {
						ap_.exeFixedEvent(AppData.EVENT_FIRST_CREATE_RIVER);
					}
					//湖がマップにあったら湖イベント
					if (0 < useAfterFishingArea && ap_.checkExeEvent(AppData.EVENT_CREATE_LAKE)) {
						ap_.exeFixedEvent(AppData.EVENT_CREATE_LAKE);
					}
					//カード効果(フキダシ)データを初期化
					cardEffectBalloon_ = null;
					//チェンジフラグ
					cardChangeCheck_ = false;
					useCardDropCount_ = 0;
					cardEffect_ = null;
					//カードの接続データ初期化
					useCardConnectPos_ = null;
					//ふわっと近づく位置を初期化
					useCardNearPos_ = null;
					useCardExeNum_ = USE_CARD_INIT;
					// COMPLETE is returned only from this stage; every other path returns THIS or
					// RETURN.
					stateFlow = USE_CARD_RETURN_STATE_COMPLETE;
				}
			}
			catch (Exception e) {
				// Errors are never rethrown. With debug printing on, the stage and the exception
				// are logged, and the stage stays where it was for the next call.
				if (AppData.DEBUG_PRINT) {
					mySystem.util.Log.println("use card exe num=" + useCardExeNum_);
					mySystem.util.Log.println(e);
				}
			}
			return stateFlow;
		}
	}
}
