/*
 * Runs the tour-creation flow on the field map as a state machine held in tourChangeExeNum_.
 * proCreateTour advances it over repeated calls, and drawCreateTour renders whichever state is
 * current. INIT builds the list of unlocked tours and the duration choices. SELECT_PANEL picks a
 * map panel, SELECT_PANEL_2 picks the tour, duration and confirm row in a window,
 * TOUR_CHANGE_MONTH adjusts the duration with up and down, and END resets to INIT. Both methods
 * read the shared focus fields, tourSelectList_ and tourOpenTime_, so INIT has to run before the
 * window states use them. Confirming deducts money and resources, marks the panel and appends a
 * record to tourList.
 */
using System;
using System.Collections.Generic;
using ext.util;
using mySystem;
using mySystem.util;
using mySystem.surface;
using mySystem.ui;
using mySystem.lib.geom;
using appli.obj;
using appli.surface;
using appli.objectBase;
using appli.script;

namespace appli.resource {
	public partial class FieldMapManager
	{
		//==========================================================
		//メソッド
		//==========================================================		
		//進行
		private bool proCreateTour()
		{
			if (tourChangeExeNum_ == TOUR_CHANGE_INIT)
			{
				if (AppData.DEBUG_PRINT)
				{
					Log.println("tour init");
				}
				// Resets all cursors, so a new session starts at the first unlocked tour, the
				// shortest duration and the tour-name row.
				tourSelectFocus_ = 0;
				tourChangeOldExeNum_ = AppData.ERR_NUM;
				tourDrawFlash_ = true;
				// tourSelectList_ is sized to openTourList and first filled with ERR_NUM, so
				// unused tail slots can be told apart from real tour indices.
				tourSelectList_ = new int[ap_.player.openTourList.Length];
				for (int i = 0; i < tourSelectList_.Length; i++)
				{
					tourSelectList_[i] = AppData.ERR_NUM;
				}
				// Moves the indices of tours flagged YES to the front: for openTourList {YES, NO,
				// YES} the list becomes {0, 2, ERR_NUM}, giving two selectable tours.
				int j = 0;
				for (int i = 0; i < tourSelectList_.Length; i++)
				{
					if(ap_.player.openTourList[i] == AppData.YES)
					{
						tourSelectList_[j] = i;
						j++;
					}
				}
				tourOpenTimeFocus_ = 0;
				// Duration choices in months. tourOpenTimeFocus_ indexes this array, and every
				// requirement and cost below is multiplied by the chosen entry.
				tourOpenTime_ = new int[]{3,6,12,24};
				tourFocus_ = 0;
				int noHatakeNum = 0;
				for (int y = 0; y < mapData.Length; y++)
				{
					for (int x = 0; x < mapData[y].Length; x++)
					{
						if (mapData[y][x].unLockState == MapChip2.UNLOCK_STATE_OFF && mapData[y][x].defType == MapChip2.DEF_TYPE_INFO_OFFICE)
						{
							noHatakeNum++;
						}
					}
				}
				tourChangeExeNum_ = TOUR_CHANGE_SELECT_PANEL;
				addStewardWindow(AppData.STRTBL[AppData.STR_TOUR_SENTAKU], false, ObjectBase.HITUJI_TALK_TYPE_SELECT_PLACE);
			}
			else if (tourChangeExeNum_ == TOUR_CHANGE_SELECT_PANEL)
			{
				gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
				// The soft key cancels straight to END, and the END check after this if-chain
				// handles it in this same call.
				if (gc_.getKeyD(MyCanvas.KEY_SOFT_2))
				{
					tourChangeExeNum_ = TOUR_CHANGE_END;
				}
				else
				{
					moveCursor();
					// Only the first queued balloon is advanced, and it is removed once
					// proBottomWindow reports it finished.
					if (0 < moveBalloon_.Count)
					{
						ObjectBase objectBase = (ObjectBase)moveBalloon_[0];
						if (objectBase.proBottomWindow())
						{
							moveBalloon_.Remove(objectBase);
						}
					}
					if (gc_.getKeyD(MyCanvas.KEY_SELECT))
					{
						deleteStewardWindow(ObjectBase.HITUJI_TALK_TYPE_SELECT_PLACE);
						// Prefers the parent panel of the cursor cell and falls back to the chip
						// under the cursor; SELECT_PANEL_2 repeats the same lookup.
						MapChip2 tmpM2 = getParentPanel(arrayPos_.x, arrayPos_.y);
						if (tmpM2 == null)
						{
							tmpM2 = getMapChip();
						}
						if (tmpM2 != null)
						{
							// Only ground and fishing-area panels can host a tour. Any other type,
							// or no chip at all, leaves the flow in SELECT_PANEL with the prompt
							// already removed.
							if ((tmpM2.defType == MapChip2.DEF_TYPE_GROUND) || (tmpM2.defType == MapChip2.DEF_TYPE_FISHING_AREA))
							{
								// A panel is rejected with a message, and the flow stays in
								// SELECT_PANEL, when chipType is 0, when it already has a tour, or
								// when workFocus is set.
								if(tmpM2.chipType == 0)
								{
									addStewardWindow(AppData.STRTBL[AppData.STR_NOTTOUR_ARECHI], true, ObjectBase.HITUJI_TALK_TYPE_OTHERS);
								}
								else if(tmpM2.tourFlag == AppData.YES)
								{
									addStewardWindow(AppData.STRTBL[AppData.STR_NOTTOUR_ALREADY], true, ObjectBase.HITUJI_TALK_TYPE_OTHERS);
								}
								else if(tmpM2.workFocus != AppData.ERR_NUM)
								{
									addStewardWindow(AppData.STRTBL[AppData.STR_KOUZITYU], true, ObjectBase.HITUJI_TALK_TYPE_OTHERS);
								}
								else
								{
									// Setting tourDrawFlash_ makes the next drawCreateTour call
									// repaint the map layer once, even though the state has left
									// SELECT_PANEL.
									tourDrawFlash_ = true;
									tourChangeExeNum_ = TOUR_CHANGE_SELECT_PANEL_2;
								}
							}
						}
					}
				}
			}
			else if (tourChangeExeNum_ == TOUR_CHANGE_SELECT_PANEL_2)
			{
				gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
				if (gc_.getKeyD(MyCanvas.KEY_SOFT_2))
				{
					// Going back clears all three focuses, so reopening the window starts again
					// from its first row and shortest duration.
					tourFocus_ = 0;
					tourSelectFocus_ = 0;
					tourOpenTimeFocus_ = 0;
					tourChangeExeNum_ = TOUR_CHANGE_SELECT_PANEL;
				}
				else
				{
					// The tour goes on the panel's parent, where the checks read it.
					MapChip2 m = getParentPanel(arrayPos_.x, arrayPos_.y);
					if (m == null)
					{
						m = getMapChip();
					}
					// Counts the filled entries of tourSelectList_; this count is the wrap-around
					// size when cycling through tours.
					int tourNum = 0;
					for (int i = 0; i < tourSelectList_.Length; i++)
					{
						if (tourSelectList_[i] != AppData.ERR_NUM)
						{
							tourNum++;
						}
					}
					// openFlag stays true only if every requirement of the selected tour is met at
					// the chosen duration. Each openScript entry is {resource id, amount per
					// month}, and a negative id marks an empty slot. With amount 5 and 12 months
					// the tour needs 60, checked against harvest stock, food count or work points
					// depending on the harvest type.
					bool openFlag = true;
					for (int j = 0; j < ap_.tourList[tourSelectList_[tourSelectFocus_]].openScript.Length; j++)
					{
						int[] scri = ap_.tourList[tourSelectList_[tourSelectFocus_]].openScript[j];
						if (scri[0] < 0)
						{
							continue;
						}
						if (PanelData.harvestTypeList[scri[0]] == PanelData.HARVEST_TYPE_SIGHTSEEING)
						{
							if (scri[1] * tourOpenTime_[tourOpenTimeFocus_] > ap_.player.harvestList[scri[0]][0])
							{
								openFlag = false;
							}
						}
						if (PanelData.harvestTypeList[scri[0]] == PanelData.HARVEST_TYPE_FOOD)
						{
							if (scri[1] * tourOpenTime_[tourOpenTimeFocus_] > ap_.player.getFoodsNum())
							{
								openFlag = false;
							}
						}
						if (PanelData.harvestTypeList[scri[0]] == PanelData.HARVEST_TYPE_WORK)
						{
							if (scri[1] * tourOpenTime_[tourOpenTimeFocus_] > ap_.player.getWorkPoint())
							{
								openFlag = false;
							}
						}
					}
					// A negative openPanel[0] means the tour has no panel restriction; otherwise
					// the panel's event type must equal it.
					if(ap_.tourList[tourSelectList_[tourSelectFocus_]].openPanel[0] < 0)
					{
						
					}
					else if(m.getEventType() != ap_.tourList[tourSelectList_[tourSelectFocus_]].openPanel[0])
					{
						openFlag = false;
					}
					// The money needed is openPrice times months; an openPrice of 500 at 6 months
					// needs 3000.
					if(ap_.tourList[tourSelectList_[tourSelectFocus_]].openPrice * tourOpenTime_[tourOpenTimeFocus_] <= ap_.player.getMoney())
					{
						
					}
					else
					{
						openFlag = false;
					}
					// When openFlag is false the cursor cycles over two rows only, so the confirm
					// row cannot be reached.
					int focusMax = 3;
					if(openFlag == false)
					{
						focusMax = 2;
					}
					if(gc_.getKeyDtoA(MyCanvas.KEY_UP))
					{
						// Adding focusMax before the modulo keeps the result non-negative: from
						// row 0 with three rows, up gives (0-1+3)%3 = 2.
						tourFocus_ = (tourFocus_-1+focusMax)%focusMax;
					}
					if(gc_.getKeyDtoA(MyCanvas.KEY_DOWN))
					{
						tourFocus_ = (tourFocus_+1)%focusMax;
					}
					// Row 0 cycles through tours with wrap-around, while row 1 steps the duration
					// and clamps at both ends instead of wrapping.
					if(tourFocus_ == 0)
					{
						if(gc_.getKeyDtoA(MyCanvas.KEY_LEFT))
						{
							tourSelectFocus_ = (tourSelectFocus_-1+tourNum)%tourNum;
						}
						if(gc_.getKeyDtoA(MyCanvas.KEY_RIGHT))
						{
							tourSelectFocus_ = (tourSelectFocus_+1)%tourNum;
						}
					}
					if(tourFocus_ == 1)
					{
						if(gc_.getKeyDtoA(MyCanvas.KEY_RIGHT))
						{
							tourOpenTimeFocus_++;
							if(tourOpenTime_.Length-1 < tourOpenTimeFocus_)
							{
								tourOpenTimeFocus_ = tourOpenTime_.Length-1;
							}
						}
						if(gc_.getKeyDtoA(MyCanvas.KEY_LEFT))
						{
							tourOpenTimeFocus_--;
							if(tourOpenTimeFocus_ < 0)
							{
								tourOpenTimeFocus_ = 0;
							}
						}
					}
					// Select does nothing on rows 0 and 1; only row 2 with openFlag true opens the
					// tour.
					if (gc_.getKeyD(MyCanvas.KEY_SELECT))
					{
						if(tourFocus_ == 0){}
						else if(openFlag == true && tourFocus_ == 1){}
						else if(openFlag == true && tourFocus_ == 2)
						{
							// Money is subtracted, and the same amount is added to the tour column
							// of moneyTableAdd, so the spending table matches the deduction.
							ap_.player.subMoney(ap_.tourList[tourSelectList_[tourSelectFocus_]].openPrice * tourOpenTime_[tourOpenTimeFocus_]);
							ap_.player.moneyTableAdd[Player.TABLE_TOUR][Player.TABLE_MONEY_OUT] += ap_.tourList[tourSelectList_[tourSelectFocus_]].openPrice * tourOpenTime_[tourOpenTimeFocus_];
							// Costs are deducted only when the first slot holds a real resource.
							// Inside this loop, slots with negative ids are skipped the same way the
							// affordability check does.
							if(0 <= ap_.tourList[tourSelectList_[tourSelectFocus_]].openScript[0][0])
							{
								for (int j = 0; j < ap_.tourList[tourSelectList_[tourSelectFocus_]].openScript.Length; j++)
								{
									int[] scri = ap_.tourList[tourSelectList_[tourSelectFocus_]].openScript[j];
									if (scri[0] < 0)
									{
										continue;
									}
									if (PanelData.harvestTypeList[scri[0]] == PanelData.HARVEST_TYPE_SIGHTSEEING)
									{
										// Sightseeing stock is reduced directly. Food and work
										// points go through player methods and are also logged in
										// moneyTableAdd under their own tables.
										ap_.player.harvestList[scri[0]][0] -= scri[1] * tourOpenTime_[tourOpenTimeFocus_];
									}
									if (PanelData.harvestTypeList[scri[0]] == PanelData.HARVEST_TYPE_FOOD)
									{
										ap_.player.subFood(scri[1] * tourOpenTime_[tourOpenTimeFocus_]);
										ap_.player.moneyTableAdd[Player.TABLE_FOOD][Player.TABLE_MONEY_OUT] += scri[1] * tourOpenTime_[tourOpenTimeFocus_];
									}
									if (PanelData.harvestTypeList[scri[0]] == PanelData.HARVEST_TYPE_WORK)
									{
										ap_.player.subWorkPoint(scri[1] * tourOpenTime_[tourOpenTimeFocus_]);
										ap_.player.moneyTableAdd[Player.TABLE_WORK_POINT][Player.TABLE_MONEY_OUT] += scri[1] * tourOpenTime_[tourOpenTimeFocus_];
									}
								}
							}
							// The record is indexed by the TOUR_ constants. The panel also gets
							// tourFocus and tourFlag, which the SELECT_PANEL rejection check and
							// the highlight in drawCreateTour both read.
							int[] added = new int[TOUR_INFO_ALL_NUM];
							added[TOUR_PANEL_ID] = m.getEventType();
							int type = tourSelectList_[tourSelectFocus_];
							m.tourFocus = type;
							m.tourFlag = AppData.YES;
							added[TOUR_INFO_ID] = type;
							added[TOUR_INFO_POS_X] = m.Apos.x;
							added[TOUR_INFO_POS_Y] = m.Apos.y;
							added[TOUR_INFO_PRICE] = ap_.tourList[tourSelectList_[tourSelectFocus_]].guestPrice;
							// The end value is the current STATE_DAY entry plus four per month:
							// from 10 with 6 months it is 34.
							added[TOUR_OPEN_TIME] = ap_.player.stateList[Player.STATE_DAY] + tourOpenTime_[tourOpenTimeFocus_] * 4;
							tourList.Add(added);
							tourChangeExeNum_ = TOUR_CHANGE_END;
							// The event window is queued in ap_.subEvent and a steward message
							// names the tour; END is then finished below in this same call.
							ap_.subEvent.Add(EventWindow.createOpenTourWindow(-1, ap_.tourList[tourSelectList_[tourSelectFocus_]]));
							addStewardWindow(Lib.LT("<0>举办了", ap_.tourList[tourSelectList_[tourSelectFocus_]].name), false, ObjectBase.HITUJI_TALK_TYPE_OTHERS);
						}
					}
				}
			}
			else if (tourChangeExeNum_ == TOUR_CHANGE_MONTH)
			{
				// In this state up lengthens and down shortens the duration, clamped to the array
				// bounds; select or the soft key returns to SELECT_PANEL_2.
				if(gc_.getKeyDtoA(MyCanvas.KEY_UP))
				{
					tourOpenTimeFocus_++;
					if(tourOpenTime_.Length-1 < tourOpenTimeFocus_)
					{
						tourOpenTimeFocus_ = tourOpenTime_.Length-1;
					}
				}
				if(gc_.getKeyDtoA(MyCanvas.KEY_DOWN))
				{
					tourOpenTimeFocus_--;
					if(tourOpenTimeFocus_ < 0)
					{
						tourOpenTimeFocus_ = 0;
					}
				}
				gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
				if (((gc_.getKeyD(MyCanvas.KEY_SELECT) || gc_.getKeyD(MyCanvas.KEY_SOFT_2))))
				{
					tourChangeExeNum_ = TOUR_CHANGE_SELECT_PANEL_2;
				}
			}
			// This check is not chained to the branches above, so an END set earlier in this call
			// is finished right away. A message appears when tourList is empty, and the state
			// returns to INIT so the next session rebuilds its lists.
			if (tourChangeExeNum_ == TOUR_CHANGE_END)
			{
				if (tourList.Count <= 0)
				{
					addStewardWindow(AppData.STRTBL[AppData.STR_TOUR_KAISAI_SIMASEN], false, ObjectBase.HITUJI_TALK_TYPE_OTHERS);
				}
				tourChangeExeNum_ = TOUR_CHANGE_INIT;
				return true;
			}
			return false;
		}
		
		//描画
		private void drawCreateTour(Graphics g)
		{
			
			// The map view is drawn during panel selection and once more whenever tourDrawFlash_
			// is set; the flag is cleared here, so it lasts one frame.
			if (tourChangeExeNum_ == TOUR_CHANGE_SELECT_PANEL || tourDrawFlash_)
			{
				tourDrawFlash_ = false;
				drawPanelMap(g, false);
				// On first touch, the drag region for id 17 spans far past the screen with top
				// priority; after that it is limited to the map view area.
				if (view_.checkFirstTouch(17))
				{
					GameView.addTouch(g, 17, -1000, -1000, 2000, 2000, 0, TouchOption.drag(1, 1).flag(TouchOption.FLAG_CANCEL_SCREEN_LIMIT | TouchOption.FLAG_TOP_PRIORITY));
				}
				else
				{
					GameView.addTouch(g, 17, VIEW_X, VIEW_Y, VIEW_W, MAP_VIEW_AREA_H, 0, TouchOption.drag(1, 1));
				}
				gc_.setClip(g, MAP_VIEW_AREA_X, MAP_VIEW_AREA_Y, MAP_VIEW_AREA_W, MAP_VIEW_AREA_H);
				MyCanvas.setCamera(new Vector2D(camX_ * 4096, camY_ * 4096));
				MyCanvas.useCamera();
				// The current scale is saved and restored after the map layer, so the header and
				// later drawing use their own scale.
				int tmpSc = g.getScale();
				g.scale(scale_ * view_.getScaleRatio() / 100, false);
				// Isometric position: cell (3, 1) maps to cX = 2*STEP_X and cY = 4*STEP_Y, because
				// x-y gives the horizontal step count and x+y the vertical one.
				int cX = arrayPos_.x * MapChip2.STEP_X - arrayPos_.y * MapChip2.STEP_X;
				int cY = arrayPos_.y * MapChip2.STEP_Y + arrayPos_.x * MapChip2.STEP_Y;
				drawCursorEffect(g, 2, cX + 8, cY + 4);
				bool create = currentChipIsCreatableTour();
				// Every panel whose tourFlag is YES gets the highlight sprite at its isometric
				// position.
				for (int y = 0; y < mapData.Length; y++)
				{
					for (int x = 0; x < mapData[y].Length; x++)
					{
						if (mapData[y][x].tourFlag == AppData.YES)
						{
							int chipPosX = x * MapChip2.STEP_X - y * MapChip2.STEP_X;
							int chipPosY = y * MapChip2.STEP_Y + x * MapChip2.STEP_Y;
							gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_SELECT_PANEL), chipPosX + 8, chipPosY + 4, 128, 0, 32 * 2, 31);
						}
					}
				}
				// The camera is set and applied again before the cursor sprites are drawn over the
				// panels.
				MyCanvas.setCamera(new Vector2D(camX_ * 4096, camY_ * 4096));
				MyCanvas.useCamera();
				// An extra sprite marks the cursor when currentChipIsCreatableTour is false. When
				// it is true, a blinking mark is drawn on the cell in frames where
				// useCardBlinkCount_.countType2() returns true.
				if (!create)
				{
					gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_CURSOR_NO), cursorX_ - 10, cursorY_ - 12);
				}
				gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), cursorX_, cursorY_, 136, 31, 12, 18);
				if (create)
				{
					if (useCardBlinkCount_.countType2())
					{
						if (getMapChip() != null)
						{
							int cX2 = arrayPos_.x * MapChip2.STEP_X - arrayPos_.y * MapChip2.STEP_X;
							int cY2 = arrayPos_.y * MapChip2.STEP_Y + arrayPos_.x * MapChip2.STEP_Y;
							gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), cX2 + 38, cY2 - 3, 175, 1, 23, 23);
						}
					}
				}
				g.scale(tmpSc);
				MyCanvas.unuseCamera();
				drawUpBarPanelInfo(g, getMapChip(), true);
				MyCanvas.setDefDrawArea(g);
			}
			// The window serves both SELECT_PANEL_2 and TOUR_CHANGE_MONTH and reads the fields
			// proCreateTour updates, so its amounts use the same per-month formulas as the
			// requirement check.
			if (tourChangeExeNum_ == TOUR_CHANGE_SELECT_PANEL_2 || tourChangeExeNum_ == TOUR_CHANGE_MONTH)
			{
				int tourWindowW = 200;
				int tourWindowH = 166;
				int tourNum = 0;
				for (int i = 0; i < tourSelectList_.Length; i++)
				{
					if (tourSelectList_[i] != AppData.ERR_NUM)
					{
						tourNum++;
					}
				}
				string title = Lib.LT(AppData.STRTBL[AppData.STR_TOUR_SAKUSEI]);
				// With more than one tour the title gets a counter: the second of three shows 2/3.
				if (1 < tourNum)
				{
				    title += ("　" + (tourSelectFocus_ + 1) + "/" + tourNum);
				}
				int[] tourWindowPos = AppData.drawWindow(g, -1, title, tourWindowW, tourWindowH, 1, null);
				gc_.setOffsetPos(tourWindowPos[0], tourWindowPos[1]);
				AppData.drawBox(g, 6, 43, 188, 100);
				// Widths and offsets differ when Lib.jp() is true; this touch region covers the
				// tour-name row.
				GameView.addTouch(g, 3, (Lib.jp()?46:41) + MyCanvas.drawOffsetPos_x, 23 + MyCanvas.drawOffsetPos_y, (Lib.jp()?106:116), 16, 0x20000, TouchOption.create(TouchOption.FLAG_TOUCH_F_RECT).margin(60, 60, 10, 10));
				if (tourFocus_ == 0)
				{
					gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
					gc_.fillRect(g, (Lib.jp()?46:41), 23, (Lib.jp()?106:116), 16);
				}
				if (1 < tourNum)
				{
					AppData.smallLRMoveArrow(g, AppData.ARROW_TYPE_M, AppData.MOVE_LR_ARROW_LR, (Lib.jp()?32:27), 26, (Lib.jp()?129:139), true, TouchOption.create(TouchOption.FLAG_THROUGH).margin(60, 10, 20, 20), TouchOption.create(TouchOption.FLAG_THROUGH).margin(5, 60, 20, 20));
				}
				gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
				gc_.drawAnchorString(g, ap_.tourList[tourSelectList_[tourSelectFocus_]].name, 0, 37, tourWindowW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
				gc_.setOffsetPos(tourWindowPos[0], tourWindowPos[1]);
				gc_.setColor(g, 0x3c, 0x64, 0xc8);
				gc_.drawString(Lib.LF(", -15"), g, "期间", 61, 60);
				gc_.drawString(Lib.LF(", -15"), g, "费用", 28, 75);
				gc_.drawString(Lib.LF(", -15"), g, "消耗", 28, 90);
				gc_.drawString(Lib.LF(", -15"), g, "客层", 28, 105);
				// limitType starts as TOUR_ALL_OK, and each unmet requirement assigns its own
				// constant, so after the checks it holds the last shortfall found, with money
				// checked last. Amounts drawn gray are short; black ones are met.
				int limitType = TOUR_ALL_OK;
				
				for (int j = 0; j < ap_.tourList[tourSelectList_[tourSelectFocus_]].openScript.Length; j++)
				{
					int[] scri = ap_.tourList[tourSelectList_[tourSelectFocus_]].openScript[j];
					if (scri[0] < 0)
					{
						continue;
					}
					// Only food and work entries get an icon and an amount in this window.
					if (PanelData.harvestTypeList[scri[0]] == PanelData.HARVEST_TYPE_FOOD)
					{
						if (scri[1] * tourOpenTime_[tourOpenTimeFocus_] <= ap_.player.getFoodsNum())
						{
							gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
						}
						else
						{
							gc_.setColor(g, MyCanvas.DEFAULT_COLOR_GRAY);
							limitType = TOUR_NOT_FOOD;
						}
						gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_HARVEST_ICON), 82, 77, 16 * 2, 0, 16, 16);
						gc_.drawAnchorString(g, "" + scri[1] * tourOpenTime_[tourOpenTimeFocus_], 102, 90, 20, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
					}
					if (PanelData.harvestTypeList[scri[0]] == PanelData.HARVEST_TYPE_WORK)
					{
						if (scri[1] * tourOpenTime_[tourOpenTimeFocus_] <= ap_.player.getWorkPoint())
						{
							gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
						}
						else
						{
							gc_.setColor(g, MyCanvas.DEFAULT_COLOR_GRAY);
							limitType = TOUR_NOT_SHIZAI;
						}
						gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_HARVEST_ICON), 137, 77, 0, 0, 16, 16);
						gc_.drawAnchorString(g, "" + scri[1] * tourOpenTime_[tourOpenTimeFocus_], 157, 90, 20, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
					}
				}
				// The restriction line appears only when openPanel[0] names an event, and it shows
				// that event's defName.
				if(ap_.tourList[tourSelectList_[tourSelectFocus_]].openPanel[0] < 0)
				{
				    
				}
				else
				{
					gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_HARVEST_ICON), (Lib.jp()?45:30), 109, 16 * 3, 0, 16, 16);
					gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
					gc_.drawString(Lib.LF(", -15"), g, Lib.LT("<0>限定旅游节", ap_.panelEventList[ap_.tourList[tourSelectList_[tourSelectFocus_]].openPanel[0]].defName), 60, 122);
				}
				if(ap_.tourList[tourSelectList_[tourSelectFocus_]].openPrice * tourOpenTime_[tourOpenTimeFocus_] <= ap_.player.getMoney())
				{
					gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
				}
				else
				{
					limitType = TOUR_NOT_MONEY;
					gc_.setColor(g, MyCanvas.DEFAULT_COLOR_GRAY);
				}
				gc_.drawAnchorString(g, YEN(ap_.tourList[tourSelectList_[tourSelectFocus_]].openPrice * tourOpenTime_[tourOpenTimeFocus_]), 81, 75, 70, 0, MyCanvas.ANCHOR_RIGHT);
				gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
				// Only the first cameGuest entry is shown: element 0 indexes the age list and
				// element 1 the gender list, both split from comma-separated string tables. A
				// negative element 0 shows the STR_NASI string instead.
				int[] guest = ap_.tourList[tourSelectList_[tourSelectFocus_]].cameGuest[0];
				if(guest[0] < 0)
				{
					gc_.drawString(g, AppData.STRTBL[AppData.STR_NASI], 115, 136);
				}
				else
				{
					string[] gender = MyCanvas.split(AppData.STRTBL[AppData.STR_GENDER], ",");
					gc_.drawString(Lib.LF(", +6, -1"), g, gender[guest[1]], 152, 106);
					string[] age = MyCanvas.split(AppData.STRTBL[AppData.STR_FANS], ",");
					gc_.drawAnchorString(Lib.LF("10, +10, +1"), g, age[guest[0]], 74, 106, 56, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
				}
				gc_.setColor(g, 0xb6, 0xe9, 0xff);
				gc_.drawLine(g, 6, 125, 192, 125);
				int w;
				int x;
				int y;
				// The duration row's touch rectangle uses the measured text width in the MONTH
				// state and a fixed width of 44 otherwise.
				if (tourChangeExeNum_ == TOUR_CHANGE_MONTH)
				{
					w = gc_.getFont().stringWidth(tourOpenTime_[tourOpenTimeFocus_] + AppData.STRTBL[AppData.STR_KA_GETSU]);
					int[] coX = MyCanvas.getAnchorPos(4 + w + 4, 16, 104, 60, 42, 0, MyCanvas.ANCHOR_RIGHT);
					x = coX[0] + MyCanvas.drawOffsetPos_x;
					y = coX[1] - 16 + 2 + MyCanvas.drawOffsetPos_y;
				}
				else
				{
					w = 44;
					int[] coX = MyCanvas.getAnchorPos(4 + w + 4, 16, 104, 60, 42, 0, MyCanvas.ANCHOR_RIGHT);
					x = coX[0] + 4 + 4 + MyCanvas.drawOffsetPos_x;
					y = coX[1] - 16 + 2 + MyCanvas.drawOffsetPos_y;
				}
				GameView.addTouch(g, 3, x, y, w + (Lib.jp()?8:19), 16, 0x20001, TouchOption.create(TouchOption.FLAG_TOUCH_F_RECT).margin(60, 60, 10, 10));
				if (tourChangeExeNum_ == TOUR_CHANGE_MONTH)
				{
					gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
					int w2 = gc_.getFont().stringWidth(Lib.LT("<0>个月", tourOpenTime_[tourOpenTimeFocus_]));
					int[] coX2 = MyCanvas.getAnchorPos(w2 + (Lib.jp()?8:13), 16, 104, 60, 42, 0, MyCanvas.ANCHOR_RIGHT);
					if (tourFocus_ == 1)
					{
						gc_.fillRect(g, (Lib.jp()?coX2[0]:coX2[0] + 6), coX2[1] - 16 + 2, w2 + (Lib.jp()?8:19), 16);
					}
				}
				else
				{
					gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
					int w2 = 44;
					int[] coX2 = MyCanvas.getAnchorPos(w2 + (Lib.jp()?8:13), 16, 104, 60, 42, 0, MyCanvas.ANCHOR_RIGHT);
					if (tourFocus_ == 1)
					{
						gc_.fillRect(g, (Lib.jp()?coX2[0] + 8:coX2[0] + 8 + 6), coX2[1] - 16 + 2, w2 + (Lib.jp()?8:19), 16);
					}
					// Arrows point only right at the first duration and only left at the last,
					// matching the clamping in proCreateTour.
					int arrowLR = AppData.MOVE_LR_ARROW_LR;
					if(tourOpenTimeFocus_ == 0){
					    arrowLR = AppData.MOVE_LR_ARROW_RIGHT;
					}else if(tourOpenTime_.Length-1 <= tourOpenTimeFocus_){
					    arrowLR = AppData.MOVE_LR_ARROW_LEFT;
					}
					AppData.smallLRMoveArrow(g, AppData.ARROW_TYPE_M, arrowLR, 95, 51, (Lib.jp()?63:74), true, TouchOption.create(TouchOption.FLAG_THROUGH).margin(60, 10, 20, 20), TouchOption.create(TouchOption.FLAG_THROUGH).margin(5, 60, 20, 20), false);
				}
				gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
				gc_.drawAnchorString(Lib.LF(", +22"), g, Lib.LT("<0>个月", tourOpenTime_[tourOpenTimeFocus_]), 104, 60, 42, 0, MyCanvas.ANCHOR_RIGHT);
				gc_.setColor(g, 0x3c, 0x64, 0xc8);
				gc_.drawString(g, "费用", 16, 140);
				gc_.drawString(Lib.LF(", -13"), g, "人气", 126, 140);
				gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
				gc_.drawAnchorString(g, YEN(ap_.tourList[tourSelectList_[tourSelectFocus_]].guestPrice), 39, 140, 51, 0, MyCanvas.ANCHOR_RIGHT);
				gc_.drawAnchorString(Lib.LF(", -5"), g, ap_.tourList[tourSelectList_[tourSelectFocus_]].guestPopular, 154, 140, 38, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
				gc_.setOffsetPos(tourWindowPos[0], tourWindowPos[1]);
				// The confirm button is highlighted only when nothing is short and the cursor is
				// on row 2; its y inside the window is 166-16-2+1-1-3+1+2-1-1 = 146.
				if (limitType == TOUR_ALL_OK && tourFocus_ == 2)
				{
					gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
					int[] coX2 = MyCanvas.getAnchorPos(52, 16, 0, 166 - 16 - 2 + 1 - 1 - 3 + 1 + 2 - 1 - 1, 200, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
					gc_.fillRect(g, coX2[0], coX2[1], 52, 16);
					AppData.drawFingerSelectArrow(g, AppData.ANGLE_LEFT, true, 126, 149);
				}
				// With no shortfall, the confirm label and its touch region appear. Otherwise a
				// red message names one missing item; a later bitCheck overrides an earlier one,
				// so money takes precedence.
				if (limitType == TOUR_ALL_OK)
				{
					gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
					gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_KETTEI], 0, 166 - 3 - 2 - 3 + 2, tourWindowW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
					int[] coX2 = MyCanvas.getAnchorPos(52, 16, 0, 166 - 16 - 2 + 1 - 1 - 3 + 1 + 2 - 1 - 1, 200, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
					GameView.addTouch(g, 3, coX2[0] + MyCanvas.drawOffsetPos_x, coX2[1] + MyCanvas.drawOffsetPos_y, 52, 16, 0x20002, TouchOption.create(TouchOption.FLAG_TOUCH_F_RECT).margin(60, 60, 10, 10));
				}
				else
				{
					gc_.setColor(g, MyCanvas.DEFAULT_COLOR_RED);
					int messNum = 0;
					string[] mes = new string[]{"鱼饵", "材料", "钱"};
					if (bitCheck(limitType, TOUR_NOT_FOOD))
					{
						messNum = 0;
					}
					if (bitCheck(limitType, TOUR_NOT_SHIZAI))
					{
						messNum = 1;
					}
					if (bitCheck(limitType, TOUR_NOT_MONEY))
					{
						messNum = 2;
					}
					gc_.drawAnchorString(g, Lib.LT("<0>不够", mes[messNum]), 0, 166 - 3 - 2 - 3 + 2, tourWindowW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
				}
				// Clears the draw offset set for the window, so drawing after this method is not
				// shifted.
				gc_.setOffsetPos(0, 0);
			}
		}
		
		/// <summary>
		/// True when any bit of bit is also set in flag: flag 6 with bit 2 gives true, and with bit
		/// 1 gives false.
		/// </summary>
		public static bool bitCheck(int flag, int bit)
		{
			return !((flag & bit) == 0);
		}
	}
}
