/*
 * Draws, once per frame, the screen shown while a map panel is selected, in two layers. The base
 * layer is a clipped map preview with the selected chip (or its whole connected group, drawn in
 * z-order), the command menu, a title plate and an info panel whose content depends on the panel's
 * kind. When selectMapChipExeNum_ equals SELECT_MAP_CHIP_EXE, the window for the focused command
 * is drawn over that layer. Which window appears depends on the command's own sub-state field
 * (officeExeNum_, fishChangeExeNum_, hotelProExeNum_, addFoodExeNum_). All of these fields, the
 * focus indices and the lists are read here and set elsewhere. Touch regions are registered with
 * GameView.addTouch on each draw, so only the rows drawn this frame can be touched.
 */
namespace appli.resource
{
	using System;
	using System.Collections.Generic;
	using appli.obj;
	using appli.objectBase;
	using appli.script;
	using appli.surface;
	using ext.util;
	using mySystem.surface;
	using mySystem.ui;
	using mySystem.util;
	public partial class FieldMapManager
	{
		/// <summary>
		/// The top, bottom and function-list bars and selectMapChipDialog are drawn after both
		/// layers, so they stay on top. The early returns inside the command layer skip them for
		/// that frame.
		/// </summary>
		void drawSelectMapChip(Graphics g)
		{
			// If any step throws, drawing stops at that point for the frame and the bars and
			// dialog are not drawn; the exception is only logged when AppData.DEBUG_PRINT is set.
			try
			{
				// flashDrawFlag_ is set just before the test below, so that test always passes and
				// the base layer is redrawn on every call, whatever selectMapChipExeNum_ holds.
				flashDrawFlag_ = true;
				if (selectMapChipExeNum_ == SELECT_MAP_CHIP_SELECT || flashDrawFlag_)
				{
					flashDrawFlag_ = false;
					// The clip height is the game height minus the side soft-key height,
					// MAP_VIEW_AREA_Y and the constants 15 and 18. The same two constants are
					// subtracted again for draw_y below, so the info panel ends where this clip
					// ends.
					gc_.setClip(g, MAP_VIEW_AREA_X, MAP_VIEW_AREA_Y, MAP_VIEW_AREA_W, view_.getGameHeight() - view_.getSideSoftHeight() - MAP_VIEW_AREA_Y - 15 - 18);
					gc_.drawImage(g, ap_.getMapImg(50), 0, 0);
					// anchorPos is the top-left corner that centers one chip-sized box in a
					// 240-wide area as tall as the visible game height; the selected chip is drawn
					// there.
					int[] anchorPos = MyCanvas.getAnchorPos(MapChip2.CHIP_SIZE_W, MapChip2.CHIP_SIZE_H, 0, 0, 240, view_.getGameHeight() - view_.getSideSoftHeight(), MyCanvas.ANCHOR_CENTER);
					MapChip2 mapChip = getMapChip(selectPanelPos_.x, selectPanelPos_.y);
					// A connectID of -1 means the chip belongs to no connected group, so the else
					// branch draws it alone at anchorPos.
					if (mapChip.connectID != -1)
					{
						List<object> connectChipList = new List<object>();
						// searchConnectChip collects the chips that share this connectID, starting
						// from the selected position. The searchFindFlag of every chip in mapData
						// is then cleared, both here and again after drawing.
						searchConnectChip(connectChipList, mapChip.connectID, selectPanelPos_.x, selectPanelPos_.y);
						for (int i = 0; i < mapData.Length; i++)
						{
							for (int j = 0; j < mapData[i].Length; j++)
							{
								mapData[i][j].searchFindFlag = false;
							}
						}
						// Each group chip is drawn at its pos minus the selected chip's pos plus
						// anchorPos, which keeps the group's relative layout around the selected
						// chip. For example, with the selected chip at (64,32), another at (96,32)
						// and anchorPos (104,100), the second one is drawn at (136,100).
						int select_x = mapChip.pos.x;
						int select_y = mapChip.pos.y;
						for (int i = 0; i < connectChipList.Count; i++)
						{
							MapChip2 insertChip = (MapChip2)connectChipList[i];
							// Each chip is entered with type 1 and id i, its index in
							// connectChipList, so that after sorting, GOBJP_ID leads back to the
							// chip.
							insertGameObject(1, i, insertChip.pos.x, MapChip2.CHIP_SIZE_W, insertChip.pos.y, 0, true);
						}
						// Zsort reorders ZSrotList and the chips are drawn in that order. Entries
						// whose type is not 1 are passed over.
						Zsort();
						for (int i = 0; i < ZSrotList.Length; i++)
						{
							int[] temp = ZSrotList[i];
							if (temp[GOBJP_TYPE] == 1)
							{
								MapChip2 chip = (MapChip2)connectChipList[temp[GOBJP_ID]];
								int chip_x = chip.pos.x - select_x + anchorPos[0];
								int chip_y = chip.pos.y - select_y + anchorPos[1];
								chip.draw(g, chip_x, chip_y);
							}
						}
						// The sort list is cleared after drawing so the next use starts empty.
						ZSrotListClear();
						for (int i = 0; i < mapData.Length; i++)
						{
							for (int j = 0; j < mapData[i].Length; j++)
							{
								mapData[i][j].searchFindFlag = false;
							}
						}
					}
					else
					{
						mapChip.draw(g, anchorPos[0], anchorPos[1]);
					}
					// The menu is drawn only when a command list exists and its first entry is not
					// COMMAND_NONE.
					if (selectMapCommand_ != null && selectMapCommand_[0][0] != COMMAND_NONE)
					{
						// Rows are 32 pixels apart, starting at y 42. The focused row takes the
						// sub-menu image strip at source y 32 and the others take source y 0; row
						// 2, for example, is drawn at y 106.
						for (int j = 0; j < selectMapCommand_.Length; j++)
						{
							if (j == selectMapChipFocus_)
							{
								gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_SUB_MENU), 4, 42 + j * 32, 0, 32, 106, 32);
							}
							else
							{
								gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_SUB_MENU), 4, 42 + j * 32, 0, 0, 106, 32);
							}
							gc_.setColor(g, 255, 255, 255);
							gc_.drawStringBold(g, selectMapCommandList_[selectMapCommand_[j][0]], 58, 52 + j * 32, Graphics.getColorOfRGB(50, 74, 132), Graphics.ANCHOR_CENTER);
							// The "new" icon is shown on this command when any fishPictureBook
							// entry from index 1 up has its FISHING_NEW_ICON set to YES. Index 0
							// is never checked, and the icon only appears while blink_ reports its
							// flag.
							if (selectMapCommand_[j][0] == COMMAND_CHANGE_FISH)
							{
								bool newFlag = false;
								for (int k = 1; k < ap_.player.fishPictureBook.Length; k++)
								{
									if (ap_.player.fishPictureBook[k][Player.FISHING_NEW_ICON] == AppData.YES)
									{
										newFlag = true;
									}
								}
								if (newFlag && blink_.getFlag())
								{
									gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_NEW_ICON), 2, 42 + j * 32);
								}
							}
							// The row becomes touchable only while the selected panel's own
							// process is idle: an info office with officeExeNum_ at OFFICE_INIT, a
							// fishing area or sea chip with both the fish-change and add-food
							// states at INIT, a hotel at HOTEL_INIT, or ground with no pending sub
							// event. Because && binds tighter than ||, each pair groups exactly as
							// listed.
							if (selectPanel_.defType == MapChip2.DEF_TYPE_INFO_OFFICE && officeExeNum_ == OFFICE_INIT || ((selectPanel_.defType == MapChip2.DEF_TYPE_FISHING_AREA || selectPanel_.chipType == MapChip2.CHIP_SEA) && (fishChangeExeNum_ == FISH_CHANGE_INIT && addFoodExeNum_ == ADD_FOOD_INIT) || (selectPanel_.defType == MapChip2.DEF_TYPE_HOTEL && hotelProExeNum_ == HOTEL_INIT || selectPanel_.defType == MapChip2.DEF_TYPE_GROUND && ap_.subEvent.Count == 0)))
							{
								// The row index j is OR'd into the constant, so the touch handler
								// can tell which row was hit.
								GameView.addTouch(g, 9, 4, 42 + j * 32, 70, 32, 131072 | j);
							}
						}
						// KeyAnimeT_ advances only while no sub event is pending, and it wraps to
						// 0 at 100000.
						if (ap_.subEvent.Count <= 0)
						{
							AppData.KeyAnimeT_++;
							AppData.KeyAnimeT_ %= 100000;
						}
						// The cursor x switches between 104 and 105 every 6 ticks through
						// (KeyAnimeT_/6)%2: ticks 0–5 give 104 and 6–11 give 105. Its y follows
						// the focused row at 56 + focus*32.
						gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), 104 + AppData.KeyAnimeT_ / 6 % 2, 56 + selectMapChipFocus_ * 32, 174, 50, 16, 10);
					}
					string title = string.Empty;
					// Sea chips take a fixed title. All other chips take the name for their level
					// from their event type's entry in panelEventList.
					if (selectPanel_.chipType == MapChip2.CHIP_SEA)
					{
						title = AppData.STRTBL[AppData.STR_UMI];
					}
					else
					{
						title = ap_.panelEventList[selectPanel_.getEventType()].panelName[selectPanel_.getLv()];
					}
					// The plate is built from three slices around the measured text width: a
					// 22-wide left cap ending at 120 - wide/2, a middle part stretched to wide,
					// and a 22-wide right cap starting at 120 + wide/2. With wide 60, the caps sit
					// at x 68 and 150 and the middle spans 90 to 150.
					int wide = gc_.getFont().stringWidth(title);
					gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), 120 - wide / 2 - 22, 21, 0, 39, 22, 20);
					gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), 120 - wide / 2, 21, 22, 39, wide, 20);
					gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), 120 + wide / 2, 21, 213, 39, 22, 20);
					gc_.setColor(g, 12, 76, 109);
					gc_.drawAnchorString(g, title, 0, 36, 240, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
					// draw_y is the top of the 58-pixel info panel. It is the clip bottom from
					// above minus 58.
					int draw_y = view_.getGameHeight() - view_.getSideSoftHeight() - 15 - 18 - 58;
					gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), 0, draw_y, 0, 131, 240, 58);
					// One branch is chosen by panel kind, in this order: sea, info office, hotel,
					// event type 0, then a general branch that shows parameters, a join bonus,
					// harvest totals and fish totals.
					if (selectPanel_.chipType == MapChip2.CHIP_SEA)
					{
						gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
						TextLayout.draw(g, AppData.STRTBL[AppData.STR_UMI_EXPL], 10, draw_y + 9, 220, 41, MyCanvas.DEFAULT_COLOR_BLACK, 6, Graphics.ANCHOR_CENTER | Graphics.ANCHOR_MIDDLE);
					}
					else if (selectPanel_.defType == MapChip2.DEF_TYPE_INFO_OFFICE)
					{
						gc_.setColor(g, 50, 131, 174);
						int y = draw_y + 18 + 1;
						gc_.drawString(g, AppData.STRTBL[AppData.STR_RYOUKIN], 49, y);
						gc_.drawString(g, AppData.STRTBL[AppData.STR_NENKAN_RAIKYAKU], 49, y + 16);
						gc_.drawString(g, AppData.STRTBL[AppData.STR_UPKEEP], 49, y + 16 + 16);
						int price = 0;
						int cost = 0;
						// The upkeep rate comes from the custom-office state level. Levels up to 2
						// and levels above 6 keep 100, and levels 3, 4, 5 and 6 give 105, 120, 150
						// and 200.
						int level = ap_.player.stateList[Player.STATE_CUSTOM_OFFICE];
						for (int i = 0; i < selectPanel_.setInfoOffice.Count; i++)
						{
							int[] infoData = (int[])selectPanel_.setInfoOffice[i];
							price += ap_.officeList[infoData[0]].price;
							int rate = 100;
							if (2 < level)
							{
								if (level == 3)
								{
									rate = 105;
								}
								if (level == 4)
								{
									rate = 120;
								}
								if (level == 5)
								{
									rate = 150;
								}
								if (level == 6)
								{
									rate = 200;
								}
							}
							// Each office's cost is scaled by rate percent, then truncated down to
							// a multiple of 100 by integer division. For example, cost 1230 at
							// level 3 gives 1230*105/100 = 1291, then 12, then 1200.
							int setCost = ap_.officeList[infoData[0]].cost * rate / 100;
							setCost /= 100;
							setCost *= 100;
							cost += setCost;
						}
						// Three values are built: total price, guest count and monthly upkeep.
						// They are drawn right-aligned in a 138-wide column starting at x 49, 16
						// pixels apart, beside the three labels above.
						string[] childStr = new string[]
						{
							 YEN(price), Lib.LT("<0>人", MyCanvas.commaSeparate(selectPanel_.infoOfficeGuest)), Lib.LT("月/<0>金", currency(cost))
						};
						gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
						for (int i = 0; i < childStr.Length; i++)
						{
							gc_.drawAnchorString(g, childStr[i], 49, y + i * 16, 138, 0, MyCanvas.ANCHOR_RIGHT);
						}
					}
					else if (selectPanel_.defType == MapChip2.DEF_TYPE_HOTEL)
					{
						int y = draw_y + 18 + 1;
						gc_.setColor(g, 50, 131, 174);
						gc_.drawString(g, AppData.STRTBL[AppData.STR_RYOUKIN], 49, y);
						gc_.drawString(g, AppData.STRTBL[AppData.STR_NENKAN_RAIKYAKU], 49, y + 16);
						gc_.drawString(g, AppData.STRTBL[AppData.STR_UPKEEP], 49, y + 16 + 16);
						int price = 0;
						int cost = 0;
						// Hotels add up price and cost directly, with no level rate and no
						// rounding.
						for (int i = 0; i < selectPanel_.setHotelInfo.Count; i++)
						{
							int[] infoData = (int[])selectPanel_.setHotelInfo[i];
							price += ap_.hotelList[infoData[0]].price;
							cost += ap_.hotelList[infoData[0]].cost;
						}
						string[] childStr = new string[]
						{
							 YEN(price), Lib.LT("<0>人", MyCanvas.commaSeparate(selectPanel_.hotelComeGuest)), Lib.LT("月/<0>金", currency(cost))
						};
						gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
						for (int i = 0; i < childStr.Length; i++)
						{
							gc_.drawAnchorString(g, childStr[i], 49, y + i * 16, 138, 0, MyCanvas.ANCHOR_RIGHT);
						}
					}
					else if (selectPanel_.getEventType() == 0)
					{
						gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
						gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_HARVEST_NOTHING], 0, draw_y + 35, 240, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
					}
					else
					{
						int y = draw_y + 18 + 1;
						gc_.setColor(g, 50, 131, 174);
						gc_.drawString(g, AppData.STRTBL[AppData.STR_NINKI], 25, y);
						gc_.drawString(g, AppData.STRTBL[AppData.STR_KANKYOU], 95, y);
						gc_.drawString(g, AppData.STRTBL[AppData.STR_CHIMEIDO], 165, y);
						gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
						// Each value is right-aligned in a 23-wide box just right of its label.
						gc_.drawAnchorString(g, string.Empty + selectPanel_.defParamSightseeing, 54, y, 23, 0, MyCanvas.ANCHOR_RIGHT);
						gc_.drawAnchorString(g, string.Empty + selectPanel_.defParamNature, 124, y, 23, 0, MyCanvas.ANCHOR_RIGHT);
						gc_.drawAnchorString(g, string.Empty + selectPanel_.defPramaPopular, 206, y, 23, 0, MyCanvas.ANCHOR_RIGHT);
						int addParamOffset = 0;
						// The join-effect line is drawn only when the connection ratio is
						// positive.
						if (0 < selectPanelConnectAddRatio_)
						{
							addParamOffset = 0;
							gc_.setColor(g, 50, 131, 174);
							// addStrF is built only to measure the full line, so the three parts
							// can be centered together as one string.
							string addStrF = Lib.LT(AppData.STRTBL[AppData.STR_JOIN_EFFECT]) + " +" + selectPanelConnectAddRatio_ + Lib.LT(AppData.STRTBL[AppData.STR_PER_UP]);
							int[] textPos = MyCanvas.getAnchorPos(gc_.getFont().stringWidth(addStrF), 0, 0, 0, view_.getGameWidth(), 0, MyCanvas.ANCHOR_WIDTH_CENTER);
							// The label, the number and the suffix are then drawn one after
							// another. Each x is advanced by the measured width of the text before
							// it, and the parts use alternating colors.
							gc_.drawString(g, AppData.STRTBL[AppData.STR_JOIN_EFFECT], textPos[0], draw_y + 35);
							gc_.setColor(g, 50, 131, 174);
							string addStr = " " + selectPanelConnectAddRatio_ + string.Empty;
							gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
							gc_.drawString(g, addStr, textPos[0] + gc_.getFont().stringWidth(AppData.STRTBL[AppData.STR_JOIN_EFFECT]), draw_y + 35);
							gc_.setColor(g, 50, 131, 174);
							gc_.drawString(g, AppData.STRTBL[AppData.STR_PER_UP], textPos[0] + gc_.getFont().stringWidth(Lib.LT(AppData.STRTBL[AppData.STR_JOIN_EFFECT]) + addStr), draw_y + 35);
						}
						if (selectPanel_.defType == MapChip2.DEF_TYPE_GROUND)
						{
							int foodNum = 0;
							int workNum = 0;
							// A harvest entry counts when its harvestList id is non-negative and
							// harvestGetLv[i] - 1 is at most the panel's level; an entry with
							// harvestGetLv 3, for example, counts from level 2 up. The loop is
							// bounded by harvestRate's length, and harvestList and harvestGetLv
							// are read at the same indices.
							for (int i = 0; i < ap_.panelEventList[selectPanel_.getEventType()].harvestRate.Length; i++)
							{
								if (0 <= ap_.panelEventList[selectPanel_.getEventType()].harvestList[i] && ap_.panelEventList[selectPanel_.getEventType()].harvestGetLv[i] - 1 <= selectPanel_.getLv())
								{
									// The entry's rate goes into the food total or the work total
									// according to harvestTypeList. Any other type adds to
									// neither.
									int setHarvest_Type = PanelData.harvestTypeList[ap_.panelEventList[selectPanel_.getEventType()].harvestList[i]];
									if (setHarvest_Type == PanelData.HARVEST_TYPE_FOOD)
									{
										foodNum += ap_.panelEventList[selectPanel_.getEventType()].harvestRate[i];
									}
									if (setHarvest_Type == PanelData.HARVEST_TYPE_WORK)
									{
										workNum += ap_.panelEventList[selectPanel_.getEventType()].harvestRate[i];
									}
								}
							}
							y = draw_y + 51;
							gc_.setColor(g, 50, 131, 174);
							gc_.drawString(g, AppData.STRTBL[AppData.STR_HARVEST_NUM], 19, y);
							// The offset shifts the icons, totals and unit labels below 20 pixels
							// right until it is reset to 0. The icon x positions also depend on
							// Lib.jp().
							gc_.setOffsetPos(20, 0);
							gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
							gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_HARVEST_ICON), Lib.jp() ? 61 : 98, y - 14 + addParamOffset + 2, 32, 0, 16, 16);
							gc_.drawAnchorString(Lib.LF(", +37"), g, string.Empty + foodNum, 76, y + addParamOffset, 24, 0, MyCanvas.ANCHOR_RIGHT);
							gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_HARVEST_ICON), Lib.jp() ? 136 : 161, y - 14 + addParamOffset + 1, 0, 0, 16, 16);
							gc_.drawAnchorString(Lib.LF(", +25"), g, string.Empty + workNum, 151, y + addParamOffset, 24, 0, MyCanvas.ANCHOR_RIGHT);
							gc_.setColor(g, 50, 131, 174);
							gc_.drawString(g, AppData.STRTBL[AppData.STR_KO], 103, y);
							gc_.drawString(g, AppData.STRTBL[AppData.STR_KO], 178, y);
							gc_.setOffsetPos(0, 0);
						}
						if (selectPanel_.defType == MapChip2.DEF_TYPE_FISHING_AREA)
						{
							y = draw_y + 40;
							gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_PARAM_ICON), 54, y, 36, 0, 12, 12);
							gc_.setColor(g, 50, 131, 174);
							gc_.drawString(g, AppData.STRTBL[AppData.STR_SAKANA], 71, y + 12);
							gc_.drawString(Lib.LF(", +12"), g, AppData.STRTBL[AppData.STR_SYURYUI], 113, y + 12);
							gc_.drawString(Lib.LF(", +12"), g, AppData.STRTBL[AppData.STR_HIKI], 167, y + 12);
							gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
							gc_.drawAnchorString(Lib.LF(", +12"), g, selectPanel_.setFishInfo.Count + string.Empty, 84, y + 12, 28, 0, MyCanvas.ANCHOR_RIGHT);
							// The species count is the number of setFishInfo entries, and the
							// total is the sum of their SET_FISH_INFO_FISH_NUM values.
							int totalFishNum = 0;
							for (int i = 0; i < selectPanel_.setFishInfo.Count; i++)
							{
								int[] setInfo = (int[])selectPanel_.setFishInfo[i];
								totalFishNum = totalFishNum + setInfo[MapChip2.SET_FISH_INFO_FISH_NUM];
							}
							gc_.drawAnchorString(Lib.LF(", +12"), g, string.Empty + totalFishNum, 138, y + 12, 28, 0, MyCanvas.ANCHOR_RIGHT);
						}
						// The offset is reset here as well, whichever sub-branch ran.
						gc_.setOffsetPos(0, 0);
					}
					// The default draw area replaces the map clip set at the start of this block.
					MyCanvas.setDefDrawArea(g);
				}
				if (selectMapChipExeNum_ == SELECT_MAP_CHIP_EXE)
				{
					// With no command list, the method returns and skips the bars and the dialog
					// for this frame.
					if (selectMapCommand_ == null)
					{
						return;
					}
					if (selectMapCommand_[selectMapChipFocus_][0] == COMMAND_GO_FISHING_AREA)
					{
					}
					else if (selectMapCommand_[selectMapChipFocus_][0] == COMMAND_INFO_CHANGE_SERVICE)
					{
						// While a sub event is pending, the method returns before the window and
						// also skips the bars and the dialog.
						if (0 < ap_.subEvent.Count)
						{
							return;
						}
						if (officeExeNum_ == OFFICE_SELECT)
						{
							int draw_w = 228;
							int draw_h = 182;
							int[] windowPos = AppData.drawWindow(g, -1, AppData.STRTBL[AppData.STR_SERVICE_HENKOU], draw_w, draw_h, 1, ((string[])(null)));
							gc_.setOffsetPos(windowPos[0], windowPos[1]);
							AppData.drawBox(g, 10, 42, 207, 120);
							gc_.setColor(g, 255, 184, 97);
							// The highlight follows officeFocus_ on rows 19 pixels tall that start
							// at y 46.
							gc_.fillRect(g, 14, 46 + officeFocus_ * 19, 199, 19);
							gc_.setColor(g, 169, 169, 169);
							gc_.drawString(g, "现在的服务", 26, 37);
							gc_.drawString(g, AppData.STRTBL[AppData.STR_RYOUKIN], 175, 37);
							// drawSelectNum starts as the number of services the custom-office
							// level allows. If fewer than that are set, the remaining count is
							// shown.
							int drawSelectNum = ap_.player.stateList[Player.STATE_CUSTOM_OFFICE];
							bool addDrawFlag = false;
							if (selectPanel_.setInfoOffice.Count < drawSelectNum)
							{
								addDrawFlag = true;
							}
							if (addDrawFlag)
							{
								gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
								gc_.drawAnchorString(g, Lib.LT("<0>种可追加", drawSelectNum - selectPanel_.setInfoOffice.Count), 144, 178, 62 + 7, 0, MyCanvas.ANCHOR_RIGHT);
							}
							// The row count is capped at the set count + 1, so exactly one "add"
							// row follows the existing services. For example, with 4 allowed and 2
							// set, the text shows 2 more and 3 rows are drawn. With all 4 set, 4
							// rows are drawn and no add row appears.
							if (selectPanel_.setInfoOffice.Count + 1 < drawSelectNum)
							{
								drawSelectNum = selectPanel_.setInfoOffice.Count + 1;
							}
							for (int i = 0; i < drawSelectNum; i++)
							{
								if (i < selectPanel_.setInfoOffice.Count)
								{
									gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
									int[] infoData = (int[])selectPanel_.setInfoOffice[i];
									string officeName = ap_.officeList[infoData[0]].name;
									gc_.drawString(g, officeName, 27, 61 + i * 19);
									gc_.drawAnchorString(g, YEN(ap_.officeList[infoData[0]].price), 167, 61 + i * 19, 26 + 15, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
									// The touch rectangle is the window-relative row plus
									// MyCanvas.drawOffsetPos_x/y. The same pattern is used for
									// every touch added inside a window below.
									GameView.addTouch(g, 10, 14 + MyCanvas.drawOffsetPos_x, 46 + i * 19 + MyCanvas.drawOffsetPos_y, 199, 19, 131072 | i);
								}
								else
								{
									gc_.setColor(g, 28, 28, 255);
									gc_.drawString(g, AppData.STRTBL[AppData.STR_SERVICE_TUIKA], 27, 61 + i * 19);
									GameView.addTouch(g, 10, 14 + MyCanvas.drawOffsetPos_x, 46 + i * 19 + MyCanvas.drawOffsetPos_y, 199, 19, 131072 | i);
								}
							}
							int[] infoStatus = null;
							// The delete button appears only when the focus is on an existing
							// service, not on the add row.
							if (officeFocus_ < selectPanel_.setInfoOffice.Count)
							{
								infoStatus = (int[])selectPanel_.setInfoOffice[officeFocus_];
							}
							if (infoStatus != null)
							{
								drawDeleteButton(g, draw_w, draw_h);
							}
							gc_.setOffsetPos(0, 0);
						}
						else if (officeExeNum_ == OFFICE_LIST_SELECT)
						{
							// The page count is the list count divided by 6, rounded up: 13
							// entries give 2, and the remainder of 1 raises it to 3. An empty list
							// gives 0.
							int List_Num = officeList_.Count;
							int Page_Max = List_Num / 6;
							if (0 < List_Num - Page_Max * 6)
							{
								Page_Max++;
							}
							string title = Lib.LT(AppData.STRTBL[AppData.STR_SERVICE_HENKOU]);
							if (1 < Page_Max && 0 < Page_Max)
							{
								title = title + "  " + (officePageFocus_ + 1) + "/" + Page_Max;
							}
							int draw_w = 228;
							int draw_h = 182;
							int[] windowPos = AppData.drawWindow(g, -1, title, draw_w, draw_h, 1, ((string[])(null)));
							gc_.setOffsetPos(windowPos[0], windowPos[1]);
							// Page arrows and the page counter in the title appear only when there
							// is more than one page.
							if (1 < Page_Max)
							{
								AppData.smallLRMoveArrow(g, AppData.ARROW_TYPE_M, AppData.MOVE_LR_ARROW_LR, 20, 6, draw_w - 40, true);
							}
							AppData.drawBox(g, 10, 42, 207, 120);
							gc_.setColor(g, 169, 169, 169);
							gc_.drawString(g, AppData.STRTBL[AppData.STR_MEISYOU], 36, 37);
							gc_.drawString(g, AppData.STRTBL[AppData.STR_RYOUKIN], 125, 37);
							gc_.drawString(g, AppData.STRTBL[AppData.STR_UPKEEP], 171, 37);
							gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
							int draw_n = 0;
							if (0 < officeList_.Count)
							{
								gc_.setColor(g, 255, 184, 97);
								// officeChangeFocus_ is a row within the current page. The entries
								// drawn are indices page*6 to page*6+5, and draw_n counts the rows
								// on the page for both y and the touch id.
								gc_.fillRect(g, 14, 46 + officeChangeFocus_ * 19, 199, 19);
								for (int j = officePageFocus_ * 6; j < officePageFocus_ * 6 + 6; j++)
								{
									if (j < officeList_.Count)
									{
										int[] setOfficeData = (int[])officeList_[j];
										InfoOffice setOffice = ap_.officeList[setOfficeData[0]];
										gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
										gc_.drawString(g, setOffice.name, 18, 61 + draw_n * 19);
										gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLUE);
										gc_.drawAnchorString(g, YEN(setOffice.price), 106, 61 + draw_n * 19, 45 + 9, 0, MyCanvas.ANCHOR_RIGHT);
										gc_.setColor(g, MyCanvas.DEFAULT_COLOR_RED);
										// The displayed upkeep uses the same level rate and
										// round-down-to-100 rule as the info panel.
										int level = ap_.player.stateList[Player.STATE_CUSTOM_OFFICE];
										int rate = 100;
										if (2 < level)
										{
											if (level == 3)
											{
												rate = 105;
											}
											if (level == 4)
											{
												rate = 120;
											}
											if (level == 5)
											{
												rate = 150;
											}
											if (level == 6)
											{
												rate = 200;
											}
										}
										int setCost = setOffice.cost * rate / 100;
										setCost /= 100;
										setCost *= 100;
										gc_.drawAnchorString(g, YEN(setCost), 159, 61 + draw_n * 19, 45 + 9, 0, MyCanvas.ANCHOR_RIGHT);
										GameView.addTouch(g, 10, 14 + MyCanvas.drawOffsetPos_x, 46 + draw_n * 19 + MyCanvas.drawOffsetPos_y, 199, 19, 131072 | draw_n);
										draw_n++;
									}
								}
							}
							else
							{
								gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
								gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_NO_ADD_SERVICE], 0, 61, draw_w, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
							}
							gc_.setOffsetPos(0, 0);
						}
					}
					else if (selectMapCommand_[selectMapChipFocus_][0] == COMMAND_CHANGE_FISH)
					{
						if (fishChangeExeNum_ == FISH_CHANGE_SELECT || fishChangeExeNum_ == FISH_CHANGE_INIT)
						{
							int draw_w = 228;
							int draw_h = 182;
							int[] windowPos = AppData.drawWindow(g, -1, AppData.STRTBL[AppData.STR_SAKANA_HENKOU], draw_w, draw_h, 1, ((string[])(null)));
							gc_.setOffsetPos(windowPos[0], windowPos[1]);
							AppData.drawBox(g, 9, 42, 204, 120);
							gc_.setColor(g, 169, 169, 169);
							gc_.drawString(g, "现在的鱼", 26, 37);
							gc_.drawString(g, AppData.STRTBL[AppData.STR_KAZU], 190, 37);
							bool addDrawFlag = false;
							if (selectPanel_.setFishInfo.Count < fishChangeSetMaxNum_)
							{
								addDrawFlag = true;
							}
							if (addDrawFlag)
							{
								gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
								gc_.drawAnchorString(g, Lib.LT("<0>种可追加", fishChangeSetMaxNum_ - selectPanel_.setFishInfo.Count), 144, 178, 62 + 7, 0, MyCanvas.ANCHOR_RIGHT);
							}
							// The same "set count + 1" cap as the office window limits the rows to
							// the existing fish plus one add row.
							int drawSelectNum = fishChangeSetMaxNum_;
							if (selectPanel_.setFishInfo.Count + 1 < fishChangeSetMaxNum_)
							{
								drawSelectNum = selectPanel_.setFishInfo.Count + 1;
							}
							// The scroll bar is passed a focus clamped to at least 0, the row
							// count and a cursor of 6. When there are 5 rows or fewer, it is
							// passed 0, 0 and 1. Its y is windowPos[1] + 44.
							int useFocus = fishChangeWorkFocus_;
							int useSelectNum = drawSelectNum;
							if (useFocus < 0)
							{
								useFocus = 0;
							}
							int cursorNum = 6;
							if (useSelectNum - 5 <= 0)
							{
								useFocus = 0;
								useSelectNum = 0;
								cursorNum = 1;
							}
							AppData.drawVerticalScroll(g, 222, windowPos[1] + 72 + 66 - 94, 5, 119, useFocus, useSelectNum, cursorNum);
							// fishChangeFocus_ is an absolute index, and it is turned into a row
							// in the 6-row view starting at fishChangeWorkFocus_. With work focus
							// 3 and focus 5, the highlight goes on row 2. A focus outside the view
							// keeps its absolute value.
							int draw_focus = fishChangeFocus_;
							for (int i = 0; i < 6; i++)
							{
								if (fishChangeWorkFocus_ + i == fishChangeFocus_)
								{
									draw_focus = i;
								}
							}
							gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
							gc_.fillRect(g, 14, 47 + draw_focus * 19, 195, 17);
							int setPos_n = 0;
							// Entries whose fish id is ERR_NUM are skipped without advancing
							// setPos_n, so later rows move up. The touch id still carries the
							// absolute index i.
							for (int i = fishChangeWorkFocus_; i < fishChangeWorkFocus_ + 6; i++)
							{
								if (i < drawSelectNum)
								{
									if (i < selectPanel_.setFishInfo.Count)
									{
										int[] infoData = (int[])selectPanel_.setFishInfo[i];
										if (infoData[MapChip2.SET_FISH_INFO_FISH_ID] != AppData.ERR_NUM)
										{
											gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
											gc_.drawString(g, ap_.defFishData[infoData[MapChip2.SET_FISH_INFO_FISH_ID]].name, 27, 61 + setPos_n * 19);
											gc_.drawAnchorString(g, string.Empty + infoData[MapChip2.SET_FISH_INFO_FISH_NUM], 175, 61 + setPos_n * 19, 34 + 9, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
											GameView.addTouch(g, 11, 14 + MyCanvas.drawOffsetPos_x, 47 + setPos_n * 19 + MyCanvas.drawOffsetPos_y, 195, 17, 131072 | i);
											setPos_n++;
										}
									}
									else
									{
										gc_.setColor(g, 28, 28, 255);
										gc_.drawString(g, AppData.STRTBL[AppData.STR_ADD_SAKANA], 27, 61 + setPos_n * 19);
										GameView.addTouch(g, 11, 14 + MyCanvas.drawOffsetPos_x, 47 + setPos_n * 19 + MyCanvas.drawOffsetPos_y, 195, 17, 131072 | i);
										setPos_n++;
									}
								}
							}
							gc_.setOffsetPos(0, 0);
						}
						if (fishChangeExeNum_ == FISH_CHANGE_LIST_SELECT)
						{
							int draw_w = 221;
							int draw_h = 171;
							// The picture book page count is rounded up in the same way. Unlike
							// the office list, the page counter is added once there is at least
							// one page.
							int pageMax = 0;
							string title = string.Empty;
							title = Lib.LT(AppData.STRTBL[AppData.STR_ZUKAN]);
							if (fishPictureBook_ != null)
							{
								pageMax = fishPictureBook_.Count / 6;
								if (fishPictureBook_.Count % 6 != 0)
								{
									pageMax++;
								}
								if (0 < pageMax)
								{
									title = title + "  " + (pictureBookPageFocus_ + 1) + "/" + pageMax;
								}
							}
							int[] windowPos = AppData.drawWindow(g, AppData.WINDOW_TYPE_INFO, title, draw_w, draw_h, 1, ((string[])(null)));
							gc_.setOffsetPos(windowPos[0], windowPos[1]);
							if (pageMax != 0)
							{
								AppData.smallLRMoveArrow(g, AppData.ARROW_TYPE_M, AppData.MOVE_LR_ARROW_LR, 20, 6, draw_w - 40, true);
							}
							gc_.setColor(g, MyCanvas.DEFAULT_COLOR_GRAY);
							gc_.drawString(g, AppData.STRTBL[AppData.STR_SAKANA_NAMAE], 35, 36);
							gc_.drawString(g, AppData.STRTBL[AppData.STR_TURI_SU], 101, 36);
							gc_.drawString(g, AppData.STRTBL[AppData.STR_SAIDAI_SIZE], 158, 36);
							gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
							// A null list and an empty list each show their own message in place
							// of rows.
							if (fishPictureBook_ == null)
							{
								gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_FISHING_ZERO], 0, 0, draw_w, draw_h, MyCanvas.ANCHOR_CENTER);
							}
							else if (fishPictureBook_.Count <= 0)
							{
								gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_NO_ADD_SAKANA], 0, 0, draw_w, draw_h, MyCanvas.ANCHOR_CENTER);
							}
							else
							{
								gc_.drawAnchorString(g, Lib.LT("全<0>种", fishPictureBook_.Count), 143, 166, 55 + 6, 0, MyCanvas.ANCHOR_RIGHT);
								gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
								// pictureBookFocus_ is a row within the page. The rows here are 16
								// pixels tall.
								gc_.fillRect(g, 17, 49 + pictureBookFocus_ * 16, 188, 16);
								gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
								int setPos_n = 0;
								for (int i = pictureBookPageFocus_ * 6; i < pictureBookPageFocus_ * 6 + 6; i++)
								{
									if (i < fishPictureBook_.Count)
									{
										int[] setFishData = (int[])fishPictureBook_[i];
										// Entry index 2 holds the fish id. The icon's source x is
										// sizeCategory*16.
										gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FISH_ICON), 17, 49 + setPos_n * 16, ap_.defFishData[setFishData[2]].sizeCategory * 16, 0, 16, 16);
										gc_.drawString(g, ap_.defFishData[setFishData[2]].name, 17 + 19, 49 + 11 + setPos_n * 16 + 1 + 1);
										gc_.drawAnchorString(Lib.LF(", +25"), g, Lib.LT("<0>次", setFishData[Player.FISHING_NUM]), 86, 49 + 12 + setPos_n * 16 + 1, 38, 0, MyCanvas.ANCHOR_RIGHT);
										gc_.drawAnchorString(g, setFishData[Player.FISHING_MAX_SIZE] + AppData.STRTBL[AppData.STR_CM], 145, 49 + 12 + setPos_n * 16 + 1, 26 + 33, 0, MyCanvas.ANCHOR_RIGHT);
										// The touch id is the row on the page, not the index in
										// the list.
										GameView.addTouch(g, 10, 17 + MyCanvas.drawOffsetPos_x, 49 + setPos_n * 16 + MyCanvas.drawOffsetPos_y, 188, 16, 131072 | setPos_n);
										setPos_n++;
									}
								}
							}
							gc_.setOffsetPos(0, 0);
						}
					}
					else if (selectMapCommand_[selectMapChipFocus_][0] == COMMAND_CHANGE_SERVICE)
					{
						if (0 < ap_.subEvent.Count)
						{
							return;
						}
						if (hotelProExeNum_ == HOTEL_SELECT)
						{
							int draw_w = 228;
							int draw_h = 182;
							int[] windowPos = AppData.drawWindow(g, -1, AppData.STRTBL[AppData.STR_COOK_HENKOU], draw_w, draw_h, 1, ((string[])(null)));
							gc_.setOffsetPos(windowPos[0], windowPos[1]);
							AppData.drawBox(g, 10, 42, 207, 120);
							gc_.setColor(g, 255, 184, 97);
							gc_.fillRect(g, 14, 46 + hotelSelectFocus_ * 19, 199, 19);
							gc_.setColor(g, 169, 169, 169);
							gc_.drawString(g, "现在的料理", 26, 37);
							gc_.drawString(g, AppData.STRTBL[AppData.STR_RYOUKIN], 175, 37);
							// The slot maximum comes from chipType 18, 19 or 20. Any other chip
							// type leaves it at 0, so no rows and no "addable" text are drawn.
							int thisHotelMax = 0;
							if (selectPanel_.chipType == 18)
							{
								thisHotelMax = MapChip2.SET_HOTEL_LV_1_MAX;
							}
							if (selectPanel_.chipType == 19)
							{
								thisHotelMax = MapChip2.SET_HOTEL_LV_2_MAX;
							}
							if (selectPanel_.chipType == 20)
							{
								thisHotelMax = MapChip2.SET_HOTEL_LV_3_MAX;
							}
							bool addDrawFlag = false;
							if (selectPanel_.setHotelInfo.Count < thisHotelMax)
							{
								addDrawFlag = true;
							}
							if (addDrawFlag)
							{
								gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
								gc_.drawAnchorString(g, Lib.LT("<0>种可追加", thisHotelMax - selectPanel_.setHotelInfo.Count), 144, 178, 62 + 7, 0, MyCanvas.ANCHOR_RIGHT);
							}
							// The same cap as the office window leaves a single "add" row after
							// the set dishes.
							if (selectPanel_.setHotelInfo.Count + 1 < thisHotelMax)
							{
								thisHotelMax = selectPanel_.setHotelInfo.Count + 1;
							}
							for (int i = 0; i < thisHotelMax; i++)
							{
								if (i < selectPanel_.setHotelInfo.Count)
								{
									gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
									int[] infoData = (int[])selectPanel_.setHotelInfo[i];
									string hotelName = ap_.hotelList[infoData[0]].name;
									gc_.drawString(g, hotelName, 27, 61 + i * 19);
									gc_.drawAnchorString(g, YEN(ap_.hotelList[infoData[0]].price), 167, 61 + i * 19, 26 + 15, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
									GameView.addTouch(g, 10, 14 + MyCanvas.drawOffsetPos_x, 46 + i * 19 + MyCanvas.drawOffsetPos_y, 199, 19, 131072 | i);
								}
								else
								{
									gc_.setColor(g, 28, 28, 255);
									gc_.drawString(g, AppData.STRTBL[AppData.STR_ADD_COOK], 27, 61 + i * 19);
									GameView.addTouch(g, 10, 14 + MyCanvas.drawOffsetPos_x, 46 + i * 19 + MyCanvas.drawOffsetPos_y, 199, 19, 131072 | i);
								}
							}
							int[] infoStatus = null;
							if (hotelSelectFocus_ < selectPanel_.setHotelInfo.Count)
							{
								infoStatus = (int[])selectPanel_.setHotelInfo[hotelSelectFocus_];
							}
							if (infoStatus != null)
							{
								drawDeleteButton(g, draw_w, draw_h);
							}
							gc_.setOffsetPos(0, 0);
						}
						if (hotelProExeNum_ == HOTEL_LIST_SELECT)
						{
							// Paging works as in the office list. The displayed upkeep is the
							// hotel's cost as it stands, with no level rate.
							int List_Num = hotelSelectList_.Count;
							int Page_Max = List_Num / 6;
							if (0 < List_Num - Page_Max * 6)
							{
								Page_Max++;
							}
							string title = AppData.STRTBL[AppData.STR_COOK_HENKOU];
							if (1 < Page_Max && 0 < Page_Max)
							{
								title = title + "  " + (hotelPageFocus_ + 1) + "/" + Page_Max;
							}
							int draw_w = 228;
							int draw_h = 182;
							int[] windowPos = AppData.drawWindow(g, -1, title, draw_w, draw_h, 1, ((string[])(null)));
							gc_.setOffsetPos(windowPos[0], windowPos[1]);
							if (1 < Page_Max)
							{
								AppData.smallLRMoveArrow(g, AppData.ARROW_TYPE_M, AppData.MOVE_LR_ARROW_LR, 20, 6, draw_w - 40, true);
							}
							AppData.drawBox(g, 10, 42, 207, 120);
							gc_.setColor(g, 169, 169, 169);
							gc_.drawString(g, AppData.STRTBL[AppData.STR_MEISYOU], 36, 37);
							gc_.drawString(g, AppData.STRTBL[AppData.STR_RYOUKIN], 125, 37);
							gc_.drawString(g, AppData.STRTBL[AppData.STR_UPKEEP], 171, 37);
							gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
							int draw_n = 0;
							if (0 < hotelSelectList_.Count)
							{
								gc_.setColor(g, 255, 184, 97);
								gc_.fillRect(g, 14, 46 + hotelFocus_ * 19, 199, 19);
								for (int j = hotelPageFocus_ * 6; j < hotelPageFocus_ * 6 + 6; j++)
								{
									if (j < hotelSelectList_.Count)
									{
										int[] setHotelData = (int[])hotelSelectList_[j];
										HotelList setHotel = ap_.hotelList[setHotelData[0]];
										gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
										gc_.drawString(g, setHotel.name, 18, 61 + draw_n * 19);
										gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLUE);
										gc_.drawAnchorString(g, YEN(setHotel.price), 106, 61 + draw_n * 19, 45 + 9, 0, MyCanvas.ANCHOR_RIGHT);
										gc_.setColor(g, MyCanvas.DEFAULT_COLOR_RED);
										gc_.drawAnchorString(g, YEN(setHotel.cost), 159, 61 + draw_n * 19, 45 + 9, 0, MyCanvas.ANCHOR_RIGHT);
										GameView.addTouch(g, 10, 14 + MyCanvas.drawOffsetPos_x, 46 + draw_n * 19 + MyCanvas.drawOffsetPos_y, 199, 19, 131072 | draw_n);
										draw_n++;
									}
								}
							}
							else
							{
								gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
								gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_NO_ADD_COOK], 0, 61, draw_w, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
							}
							gc_.setOffsetPos(0, 0);
						}
					}
					else if (selectMapCommand_[selectMapChipFocus_][0] == COMMAND_ADD_FOOD)
					{
						if (0 < ap_.subEvent.Count)
						{
							return;
						}
						if (addFoodExeNum_ == ADD_FOOD_SELECT || addFoodExeNum_ == ADD_FOOD_THROW_FOOD || addFoodExeNum_ == ADD_FOOD_THROW_END)
						{
							int draw_w = 232;
							int draw_h = 156;
							int[] windowPos = AppData.drawWindow(g, AppData.WINDOW_TYPE_NORMAL, "撒鱼饵", draw_w, draw_h, 1, ((string[])(null)));
							GameView gameView = GameView.getInstance();
							// The mini scene is limited to a 219x76 area inside the window,
							// starting at (7,26).
							MyCanvas.setDrawArea(g, windowPos[0] + 7, windowPos[1] + 26, 219, 76);
							// anchorPos and anchorPos2 are computed the same way. anchorPos2's y
							// is then shifted by half of (game height - VIEW_Y - 18 - 15 - 240),
							// so their difference is that shift alone and the camera y moves with
							// the game height.
							int[] anchorPos = MyCanvas.getAnchorPos(draw_w, draw_h, 0, 0, 240, 240, MyCanvas.ANCHOR_CENTER);
							int[] anchorPos2 = MyCanvas.getAnchorPos(draw_w, draw_h, 0, 0, 240, 240, MyCanvas.ANCHOR_CENTER);
							anchorPos2[1] = anchorPos2[1] + (gameView.getGameHeight() - VIEW_Y - 18 - 15 - 240) / 2;
							miniWindowCamera_.setPos(-319488, -(112 + (anchorPos2[1] - anchorPos[1])) * 4096);
							// Everything drawn from here until unuseCamera is placed through
							// miniWindowCamera_.
							MyCanvas.setCamera(miniWindowCamera_);
							MyCanvas.useCamera();
							gc_.drawImage(g, ap_.commonImgMana_[AppData.COMMON_IMG_BAIT_BACK], -67, -44);
							MyCanvas.drawOffsetPos_y++;
							// Food sprites appear only once the angler's animation count has
							// passed 2. The number shown is throwCount_'s pass count, capped by
							// addFoods_'s size, and only sprites with drawFlag set are drawn.
							if (2 <= ap_.fishAreaMana.fishPlayer_.animeCount.getPassCount())
							{
								int throwNowCount = throwCount_.getPassCount();
								for (int i = 0; i < throwNowCount; i++)
								{
									if (i < addFoods_.Count)
									{
										ObjectBase addFood = (ObjectBase)addFoods_[i];
										if (addFood.drawInfo.drawFlag)
										{
											gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_HARVEST_ICON), addFood.drawInfo.x, addFood.drawInfo.y, 16, 0, 16, 16);
										}
									}
								}
							}
							for (int i = 0; i < addFoodSplash_.Count; i++)
							{
								ObjectBase addFood = (ObjectBase)addFoodSplash_[i];
								gc_.drawImage(g, ap_.getCommonImg(addFood.drawInfo.imageID), addFood.drawInfo, 0, 0);
							}
							gc_.drawImage(g, ap_.commonImgMana_[AppData.COMMON_IMG_BAIT_BACK], 52, 12, 119, 57, 100, 19);
							ap_.fishAreaMana.fishPlayer_.drawAnime(g, ap_.getCommonImg(), AppData.fishManAnime[ap_.fishAreaMana.fishPlayer_.drawInfo.animeState]);
							// In the select and throw states, the full cooler box is drawn once
							// the animation count reaches 2, and before that a smaller crop of the
							// image is drawn. The throw-end state always uses the smaller crop.
							if (addFoodExeNum_ == ADD_FOOD_THROW_FOOD || addFoodExeNum_ == ADD_FOOD_SELECT)
							{
								if (2 <= ap_.fishAreaMana.fishPlayer_.animeCount.getPassCount())
								{
									gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COOLER_BOX), -47, -26, 0, 0, 22, 23);
								}
								else
								{
									gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COOLER_BOX), -42, -17, 23, 9, 17, 14);
								}
							}
							else if (addFoodExeNum_ == ADD_FOOD_THROW_END)
							{
								gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COOLER_BOX), -42, -17, 23, 9, 17, 14);
							}
							MyCanvas.unuseCamera();
							MyCanvas.setDefDrawArea(g);
							gc_.setOffsetPos(windowPos[0], windowPos[1]);
							// The balloon bobs by taking its y offset from balloonPosTable_. The
							// index is count/2 modulo the table length, so each entry holds for 2
							// counts.
							if (addFoodAddFishCheck_)
							{
								gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_BALLOON), 147, 70 + balloonPosTable_[addFoodNewFishBalloonCount_ / 2 % balloonPosTable_.Length], 0, 60, 50, 20);
							}
							if (addFoodExeNum_ == ADD_FOOD_SELECT || addFoodExeNum_ == ADD_FOOD_THROW_FOOD)
							{
								gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
								gc_.drawString(Lib.LF(", +12"), g, AppData.STRTBL[AppData.STR_ESA_WO], 50, 122);
								// The amount touch area and the left/right arrows exist only in
								// the select state. During the throw, the amount is shown but
								// cannot be changed.
								if (addFoodExeNum_ == ADD_FOOD_SELECT)
								{
									GameView.addTouch(g, 3, 98 + MyCanvas.drawOffsetPos_x, 110 + MyCanvas.drawOffsetPos_y, 28, 13, 131072, TouchOption.create().margin(60, 60, 10, 10));
									AppData.smallLRMoveArrow(g, AppData.ARROW_TYPE_M, AppData.MOVE_LR_ARROW_LR, 92, 112, 36, addFoodExeNum_ == ADD_FOOD_SELECT, TouchOption.create(TouchOption.FLAG_THROUGH).margin(60, 10, 20, 20), TouchOption.create(TouchOption.FLAG_THROUGH).margin(5, 60, 20, 20));
								}
								// addFoodDicedeFocus_ 0 puts the highlight on the amount, and 1
								// puts it on the decide button further down.
								if (addFoodDicedeFocus_ == 0)
								{
									gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
									gc_.fillRect(g, 98, 110, 28, 13);
									gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
								}
								gc_.drawAnchorString(g, string.Empty + addFoodFocus_, 97, 122, 23 + 9, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
								gc_.drawString(Lib.LF(", +5"), g, AppData.STRTBL[AppData.STR_KO_TOUNYU], 138, 122);
							}
							else
							{
								// The result text slides within a 210x22 clip by
								// addFoodEndFontAnime_/10 pixels; at 30 it sits 3 pixels lower.
								// addFoodWordFocus_ 0, 1 or 2 picks the message, and any other
								// value draws none.
								int textAnimeFont = addFoodEndFontAnime_ / 10;
								gc_.setClip(g, 12, 104, 210, 22);
								if (addFoodWordFocus_ == 0)
								{
									gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
									gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_KOUKA_NASI], 0, 122 + textAnimeFont, draw_w, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
								}
								if (addFoodWordFocus_ == 1)
								{
									gc_.setColor(g, MyCanvas.DEFAULT_COLOR_RED);
									gc_.drawAnchorString(g, Lib.LT("+<0>", addFoodPollution_), 0, 122 + textAnimeFont, draw_w, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
								}
								if (addFoodWordFocus_ == 2)
								{
									gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLUE);
									gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_INC_SAKANA], 0, 122 + textAnimeFont, draw_w, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
								}
								MyCanvas.setDefDrawArea(g);
							}
							// The decide button is highlighted when the select state has focus 1,
							// or in the throw-end state.
							if ((addFoodExeNum_ == ADD_FOOD_SELECT && addFoodDicedeFocus_ == 1) || addFoodExeNum_ == ADD_FOOD_THROW_END)
							{
								gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
								int[] pos_ = MyCanvas.getAnchorPos(38, 14, 0, draw_h - 16 - 2 + 1 - 1, draw_w, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
								g.fillRect(pos_[0] + MyCanvas.drawOffsetPos_x, pos_[1] + 1 + MyCanvas.drawOffsetPos_y, 38, 14);
								AppData.drawFingerSelectArrow(g, AppData.ANGLE_LEFT, true, 134, 141);
							}
							gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
							gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_KETTEI], 0, draw_h - 5, draw_w, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
							// The decide button's touch area exists in the select and throw-end
							// states, not while the food is being thrown.
							if (addFoodExeNum_ == ADD_FOOD_SELECT || addFoodExeNum_ == ADD_FOOD_THROW_END)
							{
								int[] pos_ = MyCanvas.getAnchorPos(38, 14, 0, draw_h - 16 - 2 + 1 - 1, draw_w, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
								GameView.addTouch(g, 3, pos_[0] + MyCanvas.drawOffsetPos_x, pos_[1] + 1 + MyCanvas.drawOffsetPos_y, 38, 14, 131072 | 1, TouchOption.create(TouchOption.FLAG_TOUCH_F_RECT).margin(30, 30, 5, 20));
							}
							gc_.setOffsetPos(0, 0);
						}
						else if (addFoodExeNum_ == ADD_FOOD_RESULT || addFoodExeNum_ == ADD_FOOD_RESULT_END)
						{
							int draw_w = 231;
							int draw_h = 198;
							int[] windowPos = AppData.drawWindow(g, -1, AppData.STRTBL[AppData.STR_SAKANA_INC_DETAIL], draw_w, draw_h, 1, ((string[])(null)));
							gc_.setOffsetPos(windowPos[0], windowPos[1]);
							gc_.setColor(g, MyCanvas.DEFAULT_COLOR_GRAY);
							gc_.drawString(g, AppData.STRTBL[AppData.STR_NAMAE], 42, 36);
							gc_.drawString(Lib.LF(", +16"), g, AppData.STRTBL[AppData.STR_GOUKEI], 112, 36);
							gc_.drawString(g, AppData.STRTBL[AppData.STR_ZOUKA], 174, 36);
							AppData.drawBox(g, 10, 40, 210, 150);
							// addFoodAddFishAnime_, addFoodAddFish_ and addFoodAddOrgFishNum_ are
							// read at each setFishInfo index, so each must have at least that many
							// entries.
							for (int i = 0; i < selectPanel_.setFishInfo.Count; i++)
							{
								int[] infoData = (int[])selectPanel_.setFishInfo[i];
								Fish setFish = ap_.defFishData[infoData[MapChip2.SET_FISH_INFO_FISH_ID]];
								gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FISH_ICON), 25, 44 + i * 16, setFish.sizeCategory * 16, 0, 16, 16);
								gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
								gc_.drawString(g, setFish.name, 25 + 20, 57 + i * 16);
								// While the row's animation value divided by 10 is above 0, the
								// total shows the original count only and the "+n" label sits that
								// many pixels lower, clipped to 41x16. Once it reaches 0, the
								// total includes the increase. A value of 25, for example, shows
								// the label 2 pixels down.
								int addPosY = addFoodAddFishAnime_[i] / 10;
								int addTotalNum = 0;
								if (addPosY <= 0)
								{
									addPosY = 0;
									addTotalNum = addFoodAddFish_[i];
								}
								gc_.drawString(Lib.LF(", +20"), g, Lib.LT("<0>条", addFoodAddOrgFishNum_[i] + addTotalNum), 119, 57 + i * 16);
								gc_.setClip(g, 165, 46 + i * 16, 41, 16);
								gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLUE);
								if (0 < addFoodAddFish_[i])
								{
									gc_.drawString(Lib.LF(", +10"), g, "+" + Lib.LT("<0>条", addFoodAddFish_[i]), 174, 57 + i * 16 + addPosY);
								}
								MyCanvas.setDefDrawArea(g);
							}
							gc_.setOffsetPos(0, 0);
							GameView.addTouch(2);
						}
					}
				}
				// The bars are drawn after the windows, and the dialog, if any, is drawn last over
				// everything.
				updateOffscreenTopBar(g, true);
				updateOffscreenBottomBar(g, true);
				updateOffscreenFunListBar(g, true);
				if (selectMapChipDialog != null)
				{
					selectMapChipDialog.draw(g);
				}
			}
			catch (System.Exception ex)
			{
				// The exception is swallowed. With debug printing on, it is logged together with
				// the current selectMapChipExeNum_.
				if (AppData.DEBUG_PRINT)
				{
					mySystem.util.Log.println(ex);
					mySystem.util.Log.println("exe num=" + selectMapChipExeNum_);
				}
			}
		}
	}
}
