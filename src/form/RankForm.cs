/*
 * A form with two modes chosen by state_. The top page shows the local high score, a name and an
 * animated sprite. The detail page lists thirteen play statistics, each with the points it is
 * worth. Every update redraws all forms, advances the frame counter, then handles keys for the
 * current mode, and draw dispatches on the same state. Selecting on the top page pushes a second
 * instance built in detail mode, and the back soft label pops the form in either mode. Cursor and
 * scroll position live in select_ and scrollValue_, which the touch layer reads and writes through
 * getTouchValue and setTouchValue.
 */
using mySystem.ui;
using mySystem.surface;
using appli.resource;
using appli.surface;
using ext.util;
using appli.script;

namespace form
{
    public class RankForm : MyFormBase
    {
        /// <summary>
        /// Counts updates; drawTopPage divides it by 10 to alternate between the two sprite frames.
        /// </summary>
        private int frame_;
        private int page_;
        /// <summary>
        /// Cursor index. On the top page only the value 1 matters, and it highlights the details
        /// entry. On the detail page it is a row from 0 to 12.
        /// </summary>
        private int select_;
        /// <summary>
        /// First visible row of the detail list; updateDetail keeps select_ within scrollValue_ to
        /// scrollValue_ + 3.
        /// </summary>
        private int scrollValue_;
        private int state_;

        /// <summary>
        /// The state values also index softLabels_, so state_ must be 0 or 1 when setSoftLabel
        /// runs.
        /// </summary>
        private static readonly int STATE_TOP = 0;
        private static readonly int STATE_DETAIL = 1;

        /// <summary>
        /// Keeps the upper 16 bits of a touch type; the lower 16 bits carry a row index, e.g.
        /// TOUCH_TYPE_SELECT | 5 = 0x20005 masks to 0x20000.
        /// </summary>
        private const int TOUCH_TYPE_MASK = -65536;
        private const int TOUCH_TYPE_SELECT = 0x20000;
        private const int TOUCH_TYPE_SCROLL = 0x40000;

        /// <summary>
        /// One pair per state, holding the left and right label ids; both states show nothing on
        /// the left and the back label on the right.
        /// </summary>
        private static readonly int[][] softLabels_ = { new int[] { 
                                                              AppData.SOFT_NONE, 
                                                              AppData.SOFT_MODORU }, 
                                                        new int[] { 
                                                              AppData.SOFT_NONE, 
                                                              AppData.SOFT_MODORU }
													  };

        /// <summary>
        /// The default constructor opens the top page.
        /// </summary>
        public RankForm() : this(0)
        {
        }

        public RankForm(int state) : base(AppData.FORMID_RANK)
        {
            state_ = state;
        }

        /// <summary>
        /// Describes the form by its state, e.g. "RankForm:1" for the detail page.
        /// </summary>
        public string toString()
        {
            return "RankForm:" + state_;
        }

        public override bool init()
        {
            base.init();
            // Runs after base init so the labels follow the state given to the constructor.
            setSoftLabel();
            return true;
        }

        public override bool update()
        {
            base.update();
            formMan_.drawAllForms();

            // Wraps to 0 instead of overflowing: (int.MaxValue - 1 + 1) % int.MaxValue is 0, so
            // frame_ never goes negative.
            frame_ = (frame_ + 1) % int.MaxValue;

            if (state_ == STATE_TOP)
            {
                return updateTopPage();
            }
            if (state_ == STATE_DETAIL)
            {
                return updateDetail();
            }
            // Any other state does nothing but keeps the form alive.
            return true;
        }

        public override void draw(Graphics g)
        {
            base.draw(g);

            _draw(g);
        }

        private void _draw(Graphics g)
        {
            if (state_ == STATE_TOP)
            {
                drawTopPage(g);
            }
            else if (state_ == STATE_DETAIL)
            {
                drawDetail(g);
            }
        }

        private bool updateTopPage()
        {
            // Pushes a new RankForm in detail state whatever select_ holds; this instance stays on
            // the top page and is shown again after that form pops.
            if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
            {
                return push(new RankForm(STATE_DETAIL));
            }

            if (apdat_.isPushSoftLabel(AppData.SOFT_MODORU))
            {
                return pop();
            }
            return true;
        }

        private void drawTopPage(Graphics g)
        {
            int sx, sy;

            long localhighscore = apdat_.getLocalHighscore();

            {
                // drawWindow draws a 200x190 window and returns its origin, and every later
                // coordinate is relative to sx, sy.
                int[] sxy = AppData.drawWindow(g, -1, LT("最高分"), 200, 190, 0, null);
                sx = sxy[0];
                sy = sxy[1];
            }

            int y = 29;
            g.setColor(Graphics.getColorOfRGB(0x3c, 0x64, 0xc8));
            g.drawString("游戏分数记录", sx + 200 / 2, sy + y, Graphics.ANCHOR_CENTER);

            y = 47;
            g.drawImage(apdat_.commonImgMana_[AppData.COMMON_IMG_HAPPY_BACK],
                        sx + 200 / 2 - 90,
                        sy + y);
            // Centres the map chip horizontally inside the 200-pixel window.
            gc_.drawImage(
                             g,
                             apdat_.getMapImg(21),
                             sx
                                 + (200 - MapChip2.CHIP_SIZE_W)
                                 / 2, sy + 10 + y);

            // Two source rectangles in the common image, given as x, y, w, h, one per animation
            // frame.
            int[][] av = {
				new int[] {
					/* x*/			60,
					/* y*/			123,
					/* w*/			13,
					/* h*/			20,
				},
				new int[] {
					/* x*/			73,
					/* y*/			119,
					/* w*/			17,
					/* h*/			24,
				},
			};

            // Flips every 10 updates: frames 0 to 9 give 0, frames 10 to 19 give 1.
            int j = (frame_ / 10) % 2;
            int x = av[j][0];
            int y1 = av[j][1];
            int w = av[j][2];
            int h = av[j][3];

            // Draws the sprite twice, centred at sx + 35 and sx + 165, with its bottom edge at sy
            // + 107 because h is subtracted.
            for (int i = 0; i < 2; i++)
            {
                g.drawImage(apdat_.commonImgMana_[AppData.COMMON_IMG_COMMON],
                            sx + 35 + i * 130 - w / 2,
                            sy + 107 - h,
                            x, y1, w, h);
            }
            string playname = apdat_.systemSettingString_[AppData.SYSTEMSTR_HIGHSCORE_NAME];
            y = 132;
            g.setColor(0x00, 0x00, 0x3c);
            g.drawString(playname, sx + 200 / 2, sy + y, Graphics.ANCHOR_CENTER);

            y = 150;
            g.setColor(0x3c, 0x64, 0xc8);
            g.drawString("最高分", sx + 30, sy + y);
            string order = UNI("P", localhighscore);
            g.setColor(0xc8, 0x64, 0x3c);
            g.drawString(order, sx + 200 - 30, sy + y, Graphics.ANCHOR_RIGHT);

            y = 170;

            // The highlight width depends on Lib.jp(), and select1 centres it under the label.
            int detailsW = Lib.jp() ? 106 : 116;


            int select1 = sx + 200 / 2 - detailsW / 2;
            int select2 = sy + y - 1;
            // select_ is only 1 after the touch below writes it, since key input on this page
            // never changes select_.
            if (select_ == 1)
            {
                g.setColor(MyCanvas.DEFAULT_CURSOR_COLOR);
                g.fillRect(select1, select2, detailsW, 16);
            }
            g.setColor(0x1e, 0x1e, 0x1e);
            g.drawString(LF(", +3"), "最高分详情", sx + 200 / 2, sy + y, Graphics.ANCHOR_CENTER);

            // The touch rectangle matches the highlight, widened by margins. Its low bits carry 1,
            // which setTouchValue stores in select_.
            GameView.addTouch(g, 3,
                              select1,
                              select2,
                              detailsW,
                              16,
                              TOUCH_TYPE_SELECT | 1, TouchOption.create(TouchOption.FLAG_TOUCH_F_RECT).margin(30, 30, 5, 10));
        }

        private bool updateDetail()
        {
            // Thirteen rows, matching the length of the score and score1 arrays in drawDetail.
            int length = 13;
            if (length > 0)
            {
                if (canvas_.checkKeyRepeat(MyCanvas.KEY_UP))
                {
                    // Adding length keeps the operand non-negative before %, because C# % keeps
                    // the dividend's sign: from 0, (0 - 1 + 13) % 13 = 12.
                    select_ = (select_ - 1 + length) % length;
                    if (3 < length)
                    {
                        // Moving above the visible window scrolls it up by one row.
                        if (select_ < scrollValue_)
                        {
                            scrollValue_--;
                        }
                        // Wrapping to the last row shows the last four rows: scrollValue_ 9 covers
                        // rows 9 to 12.
                        if (select_ == (length - 1))
                        {
                            scrollValue_ = length - 4;
                        }
                    }
                    if (select_ == 0)
                    {
                        scrollValue_ = 0;
                    }
                }
                else if (canvas_.checkKeyRepeat(MyCanvas.KEY_DOWN))
                {
                    select_ = (select_ + 1) % length;
                    if (3 < length)
                    {
                        // Passing the bottom of the four-row window scrolls down one: with
                        // scrollValue_ 0, select_ 4 exceeds 3, so scrollValue_ becomes 1.
                        if (scrollValue_ + 4 - 1 < select_)
                        {
                            scrollValue_++;
                        }
                    }
                    // Wrapping from row 12 to row 0 resets the scroll to the top.
                    if (select_ == 0)
                    {
                        scrollValue_ = 0;
                    }
                }
            }

            if (apdat_.isPushSoftLabel(AppData.SOFT_MODORU))
            {
                return pop();
            }
            return true;
        }

        private void drawDetail(Graphics g)
        {
            int sx, sy;

            {
                // The detail window is 228x191; the box below holds the four visible rows.
                int[] sxy = AppData.drawWindow(g, -1, LT("最高分详情"), 228, 191, 0, null);
                sx = sxy[0];
                sy = sxy[1];
            }

            AppData.drawBox(g, sx + 10, sy + 39, 207, 144);

            g.setColor(MyCanvas.DEFAULT_COLOR_BLUE);
            g.drawString(apdat_.systemSettingString_[AppData.SYSTEMSTR_PLAY_NAME], sx + 17, sy + 24);
            g.setColor(200, 100, 60);
            g.drawString(LT("<0>P", MyCanvas.commaSeparate(apdat_.getPlayHighscore())), sx + 228 - 17, sy + 24, Graphics.ANCHOR_RIGHT);

            // Row labels come from one comma-separated table entry, and sx1[i] is read for i up to
            // 12.
            string[] sx1 = MyCanvas.split(AppData.STRTBL[AppData.STR_PLAYPOINT_DETAIL], ",");
            string nenka = AppData.STRTBL[AppData.STR_MISYUTOKU];
            int sy1 = 0;
            // A non-zero value becomes a year count of allokscore / 48 + 1. For example, 96 gives
            // 3 years, so sy1 = 21 - 3 = 18, worth 18,000,000 points; sy1 is clamped to 0 past 21
            // years. At zero the not-acquired text shows and the row scores 0.
            int allokscore = apdat_.playPoint[AppData.PLAY_POINT_TITLE_ALL_OK];
            if (allokscore != 0)
            {
                sy1 = (21 - ((allokscore / 48) + 1));
                if (sy1 < 0)
                {
                    sy1 = 0;
                }
                nenka = (allokscore / 48 + 1)
                + LT(AppData.STRTBL[AppData.STR_NEN_SYUTOKU]);
            }

            // Display text per row, in the same order as the labels in sx1 and the points in
            // score1.
            string[] score = { 
                           nenka,
                           YEN(apdat_.playPointMaxMoney),
                           apdat_.playPoint[AppData.PLAY_POINT_MAX_GUEST]+ LT(AppData.STRTBL[AppData.STR_S_NIN]),
                           apdat_.playPoint[AppData.PLAY_POINT_OPEN_PANEL_NUM] + " /" + apdat_.panelEventList.Length,
                           apdat_.playPoint[AppData.PLAY_POINT_OPEN_TOUR_NUM] + " /" + apdat_.tourList.Length,
                           apdat_.playPoint[AppData.PLAY_POINT_OPEN_DISH] + " /" + apdat_.hotelList.Length,
                           apdat_.playPoint[AppData.PLAY_POINT_OPEN_WORK] + " /" + apdat_.workList.Length,
                           apdat_.playPoint[AppData.PLAY_POINT_OPEN_FISH_NUM] + " /" + apdat_.defFishData.Length,
                           apdat_.playPoint[AppData.PLAY_POINT_OPEN_HARVEST] + " /" + (appli.script.PanelData.harvestNameList.Length - 2),
                           apdat_.playPoint[AppData.PLAY_POINT_OPNE_SERVICE] + " /" + apdat_.officeList.Length,
                           apdat_.playPoint[AppData.PLAY_POINT_OPEN_RESEARCH] + " /" + apdat_.researchList.Length,
                           apdat_.playPoint[AppData.PLAY_POINT_FISH_NUM]
                                   +(jp() ? " 条" : string.Empty),
                           apdat_.playPoint[AppData.PLAY_POINT_MAX_FISH_SIZE]+ " cm",
                      };

            // Points per row are each statistic times a fixed weight, e.g. 5 opened panels give
            // 50,000. The int products are widened to long only after multiplying.
            long[] score1 = { 
                            (sy1 * 1000000),
                            apdat_.playPointMaxMoney / 1000             ,
                            apdat_.playPoint[AppData.PLAY_POINT_MAX_GUEST  ] * 100   ,
                            apdat_.playPoint[AppData.PLAY_POINT_OPEN_PANEL_NUM] * 10000 ,
                            apdat_.playPoint[AppData.PLAY_POINT_OPEN_TOUR_NUM] * 10000 ,
                            apdat_.playPoint[AppData.PLAY_POINT_OPEN_DISH    ] * 10000 ,
                            apdat_.playPoint[AppData.PLAY_POINT_OPEN_WORK    ] * 10000 ,
                            apdat_.playPoint[AppData.PLAY_POINT_OPEN_FISH_NUM] * 10000 ,
                            apdat_.playPoint[AppData.PLAY_POINT_OPEN_HARVEST ] * 10000 , 
                            apdat_.playPoint[AppData.PLAY_POINT_OPNE_SERVICE ] * 10000 , 
                            apdat_.playPoint[AppData.PLAY_POINT_OPEN_RESEARCH] * 10000 , 
                            apdat_.playPoint[AppData.PLAY_POINT_FISH_NUM] * 1000          , 
                            apdat_.playPoint[AppData.PLAY_POINT_MAX_FISH_SIZE] * 2000      , 
                      };

            // Inputs for the scroll bar: offset, total rows and visible rows (4).
            int pageOfset = scrollValue_;
            int scrollLength = score1.Length;

            if (pageOfset < 0)
            {
                pageOfset = 0;
            }

            int windowDrawSize = 4;
            // Only a list of three rows or fewer takes this path, and it draws a bar with no
            // range; 13 rows never reach it.
            if (scrollLength - 3 <= 0)
            {
                pageOfset = 0;
                scrollLength = 0;
                windowDrawSize = 1;
            }
            AppData.drawVerticalScroll(g, sx + 220, sy + 40, 5, 145, pageOfset, scrollLength, windowDrawSize);

            // The cursor's slot within the visible window, 0 to 3. It stays 0 if select_ is
            // outside the window, e.g. after a touch on the top page.
            int yazirushi_y = 0;
            if (scrollValue_ == select_)
            {
                yazirushi_y = 0;
            }
            if (scrollValue_ + 1 == select_)
            {
                yazirushi_y = 1;
            }
            if (scrollValue_ + 2 == select_)
            {
                yazirushi_y = 2;
            }
            if (scrollValue_ + 3 == select_)
            {
                yazirushi_y = 3;
            }
            // Rows are 36 pixels apart; the 31-pixel highlight leaves a gap above the separator
            // lines.
            int linesu = 36;
            g.setColor(MyCanvas.DEFAULT_CURSOR_COLOR);
            g.fillRect(sx + 14, sy + 42 + (yazirushi_y) * linesu, 199, 31);

            gc_.setColor(g, 182, 233, 255);
            // Three separators divide the four visible rows, at sy + 75 + i * 36.
            for (int i = 0; i < 3; i++)
            {
                g.drawLine(sx + 10, sy + 75 + i * linesu, sx + 216, sy + 75 + i * linesu);
            }
            int j = 0;

            // Draws up to four rows starting at scrollValue_. j counts the rows drawn and sets
            // their y, and i < score1.Length stops at the end of the list.
            for (int i = scrollValue_; i < scrollValue_ + 4; i++)
            {
                if (i < score1.Length)
                {

                    g.setColor(MyCanvas.DEFAULT_COLOR_BLUE);
                    g.drawString(sx1[i], sx + 17, sy + 45 + j * linesu);
                    g.drawString(score[i], sx + 200, sy + 45 + j * linesu, Graphics.ANCHOR_RIGHT);
                    g.drawString("→", sx + 63, sy + 60 + j * linesu);
                    g.setColor(200, 100, 60);
                    g.drawString(LT("<0>P", MyCanvas.commaSeparate(score1[i])), sx + 200, sy + 45 + 4 + 11 + j * linesu, Graphics.ANCHOR_RIGHT);
                    // Each row's touch type carries its row index i in the low bits, so touching a
                    // row stores i in select_ through setTouchValue.
                    GameView.addTouch(g, 11,
                              sx + 14,
                              sy + 42 + (j) * linesu,
                              199,
                              31,
                              TOUCH_TYPE_SELECT | i);
                    j++;
                }

            }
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

        /// <summary>
        /// Changes state and refreshes the soft labels together, so the labels match the new mode.
        /// </summary>
        private void changeState(int state)
        {
            state_ = state;
            setSoftLabel();
        }

        /// <summary>
        /// Reads the id pair for the current state, maps each id through AppData.softLabels_, and
        /// passes the pair to the base overload.
        /// </summary>
        private void setSoftLabel()
        {
            int[] labels = softLabels_[state_];
            if (labels == null)
            {
                return;
            }
            int l = labels[0];
            int r = labels[1];

            setSoftLabel(AppData.softLabels_[l], AppData.softLabels_[r]);
        }

        public override int getTouchValue(int type, int index)
        {
            // The row index is stripped, so every select touch returns the current select_ and
            // every scroll touch the current scrollValue_; other types go to the base form.
            type &= TOUCH_TYPE_MASK;
            switch (type)
            {
                case TOUCH_TYPE_SELECT:
                    {
                        return select_;
                    }
                case TOUCH_TYPE_SCROLL:
                    {
                        return scrollValue_;
                    }
                default:
                    {
                        return base.getTouchValue(type, index);
                    }
            }
        }

        public override void setTouchValue(int type, int value)
        {
            // Mirrors getTouchValue: the index bits are dropped, and the value the touch layer
            // supplies is stored directly without range checks.
            type &= TOUCH_TYPE_MASK;
            switch (type)
            {
                case TOUCH_TYPE_SELECT:
                    {
                        select_ = value;
                        break;
                    }
                case TOUCH_TYPE_SCROLL:
                    {
                        scrollValue_ = value;
                        break;
                    }
                default:
                    {
                        base.setTouchValue(type, value);
                        break;
                    }
            }
        }
    }
}
