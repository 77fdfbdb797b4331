/*
 * A stackable sub-form that serves as a message dialog, a yes/no prompt and a vertical menu, with
 * the save menu as the one menu type whose items, drawing and input are handled here. The form
 * stack pushes and pops instances, calls init once, then update each frame, while draw renders
 * them. Dialogs cycle the button choice with left and right and pop on confirm with result_ set.
 * The save menu builds its items in init and reads input through frameMenu. For two of its choices
 * it pushes a confirmation dialog and checks that dialog's result_ on the next update. The shared
 * select_ field holds both the highlighted button and the menu row, and touch input writes it
 * through setTouchValue.
 */
using System;

using bririlin.unity.form;
using appli.resource;
using appli.surface;
using mySystem.ui;
using mySystem.surface;
using mySystem.common;
using mySystem.util;



namespace form
{
    /// <summary>
    /// One class holds every sub-form variant, and type_ chooses its layout and input handling. The
    /// TYPE_ values are also row indices into configData_.
    /// </summary>
    public class SubForm : MyFormBase
    {


        public static readonly int TYPE_TALK = 0;
        public static readonly int TYPE_DIALOG = 1;
        public static readonly int TYPE_MAIN_MENU = 2;
        public static readonly int TYPE_INFO_MENU = 3;
        public static readonly int TYPE_SYSTEM_MENU = 4;
        public static readonly int TYPE_EVENT = 5;
        public static readonly int TYPE_CONFIG = 6;
        public static readonly int TYPE_MANUAL = 7;
        public static readonly int TYPE_SAVE = 8;
        public static readonly int TYPE_NEWS = 9;
        public static readonly int TYPE_WAIT = 10;
        public static readonly int TYPE_CLEARPOINT = 11;
        public static readonly int TYPE_ENDING = 12;
        public static readonly int TYPE_NO_MYMENU = 13;
        public static readonly int TYPE_SAVE_MENU = 14;
        public static readonly int TYPE_SORT_MENU = 15;
        /// <summary>
        /// Must stay within 0..15, because init reads configData_[type_] without a range check.
        /// </summary>
        public int type_;

        /// <summary>
        /// One row per TYPE_ value, in the same order. init reads column 0 as the left soft label
        /// and column 1 as the right soft label.
        /// </summary>
        private static readonly int[][] configData_ = {
           new int[]{AppData.SOFT_NONE, AppData.SOFT_NONE   , 13    }, // TALK,
           new int[]{AppData.SOFT_NONE, AppData.SOFT_MODORU , 13    }, // DIALOG,
           new int[]{AppData.SOFT_SAVE, AppData.SOFT_MODORU , 3     }, // MAIN_MENU,
           new int[]{AppData.SOFT_NONE, AppData.SOFT_MODORU , 3     }, // INFO_MENU,
           new int[]{AppData.SOFT_NONE, AppData.SOFT_MODORU , 3     }, // SYSTEM_MENU,
           new int[]{AppData.SOFT_NONE, AppData.SOFT_NONE   , 13    }, // EVENT,
           new int[]{AppData.SOFT_NONE, AppData.SOFT_MODORU , 12    }, // CONFIG,
           new int[]{AppData.SOFT_NONE, AppData.SOFT_MODORU , 13    }, // MANUAL,
           new int[]{AppData.SOFT_NONE, AppData.SOFT_MODORU , 13    }, // SAVE,
           new int[]{AppData.SOFT_NONE, AppData.SOFT_MODORU , 13    }, // NEWS,
           new int[]{AppData.SOFT_NONE, AppData.SOFT_NONE   , 13    }, // WAIT,
           new int[]{AppData.SOFT_NONE, AppData.SOFT_MODORU , 0     }, // Clearpoint
           new int[]{AppData.SOFT_NONE, AppData.SOFT_NONE   , 0     }, // Ending
           new int[]{AppData.SOFT_NONE, AppData.SOFT_NONE   , 13    }, // TYPE_NO_MYMENU
           new int[]{AppData.SOFT_NONE, AppData.SOFT_MODORU , 0     }, // TYPE_SAVE_MENU
           new int[]{AppData.SOFT_MODORU, AppData.SOFT_MODORU , 0     }, // TYPE_SORT_MENU
       };

        /// <summary>
        /// Menu ids are stored as the first element of each menus_ entry and index MENU_STR
        /// directly. Ids 0 through 28 match the 29 strings in order.
        /// </summary>
        private static readonly int MENU_SYSTEM = 0;
        private static readonly int MENU_SAVE = 1;
        private static readonly int MENU_CONFIG = 2;
        private static readonly int MENU_TUTORIAL = 3;
        private static readonly int MENU_RANKING = 4;
        private static readonly int MENU_EXIT = 5;


        private static readonly int MENU_CONTINUE = 6;
        private static readonly int MENU_NEWGAME = 7;
        private static readonly int MENU_DELETE = 8;

        private static readonly int MENU_BUILD = 9;
        private static readonly int MENU_INFO = 10;
        private static readonly int MENU_HOTEL_INFO = 11;
        private static readonly int MENU_REPORT = 12;
        private static readonly int MENU_CUSTOMER = 13;
        private static readonly int MENU_PURCHASE = 14;
        private static readonly int MENU_INVEST = 15;
        private static readonly int MENU_ITEM = 16;
        private static readonly int MENU_TITLE = 17;

        private static readonly int MENU_GUIDEBOOK = 18;
        private static readonly int MENU_FACILITY_LIST = 19;
        private static readonly int MENU_CUSTOMER_LIST = 20;
        private static readonly int MENU_DICTIONARY = 21;


        public static readonly int MENU_SORT_POPULARITY = 22;
        public static readonly int MENU_SORT_MOOD = 23;
        public static readonly int MENU_SORT_CHARGE = 24;
        public static readonly int MENU_SORT_VISITOR = 25;
        public static readonly int MENU_SORT_PROFIT = 26;

        private static readonly int MENU_FRIEND = 27;
        private static readonly int MENU_MATCHING = 28;


        /// <summary>
        /// Position n is the label for menu id n, so a new id needs its string inserted at the same
        /// index.
        /// </summary>
        private static readonly string[] MENU_STR = {
                "系统", "保存", "变更设置", "游戏玩法", "网络排名", "结束游戏", "继续游戏", "从头开始", "删除",

                "建筑", "情报", "旅馆情报", "收支报告", "客层", "购入", "投资", "道具", "返回标题", "说明书",
            "设施一览", "住宿一览", "相性辞典"

            , "人气", "景色", "费用", "使用", "利益", "好友", "其他旅馆"
        };


        private static readonly int MENUSTATE_DISABLE = 0;
        private static readonly int MENUSTATE_ENABLE = 1;

        public static readonly string BUTTONSTR_HAI_IIE = "是\t否";

        /// <summary>
        /// Paired with the 262144 touch tag in getTouchValue and setTouchValue.
        /// </summary>
        private int scrollMaximum_;
        private int scrollValue_;

        /// <summary>
        /// result_ starts at -1 and keeps that value when a dialog is closed with the back soft
        /// key. Callers can therefore tell a cancel apart from a chosen button index.
        /// </summary>
        public int dialogId_ = -1;
        public int result_ = -1;
        /// <summary>
        /// Set again by every constructor and cleared by the first update. Until then _draw skips
        /// the form, which avoids drawing it before it has processed a frame.
        /// </summary>
        public bool untilActiveHide_ = true;

        /// <summary>
        /// Shared cursor: the chosen button index for dialogs and the chosen row of menus_ for
        /// menus. Touch handling reads and writes it through the 131072 tag.
        /// </summary>
        private int select_;
        private int[] selectPosition_;
        private int x_, y_;

        /// <summary>
        /// Counts update calls. drawMenu divides it by 6 to make the selection cursor bob.
        /// </summary>
        private int loopCounter_ = 0;
        /// <summary>
        /// Opening-animation step for menus. frameMenu raises it from 0 to a cap of 3, and drawMenu
        /// scales the item images by frame_/3.
        /// </summary>
        private int frame_ = 0;
        private int frame2_ = 0;

        private string name_;
        /// <summary>
        /// Each entry is {menuId, state}, appended by addMenu in display order. frameMenu returns
        /// the chosen entry itself.
        /// </summary>
        private int[][] menus_;
        /// <summary>
        /// Button labels, produced by splitting the tab-separated string in initDialog.
        /// </summary>
        private string[] selectButtons_;
        public int value1_, value2_, value3_;
        private string text_;

        private string[] textAry_;
        private int textIdx_;
        private int pagesNum_;

        public int page_;
        public int humanCharaIndex_;
        /// <summary>
        /// Confirmation dialog pushed by the save menu. After it closes, updateSaveMenu reads its
        /// result_ and then clears the reference.
        /// </summary>
        private SubForm dialog_;
        private string talkArg_;
        private int nextIndex_;

        /// <summary>
        /// A millisecond timestamp. While less than 500 ms have passed since it was set, draw
        /// clears the touch components each frame.
        /// </summary>
        public long touchInvalidTime_;

        public int humanIndex_;

        /////////////////////////////////////////////////////
        // for guide books
        private bool guideBookExplain_;
        private int guideBookExplainFrame_;

        public int buildFrame_;

        public int workerFrame_;

        public int[] list1_, list2_, list3_;
        public int[][] qlist1_;

        /// <summary>
        /// For TYPE_SAVE, the dialog buttons are drawn only when this equals 2.
        /// </summary>
        private int saveState_ = 0;


        static readonly int NEWS_LINES = 6;


        public int arg1_, arg2_;
        /// <summary>
        /// Frames to wait. While it is positive, update only redraws and counts down, and _draw
        /// renders nothing.
        /// </summary>
        public int wait_;

        private bool inputMode_;
        private int inputFig_;

        public static readonly int BUILDUPMODE_SELECT = 0;
        public static readonly int BUILDUPMODE_POWERUP = 1;
        public int buildupMode_;
        public int buildupValue_;

        public object notes_;
        public static readonly int HOTELINFOPAGE_MAIN = 0;
        public static readonly int HOTELINFOPAGE_REPORT = 1;
        public static readonly int HOTELINFOPAGE_LOG = 2;
        public static readonly int HOTELINFOPAGE_END = 3;

        /// <summary>
        /// Indices into the parallel CONFIG_ arrays below. Each array has six entries in this
        /// order.
        /// </summary>
        protected static readonly int CONFIG_QUALITY = 0;
        protected static readonly int CONFIG_SPEED = 1;
        protected static readonly int CONFIG_BGM = 2;
        protected static readonly int CONFIG_SE = 3;
        protected static readonly int CONFIG_CURRENCY = 4;
        protected static readonly int CONFIG_ORIENTATION = 5;
        protected static readonly string[] CONFIG_NAMES = { "画面", "速度", "BGM", "音效", "货币单位", "画面旋转" };
        /// <summary>
        /// Choice labels for each setting. The two volume settings have empty arrays and so carry
        /// no fixed labels here.
        /// </summary>
        protected static readonly string[][] CONFIG_VALUE_NAMES = {
            new string[]{ "画质优先", "速度优先" },
            new string[]{ "高速", "普通" },
            new string[0],
            new string[0],
            new string[]{ "金", "美元" },
            new string[]{ "自动", "固定" }
        };
        protected static readonly int[] CONFIG_VALUES = { 393216, 458752, 524288, 589824, 655360, 720896 };
        protected static readonly bool[] CONFIG_VALUE_REVERSE = { true, true, false, false, false, false };
        protected static readonly int[] CONFIG_VALUE_MAX = { 2, 2, 6, 6, 2, 2 };

        /// <summary>
        /// Leaves type_ at 0 (TYPE_TALK). The dialog factories set type_ themselves after calling
        /// this constructor.
        /// </summary>
        public SubForm() : base(AppData.FORMID_SUB)
        {
            this.untilActiveHide_ = true;
        }
        public SubForm(int type) : base(AppData.FORMID_SUB)
        {
            this.type_ = type;
            this.select_ = 0;
            this.untilActiveHide_ = true;
        }
        /// <summary>
        /// x and y become the drawing origin that drawMenu applies to the menu rows.
        /// </summary>
        public SubForm(int type, int x, int y) : base(AppData.FORMID_SUB)
        {
            this.type_ = type;
            this.x_ = x;
            this.y_ = y;
            this.select_ = 0;
            this.untilActiveHide_ = true;
        }

        public string toString()
        {
            return ("SubForm:" + this.type_);
        }

        ////////////////////////////////////////////////////////////
        // dialog
        ////////////////////////////////////////////////////////////

        public void initDialog(string text, string buttons)
        {
            this.x_ = 0;
            this.y_ = 0;
            this.select_ = 0;
            this.text_ = text;
            if (buttons.Length == 0)
            {
                buttons = ("了解");
            }
            this.selectButtons_ = StringUtil.split(buttons, "\t");
        }

        /// <summary>
        /// Builds an unpushed TYPE_DIALOG form. The caller pushes it and later reads result_.
        /// </summary>
        public static SubForm makeDialog(string text, string buttons)
        {
            SubForm subForm = new SubForm();
            subForm.type_ = TYPE_DIALOG;
            subForm.initDialog(text, buttons);
            return subForm;
        }

        public static SubForm makeDialog(string text)
        {
            SubForm subForm = SubForm.makeDialog(text, string.Empty);
            return subForm;
        }

        /// <summary>
        /// defaultSelect picks the highlighted button. The save menu passes 1 so that the second
        /// button is highlighted first.
        /// </summary>
        public static SubForm makeDialog(string text, string buttons, int defaultSelect)
        {
            SubForm subForm = SubForm.makeDialog(text, buttons);
            subForm.select_ = defaultSelect;
            return subForm;
        }

        /// <summary>
        /// A two-button dialog with TYPE_NO_MYMENU. In update, confirming index 0 also opens a web
        /// page after the pop.
        /// </summary>
        public static SubForm makeNoMymenu(string text)
        {
            SubForm subForm = SubForm.makeDialog(text, "是\t否");
            subForm.type_ = TYPE_NO_MYMENU;
            return subForm;
        }

        ////////////////////////////////////////////////////////////
        // control
        ////////////////////////////////////////////////////////////

        public override bool init()
        {
            base.init();
            this.frame_ = 0;
            int leftLabel = form.SubForm.configData_[this.type_][0];
            int rightLabel = form.SubForm.configData_[this.type_][1];
            if (mySystem.common.Config.TRIAL_VERSION && this.isMenu())
            {
                leftLabel = AppData.SOFT_SITE;
            }
            this.setSoftLabel(appli.resource.AppData.softLabels_[leftLabel], appli.resource.AppData.softLabels_[rightLabel]);
            if (type_ == TYPE_SAVE_MENU)
            {
                this.initSaveMenu();
            }
            return true;
        }


        /// <summary>
        /// Enables the origin for the save menu only when the bottom form of the stack is the title
        /// form. Otherwise _draw or drawMenu sets it.
        /// </summary>
        public override void draw(mySystem.ui.Graphics g)
        {
            base.draw(g);
            bririlin.unity.form.FormBase bottomForm = this.formMan_.getForm(0);
            int bottomId = bottomForm.getId();
            if (bottomId == appli.resource.AppData.FORMID_TITLE && this.type_ == TYPE_SAVE_MENU)
            {
                g.setOriginEnabled(true);
            }
            // The finally block resets the origin and disables it even if _draw throws or returns
            // early. This keeps forms drawn later from inheriting this form's offset.
            try
            {
                this._draw(g);
            }
            finally
            {
                g.setOrigin(0, 0);
                g.setOriginEnabled(false);
                if (this.touchInvalidTime_ != 0L && java.lang.System.currentTimeMillis() - this.touchInvalidTime_ < 500L)
                {
                    GameView.getInstance().clearTouchComponent();
                }
            }
        }

        /// <summary>
        /// Decides whether the form is visible before drawing it.
        /// </summary>
        private void _draw(mySystem.ui.Graphics g)
        {
            if (untilActiveHide_ || wait_ > 0)
            {
                return;
            }

            // A non-menu form that is not on top stays visible only if the top form is a SubForm
            // that is a menu or has the same type_. Every form between them must also be a menu
            // SubForm. The loop starts one below the top because the top form was checked just
            // before it.
            if (!this.isMenu() && !this.apdat_.isTopForm(this))
            {
                bririlin.unity.form.FormBase topForm = this.formMan_.getTopForm();
                if (topForm.getId() != appli.resource.AppData.FORMID_SUB)
                {
                    return;
                }
                form.SubForm topSubForm = (form.SubForm)topForm;
                if (!topSubForm.isMenu() && topSubForm.type_ != this.type_)
                {
                    return;
                }
                for (int i = this.formMan_.getFormsNum() - 2; i >= 0; i--)
                {
                    bririlin.unity.form.FormBase formBase = this.formMan_.getForm(i);
                    if (formBase == this)
                    {
                        break;
                    }
                    if (formBase.getId() != appli.resource.AppData.FORMID_SUB ||
                            !((form.SubForm)formBase).isMenu())
                    {
                        return;
                    }
                }
            }
            // The main menu stays drawn while inactive, but the other menu types disappear once
            // another form becomes active above them.
            if (this.isMenu() && this.type_ != form.SubForm.TYPE_MAIN_MENU &&
                    !this.active())
            {
                return;
            }
            mySystem.ui.Font font = g.getFont();
            if (type_ == TYPE_DIALOG ||
                type_ == TYPE_SAVE ||
                type_ == TYPE_NO_MYMENU)
            {
                // Draws the window frame and gets its position. The origin is then shifted so that
                // the box drawn at (26,90) lands 11 and 27 pixels inside the window.
                int[] dialogData = this.apdat_.DrawWindow(g, 210, 110, 0, "消息");
                g.setOriginEnabled(true);
                g.setOrigin(dialogData[0] - 26 + 11, (dialogData[1] - 90) + 27);
                
                this.apdat_.DrawBox(g, 26, 90, 213, 148);

                TextLayout.draw(g, text_, 26, 105, 187, 32, Graphics.getColorOfRGB(37, 35, 54),
                        6, Graphics.ANCHOR_CENTER | Graphics.ANCHOR_MIDDLE);
                // Buttons use a shared width equal to the widest label plus 2. That way every
                // highlight has the same size.
                if (type_ != TYPE_SAVE || this.saveState_ == 2)
                {
                    float buttonWidth = 0f;
                    for (int j = 0; j < this.selectButtons_.Length; j++)
                    {
                        float textWidth = font.stringWidthF(this.selectButtons_[j]);
                        if (buttonWidth < textWidth)
                        {
                            buttonWidth = textWidth;
                        }
                    }
                    buttonWidth += 2f;
                    for (int k = 0; k < this.selectButtons_.Length; k++)
                    {
                        // Buttons are spaced 65 apart and centred on x=120, using integer
                        // division. For example, with two buttons 65/2 gives 32, so the buttons
                        // sit at x=88 and x=153. A single button sits at 120.
                        int buttonX = 120 - (this.selectButtons_.Length - 1) * 65 / 2 + k * 65;
                        if (k == this.select_)
                        {
                            g.setColor(Graphics.getColorOfRGB(255, 157, 187));
                            g.fillRect((float)buttonX - buttonWidth / 2f - 5f - (float)appli.resource.AppData.FILL_MARGIN_W,
                                    (float)(154 - appli.resource.AppData.FILL_MARGIN_H),
                                    buttonWidth + 10f + (float)(appli.resource.AppData.FILL_MARGIN_W << 1),
                                    (float)(14 + (appli.resource.AppData.FILL_MARGIN_H << 1)));
                        }
                        g.setColor(Graphics.getColorOfRGB(37, 35, 54));
                        g.drawString(this.selectButtons_[k], (float)buttonX, 155f,
                                Graphics.ANCHOR_CENTER);
                        // A single button registers one touch region. With several buttons, each
                        // gets its own rectangle whose value is the 131072 tag ORed with its index
                        // k, which setTouchValue writes into select_.
                        if (this.selectButtons_.Length == 1)
                        {
                            GameView.addTouch(2);
                        }
                        else
                        {
                            GameView.addTouch(g, 2, (int)(buttonX - buttonWidth / 2f - 5f),
                                    154, (int)(buttonWidth + 10f), 14,
                                    131072 | k);
                        }
                    }
                }
                g.setOriginEnabled(false);
            }
            else if (type_ == TYPE_SAVE_MENU)
            {
                this.drawSaveMenu(g);
            }
        }
        public override bool finish()
        {
            base.finish();
            return true;
        }

        public override bool resume()
        {
            base.resume();
            return true;
        }

        /// <summary>
        /// Runs each frame. It clears untilActiveHide_, then handles any pending wait_, and then
        /// handles input for the dialog types or the save menu.
        /// </summary>
        public override bool update()
        {
            base.update();
            form.FormManager formManager = form.FormManager.getInstance();
            this.untilActiveHide_ = false;
            // When wait_ reaches 0 in this frame, the code falls through and handles input in the
            // same update.
            if (this.wait_ > 0)
            {
                this.formMan_.drawAllForms();
                this.wait_--;
                if (this.wait_ > 0)
                {
                    return true;
                }
            }
            // If more than one direction key is held, the key buffer is cleared, so a diagonal
            // press does not move the cursor.
            int pressedKeys = 0;
            if (this.canvas_.checkKeyState(mySystem.ui.MyCanvas.KEY_UP))
            {
                pressedKeys++;
            }
            if (this.canvas_.checkKeyState(mySystem.ui.MyCanvas.KEY_DOWN))
            {
                pressedKeys++;
            }
            if (this.canvas_.checkKeyState(mySystem.ui.MyCanvas.KEY_LEFT))
            {
                pressedKeys++;
            }
            if (this.canvas_.checkKeyState(mySystem.ui.MyCanvas.KEY_RIGHT))
            {
                pressedKeys++;
            }
            if (pressedKeys > 1)
            {
                this.canvas_.clearKeyBuffer();
            }
            // The modulus brings the counter back to 0 when it reaches int.MaxValue, so it never
            // overflows.
            this.loopCounter_ = (this.loopCounter_ + 1) % 2147483647;
            if (this.type_ == TYPE_DIALOG || this.type_ == TYPE_NO_MYMENU)
            {
                this.formMan_.drawAllForms();
                // Left and right wrap around the buttons. With two buttons and select_ at 0,
                // pressing left gives (0-1+2)%2 = 1.
                if (this.canvas_.checkKeyRepeat(mySystem.ui.MyCanvas.KEY_RIGHT))
                {
                    this.select_ = (this.select_ + 1) % this.selectButtons_.Length;
                }
                else
                {
                    if (this.canvas_.checkKeyRepeat(mySystem.ui.MyCanvas.KEY_LEFT))
                    {
                        this.select_ = (this.select_ - 1 + this.selectButtons_.Length) % this.selectButtons_.Length;
                    }
                    else
                    {
                        if (this.canvas_.checkKeyPulse(mySystem.ui.MyCanvas.KEY_SELECT) ||
                                (mySystem.common.Config.DEBUG_CMD &&
                                        this.canvas_.checkKeyState(mySystem.ui.MyCanvas.KEY_6)))
                        {
                            // The result is stored before the pop, so the form below can read
                            // result_ once it is on top again.
                            this.result_ = this.select_;
                            formManager.pop();
                            // Only the first button of a TYPE_NO_MYMENU dialog opens a page, and
                            // jp() chooses which page.
                            if (type_ == TYPE_NO_MYMENU && result_ == 0)
                            {
                                if (jp())
                                {
                                    mySystem.ui.MyCanvas.openBrowser("http://games.example/android/faq.html#licence");
                                }
                                else
                                {
                                    mySystem.ui.MyCanvas.openBrowser("http://games.example/android/en/faq.html#licence");
                                }
                            }
                        }
                        else
                        {
                            // The back soft key pops without changing result_, so it stays at its
                            // earlier value, -1 for a new dialog.
                            if (this.apdat_.isPushSoftLabel(appli.resource.AppData.SOFT_MODORU))
                            {
                                formManager.pop();
                            }
                        }
                    }
                }
            }
            else
            {
                if (type_ == TYPE_SAVE_MENU)
                {
                    return this.updateSaveMenu();
                }
            }
            return true;
        }


        ////////////////////////////////////////////////////////////
        // save menu
        ////////////////////////////////////////////////////////////

        private void initSaveMenu()
        {
            this.addMenu(MENU_CONTINUE, 1);
            this.addMenu(MENU_NEWGAME, 1);
            this.addMenu(MENU_DELETE, 1);
        }

        /// <summary>
        /// Runs each frame for the save menu. Continue pops at once with result_ 0. New game and
        /// delete set result_ to 1 and 2 and push a confirmation dialog.
        /// </summary>
        private bool updateSaveMenu()
        {
            // On the first update after the confirmation closes, a result_ of 0 (the first button)
            // pops the save menu with result_ still 1 or 2. Any other answer drops the dialog and
            // returns to menu input.
            if (this.dialog_ != null)
            {
                if (this.dialog_.result_ == 0)
                {
                    return this.pop();
                }
                this.dialog_ = null;
            }
            // null means nothing was chosen this frame. frameMenu may already have popped the form
            // after a back press.
            int[] selectedMenu = this.frameMenu();
            if (selectedMenu != null)
            {
                int menuId = selectedMenu[0];
                if (menuId == MENU_CONTINUE)
                {
                    this.result_ = 0;
                    return this.pop();
                }
                if (menuId == MENU_NEWGAME)
                {
                    this.result_ = 1;
                    this.dialog_ = form.SubForm.makeDialog("覆盖当前存档", form.SubForm.BUTTONSTR_HAI_IIE, 1);
                    return this.push(this.dialog_);
                }
                if (menuId == MENU_DELETE)
                {
                    this.result_ = 2;
                    this.dialog_ = form.SubForm.makeDialog("删除当前存档", form.SubForm.BUTTONSTR_HAI_IIE, 1);
                    return this.push(this.dialog_);
                }
            }
            return true;
        }

        /// <summary>
        /// Draws the items with width index 1 and adds a lowest-priority touch region for the
        /// second soft key.
        /// </summary>
        private void drawSaveMenu(Graphics g)
        {
            this.drawMenu(g, 1);
            GameView.addTouch(4, GameView.KEYID_SOFT2, TouchOption.create(TouchOption.FLAG_MIN_PRIORITY));
        }

        ////////////////////////////////////////////////////////////
        // menu (system menu, config menu)
        ////////////////////////////////////////////////////////////

        private void addMenu(int menuId, int state)
        {
            if (this.menus_ == null)
            {
                this.menus_ = new int[0][];
            }
            int[][] newMenus = new int[this.menus_.Length + 1][];
            if (this.menus_.Length > 0)
            {
                Array.Copy(this.menus_, 0, newMenus, 0, this.menus_.Length);
            }
            newMenus[newMenus.Length - 1] = new int[]
			{
				menuId,
				state
			};
            this.menus_ = newMenus;
        }

        /// <summary>
        /// type chooses the row width: 0 gives 82, 1 gives 75 and 2 gives 42. Rows are 32 pixels
        /// tall and drawn from the form's x_, y_ origin.
        /// </summary>
        private void drawMenu(mySystem.ui.Graphics g, int type)
        {
            g.setOriginEnabled(true);
            g.setOrigin(this.x_, this.y_);
            int itemHeight = 32;
            int[] itemWidths = new int[]
			{
				82,
				75,
				42
			};
            int itemWidth = itemWidths[type];
            int baseX = 0;
            int baseY = 0;
            for (int i = 0; i < this.menus_.Length; i++)
            {
                int[] menu = this.menus_[i];
                // The image is drawn at 70*frame_/3 by 32*frame_/3. At frame_ 1 that is 23 by 10,
                // and at frame_ 3 it reaches full size. The selected row passes itemHeight where
                // the other rows pass 0.
                if (i == this.select_)
                {
                    g.drawImage(this.apdat_.getCommonImg(appli.resource.AppData.COMMON_IMG_SUB_MENU),
                            (float)(baseX + 1), (float)(baseY + 1 + itemHeight * i), 0f, (float)itemHeight, (float)(70 * this.frame_ / 3),
                            (float)(32 * this.frame_ / 3));
                }
                else
                {
                    g.drawImage(this.apdat_.getCommonImg(appli.resource.AppData.COMMON_IMG_SUB_MENU), (float)(baseX + 1), (float)(baseY + 1 + itemHeight * i), 0f, 0f, (float)(70 * this.frame_ / 3),
                            (float)(32 * this.frame_ / 3));
                }
                int textX = baseX + 10;
                if (type == 0)
                {
                    textX += 10;
                }
                int itemY = baseY + 5 + itemHeight * i;
                int drawX = 0;
                int drawY = itemY + 6;
                // Every menu type except the main menu gets a touch rectangle for each row, tagged
                // 131072 | i. Sort and save menus shift their text left by 6 and 2 pixels.
                if (this.type_ != TYPE_MAIN_MENU)
                {
                    if (this.type_ == TYPE_SAVE_MENU)
                    {
                        drawX = textX - 2;
                    }
                    else
                    {
                        if (this.type_ == TYPE_SORT_MENU)
                        {
                            drawX = textX - 6;
                        }
                        else
                        {
                            drawX = textX;
                        }
                    }
                    GameView.addTouch(g, 9, baseX, baseY + itemHeight * i, itemWidth, itemHeight, 131072 | i);
                }
                // The selected label is raised by one pixel.
                if (i == this.select_)
                {
                    drawY--;
                }

                gc_.setColor(g, Graphics.WHITE);
                gc_.drawStringBold(g, MENU_STR[menu[0]], drawX, drawY, Graphics.getColorOfRGB(50, 74, 132));

                // The cursor is drawn only while this menu is the top form. loopCounter_/6%2 moves
                // it by one pixel, switching every six updates.
                if (i == this.select_ && this.apdat_.isTopForm(this))
                {
                    int cursorOffset = 0;
                    if (type == 2)
                    {
                        cursorOffset = 3;
                    }
                    g.drawImage(this.apdat_.getCommonImg(appli.resource.AppData.COMMON_IMG_COMMON),
                            (float)(baseX + 1 + itemWidth + 1 + cursorOffset + this.loopCounter_ / 6 % 2 - 12),
                           (float)(baseY + 5 + itemHeight * i + 8), 174f, 50f, 16f, 10f);
                }
            }
            g.setOriginEnabled(false);
        }

        private int[] frameMenu()
        {
            return this.frameMenu(-1);
        }

        /// <summary>
        /// Advances the opening animation and moves the selection with up and down, wrapping in
        /// both directions. It returns the selected {menuId, state} entry on confirm, and right
        /// also confirms for the main, system and info menus. On back, or left for those menus, it
        /// sets result_ to backResult, pops, and returns null. Callers must not touch menus_ for a
        /// null result, because menus_ must be non-empty for the modulus to work.
        /// </summary>
        private int[] frameMenu(int backResult)
        {
            this.frame_++;
            if (this.frame_ > 3)
            {
                this.frame_ = 3;
            }
            this.formMan_.drawAllForms();
            if (this.canvas_.checkKeyRepeat(mySystem.ui.MyCanvas.KEY_UP))
            {
                this.select_ = (this.select_ + this.menus_.Length - 1) % this.menus_.Length;
            }
            if (this.canvas_.checkKeyRepeat(mySystem.ui.MyCanvas.KEY_DOWN))
            {
                this.select_ = (this.select_ + 1) % this.menus_.Length;
            }
            if (this.canvas_.checkKeyPulse(mySystem.ui.MyCanvas.KEY_SELECT) ||
                    ((this.type_ == TYPE_MAIN_MENU||this.type_ == TYPE_SYSTEM_MENU||
                    this.type_ == TYPE_INFO_MENU)
                            && this.canvas_.checkKeyPulse(mySystem.ui.MyCanvas.KEY_RIGHT)))
            {
                // frame_ is forced to its final step and everything is redrawn before returning,
                // so the chosen menu shows fully open.
                this.frame_ = 3;
                this.formMan_.drawAllForms();
                return this.menus_[this.select_];
            }
            if (this.apdat_.isPushSoftLabel(AppData.SOFT_MODORU) ||
                    ((this.type_ == TYPE_MAIN_MENU|| this.type_ == TYPE_SYSTEM_MENU ||
                    this.type_ == TYPE_INFO_MENU) && this.canvas_.checkKeyPulse(mySystem.ui.MyCanvas.KEY_LEFT)))
            {
                this.result_ = backResult;
                this.pop();
            }
            else
            {
                if (this.apdat_.isPushSoftLabel(AppData.SOFT_SITE))
                {
                    mySystem.ui.MyCanvas.openBrowser(mySystem.common.Config.URL_SITE);
                }
            }
            return null;
        }

        /// <summary>
        /// These five types use the menu drawing and visibility rules. All other types are treated
        /// as dialogs or plain forms.
        /// </summary>
        public bool isMenu()
        {
            return (this.type_ == TYPE_MAIN_MENU || this.type_ == TYPE_SYSTEM_MENU
                    || this.type_ == TYPE_SAVE_MENU || this.type_ == TYPE_INFO_MENU 
                    || this.type_ == TYPE_SORT_MENU);
        }
        /// <summary>
        /// Only the high 16 bits of type are kept, which removes the index in the low bits. Tag
        /// 131072 maps to select_, tag 262144 maps to scrollValue_, and other tags go to the base
        /// form.
        /// </summary>
        public override int getTouchValue(int type, int index)
        {
            type &= -65536;
            switch (type)
            {
                case 131072:
                    return this.select_;
                case 262144:
                    return this.scrollValue_;
            }
            return base.getTouchValue(type, index);
        }

        /// <summary>
        /// Touch input uses this to write the selection or scroll position with the same tag
        /// masking as getTouchValue. Other tags go to the base form.
        /// </summary>
        public override void setTouchValue(int type, int value)
        {
            type &= -65536;
            switch (type)
            {
                case 131072:
                    this.select_ = value;
                    break;
                case 262144:
                    this.scrollValue_ = value;
                    break;
                default:
                    base.setTouchValue(type, value);
                    break;
            }
        }

    }
}
