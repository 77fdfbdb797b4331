/*
 * Runs the menu for a selected map tile, one step per call, driven by the step held in
 * selectMapChipExeNum_. It resets the focus and lets the player move through the rows of
 * selectMapCommand_. On confirm it runs the sub-flow picked by the row's command code. Each
 * sub-flow (office services, fish stocking, hotel entries, feeding, card use, work) keeps its own
 * step counter, and its end step resets that counter and returns the outer menu to selection. The
 * shared selectPanel_ tile is edited in place: entries are added to or removed from its
 * setInfoOffice, setFishInfo and setHotelInfo lists, and its defParam totals are adjusted to
 * match.
 */
using System.Collections.Generic;
using appli.obj;
using appli.objectBase;
using appli.script;

namespace appli.resource
{
	public partial class FieldMapManager
	{
		/// <summary>
		/// Returns SELECT_MAP_CHIP_RETURN_STATE_MAP when the player backs out of the command list
		/// and SELECT_MAP_CHIP_RETURN_STATE_FISH_AREA when the fishing-area command is run. Every
		/// other call, including the early returns at the end of feeding, returns
		/// SELECT_MAP_CHIP_RETURN_STATE_THIS.
		/// </summary>
		private int proSelectMapChip()
		{
			// The blink counter advances on every call, whatever step is active, including while a
			// sub-flow or dialog is running.
			blink_.countType2();
			int result = SELECT_MAP_CHIP_RETURN_STATE_THIS;
			// The init step clears the focus indices, raises flashDrawFlag_ and moves straight to
			// selection, so input is read from the next call on.
			if (selectMapChipExeNum_ == SELECT_MAP_CHIP_INIT)
			{
				flashDrawFlag_ = true;
				fishChangeFocus_ = 0;
				selectMapChipFocus_ = 0;
				selectMapChipExeNum_ = SELECT_MAP_CHIP_SELECT;
			}
			else if (selectMapChipExeNum_ == SELECT_MAP_CHIP_SELECT)
			{
				// Only the second soft key gets a label. It is the back key checked just below.
				gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
				if (gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SOFT_2))
				{
					selectMapChipExeNum_ = SELECT_MAP_CHIP_END;
					result = SELECT_MAP_CHIP_RETURN_STATE_MAP;
				}
				else if (selectMapCommand_ != null)
				{
					// Up and down wrap around the command rows. With 4 rows, up from row 0 gives
					// (0 - 1 + 4) % 4 = 3. Adding Length before the modulo keeps the result
					// non-negative, because C# % keeps the sign of the left operand.
					if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_UP))
					{
						selectMapChipFocus_ = (selectMapChipFocus_ - 1 + selectMapCommand_.Length) % selectMapCommand_.Length;
					}
					if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_DOWN))
					{
						selectMapChipFocus_ = (selectMapChipFocus_ + 1) % selectMapCommand_.Length;
					}
					// Column 1 of a command row works as an enabled flag, so select on a row whose
					// flag is not YES is ignored. Column 0 holds the command code used below.
					if (gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SELECT) && selectMapCommand_[selectMapChipFocus_][1] == AppData.YES)
					{
						// The EXE block below is a separate if, not part of this else-if chain, so
						// the chosen command starts running in this same call.
						selectMapChipExeNum_ = SELECT_MAP_CHIP_EXE;
						selectMapChipExeFocus_ = 0;
					}
				}
			}
			else if (selectMapChipExeNum_ == SELECT_MAP_CHIP_ERR_DIALOG)
			{
				// The error-dialog step waits until the dialog reports YES, then drops the dialog
				// and returns to selection. Any other result keeps the dialog open.
				if (selectMapChipDialog.process() == EventWindow.RETURN_STATE_DIALOG_YES)
				{
					selectMapChipExeNum_ = SELECT_MAP_CHIP_SELECT;
					selectMapChipDialog = null;
				}
			}
			if (selectMapChipExeNum_ == SELECT_MAP_CHIP_EXE)
			{
				// COMMAND_NONE just closes the menu. The END check at the bottom then resets the
				// menu to INIT in this same call.
				if (selectMapCommand_[selectMapChipFocus_][0] == COMMAND_NONE)
				{
					selectMapChipExeNum_ = SELECT_MAP_CHIP_END;
				}
				else if (selectMapCommand_[selectMapChipFocus_][0] == COMMAND_GO_FISHING_AREA)
				{
					// Closing with FISH_AREA tells the caller to switch to the fishing area for
					// this tile.
					selectMapChipExeNum_ = SELECT_MAP_CHIP_END;
					result = SELECT_MAP_CHIP_RETURN_STATE_FISH_AREA;
				}
				else if (selectMapCommand_[selectMapChipFocus_][0] == COMMAND_INFO_CHANGE_SERVICE)
				{
					// Office init builds officeList_ from the open services that are not yet
					// placed on the tile. Index i qualifies when openService[i] is YES and no
					// int[] in setInfoOffice has i in element 0. Each qualifying index is stored
					// as a one-element array.
					if (officeExeNum_ == OFFICE_INIT)
					{
						officeFocus_ = 0;
						officeChangeFocus_ = 0;
						officePageFocus_ = 0;
						officeList_ = new List<object>();
						int addedCount = 0;
						for (int i = 0; i < ap_.player.openService.Length; i++)
						{
							if (ap_.player.openService[i] == AppData.YES)
							{
								int setCount = 0;
								for (int j = 0; j < selectPanel_.setInfoOffice.Count; j++)
								{
									int[] info = (int[])selectPanel_.setInfoOffice[j];
									if (info[0] == i)
									{
										setCount++;
									}
								}
								if (setCount == 0)
								{
									officeList_.Add(new int[1] { i });
									addedCount++;
								}
							}
						}
						officeExeNum_ = OFFICE_SELECT;
					}
					else if (officeExeNum_ == OFFICE_SELECT)
					{
						gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
						// Leaving with no service placed queues a talk window showing
						// notServiceStr before the office flow ends.
						if (gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SOFT_2))
						{
							if (selectPanel_.setInfoOffice.Count <= 0)
							{
								ap_.subEvent.Add(EventWindow.createTalkWindow(PRO_SELECT_MAP_CHIP, -1, string.Empty, notServiceStr, string.Empty));
							}
							officeExeNum_ = OFFICE_END;
						}
						else
						{
							// The rows shown are the placed entries plus one empty row, capped by
							// the player's office capacity stat. With capacity 4 and 2 placed,
							// slotMax = 3. With 4 placed it stays 4, so no empty row is offered
							// when the tile is full.
							int slotMax = ap_.player.stateList[Player.STATE_CUSTOM_OFFICE];
							if (selectPanel_.setInfoOffice.Count + 1 < slotMax)
							{
								slotMax = selectPanel_.setInfoOffice.Count + 1;
							}
							// Up, down, select and the KEY_1 pulse are chained with else-if, so
							// only one of them acts per call, in that order of priority.
							if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_UP))
							{
								officeFocus_ = (officeFocus_ - 1 + slotMax) % slotMax;
							}
							else if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_DOWN))
							{
								officeFocus_ = (officeFocus_ + 1) % slotMax;
							}
							else if (gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SELECT))
							{
								flashDrawFlag_ = true;
								int[] selectedInfo = null;
								// A focus past the last placed entry means the empty row, and
								// selectedInfo stays null. A placed entry instead opens a yes/no
								// dialog and moves to OFFICE_DELETE_CHECK.
								if (officeFocus_ < selectPanel_.setInfoOffice.Count)
								{
									selectedInfo = (int[])selectPanel_.setInfoOffice[officeFocus_];
								}
								if (selectedInfo == null)
								{
									officeExeNum_ = HOTEL_LIST_SELECT;
								}
								else
								{
									flashDrawFlag_ = true;
									selectMapChipDialog = EventWindow.createDialogWindow(-1, AppData.STRTBL[AppData.STR_HENKOUSIMASUKA], EventWindow.DIALOG_TYPE_YES_NO, AppData.NO);
									officeExeNum_ = OFFICE_DELETE_CHECK;
								}
							}
							else if (gc_.checkKeyPulse(mySystem.ui.MyCanvas.KEY_1))
							{
								// KEY_1 removes the focused placed service directly, without the
								// dialog. On the empty row it does nothing.
								int[] pulseInfo = null;
								if (officeFocus_ < selectPanel_.setInfoOffice.Count)
								{
									pulseInfo = (int[])selectPanel_.setInfoOffice[officeFocus_];
								}
								if (pulseInfo != null)
								{
									deleteOfficeService();
								}
							}
						}
					}
					else if (officeExeNum_ == OFFICE_LIST_SELECT)
					{
						// The list step shows the candidates six per page. officeChangeFocus_ is
						// the row on the page and officePageFocus_ is the page.
						gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
						if (gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SOFT_2))
						{
							officeExeNum_ = OFFICE_SELECT;
						}
						else
						{
							// pageNum is count divided by 6, rounded up. For example, 13
							// candidates give 13 / 6 = 2 with remainder 1, so 3 pages. 0
							// candidates give 0 pages, and paging is skipped below so the modulo
							// never divides by zero.
							int count = officeList_.Count;
							int pageNum = count / 6;
							if (0 < count - pageNum * 6)
							{
								pageNum++;
							}
							// Row focus wraps over all six rows even on a short last page. The
							// bounds check on select makes a row with no entry do nothing.
							if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_UP))
							{
								officeChangeFocus_ = (officeChangeFocus_ - 1 + 6) % 6;
							}
							if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_DOWN))
							{
								officeChangeFocus_ = (officeChangeFocus_ + 1) % 6;
							}
							if (0 < pageNum)
							{
								if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_LEFT))
								{
									officePageFocus_ = (officePageFocus_ - 1 + pageNum) % pageNum;
								}
								if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_RIGHT))
								{
									officePageFocus_ = (officePageFocus_ + 1) % pageNum;
								}
							}
							if (gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SELECT))
							{
								// For example, page 1 and row 2 give index 1 * 6 + 2 = 8. An index
								// at or past count is an empty row, and select does nothing there.
								int listIndex = officePageFocus_ * 6 + officeChangeFocus_;
								if (listIndex < count)
								{
									int[] item = (int[])officeList_[listIndex];
									// The chosen one-element array is appended to the tile's list.
									// The candidate list is then rebuilt with the same filter as
									// init, so the placed service drops out.
									selectPanel_.setInfoOffice.Add(item);
									officeList_ = new List<object>();
									int addedCount = 0;
									for (int k = 0; k < ap_.player.openService.Length; k++)
									{
										if (ap_.player.openService[k] == AppData.YES)
										{
											int setCount = 0;
											for (int l = 0; l < selectPanel_.setInfoOffice.Count; l++)
											{
												int[] info = (int[])selectPanel_.setInfoOffice[l];
												if (info[0] == k)
												{
													setCount++;
												}
											}
											if (setCount == 0)
											{
												officeList_.Add(new int[1] { k });
												addedCount++;
											}
										}
									}
									// After the list shrinks, the page focus is pulled back to the
									// last remaining page. With an empty list pageNum is 0, so the
									// resulting -1 is clamped to 0.
									pageNum = officeList_.Count / 6;
									if (0 < officeList_.Count - pageNum * 6)
									{
										pageNum++;
									}
									if (pageNum <= officePageFocus_)
									{
										officePageFocus_ = pageNum - 1;
										if (officePageFocus_ < 0)
										{
											officePageFocus_ = 0;
										}
									}
									officeExeNum_ = OFFICE_SELECT;
								}
							}
						}
					}
					else if (officeExeNum_ == OFFICE_DELETE_CHECK)
					{
						// YES removes the focused service through deleteOfficeService. NO returns
						// to the slot list and drops the dialog. Any other result keeps waiting.
						int dialogResult = selectMapChipDialog.process();
						if (dialogResult == EventWindow.RETURN_STATE_DIALOG_YES)
						{
							deleteOfficeService();
						}
						if (dialogResult == EventWindow.RETURN_STATE_DIALOG_NO)
						{
							officeExeNum_ = OFFICE_SELECT;
							selectMapChipDialog = null;
						}
					}
					// This is reached from the back key. It resets the office step for the next
					// visit and reopens the command menu.
					if (officeExeNum_ == OFFICE_END)
					{
						officeExeNum_ = OFFICE_INIT;
						selectMapChipExeNum_ = SELECT_MAP_CHIP_SELECT;
					}
				}
				else if (selectMapCommand_[selectMapChipFocus_][0] == COMMAND_CHANGE_FISH)
				{
					// Fish init resolves the tile, then builds fishPictureBook_ from the species
					// the player has caught at least once that are not already stocked on the
					// tile.
					if (fishChangeExeNum_ == FISH_CHANGE_INIT)
					{
						fishPictureBook_ = new List<object>();
						int caughtKinds = 0;
						// The tile is looked up through getParentPanel first, and the tile at the
						// same position is the fallback when that returns null. The feeding flow
						// uses the same lookup, while the hotel flow reads the tile directly.
						selectPanel_ = getParentPanel(selectPanelPos_.x, selectPanelPos_.y);
						if (selectPanel_ == null)
						{
							selectPanel_ = getMapChip(selectPanelPos_.x, selectPanelPos_.y);
						}
						// Caught species are counted first. When there are none, fishPictureBook_
						// is set to null instead of an empty list, and in the list step select
						// then only returns to the slot list.
						for (int m = 0; m < ap_.player.fishPictureBook.Length; m++)
						{
							if (ap_.player.fishPictureBook[m][Player.FISHING_NUM] != 0)
							{
								caughtKinds++;
							}
						}
						if (0 < caughtKinds)
						{
							for (int n = 0; n < ap_.player.fishPictureBook.Length; n++)
							{
								if (ap_.player.fishPictureBook[n][Player.FISHING_NUM] == 0)
								{
									continue;
								}
								int setCount = 0;
								// A species counts as stocked when any setFishInfo entry holds its
								// id. Entries whose id is ERR_NUM are ignored.
								for (int infoIndex = 0; infoIndex < selectPanel_.setFishInfo.Count; infoIndex++)
								{
									int[] fishInfo = (int[])selectPanel_.setFishInfo[infoIndex];
									if (fishInfo[MapChip2.SET_FISH_INFO_FISH_ID] != AppData.ERR_NUM && fishInfo[MapChip2.SET_FISH_INFO_FISH_ID] == n)
									{
										setCount++;
									}
								}
								if (setCount == 0)
								{
									// Each candidate is a three-int entry. It holds the caught
									// count and max size copied at the Player.FISHING_NUM and
									// FISHING_MAX_SIZE positions, and the species id in slot 2,
									// which is read back when the fish is stocked.
									int[] entry = new int[3];
									entry[Player.FISHING_NUM] = ap_.player.fishPictureBook[n][Player.FISHING_NUM];
									entry[Player.FISHING_MAX_SIZE] = ap_.player.fishPictureBook[n][Player.FISHING_MAX_SIZE];
									entry[2] = n;
									fishPictureBook_.Add(entry);
								}
							}
						}
						else
						{
							fishPictureBook_ = null;
						}
						// Slot capacity depends on the area type. A pond or a negative type gives
						// 3, a river 5 or 7 by its size, a lake, large river or sea 9, and a
						// valley 5. Any other type leaves 0.
						int setMaxNum = 0;
						if (AppData.DEBUG_PRINT)
						{
							System.Console.WriteLine("area type=" + selectPanel_.fishingAreaType);
						}
						if (selectPanel_.fishingAreaType == MapChip2.FISHING_AREA_TYPE_POND || selectPanel_.fishingAreaType < 0)
						{
							setMaxNum = 3;
						}
						if (selectPanel_.fishingAreaType == MapChip2.FISHING_AREA_TYPE_RIVER)
						{
							List<object> dataList = new List<object>();
							// The search gathers the fishing-area chips that share this tile's
							// connectID into dataList. The nested loop after it clears
							// searchFindFlag on every map cell, row by row.
							searchEqualDefTypeChip(dataList, MapChip2.DEF_TYPE_FISHING_AREA, selectPanel_.connectID, selectPanel_.Apos.x, selectPanel_.Apos.y);
							int row = 0;
							while (row < mapData.Length)
							{
								int col = 0;
								while (true)
								{
									if (col < mapData[row].Length)
									{
										mapData[row][col].searchFindFlag = false;
										col++;
										continue;
									}
									row++;
									break;
								}
							}
							if (AppData.DEBUG_PRINT)
							{
								System.Console.WriteLine("river size=" + dataList.Count);
							}
							// A river with 3 gathered chips gets 7 slots. Any other count,
							// including 1 or 2, gets 5.
							setMaxNum = 5;
							if (dataList.Count == 2)
							{
								setMaxNum = 5;
							}
							if (dataList.Count == 3)
							{
								setMaxNum = 7;
							}
						}
						if (selectPanel_.fishingAreaType == MapChip2.FISHING_AREA_TYPE_LAKE)
						{
							setMaxNum = 9;
						}
						if (selectPanel_.fishingAreaType == MapChip2.FISHING_AREA_TYPE_LARGE_RIVER)
						{
							setMaxNum = 9;
						}
						if (selectPanel_.fishingAreaType == MapChip2.FISHING_AREA_TYPE_VALLEY)
						{
							setMaxNum = 5;
						}
						if (selectPanel_.fishingAreaType == MapChip2.FISHING_AREA_TYPE_SEA)
						{
							setMaxNum = 9;
						}
						// fishChangeWorkFocus_ is the index of the first of six visible rows in
						// the slot list, and it starts at the top.
						fishChangeSetMaxNum_ = setMaxNum;
						fishChangeWorkFocus_ = 0;
						fishChangeExeNum_ = FISH_CHANGE_SELECT;
					}
					else if (fishChangeExeNum_ == FISH_CHANGE_SELECT)
					{
						gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
						if (gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SOFT_2))
						{
							fishChangeExeNum_ = FISH_CHANGE_END;
						}
						else
						{
							// The slot rule is the same as for offices: stocked entries plus one
							// empty row, capped by the area capacity. A lake with 4 stocked shows
							// 5 rows, and with 9 stocked it shows 9.
							int slotMax = fishChangeSetMaxNum_;
							if (selectPanel_.setFishInfo.Count + 1 < fishChangeSetMaxNum_)
							{
								slotMax = selectPanel_.setFishInfo.Count + 1;
							}
							// With six or more rows, the six-row window scrolls. Moving up above
							// the window shifts it up by one. Wrapping from row 0 to the last row
							// sets the window start to slotMax - 6. For example, with 9 rows,
							// wrapping up gives focus 8 and window start 3, which shows rows 3 to
							// 8.
							if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_UP))
							{
								fishChangeFocus_ = (fishChangeFocus_ - 1 + slotMax) % slotMax;
								if (5 < slotMax)
								{
									if (fishChangeFocus_ < fishChangeWorkFocus_)
									{
										fishChangeWorkFocus_--;
									}
									if (fishChangeFocus_ == slotMax - 1)
									{
										fishChangeWorkFocus_ = slotMax - 6;
									}
								}
								if (fishChangeFocus_ == 0)
								{
									fishChangeWorkFocus_ = 0;
								}
							}
							// Moving down past the window's last row (start + 5) moves the window
							// down by one. With start 0 and focus going from 5 to 6, the start
							// becomes 1. Wrapping to row 0 puts the window back at the top.
							if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_DOWN))
							{
								fishChangeFocus_ = (fishChangeFocus_ + 1) % slotMax;
								if (5 < slotMax && fishChangeWorkFocus_ + 6 - 1 < fishChangeFocus_)
								{
									fishChangeWorkFocus_++;
								}
								if (fishChangeFocus_ == 0)
								{
									fishChangeWorkFocus_ = 0;
								}
							}
							if (gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SELECT))
							{
								flashDrawFlag_ = true;
								int[] selectedInfo = null;
								// The empty row, or an entry whose id is ERR_NUM, opens the
								// caught-species list to fill that slot. A stocked entry instead
								// asks for confirmation through a yes/no dialog.
								if (fishChangeFocus_ < selectPanel_.setFishInfo.Count)
								{
									selectedInfo = (int[])selectPanel_.setFishInfo[fishChangeFocus_];
								}
								if (selectedInfo == null)
								{
									fishChangeExeNum_ = FISH_CHANGE_LIST_SELECT;
								}
								else if (selectedInfo[MapChip2.SET_FISH_INFO_FISH_ID] == AppData.ERR_NUM)
								{
									fishChangeExeNum_ = FISH_CHANGE_LIST_SELECT;
								}
								else
								{
									selectMapChipDialog = EventWindow.createDialogWindow(-1, AppData.STRTBL[AppData.STR_HENKOUSIMASUKA], EventWindow.DIALOG_TYPE_YES_NO, AppData.NO);
									fishChangeExeNum_ = FISH_CHANGE_DIALOG;
								}
							}
						}
					}
					else if (fishChangeExeNum_ == FISH_CHANGE_LIST_SELECT)
					{
						gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
						if (gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SOFT_2))
						{
							// Backing out of the list resets its row and page focus, so the list
							// reopens on page 0.
							pictureBookPageFocus_ = 0;
							pictureBookFocus_ = 0;
							fishChangeExeNum_ = FISH_CHANGE_SELECT;
						}
						else
						{
							// While the list is open, every species' FISHING_NEW_ICON flag is set
							// to NO on each call.
							for (int bookIndex = 0; bookIndex < ap_.player.fishPictureBook.Length; bookIndex++)
							{
								ap_.player.fishPictureBook[bookIndex][Player.FISHING_NEW_ICON] = AppData.NO;
							}
							if (fishPictureBook_ != null)
							{
								// Paging works as in the office list: six rows per page, with the
								// page count rounded up.
								int pageNum = fishPictureBook_.Count / 6;
								if (0 < fishPictureBook_.Count - pageNum * 6)
								{
									pageNum++;
								}
								if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_UP))
								{
									pictureBookFocus_ = (pictureBookFocus_ - 1 + 6) % 6;
								}
								if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_DOWN))
								{
									pictureBookFocus_ = (pictureBookFocus_ + 1) % 6;
								}
								if (0 < pageNum)
								{
									if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_LEFT))
									{
										pictureBookPageFocus_ = (pictureBookPageFocus_ - 1 + pageNum) % pageNum;
									}
									if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_RIGHT))
									{
										pictureBookPageFocus_ = (pictureBookPageFocus_ + 1) % pageNum;
									}
								}
								if (gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SELECT))
								{
									int listIndex = pictureBookPageFocus_ * 6 + pictureBookFocus_;
									if (listIndex < fishPictureBook_.Count)
									{
										int[] entry = (int[])fishPictureBook_[listIndex];
										// Stocking a species creates a two-int setFishInfo entry
										// holding its id and a count of 0. It also adds the
										// species' parameter bonuses to the tile once. Feeding
										// later adds these bonuses again for each fish added.
										int[] newInfo = new int[2];
										newInfo[MapChip2.SET_FISH_INFO_FISH_ID] = entry[2];
										newInfo[MapChip2.SET_FISH_INFO_FISH_NUM] = 0;
										Fish fish = ap_.defFishData[newInfo[MapChip2.SET_FISH_INFO_FISH_ID]];
										selectPanel_.defParamSightseeing += fish.addParamSightseeing;
										selectPanel_.defParamNature += fish.addParamNature;
										selectPanel_.defPramaPopular += fish.addPramaPopular;
										selectPanel_.setFishInfo.Add(newInfo);
										// The entry is removed from the candidate list by
										// reference. The page focus is then pulled back if the
										// last page disappeared, as in the office list.
										fishPictureBook_.Remove(entry);
										pageNum = fishPictureBook_.Count / 6;
										if (0 < fishPictureBook_.Count - pageNum * 6)
										{
											pageNum++;
										}
										if (pageNum <= pictureBookPageFocus_)
										{
											pictureBookPageFocus_ = pageNum - 1;
											if (pictureBookPageFocus_ < 0)
											{
												pictureBookPageFocus_ = 0;
											}
										}
										fishChangeExeNum_ = FISH_CHANGE_SELECT;
									}
								}
							}
							else if (gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SELECT))
							{
								// With no caught species at all, select just returns to the slot
								// list.
								fishChangeExeNum_ = FISH_CHANGE_SELECT;
							}
						}
					}
					else if (fishChangeExeNum_ == FISH_CHANGE_DIALOG)
					{
						// Nothing happens while the dialog returns THIS. Any other result is
						// handled once, and then the dialog is dropped.
						int dialogResult = selectMapChipDialog.process();
						if (dialogResult != EventWindow.RETURN_STATE_THIS)
						{
							if (dialogResult == EventWindow.RETURN_STATE_DIALOG_YES)
							{
								if (fishChangeFocus_ < selectPanel_.setFishInfo.Count)
								{
									int[] removedInfo = (int[])selectPanel_.setFishInfo[fishChangeFocus_];
									Fish removedFish = ap_.defFishData[removedInfo[MapChip2.SET_FISH_INFO_FISH_ID]];
									// Removing a stocked entry subtracts each species bonus times
									// the entry's fish count. For example, a bonus of 3 with 4
									// fish removes 12.
									selectPanel_.defParamSightseeing -= removedFish.addParamSightseeing * removedInfo[MapChip2.SET_FISH_INFO_FISH_NUM];
									selectPanel_.defParamNature -= removedFish.addParamNature * removedInfo[MapChip2.SET_FISH_INFO_FISH_NUM];
									selectPanel_.defPramaPopular -= removedFish.addPramaPopular * removedInfo[MapChip2.SET_FISH_INFO_FISH_NUM];
									selectPanel_.setFishInfo.RemoveAt(fishChangeFocus_);
								}
								// The candidate list is rebuilt with the same filter as init, so
								// the removed species is offered again.
								fishPictureBook_ = new List<object>();
								int caughtKinds = 0;
								for (int bookIndex = 0; bookIndex < ap_.player.fishPictureBook.Length; bookIndex++)
								{
									if (ap_.player.fishPictureBook[bookIndex][Player.FISHING_NUM] != 0)
									{
										caughtKinds++;
									}
								}
								if (0 < caughtKinds)
								{
									for (int fishId = 0; fishId < ap_.player.fishPictureBook.Length; fishId++)
									{
										if (ap_.player.fishPictureBook[fishId][Player.FISHING_NUM] == 0)
										{
											continue;
										}
										int setCount = 0;
										for (int infoIndex = 0; infoIndex < selectPanel_.setFishInfo.Count; infoIndex++)
										{
											int[] fishInfo = (int[])selectPanel_.setFishInfo[infoIndex];
											if (fishInfo[MapChip2.SET_FISH_INFO_FISH_ID] != AppData.ERR_NUM && fishInfo[MapChip2.SET_FISH_INFO_FISH_ID] == fishId)
											{
												setCount++;
											}
										}
										if (setCount == 0)
										{
											int[] entry = new int[3];
											entry[Player.FISHING_NUM] = ap_.player.fishPictureBook[fishId][Player.FISHING_NUM];
											entry[Player.FISHING_MAX_SIZE] = ap_.player.fishPictureBook[fishId][Player.FISHING_MAX_SIZE];
											entry[2] = fishId;
											fishPictureBook_.Add(entry);
										}
									}
								}
								else
								{
									fishPictureBook_ = null;
								}
								int slotMax = fishChangeSetMaxNum_;
								if (selectPanel_.setFishInfo.Count + 1 < fishChangeSetMaxNum_)
								{
									slotMax = selectPanel_.setFishInfo.Count + 1;
								}
								// The scroll window is corrected for the shorter slot list, using
								// the same rules as the up key.
								if (5 < slotMax)
								{
									if (fishChangeFocus_ < fishChangeWorkFocus_)
									{
										fishChangeWorkFocus_--;
									}
									if (fishChangeFocus_ == slotMax - 1)
									{
										fishChangeWorkFocus_ = slotMax - 6;
									}
								}
								if (fishChangeFocus_ == 0)
								{
									fishChangeWorkFocus_ = 0;
								}
								fishChangeExeNum_ = FISH_CHANGE_SELECT;
							}
							if (dialogResult == EventWindow.RETURN_STATE_DIALOG_NO)
							{
								fishChangeExeNum_ = FISH_CHANGE_SELECT;
							}
							selectMapChipDialog = null;
						}
					}
					// The back-key exit clears the fish flow's step, focus and candidate list, and
					// reopens the command menu.
					if (fishChangeExeNum_ == FISH_CHANGE_END)
					{
						fishChangeExeNum_ = FISH_CHANGE_INIT;
						fishChangeFocus_ = 0;
						fishPictureBook_ = null;
						pictureBookFocus_ = 0;
						pictureBookPageFocus_ = 0;
						selectMapChipExeNum_ = SELECT_MAP_CHIP_SELECT;
					}
				}
				else if (selectMapCommand_[selectMapChipFocus_][0] == COMMAND_CHANGE_SERVICE)
				{
					// Hotel init reads the tile at the selected position directly, with no parent
					// lookup, and then calls initHotelList. The list step reads its candidates
					// from hotelSelectList_.
					if (hotelProExeNum_ == HOTEL_INIT)
					{
						hotelFocus_ = 0;
						hotelPageFocus_ = 0;
						hotelSelectFocus_ = 0;
						hotelSelectList_ = new List<object>();
						selectPanel_ = getMapChip(selectPanelPos_.x, selectPanelPos_.y);
						initHotelList();
						hotelProExeNum_ = HOTEL_SELECT;
					}
					else if (hotelProExeNum_ == HOTEL_SELECT)
					{
						gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
						if (gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SOFT_2))
						{
							// Leaving with no entries placed queues a talk window showing
							// notHotelStr...
							if (selectPanel_.setHotelInfo.Count <= 0)
							{
								ap_.subEvent.Add(EventWindow.createTalkWindow(PRO_SELECT_MAP_CHIP, -1, string.Empty, notDishStr, string.Empty));
							}
							hotelProExeNum_ = HOTEL_END;
						}
						else
						{
							// Capacity comes from the tile's chipType: 18, 19 and 20 map to the
							// level 1, 2 and 3 maxima, and any other type leaves 0. The shown rows
							// are then the entries plus one empty row, capped by that maximum.
							int slotMax = 0;
							if (selectPanel_.chipType == 18)
							{
								slotMax = MapChip2.SET_HOTEL_LV_1_MAX;
							}
							if (selectPanel_.chipType == 19)
							{
								slotMax = MapChip2.SET_HOTEL_LV_2_MAX;
							}
							if (selectPanel_.chipType == 20)
							{
								slotMax = MapChip2.SET_HOTEL_LV_3_MAX;
							}
							if (selectPanel_.setHotelInfo.Count + 1 < slotMax)
							{
								slotMax = selectPanel_.setHotelInfo.Count + 1;
							}
							// As with the office slots, up, down, select and the KEY_1 pulse are
							// exclusive. KEY_1 calls deleteHotelCook without a dialog, whatever
							// row has focus.
							if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_UP))
							{
								hotelSelectFocus_ = (hotelSelectFocus_ - 1 + slotMax) % slotMax;
							}
							else if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_DOWN))
							{
								hotelSelectFocus_ = (hotelSelectFocus_ + 1) % slotMax;
							}
							else if (gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SELECT))
							{
								if (gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SELECT))
								{
									flashDrawFlag_ = true;
									int[] selectedInfo = null;
									// A focus on the empty row moves to HOTEL_LIST_SELECT. A
									// placed entry opens the yes/no dialog and moves to
									// HOTEL_DELETE_CHECK.
									if (hotelSelectFocus_ < selectPanel_.setHotelInfo.Count)
									{
										selectedInfo = (int[])selectPanel_.setHotelInfo[hotelSelectFocus_];
									}
									if (selectedInfo == null)
									{
										hotelProExeNum_ = HOTEL_LIST_SELECT;
									}
									else
									{
										flashDrawFlag_ = true;
										selectMapChipDialog = EventWindow.createDialogWindow(-1, AppData.STRTBL[AppData.STR_HENKOUSIMASUKA], EventWindow.DIALOG_TYPE_YES_NO, AppData.NO);
										hotelProExeNum_ = HOTEL_DELETE_CHECK;
									}
								}
							}
							else if (gc_.checkKeyPulse(mySystem.ui.MyCanvas.KEY_1))
							{
								deleteHotelCook();
							}
						}
					}
					else if (hotelProExeNum_ == HOTEL_LIST_SELECT)
					{
						gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
						if (gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SOFT_2))
						{
							hotelProExeNum_ = HOTEL_SELECT;
						}
						else
						{
							// This is the same six-per-page list as the office list. An index past
							// the end does nothing on select.
							int listCount = hotelSelectList_.Count;
							int pageNum = listCount / 6;
							if (0 < listCount - pageNum * 6)
							{
								pageNum++;
							}
							if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_UP))
							{
								hotelFocus_ = (hotelFocus_ - 1 + 6) % 6;
							}
							if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_DOWN))
							{
								hotelFocus_ = (hotelFocus_ + 1) % 6;
							}
							if (0 < pageNum)
							{
								if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_LEFT))
								{
									hotelPageFocus_ = (hotelPageFocus_ - 1 + pageNum) % pageNum;
								}
								if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_RIGHT))
								{
									hotelPageFocus_ = (hotelPageFocus_ + 1) % pageNum;
								}
							}
							if (gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SELECT))
							{
								int listIndex = hotelPageFocus_ * 6 + hotelFocus_;
								if (listIndex < listCount)
								{
									int[] hotelInfo = (int[])hotelSelectList_[listIndex];
									selectPanel_.setHotelInfo.Add(hotelInfo);
									// initHotelList runs again after adding, so the candidate list
									// is refilled for the new set of entries.
									initHotelList();
									hotelProExeNum_ = HOTEL_SELECT;
								}
							}
						}
					}
					else if (hotelProExeNum_ == HOTEL_DELETE_CHECK)
					{
						// YES removes through deleteHotelCook. NO returns to the slot list and
						// drops the dialog. Other results keep waiting.
						int dialogResult = selectMapChipDialog.process();
						if (dialogResult == EventWindow.RETURN_STATE_DIALOG_YES)
						{
							deleteHotelCook();
						}
						if (dialogResult == EventWindow.RETURN_STATE_DIALOG_NO)
						{
							hotelProExeNum_ = HOTEL_SELECT;
							selectMapChipDialog = null;
						}
					}
					// The hotel step is reset for the next visit and the command menu reopens.
					if (hotelProExeNum_ == HOTEL_END)
					{
						hotelProExeNum_ = HOTEL_INIT;
						selectMapChipExeNum_ = SELECT_MAP_CHIP_SELECT;
					}
				}
				else if (selectMapCommand_[selectMapChipFocus_][0] == COMMAND_ADD_FOOD)
				{
					// Feeding init creates empty food and splash lists and resets the throw timer.
					// It also builds a new FishAreaManager on this tile, shown with the no-throw
					// player animation.
					if (addFoodExeNum_ == ADD_FOOD_INIT)
					{
						addFoods_ = new List<object>();
						addFoodSplash_ = new List<object>();
						throwCount_.resetNextTime();
						throwCount_.resetPassCount();
						ap_.fishAreaMana = new FishAreaManager(AppData.STRTBL[AppData.STR_IKESU]);
						ap_.fishAreaMana.init(mapData[selectPanelPos_.y][selectPanelPos_.x]);
						ap_.fishAreaMana.fishPlayer_.drawInfo.animeState = AppData.PLAYER_ANIME_ID_NO_THROW;
						// The amount carries over from the last feeding but is clamped. A value of
						// 5 or less is raised to 5 when the player has at least 5 food, and
						// anything above the stock is cut to the stock. For example, a previous 8
						// with 3 food gives 3, and a previous 2 with 10 food gives 5.
						if (addFoodFocus_ <= 5 && 5 <= ap_.player.getFoodsNum())
						{
							addFoodFocus_ = 5;
						}
						if (ap_.player.getFoodsNum() < addFoodFocus_)
						{
							addFoodFocus_ = ap_.player.getFoodsNum();
						}
						// The result flags, counters and result kind are cleared.
						// addFoodEndFontAnime_ starts at 200 and counts down after the throw.
						addFoodAddFishCheck_ = false;
						addFoodSECheck_ = false;
						addFoodNewFishBalloonCount_ = 0;
						addFoodDicedeFocus_ = 0;
						addFoodEndCount_ = 0;
						addFoodWordFocus_ = 0;
						addFoodPollution_ = 0;
						addFoodEndFontAnime_ = 200;
						selectPanel_ = getParentPanel(selectPanelPos_.x, selectPanelPos_.y);
						if (selectPanel_ == null)
						{
							selectPanel_ = getMapChip(selectPanelPos_.x, selectPanelPos_.y);
						}
						throwCount_.setInterval(3);
						// Each stocked entry's fish count is recorded before feeding, indexed like
						// setFishInfo.
						addFoodAddOrgFishNum_ = new int[selectPanel_.setFishInfo.Count];
						for (int infoIndex = 0; infoIndex < addFoodAddOrgFishNum_.Length; infoIndex++)
						{
							int[] fishInfo = (int[])selectPanel_.setFishInfo[infoIndex];
							addFoodAddOrgFishNum_[infoIndex] = fishInfo[MapChip2.SET_FISH_INFO_FISH_NUM];
						}
						// With no food, an OK dialog is shown and the flow moves to ADD_FOOD_ERR,
						// which ends feeding once the dialog reports YES.
						if (ap_.player.getFoodsNum() <= 0)
						{
							selectMapChipDialog = EventWindow.createDialogWindow(-1, AppData.STRTBL[AppData.STR_ESAGA_ARIMASEN], EventWindow.DIALOG_TYPE_OK);
							addFoodExeNum_ = ADD_FOOD_ERR;
						}
						else
						{
							addFoodExeNum_ = ADD_FOOD_SELECT;
						}
					}
					else if (addFoodExeNum_ == ADD_FOOD_SELECT)
					{
						gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
						if (gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SOFT_2))
						{
							addFoodExeNum_ = ADD_FOOD_END;
						}
						else
						{
							// Focus 0 is the amount row, where left and right change the amount.
							// Up or down toggles to focus 1, the row on which select throws.
							if (addFoodDicedeFocus_ == 0)
							{
								if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_LEFT))
								{
									// Holding the key speeds up the change. Up to 20 wait ticks,
									// each step is 1. Beyond that, each step is keyWaitTime / 20 *
									// 10, so 45 ticks step by 20. The amount never drops below 1.
									int keyWaitTime = gc_.getKeyWaitTime(mySystem.ui.MyCanvas.KEY_LEFT);
									if (keyWaitTime <= 20)
									{
										addFoodFocus_--;
									}
									else
									{
										addFoodFocus_ -= keyWaitTime / 20 * 10;
									}
									if (addFoodFocus_ < 1)
									{
										addFoodFocus_ = 1;
									}
								}
								if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_RIGHT))
								{
									int keyWaitTime2 = gc_.getKeyWaitTime(mySystem.ui.MyCanvas.KEY_RIGHT);
									if (keyWaitTime2 <= 20)
									{
										addFoodFocus_++;
									}
									else
									{
										addFoodFocus_ += keyWaitTime2 / 20 * 10;
									}
									// Stepping right never takes the amount above the current food
									// stock.
									if (ap_.player.getFoodsNum() < addFoodFocus_)
									{
										addFoodFocus_ = ap_.player.getFoodsNum();
									}
								}
							}
							if (gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_UP) || gc_.getKeyDtoA(mySystem.ui.MyCanvas.KEY_DOWN))
							{
								if (addFoodDicedeFocus_ == 0)
								{
									addFoodDicedeFocus_ = 1;
								}
								else
								{
									addFoodDicedeFocus_ = 0;
								}
							}
							// The condition holds only when select is pressed while focus is 1.
							// Select on the amount row does nothing.
							if (!(gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SELECT) && addFoodDicedeFocus_ == 0) && gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SELECT) && addFoodDicedeFocus_ == 1)
							{
								// At most 30 food pieces are created for the animation, but the
								// full chosen amount is taken from the stock and recorded as food
								// spent. For example, choosing 50 animates 30 pieces and uses 50
								// food.
								int throwNum = addFoodFocus_;
								if (30 <= throwNum)
								{
									throwNum = 30;
								}
								for (int foodIndex = 0; foodIndex < throwNum; foodIndex++)
								{
									// Each piece starts hidden at the launch point with a flight
									// progress of 0.
									appli.objectBase.ObjectBase food = new appli.objectBase.ObjectBase(appli.objectBase.ObjectBase.OBJ_TYPE_NONE);
									food.drawInfo.x = flyingStartPos_x_;
									food.drawInfo.y = flyingStartPos_y_;
									food.drawInfo.drawFlag = false;
									food.flyingCount = 0;
									addFoods_.Add(food);
								}
								ap_.player.subFood(addFoodFocus_);
								ap_.player.moneyTableAdd[Player.TABLE_FOOD][Player.TABLE_MONEY_OUT] += addFoodFocus_;
								addFoodExeNum_ = ADD_FOOD_THROW_FOOD;
							}
						}
					}
					else if (addFoodExeNum_ == ADD_FOOD_THROW_FOOD)
					{
						gc_.setSoftLabel(string.Empty, string.Empty);
						// The throw animation plays first, and pieces start moving only once its
						// pass count reaches 1. The throw sound plays once per feeding, guarded by
						// addFoodSECheck_.
						ap_.fishAreaMana.fishPlayer_.playAnime(AppData.fishManAnime, AppData.PLAYER_ANIME_ID_NO_THROW, 5, false);
						if (1 <= ap_.fishAreaMana.fishPlayer_.animeCount.getPassCount())
						{
							if (!addFoodSECheck_)
							{
								addFoodSECheck_ = true;
								ap_.sndManager.playSe(AppData.SE_FOOD_THROW);
							}
							// throwCount_ releases the pieces over time, and its pass count is how
							// many pieces are updated this call. The interval is 3 below 10 food,
							// 2 from 10 and 1 from 20, so larger throws release faster.
							throwCount_.count();
							int passCount = throwCount_.getPassCount();
							throwCount_.setInterval(3);
							if (10 <= addFoodFocus_)
							{
								throwCount_.setInterval(2);
							}
							if (20 <= addFoodFocus_)
							{
								throwCount_.setInterval(1);
							}
							if (30 <= addFoodFocus_)
							{
								throwCount_.setInterval(1);
							}
							// The flight length drops by 2 frames for every 5 more food, from 32
							// frames below 5 food down to 20 frames at 30 or more.
							int flyingFrames = 32;
							if (5 <= addFoodFocus_)
							{
								flyingFrames = 30;
							}
							if (10 <= addFoodFocus_)
							{
								flyingFrames = 28;
							}
							if (15 <= addFoodFocus_)
							{
								flyingFrames = 26;
							}
							if (20 <= addFoodFocus_)
							{
								flyingFrames = 24;
							}
							if (25 <= addFoodFocus_)
							{
								flyingFrames = 22;
							}
							if (30 <= addFoodFocus_)
							{
								flyingFrames = 20;
							}
							for (int foodIndex = 0; foodIndex < passCount; foodIndex++)
							{
								if (foodIndex >= addFoods_.Count)
								{
									continue;
								}
								appli.objectBase.ObjectBase food = (appli.objectBase.ObjectBase)addFoods_[foodIndex];
								// Progress is fixed point, with 4096 as the end. Each update adds
								// 4096 / flyingFrames, so with 20 frames it adds 204 and passes
								// 4096 on the 21st update.
								food.flyingCount += 4096 / flyingFrames;
								if (food.flyingCount <= 4096)
								{
									food.drawInfo.drawFlag = true;
									// The position comes from AppData.bezier, using the launch
									// point and constant points all scaled by 4096. The result is
									// divided by 4096 to get back to pixels.
									int[] pos = AppData.bezier(flyingStartPos_x_ * 4096, flyingStartPos_y_ * 4096, 282624L, -286720L, 380928L, 110592L, food.flyingCount, null);
									food.drawInfo.x = pos[0] / 4096;
									food.drawInfo.y = pos[1] / 4096;
									// The first time a piece's y becomes positive, it spawns one
									// splash at its x. splashFlag stops that piece from spawning
									// another.
									if (!food.splashFlag && 0 < food.drawInfo.y)
									{
										food.splashFlag = true;
										appli.objectBase.ObjectBase newSplash = new appli.objectBase.ObjectBase(appli.objectBase.ObjectBase.OBJ_TYPE_SPLASH);
										newSplash.initSplash(food.drawInfo.x * 4096);
										addFoodSplash_.Add(newSplash);
									}
								}
								else
								{
									// A landed piece is hidden, and addFoodEndCount_ becomes the
									// highest landed index plus one. It equals addFoods_.Count
									// once the last piece has landed.
									addFoodEndCount_ = foodIndex + 1;
									food.drawInfo.drawFlag = false;
								}
							}
						}
						// Splashes animate on every call, even before the pieces launch. When
						// splashPro returns true, the splash is removed.
						for (int splashIndex = 0; splashIndex < addFoodSplash_.Count; splashIndex++)
						{
							appli.objectBase.ObjectBase splash = (appli.objectBase.ObjectBase)addFoodSplash_[splashIndex];
							if (splash.splashPro())
							{
								addFoodSplash_.Remove(splash);
							}
						}
						// Once every piece has landed and no splash remains, the fish gain is
						// rolled for each stocked entry.
						if (addFoods_.Count == addFoodEndCount_ && addFoodSplash_.Count == 0)
						{
							addFoodAddFish_ = new int[selectPanel_.setFishInfo.Count];
							int infoIndex = 0;
							while (infoIndex < selectPanel_.setFishInfo.Count)
							{
								int[] fishInfo = (int[])selectPanel_.setFishInfo[infoIndex];
								int addRate = ap_.defFishData[fishInfo[MapChip2.SET_FISH_INFO_FISH_ID]].addRate;
								// Each full addRate of food adds one fish. Any leftover gives one
								// more fish when getRandInt(100) is at or below remainder * 100 /
								// (addRate * 2). For example, 25 food with addRate 10 gives 2 fish
								// and a leftover of 5, so the threshold for a third fish is 25.
								int addNum = addFoodFocus_ / addRate;
								int remainder = addFoodFocus_ % addRate;
								if (0 < remainder)
								{
									int bonusRate = remainder * 100 / (addRate * 2);
									if (gc_.getRandInt(100) <= bonusRate)
									{
										addNum++;
									}
								}
								// A gain that would push the count past FISH_MAX_NUM is lowered
								// one at a time until the count fits or the gain reaches 0.
								if (MapChip2.FISH_MAX_NUM < fishInfo[MapChip2.SET_FISH_INFO_FISH_NUM] + addNum)
								{
									while (true)
									{
										addNum--;
										if (fishInfo[MapChip2.SET_FISH_INFO_FISH_NUM] + addNum <= MapChip2.FISH_MAX_NUM || addNum <= 0)
										{
											break;
										}
									}
								}
								addFoodAddFish_[infoIndex] = addNum;
								infoIndex++;
							}
							// checkNewFish receives the planned gains before they are applied, and
							// its result decides the new-fish events at the end.
							addFoodAddFishCheck_ = checkNewFish(selectPanel_, addFoodAddFish_);
							// The pollution ratio is amount * 100 / 200, so 25 food gives 12 and
							// 200 or more food gives 100 or more. When getRandInt(100) is at or
							// below the ratio, nature is lowered and clamped at 0.
							int pollutionRatio = addFoodFocus_ * 100 / 200;
							int totalAdd = 0;
							for (int j = 0; j < addFoodAddFish_.Length; j++)
							{
								totalAdd += addFoodAddFish_[j];
							}
							addFoodWordFocus_ = 0;
							if (AppData.DEBUG_PRINT)
							{
								System.Console.WriteLine("ratio=" + pollutionRatio);
							}
							if (gc_.getRandInt(100) <= pollutionRatio)
							{
								// The loss is 1 below a ratio of 40. From 40 it is 2 +
								// getRandInt(2), from 60 4 + getRandInt(3), from 80 5 +
								// getRandInt(5), and from 100 5 + getRandInt(10).
								addFoodPollution_ = 1;
								if (20 <= pollutionRatio)
								{
									addFoodPollution_ = 1;
								}
								if (40 <= pollutionRatio)
								{
									addFoodPollution_ = 2 + gc_.getRandInt(2);
								}
								if (60 <= pollutionRatio)
								{
									addFoodPollution_ = 4 + gc_.getRandInt(3);
								}
								if (80 <= pollutionRatio)
								{
									addFoodPollution_ = 5 + gc_.getRandInt(5);
								}
								if (100 <= pollutionRatio)
								{
									addFoodPollution_ = 5 + gc_.getRandInt(10);
								}
								if (AppData.DEBUG_PRINT)
								{
									System.Console.WriteLine("汚染=" + addFoodPollution_);
								}
								selectPanel_.defParamNature -= addFoodPollution_;
								if (selectPanel_.defParamNature < 0)
								{
									selectPanel_.defParamNature = 0;
								}
								addFoodWordFocus_ = 1;
							}
							// addFoodWordFocus_ records the result kind: 1 for pollution, 2 for
							// fish gained without pollution, and 0 otherwise. Pollution takes
							// priority.
							if (addFoodWordFocus_ == 0 && 0 < totalAdd)
							{
								addFoodWordFocus_ = 2;
							}
							addFoodEndFontAnime_ = 200;
							addFoodExeNum_ = ADD_FOOD_THROW_END;
						}
					}
					else if (addFoodExeNum_ == ADD_FOOD_THROW_END)
					{
						gc_.setSoftLabel(string.Empty, string.Empty);
						// The balloon counter wraps at int.MaxValue instead of overflowing. The
						// end text fades from 200 by 15 per call, and select is only read once the
						// value has gone below 0, which takes 14 calls.
						addFoodNewFishBalloonCount_ = (addFoodNewFishBalloonCount_ + 1) % int.MaxValue;
						addFoodEndFontAnime_ -= 15;
						if (addFoodEndFontAnime_ < 0)
						{
							addFoodEndFontAnime_ = 0;
							if (gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SELECT))
							{
								// If no fish were rolled, select ends feeding. Otherwise, each
								// entry that gains fish gets a countdown of 200, 400, 600 and so
								// on in order, and entries with no gain get -1.
								int totalAdd = 0;
								for (int k = 0; k < addFoodAddFish_.Length; k++)
								{
									totalAdd += addFoodAddFish_[k];
									if (AppData.DEBUG_PRINT)
									{
										System.Console.WriteLine("fish add" + addFoodAddFish_[k]);
									}
								}
								addFoodExeNum_ = ADD_FOOD_END;
								if (0 < totalAdd)
								{
									addFoodAddFishAnime_ = new int[addFoodAddFish_.Length];
									int animeOrder = 1;
									for (int l = 0; l < addFoodAddFishAnime_.Length; l++)
									{
										if (0 < addFoodAddFish_[l])
										{
											addFoodAddFishAnime_[l] = 200 * animeOrder++;
										}
										else
										{
											addFoodAddFishAnime_[l] = -1;
										}
									}
									addFoodExeNum_ = ADD_FOOD_RESULT;
								}
							}
						}
					}
					else if (addFoodExeNum_ == ADD_FOOD_RESULT)
					{
						// Each call lowers every running countdown by 15 and plays a sound when
						// one reaches 0 or below. Entries at 0 or below count as done. The gains
						// are therefore announced one after another, about 14 calls apart.
						int doneNum = 0;
						for (int m = 0; m < addFoodAddFishAnime_.Length; m++)
						{
							if (addFoodAddFishAnime_[m] <= 0)
							{
								addFoodAddFishAnime_[m] = 0;
								doneNum++;
								continue;
							}
							addFoodAddFishAnime_[m] -= 15;
							if (addFoodAddFishAnime_[m] <= 0)
							{
								ap_.sndManager.playSe(AppData.SE_7);
							}
						}
						// Only after all countdowns finish are the rolled gains added to the fish
						// counts, with each species' bonuses multiplied by the number added. The
						// arrays line up with setFishInfo by index.
						if (addFoodAddFishAnime_.Length <= doneNum)
						{
							for (int n = 0; n < selectPanel_.setFishInfo.Count; n++)
							{
								int[] fishInfo = (int[])selectPanel_.setFishInfo[n];
								fishInfo[MapChip2.SET_FISH_INFO_FISH_NUM] += addFoodAddFish_[n];
								Fish fish = ap_.defFishData[fishInfo[MapChip2.SET_FISH_INFO_FISH_ID]];
								selectPanel_.defParamSightseeing += fish.addParamSightseeing * addFoodAddFish_[n];
								selectPanel_.defParamNature += fish.addParamNature * addFoodAddFish_[n];
								selectPanel_.defPramaPopular += fish.addPramaPopular * addFoodAddFish_[n];
							}
							addFoodExeNum_ = ADD_FOOD_RESULT_END;
						}
					}
					else if (addFoodExeNum_ == ADD_FOOD_RESULT_END)
					{
						// The result stays on screen until select is pressed.
						if (gc_.getKeyD(mySystem.ui.MyCanvas.KEY_SELECT))
						{
							addFoodExeNum_ = ADD_FOOD_END;
						}
					}
					else if (addFoodExeNum_ == ADD_FOOD_ERR && selectMapChipDialog.process() == EventWindow.RETURN_STATE_DIALOG_YES)
					{
						// The no-food dialog is processed only in the ADD_FOOD_ERR step, and its
						// YES ends feeding.
						selectMapChipDialog = null;
						addFoodExeNum_ = ADD_FOOD_END;
					}
					// The feeding end drops the temporary lists and the FishAreaManager, resets
					// the step and reopens the command menu.
					if (addFoodExeNum_ == ADD_FOOD_END)
					{
						addFoods_ = null;
						addFoodSplash_ = null;
						ap_.fishAreaMana = null;
						addFoodAddFish_ = null;
						addFoodExeNum_ = ADD_FOOD_INIT;
						selectMapChipExeNum_ = SELECT_MAP_CHIP_SELECT;
						// At most one fixed event runs. The first-pollution event runs if
						// pollution happened and checkExeEvent allows it. Otherwise, if a new fish
						// was found, the first-new-fish event runs if allowed, and the second one
						// runs if not.
						if (addFoodWordFocus_ == 1 && ap_.checkExeEvent(AppData.EVENT_FIRST_POLLUTION))
						{
							ap_.exeFixedEvent(AppData.EVENT_FIRST_POLLUTION);
							return SELECT_MAP_CHIP_RETURN_STATE_THIS;
						}
						if (addFoodAddFishCheck_)
						{
							if (ap_.checkExeEvent(AppData.EVENT_FIRST_NEW_FISH))
							{
								ap_.exeFixedEvent(AppData.EVENT_FIRST_NEW_FISH);
								flashDrawFlag_ = true;
								return SELECT_MAP_CHIP_RETURN_STATE_THIS;
							}
							ap_.exeFixedEvent(AppData.EVENT_SECOND_NEW_FISH);
						}
					}
				}
				else if (selectMapCommand_[selectMapChipFocus_][0] == COMMAND_USE_CARD)
				{
					// Card use and work are each run by their own update method on every call
					// while their command is active.
					updateSelectMapChipUseCard();
				}
				else if (selectMapCommand_[selectMapChipFocus_][0] == COMMAND_WORK)
				{
					updateSelectMapChipWork();
				}
			}
			// Resetting END to INIT here means the next call clears the focus and starts the menu
			// over.
			if (selectMapChipExeNum_ == SELECT_MAP_CHIP_END)
			{
				selectMapChipExeNum_ = SELECT_MAP_CHIP_INIT;
			}
			return result;
		}
	}
}
