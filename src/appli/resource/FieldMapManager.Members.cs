using System;
using System.Collections.Generic;
using mySystem.lib.geom;
using mySystem.surface;
using mySystem.ui;
using appli.obj;
using appli.objectBase;
using appli.script;
using appli.surface;

namespace appli.resource
{
	// Map queries, searches, cursor and camera helpers used by the other pieces.
	public partial class FieldMapManager
	{
		#region マップ参照

		// The chip under the cursor.
		public MapChip2 getMapChip()
		{
			return getMapChip(arrayPos_.x, arrayPos_.y);
		}

		// x is the column and y the row. Cells outside the map and locked cells give null.
		public MapChip2 getMapChip(int x, int y)
		{
			if (!checkLot(x, y)) return null;
			MapChip2 chip = mapData[y][x];
			if (chip.unLockState != MapChip2.UNLOCK_STATE_OFF) return null;
			return chip;
		}

		// The 4 neighbours, indexed by AppData.ANGLE_*; cells outside the map are null.
		private MapChip2[] getAngleChip(int x, int y)
		{
			MapChip2[] result = new MapChip2[4];
			result[AppData.ANGLE_TOP] = checkLot(x, y - 1) ? mapData[y - 1][x] : null;
			result[AppData.ANGLE_DOWN] = checkLot(x, y + 1) ? mapData[y + 1][x] : null;
			result[AppData.ANGLE_LEFT] = checkLot(x - 1, y) ? mapData[y][x - 1] : null;
			result[AppData.ANGLE_RIGHT] = checkLot(x + 1, y) ? mapData[y][x + 1] : null;
			return result;
		}

		/// <summary>
		/// Flood fill over neighbouring chips with this connectID, start chip included. Found chips
		/// get searchFindFlag and are skipped by later searches until initSearchFlag. An
		/// unconnected chip (-1) finds nothing.
		/// </summary>
		public void searchConnectChip(List<object> result, int connectID, int x, int y)
		{
			if (connectID == -1) return;
			searchChip(result, -1, false, connectID, x, y);
		}

		/// <summary>
		/// Like searchConnectChip, but only over chips of the given defType (one multi-chip fishing
		/// area). An unconnected chip finds only itself.
		/// </summary>
		public void searchEqualDefTypeChip(List<object> result, int defType, int connectID, int x, int y)
		{
			searchChip(result, defType, true, connectID, x, y);
		}

		private void searchChip(List<object> result, int defType, bool checkDefType, int connectID, int x, int y)
		{
			List<int[]> stack = new List<int[]>();
			stack.Add(new int[] { x, y });
			while (0 < stack.Count)
			{
				int[] p = stack[stack.Count - 1];
				stack.RemoveAt(stack.Count - 1);
				if (!checkLot(p[0], p[1])) continue;
				MapChip2 chip = mapData[p[1]][p[0]];
				if (chip.searchFindFlag || chip.connectID != connectID) continue;
				if (checkDefType && chip.defType != defType) continue;
				chip.searchFindFlag = true;
				result.Add(chip);
				// -1 is "not connected": such a chip stands alone.
				if (connectID == -1) continue;
				stack.Add(new int[] { p[0], p[1] - 1 });
				stack.Add(new int[] { p[0], p[1] + 1 });
				stack.Add(new int[] { p[0] - 1, p[1] });
				stack.Add(new int[] { p[0] + 1, p[1] });
			}
		}

		// Map box over the unlocked chips (all chips if none is unlocked).
		private void colMapBBox()
		{
			int minX = int.MaxValue, minY = int.MaxValue, maxX = int.MinValue, maxY = int.MinValue;
			for (int pass = 0; pass < 2 && minX == int.MaxValue; pass++)
			{
				for (int i = 0; i < mapData.Length; i++)
				{
					for (int j = 0; j < mapData[i].Length; j++)
					{
						MapChip2 chip = mapData[i][j];
						if (pass == 0 && chip.unLockState != MapChip2.UNLOCK_STATE_OFF) continue;
						if (chip.pos.x < minX) minX = chip.pos.x;
						if (chip.pos.y < minY) minY = chip.pos.y;
						if (maxX < chip.pos.x + MapChip2.CHIP_SIZE_W) maxX = chip.pos.x + MapChip2.CHIP_SIZE_W;
						if (maxY < chip.pos.y + MapChip2.CHIP_SIZE_H) maxY = chip.pos.y + MapChip2.CHIP_SIZE_H;
					}
				}
			}
			mapBBox.x = minX;
			mapBBox.y = minY;
			mapBBox.w = maxX - minX;
			mapBBox.h = maxY - minY;
		}

		private void updateViewRange()
		{
			viewX_ = VIEW_X;
			viewY_ = VIEW_Y;
			viewW_ = view_.getGameWidth();
			viewH_ = MAP_VIEW_AREA_H;
		}

		/// <summary>
		/// Where a car or train enters, 4096-scaled: the centre of the outermost track chip on the
		/// side given by angle (roads 22-25 for cars, rails 26-28 for trains).
		/// </summary>
		private Vector2D vehicleCreatePos(int vehicleType, int angle)
		{
			int minType = 22, maxType = 25;
			if (vehicleType == Vehicle.TYPE_TRAIN)
			{
				minType = 26;
				maxType = 28;
			}
			MapChip2 found = null;
			for (int pass = 0; pass < 2 && found == null; pass++)
			{
				for (int i = 0; i < mapData.Length; i++)
				{
					for (int j = 0; j < mapData[i].Length; j++)
					{
						MapChip2 chip = mapData[i][j];
						if (chip.chipType < minType || maxType < chip.chipType) continue;
						if (pass == 0 && chip.unLockState != MapChip2.UNLOCK_STATE_OFF) continue;
						if (found == null
							|| (angle == AppData.ANGLE_TOP && chip.pos.y < found.pos.y)
							|| (angle == AppData.ANGLE_DOWN && found.pos.y < chip.pos.y)
							|| (angle == AppData.ANGLE_LEFT && chip.pos.x < found.pos.x)
							|| (angle == AppData.ANGLE_RIGHT && found.pos.x < chip.pos.x))
						{
							found = chip;
						}
					}
				}
			}
			if (found == null) return new Vector2D(0, 0);
			return new Vector2D((found.pos.x + MapChip2.STEP_X) * 4096, (found.pos.y + MapChip2.STEP_Y) * 4096);
		}

		#endregion

		#region カーソル・カメラ

		// x, y are map pixels. Picks the cell under the cursor and scrolls the view to keep it in.
		private void setCursor(int x, int y)
		{
			if (mapBBox.x != int.MaxValue)
			{
				x = AppData.clamp(x, mapBBox.x, mapBBox.x + mapBBox.w);
				y = AppData.clamp(y, mapBBox.y, mapBBox.y + mapBBox.h);
			}
			cursorX_ = x;
			cursorY_ = y;
			int[] loc = getCellLocation(x, y);
			if (checkLot(loc[0], loc[1]))
			{
				arrayPos_.setPos(loc[0], loc[1]);
			}
			int marginX = MapChip2.STEP_X;
			int marginY = MapChip2.STEP_Y * 2;
			int camX = camX_;
			int camY = camY_;
			if (x < camX + marginX) camX = x - marginX;
			if (camX + getGameWidth() - marginX < x) camX = x - getGameWidth() + marginX;
			if (y < camY + marginY) camY = y - marginY;
			if (camY + getGameHeight() - marginY < y) camY = y - getGameHeight() + marginY;
			if (camX != camX_ || camY != camY_) setCameraPosition(camX, camY);
		}

		// Top-left of the map view in map pixels, kept inside the map box.
		private void setCameraPosition(int x, int y)
		{
			if (mapBBox.x != int.MaxValue)
			{
				int w = getGameWidth();
				int h = getGameHeight();
				if (mapBBox.w <= w) x = mapBBox.x - (w - mapBBox.w) / 2;
				else x = AppData.clamp(x, mapBBox.x, mapBBox.x + mapBBox.w - w);
				if (mapBBox.h <= h) y = mapBBox.y - (h - mapBBox.h) / 2;
				else y = AppData.clamp(y, mapBBox.y, mapBBox.y + mapBBox.h - h);
			}
			camX_ = x;
			camY_ = y;
		}

		private void cursorPro(int cursorType, int cursorMode)
		{
			// Only the look is kept; CURSOR_MODE_GRIP has no separate state.
			cursorType_ = cursorType;
		}

		// Clears the cursor's temporary state and centres the view on it.
		private void resetCursor()
		{
			cursorHideWait_ = 0;
			cursorInvisibleCount_ = 0;
			cursorPressCnt_ = 0;
			oldLoc_[0] = -1;
			oldLoc_[1] = -1;
			focus_ = null;
			trackingFocus_ = false;
			focusWait_ = 0;
			touchCameraSpeed_.Set(0, 0, 0);
			touchCameraDecimal_.Set(0, 0, 0);
			setCameraPosition(cursorX_ - getGameWidth() / 2, cursorY_ - getGameHeight() / 2);
		}

		/// <summary>
		/// One frame of cursor input: the d-pad moves the cursor (faster while held), a fling
		/// left by a drag keeps sliding and slows down, and a tracked guest keeps the view on it.
		/// </summary>
		private void moveCursor()
		{
			int dx = 0;
			int dy = 0;
			if (gc_.getKeyA(MyCanvas.KEY_UP)) dy--;
			if (gc_.getKeyA(MyCanvas.KEY_DOWN)) dy++;
			if (gc_.getKeyA(MyCanvas.KEY_LEFT)) dx--;
			if (gc_.getKeyA(MyCanvas.KEY_RIGHT)) dx++;
			if (dx != 0 || dy != 0)
			{
				cursorPressCnt_++;
				int speed = 2 + Math.Min(cursorPressCnt_ / 3, 6);
				trackingFocus_ = false;
				cursorHideWait_ = 0;
				cursorInvisibleCount_ = 0;
				setCursor(cursorX_ + dx * speed, cursorY_ + dy * speed);
			}
			else
			{
				cursorPressCnt_ = 0;
				if (cursorHideWait_ < CURSOR_HIDE_WAIT) cursorHideWait_++;
			}

			if (!touchDragCamera_ && (touchCameraSpeed_.x != 0 || touchCameraSpeed_.z != 0))
			{
				float fx = touchCameraSpeed_.x + touchCameraDecimal_.x;
				float fz = touchCameraSpeed_.z + touchCameraDecimal_.z;
				int mx = (int)fx;
				int mz = (int)fz;
				touchCameraDecimal_.Set(fx - mx, 0, fz - mz);
				if (proExeNum_ == PRO_USE_CARD_MODE || proExeNum_ == PRO_WORK_SELECT || proExeNum_ == PRO_CREATE_TOUR)
				{
					setCursor(cursorX_ + mx, cursorY_ + mz);
				}
				else
				{
					setCameraPosition(camX_ + mx, camY_ + mz);
				}
				touchCameraSpeed_.Set(touchCameraSpeed_.x * 0.85f, 0, touchCameraSpeed_.z * 0.85f);
				if (Math.Abs(touchCameraSpeed_.x) < 0.5f && Math.Abs(touchCameraSpeed_.z) < 0.5f)
				{
					touchCameraSpeed_.Set(0, 0, 0);
					touchCameraDecimal_.Set(0, 0, 0);
				}
			}

			if (trackingFocus_ && focus_ != null)
			{
				setCameraPosition(focus_.pos_.x / 4096 - getGameWidth() / 2, focus_.pos_.y / 4096 - getGameHeight() / 2);
			}
		}

		#endregion

		#region マップチップ選択

		/// <summary>
		/// Prepares the command menu for the chip under the cursor: the panel (the parent of a
		/// fishing area), its connect bonus and the commands it offers.
		/// </summary>
		private void initSelectMapChip()
		{
			selectPanelPos_.setPos(arrayPos_.x, arrayPos_.y);
			selectPanel_ = getParentPanel(selectPanelPos_.x, selectPanelPos_.y);
			if (selectPanel_ == null)
			{
				selectPanel_ = getMapChip(selectPanelPos_.x, selectPanelPos_.y);
			}

			// Connect bonus: every other chip of the group, a fishing area counted once by its parent.
			int ratio = 0;
			List<object> connectList = new List<object>();
			searchConnectChip(connectList, selectPanel_.connectID, selectPanelPos_.x, selectPanelPos_.y);
			initSearchFlag();
			for (int i = 0; i < connectList.Count; i++)
			{
				MapChip2 chip = (MapChip2)connectList[i];
				if (chip.Apos.x == selectPanelPos_.x && chip.Apos.y == selectPanelPos_.y) continue;
				if (chip == selectPanel_) continue;
				if ((chip.defType == MapChip2.DEF_TYPE_FISHING_AREA && chip.fishingAreaParent == AppData.YES) || chip.defType != MapChip2.DEF_TYPE_FISHING_AREA)
				{
					ratio += ap_.panelEventList[chip.getEventType()].connectAddParam;
				}
			}
			selectPanelConnectAddRatio_ = ratio;

			List<int[]> commands = new List<int[]>();
			if (selectPanel_.defType == MapChip2.DEF_TYPE_FISHING_AREA || selectPanel_.chipType == MapChip2.CHIP_SEA)
			{
				commands.Add(new int[] { COMMAND_GO_FISHING_AREA, AppData.YES });
				commands.Add(new int[] { COMMAND_CHANGE_FISH, AppData.YES });
				commands.Add(new int[] { COMMAND_ADD_FOOD, AppData.YES });
				if (selectPanel_.defType == MapChip2.DEF_TYPE_FISHING_AREA)
				{
					commands.Add(new int[] { COMMAND_USE_CARD, AppData.YES });
					commands.Add(new int[] { COMMAND_WORK, currentChipIsWorkable() ? AppData.YES : AppData.NO });
				}
			}
			else if (selectPanel_.defType == MapChip2.DEF_TYPE_HOTEL)
			{
				commands.Add(new int[] { COMMAND_CHANGE_SERVICE, AppData.YES });
				commands.Add(new int[] { COMMAND_USE_CARD, AppData.YES });
			}
			else if (selectPanel_.defType == MapChip2.DEF_TYPE_INFO_OFFICE)
			{
				commands.Add(new int[] { COMMAND_INFO_CHANGE_SERVICE, AppData.YES });
				commands.Add(new int[] { COMMAND_USE_CARD, AppData.YES });
			}
			else if (selectPanel_.defType == MapChip2.DEF_TYPE_GROUND)
			{
				commands.Add(new int[] { COMMAND_USE_CARD, AppData.YES });
				commands.Add(new int[] { COMMAND_WORK, currentChipIsWorkable() ? AppData.YES : AppData.NO });
			}
			if (commands.Count == 0)
			{
				commands.Add(new int[] { COMMAND_NONE, AppData.NO });
			}
			selectMapCommand_ = commands.ToArray();

			selectMapChipFocus_ = 0;
			selectMapChipExeFocus_ = 0;
			selectMapChipExeNum_ = SELECT_MAP_CHIP_INIT;
			selectMapChipOldExeNum_ = SELECT_MAP_CHIP_INIT;
			officeExeNum_ = OFFICE_INIT;
			hotelProExeNum_ = HOTEL_INIT;
			fishChangeExeNum_ = FISH_CHANGE_INIT;
			addFoodExeNum_ = ADD_FOOD_INIT;
			selectMapChipDialog = null;
			flashDrawFlag_ = true;
		}

		// Removes the focused service from the office, then back to the slot list.
		private void deleteOfficeService()
		{
			if (officeFocus_ < selectPanel_.setInfoOffice.Count)
			{
				selectPanel_.setInfoOffice.RemoveAt(officeFocus_);
			}
			officeList_ = new List<object>();
			for (int i = 0; i < ap_.player.openService.Length; i++)
			{
				if (ap_.player.openService[i] != AppData.YES) continue;
				bool set = false;
				for (int j = 0; j < selectPanel_.setInfoOffice.Count; j++)
				{
					if (((int[])selectPanel_.setInfoOffice[j])[0] == i) set = true;
				}
				if (!set) officeList_.Add(new int[1] { i });
			}
			if (selectPanel_.setInfoOffice.Count < officeFocus_) officeFocus_ = selectPanel_.setInfoOffice.Count;
			officeExeNum_ = OFFICE_SELECT;
			selectMapChipDialog = null;
			flashDrawFlag_ = true;
		}

		// Removes the focused dish from the hotel, then back to the slot list.
		private void deleteHotelCook()
		{
			if (hotelSelectFocus_ < selectPanel_.setHotelInfo.Count)
			{
				selectPanel_.setHotelInfo.RemoveAt(hotelSelectFocus_);
			}
			initHotelList();
			if (selectPanel_.setHotelInfo.Count < hotelSelectFocus_) hotelSelectFocus_ = selectPanel_.setHotelInfo.Count;
			hotelProExeNum_ = HOTEL_SELECT;
			selectMapChipDialog = null;
			flashDrawFlag_ = true;
		}

		#endregion

		#region 連結

		/// <summary>
		/// After a chip changed or its connections changed: a connected group that now matches a
		/// connect entry of changeList turns its target chip into changeAfter, and a group of
		/// fishing chips gets one parent chip.
		/// </summary>
		public void checkConnectPanel(MapChip2 chip, bool afterSplit)
		{
			List<object> group = new List<object>();
			searchConnectChip(group, chip.connectID, chip.Apos.x, chip.Apos.y);
			initSearchFlag();

			// One parent per fishing area; after a split every piece gets its own.
			List<object> area = new List<object>();
			searchEqualDefTypeChip(area, MapChip2.DEF_TYPE_FISHING_AREA, chip.connectID, chip.Apos.x, chip.Apos.y);
			initSearchFlag();
			if (afterSplit || 1 < area.Count)
			{
				MapChip2 parent = null;
				for (int i = 0; i < area.Count; i++)
				{
					MapChip2 c = (MapChip2)area[i];
					if (parent == null && c.fishingAreaParent == AppData.YES) parent = c;
				}
				for (int i = 0; i < area.Count; i++)
				{
					MapChip2 c = (MapChip2)area[i];
					if (parent == null) parent = c;
					c.fishingAreaParent = (c == parent) ? AppData.YES : AppData.NO;
				}
			}

			if (group.Count <= 1) return;
			for (int s = 0; s < ap_.changeList.Length; s++)
			{
				ChangeList scr = ap_.changeList[s];
				if (scr.changeType == ChangeList.CHANGE_TYPE_CARD) continue;
				for (int t = 0; t < group.Count; t++)
				{
					MapChip2 target = (MapChip2)group[t];
					if (target.getEventType() != scr.changeTargetType) continue;
					bool ok = true;
					for (int k = 0; k < scr.changeScript.Length && ok; k++)
					{
						int num = 0;
						for (int m = 0; m < group.Count; m++)
						{
							MapChip2 c = (MapChip2)group[m];
							if (c != target && c.getEventType() == scr.changeScript[k][ChangeList.EFFECT_TYPE]) num++;
						}
						if (num < scr.changeScript[k][ChangeList.EFFECT_NUM]) ok = false;
					}
					if (!ok || target.chipType == scr.changeAfter) continue;

					target.init(scr.changeAfter);
					target.defType = MapChip2.getImgIDtoDefType(target.chipType);
					cardChangeType_ = CARD_CHANGE_TYPE_CONNECT;
					cardChangeScrNum_ = s;
					updateOffscreenMapFlag = true;
					// Not during load, where no card is in use.
					if (cardEffectBalloon_ != null)
					{
						ObjectBase change = new ObjectBase(ObjectBase.OBJ_TYPE_COL_ICON_ANIME);
						change.drawInfo.x = target.pos.x + 15;
						change.drawInfo.y = target.pos.y - 10;
						change.moveIconDelayFrame_ = 15;
						change.moveIconWaitTime = 0;
						change.moveIconDivRate_ = 20;
						change.moveIconDrawFlag = false;
						cardEffectBalloon_.Add(change);
					}
				}
			}
		}

		#endregion

		#region 週・描画

		/// <summary>
		/// Weekly roll-over: keeps the week number and may leave a mystery harvest (present) on a
		/// developed chip whose panel has present rows. Harvest income comes from the chip workers.
		/// </summary>
		private void oneWeekProcess()
		{
			int day = ap_.player.stateList[Player.STATE_DAY];
			oldWeek_ = (day % 4) + 1;
			for (int i = 0; i < mapData.Length; i++)
			{
				for (int j = 0; j < mapData[i].Length; j++)
				{
					MapChip2 chip = getMapChip(j, i);
					if (chip == null || chip.defType == MapChip2.DEF_TYPE_ROAD) continue;
					if (chip.presentFlag == AppData.YES || chip.getEventType() == 0) continue;
					if (chip.workFocus != AppData.ERR_NUM || chip.tourFlag == AppData.YES) continue;
					PanelData panel = ap_.panelEventList[chip.getEventType()];
					if (panel.presentScript != null && 0 < panel.presentScript.Length && gc_.getRandInt(20) == 0)
					{
						chip.presentFlag = AppData.YES;
					}
				}
			}
		}

		/// <summary>
		/// Card mode: the target cursor (and the source chip while choosing a connect partner),
		/// the card effect on the chips, the result balloons and the chip info bar. The map itself
		/// is already drawn by drawMap.
		/// </summary>
		private void drawUseCard(Graphics g)
		{
			bool choosing = (useCardExeNum_ == USE_CARD_SELECT || useCardExeNum_ == USE_CARD_CONNECT_PANEL);
			if (choosing)
			{
				if (view_.checkFirstTouch(17))
				{
					GameView.addTouch(g, 17, -1000, -1000, 1000 * 2, 1000 * 2, 0,
						TouchOption.drag(1, 1).flag(TouchOption.FLAG_CANCEL_SCREEN_LIMIT | TouchOption.FLAG_TOP_PRIORITY));
				}
				else
				{
					GameView.addTouch(g, 17, VIEW_X, VIEW_Y, VIEW_W, MAP_VIEW_AREA_H, 0, TouchOption.drag(1, 1));
				}
			}

			gc_.setClip(g, MAP_VIEW_AREA_X, MAP_VIEW_AREA_Y, MAP_VIEW_AREA_W, MAP_VIEW_AREA_H);
			int originalG = g.getScale();
			g.scale(scale_ * view_.getScaleRatio() / 100, false);
			MyCanvas.setCamera(new Vector2D(camX_ * 4096, camY_ * 4096));
			MyCanvas.useCamera();

			if (choosing)
			{
				if (useCardExeNum_ == USE_CARD_CONNECT_PANEL && useCardArrayPos_ != null)
				{
					drawCursorEffect(g, 0, (MapChip2.STEP_X * useCardArrayPos_.x - MapChip2.STEP_X * useCardArrayPos_.y) + 8,
						(MapChip2.STEP_Y * useCardArrayPos_.y + MapChip2.STEP_Y * useCardArrayPos_.x) + 4);
				}
				bool usable = currentChipIsCardUsable();
				int setRotate = MapChip2.STEP_X * arrayPos_.x - MapChip2.STEP_X * arrayPos_.y;
				int setRotateY = MapChip2.STEP_Y * arrayPos_.y + MapChip2.STEP_Y * arrayPos_.x;
				drawCursorEffect(g, 2, setRotate + 8, setRotateY + 4);
				if (!usable)
				{
					gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_CURSOR_NO), cursorX_ - 10, cursorY_ - 12);
				}
				gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), cursorX_, cursorY_, 136, 31, 12, 18);
				if (useCardBlinkCount_.countType2() && usable && getMapChip() != null)
				{
					gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), setRotate + 31, setRotateY + 10, 99, 24, 18, 18);
				}
			}

			// The effect runs once the drop wait is over; cardEffect_ itself only times it.
			if (useCardExeNum_ == USE_CARD_CARD_DROP && USE_CARD_DROP_WAIT <= useCardDropCount_ && cardEffectList_ != null)
			{
				for (int i = 0; i < cardEffectList_.Count; i++)
				{
					ObjectBase work = (ObjectBase)cardEffectList_[i];
					work.drawAnime(g, ap_.getCommonImg(), AppData.cardEffectAnime[0], work.drawInfo.x, work.drawInfo.y);
				}
			}
			if (cardEffectBalloon_ != null)
			{
				for (int i = 0; i < cardEffectBalloon_.Count; i++)
				{
					ObjectBase work = (ObjectBase)cardEffectBalloon_[i];
					if (work.objType == ObjectBase.OBJ_TYPE_COL_ICON_ANIME && work.moveIconDrawFlag)
					{
						work.drawIcon(g);
					}
				}
			}

			g.scale(originalG);
			MyCanvas.unuseCamera();
			if (cardEffectBalloon_ != null)
			{
				for (int i = 0; i < cardEffectBalloon_.Count; i++)
				{
					ObjectBase work = (ObjectBase)cardEffectBalloon_[i];
					if (work.objType == ObjectBase.OBJ_TYPE_BOTTOM_INFO_WINDO_2)
					{
						work.drawBottomWindow(g, MAP_VIEW_AREA_Y + MAP_VIEW_AREA_H);
					}
				}
			}
			if (choosing)
			{
				drawUpBarPanelInfo(g, getMapChip(), true);
			}
			MyCanvas.setDefDrawArea(g);
			if (useCardDialog != null)
			{
				useCardDialog.draw(g);
			}
		}

		#endregion
	}
}
