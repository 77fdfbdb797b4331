/*
 * Shows a single page of 29 test rows, each a label plus an optional live value. The cursor picks
 * a row, and select changes player, map or save data, plays a sound, or runs news, talk, event and
 * guest-event content. getText rebuilds the row texts on every update and draw, so values such as
 * money stay current. update walks the same rows in the same order with a running counter, so a
 * row's position in getText must match its branch position in update. Windows opened from the menu
 * are queued in apdat_.subEvent, and while that list is non-empty update and draw serve only its
 * front window. Touch input shares the selection and scroll position through getTouchValue and
 * setTouchValue.
 */
namespace form
{
    using appli.obj;
    using appli.resource;
    using appli.script;
    using mySystem.ui;
    using mySystem.surface;
    using System;
    using System.Collections.Generic;

    internal class DebugForm : MyFormBase
    {
        /// <summary>
        /// Index of the only page in getText's outer array; state_ is set to it in the constructor
        /// and never changed in this class, so texts[state_] always reads page 0.
        /// </summary>
        private static readonly int STATE_MAIN = 0;
        private int state_;
        /// <summary>
        /// Row index of the cursor, kept in 0 to row count minus 1 by update's wrap-around; touch
        /// input can also write it through the 0x00020000 touch type.
        /// </summary>
        private int select_;
        /// <summary>
        /// Index of the first visible row; draw shows rows scrollValue_ to scrollValue_ + VIEW_MAX
        /// - 1, and the scroll bar touch type writes it directly.
        /// </summary>
        private int scrollValue_;
        /// <summary>
        /// Frame counter advanced at the end of each update that reaches the bottom; draw uses it
        /// only to make the cursor arrow bob.
        /// </summary>
        private int frame_;
        /// <summary>
        /// Number of rows drawn at once and the page size update uses when deciding to scroll.
        /// </summary>
        private static readonly int VIEW_MAX = 12;
        /// <summary>
        /// bgmIndex_ through guestEventIndex_ are picker indices changed with left and right on
        /// their rows; getText shows them in column 1 and select acts on them.
        /// </summary>
        private int bgmIndex_;
        private int seIndex_;
        private int newsIndex_;
        private int talkIndex_;
        private int eventIndex_;
        private int guestEventIndex_;
        /// <summary>
        /// Number of coming frames on which update returns before reading input; set to 1 when an
        /// event window closes, so the following frame does no menu input handling.
        /// </summary>
        private int skip_;


        public DebugForm() : base(AppData.FORMID_DEBUG)
        {
            this.state_ = STATE_MAIN;
            this.select_ = 0;
            this.scrollValue_ = 0;
            this.frame_ = 0;
        }

        /// <summary>
        /// Builds the menu texts as [page][row][column]: column 0 is the label drawn at x 20 and
        /// column 1 a current value drawn at x 130, empty when the row has none. The BGM and SE
        /// rows index AppData.SOUND_FILENAMES with bgmIndex_ and seIndex_ directly, so those
        /// indices must stay inside the first and second sound lists, which update's wrap-around
        /// keeps them in.
        /// </summary>
        private String[][][] getText()
        {
            String[][][] datas = new String[][][] {
                new String[][]
                    {
                        new String[] {"全部鱼解锁",String.Empty},
                        new String[]{"钓具全解锁",String.Empty},
                        new String[]{"粉丝增加200人",String.Empty},
                        new String[]{"追加10,000日元",String.Empty + apdat_.player.getMoney() + "金"},
                        new String[]{"鱼饵増加",String.Empty + apdat_.player.getFoodsNum()},
                        new String[]{"全部研究解锁",String.Empty},
                        new String[]{"全部称号取得",String.Empty},
                        new String[]{"访问活动全部出现",String.Empty},
                        new String[]{"全部服务解锁",String.Empty},
                        new String[]{"全部工程解锁",String.Empty},
                        new String[]{"全部巡演解锁",String.Empty},
                        new String[]{"资金-1000",String.Empty + apdat_.player.getMoney() + "金"},
                        new String[]{"全部面板解锁",String.Empty},
                        new String[]{"地图开放","←"+apdat_.mapOpenNum+"→"},
                        new String[]{"道路LvUP（等级上升）",String.Empty},
                        new String[]{"车站LvUP",String.Empty},
                        new String[]{"工程材料增加",String.Empty},
                        new String[]{"全部面板参数+20",String.Empty},
                        new String[]{"全部卡牌+5",String.Empty},
                        new String[]{"猩猩",String.Empty},
                        new String[]{"全部名物 + 10",String.Empty},
                        new String[]{"继承测试",String.Empty},
                        new String[]{"各上限値最大化",String.Empty},
                        new String[]{"BGM","← "+AppData.SOUND_FILENAMES[0][bgmIndex_]+" →"},
                        new String[]{"SE","← "+AppData.SOUND_FILENAMES[1][seIndex_]+" →"},
                        new String[]{"新闻","← "+newsIndex_+" →"},
                        new String[]{"对话","← "+talkIndex_+" →"},
                        new String[]{"事件\b","← "+eventIndex_+" →"},
                        new String[]{"来访事件","← "+guestEventIndex_+" →"}
                    },
            };
            return datas;
        }

        public override bool init()
        {

            base.init();
            // Assigns no label to the first soft key and the back label to the second; update pops
            // the form when the back label is pressed, and the same pair is restored whenever an
            // event window closes.
            this.setSoftLabel(AppData.softLabels_[AppData.SOFT_NONE], AppData.softLabels_[AppData.SOFT_MODORU]);
            return true;

        }

        public override bool update()
        {

            base.update();
            // While any event window is queued, only the front one is processed and the menu reads
            // no input this frame.
            if (apdat_.subEvent.Count > 0)
            {
                EventWindow ew = (EventWindow)apdat_.subEvent[0];
                int ret = ew.process();
                // Any of the three finishing results removes the window; other results keep it
                // running on the next frame.
                if (ret == EventWindow.RETURN_STATE_END || ret == EventWindow.RETURN_STATE_DIALOG_YES || ret == EventWindow.RETURN_STATE_DIALOG_NO)
                {
                    apdat_.subEvent.Remove(ew);
                    skip_ = 1;
                    this.setSoftLabel(AppData.softLabels_[AppData.SOFT_NONE], AppData.softLabels_[AppData.SOFT_MODORU]);
                }
                return true;
            }
            // Uses up the frame skipped after a window closed before input is handled again.
            if (skip_ > 0)
            {
                skip_--;
                return true;
            }
            String[][][] texts = getText();
            // maxSelect is the row count of the page, 29 here, and drives both wrap-around and
            // scrolling.
            int maxSelect = texts[state_].Length;
            if (canvas_.checkKeyRepeat(MyCanvas.KEY_DOWN))
            {
                // Down wraps from the last row to 0. With 29 rows: from row 11 with scroll 0, 12
                // >= 0 + 12 so scroll becomes 1; from row 28, select becomes 0 and scroll resets
                // to 0.
                select_ = (select_ + 1) % maxSelect;
                if (select_ >= scrollValue_ + VIEW_MAX)
                {
                    scrollValue_++;
                }
                else if (select_ <= 0)
                {
                    scrollValue_ = 0;
                }
            }
            else if (canvas_.checkKeyRepeat(MyCanvas.KEY_UP))
            {
                // Up wraps from 0 to the last row and jumps to the last page: with 29 rows scroll
                // becomes 29 - 12 = 17, showing rows 17 to 28. Moving above the first visible row
                // scrolls back by one, clamped at 0.
                select_ = (select_ - 1 + maxSelect) % maxSelect;
                if (select_ < scrollValue_)
                {
                    scrollValue_--;
                    if (scrollValue_ < 0)
                    {
                        scrollValue_ = 0;
                    }
                }
                else if (select_ == maxSelect - 1)
                {
                    scrollValue_ = maxSelect - VIEW_MAX;
                }
            }
            // Each branch compares select_ with cnt and then increments it, so branch n handles
            // row n of getText and at most one branch runs per frame; adding a row needs a
            // matching branch at the same position.
            int cnt = 0;
            if (select_ == cnt++)
            {
                if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    // Adds 5 to the first two counters of every fish entry. Branches that push a
                    // dialog return push's result, so the back-key check and frame count below are
                    // skipped on that frame.
                    for (int i = 0; i < apdat_.player.fishPictureBook.Length; i++)
                    {
                        apdat_.player.fishPictureBook[i][0] += 5;
                        apdat_.player.fishPictureBook[i][1] += 5;
                    }
                    return (this.push(SubForm.makeDialog("全ての魚が+5されました")));
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    // Walks every item in every group, adding 20 to Item.EXP and setting Item.HAVE
                    // to yes, then marks the item-change menu entry as new.
                    for (int i = 0; i < apdat_.player.itemList.Length; i++)
                    {
                        for (int j = 0; j < apdat_.player.itemList[i].Length; j++)
                        {
                            apdat_.player.itemList[i][j][Item.EXP] += 20;
                            apdat_.player.itemList[i][j][Item.HAVE] = AppData.YES;
                        }
                    }
                    apdat_.addMenuNewMark(AppData.CALL_MENU_FISH_CHANGE_ITEM);
                    return (this.push(SubForm.makeDialog("全ての釣り具が解禁され、すでに所持している釣り具に対して経験値が+20されました")));
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    // Adds 200 to both counters of every fan entry and clamps each at 999: 850
                    // becomes 1050, then 999.
                    for (int i = 0; i < apdat_.fieldMapMana.funList_.Length; i++)
                    {
                        apdat_.fieldMapMana.funList_[i][0] += 200;
                        apdat_.fieldMapMana.funList_[i][1] += 200;
                        if (999 < apdat_.fieldMapMana.funList_[i][0])
                        {
                            apdat_.fieldMapMana.funList_[i][0] = 999;
                        }
                        if (999 < apdat_.fieldMapMana.funList_[i][1])
                        {
                            apdat_.fieldMapMana.funList_[i][1] = 999;
                        }
                    }
                    return (this.push(SubForm.makeDialog("ファン層が200人追加されました")));
                }
            }
            else if (select_ == cnt++)
            {
                // The money, food, work-point and money-subtraction rows use checkKeyRepeat, the
                // same check as cursor movement, and open no dialog; the money and food rows show
                // the new totals in column 1 on the next draw.
                if (canvas_.checkKeyRepeat(MyCanvas.KEY_SELECT))
                {
                    apdat_.player.addMoney(10000);
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyRepeat(MyCanvas.KEY_SELECT))
                {
                    apdat_.player.addFood(10);
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    // Sets the first field of every research entry to yes and zeroes its other
                    // three fields, then marks the research menu entry as new.
                    for (int i = 0; i < apdat_.player.openResearch.Length; i++)
                    {
                        apdat_.player.openResearch[i][0] = AppData.YES;
                        apdat_.player.openResearch[i][1] = 0;
                        apdat_.player.openResearch[i][2] = 0;
                        apdat_.player.openResearch[i][3] = 0;
                    }
                    apdat_.addMenuNewMark(AppData.CALL_MENU_RESEARCH);
                    return (this.push(SubForm.makeDialog("研究が全解禁されました")));
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    // index ends equal to the title count, so the focus lands on the last title;
                    // openTitle is indexed by the same loop and must be at least as long as
                    // getTitleList, and an empty list leaves the focus at -1.
                    int index = 0;
                    for (int i = 0; i < apdat_.player.getTitleList.Length; i++)
                    {

                        apdat_.player.openTitle[i] = AppData.YES;
                        apdat_.player.getTitleList[i] = AppData.YES;
                        index++;

                    }
                    apdat_.player.getTitleFocus = index - 1;
                    return (this.push(SubForm.makeDialog("称号を全部取得しました")));
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    // Runs the good script and then the bad script of every guest event, in list
                    // order, with no dialog afterwards.
                    for (int i = 0; i < apdat_.guestEvent.Length; i++)
                    {
                        GuestEvent ge = apdat_.guestEvent[i];
                        apdat_.fieldMapMana.exeScript(ge.goodEventScript, ge.charID, ge.charName, ge.goodRepParam);
                        apdat_.fieldMapMana.exeScript(ge.badEventScript, ge.charID, ge.charName, ge.badRepParam);
                    }
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    for (int i = 0; i < apdat_.player.openService.Length; i++)
                    {
                        apdat_.player.openService[i] = AppData.YES;
                    }
                    return (this.push(SubForm.makeDialog("全サービスが解禁されました")));
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    // Fills openWorkType with each slot's own index rather than a yes flag.
                    for (int i = 0; i < apdat_.player.openWorkType.Length; i++)
                    {
                        apdat_.player.openWorkType[i] = i;
                    }
                    apdat_.addMenuNewMark(AppData.CALL_MENU_ACTION_WORK);
                    return (this.push(SubForm.makeDialog("全工事が解禁されました")));
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    for (int i = 0; i < apdat_.player.openTourList.Length; i++)
                    {
                        apdat_.player.openTourList[i] = AppData.YES;
                    }
                    return (this.push(SubForm.makeDialog("全ツアーが解禁されました")));
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyRepeat(MyCanvas.KEY_SELECT))
                {
                    apdat_.player.subMoney(1000);
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    // Sets every map chip to UNLOCK_STATE_OFF, the state the panel-parameter row
                    // below requires before it raises a chip's values.
                    for (int y = 0; y < apdat_.fieldMapMana.mapData.Length; y++)
                    {
                        for (int x = 0; x < apdat_.fieldMapMana.mapData[y].Length; x++)
                        {
                            apdat_.fieldMapMana.mapData[y][x].unLockState = MapChip2.UNLOCK_STATE_OFF;
                        }
                    }
                    return (this.push(SubForm.makeDialog("全解禁されました")));
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyRepeat(MyCanvas.KEY_RIGHT))
                {
                    // Cycles the chosen number through 0 to mapOpenMaxNum inclusive: with a
                    // maximum of 5, right from 5 gives 6 % 6 = 0 and left from 0 gives (0 - 1 + 6)
                    // % 6 = 5.
                    apdat_.mapOpenNum = (apdat_.mapOpenNum + 1) % (apdat_.mapOpenMaxNum + 1);
                }
                else if (canvas_.checkKeyRepeat(MyCanvas.KEY_LEFT))
                {
                    apdat_.mapOpenNum = (apdat_.mapOpenNum - 1 + (apdat_.mapOpenMaxNum + 1)) % (apdat_.mapOpenMaxNum + 1);
                }
                // Select is tested separately from the arrows and changes only chips whose
                // unLockNum equals the chosen number; the dialog names that number.
                if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    for (int y = 0; y < apdat_.fieldMapMana.mapData.Length; y++)
                    {
                        for (int x = 0; x < apdat_.fieldMapMana.mapData[y].Length; x++)
                        {
                            if (apdat_.fieldMapMana.mapData[y][x].unLockNum == apdat_.mapOpenNum)
                            {
                                apdat_.fieldMapMana.mapData[y][x].unLockState = MapChip2.UNLOCK_STATE_OFF;
                            }
                        }
                    }
                    return (this.push(SubForm.makeDialog(apdat_.mapOpenNum + "番が解禁されました")));
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    for (int y = 0; y < apdat_.fieldMapMana.mapData.Length; y++)
                    {
                        for (int x = 0; x < apdat_.fieldMapMana.mapData[y].Length; x++)
                        {
                            // Chip type 24 becomes 25 and 22 becomes 23; once one test matches the
                            // other cannot, so each chip changes at most once per press.
                            if (apdat_.fieldMapMana.mapData[y][x].chipType == 24)
                            {
                                apdat_.fieldMapMana.mapData[y][x].chipType = 25;
                            }
                            if (apdat_.fieldMapMana.mapData[y][x].chipType == 22)
                            {
                                apdat_.fieldMapMana.mapData[y][x].chipType = 23;
                            }
                        }
                    }
                    return (this.push(SubForm.makeDialog("道路がLv2になりました")));
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    for (int y = 0; y < apdat_.fieldMapMana.mapData.Length; y++)
                    {
                        for (int x = 0; x < apdat_.fieldMapMana.mapData[y].Length; x++)
                        {
                            // Chip type 26 becomes 27; no other chip type is changed.
                            if (apdat_.fieldMapMana.mapData[y][x].chipType == 26)
                            {
                                apdat_.fieldMapMana.mapData[y][x].chipType = 27;
                            }
                        }
                    }
                    return (this.push(SubForm.makeDialog("駅舎がLv2になりました")));
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyRepeat(MyCanvas.KEY_SELECT))
                {
                    // Adds 10 work points per repeat check with no dialog; this row shows no value
                    // in column 1.
                    apdat_.player.addWorkPoint(10);
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    for (int y = 0; y < apdat_.fieldMapMana.mapData.Length; y++)
                    {
                        for (int x = 0; x < apdat_.fieldMapMana.mapData[y].Length; x++)
                        {

                            // Only chips that are not roads and are in UNLOCK_STATE_OFF gain 20 on
                            // each of the three parameters, each clamped at 999, so 990 ends at
                            // 999.
                            if (apdat_.fieldMapMana.mapData[y][x].defType != MapChip2.DEF_TYPE_ROAD)
                            {
                                if (apdat_.fieldMapMana.mapData[y][x].unLockState == MapChip2.UNLOCK_STATE_OFF)
                                {
                                    apdat_.fieldMapMana.mapData[y][x].defPramaPopular += 20;
                                    if (999 < apdat_.fieldMapMana.mapData[y][x].defPramaPopular)
                                    {
                                        apdat_.fieldMapMana.mapData[y][x].defPramaPopular = 999;
                                    }
                                    apdat_.fieldMapMana.mapData[y][x].defParamNature += 20;
                                    if (999 < apdat_.fieldMapMana.mapData[y][x].defParamNature)
                                    {
                                        apdat_.fieldMapMana.mapData[y][x].defParamNature = 999;
                                    }
                                    apdat_.fieldMapMana.mapData[y][x].defParamSightseeing += 20;
                                    if (999 < apdat_.fieldMapMana.mapData[y][x].defParamSightseeing)
                                    {
                                        apdat_.fieldMapMana.mapData[y][x].defParamSightseeing = 999;
                                    }
                                }
                            }
                        }
                    }
                    return (this.push(SubForm.makeDialog("解禁されているパネルの全ステータスが+20されました")));
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    // Calls addCard once for each card id from 0 to cardListSize_ - 1, each with a
                    // count of 5.
                    for (int i = 0; i < apdat_.player.cardListSize_; i++)
                    {
                        apdat_.player.addCard(i, 5, false, true);
                    }
                    return (this.push(SubForm.makeDialog("卡牌增加5张")));
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    // Runs only the good script of guest event 14, which needs at least 15 guest
                    // events; no dialog follows.
                    GuestEvent ge = apdat_.guestEvent[14];
                    apdat_.fieldMapMana.exeScript(ge.goodEventScript, ge.charID, ge.charName, ge.goodRepParam);
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    // hl refers to the player's own list, so changes apply in place: column 0 of
                    // each entry gains 10 and column 1 is set to yes.
                    Int32[][] hl = apdat_.player.harvestList;
                    for (int i = 0; i < hl.Length; i++)
                    {
                        hl[i][0] += 10;
                        hl[i][1] = AppData.YES;
                    }
                    return (this.push(SubForm.makeDialog("全名物增加10个")));
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    // Hands the whole step to fieldMapMana.takeOver and then reports completion.
                    apdat_.fieldMapMana.takeOver();
                    return (this.push(SubForm.makeDialog("继承完成")));
                }
            }
            else if (select_ == cnt++)
            {
                if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    // Writes the stock caps straight into the save data: the three int caps become
                    // 999 and the money cap 999999999.
                    apdat_.save_.ints[AppData.SAVEI_FOOD_STOCK_MAX] = 999;
                    apdat_.save_.ints[AppData.SAVEI_WORK_STOCK_MAX] = 999;
                    apdat_.save_.ints[AppData.SAVEI_CARD_STOCK_MAX] = 999;

                    apdat_.save_.lngs[AppData.SAVEL_MONEY_STOCK_MAX] = 999999999L;
                    return (this.push(SubForm.makeDialog("所有上限值升到了最大")));
                }
            }
            else if (select_ == cnt++)
            {
                // Right and left wrap the index within the first sound list; because the three
                // tests are chained with else, select plays only on a frame with no arrow key.
                int len = AppData.SOUND_FILENAMES[0].Length;
                if (canvas_.checkKeyRepeat(MyCanvas.KEY_RIGHT))
                {
                    bgmIndex_ = (bgmIndex_ + 1) % len;
                }
                else if (canvas_.checkKeyRepeat(MyCanvas.KEY_LEFT))
                {
                    bgmIndex_ = (bgmIndex_ - 1 + len) % len;
                }
                else if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    apdat_.sndManager.playBgm(bgmIndex_, true);
                }
            }
            else if (select_ == cnt++)
            {
                // Same picker as the BGM row over the second sound list, passing false where the
                // BGM call passes true.
                int len = AppData.SOUND_FILENAMES[1].Length;
                if (canvas_.checkKeyRepeat(MyCanvas.KEY_RIGHT))
                {
                    seIndex_ = (seIndex_ + 1) % len;
                }
                else if (canvas_.checkKeyRepeat(MyCanvas.KEY_LEFT))
                {
                    seIndex_ = (seIndex_ - 1 + len) % len;
                }
                else if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    apdat_.sndManager.playSe(seIndex_, false);
                }
            }
            else if (select_ == cnt++)
            {
                // The news, talk, event and guest-event pickers take their lengths from the lists
                // they use, and the modulo needs each of those lists to be non-empty.
                int len = apdat_.newsList.Length;
                if (canvas_.checkKeyRepeat(MyCanvas.KEY_RIGHT))
                {
                    newsIndex_ = (newsIndex_ + 1) % len;
                }
                else if (canvas_.checkKeyRepeat(MyCanvas.KEY_LEFT))
                {
                    newsIndex_ = (newsIndex_ - 1 + len) % len;
                }
                else if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    // Queues a news window instead of pushing a form; from the next update it
                    // takes over input and drawing until it finishes.
                    apdat_.subEvent.Add(EventWindow.createNewsWindow(-1, String.Empty, apdat_.newsList[newsIndex_], apdat_.player.playerName, true));
                }
            }
            else if (select_ == cnt++)
            {
                int len = apdat_.talkList.Length;
                if (canvas_.checkKeyRepeat(MyCanvas.KEY_RIGHT))
                {
                    talkIndex_ = (talkIndex_ + 1) % len;
                }
                else if (canvas_.checkKeyRepeat(MyCanvas.KEY_LEFT))
                {
                    talkIndex_ = (talkIndex_ - 1 + len) % len;
                }
                else if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    TalkData d = apdat_.talkList[talkIndex_];
                    // Opens the chosen talk entry with its character id, name and lines, addressed
                    // to the player's name.
                    apdat_.subEvent.Add(EventWindow.createTalkWindow(-1, d.charID, d.charName, d.talkList, apdat_.player.playerName, true));
                }
            }
            else if (select_ == cnt++)
            {
                int len = apdat_.evMsgList.Length;
                if (canvas_.checkKeyRepeat(MyCanvas.KEY_RIGHT))
                {
                    eventIndex_ = (eventIndex_ + 1) % len;
                }
                else if (canvas_.checkKeyRepeat(MyCanvas.KEY_LEFT))
                {
                    eventIndex_ = (eventIndex_ - 1 + len) % len;
                }
                else if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    TalkData d = apdat_.talkList[talkIndex_];
                    // Opens an event window by eventIndex_, whose range comes from evMsgList's
                    // length.
                    apdat_.subEvent.Add(EventWindow.createEventWindow(-1, eventIndex_, String.Empty));
                }
            }
            else if (select_ == cnt++)
            {
                int len = apdat_.guestEvent.Length;
                if (canvas_.checkKeyRepeat(MyCanvas.KEY_RIGHT))
                {
                    guestEventIndex_ = (guestEventIndex_ + 1) % len;
                }
                else if (canvas_.checkKeyRepeat(MyCanvas.KEY_LEFT))
                {
                    guestEventIndex_ = (guestEventIndex_ - 1 + len) % len;
                }
                else if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                {
                    GuestEvent e = apdat_.guestEvent[guestEventIndex_];
                    // Same two scripts as the all-guest-events row, but for the chosen guest event
                    // only.
                    apdat_.fieldMapMana.exeScript(e.goodEventScript, e.charID, e.charName, e.goodRepParam);
                    apdat_.fieldMapMana.exeScript(e.badEventScript, e.charID, e.charName, e.badRepParam);
                }
            }
            // The back soft label pops this form, checked only on frames where no branch above
            // returned early.
            if (apdat_.isPushSoftLabel(AppData.SOFT_MODORU))
            {
                return (this.pop());
            }
            // Wraps before overflow; draw only needs it to alternate the cursor offset.
            frame_ = (frame_ + 1) % Int32.MaxValue;
            return true;
        }

        public override void draw(Graphics g)
        {
            base.draw(g);

            // Mirrors update: while a window is queued only the front window is drawn and the menu
            // is not.
            if (apdat_.subEvent.Count > 0)
            {
                EventWindow ew = (EventWindow)apdat_.subEvent[0];
                ew.draw(g);
                return;
            }

            String[][][] texts = getText();
            g.setColor(0, 0, 0);
            // Clears the whole game area to black before drawing the white text.
            g.fillRect(0, 0, view_.getGameWidth(), view_.getGameHeight());
            if (state_ == STATE_MAIN)
            {
                g.setColor(255, 255, 255, 255);
                // Draws up to VIEW_MAX rows from scrollValue_, 14 pixels apart from y 20: with
                // scroll 17, screen row 0 is menu row 17 at y 20 and screen row 11 is row 28 at y
                // 174.
                for (int i = 0; i < VIEW_MAX; i++)
                {
                    int index = i + scrollValue_;
                    if (index >= texts[state_].Length)
                    {
                        break;
                    }
                    g.drawString(texts[state_][index][0], 20, 20 + i * 14);
                    g.drawString(texts[state_][index][1], 130, 20 + i * 14);
                    if (select_ == index)
                    {
                        // The arrow at x 5 sits at offset 0 for 10 frames and -1 for the next 10,
                        // since (frame_ / 10) % 2 alternates 0 and 1.
                        g.drawString(canvas_.checkKeyState(MyCanvas.KEY_SELECT) ? "⇒" : "⇒", 5, 20 + i * 14 + (frame_ / 10) % 2 * (-1));
                    }
                    // Each visible row registers a touch area whose type is 0x00020000 plus its
                    // menu index, which getTouchValue and setTouchValue map to select_.
                    appli.surface.GameView.addTouch(g, 11, 5, 20 + i * 14, 220, 11, 0x00020000 + index, TouchOption.create(TouchOption.FLAG_MARKER));
                }
            }
            // Scroll bar touch area of type 0x00040000, given the row count, the page size and the
            // row touch type it moves.
            appli.surface.GameView.addTouch(g, 12, 232, 21, 5, 170, 0x00040000, TouchOption.create(new Int32[] { texts[state_].Length, VIEW_MAX, 0x00020000 }).flag(TouchOption.FLAG_SCROLL_BAR_ADD_MARGIN));
        }

        public override bool resume()
        {
            base.resume();
            return true;
        }

        public override bool finish()
        {
            base.finish();
            return true;
        }

        public override int getTouchValue(int type, int index)
        {
            // Masking off the low 16 bits turns a row type such as 0x00020005 into 0x00020000, so
            // every row reads select_; the unchecked cast lets 0xffff0000 serve as an int mask.
            type &= unchecked((int)0xffff0000);
            switch (type)
            {
                case (0x00020000):
                    return this.select_;
                case (0x00040000):
                    return this.scrollValue_;
                default:
                    return base.getTouchValue(type, index);
            }
        }

        public override void setTouchValue(int type, int value)
        {
            // Applies the same mask, so a touch writes select_ or scrollValue_ directly and update
            // and draw use the new value on their next call.
            type &= unchecked((int)0xffff0000);
            switch (type)
            {
                case (0x00020000):
                    this.select_ = value;
                    break;
                case (0x00040000):
                    this.scrollValue_ = value;
                    break;
                default:
                    base.setTouchValue(type, value);
                    break;
            }
        }
    }
}
