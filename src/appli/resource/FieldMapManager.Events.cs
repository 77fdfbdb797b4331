/*
 * Checks game progress to decide what unlocks next and runs guest, title and bonus scripts that
 * change player data, queue event windows and start parades. The unlock checks look at the map
 * chips in mapData, the player's harvest and fish picture-book counts, and the script tables held
 * by ap_. Flood searches through connected chips set each chip's searchFindFlag, so every search
 * here is followed by initSearchFlag before the next one. The steward balloons live in
 * moveBalloon_, and guest events feed eventParadeList, paradeList and the car and train counters.
 */
using System;
using System.Collections.Generic;
using mySystem;
using ext;
using mySystem.lib;
using mySystem.lib.graphics;
using mySystem.ui;
using appli.script;
using appli.obj;

namespace appli.resource
{
	public partial class FieldMapManager
	{
// 管家のセリフを追加する
		public void addStewardWindow( string word, bool wait, int talkType ) {

			// When wait is set, the line is added only if no balloon is queued; otherwise it is
			// dropped rather than held back.
			if( wait ) {
				if( 0 < moveBalloon_.Count ) {
				} else {
					var obj = new appli.objectBase.ObjectBase( appli.objectBase.ObjectBase.OBJ_TYPE_BOTTOM_INFO_WINDO_2 );
					obj.bottomWindowInfoMyStr = new MyString( MyCanvas.split( ext.util.Lib.LT( word ), "\n" ), 0, 1, 1 );
					obj.hitujiTalkType = talkType;
					this.moveBalloon_.Add(obj);
				}
			} else {
				// A select-place line is skipped if one is already queued. Every other talk type
				// is appended even when it repeats.
				for( int i = 0; i < moveBalloon_.Count; ++i ) {
					var obj = (appli.objectBase.ObjectBase)moveBalloon_[i];
					if( obj.hitujiTalkType == appli.objectBase.ObjectBase.HITUJI_TALK_TYPE_SELECT_PLACE ) {
						// すでに存在する..
						if( talkType == appli.objectBase.ObjectBase.HITUJI_TALK_TYPE_SELECT_PLACE ) {
							return;
						}
					}
				}

				// The text is passed through Lib.LT and split at "\n", so each line becomes one
				// row of the MyString.
				var obj2 = new appli.objectBase.ObjectBase( appli.objectBase.ObjectBase.OBJ_TYPE_BOTTOM_INFO_WINDO_2 );
				obj2.bottomWindowInfoMyStr = new MyString( MyCanvas.split( ext.util.Lib.LT( word ), "\n" ), 0, 1, 1 );
				obj2.hitujiTalkType = talkType;
				this.moveBalloon_.Add(obj2);
			}
		}


		public void deleteStewardWindow( int type ) {
			// The loop runs from the end so removing an entry does not shift an unvisited entry
			// into the current index. Every balloon of the given talk type is removed.
			for( int i = moveBalloon_.Count - 1; 0 <= i; --i ) {
				var obj = ( appli.objectBase.ObjectBase )moveBalloon_[ i ];
				if( obj.hitujiTalkType == type ) {
					moveBalloon_.Remove( obj );
				}
			}
		}


		private int[] getOpenWorkList() {
			// The result has one slot per work entry. A slot holds its own index when that work
			// can open, and ERR_NUM otherwise.
			int []relOp = new int[ ap_.workList.Length ];
			for( int i = 0; i < relOp.Length; ++i ) relOp[ i ] = AppData.ERR_NUM;

			for( int i = 0; i < ap_.workList.Length; ++i ) {
				// Only work whose openWorkType is still ERR_NUM is tested.
				if( ap_.player.openWorkType[ i ] == AppData.ERR_NUM ) {
					bool flag = false;
					for( int fmi = 0; fmi < ap_.fieldMapMana.mapData.Length; ++fmi ) {
						for( int fmj = 0; fmj < ap_.fieldMapMana.mapData[fmi].Length; ++fmj ) {
							if( ap_.workList[ i ].term[0] == ap_.fieldMapMana.mapData[ fmi ][ fmj ].getEventType() ) {
								// term[1] is compared one lower than the chip level. For example,
								// term[1] = 3 passes once getLv() returns 2 or more on any chip
								// with the matching event type.
								if( ap_.workList[ i ].term[1] - 1 <= ap_.fieldMapMana.mapData[ fmi ][ fmj ].getLv() ) {
									flag = true;
								}
							}
						}
					}

					if( flag == true ) {
						relOp[ i ] = i;
					}
				}
			}
			return relOp;
		}


		private MapChip2 getParentPanel( int ax, int ay ) {
			var result = this.getMapChip( ax, ay );
			// A position with no chip gives null before any search runs.
			if( result == null ) return null;

			// 親田を探す
			var equalChips = new List<Object>();
			MapChip2 parentArea = null;
			// This gathers the fishing-area chips that share the start chip's connectID. The
			// search marks each chip it visits, so the flags are cleared straight after.
			this.searchEqualDefTypeChip( equalChips, MapChip2.DEF_TYPE_FISHING_AREA, result.connectID, ax, ay );
			this.initSearchFlag();
			// A lone chip is never a parent. Among two or more chips, the last one marked
			// fishingAreaParent == YES in search order is returned, or null if none is marked.
			if( 1 < equalChips.Count ) {
				for( int i = 0; i < equalChips.Count; ++i ) {
					var chip = ( MapChip2 )equalChips[ i ];
					if( chip.fishingAreaParent == AppData.YES ) {
						parentArea = chip;
					}
				}
			} else {
				parentArea = null;
			}
			return parentArea;
		}



		public void initSearchFlag() {
			for( int i = 0; i < this.mapData.Length; ++i ) {
				for( int j = 0; j < this.mapData[ i ].Length; ++j ) {
					// Clearing the flag on every chip lets the next connected-chip search visit
					// all chips again.
					this.mapData[ i ][ j ].searchFindFlag = false;
				}
			}
		}


	// 管理費に注意する料金の算定...
		private int colAllCost() {

			// costA collects info-office costs, which are scaled and rounded. costB collects hotel
			// costs, which are taken as listed.
			int costA = 0;
			int costB = 0;
			for( int i = 0; i < mapData.Length; ++i ) {
				for( int j = 0; j < mapData[ i ].Length; ++j ) {
					if( mapData[ i ][ j ].defType == MapChip2.DEF_TYPE_INFO_OFFICE ) {
						for( int k = 0; k < mapData[ i ][ j ].setInfoOffice.Count; ++k ) {
							int[]ii = ( int[] )mapData[ i ][ j ].setInfoOffice[ k ];

							// STATE_CUSTOM_OFFICE values 3 to 6 raise the office cost to 105, 120,
							// 150 or 200 percent. Any other value keeps 100 percent.
							int ratioCost = 100;
							int kannri = ap_.player.stateList[ appli.obj.Player.STATE_CUSTOM_OFFICE ];
							if( 2 < kannri ) {
								if( kannri == 3 ) ratioCost = 105;
								if( kannri == 4 ) ratioCost = 120;
								if( kannri == 5 ) ratioCost = 150;
								if( kannri == 6 ) ratioCost = 200;
							}
							int cost = ap_.officeList[ ii[ 0 ] ].cost;
							cost = cost * ratioCost / 100;
							// Integer division and multiplication drop the cost to a whole
							// hundred. For example, 1234 at level 4 becomes 1234*120/100 = 1480,
							// then 14, then 1400.
							cost /= 100;
							cost *= 100;

							costA += cost;
							// Each call also adds to the player's outgoing money tables, so
							// calling this twice in one period counts the costs twice.
							ap_.player.moneyTableAdd[ appli.obj.Player.TABLE_INFO_OFFICE ][ appli.obj.Player.TABLE_MONEY_OUT ] += cost;
						}
					}

					if( mapData[ i ][ j ].defType == MapChip2.DEF_TYPE_HOTEL ) {
						for( int k = 0; k < mapData[ i ][ j ].setHotelInfo.Count; ++k ) {
							int[]ii = ( int[] )mapData[ i ][ j ].setHotelInfo[ k ];

							costB += ap_.hotelList[ ii[ 0 ] ].cost;
							ap_.player.moneyTableAdd[ appli.obj.Player.TABLE_HOTEL ][ appli.obj.Player.TABLE_MONEY_OUT ] += ap_.hotelList[ ii[ 0 ] ].cost;
						}
					}
				}
			}
			return costA + costB;
		}



		public int checkOpenTour( int harvestIndex ) {
			// ツアーが解禁されていない............
			if( ap_.player.stateList[ appli.obj.Player.STATE_TOUR_OPEN ] == AppData.NO ) {
				// If tours are still locked, no tour is checked.
				return -1;
			}


			// 解除条件を満たしているツアーが存在するか
			for( int i = 0; i < ap_.player.openTourList.Length; ++i ) {
				// The loop bound comes from openTourList but indexes tourList, so both must have
				// at least the same length. Each condition starts false and must be set true.
				var findFlag = new bool[ ap_.tourList[ i ].findScript.Length ];
				for( int j = 0; j < ap_.tourList[ i ].findScript.Length; ++j ) {

					// 採れたての種類が指定されている場合...........
					if( harvestIndex != AppData.ERR_NUM ) {
						if( ap_.tourList[ i ].findScript[ j ][ TourList.FIND_SCRIPT_COMMAND ] == 1 ) {
							if( ap_.tourList[ i ].findScript[ j ][ TourList.FIND_SCRIPT_NAME ] == harvestIndex ) {
								// Column 2 of harvestList is the harvest count compared here, and
								// the same column is used by the dish, service and research
								// checks.
								if( ap_.tourList[ i ].findScript[ j ][ TourList.FIND_SCRIPT_PARAM ] <= ap_.player.harvestList[ harvestIndex ][ 2 ] ) {
									findFlag[ j ] = true;
								}
							}
						}
					} else {
						// パネルの条件...........
						if( ap_.tourList[ i ].findScript[ j ][ TourList.FIND_SCRIPT_COMMAND ] == 0 ) {
							for( int fmi = 0; fmi < ap_.fieldMapMana.mapData.Length; ++fmi ) {
								for( int fmj = 0; fmj < ap_.fieldMapMana.mapData[ fmi ].Length; ++fmj ) {
									// getMapChip takes x first, so the column index fmj goes
									// before the row index fmi.
									var chip = ap_.fieldMapMana.getMapChip( fmj, fmi );
									if( chip != null ) {
										if( chip.getEventType() == ap_.tourList[ i ].findScript[ j ][ TourList.FIND_SCRIPT_NAME ] ) {
											if( ap_.tourList[ i ].findScript[ j ][ TourList.FIND_SCRIPT_PARAM ] - 1 <= chip.getLv() ) {
												findFlag[ j ] = true;
											}
										}
									}
								}
							}
						}

						// 釣果の条件.........
						if( ap_.tourList[ i ].findScript[ j ][ TourList.FIND_SCRIPT_COMMAND ] == 2 ) {
							var scr = ap_.tourList[ i ].findScript[ j ];
							if( scr[ TourList.FIND_SCRIPT_PARAM ] <= ap_.player.fishPictureBook[ scr[ TourList.FIND_SCRIPT_NAME ] ][ appli.obj.Player.FISHING_NUM ] ) {
								findFlag[ j ] = true;
							}
						}
					}
				}
				int print = 0;
				for( int k = 0; k < findFlag.Length; ++k ) {
					if( findFlag[ k ] == true ) {
						print++;
					}
				}

				// A tour opens only when every condition holds. An empty findScript gives 0 == 0
				// and passes at once.
				if( print == findFlag.Length ) {
					if( ap_.player.openTourList[ i ] == AppData.NO ) {
						// The first newly qualifying tour is marked open and returned, so at most
						// one tour opens per call.
						ap_.player.openTourList[ i ] = AppData.YES;
						// debug log
						if( AppData.DEBUG_PRINT ) {
							Console.WriteLine( ap_.tourList[ i ].name );
						}
						return i;
					}
				}
			}

			return -1;
		}







		public int checkOpenDish( int harvestIndex ) {
			// ホテルの一覧を得る.................
			var openBuilding = new List<Object>();
			// Hotel chips are gathered first. Each hotel chip then tests every dish in hotelList.
			for( int i = 0; i < this.mapData.Length; ++i ) {
				for( int j = 0; j < this.mapData[ i ].Length; ++j ) {
					if( this.mapData[ i ][ j ].defType == MapChip2.DEF_TYPE_HOTEL ) {
						openBuilding.Add( this.mapData[ i ][ j ] );
					}
				}
			}


			for( int i = 0; i < openBuilding.Count; ++i ) {
				var chip = ( MapChip2 )openBuilding[ i ];
				for( int j = 0; j < ap_.hotelList.Length; ++j ) {
					// この地形に一致する
					int checkNum = -1;
					// Chip types 18, 19 and 20 map to hotelType 0, 1 and 2. Any other chip type
					// keeps -1 and matches no dish unless a dish has hotelType -1.
					if( chip.chipType == 18 ) checkNum = 0;
					if( chip.chipType == 19 ) checkNum = 1;
					if( chip.chipType == 20 ) checkNum = 2;
					if( ap_.hotelList[ j ].hotelType == checkNum ) {
						// この難易度に達している
						if( ap_.hotelList[ j ].checkLv - 1 <= chip.getLv() ) {
							// 判定に必要なフラグが立っているかどうか
							int pass = 0;
							for( int k = 0; k < ap_.hotelList[ j ].script.Length; ++k ) {
								// 無条件で条件を満たす場合..........
								int comResult = ap_.hotelList[ j ].script[ k ][ appli.script.HotelList.CHECK_SCR_TYPE ];
								// SCR_TYPE_NONE conditions pass in both modes. The other kinds can
								// pass only in the mode that matches whether harvestIndex is set.
								if( comResult == appli.script.HotelList.SCR_TYPE_NONE ) {
									pass += 1;
								}
								if( harvestIndex == AppData.ERR_NUM ) {
									if( comResult == appli.script.HotelList.SCR_TYPE_FISH ) {
										int type = ap_.hotelList[ j ].script[ k ][ appli.script.HotelList.CHECK_EFFECT_TYPE ];
										if( ap_.hotelList[ j ].script[ k ][ appli.script.HotelList.CHECK_EFFECT_NUM ] <= ap_.player.fishPictureBook[ type ][ appli.obj.Player.FISHING_NUM ] ) {
											pass += 1;
										}
									}
									if( comResult == appli.script.HotelList.SCR_TYPE_CONNECT ) {
										var findPanel = new List<Object>();
										// This counts chips connected to the hotel that carry the
										// required event type. For example, CHECK_EFFECT_NUM 3
										// needs three such chips in the hotel's connected group.
										this.searchConnectChip( findPanel, chip.connectID, chip.Apos.x, chip.Apos.y );
										this.initSearchFlag();
										int ccount = 0;
										for( int z = 0; z < findPanel.Count; ++z ) {
											var foundChip = ( MapChip2 )findPanel[ z ];
											if( foundChip.getEventType() == ap_.hotelList[ j ].script[ k ][ appli.script.HotelList.CHECK_EFFECT_TYPE ] ) {
												ccount += 1;
											}
										}
											if( ap_.hotelList[ j ].script[ k ][ appli.script.HotelList.CHECK_EFFECT_NUM ] <= ccount ) {
												pass += 1;
											}
										}
								} else {
									if( comResult == appli.script.HotelList.SCR_TYPE_HARVEST ) {
										var hnum = ap_.hotelList[ j ].script[ k ][ appli.script.HotelList.CHECK_EFFECT_TYPE ];
										if( harvestIndex == hnum ) {
											if( ap_.hotelList[ j ].script[ k ][ appli.script.HotelList.CHECK_EFFECT_NUM ] <= ap_.player.harvestList[ harvestIndex ][ 2 ] ) {
												pass += 1;
											}
										}
									}
								}
							}
							// Every script line must have added exactly one pass.
							if( ap_.hotelList[ j ].script.Length == pass ) {
								// かつまだホテルに登録されていない
								if( ap_.player.openDish[ j ] == AppData.NO ) {
									// The first qualifying dish not yet in openDish is returned.
									// openDish itself is left unchanged here.
									return j;
								}
							}
						}
					}
				}
			}

			return -1;
		}






		private bool checkNewFish( MapChip2 chip, int []addNum ) {
			for( int i = 0; i < ap_.defFishData.Length; ++i ) {
				var fish = ap_.defFishData[ i ];
				bool fishingAreaCheck = false;
				if( chip.chipType == MapChip2.CHIP_SEA ) {
					// A panelCheck[0] of 99 lets any sea chip qualify and skips both the
					// event-type check and the level check.
					if( fish.panelCheck[ 0 ] == 99 ) {
						fishingAreaCheck = true;
					}
				}

				if( chip.getEventType() == fish.panelCheck[ 0 ] || fishingAreaCheck == true ) {
					// チップの種類が一緒
					if( fishingAreaCheck == true || fish.panelCheck[ 1 ] - 1 <= chip.getLv() ) {
						// チップの難易度

						// このチップにオープン可能な空きが無いかどうか////
						int countEmpty = 0;
						// Despite its name, countEmpty counts filled slots. The chip needs at
						// least one ERR_NUM slot to take a new fish.
						for( int j = 0; j < chip.addNewFishID.Length; ++j ) {
							if( chip.addNewFishID[ j ] != AppData.ERR_NUM ) countEmpty += 1;
						}
						// 空きあり
						if( countEmpty < chip.addNewFishID.Length ) {
							// 登録に必要な魚を全部登録しているか
							int fishCount = 0;
							for( int k = 0; k < fish.script.Length; ++k ) {
								for( int z = 0; z < chip.setFishInfo.Count; ++z ) {
									var zFishInfo = (int[])chip.setFishInfo[ z ];
									if( zFishInfo[ MapChip2.SET_FISH_INFO_FISH_ID ] == fish.script[ k ][ 0 ] ) {
										if( AppData.DEBUG_PRINT ) {
											Console.WriteLine(z + ":org=" + zFishInfo[MapChip2.SET_FISH_INFO_FISH_NUM]);
											Console.WriteLine(z + ":add=" + addNum[k]);
										}
										// addNum lines up with fish.script by index. It adds
										// amounts not yet stored to each chip fish count before
										// the comparison, so it must be at least as long as
										// fish.script.
										if( fish.script[ k ][ 1 ] <= zFishInfo[ MapChip2.SET_FISH_INFO_FISH_NUM ] + addNum[ k ] ) {
											fishCount += 1;
										}
									}
								}
							}

							if( fish.script.Length <= fishCount ) {
								// このチップに登録されていないかどうか
								int count = 0;
								for( int j = 0; j < chip.addNewFishID.Length; ++j ) {
									if( chip.addNewFishID[ j ] == i ) {
										count++;
									}
								}

								// A fish already placed in any slot of this chip is not added
								// again.
								if( count == 0 ) {
									// 図鑑に登録されていない
									for( int j = 0; j < chip.addNewFishID.Length; ++j ) {
										if( chip.addNewFishID[ j ] == AppData.ERR_NUM ) {
											// The fish is shown only if the picture book has no
											// catch of it yet. Otherwise no slot is filled and the
											// next fish is tried.
											if( ap_.player.fishPictureBook[ i ][ appli.obj.Player.FISHING_NUM ] <= 0 ) {
												if( AppData.DEBUG_PRINT ) {
													Console.WriteLine( "pictur num=" + ap_.player.fishPictureBook[ i ][ appli.obj.Player.FISHING_NUM ] );
													Console.WriteLine( "new fish id=" + i );
													Console.WriteLine( "new fish name=" + ap_.defFishData[ i ].name );
												}
												chip.addNewFishID[ j ] = i;
												chip.newFishBalloonCount = MapChip2.BALLOON_COUNT;

												// inhehit
												var equalDeftype = new List<Object>();
												// The new fish ID and balloon timer are copied into
												// the same slot of every fishing-area chip connected
												// to this one, so the whole area shows the same
												// entry.
												this.searchEqualDefTypeChip( equalDeftype, MapChip2.DEF_TYPE_FISHING_AREA, chip.connectID, chip.Apos.x, chip.Apos.y );
												this.initSearchFlag();
												for( int z = 0; z < equalDeftype.Count; ++z ) {
													var echip = ( MapChip2 ) equalDeftype[ z ];
													echip.newFishBalloonCount = MapChip2.BALLOON_COUNT;
													echip.addNewFishID[ j ] = i;
												}
												// Only one new fish is registered per call.
												return true;
											}
										}
									}
								}
							}
						}
					}
				}
			}

			return false;
		}







		public int checkNewService( int harvestIndex ) {
			// インフォメーションセンターが立っているか
			bool existInfo = false;
			for( int i = 0; i < this.mapData.Length; ++i ) {
				for( int j = 0; j < this.mapData[ i ].Length; ++j ) {
					if( this.mapData[ i ][j ].defType == MapChip2.DEF_TYPE_INFO_OFFICE ) {
						existInfo = true;
					}
				}
			}
			// With no info office on the map, no service can open.
			if( existInfo == false ) {
				return -1;
			}


			// サービスを全て確認する
			for( int i = 0; i < ap_.officeList.Length; ++i ) {
				var service = ap_.officeList[i ];
				// addFlag counts the script lines that are met. The service qualifies when addFlag
				// reaches the script length.
				int addFlag = 0;
				// 特にチェックなしで登録可能
				for( int j = 0; j < service.script.Length; ++j ) {
					var scr = service.script[ j ];
					if( scr[ appli.script.InfoOffice.COMMAND_TYPE ] == appli.script.InfoOffice.SCR_TYPE_NONE ) {
						addFlag += 1;
					}

					// As in the dish and tour checks, fish conditions are tested only without a
					// harvest index, and harvest conditions only with a matching one.
					if( harvestIndex == AppData.ERR_NUM ) {
						if( scr[ appli.script.InfoOffice.COMMAND_TYPE ] == appli.script.InfoOffice.SCR_TYPE_FISH ) {
							if( scr[ appli.script.InfoOffice.COMMAND_NUM ] <= ap_.player.fishPictureBook[ scr[ appli.script.InfoOffice.COMMAND_NAME ] ][ appli.obj.Player.FISHING_NUM ] ) {
								addFlag += 1;
							}
						}
					} else {
						if( scr[ appli.script.InfoOffice.COMMAND_TYPE ] == appli.script.InfoOffice.SCR_TYPE_HARVEST ) {
							if( scr[ appli.script.InfoOffice.COMMAND_NAME ] == harvestIndex ) {
								if( scr[ appli.script.InfoOffice.COMMAND_NUM ] <= ap_.player.harvestList[ harvestIndex ][ 2 ] ) {
									addFlag += 1;
								}
							}
						}
					}
				}

				// 登録可能
				if( service.script.Length <= addFlag ) {
					// まだ登録されていない
					if( ap_.player.openService[ i ] == AppData.NO ) {
						// The first qualifying service not yet in openService is returned, without
						// being marked.
						return i;
					}
				}
			}

			return -1;
		}




		private bool exeGuestEvent( int type, int sex ) {
			if( AppData.DEBUG_PRINT ) {
				Console.WriteLine( "粉丝" + type );
				Console.WriteLine( "性别" + sex );
			}
			// 起動可能なイベントを取ってくる.....
			var event_ = new List<Object>();


			for( int i = 0; i < ap_.guestEvent.Length; ++i ) {
				var guest = ap_.guestEvent[ i ];
				bool flag = false;
				// start event is appear rep.
				if( guest.appearNum != 0 ) {
					if( guest.completeFun[ 0 ] == type ) {
						if( guest.completeFun[ 1 ] == sex ) {
							if( guest.funParam[ 0 ] == type ) {
								if( guest.funParam[ 1 ] == sex ) {
									if( guest.funParam[ 2 ] <= funList_[ guest.funParam[ 0 ] ][ guest.funParam[ 1 ] ] ) {
										flag = true;
									}
								}
							}
						}
					}
				}

				// 粉丝条件を満たしている
				if( flag == true ) {
					var checkFlag = new bool[ guest.appearScript.Length ];
					// スクリプトを相らべていく...............
					for( int j = 0; j < guest.appearScript.Length; ++j ) {
						var scr = guest.appearScript[ j ];
						// この場所にある
						if( scr[ 0 ] == appli.script.GuestEvent.APPEAR_SCRIPT_PANEL ) {
							for( int z = 0; z < mapData.Length; ++z ) {
								for( int zz = 0; zz < mapData[ z ].Length; ++zz ) {
									var panel = mapData[ z ][ zz ];
									if( panel.getEventType() == scr[ 1 ] ) {
										if( scr[ 2 ] - 1 <= panel.getLv() ) {
											checkFlag[ j ] = true;
										}
									}
								}
							}
						}

						// この魚を釣っている
						if( scr[ 0 ] == appli.script.GuestEvent.APPEAR_SCRIPT_FISH ) {
							if( scr[ 2 ] <= ap_.player.fishPictureBook[ scr[ 1 ] ][ appli.obj.Player.FISHING_NUM ] ) {
								checkFlag[ j ] = true;
							}
						}
						// この系統地がある
						if( scr[ 0 ] == appli.script.GuestEvent.APPEAR_SCRIPT_CONNECT ) {
							var chipList = new List<Object>();
							// Chips already marked by an earlier search are skipped, so each
							// connected group is collected once. Single chips are dropped, and the
							// flags are cleared after the scan.
							for( int z = 0; z < ap_.fieldMapMana.mapData.Length; ++z ) {
								for( int zz = 0; zz < ap_.fieldMapMana.mapData[z ].Length; ++zz ) {
									if( ap_.fieldMapMana.mapData[z ][zz ].searchFindFlag == false ) {
										// この場所の連結地を探して
										var chip = new List<Object>();
										searchConnectChip( chip, ap_.fieldMapMana.mapData[ z ][zz ].connectID, zz, z );
										if( 1 < chip.Count ) {
											// 連結地を発見した
											chipList.Add( chip );
										}
									}
								}
							}
							initSearchFlag();


							for( int ci = 0; ci < chipList.Count; ++ci ) {
								var chip = ( List<Object> )chipList[ ci ];
								// 各場所のイベントチップのパネルを探し出す
								int worker = 0;
								for( int k = 0; k < chip.Count; ++k ) {
									var connectedChip = ( MapChip2 )chip[ k ];
									// 指定ID
									for( int z = 1; z < scr.Length; z += 2 ) {
										if( scr[ z ] == connectedChip.getEventType() ) {
											if( scr[ z + 1] - 1 <= connectedChip.getLv() ) {
												worker += 1;
											}
										}
									}
								}

								// The group must match at least as many times as there are pairs.
								// For example, a script length of 5 gives 2 pairs and needs worker
								// >= 2. Any one group that matches is enough.
								if( ( scr.Length - 1) / 2 <= worker ) {
									checkFlag[ j ] = true;
								}


							}
						}
					}

					// 条件を満たす
					int c = 0;
					for( int j = 0; j < checkFlag.Length; ++j ) {
						if( checkFlag[ j ] == true ) {
							c++;
						}
					}
					// A guest becomes a candidate only when all its appear conditions hold. An
					// empty appearScript always qualifies.
					if( checkFlag.Length <= c ) {
						event_.Add( guest );
					}
				}
			}

			// 登録可能なイベントが存在する
			if( 0 < event_.Count ) {
				if( AppData.DEBUG_PRINT ) {
					Console.WriteLine( "event size=" + event_.Count );
				}

				// VIP登録可能なら優先的に実行する
				var eventVip = new List<Object>();
				for( int i = 0; i < event_.Count; ++i ) {
					var comEvent = ( appli.script.GuestEvent )event_[ i ];
					// Candidates with a positive appearNum take priority. Only they are drawn from
					// when any exist.
					if( 0 < comEvent.appearNum ) {
						eventVip.Add( comEvent );
					}
				}
				if( 0 < eventVip.Count ) {
					if( AppData.DEBUG_PRINT) {
						Console.WriteLine( "guest vip" );
					}
					exeGuest( eventVip );
				} else {
					if( AppData.DEBUG_PRINT ) {
						Console.WriteLine( "guest normal" );
					}
					exeGuest( event_ );
				}
			}

			// 判定終了
			return true;
		}

		/// <summary>
		/// One guest is drawn at random from the list. If an event fires, appearNum drops by one,
		/// so a positive count runs out after that many firings.
		/// </summary>
		void exeGuest ( List<Object> events)
		{
			// ランダムで取得
			var guest = ( appli.script.GuestEvent )events[gc_.getRandInt (events.Count)];
			// 発火を試みる
			bool flag = false;
			// A guest with a positive appearNum always runs its good script and fills a random
			// number of parade slots, from getRand(6, length).
			if (0 < guest.appearNum) {
				// 必ず発火
				flag = true;
				this.exeScript (guest.goodEventScript, guest.charID, guest.charName, guest.goodRepParam);
				// パレードをランダムに発生させる
				int rPara = this.gc_.getRand(6, this.eventParadeList.Length);
				// The first rPara parade slots take the guest's charID and the rest are cleared to
				// ERR_NUM.
				for (int i = 0; i < eventParadeList.Length; ++i) {
					if (i < rPara) {
						this.eventParadeList [i] = guest.charID;
					} else {
						this.eventParadeList [i] = AppData.ERR_NUM;
					}
				}

			} else {

				// 発火するか
				if (0 <= guest.badEventScript [0] [0]) {
					// When the bad script is defined by a non-negative first command, 96 of 101
					// rolls (0 to 95) try the good event, each at 51 in 100 (0 to 50); the other 5
					// rolls run the bad script.
					int rn = this.gc_.getRandInt (101);
					if (rn <= 95) {
						if (this.gc_.getRandInt (100) <= 50) {
							flag = true;
							this.exeScript (guest.goodEventScript, guest.charID, guest.charName, guest.goodRepParam);
							// A normal good event fills fewer parade slots, from getRand(2, 4).
							int rPara = this.gc_.getRand(2, 4);
							for (int i = 0; i < eventParadeList.Length; ++i) {
								if (i < rPara) {
									this.eventParadeList [i] = guest.charID;
								} else {
									this.eventParadeList [i] = AppData.ERR_NUM;
								}
							}
						}
					} else {
						// 悪いイベント
						flag = true;
						this.exeScript (guest.badEventScript, guest.charID, guest.charName, guest.badRepParam);
					}
				} else {

					// Without a bad script, only the good event can fire, at the same 51-in-100
					// roll. A failed roll leaves appearNum unchanged.
					if (this.gc_.getRandInt (100) <= 50) {
						flag = true;
						this.exeScript (guest.goodEventScript, guest.charID, guest.charName, guest.goodRepParam);
						int rPara = this.gc_.getRand(2, 4);
						for (int i = 0; i < eventParadeList.Length; ++i) {
							if (i < rPara) {
								this.eventParadeList [i] = guest.charID;
							} else {
								this.eventParadeList [i] = AppData.ERR_NUM;
							}
						}
					}
				}
			}
			if (flag) {
				guest.appearNum -= 1;
			}
		}

		// 粉丝イベントエフェクトスクリプトをスクリプトを使用する
		public void exeScript( int [][]exeScr, int charID, string charName, string exeRepParam ) {
			// The first pass edits only a local copy of the replacement text, so every window this
			// script creates gets the same finished text.
			string repParam = string.Copy( exeRepParam );
			// ユーザー名が置換されていれば
			for( int j = 0; j < exeScr.Length; ++j ) {
				var scr3 = exeScr[ j ];
				if( scr3[ 0 ] == GuestEvent.EVENT_SCR_STR_NAME ) {
					// Each STR_NAME command puts the player name and a tab in front, so two such
					// commands add the name twice.
					repParam = ap_.player.playerName + "\t" + repParam;
				}
			}

			for( int j = 0; j < exeScr.Length; ++j ) {
				var scr3 = exeScr[ j ];
				// harvest set
				if( scr3[ 0 ] == GuestEvent.EVENT_SCR_HARVEST ) {
					// Column 0 of the harvest row gains the amount and column 1 is set to YES.
					ap_.player.harvestList[ scr3[ 1 ] ][ 0 ] += scr3[ 2 ];
					ap_.player.harvestList[ scr3[ 1 ] ][ 1 ] = AppData.YES;
				}
				// initalize info.
				if( scr3[ 0 ] == GuestEvent.EVENT_SCR_TALK ) {
					var talk = ap_.talkList[ scr3[ 1 ] ];
					// Talk, event, news and dialog windows are appended to ap_.subEvent in script
					// order.
					ap_.subEvent.Add( EventWindow.createTalkWindow( -1, charID, charName, talk.talkList, repParam ) );
				}
				// initalize event
				if( scr3[ 0 ] == GuestEvent.EVENT_SCR_EV_MSG ) {
					ap_.subEvent.Add( EventWindow.createEventWindow( -1, scr3[ 1 ], repParam ) );
				}
				// initalize parade
				if( scr3[ 0 ] == GuestEvent.EVENT_SCR_PARADE ) {
					// デモパレードをセットする
					this.paradeList = ap_.paradeList[ scr3[ 1 ] ].getCopy();
					if( this.paradeList.type != 5 ) {
						// 馬車と鉄道
						this.carNextCount_ = 0;
						this.trainNextCount_ = 0;
					} else {
						// 高級車のみ
						this.carNowCount_ = 0;
						// For type 5, for example, a TimeDayWidth of 8400 gives 8400/7 = 1200,
						// then 30000, then 10000 for the car. The train waits three times that, at
						// 30000.
						carNextCount_ = TimeDayWidth / 7 * 25 / 3;
						this.trainNowCount_ = 0;
						trainNextCount_ = this.carNextCount_ * 300 / 100;
					}
				}
				// initalize card
				if( scr3[ 0 ] == GuestEvent.EVENT_SCR_CARD ) {
					int ptn = scr3[ 1 ];
					int cardNum = scr3[ 2 ];
					ap_.player.addCard( ptn, cardNum );
				}
				// item exp
				if( scr3[ 0 ] == GuestEvent.EVENT_SCR_ITEM_EXP ) {
					ap_.player.itemList[ scr3[ 1 ] ][ scr3[ 2 ] ][ appli.obj.Item.EXP ] += scr3[ 3 ];
				}
				// money
				if( scr3[ 0 ] == GuestEvent.EVENT_SCR_MONEY ) {
					ap_.player.addMoney( scr3[ 1 ] );
				}
				// 営業ポイント
				if( scr3[ 0 ] == GuestEvent.EVENT_SCR_WORK ) {
					ap_.player.addWorkPoint( scr3[ 1 ] );
					// Work points and food are also added to the incoming money tables, alongside
					// the player totals.
					ap_.player.moneyTableAdd[ appli.obj.Player.TABLE_WORK_POINT ][ appli.obj.Player.TABLE_MONEY_IN ] += scr3[ 1 ];
				}
				// エサポイント
				if( scr3[ 0 ] == GuestEvent.EVENT_SCR_FOOD ) {
					ap_.player.addFood( scr3[ 1 ] );
					ap_.player.moneyTableAdd[ appli.obj.Player.TABLE_FOOD ][ appli.obj.Player.TABLE_MONEY_IN ] += scr3[ 1 ];
				}
				// ニュース表示...................
				if( scr3[ 0 ] == GuestEvent.EVENT_SCR_NEWS ) {
					ap_.subEvent.Add( EventWindow.createNewsWindow( -1, "", ap_.newsList[ scr3[ 1 ] ], repParam ) );
				}

				// ダイアログ............
				if( scr3[ 0 ] == GuestEvent.EVENT_SCR_DIALOG ) {
					ap_.subEvent.Add( EventWindow.createDialogWindow( -1, ap_.dialogList[ scr3[ 1 ] ], repParam ) );
				}
			}
		}




		// 研究実績解除条件満たしているのか
		private int researchOpenCheck() {
			// 解除条件を満たしている研究が存在するか
			for( int i = 0; i < ap_.researchList.Length; ++i ) {
				// Only research whose first column is still NO is tested. The first one whose
				// conditions all hold is returned without being marked.
				if( ap_.player.openResearch[ i ][ 0 ] == AppData.NO ) {
					var checkItem = ap_.researchList[ i ];
					var findFlag = new bool[ checkItem.findScript.Length ];
					// スクリプトを探索する
					for( int j = 0; j < checkItem.findScript.Length; ++j ) {
						var scr = checkItem.findScript[ j ];
						// The else-if chain gives each line one command. An unknown command leaves
						// its flag false, which blocks that research.
						if( scr[ 0 ] == Research.FIND_SCR_TITLE ) {
							// 称号
							if( ap_.player.getTitleList[ scr[ 1 ] ] != AppData.ERR_NUM ) {
								findFlag[ j ] = true;
							}
						} else if( scr[ 0 ] == Research.FIND_SCR_PANEL ) {
							// パネルの条件...........
							for( int fmi = 0; fmi < this.mapData.Length; ++fmi ) {
								for( int fmj = 0; fmj < this.mapData[ fmi ].Length; ++fmj ) {
									var chip = this.getMapChip( fmj, fmi );
									if( chip != null && chip.getEventType() == scr[ 1 ] ) {
										if( scr[ 2 ] - 1 <= chip.getLv() ) {
											findFlag[ j ] = true;
										}
									}
								}
							}
						} else if( scr[ 0 ] == Research.FIND_SCR_FISH ) {
							// 魚条件
							// この魚を釣っている
							if( scr[ 2 ] <= ap_.player.fishPictureBook[ scr[ 1 ] ][ appli.obj.Player.FISHING_NUM ] ) {
									findFlag[ j ] = true;
								}
						} else if( scr[ 0 ] == Research.FIND_SCR_HARVEST ) {
							// 採れたて
							if( scr[ 2 ] <= ap_.player.harvestList[ scr[ 1 ] ][ 2 ] ) {
								findFlag[ j ] = true;
							}
						} else if( scr[ 0 ] == Research.FIND_SCR_MONEY ) {
							// お金
							if( scr[ 1 ] <= ap_.player.getMoney() ) {
								findFlag[ j ] = true;
							}
						} else if( scr[ 0 ] == Research.FIND_SCR_RESEARCH ) {
							// 研究項目
							if( ap_.player.openResearch[ scr[ 1 ] ][1] != 0 ) {
								findFlag[ j ] = true;
							}
						}
					}

					// 解除条件チェック終了
					int print = 0;
					for( int k = 0; k < findFlag.Length; ++k ) {
						if( findFlag[ k ] == true ) {
							print++;
						}
					}
					// An empty findScript passes at once, since 0 <= 0.
					if( findFlag.Length <= print ) {
						return i;
					}
				}
			}
			return -1;
		}

		// 称号スクリプトを実効する
		private void exeTitleScript( int [][]scr ) {
			// Title commands are run in order. The windows go to ap_.subEvent and use the player
			// name as the replacement text where one is given.
			for( int i = 0; i < scr.Length; ++i ) {
				// 会話 init talk
				if( scr[ i ][ 0 ] == TitleList.SCR_TYPE_TALK ) {
					var talk = ap_.talkList[ scr[ i ][ 1 ] ];
					ap_.subEvent.Add( EventWindow.createTalkWindow( -1, talk.charID, talk.charName, talk.talkList, ap_.player.playerName ) );
				}

				// イベントメッセージ event message
				if( scr[ i ][ 0 ] == TitleList.SCR_TYPE_EV_MSG ) {
					ap_.subEvent.Add( EventWindow.createEventWindow( -1, scr[ i ][ 1 ], "" ) );
				}

				// ニュース news
				if( scr[ i ][ 0 ] == TitleList.SCR_TYPE_NEWS ) {
					ap_.subEvent.Add( EventWindow.createNewsWindow( -1, "", ap_.newsList[ scr[ i ][ 1 ] ], ap_.player.playerName ) );
				}

				// パレードparade
				if( scr[ i ][ 0 ] == TitleList.SCR_TYPE_PARADE ) {
					// 人がパレードになっている場合.........
					ap_.exeFixedEvent( AppData.EVENT_HUMAN_PARADE );

					// The fixed human-parade event runs before the new parade is copied in. Only
					// the next counters are reset.
					this.paradeList = ap_.paradeList[ scr[ i ][ 1 ] ].getCopy();
					this.carNextCount_ = 0;
					this.trainNextCount_ = 0;
				}

				// ダイアログdialog
				if( scr[ i ][ 0 ] == TitleList.SCR_TYPE_DIALOG ) {
					ap_.subEvent.Add( EventWindow.createDialogWindow( -1, ap_.dialogList[ scr[ i ][ 1 ] ], "" ) );

				}

				// エンディングending
				if( scr[ i ][ 0 ] == TitleList.SCR_TYPE_ENDING ) {
					// ハイスコアを更新する
					ap_.updatePlayPoint();
					// 釣りゲームハイスコアを計算
					var lookHighscore = ap_.getLookHighscore();
					// 現地ハイスコアを計算
					var localHighscore = ap_.getLocalHighscore();

					// エンディングを決めるスクリプトのポイント
					var endScript = scr[ i ][ 1 ];
					var talk = ap_.talkList[ endScript ];
					// Talk entry endScript is the default. The next entry, endScript + 1, is used
					// when the local high score is higher than the fishing high score.
					if( lookHighscore < localHighscore ) {
						talk = ap_.talkList[ endScript + 1 ];
					}

					ap_.subEvent.Add( EventWindow.createTalkWindow( -1, talk.charID, talk.charName, talk.talkList, "" ) );
				}

			}
		}




		//============================================//
		// ボーナススクリプトの読み出し
		//
		// num=現在までまで完了したボーナス（ホテル）
		// 
		//============================================//
		public bool readBonusScript( int num ) {
			// The one-argument form calls the two-argument overload with false as the second
			// argument.
			return readBonusScript(num, false);
		}


	}
}
