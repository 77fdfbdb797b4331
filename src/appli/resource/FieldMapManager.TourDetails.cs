/*
 * Draws and steps the field-map dialogs shown when a work or card use finishes, when a panel
 * levels up, and while a running tour is inspected, and checks whether the selected card may be
 * used on the chip under the cursor. The draw methods read state kept elsewhere in
 * FieldMapManager, such as workEndExeNum_, the animation counters and tourList. Of that state they
 * change only workLvAnimeCount_, which is clamped. proTourDetails runs input for the tour dialog
 * each frame and leaves the cursor in proTourDetailsFocus_, which drawTourDetails reads to place
 * its highlight. Both find the tour entry by the coordinates of the chip's parent panel, or of the
 * chip itself when it has none.
 */
namespace appli.resource
{
    using appli.surface;
    using ext.util;
    using mySystem.ui;
    using System.Collections.Generic;
    using appli.script;

    public partial class FieldMapManager
    {
        /// <summary>
        /// Renders one of two layouts chosen by workEndExeNum_: a result window (animation or
        /// select step) or a two-page level-up window. Any other value draws nothing, but the touch
        /// registration at the end still runs. Each layout moves the drawing origin to its window
        /// with setOffsetPos and puts it back to 0,0 before leaving, so later drawing in the frame
        /// is not shifted.
        /// </summary>
        private void drawWorkEnd(Graphics g)
        {
            if ((this.workEndExeNum_ == WORK_END_PRO_ANIME) || (this.workEndExeNum_ == WORK_END_PRO_SELECT))
            {
                int num = 0xe8;
                int num2 = 0x9c;
                string title;
                // A workEndType_ of 0 means a work finished, and its name comes from workList at
                // workEndChipFocus_. Any other value titles the window with the name of the card
                // the player has selected.
                if (workEndType_ == 0)
                {
                    title = ext.util.Lib.LT("<0>完成", this.ap_.workList[this.workEndChipFocus_].workName);
                }
                else
                {
                    title = ext.util.Lib.LT("使用了<0>", ap_.cardList[ap_.player.useCardTypeFocus_].name);
                }
                int[] numArray = AppData.drawWindow(g, -1, title, num, num2, 1, (string[])null);
                // From here on, coordinates are relative to the window origin that drawWindow
                // returned.
                this.gc_.setOffsetPos(numArray[0], numArray[1]);
                AppData.drawBox(g, 6, 0x1a, 0xdb, 0x68);
                MapChip2 chip = this.mapData[this.workEndArrayPos_.y][this.workEndArrayPos_.x];
                chip.draw(g, 0x11, 0x35);
                // One blink phase gates both the connect bonus and the big bonus overlays, so they
                // flash together.
                bool flag = this.workLvAnimeBlink_.countType2();
                if ((this.workEndConnectAddFlag_ == AppData.YES) && flag)
                {
                    this.gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLUE);
                    string str2 = " +" + this.workEndConnectAddRatio_ + "%";
                    // Centres the bonus sprite and its " +N%" text as one unit: the 0x34 sprite
                    // width plus the text width, across a 0x6e-wide area starting at x 8.
                    int[] numArray2 = MyCanvas.getAnchorPos(0x34 + this.gc_.getFont().stringWidth(str2), 0, 8, 0x20, 0x6e, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                    // Only the horizontal image offset and the crop size change with language; the
                    // source region is the same top row of the work-end image.
                    this.gc_.drawImage(g, this.ap_.getCommonImg(AppData.COMMON_IMG_WORK_END), Lib.jp() ? numArray2[0] : (numArray2[0] - 13), Lib.jp() ? numArray2[1] : (numArray2[1] + 2), 0, 0, Lib.jp() ? 0x34 : 0x48, 14);
                    this.gc_.drawString(g, str2, numArray2[0] + (Lib.jp() ? 0x34 : 0x36), (numArray2[1] + 12) + 1);
                }
                if ((this.workEndBigBonusType != 0) && flag)
                {
                    // Type 1 and type 2 crop the same image row at 0x2a, but type 2 is 0x1c tall
                    // instead of 14 and is drawn 7 pixels higher.
                    if (this.workEndBigBonusType == 1)
                    {
                        this.gc_.drawImage(g, this.ap_.getCommonImg(AppData.COMMON_IMG_WORK_END), Lib.jp() ? 30 : 0x16, 0x51, 0, 0x2a, Lib.jp() ? 0x36 : 0x48, 14);
                    }
                    if (this.workEndBigBonusType == 2)
                    {
                        this.gc_.drawImage(g, this.ap_.getCommonImg(AppData.COMMON_IMG_WORK_END), Lib.jp() ? 30 : 0x16, 0x4a, 0, 0x2a, Lib.jp() ? 0x36 : 0x48, 0x1c);
                    }
                }
                for (int i = 0; i < 4; i++)
                {
                    // Four copies of the happy worker animation are drawn 32 pixels apart, at x
                    // 63, 95, 127 and 159.
                    this.workerHappy_.drawAnime(g, this.ap_.getCommonImg(), AppData.workerAnime[AppData.WORKER_ANIME_HAPPY], 0x3f + (i * 0x20), 0x6c);
                }
                this.gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                this.gc_.drawAnchorString(g, this.ap_.panelEventList[chip.getEventType()].panelName[chip.getLv()], 0x7b, 0x2d, 80, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                this.gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLUE);
                this.gc_.drawString(g, AppData.STRTBL[AppData.STR_NINKI], 0x75, 0x42);
                this.gc_.drawString(g, AppData.STRTBL[AppData.STR_KANKYOU], 0x75, 0x52);
                this.gc_.drawString(g, AppData.STRTBL[AppData.STR_CHIMEIDO], 0x75, 0x62);
                this.gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                // Each stat row is 16 pixels below the one before it, starting at 0x42. The value
                // shown stays at the original points while the row's counter is 10 or more. Once
                // the counter divided by 10 reaches 0 or below, the added points are included, so
                // the total changes when the sliding "+N" settles.
                for (int j = 0; j < this.workEndOrgPoint_.Length; j++)
                {
                    int num5 = 0;
                    if ((this.workEndAnimeCount_[j] / 10) <= 0)
                    {
                        num5 = workEndAddPoint_[j];
                    }
                    this.gc_.drawAnchorString(g, string.Empty + (this.workEndOrgPoint_[j] + num5), 0xb6, 0x42 + (j * 0x10), 20, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                }
                // Each positive gain slides into place: its y offset is the counter divided by 10,
                // clamped at 0. A counter of 35 draws it 3 pixels lower, and 0 or less draws it at
                // the row baseline. A clip box 18 by 13 per row hides the part outside the slot,
                // and setDefDrawArea lifts the clip again after each row.
                for (int k = 0; k < this.workEndAddPoint_.Length; k++)
                {
                    if (0 < this.workEndAddPoint_[k])
                    {
                        this.gc_.setClip(g, 0xcb, 0x36 + (k * 0x10), 0x12, 13);
                        string str4 = string.Empty;
                        if (this.workEndAddPoint_[k] < 0)
                        {
                            str4 = "-" + this.workEndAddPoint_[k];
                            this.gc_.setColor(g, MyCanvas.DEFAULT_COLOR_RED);
                        }
                        else
                        {
                            str4 = "+" + this.workEndAddPoint_[k];
                            this.gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLUE);
                        }
                        int num7 = this.workEndAnimeCount_[k] / 10;
                        if (num7 < 0)
                        {
                            num7 = 0;
                        }
                        this.gc_.drawString(g, str4, 0xcb, 0x42 + num7 + (k * 0x10));
                        MyCanvas.setDefDrawArea(g);
                    }
                }
                if (this.workEndExeNum_ == WORK_END_PRO_SELECT)
                {
                    this.gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
                    this.gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
                    // The y argument works out to num2 - 20, which is 136 for the 156-tall window.
                    // This places a 0x26 by 14 highlight centred across the window width above the
                    // confirm label, which sits at num2 - 8.
                    int[] numArray3 = MyCanvas.getAnchorPos(0x26, 14, 0, (((((num2 - 0x10) - 2) + 1) - 1) - 3) + 1, num, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                    this.gc_.fillRect(g, numArray3[0], numArray3[1], 0x26, 14);
                    AppData.drawFingerSelectArrow(g, AppData.ANGLE_LEFT, true, 130, 0x8a);
                }
                this.gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                this.gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_KETTEI], 0, ((num2 - 3) - 2) - 3, num, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                this.gc_.setOffsetPos(0, 0);
            }
            else if ((this.workEndExeNum_ == WORK_END_PRO_LV_UP_PAGE_1) || (this.workEndExeNum_ == WORK_END_PRO_LV_UP_PAGE_2))
            {
                // Level-up page: a 200 by 170 window with a scaled map image framed at 10,0x20,
                // and the panel chip drawn over it.
                int width = 200;
                int height = 170;
                int[] numArray6 = AppData.drawWindow(g, AppData.WINDOW_TYPE_NORMAL, AppData.STRTBL[AppData.STR_LEVELUP], width, height, 0, (string[])null);
                this.gc_.setOffsetPos(numArray6[0], numArray6[1]);
                g.drawScaledImage(this.ap_.getMapImg(50), 10 + MyCanvas.drawOffsetPos_x, 0x20 + MyCanvas.drawOffsetPos_y, 180f, 80f, 0, 0, 0xf0, 480);
                this.gc_.setColor(g, 0x79, 0x97, 0xb7);
                this.gc_.drawRect(g, 10, 0x20, 180, 80);
                // The blink from workLvAnimeBlinkCount_ drives both the label sprite over the chip
                // and the small marker shown once the text reveal is complete.
                bool clip = this.workLvAnimeBlinkCount_.countType2();
                MapChip2 chip2 = this.mapData[this.workEndArrayPos_.y][this.workEndArrayPos_.x];
                chip2.draw(g, 0x3b, 0x3b);
                if (clip)
                {
                    this.gc_.drawImage(g, this.ap_.getCommonImg(AppData.COMMON_IMG_COMMON), 0x4b, 0x26, 1, 0x79, 0x36, 13);
                }
                // workLvAnimeCount_ is capped at 0x34 (52) here, so the reveal never grows past
                // the text area. Reaching the cap is also what enables the blinking end marker at
                // 0xb7,0x9f.
                if (0x34 < this.workLvAnimeCount_)
                {
                    this.workLvAnimeCount_ = 0x34;
                    if (clip)
                    {
                        this.gc_.drawImage(g, this.ap_.getCommonImg(AppData.COMMON_IMG_COMMON), 0xb7, 0x9f, 0xa8, 50, 6, 3);
                    }
                }
                // The clip starts at y 0x71 and grows one pixel per count, so the page text below
                // is revealed top-down as the counter rises.
                this.gc_.setClip(g, 8, 0x71, 0xb9, this.workLvAnimeCount_);
                if (this.workEndExeNum_ == WORK_END_PRO_LV_UP_PAGE_1)
                {
                    this.gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                    this.gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_LEVEL_GA_AGARI], 0, ext.util.Lib.jp() ? 0x80 : 0x86, width, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                    string str = this.ap_.panelEventList[chip2.getEventType()].panelName[chip2.getLv()];
                    // The whole bracketed name is measured once to centre it. It is then drawn in
                    // three pieces so that only the name is red, with each closing bracket placed
                    // at the total width minus one bracket width.
                    int stringWidth = this.gc_.getFont().stringWidth(ext.util.Lib.LT("「") + str + ext.util.Lib.LT("」"));
                    int num5 = this.gc_.getFont().stringWidth("「");
                    int[] numArray7 = MyCanvas.getAnchorPos(stringWidth, 0, 0, 0x90, width, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                    if (ext.util.Lib.en())
                    {
                        numArray7[1] += 8;
                    }
                    this.gc_.drawString(g, "「", numArray7[0], numArray7[1]);
                    this.gc_.setColor(g, MyCanvas.DEFAULT_COLOR_RED);
                    this.gc_.drawString(g, str, numArray7[0] + num5, numArray7[1]);
                    this.gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                    this.gc_.drawString(g, "」", (numArray7[0] + stringWidth) - num5, numArray7[1]);
                    this.gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_NI_NARIMASITA], 0, 160, width, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                }
                if (this.workEndExeNum_ == WORK_END_PRO_LV_UP_PAGE_2)
                {
                    // Page 2 lists only the changes that apply. Material and bait harvest lines
                    // appear only when a new harvest was flagged and their point value is
                    // non-zero. The new-work line depends only on workEndNewOpenWork_. Lines are
                    // 16 pixels apart from y 0x86.
                    List<string> list = new List<string>();
                    if (workEndNewHarvest_ == AppData.YES)
                    {
                        if (workEndLvUpWorkPoint_ != 0)
                        {
                            list.Add(string.Copy(Lib.LT("<0>的收获量提升<1>", "材料\t" + workEndLvUpWorkPoint_)));
                        }
                        if (workEndLvUpFoodPoint_ != 0)
                        {
                            list.Add(string.Copy(Lib.LT("<0>的收获量提升<1>", "鱼饵\t" + workEndLvUpFoodPoint_)));
                        }
                    }
                    if (workEndNewOpenWork_ == AppData.YES)
                    {
                        list.Add(string.Copy("改良施工的种类增加了"));
                    }
                    this.gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLUE);
                    for (int j = 0; j < list.Count; j++)
                    {
                        string str2 = list[j];
                        this.gc_.drawAnchorString(g, str2, 0, 0x86 + (j * 0x10), width, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                    }
                }
                MyCanvas.setDefDrawArea(g);
                this.gc_.setOffsetPos(0, 0);
            }
            // Registered in every call, whichever layout was drawn or none.
            GameView.addTouch(2);
        }

        /// <summary>
        /// Three-state step for the tour details dialog, called once per frame. INIT resets the
        /// cursor to NO, RUN handles keys, and END resets to INIT and returns true exactly once so
        /// the caller can close the dialog. Every other frame returns false.
        /// </summary>
        private bool proTourDetails()
        {
            if (proTourDetailsExeNum_ == IN_PROCESS_INIT)
            {
                proTourDetailsFocus_ = AppData.NO;
                proTourDetailsExeNum_ = IN_PROCESS_RUN;
            }
            if (proTourDetailsExeNum_ == IN_PROCESS_RUN)
            {
                this.gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);

                if (gc_.getKeyD(MyCanvas.KEY_SOFT_2))
                {
                    proTourDetailsExeNum_ = IN_PROCESS_END;
                }
                else
                {
                    // Left and right both flip the cursor between the two buttons, so with two
                    // options either key moves to the other one.
                    if (gc_.getKeyDtoA(MyCanvas.KEY_LEFT) || gc_.getKeyDtoA(MyCanvas.KEY_RIGHT))
                    {
                        if (proTourDetailsFocus_ == AppData.YES)
                        {
                            proTourDetailsFocus_ = AppData.NO;
                        }
                        else
                        {
                            proTourDetailsFocus_ = AppData.YES;
                        }
                    }
                    if (this.gc_.getKeyD(MyCanvas.KEY_SELECT))
                    {
                        // Selecting with the cursor on YES ends the tour on the panel: matching
                        // tourList entries are removed and the panel's tour fields are cleared.
                        // Selecting with the cursor on NO just closes, like the soft key does.
                        if (proTourDetailsFocus_ == AppData.YES)
                        {
                            // A chip that belongs to a larger panel is looked up through its
                            // parent, because tours are keyed by the parent's Apos.
                            MapChip2 parentPanel = getParentPanel(arrayPos_.x, arrayPos_.y);
                            if (parentPanel == null)
                            {
                                parentPanel = getMapChip(arrayPos_.x, arrayPos_.y);
                            }
                            for (int i = 0; i < tourList.Count; i++)
                            {
                                int[] numArray = (int[])tourList[i];
                                if ((numArray[TOUR_INFO_POS_X] == parentPanel.Apos.x)
                                    && (numArray[TOUR_INFO_POS_Y] == parentPanel.Apos.y))
                                {
                                    tourList.Remove(numArray);
                                }
                            }
                            // These resets return the panel to its no-tour state: not staying, not
                            // flagged, no focus (ERR_NUM) and an empty parade count.
                            parentPanel.tourStayNow = AppData.NO;
                            parentPanel.tourFlag = AppData.NO;
                            parentPanel.tourFocus = AppData.ERR_NUM;
                            parentPanel.tourParadeHumanList = 0;
                        }
                        proTourDetailsExeNum_ = IN_PROCESS_END;
                    }
                }
            }
            if (proTourDetailsExeNum_ == IN_PROCESS_END)
            {
                proTourDetailsExeNum_ = IN_PROCESS_INIT;
                proTourDetailsFocus_ = AppData.NO;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Draws the tour window for the panel under the cursor. It shows the panel, its three base
        /// parameters and the price, the time the tour opened, the guest count, and two buttons
        /// whose highlight follows proTourDetailsFocus_.
        /// </summary>
        private void drawTourDetails(Graphics g)
        {
            int width = 0xe7;
            int height = 0x9b;
            MapChip2 parentPanel = getParentPanel(arrayPos_.x, arrayPos_.y);
            if (parentPanel == null)
            {
                parentPanel = getMapChip(arrayPos_.x, arrayPos_.y);
            }
            int[] numArray = null;
            // The whole list is scanned, so if several entries share the panel's coordinates, the
            // last one is shown.
            for (int i = 0; i < tourList.Count; i++)
            {
                int[] numArray2 = (int[])tourList[i];
                if ((numArray2[TOUR_INFO_POS_X] == parentPanel.Apos.x)
                    && (numArray2[TOUR_INFO_POS_Y] == parentPanel.Apos.y))
                {
                    numArray = numArray2;
                }
            }
            int[] numArray3 = AppData.drawWindow(g, AppData.WINDOW_TYPE_NORMAL, ap_.tourList[numArray[TOUR_INFO_ID]].name, width, height, 1, (string[])null);
            gc_.setOffsetPos(numArray3[0], numArray3[1]);
            parentPanel.draw(g, 15, 0x2b);
            // Labels come from one comma-separated table entry and are paired by index with the
            // four values below, in this order: sightseeing, nature, popular, then the price
            // formatted by YEN. The loop runs over the label count, so the entry must not split
            // into more than four parts.
            string[] strArray = MyCanvas.split(AppData.STRTBL[AppData.STR_TOUR_DETAILS], ",");
            string[] strArray2 = new string[] { string.Empty + parentPanel.defParamSightseeing, string.Empty + parentPanel.defParamNature, string.Empty + parentPanel.defPramaPopular, string.Empty + YEN(numArray[TOUR_INFO_PRICE]) };
            for (int j = 0; j < strArray.Length; j++)
            {
                this.gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLUE);
                this.gc_.drawAnchorString(g, strArray[j], 0x70, 0x2b + (j * 0x10), 0x26, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                this.gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                this.gc_.drawAnchorString(g, strArray2[j], 160, 0x2b + (j * 0x10), 0x40, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
            }
            this.gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLUE);
            this.gc_.drawString(Lib.LF(", -10"), g, AppData.STRTBL[AppData.STR_SYUURYOU_BI], 0x3a, 0x6f);
            this.gc_.drawString(Lib.LF(", -10"), g, AppData.STRTBL[AppData.STR_RAIKYAKUSU], 0x3a, 0x7e);
            this.gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
            // The open time counts in units of 48 per year, 4 per month and 12 months per year,
            // and each part is shown 1-based. For example, 53 gives year 53/48+1 = 2, month
            // 13-12+1 = 2 and week 53%4+1 = 2.
            int num3 = numArray[TOUR_OPEN_TIME];
            int num4 = (num3 / 48) + 1;
            int num5 = ((num3 / 4) - ((num3 / 48) * 12)) + 1;
            int num6 = (num3 % 4) + 1;
            this.gc_.drawAnchorString(Lib.LF(", +10"), g, Lib.LT("<0>年<1>月<2>周", (num4 + "\t" + num5) + "\t" + num6), 0x71, 0x6f, 0x4e, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
            this.gc_.drawAnchorString(Lib.LF(", +10"), g, Lib.LT("<0>人", MyCanvas.commaSeparate(numArray[TOUR_INFO_GUEST])), 0x71, 0x7e, 0x4e, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
            this.gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
            // The highlight's x offset grows by 48 times the focus value. When on the end-tour
            // button, its width follows the localized label plus 8. The close button uses a fixed
            // 40-pixel box. Non-Japanese layouts shift the first by -40 and the second by +21 to
            // match the separately drawn labels below.
            if (proTourDetailsFocus_ == AppData.YES)
            {
                if (ext.util.Lib.jp())
                {
                    this.gc_.fillRect(g, (((0x4d + (proTourDetailsFocus_ * 0x30)) - 20) + 3) + 4, ((height - 0x10) - 2) + 1, (4 + this.gc_.getFont().stringWidth(AppData.STRTBL[AppData.STR_TOUR_SYUURYOU])) + 4, 14);
                }
                else
                {
                    this.gc_.fillRect(g, (((0x4d + (proTourDetailsFocus_ * 0x30)) - 20) + 3) + 4 - 40, ((height - 0x10) - 2) + 1, (4 + this.gc_.getFont().stringWidth(AppData.STRTBL[AppData.STR_TOUR_SYUURYOU])) + 4, 14);
                }
            }
            else if (ext.util.Lib.jp())
            {
                this.gc_.fillRect(g, ((0x4d + (proTourDetailsFocus_ * 0x30)) - 2) - 2, ((height - 0x10) - 2) + 1, 40, 14);
            }
            else
            {
                this.gc_.fillRect(g, (((0x4d + (proTourDetailsFocus_ * 0x30)) - 2) - 2) + 0x15, ((height - 0x10) - 2) + 1, 40, 14);
            }
            // Touch areas are given in screen coordinates, so the window offset is added back.
            // Button i starts at x 52 + 48*i relative to the window, at y 138, is 0x4e by 14, and
            // is tagged 0x20000 | i so the handler can tell the two buttons apart.
            for (int i = 0; i < 2; i++)
            {
                int x = (((((0x4d + (i * 0x30)) - 40) + 3) + 4) + 8) + MyCanvas.drawOffsetPos_x;
                int y = (((height - 0x10) - 2) + 1) + MyCanvas.drawOffsetPos_y;
                GameView.addTouch(g, 2, x, y, 0x4e, 14, 0x20000 | i);
            }
            this.gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
            // Japanese uses one combined label string. Other languages draw the two button labels
            // separately, moved left and right of centre.
            if (ext.util.Lib.jp())
            {
                this.gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_TOUR_SYUURYOU_TOZIRU], 0, (height - 3) - 2, width, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
            }
            else
            {
                this.gc_.drawAnchorString(g, "旅游节结束", -43, (height - 3) - 2, width, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                this.gc_.drawAnchorString(g, "关闭", 50, (height - 3) - 2, width, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
            }
            this.gc_.setOffsetPos(0, 0);
        }

        /// <summary>
        /// Decides whether the selected card may be used on the chip at arrayPos_. It returns false
        /// when there is no chip, when a work is running on it (workFocus set), or when it or any
        /// chip connected to it has a tour. After that, the rules differ for connect cards and for
        /// all other card types.
        /// </summary>
        private bool currentChipIsCardUsable()
        {
            MapChip2 mapChip = getMapChip();
            if (mapChip == null)
            {
                return false;
            }
            List<object> list = new List<object>();
            // Collects every chip joined to this one by connectID. Each search here is followed by
            // initSearchFlag, as the second search below is too.
            searchConnectChip(list, mapChip.connectID, arrayPos_.x, arrayPos_.y);
            initSearchFlag();
            int num = 0;
            for (int i = 0; i < list.Count; i++)
            {
                MapChip2 chip2 = (MapChip2)list[i];
                if (chip2.tourFlag == AppData.YES)
                {
                    num++;
                }
            }
            if (mapChip.workFocus != AppData.ERR_NUM)
            {
                return false;
            }
            if ((num != 0) || (mapChip.tourFlag == AppData.YES))
            {
                return false;
            }
            // Non-connect cards are allowed on ground and fishing areas. Destroy and un-connect
            // cards are also allowed on hotels, and destroy cards on info offices. A card whose
            // changeAfter is 21 is further limited to chips with event type 0 or 1.
            if (ap_.cardList[ap_.player.useCardTypeFocus_].defType != appli.script.CardList.TYPE_CONNECT)
            {
                int defType = ap_.cardList[ap_.player.useCardTypeFocus_].defType;
                if ((mapChip.defType == MapChip2.DEF_TYPE_GROUND)
                    || (mapChip.defType == MapChip2.DEF_TYPE_FISHING_AREA)
                    || (((defType == appli.script.CardList.TYPE_DESTROY) || (defType == appli.script.CardList.TYPE_UN_CONNECT))
                        && (mapChip.defType == MapChip2.DEF_TYPE_HOTEL))
                        || ((defType == appli.script.CardList.TYPE_DESTROY) && (mapChip.defType == MapChip2.DEF_TYPE_INFO_OFFICE)))
                {
                    int changeAfter = ap_.cardList[ap_.player.useCardTypeFocus_].changeAfter;
                    if (((changeAfter == 21) && (mapChip.getEventType() != 0))
                        && (mapChip.getEventType() != 1))
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
            // Connect cards are refused on roads and on chips with event type 21.
            if (mapChip.defType == MapChip2.DEF_TYPE_ROAD)
            {
                return false;
            }
            if (mapChip.getEventType() == 21)
            {
                return false;
            }
            List<object> list2 = new List<object>();
            this.searchConnectChip(list2, getMapChip(arrayPos_.x, arrayPos_.y).connectID, arrayPos_.x, arrayPos_.y);
            this.initSearchFlag();
            // The connected group must stay below four chips: a group of 3 allows the card and a
            // group of 4 refuses it.
            if (list2.Count >= 4)
            {
                return false;
            }
            return true;
        }
    }
}
