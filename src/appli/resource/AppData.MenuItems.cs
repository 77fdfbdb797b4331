/*
 * Menu handling for the game: it draws the settings screen and registers its touch areas, runs the
 * help, net-ranking, quit, return-to-title and open-site flows, keeps the "new" marks, and builds
 * and opens the main menu. Each menuX method moves the step counter inProExeNum_ forward and
 * returns true once it reaches IN_PROCESS_END. The matching drawMenuX draws only while that
 * counter is at its running step, so the update has to run before the draw in a frame. The new
 * marks live as bits in save_.ints[SAVEI_MENU_NEW_FLAG], where menu id n is bit 1 << n, and a
 * parent's bit follows its children through MENU_LIST.
 */
using System;
using System.Collections.Generic;

using mySystem;
using mySystem.ui;
using mySystem.lib.graphics;
using mySystem.lib;
using mySystem.util;

using mySystem.surface;
using appli.surface;

using bririlin.unity.ui;

using ext;
using ext.util;
using appli.script;

namespace appli.resource
{
	public partial class AppData
	{
		/// <summary>
		/// ゲーム設定画面描画
		/// </summary>
		void drawSystemSetteng(Graphics g){
			// Only the scene-select step draws; at any other step this method draws nothing.
			if(inProExeNum_ == GAME_SETTING_SCENE_SELECT){
				string[] WINDOW_TITLE = MyCanvas.split(STRTBL[STR_SETTING_TITLE], ",");
				string[] STR_LEFT =  MyCanvas.split(STRTBL[STR_SETTEING_GAMESPEED], ",");
				string[] STR_RIGHT = MyCanvas.split(STRTBL[STR_SETTEING_VOLUME], ",");
				int window_width;
				// drawWindow returns the window's top-left as [x, y]. The assignment inside the
				// call keeps the width of 210, and window_end_x later uses it as the right-hand x
				// of the value column.
				int[] window_topleft = drawWindow(
					g, 
					WINDOW_TYPE_NORMAL, 
					STRTBL[STR_SETTEI], 
					window_width = 210, 
					0x93, 
					2,
					(string[])null);
				// Item text starts 13 px right of and 35 px (10 + 0x19) below the window's
				// top-left corner.
				int str_pos_x = window_topleft[0] + 10 + 3;
				int str_pos_y = window_topleft[1] + 10 + 0x19;
				int str_pos_x2 = str_pos_x + 65;
				int window_end_x = window_width;
				// The vertical offset works out to str_pos_y - 42, since (str_pos_y + 65) - 107
				// leaves 42 taken off.
				gc_.setOffsetPos(MyCanvas.drawOffsetPos_x, (str_pos_y + 65) - (107));
				for(int idx = 0; idx < CONFIG_NAMES.Length; idx++){
					// The highlight width in Japanese is 36 px, or 54 px for the BGM and SE rows,
					// plus 2 px of padding. Other languages use a fixed 0x38 (56) px.
					int descWindow_shrink_value_of_CONFIG_IDX = 36;
					if(idx == CONFIG_BGM || idx == CONFIG_SE){
						descWindow_shrink_value_of_CONFIG_IDX = 36 + 18;
					}
					if(select_ == idx){
						g.setColor(159, 189, 255);
						if(Language.japanese()){
							g.fillRect(str_pos_x - 1, str_pos_y - 1, descWindow_shrink_value_of_CONFIG_IDX + 2, 14f);
						}else{
							g.fillRect(str_pos_x - 1, str_pos_y - 1, 0x38, 14f);
						}
					}
					// Touch rectangles start 6 px above the text line and are 24 px tall, which
					// matches the 24 px row step at the end of the loop.
					int clickAreaOffsetY = 6;
					int strOffsetX = 0x1e;
					int str_click_x = str_pos_x + strOffsetX;
					// 項目行全体のタッチ領域
					appli.surface.GameView.addTouch(
						g,
						6,
						-(0x78),
						str_pos_y - clickAreaOffsetY,
						(120) + (str_click_x),
						24,
						TOUCH_TYPE_GUM_INDEX | idx
					);
					g.setColor(30, 30, 30);
					g.drawString(CONFIG_NAMES[idx], str_pos_x, str_pos_y);
					// The current value is read through the item's touch id, with 0 as the
					// default. For reversed items, (value + 1) % 2 swaps 0 and 1 so the displayed
					// choice lines up with the stored value.
					int value = getTouchValue(CONFIG_VALUES[idx], 0);
					if(CONFIG_VALUE_REVERSE[idx]){
						value = (value + 1) % 2;
					}

					// The BGM and SE rows show a number right-aligned 12 px left of the value
					// column. They register a left box, a right box and a drag slider that holds
					// the item's touch id. Every other row draws its named choices instead.
					if(idx == CONFIG_BGM || idx == CONFIG_SE){

						g.setColor(Graphics.getColorOfRGB(0x1e, 0x1e, 0x1e));
						g.drawString(value, str_pos_x2 - 12, str_pos_y, Graphics.ANCHOR_RIGHT);
						// 左BOX(音楽・サウンド選択部位で左に移動する領域)
						appli.surface.GameView.addTouch(
							g,
							21,
							str_click_x,
							str_pos_y - clickAreaOffsetY,
							str_pos_x2 + 20 - str_click_x,
							24,
							TOUCH_TYPE_GUM_INDEX | idx,
							TouchOption.create().extendValues(
								0x10000 | GameView.KEYID_LEFT)
						);
						// 右BOX(音楽・サウンド選択部位で右に移動する領域)
						appli.surface.GameView.addTouch(
							g,
							20,
							window_end_x - 20,
							str_pos_y - clickAreaOffsetY,
							240,
							24,
							TOUCH_TYPE_GUM_INDEX | idx,
							TouchOption.create().extendValues(
								0x10000 | GameView.KEYID_RIGHT)
						);
						// サウンドスライダー
						appli.surface.GameView.addTouch(
							g,
							19,
							str_pos_x2 + 0x19,
							str_pos_y - clickAreaOffsetY,
							window_end_x - str_pos_x2 - 50,
							24,
							CONFIG_VALUES[idx],
							TouchOption.drag(
								g.getOriginX() + str_pos_x2 + 0x19,
								g.getOriginY(),
								window_end_x - str_pos_x2 - 50,
								0,
								6,
								0)
								.flag(TouchOption.FLAG_MAX_PRIORITY)
								.extendValues(TOUCH_TYPE_GUM_INDEX | idx)
						);
					}else{
						// getEvenlyDivisionArea splits the span from str_pos_x2 to window_end_x
						// into at least two cells (clampMin), and area[0] and area[1] are the left
						// and right edges of this choice's cell.
						int choiceCount = CONFIG_VALUE_NAMES[idx].Length;
						for(int choice = 0; choice < choiceCount; choice++){
							int[] area = getEvenlyDivisionArea(str_pos_x2, window_end_x, 2, choice, clampMin(choiceCount, 2));
							if(value == choice){
								// The selection box is centred on the cell. For a cell from 100 to
								// 160 with width 48, the middle is 130, the left edge is 130 - 26
								// - 1 = 103, and the drawn width is 54. With three choices the box
								// narrows to 24.
								int selectWidth = 48;
								if(choiceCount == 3){
									selectWidth = 24;
								}
								g.setColor(159, 189, 255);
								g.fillRect(area[0] + (area[1] - area[0]) / 2 - (selectWidth + 4) / 2 - 1, str_pos_y - 1, selectWidth + 4 + 2, 14f);
							}
							g.setColor(30, 30, 30);
							// エンディング未読の間は「普通」以外を選べない
							if(idx == CONFIG_SPEED && choice == 0 && systemSettingInfo_[SYSTEM_ENDING_ALREADY] == 0){
								g.setColor(128, 128, 128);
							}
							g.drawString(CONFIG_VALUE_NAMES[idx][choice], area[0] + (area[1] - area[0]) / 2, str_pos_y, Graphics.ANCHOR_CENTER);
							// The greyed choice is still drawn, but continue skips its touch
							// registration, so it can't be tapped.
							if(idx == CONFIG_SPEED && choice == 0 && systemSettingInfo_[SYSTEM_ENDING_ALREADY] == 0){
								continue;
							}
							// The reversal is applied again so that a tapped choice stores the
							// same 0/1 value that was read and flipped above.
							int touchValue = choice;
							if(CONFIG_VALUE_REVERSE[idx]){
								touchValue = (touchValue + 1) % 2;
							}
							// The first choice's area reaches left to str_click_x, the last one
							// extends 240 px right, and the middle ones cover their cell plus 2 px
							// on each side, so the whole row responds to taps.
							if(choice == 0){
								appli.surface.GameView.addTouch(
									g, 6, str_click_x, str_pos_y - clickAreaOffsetY, area[1] + 2 - str_click_x, 24,
									tv(CONFIG_VALUES[idx], touchValue),
									TouchOption.create().extendValues(TOUCH_TYPE_GUM_INDEX | idx));
							}else if(choice == choiceCount - 1){
								appli.surface.GameView.addTouch(
									g, 6, area[0] - 2, str_pos_y - clickAreaOffsetY, 240, 24,
									tv(CONFIG_VALUES[idx], touchValue),
									TouchOption.create().extendValues(TOUCH_TYPE_GUM_INDEX | idx));
							}else{
								appli.surface.GameView.addTouch(
									g, 6, area[0] - 2, str_pos_y - clickAreaOffsetY, area[1] - area[0] + 4, 24,
									tv(CONFIG_VALUES[idx], touchValue),
									TouchOption.create().extendValues(TOUCH_TYPE_GUM_INDEX | idx));
							}
						}
						// 左右の矢印
						g.drawImage(ap_.getCommonImg(COMMON_IMG_COMMON), str_pos_x2 - 7 - loopCounter_ % 20 / 5, str_pos_y + 2, 128f, 50f, 4f, 8f);
						// loopCounter_ % 20 / 5 steps through 0 to 3, so the arrows bob outward by
						// up to 3 px every 20 frames. The left arrow moves left and the right
						// arrow moves right, each cut as a 4x8 region from the common image.
						g.drawImage(ap_.getCommonImg(COMMON_IMG_COMMON), window_end_x + loopCounter_ % 20 / 5, str_pos_y + 2, 124f, 50f, 4f, 8f);
					}
					str_pos_y += 24;
				}
				// The explanation lines are drawn relative to the window's top-left, 123 px down,
				// with 18 px between lines.
				gc_.setOffsetPos(window_topleft[0], window_topleft[1]);
				int expl_pos_y = (120) + 3;
				// Speed focus shows the speed explanation, plus a red second line only while the
				// ending is unseen. Any other focus shows the volume explanation, with its second
				// line only when ext.util.Lib.jp() holds.
				if(inProFocus_ == SETTING_SPEED){
					gc_.drawString(g, STRTBL[STR_SETTING_GAMESPEED_EXPL1], 18, expl_pos_y);
					g.setColor(Graphics.getColorOfRGB(200, 0, 0));
					if(systemSettingInfo_[appli.resource.AppData.SYSTEM_ENDING_ALREADY] == 0){
						gc_.drawString(g, STRTBL[STR_SETTING_GAMESPEED_EXPL2], 18, expl_pos_y + 18);
					}
				}else{
					gc_.drawString(g, STRTBL[STR_SETTING_VOL_EXPL1], 18, expl_pos_y);
					if(ext.util.Lib.jp()){
						gc_.drawString(g, STRTBL[STR_SETTING_VOL_EXPL2], 18, expl_pos_y + 18);
					}
				}
				// The offset is reset so that later drawing is not shifted.
				gc_.setOffsetPos(0, 0);
			}
		}


		/// <summary>
		/// メニュー　ゲーム遊び方
		/// </summary>
		/// <returns><c>true</c>, if system help was menud, <c>false</c> otherwise.</returns>
		bool menuSystemHelp(){
			// The page from before input is kept so a page change can be detected below.
			int pageNum = manualPage_;
			if(gc_.getKeyDtoA(MyCanvas.KEY_LEFT)){
				// Paging wraps around: left from page 0 goes to the last page, and right from the
				// last page goes back to 0.
				manualPage_ = (manualPage_ - 1 + manualList.Length) % manualList.Length;
			}
			if(gc_.getKeyDtoA(MyCanvas.KEY_RIGHT) || gc_.getKeyD(MyCanvas.KEY_SELECT)){
				manualPage_ = (manualPage_ + 1) % manualList.Length;
			}
			// The layout is rebuilt only on first entry or after a page change. Tabs in the page
			// text become line breaks, and the box is 0x9f by 0x7c (159x124) in Japanese, or
			// 199x124 otherwise.
			if(manualText_ == null || pageNum != manualPage_){
				string text = manualList[manualPage_].Replace('\t', '\n');
				manualText_ = new TextLayout();
				manualText_.setSize(Language.japanese() ? 0x9f : 199, 0x7c);
				manualText_.setFontSize(Language.japanese() ? 0xc : 10);
				manualText_.setColor(Graphics.getColorOfRGB(0x1e, 0x1e, 0x1e));
				manualText_.setLineSpace(Language.japanese() ? 6 : 8);
				manualText_.setText(text);
				manualText_.flush();
			}
			// Only at step 0 does the second soft key end the help menu by returning true.
			if(inProExeNum_ == 0){
				gc_.setSoftLabel(string.Empty, STRTBL[STR_MODORU]);
				if(gc_.getKeyD(MyCanvas.KEY_SOFT_2)){
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// メニュー遊び方描画
		/// </summary>
		/// <param name="g">graphic</param>
		void drawMenuHelp(Graphics g){
			if(inProExeNum_ == 0){ 
				// The title shows the page as 1-based "n/total".
				int[] manualWindowPos = drawWindow(
					g, 
					ext.util.Lib.LT(STRTBL[STR_ASOBIKATA]) + " " + (manualPage_ + 1) + "/" + manualList.Length,
					(Language.japanese() ? 0xb4 : 0xdc), 
					(180)
				); 
				smallLRMoveArrow(
					g, 
					ARROW_TYPE_M, 
					MOVE_LR_ARROW_LR, (60), manualWindowPos[1] + 6, 120, true);
				gc_.setOffsetPos(manualWindowPos[0], manualWindowPos[1]);
				gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
				// The last page shows an about screen with animation instead of manual text.
				if(manualPage_ == manualList.Length - 1){
					// The x offset goes back to 0, so the centred strings at x = 120 and the
					// sprite at x = 100 are placed from the screen's left edge.
					gc_.setOffsetPos(0, manualWindowPos[1]); 
					g.setColor(Graphics.getColorOfRGB(0, 0, 0));
					MySprite[][] anime = null;
					int idx = 0;
					// Animation 1 shows each cell of fishManAnime[5] for 5 frames over 6 loops,
					// then animation 2 shows fishManAnime[6] at 2 frames a cell. With 4 cells in
					// [5], frames 0 to 119 play animation 1 and frame 120 starts animation 2 at
					// cell 0.
					if(aboutFrame_ < fishManAnime[5].Length * 6 * 5){
						// アニメ１
						anime = fishManAnime[5];
						idx = (aboutFrame_ / 5) % anime.Length;
					}else{
						// アニメ２
						anime = fishManAnime[6];
						idx = ((aboutFrame_ - fishManAnime[5].Length * 6 * 5) / 2) % anime.Length;
					}
					Image[] imgs = ap_.getCommonImg();
					for(int i=0; i<anime[idx].Length; i++){
						gc_.drawImage(g, imgs[anime[idx][i].imageID], anime[idx][i], 100, 90);
					}
					// aboutFrame_ wraps over the length of both animations together, so the
					// sequence repeats from animation 1.
					aboutFrame_ = (aboutFrame_ + 1) % (fishManAnime[5].Length * 5 * 6 + fishManAnime[6].Length * 2 * 6);
					gc_.drawStringAnchor(g, STRTBL[STR_ABOUT1], 120, (0x32), Graphics.ANCHOR_CENTER);
					gc_.drawStringAnchor(
						g, 
						STRTBL[STR_ABOUT2], 
						120,
						(0x8c), // 140
						Graphics.ANCHOR_CENTER
					);
					gc_.drawStringAnchor(
						g, 
						STRTBL[STR_ABOUT3], 
						120,
						(0x9e), // 158
						Graphics.ANCHOR_CENTER
					);
				}else{
					// The manual text is placed 13 px right and 40 px down, with the current draw
					// offset added.
					manualText_.draw(
						g, 
				                 (13 + MyCanvas.drawOffsetPos_x), 
				                 (40 + MyCanvas.drawOffsetPos_y)
					);
				}
				gc_.setOffsetPos(0, 0);
				appli.surface.GameView.addTouch(
						2, 
						TouchOption.create(TouchOption.FLAG_MIN_PRIORITY)
				);
			}
		}


		/// <summary>
		/// ネットランキングメニューを開いてる時
		/// </summary>
		/// <returns><c>true</c>, 終了 <c>false</c> otherwise.</returns>
		bool menuNetRank(){
			// A fresh ranking session is created and initialised at the init step.
			if(inProExeNum_ == IN_PROCESS_INIT){
				netRank_ = new NetRank.RankSample();
				netRank_.init();
			}
			if(inProExeNum_ == NET_RANK_PRO_RUN){
				// The ranking runs only while there is no error, and it ends the menu when update
				// returns true. After an error, select or the second soft key clears it so
				// updating resumes on the next frame.
				if(netRank_.errState == NetRank.RankSample.ERR_STATE_NONE){
					if(netRank_.update()){
						inProExeNum_ = IN_PROCESS_END;
					}
				}else{
					if(gc_.getKeyD(MyCanvas.KEY_SELECT) || gc_.getKeyD(MyCanvas.KEY_SOFT_2)){
						netRank_.errState = NetRank.RankSample.ERR_STATE_NONE; // エラーリセット
					}
				}
			}
			if(inProExeNum_ == IN_PROCESS_END){
				// The session reference is dropped when the menu ends.
				netRank_ = null;
				return true;
			}
			return false;
		}


		/// <summary>
		/// This draws only at the run step. When the session has an error, an OK dialog is shown
		/// over the ranking.
		/// </summary>
		void drawMenuNetRank(Graphics g){
			if(inProExeNum_ == NET_RANK_PRO_RUN){
				netRank_.draw(g);	
				if(netRank_.errState != NetRank.RankSample.ERR_STATE_NONE){
					string[] errorText = MyCanvas.split(NetRank.getHttpErrorText(), "\n");
					if(netRank_.errState == NetRank.RankSample.ERR_STATE_SCORE_ZERO){
						errorText = new string[]{
							STRTBL[STR_TOUROKU_DEKINAI]
						};
					}
					EventWindow.drawDialog(
						g, 
						STRTBL[STR_TOUROKU_DEKINAI], 
						EventWindow.DIALOG_TYPE_OK, 
						0);
				}
			}
		}

		/// <summary>
		/// ゲーム終了
		/// </summary>
		/// <returns><c>true</c>, 一度退場させます <c>false</c> otherwise.</returns>
		bool menuGameEnd(){
			// The focus starts on NO, so the default answer is not to quit.
			if(inProExeNum_ == IN_PROCESS_INIT){
				inProFocus_ = NO;
			}else if(inProExeNum_ == GAME_END_PRO_RUN){
				gc_.setSoftLabel("","");
				if(gc_.getKeyD(MyCanvas.KEY_LEFT) || gc_.getKeyD(MyCanvas.KEY_RIGHT)){
					if(inProFocus_ == YES){
						inProFocus_ = NO;
					}else{
						inProFocus_ = YES;
					}
				}
				// YES only sets the terminate flag and leaves the step running. NO ends the menu
				// with true.
				if(gc_.getKeyD(MyCanvas.KEY_SELECT)){
					if(inProFocus_ == YES){
						gc_.setAppliTerminateFlag(true);
					}
					if(inProFocus_ == NO){
						inProExeNum_ = IN_PROCESS_END;
					}
				}
			}
			if(inProExeNum_ == IN_PROCESS_END){
				return true;
			}
			return false;
		}


		void drawMenuGameEnd(Graphics g){
			if(inProExeNum_ == GAME_END_PRO_RUN){
				EventWindow.drawDialog(
					g, 
					STRTBL[STR_SHURYOU_SHIMASU], 
					EventWindow.DIALOG_TYPE_YES_NO,
					inProFocus_);
			}
		}

		/// <summary>
		/// MENU タイトルに戻る
		/// </summary>
		/// <returns><c>true</c>, 一度退場させます <c>false</c> otherwise.</returns>
		bool menuTitle(){
			// As in the quit menu, NO is the default focus. YES switches the current form to the
			// title form, and NO ends the menu.
			if(inProExeNum_ == IN_PROCESS_INIT){
				inProFocus_ = NO;
			}else if(inProExeNum_ == TITLE_PRO_RUN){
				gc_.setSoftLabel("","");
				if(gc_.getKeyD(MyCanvas.KEY_LEFT) || gc_.getKeyD(MyCanvas.KEY_RIGHT)){
					if(inProFocus_ == YES){
						inProFocus_ = NO;
					}else{
						inProFocus_ = YES;
					}
				}
				if(gc_.getKeyD(MyCanvas.KEY_SELECT)){
					if(inProFocus_ == YES){
						form.FormManager.getInstance().changeCurrentForm(ap_.frmTitle_);
					}
					if(inProFocus_ == NO){
						inProExeNum_ = IN_PROCESS_END;
					}
				}
			}
			if(inProExeNum_ == IN_PROCESS_END){
				return true;
			}
			return false;
		}


		void drawMenuTitle(Graphics g){
			// The yes/no dialog highlights the current inProFocus_.
			if(inProExeNum_ == TITLE_PRO_RUN){
				EventWindow.drawDialog(
					g, 
					ext.util.Lib.LT("不保存游戏\n直接返回标题画面吗？"),
					EventWindow.DIALOG_TYPE_YES_NO,
					inProFocus_);
			}
		}


		/// <summary>
		/// サイトを開く
		/// </summary>
		/// <returns><c>true</c>, 一度退場させます <c>false</c> otherwise.</returns>
		bool menuGoSite(){
			// Here the focus defaults to YES.
			if(inProExeNum_ == IN_PROCESS_INIT){
				inProFocus_ = YES;
			}
			if(inProExeNum_ == GO_SITE_SLECT){
				gc_.setSoftLabel("","");
				if(gc_.getKeyDtoA(MyCanvas.KEY_LEFT) || gc_.getKeyDtoA(MyCanvas.KEY_RIGHT)){
					if(inProFocus_ == YES){
						inProFocus_ = NO;
					}else{
						inProFocus_ = YES;
					}
				}
				// Select opens the browser with NetRank.siteURL only on YES, but it ends the menu
				// whichever answer is focused.
				if(gc_.getKeyD(MyCanvas.KEY_SELECT)){
					if(inProFocus_ == YES){
						IApplication app = IApplication.getCurrentApp();
						app.launch(IApplication.LAUNCH_BROWSER, new string[]{NetRank.siteURL});
						
					}
					inProExeNum_ = IN_PROCESS_END;
				}
			}
			if(inProExeNum_ == IN_PROCESS_END){
				return true;
			}
			return false;
		}


		/// <summary>
		/// The open-site flow has nothing of its own to draw.
		/// </summary>
		void drawMenuGoSite(Graphics g){
		}

		/// <summary>
		/// メニュー状態
		/// </summary>
		/// <value>The state.</value>
		public int menuState{
			// This exposes menuExeNum_, the menu state that openMenu sets to MENU_MAIN_SELECT.
			get{
				return menuExeNum_;
			}
			set{
				menuExeNum_ = value;
			}
		}

		/// <summary>
		/// チェク表示
		/// </summary>
		/// <returns><c>true</c>, if menu new flag was checked, <c>false</c> otherwise.</returns>
		public bool checkMenuNewFlag(int menu){
			// Menu id 3 checks bit 8 (1 << 3).
			int col = 1 << menu;
			return (save_.ints[SAVEI_MENU_NEW_FLAG] & col) != 0;
		}


		/// <summary>
		/// 選択周り
		/// </summary>
		/// <returns>The menu.</returns>
		/// <param name="menu">Menu.</param>
		int searchMenu(int menu){
			// MENU_LIST[i][0][0] is a parent id and MENU_LIST[i][1] holds its child ids. The
			// search returns the index of the first parent listing the menu, or -1 when no parent
			// lists it.
			for(int i=0; i<MENU_LIST.Length; i++){
				if(MENU_LIST[i].Length < 2){ // 子メニューが無い
					continue;
				}
				foreach(int num in MENU_LIST[i][1]){
					if(num == menu){
						return i;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// メニュー新規表示追加
		/// </summary>
		public void addMenuNewMark(int menu){
			// Marking a child also marks its parent, so the parent shows a mark while any child is
			// new.
			setMenuNewFlag(menu, true);
			int attachMenu = searchMenu(menu);
			if(attachMenu == -1){
				return;
			}
			setMenuNewFlag(MENU_LIST[attachMenu][0][0], true);
		}

		/// <summary>
		/// メニュー新規表示削除
		/// </summary>
		public void deleteMenuNewMark(int menu){
			// A menu whose bit is already clear returns at once and leaves the parent untouched.
			if(!checkMenuNewFlag(menu)){
				return;
			}
			setMenuNewFlag(menu, false);
			int detachMneu = searchMenu(menu);
			if(detachMneu == -1){
				return;
			}
			// The parent's mark is cleared only when none of its children is still flagged.
			bool allOff = true;
			foreach(int num in MENU_LIST[detachMneu][1]){ // 子メニューが全て既読なら親メニューのニューマークを消す
				if(checkMenuNewFlag(num)){
					allOff = false;
					break;
				}
			}
			if(allOff){
				int parentNum = MENU_LIST[detachMneu][0][0];
				setMenuNewFlag(parentNum, false);
			}
		}

		/// <summary>
		/// SetMenuNewFlag
		/// </summary>
		/// <param name="menu"></param>
		/// <param name="show">If set to <c>true</c> show.</param>
		void setMenuNewFlag(int menu, bool show){
			// Menu ids must be in the range 0 to 31. A C# int shift uses only the low 5 bits of
			// the count, so id 32 would alias bit 0.
			int col = 1 << menu;
			if(show){
				save_.ints[SAVEI_MENU_NEW_FLAG] |= col;
			}else{
				save_.ints[SAVEI_MENU_NEW_FLAG] &= ~col;
			}
		}




		/// <summary>
		/// 実行できるメニューを取り出す
		/// </summary>
		/// <returns>The menu exe list.</returns>
		public List<object> createMenuExeList(){
			// The card entry always comes first and the system entry always last. The action slot
			// holds menuAction when any harvestList entry has [1] == YES, and menuAction2
			// otherwise.
			List<object> menu = new List<object>();
			menu.Add(menuCard); // 使う
			bool harvest = false;
			for(int i=0; i<player.harvestList.Length; i++){
				if(player.harvestList[i][1] == YES){
					harvest = true;
					break;
				}
			}
			if(harvest){
				menu.Add(menuAction);
			}else{
				menu.Add(menuAction2);
			}
			// The map is scanned only while the flag is NO. The first chip that is a fishing area
			// with unLockState UNLOCK_STATE_OFF sets it to YES in the player's state, so the scan
			// stops for later calls.
			if(player.stateList[appli.obj.Player.STATE_OPEN_FISHING_AREA] == NO){ 
				MapChip2[][] chips = fieldMapMana.mapData;
				bool found = false;
				foreach(MapChip2[] mss in chips){
					foreach(MapChip2 m in mss){
						if(m.unLockState == MapChip2.UNLOCK_STATE_OFF && m.defType == MapChip2.DEF_TYPE_FISHING_AREA){
							player.stateList[appli.obj.Player.STATE_OPEN_FISHING_AREA] = YES;
							found = true;
							break;
						}
					}
					if(found){
						break;
					}
				}
			}
			if(player.stateList[appli.obj.Player.STATE_OPEN_FISHING_AREA] == YES){
				menu.Add(menuFish);
			}
			bool titleOpen = false;
			// The info slot holds menuInfo when any title is open, and menuInfo2 otherwise.
			for(int i=0; i<player.openTitle.Length; i++){
				if(player.openTitle[i] == YES){
					titleOpen = true;
					break;
				}
			}
			if(titleOpen){
				menu.Add(menuInfo);
			}else{
				menu.Add(menuInfo2);
			}
			menu.Add(menuFieldSystem);
			return menu;
		}

		/// <summary>
		/// メニューを開く
		/// </summary>
		public void openMenu(){
			// openMenu refreshes item power through the player, then builds one main label for
			// each menuExeList entry from menuStrlist, using the entry's [0][0] id. It clears any
			// sub-menu and enters main selection.
			subMenuOpenTime_ = 0;
			ap_.player.reflectionItemPow();
			menuMainList = new string[menuExeList.Count];
			for(int i=0; i<menuMainList.Length; i++){
				int[][] menu = (int[][])menuExeList[i];
				menuMainList[i] = string.Copy(menuStrlist[menu[0][0]]);
			}
			subMenuList = null;
			menuExeNum_ = MENU_MAIN_SELECT;
		}


		/// <summary>
		/// メニュー選択中
		/// </summary>
		/// <returns>The select menu.</returns>
		public int onSelectMenu(){
			// The focused entry is cast to int[][], and the sub focus goes back to the first item.
			int[][] menu = (int[][])(menuExeList[menuMainFocus_]);
			subMenuFocus_ = 0;
			// サブメニューを設定
			if(menu[0][0] == CALL_SUB_MENU_FISH
					|| menu[0][0] == CALL_SUB_MENU_INFO
					|| menu[0][0] == CALL_SUB_MENU_SYSTEM
					|| menu[0][0] == CALL_SUB_MENU_ACTION){
				// For the four sub-menu ids, the labels come from the child ids in menu[1].
				subMenuList = new string[menu[1].Length];
				for(int i=0; i<subMenuList.Length; i++){
					subMenuList[i] = string.Copy(menuStrlist[menu[1][i]]);
				}
			}else{
				// Card use runs the first-card event when checkExeEvent allows it, queues the
				// use-card window and closes the menu.
				if(menu[0][0] == CALL_MENU_USE_CRAD){
					if(ap_.checkExeEvent(EVENT_FIRST_CARD)){
						ap_.exeFixedEvent(EVENT_FIRST_CARD);
					}
					ap_.subEvent.Add(EventWindow.createUseCardWindow(FieldMapManager.PRO_USE_CARD_MODE));
					menuClose();
					return MENU_RETURN_STATE_CLOSE;
				}
				// Choosing the map only changes menuExeNum_. It then falls through, clears the
				// sub-menu and returns MENU_RETURN_STATE_THIS.
				if(menu[0][0] == CALL_MENU_GO_MAP){
					menuExeNum_ = MENU_GO_MAP;
				}
				// Opening the title window closes the menu and clears that item's new mark.
				if(menu[0][0] == CALL_MENU_ACTION_TITLE){
					ap_.subEvent.Add(EventWindow.createTitleWindow(-1));
					menuClose();
					ap_.deleteMenuNewMark(CALL_MENU_ACTION_TITLE);
					return MENU_RETURN_STATE_CLOSE;
				}
				subMenuList = null;
			}
			return MENU_RETURN_STATE_THIS;
		}

	}

}
