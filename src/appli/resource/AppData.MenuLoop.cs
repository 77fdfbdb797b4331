/*
 * Runs a frame-by-frame menu state machine for the game and draws it, along with shared helpers
 * for grid and screen coordinates, digit sprites, scroll bars, scripted fixed events and a stored
 * score. proMenu reads keys through gc_, moves the focus over the main and sub columns, and either
 * queues a window on ap_.subEvent or moves menuExeNum_ into a sub-state that is handled on later
 * calls. drawMenu reads the same menuExeNum_, lists and focus fields to render whatever state
 * proMenu left behind, so proMenu is expected to run before drawMenu each frame. menuClose clears
 * the lists and returns the state to MENU_WINDOW_OPEN, which also makes drawMenu draw nothing
 * until the menu is opened again. Fixed events are parsed from comma-separated strings by
 * loadEvent, and exeFixedEvent later expands them into windows and money changes.
 */
namespace appli.resource
{
    using appli.obj;
    using appli.script;
    using System;
    using System.Collections.Generic;
    using ext.util;
    using mySystem;
    using mySystem.surface;
    using mySystem.ui;
    using appli;
    using appli.surface;

    public partial class AppData
    {
        /// <summary>
        /// Advances the menu by one frame according to menuExeNum_. It returns
        /// MENU_RETURN_STATE_EXE_MENU while the main selection is active and MENU_RETURN_STATE_THIS
        /// while a sub-state stays open. Once the state reaches MENU_WINDOW_CLOSE it closes the
        /// menu and returns num, which is MENU_RETURN_STATE_CLOSE unless the map or work path
        /// replaced it. Window-opening entries return MENU_RETURN_STATE_CLOSE directly.
        /// </summary>
        public int proMenu()
        {
            // Frames since the menu opened, capped at 3 (1, 2, 3, 3, ...), and passed to drawMenu
            // as the open-animation time.
            menuOpenTime_++;
            if (3 < menuOpenTime_)
            {
                menuOpenTime_ = 3;
            }
            // The code returned when this call ends in MENU_WINDOW_CLOSE; only the map and work
            // paths change it.
            int num = MENU_RETURN_STATE_CLOSE;
            if (menuExeNum_ == MENU_WINDOW_OPEN)
            {
                // In the MENU_WINDOW_OPEN state openMenu is the only work done; the call then
                // returns MENU_RETURN_STATE_THIS unless the state became MENU_WINDOW_CLOSE.
                openMenu();
            }
            else if (menuExeNum_ == MENU_MAIN_SELECT)
            {
                // A null subMenuList means the main column has the focus; once a sub list exists,
                // every key below goes to it instead.
                if (subMenuList == null)
                {
                    gc_.setSoftLabel(string.Empty, STRTBL[STR_MODORU]);
                    if (gc_.getKeyD(MyCanvas.KEY_SOFT_2) || gc_.getKeyD(MyCanvas.KEY_LEFT))
                    {
                        // This branch returns MENU_RETURN_STATE_EXE_MENU before the close check at
                        // the end, so the menu actually closes on the next call, when no state
                        // branch matches and the close check runs.
                        menuExeNum_ = MENU_WINDOW_CLOSE;
                    }
                    if (gc_.getKeyDtoA(MyCanvas.KEY_UP))
                    {
                        // Adding Length before the modulo keeps the index non-negative: with 4
                        // entries, focus 0 moves to (0 - 1 + 4) % 4 = 3.
                        menuMainFocus_ = ((menuMainFocus_ - 1) + menuMainList.Length) % menuMainList.Length;
                    }
                    if (gc_.getKeyDtoA(MyCanvas.KEY_DOWN))
                    {
                        menuMainFocus_ = (menuMainFocus_ + 1) % menuMainList.Length;
                    }
                    if (gc_.getKeyD(MyCanvas.KEY_SELECT) || gc_.getKeyD(MyCanvas.KEY_RIGHT))
                    {
                        // The result of onSelectMenu is returned as-is and skips the close check
                        // at the end of this method.
                        return this.onSelectMenu();
                    }
                    return MENU_RETURN_STATE_EXE_MENU;
                }
                // Frames since the sub column opened. Unlike menuOpenTime_ it has no cap, and it
                // is reset to 0 on Back and in menuClose.
                this.subMenuOpenTime_++;
                // Each menuExeList entry is an int[][]: element [0][0] is compared with
                // CALL_SUB_MENU_SYSTEM, and row 1 holds one command id per sub entry, indexed by
                // subMenuFocus_.
                if (((int[][]) menuExeList[menuMainFocus_])[0][0] == CALL_SUB_MENU_SYSTEM)
                {
                    gc_.setSoftLabel(string.Empty, STRTBL[STR_MODORU]);
                }
                else
                {
                    gc_.setSoftLabel(string.Empty, STRTBL[STR_MODORU]);
                }
                if (gc_.getKeyDtoA(MyCanvas.KEY_UP))
                {
                    subMenuFocus_ = ((subMenuFocus_ - 1) + subMenuList.Length) % subMenuList.Length;
                }
                if (gc_.getKeyDtoA(MyCanvas.KEY_DOWN))
                {
                    subMenuFocus_ = (subMenuFocus_ + 1) % subMenuList.Length;
                }
                // Back clears subMenuList so that later frames return to the main column, and it
                // resets the sub focus and timer so the next sub list starts at its top row.
                if (gc_.getKeyD(MyCanvas.KEY_LEFT) || gc_.getKeyD(MyCanvas.KEY_SOFT_2))
                {
                    this.subMenuFocus_ = 0;
                    this.subMenuOpenTime_ = 0;
                    this.subMenuList = null;
                }
                // Select dispatches on the command id of the focused sub entry. Window entries
                // push a window onto ap_.subEvent, close the menu and return
                // MENU_RETURN_STATE_CLOSE straight away. The remaining entries only change
                // menuExeNum_, and the new state is handled on later calls.
                if (gc_.getKeyD(MyCanvas.KEY_SELECT))
                {
                    int[][] numArray = (int[][]) menuExeList[menuMainFocus_];
                    if (numArray[1][subMenuFocus_] == CALL_MENU_GO_MAP)
                    {
                        menuExeNum_ = MENU_GO_MAP;
                    }
                    if (numArray[1][subMenuFocus_] == CALL_MENU_ACTION_WORK)
                    {
                        // Work takes two frames: the next call in MENU_WORK_SELECT sets
                        // MENU_WINDOW_CLOSE and returns MENU_RETURN_STATE_WORK through the close
                        // check.
                        menuExeNum_ = MENU_WORK_SELECT;
                        num = MENU_RETURN_STATE_WORK;
                    }
                    if (numArray[1][subMenuFocus_] == CALL_MENU_RESEARCH)
                    {
                        // The one-shot fixed event runs before the research window is queued;
                        // ap_.checkExeEvent stays true only until that event's end count rises
                        // above 0.
                        if (ap_.checkExeEvent(EVENT_FIRST_RESEARCH_SELECT))
                        {
                            ap_.exeFixedEvent(EVENT_FIRST_RESEARCH_SELECT);
                        }
                        ap_.subEvent.Add(EventWindow.createResearchWindow(-1));
                        this.menuClose();
                        return MENU_RETURN_STATE_CLOSE;
                    }
                    if (numArray[1][subMenuFocus_] == CALL_MENU_INFO_HARVEST)
                    {
                        ap_.subEvent.Add(EventWindow.createHarvestWindow(-1));
                        this.menuClose();
                        return MENU_RETURN_STATE_CLOSE;
                    }
                    if (numArray[1][subMenuFocus_] == CALL_MENU_ACTION_TITLE)
                    {
                        ap_.subEvent.Add(EventWindow.createTitleWindow(-1));
                        this.menuClose();
                        ap_.deleteMenuNewMark(CALL_MENU_ACTION_TITLE);
                        return MENU_RETURN_STATE_CLOSE;
                    }
                    if (numArray[1][subMenuFocus_] == CALL_MENU_INFO_RANKING)
                    {
                        ap_.subEvent.Add(EventWindow.createRankingWindow(-1));
                        this.menuClose();
                        return MENU_RETURN_STATE_CLOSE;
                    }
                    if (numArray[1][subMenuFocus_] == CALL_MENU_INFO_FAN)
                    {
                        ap_.subEvent.Add(EventWindow.createFunListWindow(-1, EventWindow.FUN_LIST_MODE_LOCK, ap_.fieldMapMana.funList_, null));
                        this.menuClose();
                        return MENU_RETURN_STATE_CLOSE;
                    }
                    if (numArray[1][subMenuFocus_] == CALL_MENU_INFO_MONEY)
                    {
                        ap_.subEvent.Add(EventWindow.createMoneyTable(-1));
                        this.menuClose();
                        return MENU_RETURN_STATE_CLOSE;
                    }
                    if (numArray[1][subMenuFocus_] == CALL_MENU_FISH_CHANGE_ITEM)
                    {
                        ap_.subEvent.Add(EventWindow.createChangeItem(-1));
                        this.menuClose();
                        return MENU_RETURN_STATE_CLOSE;
                    }
                    if (numArray[1][subMenuFocus_] == CALL_MENU_FISH_HISTORY)
                    {
                        menuExeNum_ = MENU_INFO_FISHING_HISTORY;
                    }
                    // Builds a compact fishPictureBook_ that holds only species with a non-zero
                    // FISHING_NUM. Each row copies the FISHING_NUM and FISHING_MAX_SIZE slots from
                    // the player's book, and slot 2 stores the source index k, which drawMenu uses
                    // to look up ap_.defFishData.
                    if (numArray[1][subMenuFocus_] == CALL_MENU_FISH_BOOK)
                    {
                        menuExeNum_ = MENU_INFO_PICTURE_BOOK;
                        int num2 = 0;
                        for (int i = 0; i < ap_.player.fishPictureBook.Length; i++)
                        {
                            if (ap_.player.fishPictureBook[i][Player.FISHING_NUM] != 0)
                            {
                                num2++;
                            }
                        }
                        // A first pass sizes the array and a second pass fills it. For example,
                        // counts [0, 5, 0, 2] give num2 = 2, with rows for k = 1 and k = 3. With
                        // nothing caught the field is null, and the page logic and drawMenu treat
                        // null as the empty book. The page and row focus are not reset here.
                        if (0 < num2)
                        {
                            this.fishPictureBook_ = new int[num2][];
                            for (int j = 0; j < this.fishPictureBook_.Length; j++)
                            {
                                this.fishPictureBook_[j] = new int[3];
                            }
                            int index = 0;
                            for (int k = 0; k < ap_.player.fishPictureBook.Length; k++)
                            {
                                if (ap_.player.fishPictureBook[k][Player.FISHING_NUM] != 0)
                                {
                                    this.fishPictureBook_[index][Player.FISHING_NUM] = ap_.player.fishPictureBook[k][Player.FISHING_NUM];
                                    this.fishPictureBook_[index][Player.FISHING_MAX_SIZE] = ap_.player.fishPictureBook[k][Player.FISHING_MAX_SIZE];
                                    this.fishPictureBook_[index][2] = k;
                                    index++;
                                }
                            }
                        }
                        else
                        {
                            this.fishPictureBook_ = null;
                        }
                        menuExeNum_ = MENU_INFO_PICTURE_BOOK;
                    }
                    if (numArray[1][subMenuFocus_] == CALL_MENU_SYSTEM_SAVE)
                    {
                        // System entries hand control to ap_ through setSystemMenuExeNum. In
                        // MENU_SYSTEM_EXE, ap_.systemMenuPro then runs every frame until it
                        // returns true.
                        menuExeNum_ = MENU_SYSTEM_EXE;
                        ap_.setSystemMenuExeNum(SYSTEM_MENU_SAVE);
                    }
                    if (numArray[1][subMenuFocus_] == CALL_MENU_SYSTEM_SETTING)
                    {
                        menuExeNum_ = MENU_SYSTEM_EXE;
                        ap_.setSystemMenuExeNum(SYSTEM_MENU_SETTING);
                    }
                    if (numArray[1][subMenuFocus_] == CALL_MENU_SYSTEM_HELP)
                    {
                        this.menuExeNum_ = MENU_SYSTEM_EXE;
                        // Help also resets manualPage_ and manualText_ before the system menu
                        // takes over.
                        this.manualPage_ = 0;
                        this.manualText_ = null;
                        ap_.setSystemMenuExeNum(SYSTEM_MENU_HELP);
                    }
                    if (numArray[1][subMenuFocus_] == CALL_MENU_NETRANK)
                    {
                        menuExeNum_ = MENU_SYSTEM_EXE;
                        ap_.setSystemMenuExeNum(SYSTEM_MENU_NETRANK);
                    }
                    if (numArray[1][subMenuFocus_] == CALL_MENU_APPLI_END)
                    {
                        menuExeNum_ = MENU_SYSTEM_EXE;
                        ap_.setSystemMenuExeNum(SYSTEM_MENU_GAMEEND);
                    }
                    if (numArray[1][subMenuFocus_] == CALL_MENU_TITLE)
                    {
                        menuExeNum_ = MENU_SYSTEM_EXE;
                        ap_.setSystemMenuExeNum(SYSTEM_MENU_TITLE);
                    }
                }
                // Whatever was selected, a frame in the sub column ends here and never reaches the
                // close check.
                return MENU_RETURN_STATE_EXE_MENU;
            }
            else if (menuExeNum_ == MENU_INFO_FISHING_HISTORY)
            {
                // In this state a close takes effect on the same frame, because the state falls
                // through to the close check at the end.
                gc_.setSoftLabel(string.Empty, STRTBL[STR_MODORU]);
                if (gc_.getKeyD(MyCanvas.KEY_SOFT_2))
                {
                    menuExeNum_ = MENU_WINDOW_CLOSE;
                }
                // The number of history entries is recounted every frame by counting the non-null
                // slots of player.fishHistory.
                int length = 0;
                for (int i = 0; i < ap_.player.fishHistory.Length; i++)
                {
                    if (ap_.player.fishHistory[i] != null)
                    {
                        length++;
                    }
                }
                // fishHistoryFocus_ is the selected entry, and fishHistoryWorkFocus_ is the first
                // of the three visible rows; both are only moved when at least one entry exists,
                // so the modulo never divides by zero.
                if (0 < length)
                {
                    if (gc_.getKeyDtoA(MyCanvas.KEY_UP))
                    {
                        // On Up with more than two entries, the window scrolls up when the focus
                        // moves above it. Wrapping to the last entry shows the last three rows:
                        // with length 5, focus 0 becomes 4 and the window starts at 2, showing
                        // entries 2 to 4.
                        fishHistoryFocus_ = (fishHistoryFocus_ - 1 + length) % length;
                        if (2 < length)
                        {
                            if (fishHistoryFocus_ < fishHistoryWorkFocus_)
                            {
                                fishHistoryWorkFocus_--;
                            }
                            if (fishHistoryFocus_ == length - 1)
                            {
                                fishHistoryWorkFocus_ = length - 3;
                            }
                        }
                        // Reaching entry 0 by any path pins the window to the top.
                        if (fishHistoryFocus_ == 0)
                        {
                            fishHistoryWorkFocus_ = 0;
                        }
                    }
                    if (gc_.getKeyDtoA(MyCanvas.KEY_DOWN))
                    {
                        // On Down the window advances once the focus passes its last row, work +
                        // 2: with window 0 and focus moving from 2 to 3, 0 + 3 - 1 = 2 < 3, so the
                        // window becomes 1. Wrapping to 0 resets it.
                        fishHistoryFocus_ = (fishHistoryFocus_ + 1) % length;
                        if ((2 < length) && (((fishHistoryWorkFocus_ + 3) - 1) < fishHistoryFocus_))
                        {
                            fishHistoryWorkFocus_++;
                        }
                        if (fishHistoryFocus_ == 0)
                        {
                            fishHistoryWorkFocus_ = 0;
                        }
                    }
                }
            }
            else if (menuExeNum_ == MENU_INFO_PICTURE_BOOK)
            {
                gc_.setSoftLabel(string.Empty, STRTBL[STR_MODORU]);
                if (gc_.getKeyD(MyCanvas.KEY_SOFT_2))
                {
                    this.menuExeNum_ = MENU_WINDOW_CLOSE;
                }
                if (this.fishPictureBook_ != null)
                {
                    // The page count is the ceiling of Length / 6: 13 species give 2 full pages
                    // plus 1, so 3 pages.
                    int num6 = this.fishPictureBook_.Length / 6;
                    if (0 < (this.fishPictureBook_.Length - (num6 * 6)))
                    {
                        num6++;
                    }
                    if (gc_.getKeyDtoA(MyCanvas.KEY_UP))
                    {
                        // Up and Down cycle the cursor over a fixed six rows, however many entries
                        // the current page holds.
                        this.pictureBookFocus_ = ((this.pictureBookFocus_ - 1) + 6) % 6;
                    }
                    if (gc_.getKeyDtoA(MyCanvas.KEY_DOWN))
                    {
                        this.pictureBookFocus_ = (this.pictureBookFocus_ + 1) % 6;
                    }
                    // Guards the page modulo; a non-null book always has at least one entry, so
                    // this count is at least 1.
                    if (0 < num6)
                    {
                        if (gc_.getKeyDtoA(MyCanvas.KEY_LEFT))
                        {
                            this.pictureBookPageFocus_ = ((this.pictureBookPageFocus_ - 1) + num6) % num6;
                        }
                        if (gc_.getKeyDtoA(MyCanvas.KEY_RIGHT))
                        {
                            this.pictureBookPageFocus_ = (this.pictureBookPageFocus_ + 1) % num6;
                        }
                    }
                }
                else if (gc_.getKeyD(MyCanvas.KEY_SELECT))
                {
                    this.menuExeNum_ = MENU_WINDOW_CLOSE;
                }
            }
            else if (menuExeNum_ == MENU_GO_MAP)
            {
                // Map takes one extra frame: this call sets MENU_WINDOW_CLOSE and returns
                // MENU_RETURN_STATE_MAP through the close check below.
                num = MENU_RETURN_STATE_MAP;
                menuExeNum_ = MENU_WINDOW_CLOSE;
            }
            else if (menuExeNum_ == MENU_SYSTEM_EXE)
            {
                // systemMenuPro returning true ends the system sub-state and closes the whole menu
                // on this frame.
                if (ap_.systemMenuPro())
                {
                    menuExeNum_ = MENU_WINDOW_CLOSE;
                }
            }
            else if (menuExeNum_ == MENU_WORK_SELECT)
            {
                menuExeNum_ = MENU_WINDOW_CLOSE;
                num = MENU_RETURN_STATE_WORK;
            }
            // Every state that set MENU_WINDOW_CLOSE, on this call or on an earlier one, ends here
            // with menuClose and the pending return code.
            if (menuExeNum_ == MENU_WINDOW_CLOSE)
            {
                this.menuClose();
                return num;
            }
            return MENU_RETURN_STATE_THIS;
        }

        /// <summary>
        /// Resets the menu for the next opening. Nulling the lists makes drawMenu return at once,
        /// and MENU_WINDOW_OPEN makes the next proMenu call run openMenu. menuMainFocus_ and
        /// subMenuFocus_ are left unchanged.
        /// </summary>
        public void menuClose()
        {
            menuExeList = null;
            menuMainList = null;
            subMenuList = null;
            subMenuOpenTime_ = 0;
            menuOpenTime_ = 0;
            menuExeNum_ = MENU_WINDOW_OPEN;
        }

        /// <summary>
        /// Only drops the sub list; unlike Back in proMenu, it leaves subMenuFocus_ and
        /// subMenuOpenTime_ as they are.
        /// </summary>
        public void closeSubMenu()
        {
            this.subMenuList = null;
        }

        public bool subMenuIsOpen()
        {
            return (null != this.subMenuList);
        }

        public void drawMenu(Graphics g)
        {
            this.drawMenu(g, 0, 0);
        }

        /// <summary>
        /// Draws whatever state proMenu left in menuExeNum_, shifted by the given offsets. It draws
        /// nothing while either list is null, which includes every frame after menuClose.
        /// </summary>
        public void drawMenu(Graphics g, int drawOffx, int drawOffy)
        {
            if ((menuExeList == null) || (menuMainList == null))
            {
                return;
            }
            // The player object is created once on first draw and set to the throw-wait animation.
            if (drawChar == null)
            {
                drawChar = new appli.objectBase.ObjectBase(appli.objectBase.ObjectBase.OBJ_TYPE_PLAYER_CHAR);
                drawChar.drawInfo.animeState = PLAYER_ANIME_ID_THROW_WAIT;
            }
            if (menuExeNum_ == MENU_MAIN_SELECT)
            {
                // The last argument tells the main column whether it holds the focus, which is
                // true when no sub list is open.
                this.drawMenu(g, this.menuMainList, 2 + drawOffx, 23 + drawOffy, this.menuMainFocus_, this.menuOpenTime_, null == this.subMenuList);
                if (subMenuList != null)
                {
                    // The sub column starts level with the focused main entry, at 32 px per row,
                    // and is shifted up by any overflow past the computed bottom limit. For
                    // example, y = 151 with 4 rows gives a bottom of 279; with a limit of 250, y
                    // becomes 122.
                    int y = 23 + menuMainFocus_ * 32 + drawOffy;
                    appli.surface.GameView gameView = appli.surface.GameView.getInstance();
                    //2019.4.7 5.0菜单同系统命令重合问题
                    int bottom = gameView.getGameHeight() - gameView.getSideSoftHeight() - 18 - 15 - 50;
                    int menuBottom = y + subMenuList.Length * 32;
                    if (menuBottom > bottom) y -= menuBottom - bottom;
                    this.drawSubMenu(g, this.subMenuList, 72 + drawOffx, y, this.subMenuFocus_, this.subMenuOpenTime_, this.menuOpenTime_);
                }
            }
            if ((menuExeNum_ == MENU_INFO_FISHING_HISTORY) || (menuExeNum_ == MENU_INFO_PICTURE_BOOK))
            {
                int x = 0xdd;
                int y = 0xab;
                if (menuExeNum_ == MENU_INFO_FISHING_HISTORY)
                {
                    x = 0xdd;
                    y = 0xab;
                    // drawWindow returns the content origin. setOffsetPos makes later coordinates
                    // relative to that origin until it is reset to 0, 0 after drawing.
                    int[] numArray = drawWindow(g, WINDOW_TYPE_INFO_ADD_SCROLLBAR, STRTBL[STR_TURI_RIREKI], x, y, 1);
                    int num3 = 0;
                    for (int j = 0; j < ap_.player.fishHistory.Length; j++)
                    {
                        if (ap_.player.fishHistory[j] != null)
                        {
                            num3++;
                        }
                    }
                    gc_.setOffsetPos(numArray[0], numArray[1]);
                    // num5 is the cursor's row inside the three-row window, equal to focus minus
                    // window start when that is 0 to 2: window 2 with focus 4 gives row 2.
                    int num5 = this.fishHistoryFocus_;
                    if (this.fishHistoryWorkFocus_ == this.fishHistoryFocus_)
                    {
                        num5 = 0;
                    }
                    if ((this.fishHistoryWorkFocus_ + 1) == this.fishHistoryFocus_)
                    {
                        num5 = 1;
                    }
                    if ((this.fishHistoryWorkFocus_ + 2) == this.fishHistoryFocus_)
                    {
                        num5 = 2;
                    }
                    // The scroll value is the window start, the maximum is the entry count and the
                    // visible size is 3. With two entries or fewer, the maximum becomes 0 and the
                    // size 1. Through the short overload this call registers a touch area instead
                    // of drawing.
                    int largeChange = this.fishHistoryWorkFocus_;
                    int maximum = num3;
                    if (largeChange < 0)
                    {
                        largeChange = 0;
                    }
                    int a = 3;
                    if ((maximum - 2) <= 0)
                    {
                        largeChange = 0;
                        maximum = 0;
                        a = 1;
                    }
                    drawVerticalScroll(g, (0xe0 + numArray[0]) - 20 + 7 + 2 - 2, (0x38 + numArray[1]) + 2 + 10 + 2, 5, 0x6c, largeChange, maximum, a);
                    int num9 = -2;
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                    gc_.drawAnchorString(g, STRTBL[STR_SAIKIN_TUTTA], 0, 0x24, x, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                    if (num3 <= 0)
                    {
                        gc_.drawAnchorString(g, STRTBL[STR_NANIMO_TUTTENAI], 0, 0, x, y, MyCanvas.ANCHOR_CENTER);
                    }
                    else
                    {
                        gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
                        gc_.fillRect(g, 0x11 + num9, 0x31 + (num5 * 0x20), 0xbc, 0x20);
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                        // row counts the rows actually drawn, separately from k, so a null slot
                        // leaves no gap; at most three entries are drawn, starting from the window
                        // start.
                        int row = 0;
                        for (int k = 0; k < 3; k++)
                        {
                            int index = this.fishHistoryWorkFocus_ + k;
                            if (((index < ap_.player.fishHistory.Length) && (ap_.player.fishHistory[index] != null)))
                            {
                                // The icon source x is sizeCategory * 16, picking one 16 x 16 cell
                                // from the common fish icon image.
                                gc_.drawImage(g, ap_.getCommonImg(COMMON_IMG_FISH_ICON), 0x15 + num9, 0x39 + (row * 0x20), ap_.player.fishHistory[index].sizeCategory * 0x10, 0, 0x10, 0x10);
                                gc_.drawString(g, ap_.player.fishHistory[index].name, 40 + num9, 0x3e + (row * 0x20));
                                gc_.drawAnchorString(g, ap_.player.fishHistory[index].fishState[Fish.STATE_SIZE] + "cm", 40 + num9, 0x4d + (row * 0x20), 0x43, 0, MyCanvas.ANCHOR_RIGHT);
                                gc_.drawString(", +30".LF(), g, MapChip2.getFishingAreaNameArray()[(int) ap_.player.fishHistory[index].fishState[Fish.STATE_LIVING_AREA]], 0x70 + num9, 0x3e + (row * 0x20));
                                gc_.drawAnchorString(g, YEN(ap_.player.fishHistory[index].fishState[Fish.STATE_PRICE]), 0x71 + num9, 0x4c + (row * 0x20), 0x58, 0, MyCanvas.ANCHOR_RIGHT);
                                // The touch id packs the history index into the low bits under the
                                // TOUCH_TYPE_GUM_INDEX flag.
                                GameView.addTouch(g, 11, (0x11 + num9) + MyCanvas.drawOffsetPos_x, 0x31 + (row * 0x20) + MyCanvas.drawOffsetPos_y, 0xbc, 0x20, TOUCH_TYPE_GUM_INDEX | index);
                                row++;
                            }
                        }
                    }
                    gc_.setOffsetPos(0, 0);
                }
                else if (menuExeNum_ == MENU_INFO_PICTURE_BOOK)
                {
                    x = 0xdd;
                    y = 0xab;
                    int num10 = 0;
                    string str = string.Empty;
                    if (menuExeNum_ == MENU_INFO_PICTURE_BOOK)
                    {
                        str = STRTBL[STR_ZUKAN].LT();
                        if (fishPictureBook_ != null)
                        {
                            // num10 is the last page index, (Length - 1) / 6: 13 species give 2,
                            // so the title reads "1/3" and so on. The page counter and the arrows
                            // appear only when there is more than one page.
                            num10 = (fishPictureBook_.Length - 1) / 6;
                            if (0 < num10)
                            {
                                str = str + "  " + (pictureBookPageFocus_ + 1) + '/' + (num10 + 1);
                            }
                        }
                    }
                    int[] offsetPosition = drawWindow(g, WINDOW_TYPE_INFO, str, x, y, 1);
                    gc_.setOffsetPos(offsetPosition[0], offsetPosition[1]);
                    if (0 != num10)
                    {
                        smallLRMoveArrow(g, ARROW_TYPE_M, MOVE_LR_ARROW_LR, 20, 6, x - 40,true);
                    }
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                    if (menuExeNum_ == MENU_INFO_PICTURE_BOOK)
                    {
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_GRAY);
                        gc_.drawString(g, STRTBL[STR_SAKANA_NAMAE], 0x23, 0x24);
                        gc_.drawString(g, STRTBL[STR_TURI_SU], 0x65, 0x24);
                        gc_.drawString(g, STRTBL[STR_SAIDAI_SIZE], 0x9e, 0x24);
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                        if (null == fishPictureBook_)
                        {
                            gc_.drawAnchorString(g, STRTBL[STR_NANIMO_TUTTENAI], 0, 0, x, y, MyCanvas.ANCHOR_CENTER);
                        }
                        else
                        {
                            gc_.drawAnchorString(g, "全<0>种".LT(fishPictureBook_.Length), 0x8f, 0xa6, 0x3d, 0, MyCanvas.ANCHOR_RIGHT);
                            gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
                            // The cursor row is 16 px high. The loop covers the six slots of the
                            // current page and skips indices past the end, so page 3 of 13 species
                            // draws only k = 12.
                            gc_.fillRect(g, 0x11, 0x31 + (pictureBookFocus_ * 0x10), 0xbc, 0x10);
                            gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                            int num12 = 0;
                            for (int k = this.pictureBookPageFocus_ * 6; k < ((this.pictureBookPageFocus_ * 6) + 6); k++)
                            {
                                if (k < this.fishPictureBook_.Length)
                                {
                                    // Slot 2 of each row is the species index into
                                    // ap_.defFishData, used for the icon and the name.
                                    gc_.drawImage(g, ap_.getCommonImg(COMMON_IMG_FISH_ICON), 0x11, 0x31 + (num12 * 0x10), ap_.defFishData[this.fishPictureBook_[k][2]].sizeCategory * 0x10, 0, 0x10, 0x10);
                                    gc_.drawString(g, ap_.defFishData[this.fishPictureBook_[k][2]].name, 0x24, (0x3c + (num12 * 0x10)) + 1 + 1);
                                    gc_.drawAnchorString(", +25".LF(), g, "<0>次".LT(this.fishPictureBook_[k][Player.FISHING_NUM]), 0x56, 0x3d + (num12 * 0x10) + 1, 0x26, 0, MyCanvas.ANCHOR_RIGHT);
                                    gc_.drawAnchorString(g, this.fishPictureBook_[k][Player.FISHING_MAX_SIZE] + STRTBL[STR_CM], 0x91, 0x3d + (num12 * 0x10) + 1, 0x3b, 0, MyCanvas.ANCHOR_RIGHT);
                                    // Here the touch id packs num12, the row on the current page,
                                    // rather than the book index k.
                                    GameView.addTouch(g, 10, 0x11 + MyCanvas.drawOffsetPos_x, 0x31 + (num12 * 0x10) + MyCanvas.drawOffsetPos_y, 0xbc, 0x10, TOUCH_TYPE_GUM_INDEX | num12);
                                    num12++;
                                }
                            }
                        }
                    }
                }
                gc_.setOffsetPos(0, 0);
            }
            else if (menuExeNum_ == MENU_SYSTEM_EXE)
            {
                ap_.drawSystemMenu(g);
            }
        }

        public void stringAreaFillRect(Graphics g, int strDrawType, string str, int x, int y)
        {
            // Same as the full overload with a zero extra rectangle, which only the
            // STR_DRAW_TYPE_ANOTHER_RECT mode reads.
            this.stringAreaFillRect(g, strDrawType, str, x, y, 0, 0, 0, 0);
        }

        /// <summary>
        /// Draws the string, its background box, or both, according to strDrawType, using the str_
        /// and rect_ colour fields; STR_DRAW_TYPE_NONE draws nothing. y is the text baseline: the
        /// RECT box runs from fontHgt + 1 above y to 3 below it and is 2 px wider on each side. The
        /// box is always filled before the text, so the text stays on top.
        /// </summary>
        public void stringAreaFillRect(Graphics g, int strDrawType, string str, int x, int y, int re_x, int re_y, int re_w, int re_h)
        {
            if (STR_DRAW_TYPE_NONE != strDrawType)
            {
                int pXSize = gc_.getFont().stringWidth(str);
                int fontHgt = gc_.getFont().getHeight();
                if (STR_DRAW_TYPE_STR == strDrawType)
                {
                    gc_.setColor(g, this.str_r, this.str_g, this.str_b);
                    gc_.drawString(g, str, x, y);
                }
                if (STR_DRAW_TYPE_RECT == strDrawType)
                {
                    gc_.setColor(g, this.rect_r, this.rect_g, this.rect_b);
                    gc_.fillRect(g, x - 2, (y - fontHgt) - 1, pXSize + 4, fontHgt + 4);
                }
                if (STR_DRAW_TYPE_ALL == strDrawType)
                {
                    gc_.setColor(g, this.rect_r, this.rect_g, this.rect_b);
                    // The ALL box is 1 px shorter at the top and at the bottom than the RECT box.
                    gc_.fillRect(g, x - 2, ((y - fontHgt) - 1) + 1, pXSize + 4, (fontHgt + 4) - 2);
                    gc_.setColor(g, this.str_r, this.str_g, this.str_b);
                    gc_.drawString(g, str, x, y);
                }
                if (STR_DRAW_TYPE_ANOTHER_RECT == strDrawType)
                {
                    gc_.setColor(g, this.rect_r, this.rect_g, this.rect_b);
                    // In this mode the box comes entirely from the caller's offsets, measured from
                    // x and from fontHgt above y.
                    gc_.fillRect(g, x + re_x, (re_y + y) - fontHgt, re_w, re_h);
                    gc_.setColor(g, this.str_r, this.str_g, this.str_b);
                    gc_.drawString(g, str, x, y);
                }
            }
        }

        /// <summary>
        /// Grid to screen: x = (xi - yi) * STEP_X and y = (xi + yi) * STEP_Y, so the cell (2, 1)
        /// maps to (STEP_X, 3 * STEP_Y).
        /// </summary>
        public int getIsometricX(int xi, int yi)
        {
            return (xi * MapChip2.STEP_X) - (yi * MapChip2.STEP_X);
        }

        public int getIsometricY(int xi, int yi)
        {
            return (yi * MapChip2.STEP_Y) + (xi * MapChip2.STEP_Y);
        }

        /// <summary>
        /// Returns the shared getIsometricView_tmp buffer, which the next call overwrites; callers
        /// that keep the result must copy it.
        /// </summary>
        public int[] getIsometric(int xi, int yi)
        {
            this.getIsometricView_tmp[0] = this.getIsometricX(xi, yi);
            this.getIsometricView_tmp[1] = this.getIsometricY(xi, yi);
            return this.getIsometricView_tmp;
        }

        /// <summary>
        /// Screen to cell. Adding y * STEP_X / STEP_Y to x isolates the cell's x part, and
        /// subtracting the scaled x from y isolates its y part. Both are shifted by 100 steps first
        /// so the numerator stays positive for moderately negative inputs, which makes the division
        /// round down; the shift is then removed and the result halved. The result is a shared
        /// buffer that the next call overwrites.
        /// </summary>
        public int[] getCellLocation(int x, int y)
        {
            this.getCellLocation_tmp[0] = ((x + ((y * MapChip2.STEP_X) / appli.script.MapChip2.STEP_Y)) - appli.script.MapChip2.STEP_X) + (appli.script.MapChip2.STEP_X * 100);
            this.getCellLocation_tmp[1] = ((y - ((x * appli.script.MapChip2.STEP_Y) / MapChip2.STEP_X)) + MapChip2.STEP_Y) + (MapChip2.STEP_Y * 100);
            this.getCellLocation_tmp[0] = ((this.getCellLocation_tmp[0] / appli.script.MapChip2.STEP_X) - 100) / 2;
            this.getCellLocation_tmp[1] = ((this.getCellLocation_tmp[1] / appli.script.MapChip2.STEP_Y) - 100) / 2;
            return this.getCellLocation_tmp;
        }

        /// <summary>
        /// Static form of the same formula that writes into result, or into a new two-element array
        /// when result is null, so callers can avoid the shared buffer.
        /// </summary>
        public static int[] getCellLocation(int x, int y, int[] result)
        {
            if (result == null)
            {
                result = new int[2];
            }
            result[0] = ((x + ((y * MapChip2.STEP_X) / MapChip2.STEP_Y)) - MapChip2.STEP_X) + (MapChip2.STEP_X * 100);
            result[1] = ((y - ((x * MapChip2.STEP_Y) / MapChip2.STEP_X)) + MapChip2.STEP_Y) + (MapChip2.STEP_Y * 100);
            result[0] = ((result[0] / MapChip2.STEP_X) - 100) / 2;
            result[1] = ((result[1] / MapChip2.STEP_Y) - 100) / 2;
            return result;
        }

        public int transormTopViewX(int isoX, int isoY)
        {
            // Top-view x is isoX + 2 * isoY, and top-view y is isoY - isoX / 2 with integer
            // division truncating toward zero: (3, 4) gives (11, 3).
            return (isoX + (isoY * 2));
        }

        public int transormTopViewY(int isoX, int isoY)
        {
            return (isoY - (isoX / 2));
        }

        /// <summary>
        /// Fills and returns the shared transormTopView_tmp buffer, which the next call overwrites.
        /// </summary>
        public int[] transormTopView(int isoX, int isoY)
        {
            this.transormTopView_tmp[0] = this.transormTopViewX(isoX, isoY);
            this.transormTopView_tmp[1] = this.transormTopViewY(isoX, isoY);
            return this.transormTopView_tmp;
        }

        /// <summary>
        /// Draws value with sprites from img, taking each digit from u + (c - '0') * w at row v.
        /// num is the width of value.Length cells of w plus padding, with no padding after the last
        /// cell: "123" with w 8 and padding 1 gives 26. Centre anchoring then shifts x left by 13.
        /// num is also the return value.
        /// </summary>
        public static int drawNumImage(Graphics g, Image img, string value, int x, int y, int u, int v, int w, int h, int padding, int anchor)
        {
            int num = (value.Length * (w + padding)) - padding;
            if ((anchor & ANCHOR_CENTER) != 0)
            {
                x -= num / 2;
            }
            else if ((anchor & ANCHOR_RIGHT) != 0)
            {
                x -= num;
            }
            if ((anchor & ANCHOR_MIDDLE) != 0)
            {
                y -= h / 2;
            }
            else if ((anchor & ANCHOR_BOTTOM) != 0)
            {
                y -= h;
            }
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                // The symbols use their own source rectangles and advance differently from digits:
                // '+' and '/' advance one pixel less, ',' does not advance, and '.' advances 5 +
                // padding. num therefore matches the drawn width only for strings of digits and
                // spaces.
                if (c == '+')
                {
                    gc_.drawImage(g, img, ((x + 7) - 1) - w + 1 - 1, y + 2, 0x7f, 10, 7, 7);
                    x += (w + padding) - 1;
                }
                else if (c == '/')
                {
                    gc_.drawImage(g, img, ((x + 7) - 1) - w + 1, y, 110, 0x47, 6, 9);
                    x += (w + padding) - 1;
                }
                else if (c == ',')
                {
                    gc_.drawImage(g, img, ((x + 7) - 1) - w, (y + 7) - 1, 0x59, 0x52, 3, 4);
                }
                else if (c == '.')
                {
                    gc_.drawImage(g, img, ((x + 7) - 1) - w + 2, (y + 7) - 1, 0xba, 0x72, 3, 3);
                    x += 5 + padding;
                }
                else
                {
                    // A space draws nothing but still takes a full cell.
                    if (c != ' ')
                    {
                        gc_.drawImage(g, img, x, y, ((c - '0') * w) + u, v, w, h);
                    }
                    x += w + padding;
                }
            }
            return num;
        }

        public static void drawVerticalScroll(Graphics g, int x, int y, int w, int h, int value, int maximum, int largeChange)
        {
            // Defaults to registering a touch area rather than drawing.
            drawVerticalScroll(g, x, y, w, h, value, maximum, largeChange, true);
        }

        /// <summary>
        /// With touch true, this only registers a TOUCH_TYPE_SCROLL_VALUE touch area carrying
        /// maximum, largeChange and TOUCH_TYPE_GUM_INDEX. value reaches only the drawing path
        /// through GameView.
        /// </summary>
        public static void drawVerticalScroll(Graphics g, int x, int y, int w, int h, int value, int maximum, int largeChange, bool touch)
        {
            if (touch)
            {
                GameView.addTouch(g, 12, x, y, w, h, TOUCH_TYPE_SCROLL_VALUE, TouchOption.create(new int[] { maximum, largeChange, TOUCH_TYPE_GUM_INDEX }));
            }
            else
            {
                GameView.getInstance().drawVerticalScroll(g, x, y, w, h, value, maximum, largeChange, false, 0);
            }
        }

        /// <summary>
        /// Each string becomes one fixed event, and every end counter starts at 0, so each event
        /// counts as not yet run in checkExeEvent.
        /// </summary>
        public void loadEvent(string[] data)
        {
            fixedEvent = new int[data.Length][][];
            endFixedEventCount = new int[fixedEvent.Length];
            for (int i = 0; i < data.Length; i++)
            {
                endFixedEventCount[i] = 0;
                fixedEvent[i] = this._load(data[i]);
            }
        }

        /// <summary>
        /// The format is a count N followed by N pairs of numbers: "2,1,5,3,7" gives [[1, 5], [3,
        /// 7]], and exeFixedEvent later reads each pair through SCR_COMMAND and SCR_PARAM. A
        /// non-numeric field makes int.Parse throw, and too few fields make the array index throw.
        /// </summary>
        private int[][] _load(string s)
        {
            int[][] numArray = null;
            string[] strArray = MyCanvas.split(s, ",");
            int num = 0;
            numArray = new int[int.Parse(strArray[num++])][];
            for (int i = 0; i < numArray.Length; i++)
            {
                numArray[i] = new int[2];
                numArray[i][0] = int.Parse(strArray[num++]);
                numArray[i][1] = int.Parse(strArray[num++]);
            }
            return numArray;
        }

        /// <summary>
        /// Returns true until the event has been run once. An index past the end returns false,
        /// while a negative index reaches the array and throws.
        /// </summary>
        public bool checkExeEvent(int num)
        {
            if (num >= endFixedEventCount.Length)
            {
                return false;
            }
            bool flag = true;
            if (0 < this.endFixedEventCount[num])
            {
                flag = false;
            }
            return flag;
        }

        public void exeFixedEvent(int index)
        {
            // Queues the event's windows on ap_.subEvent.
            exeFixedEvent(ap_.subEvent, index, true);
        }

        public void exeFixedEvent(List<object> v, int index)
        {
            exeFixedEvent(v, index, true);
        }

        /// <summary>
        /// Appends the event to ap_.fixedEventStock and raises its end count, so checkExeEvent is
        /// false from then on. It then expands the first stocked entry, which is not necessarily
        /// the one just added, and removes it. Commands run in order: talk, dialog, news and
        /// message add windows to v in that same order, while money is credited to the player at
        /// once.
        /// </summary>
        public void exeFixedEvent(List<object> v, int index, bool flag)
        {
            if (index < endFixedEventCount.Length)
            {
                ap_.fixedEventStock.Add(ap_.fixedEvent[index]);
                ap_.endFixedEventCount[index]++;
                if (0 < ap_.fixedEventStock.Count)
                {
                    int[][] t = (int[][])ap_.fixedEventStock[0];
                    // Every window built here receives the player's name followed by a tab.
                    string text = ap_.player.playerName + "\t";
                    for (int inside = 0; inside < t.Length; inside++)
                    {
                        if (t[inside][SCR_COMMAND] == EVENT_TYPE_TALK)
                        {
                            // The talk parameter indexes ap_.talkList, which supplies the
                            // character id, name and lines for the window.
                            TalkData tkdata = ap_.talkList[t[inside][SCR_PARAM]];
                            v.Add(EventWindow.createTalkWindow(-1, tkdata.charID, tkdata.charName, tkdata.talkList, text));
                        }
                        if (t[inside][SCR_COMMAND] == EVENT_TYPE_MONEY)
                        {
                            ap_.player.addMoney(t[inside][SCR_PARAM]);
                        }
                        if (t[inside][SCR_COMMAND] == EVENT_TYPE_STR_PARAM)
                        {
                        }
                        if (t[inside][SCR_COMMAND] == EVENT_TYPE_DIALOG)
                        {
                            v.Add(EventWindow.createDialogWindow(-1, ap_.dialogList[t[inside][SCR_PARAM]], text));
                        }
                        if (t[inside][SCR_COMMAND] == EVENT_TYPE_NEWS)
                        {
                            v.Add(EventWindow.createNewsWindow(-1, string.Empty, ap_.newsList[t[inside][SCR_PARAM]], text));
                        }
                        if (t[inside][SCR_COMMAND] == EVENT_TYPE_MESSAGE)
                        {
                            v.Add(EventWindow.createEventWindow(-1, t[inside][SCR_PARAM], text));
                        }
                    }
                    // Removes the processed first entry by reference, leaving any later stocked
                    // entries for following calls.
                    ap_.fixedEventStock.Remove(t);
                }
            }
        }

        public long getNetHighscore()
        {
            // The high word is shifted left 32 bits, and the low word is cast to uint so a
            // negative value is not sign-extended across the high bits. HI = 1 and LO = -1 give
            // 8589934591; without the cast, the OR would give -1.
            return (((long) systemSettingInfo_[SYSTEM_NET_HIGHSCORE_HI]) << 0x20) | (uint) systemSettingInfo_[SYSTEM_NET_HIGHSCORE_LO];
        }
    }
}
