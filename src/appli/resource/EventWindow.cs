using System;
using System.Collections.Generic;
using mySystem;
using mySystem.ui;
using form;
using appli.obj;
using appli.script;
using appli.objectBase;
using mySystem.lib.graphics;
using mySystem.lib.counter;
using mySystem.util;
using appli.surface;
using mySystem.surface;

using ext.util;

namespace appli.resource
{
    public class EventWindow
    {
        /// <summary>
        /// Number of text lines on one news page. It is used three times: as the grouping argument
        /// when createNewsWindow splits the text, as the TextLayout line spacing, and as the
        /// multiplier of the page scroll offset in draw (newsFocus_ * 18 * NEWS_LINES, which is 108
        /// pixels per page).
        /// </summary>
        private const int NEWS_LINES = 6;

        /// <summary>
        /// Canvas singleton captured by the constructor. Every key read, soft-label update and
        /// drawing call in this class goes through it.
        /// </summary>
        private MyCanvas gc_;
        /// <summary>
        /// AppData singleton captured by the constructor. It gives access to the player, the master
        /// lists (cards, research, titles, hotels), sound and the field map, so every window reads
        /// and changes game state through this reference.
        /// </summary>
        private AppData ap_;

        /// <summary>
        /// Window kinds stored in winType_. process and draw compare winType_ against these values
        /// to pick a branch, so each factory must pass exactly one of them to the constructor.
        /// </summary>
        public static readonly int TYPE_TALK = 0;
        public static readonly int TYPE_EVENT = 1;
        public static readonly int TYPE_NEWS = 2;
        public static readonly int TYPE_DIALOG = 3;
        public static readonly int TYPE_FUN_LIST = 4;
        public static readonly int TYPE_TITLE = 5;
        public static readonly int TYPE_HARVEST = 6;
        public static readonly int TYPE_TOUR_DETAIL = 8;
        public static readonly int TYPE_CHANGE_ITEM = 9;
        public static readonly int TYPE_CARD_SHOP = 10;
        public static readonly int TYPE_USE_CARD = 11;
        public static readonly int TYPE_OPEN_TOUR = 12;
        public static readonly int TYPE_RESEARCH = 13;
        public static readonly int TYPE_PLAY_POINT = 14;
        public static readonly int TYPE_SYSTEM_MENU = 15;
        public static readonly int TYPE_MONEY_TABLE = 16;
        public static readonly int TYPE_PRESENT = 17;
        public static readonly int TYPE_RANKING = 18;
	
        /// <summary>
        /// Kind of this window. It is set once in the constructor and decides which process, draw,
        /// select_ and scrollValue_ branch runs.
        /// </summary>
        private int winType_;
        /// <summary>
        /// Value that the owner reads after this window closes. The card shop creates its child
        /// talks and dialogs with a shop step here, then copies shopTalk_.afterExeNum into
        /// shopExeNum_ when that child finishes, so this field picks the shop's next step.
        /// </summary>
        public int afterExeNum;
        /// <summary>
        /// Frame counter advanced at the start of every process call. The research list uses it for
        /// the pulsing highlight and for switching its money/percent caption every 40 frames.
        /// </summary>
        private int frame_;

        //TALK用変数
        public static readonly int TALK_CHAR_HITUJI = -1;
        /// <summary>
        /// One MyString per source text entry, built from that entry's lines by
        /// MyCanvas.toStrCustomArray. The paged text shown on screen comes from textAry_ and
        /// textLay_.
        /// </summary>
        private MyString[] talkStr_;
        /// <summary>
        /// Index in textAry_ of the page now loaded into textLay_. Once the SELECT key moves it
        /// past the last page, process returns RETURN_STATE_END.
        /// </summary>
        private int talkFocus_;
        /// <summary>
        /// Portrait choice for the talk window. A negative value such as TALK_CHAR_HITUJI draws the
        /// assistant image and name, while any other value is passed to ap_.getHumanImg together
        /// with talkCharName_.
        /// </summary>
        private int talkCharIndex_;
        private string talkCharName_ = string.Empty;
        /// <summary>
        /// Talk pages after every text entry has been split at "#@", so one entry can give several
        /// pages that are shown in order.
        /// </summary>
        private string[] textAry_;
        /// <summary>
        /// Text renderer shared by talk and news windows. Talk windows reveal each page gradually
        /// and use isEnd/flush; news windows flush at once and scroll by page.
        /// </summary>
        private TextLayout textLay_;

        //EVENT用変数
        public static readonly int EVENT_TYPE_HAPPY = 0;
        /// <summary>
        /// These event kinds are stored in eventType. The happy and sad layout in draw also uses
        /// eventType directly as an index into a two-entry image table, so EVENT_TYPE_HAPPY and
        /// EVENT_TYPE_SAD have to keep the values 0 and 1.
        /// </summary>
        public static readonly int EVENT_TYPE_SAD = 1;
        public static readonly int EVENT_TYPE_OK_BUS = 2;
        public static readonly int EVENT_TYPE_OK_TRAIN = 3;
        public static readonly int EVENT_TYPE_OK_NEW_TRAIN = 4;
        public static readonly int EVENT_TYPE_GET_TITLE = 5;
        public static readonly int EVENT_TYPE_ENDING = 6;
        public static readonly int EVENT_TYPE_OPNE_PANEL = 7;
        public static readonly int EVENT_TYPE_OPEN_DISH = 8;
        public static readonly int EVENT_TYPE_OPEN_SERVICE = 9;
        public static readonly int EVENT_TYPE_GET_RANKING = 10;

        /// <summary>
        /// Lines of the event message, drawn centered one under another at 16-pixel spacing while
        /// the growing clip reveals them.
        /// </summary>
        private string[] eventText_;
        private int eventType;
        /// <summary>
        /// Animation clock of an event window. Twice its pass count is both the height of the clip
        /// that reveals the text and the delay before SELECT may close the window.
        /// </summary>
        private Counter eventAnimCount_;
        /// <summary>
        /// Keeps the event jingle to the first process call. It is set to true as soon as the sound
        /// has been started.
        /// </summary>
        private bool eventSeCheck_;
        /// <summary>
        /// Panel type that draw gives to MapChip2.draw for open-panel, open-dish and open-service
        /// events. The factories leave it at 0, so the code that queues such an event sets it right
        /// after creating the window.
        /// </summary>
        public int eventOpenPanelType;

        //NEWS用変数
        private string[][] newsText_;
        /// <summary>
        /// Index of the news page being shown. LEFT and RIGHT wrap it within newsText_.Length, and
        /// SELECT moves it forward until the last page closes the window.
        /// </summary>
        private int newsFocus_;
        private string newsHeadLine_ = string.Empty;

        //DIALOG用変数
        private string[] dialogText_;
        /// <summary>
        /// Message text for a dialog or event window. Dialog windows pass it to drawDialog, which
        /// lays it out with TextLayout.
        /// </summary>
        private string text_;
        public static readonly int DIALOG_TYPE_OK = 0;
        public static readonly int DIALOG_TYPE_YES_NO = 1;
        /// <summary>
        /// DIALOG_TYPE_OK or DIALOG_TYPE_YES_NO. It decides whether LEFT/RIGHT toggle the focus,
        /// which return code SELECT gives, and which buttons drawDialog draws.
        /// </summary>
        private int dialogType_;
        /// <summary>
        /// Chosen answer of a dialog, AppData.YES or AppData.NO. It is public because a harvest
        /// window reads and writes its child dialog's focus directly through select_.
        /// </summary>
        public int dialogFocus_;

        //FUN_LIST用変数
        public static readonly int FUN_LIST_MODE_LOCK = 0;
        /// <summary>
        /// Fan-list display modes. LOCK only shows the current values; UP_DOWN first flashes the
        /// deltas, then adds funAddList_ into funList_ and rolls the changed numbers into place.
        /// </summary>
        public static readonly int FUN_LIST_MODE_UP_DOWN = 1;
        private int funListMode_ = FUN_LIST_MODE_LOCK;
        /// <summary>
        /// Fan values, one row per drawn category, each row holding two columns that are drawn as
        /// the male and female bars. UP_DOWN mode changes these arrays in place and keeps every
        /// value within 0 to 999.
        /// </summary>
        private int[][] funList_;
        /// <summary>
        /// Deltas with the same shape as funList_. A zero cell keeps a static number; a positive or
        /// negative cell is flashed and then animated.
        /// </summary>
        private int[][] funAddList_;
        /// <summary>
        /// Counter behind the UP_DOWN animation. In step 0 its flag makes the deltas blink and its
        /// pass count ends the flashing; in step 1 its pass count (capped at 12 by draw) controls
        /// the rolling numbers.
        /// </summary>
        private Counter funListAnimeCount_;
        /// <summary>
        /// UP_DOWN phase: 0 flashes the deltas, 1 rolls the new values in, 2 waits for SELECT or
        /// back to close.
        /// </summary>
        private int funListAnimeStep_;

        //TITLE用変数
        private int titleFocus_;
        /// <summary>
        /// Worker sprite whose happy animation decorates the event and title windows; process
        /// starts or resets that animation.
        /// </summary>
        private ObjectBase workerHappy_;

        //HARVEST用変数
        private static readonly int HARVEST_PRO_SELECT = 0;
        /// <summary>
        /// Harvest window steps: choose an item, confirm it in a yes/no dialog, then play the
        /// queued result windows.
        /// </summary>
        private static readonly int HARVEST_PRO_DECIDE = 1;
        private static readonly int HARVEST_PRO_RESULT = 2;
        private int harvestExeNum_;
        /// <summary>
        /// Packed copy of the player's harvest list. Each row is {count held, discovered flag,
        /// index into ap_.player.harvestList}; discovered rows are moved to the front and the rest
        /// stay {0, NO, -1}.
        /// </summary>
        private int[][] harvestList_;
        /// <summary>
        /// Page of six rows shown in the harvest list. It wraps within the page count that process
        /// works out from the discovered rows.
        /// </summary>
        private int harvestPageFocus_;
        /// <summary>
        /// Cursor row within the current page, 0 to 5. The absolute row is harvestPageFocus_ * 6 +
        /// harvestFocus_.
        /// </summary>
        private int harvestFocus_;
        /// <summary>
        /// Yes/no confirmation opened when an item is chosen. While it is not null, select_ sends
        /// touch input to it and draw shows only the dialog.
        /// </summary>
        private EventWindow harvestDialog_;

        /// <summary>
        /// Slots in useHarvestCheck_ for the three unlock checks made after using a harvest item;
        /// USE_HARVEST_ALL_NUM gives the array size.
        /// </summary>
        private static readonly int USE_HARVEST_OPEN_SEARVICE = 0;
        private static readonly int USE_HARVEST_OPEN_TOUR = 1;
        private static readonly int USE_HARVEST_OPEN_DISH = 2;
        private static readonly int USE_HARVEST_ALL_NUM = 3;
        /// <summary>
        /// Result of each unlock check: the index of what was unlocked, or -1. When the result
        /// queue finishes, a parade starts only if all three slots are -1.
        /// </summary>
        private int[] useHarvestCheck_;
        /// <summary>
        /// Queue of talk and event windows shown after a harvest item is used. The front entry is
        /// processed and drawn, and is removed when it returns RETURN_STATE_END.
        /// </summary>
        private List<object> harvestSubEvent_;
        /// <summary>
        /// Whether this use raised one of the player's stock limits. It decides which parade copy
        /// starts when nothing was unlocked.
        /// </summary>
        private bool stockSizeUp_;

        //CHANGE_ITEM用変数
        private static readonly int CHANGE_ITEM_SELECT = 0;
        /// <summary>
        /// Item-change steps: choose a category (rod, reel, line, lure), then choose an owned item
        /// of that category.
        /// </summary>
        private static readonly int CHANGE_ITEM_DETAIL_SELECT = 1;
        private int changeItemExeNum_ = CHANGE_ITEM_SELECT;
        /// <summary>
        /// Category row 0 to 3. It indexes the local {ROD, REEL, LINE, LURE} table that process and
        /// draw both build.
        /// </summary>
        private int changeItemFocus_;
        /// <summary>
        /// Indexes of the items owned in the chosen category, packed at the front and padded with
        /// AppData.ERR_NUM. It is rebuilt every time a category is chosen.
        /// </summary>
        private int[] changeItemList_;
        /// <summary>
        /// Row in changeItemList_ that the cursor is on in the detail step; SELECT equips the item
        /// at that row.
        /// </summary>
        private int changeItemTypeFocus_;

        //CARD_SHOP用変数
        private static readonly int SHOP_PRO_FIRST_TALK = 0;
        /// <summary>
        /// Card-shop steps: opening talk, buying list, full-inventory talk, a step that shows any
        /// child talk or dialog and then moves to that child's afterExeNum, and the closing talk.
        /// </summary>
        private static readonly int SHOP_PRO_BUY = 1;
        private static readonly int SHOP_PRO_FULL = 2;
        private static readonly int SHOP_PRO_ERR = 3;
        private static readonly int SHOP_PRO_END = 4;
        /// <summary>
        /// Cards offered in this visit, ordered by rank with master card 25 put in front. A bought
        /// card that still had shop stock is removed from the list.
        /// </summary>
        private List<object> shopCardList_;
        /// <summary>
        /// Purchases left in this visit. It starts at 2, and reaching 0 makes the shop answer with
        /// its closing talk.
        /// </summary>
        private int shopBuyNum_;
        private int shopFocus_;
        private int shopExeNum_ = SHOP_PRO_FIRST_TALK;
        /// <summary>
        /// Current child talk or dialog of the shop. Its afterExeNum gives the shop step to move to
        /// when it finishes.
        /// </summary>
        private EventWindow shopTalk_;

        //USE_CARD用変数
        private int useCardFocus_;
        /// <summary>
        /// Index of the first of the eight visible card rows. It scrolls together with
        /// useCardFocus_ and can also be set through scrollValue_ by touch.
        /// </summary>
        private int useCardWorkFocus_;
        /// <summary>
        /// Master card indexes of the cards the player has found, packed at the front and padded
        /// with AppData.ERR_NUM up to the full card count.
        /// </summary>
        private int[] useCardList_;

        //OPEN_TOUR用変数
        private TourList openTourList;
        /// <summary>
        /// Animation clock of the tour-opening window. Twice its pass count reveals the text and
        /// gates closing.
        /// </summary>
        private Counter openTourCount_;
        private bool openTourSeCheck_;

        //RESARCH用変数
        private static readonly int RESEARCH_PRO_SELECT = 0;
        /// <summary>
        /// Research steps: choose a research, set an amount to invest, show the confirmation, then
        /// play any queued first-time windows.
        /// </summary>
        private static readonly int RESEARCH_PRO_RATE_CHAGE = 1;
        private static readonly int RESEARCH_PRO_REGIST_DIALOG = 2;
        private static readonly int RESEARCH_PRO_FIRST = 3;
        private int researchExeNum_;
        private int researchFocus_;
        private int researchWorkFocus_;
        /// <summary>
        /// Amount waiting to be invested, changed in steps of 10,000 and kept between 0 and what
        /// the player can afford and the research still accepts.
        /// </summary>
        private int researchAddMoney_;
        /// <summary>
        /// Row in the invest panel: 0 is the amount row that LEFT/RIGHT change, 1 is the confirm
        /// button that SELECT presses.
        /// </summary>
        private int researchAddMoneyFocus_;
        /// <summary>
        /// Queue of first-time windows added after an investment; it is shown in the
        /// RESEARCH_PRO_FIRST step.
        /// </summary>
        private List<object> researchSubEvent_;
        /// <summary>
        /// Master research indexes shown in the list, packed at the front and padded with
        /// AppData.ERR_NUM.
        /// </summary>
        private int[] researchList_;

        //PLAY_POINT用変数
        private int playPointFocus_;
        /// <summary>
        /// First of the four visible play-point rows.
        /// </summary>
        private int playWorkPointFocus_;

        //SYSTEM_MENU
        public static readonly int SYSTEM_MENU_SETTING = 1;
        /// <summary>
        /// Menu kinds given to createSystemMenuWindow and stored in systemMenuType_.
        /// </summary>
        public static readonly int SYSTEM_MENU_HELP = 2;
        public static readonly int SYSTEM_MENU_NETRANK = 3;
        public static readonly int SYSTEM_MENU_GAMEEND = 4;
        public static readonly int SYSTEM_MENU_SAVE = 0;
        public static readonly int SYSTEM_MENU_GO_SITE = 5;

        private int systemMenuType_;
        private int systemExeNum_;

        /// <summary>
        /// Money-table period 0 to 2. The page number in the title is mapped from it: 2 is page 1,
        /// 0 is page 2, 1 is page 3.
        /// </summary>
        private int moneyTableFocus_;

        /// <summary>
        /// Present steps: choose whether to pay for an appraisal, the appraisal animation, the
        /// result, the step that grants the reward, and the not-enough-money notice.
        /// </summary>
        private static readonly int PRESENT_PRO_SELECT = 0;
        private static readonly int PRESENT_PRO_CHECK = 1;
        private static readonly int PRESENT_PRO_RESULT = 2;
        private static readonly int PRESENT_PRO_END = 3;
        private static readonly int PRESENT_PRO_NO_MONEY = 4;
        
        /// <summary>
        /// Number of frames the appraisal bar takes to fill. After a quarter (15) and after a half
        /// (30) the worker animation speeds up and the balloon bobs faster.
        /// </summary>
        private static readonly int PRESENT_BAR_MAX_COUNT = 60;

        private int presentExeNum_;
        /// <summary>
        /// Map chip that holds the present. Its presentFlag is cleared when the present is
        /// discarded or granted.
        /// </summary>
        private MapChip2 presentChip;
        private int presentFocus_;
        /// <summary>
        /// Percent chance that the appraisal gives the panel's harvest item. It starts from the
        /// chip level and connected panels, is capped at 100, and the player may raise it in steps
        /// of 5.
        /// </summary>
        private int presentGetRate_;
        /// <summary>
        /// Rate worked out by the factory. The player cannot lower presentGetRate_ below it, and
        /// the cost doubles for every 5 points above it.
        /// </summary>
        private int presentGetBaseRate_;
        /// <summary>
        /// Kind of reward decided by the appraisal. It also indexes the result message table in
        /// draw and picks the icon.
        /// </summary>
        private int presentGetType_;
        /// <summary>
        /// Reward value whose meaning follows presentGetType_: an amount of food, work points or
        /// money, a card index, or a harvest index.
        /// </summary>
        private int presentGetFocus_;
        private string presetName_ = string.Empty;
        /// <summary>
        /// Price of the appraisal now shown: the player's present-open price shifted left once for
        /// every 5 points the rate was raised.
        /// </summary>
        private int presentJudgeCost_;
        /// <summary>
        /// Appraisal animation phase: 0 fills the bar, 1 plays the smoke effect and then moves to
        /// the result step.
        /// </summary>
        private int presentAnimeStep_;
        private int presentAnimeCount_;
        /// <summary>
        /// Frames the bar has been filling, capped at PRESENT_BAR_MAX_COUNT when phase 0 ends.
        /// </summary>
        private int presentAnimeBarCount_;
        private ObjectBase workerR_;
        private ObjectBase workerL_;
        private ObjectBase smokeEffect_;
        /// <summary>
        /// Vertical offsets cycled every two counts of presentAnimeCount_ to make the present
        /// balloon bob up and down.
        /// </summary>
        private int[] balloonPosTable_ = new int[] { 0, 1, 2, 2, 3, 2, 2, 1 };

        //RANKING用変数
        private int rankingPageFocus_;
        /// <summary>
        /// One list of names per ranking page, with the player's name at the player's own position.
        /// </summary>
        private List<object>[] rankingList_;

        /// <summary>
        /// Shared blink timer for the "next" arrow. It is only counted on frames where the arrow
        /// may be shown, because it sits on the right side of &amp;&amp; checks.
        /// </summary>
        private Counter blinkCount_ = new Counter(6);

        /// <summary>
        /// Return codes of process. THIS keeps the window open, END closes it, and the two DIALOG
        /// codes report which button a dialog was closed with.
        /// </summary>
        public static readonly int RETURN_STATE_THIS = 0;
        public static readonly int RETURN_STATE_DIALOG_YES = 1;
        public static readonly int RETURN_STATE_DIALOG_NO = 2;
        public static readonly int RETURN_STATE_END = 3;

        /// <summary>
        /// Only the factories below call this. It records the kind and after-value and caches the
        /// singletons; every other field is set by the factory for that kind.
        /// </summary>
        private EventWindow(int type, int after)
        {
            winType_ = type;
            afterExeNum = after;
            gc_ = MyCanvas.getInstance();
            ap_ = AppData.getInstance();
        }

        /// <summary>
        /// Shorthand for gc_, used by the talk, fan-list and harvest code for key pulses and random
        /// numbers.
        /// </summary>
        private MyCanvas canvas_
        {
            get
            {
                return gc_;
            }
        }

        /// <summary>
        /// Generic "selected row" of the window, mapped onto the focus field of the current kind
        /// and step so that touch ids with type 131072 can read and move the cursor. Kinds without
        /// their own field fall back to ap_.inProFocus_.
        /// </summary>
        public int select_
        {
            get
            {
                if (winType_ == TYPE_USE_CARD)
                {
                    return useCardFocus_;
                }
                if (winType_ == TYPE_RESEARCH)
                {
                    if (researchExeNum_ == RESEARCH_PRO_RATE_CHAGE)
                    {
                        return researchAddMoneyFocus_;
                    }
                    return researchFocus_;
                }
                // The card shop has its own focus only in the buying step; in its talk steps the
                // shared ap_.inProFocus_ is used.
                if (winType_ == TYPE_CARD_SHOP && shopExeNum_ == SHOP_PRO_BUY)
                {
                    return shopFocus_;
                }
                if (winType_ == TYPE_CHANGE_ITEM)
                {
                    if (changeItemExeNum_ == CHANGE_ITEM_SELECT)
                    {
                        return changeItemFocus_;
                    }
                    return changeItemTypeFocus_;
                }
                if (winType_ == TYPE_DIALOG)
                {
                    return dialogFocus_;
                }
                if (winType_ == TYPE_PRESENT)
                {
                    return presentFocus_;
                }
                if (winType_ == TYPE_HARVEST)
                {
                    // While the confirm dialog is open, the selection is the dialog's yes/no focus
                    // and not the list row, so a tap on a dialog button changes the answer.
                    if (harvestDialog_ != null)
                    {
                        return harvestDialog_.dialogFocus_;
                    }
                    return harvestFocus_;
                }
                return ap_.inProFocus_;
            }
            // Mirrors the getter branch for branch, so a value written by setTouchValue is the one
            // the getter returns afterwards.
            set
            {
                if (winType_ == TYPE_USE_CARD)
                {
                    useCardFocus_ = value;
                }
                else if (winType_ == TYPE_RESEARCH)
                {
                    if (researchExeNum_ == RESEARCH_PRO_RATE_CHAGE)
                    {
                        researchAddMoneyFocus_ = value;
                    }
                    else
                    {
                        researchFocus_ = value;
                    }
                }
                else if (winType_ == TYPE_CARD_SHOP && shopExeNum_ == SHOP_PRO_BUY)
                {
                    shopFocus_ = value;
                }
                else if (winType_ == TYPE_CHANGE_ITEM)
                {
                    if (changeItemExeNum_ == CHANGE_ITEM_SELECT)
                    {
                        changeItemFocus_ = value;
                    }
                    else
                    {
                        changeItemTypeFocus_ = value;
                    }
                }
                else if (winType_ == TYPE_DIALOG)
                {
                    dialogFocus_ = value;
                }
                else if (winType_ == TYPE_PRESENT)
                {
                    presentFocus_ = value;
                }
                else if (winType_ == TYPE_HARVEST)
                {
                    if (harvestDialog_ != null)
                    {
                        harvestDialog_.dialogFocus_ = value;
                    }
                    else
                    {
                        harvestFocus_ = value;
                    }
                }
                else
                {
                    ap_.inProFocus_ = value;
                }
            }
        }

        /// <summary>
        /// First visible row for the kinds that scroll through touch: use-card and research. Other
        /// kinds read 0 and ignore writes.
        /// </summary>
        private int scrollValue_
        {
            get
            {
                if (winType_ == TYPE_USE_CARD)
                {
                    return useCardWorkFocus_;
                }
                if (winType_ == TYPE_RESEARCH)
                {
                    return researchWorkFocus_;
                }
                return 0;
            }
            set
            {
                if (winType_ == TYPE_USE_CARD)
                {
                    useCardWorkFocus_ = value;
                }
                else if (winType_ == TYPE_RESEARCH)
                {
                    researchWorkFocus_ = value;
                }
                else
                {
                }
            }
        }

        /// <summary>
        /// Talk window that applies repParam placeholder replacement by default.
        /// </summary>
        public static EventWindow createTalkWindow(int after, int charIndex, string name, string[] text, string repParam)
        {
            return createTalkWindow(after, charIndex, name, text, repParam, true);
        }
    
        public static EventWindow createTalkWindow(int after, int charIndex, string name, string[] text, string repParam, bool replace)
        {
            EventWindow new_win = new EventWindow(TYPE_TALK, after);
            // Only the string references are copied; strings are immutable, so the replacement
            // below stores new strings in workText and leaves text unchanged.
            string[] workText = new string[text.Length];
            Array.Copy(text, workText, text.Length);

            // With replace false, the strings are used as given; createTalkWindow overloads rely
            // on this for text that is already final.
            if (replace)
            {
                for (int i = 0; i < workText.Length; i++)
                {
                    workText[i] = MyCanvas.replace(workText[i], repParam);
                }
            }

            new_win.talkStr_ = new MyString[text.Length];
            for (int j = 0; j < text.Length; j++)
            {
                // Tabs act as line breaks inside one talk page.
                workText[j] = workText[j].Replace('\t', '\n');
                new_win.talkStr_[j] = new MyString(MyCanvas.toStrCustomArray(MyCanvas.split(workText[j], "\n"), 4, 14), 16, 4, 0);
            }
            new_win.talkFocus_ = 0;
            new_win.talkCharIndex_ = charIndex;
            new_win.talkCharName_ = name;
            new_win.talkFocus_ = 0;

            // Each entry can contain several pages separated by "#@"; they are flattened into one
            // list in order.
            List<string> list = new List<string>();
            for (int i = 0; i < workText.Length; i++)
            {
                string[] textParts = StringUtil.split(workText[i], "#@");
                for (int j = 0; j < textParts.Length; j++)
                {
                    list.Add(textParts[j]);
                }
            }

            new_win.textAry_ = list.ToArray();

            // The TextLayout flag is true only when the debug config and English language are both
            // active.
            new_win.textLay_ = new TextLayout(mySystem.common.Config.DEBUG && Language.english());
            new_win.textLay_.setSize(172, 60);
            new_win.textLay_.setSpeed(3000);
            new_win.textLay_.setColor(Graphics.getColorOfRGB(30, 30, 30));
            new_win.textLay_.setLineSpace(4);
            // Loads the first page; process loads the later ones as SELECT advances talkFocus_.
            new_win.textLay_.setText(new_win.textAry_[0]);
            new_win.textLay_.setTextCheckSize();
            return new_win;
        }
        
        /// <summary>
        /// Builds an event window from entry eventIndex of ap_.evMsgList. The message is split at
        /// tabs into display lines and, when repParam is not empty, each line has its placeholders
        /// replaced. The event kind comes from the entry's type.
        /// </summary>
        public static EventWindow createEventWindow(int after, int eventIndex, string repParam)
        {
            EventWindow new_win = new EventWindow(TYPE_EVENT, after);

            EvMsgData evData = new_win.ap_.evMsgList[eventIndex];
            new_win.eventText_ = MyCanvas.split(evData.messegeText, "\t");

            // An empty repParam skips the per-line replacement.
            if (0 < repParam.Length)
            {
                for (int i = 0; i < new_win.eventText_.Length; i++)
                {
                    new_win.eventText_[i] = MyCanvas.replace(new_win.eventText_[i], repParam);
                }
            }
            // text_ is localized with the same repParam; the event drawing uses eventText_.
            new_win.text_ = Lib.LT(evData.messegeText, repParam);
            new_win.eventType = evData.type;
            // Counter restarted for this window; its pass count drives the text reveal and the
            // close delay.
            new_win.eventAnimCount_ = new Counter(0);
            new_win.eventSeCheck_ = false;
            // Worker sprite for the "ok" event kinds, whose happy animation process starts.
            new_win.workerHappy_ = new ObjectBase(ObjectBase.OBJ_TYPE_NONE);
            return new_win;
        }

        /// <summary>
        /// Event window with the kind and text given directly. The text is split with sepParam
        /// instead of tabs; the harvest flow passes "\n" here.
        /// </summary>
        public static EventWindow createEventWindow(int after, int type, string text, string sepParam)
        {
            EventWindow new_win = new EventWindow(TYPE_EVENT, after);

            new_win.text_ = Lib.LT(text);
            // The display lines are split from the raw text, while text_ holds the localized copy.
            new_win.eventText_ = MyCanvas.split(text, sepParam);
            new_win.eventType = type;
            new_win.eventAnimCount_ = new Counter(0);
            new_win.eventSeCheck_ = false;
            new_win.workerHappy_ = new ObjectBase(ObjectBase.OBJ_TYPE_NONE);
            return new_win;
        }
    
        /// <summary>
        /// News window that applies repParam placeholder replacement by default.
        /// </summary>
        public static EventWindow createNewsWindow(int after, string headLine, string text, string repParam)
        {
            return createNewsWindow(after, headLine, text, repParam, true);
        }

        /// <summary>
        /// Removes tabs, optionally fills placeholders, and splits the text into pages for
        /// newsText_. textLay_ gets the whole text, and draw scrolls it by one page height per
        /// newsFocus_.
        /// </summary>
        public static EventWindow createNewsWindow(int after, string headLine, string text, string repParam, bool replace)
        {
            EventWindow new_win = new EventWindow(TYPE_NEWS, after);

            // Tabs are removed rather than turned into line breaks as in talk windows.
            string workText = text.Replace("\t", string.Empty);
            if (replace)
            {
                workText = MyCanvas.replace(workText, repParam);
            }

            // Its length becomes the page count that process wraps newsFocus_ within and that draw
            // shows as "n/m".
            new_win.newsText_ = MyCanvas.toStrCustomArray(MyCanvas.split(workText, "\n"), NEWS_LINES, 12);
            new_win.newsHeadLine_ = headLine;
            new_win.newsFocus_ = 0;

            new_win.textLay_ = new TextLayout(false);
            new_win.textLay_.setSize(146, 106);
            new_win.textLay_.setColor(Graphics.getColorOfRGB(37, 35, 54));
            new_win.textLay_.setLineSpace(NEWS_LINES);
            new_win.textLay_.setText(workText);

            // News text appears at once instead of being typed out.
            new_win.textLay_.flush();
            return new_win;
        }
    
        /// <summary>
        /// Dialog whose default focus is AppData.YES.
        /// </summary>
        public static EventWindow createDialogWindow(int after, string text, int type)
        {
            return createDialogWindow(after, text, type, AppData.YES);
        }

        /// <summary>
        /// Dialog with the text localized, the kind set and a chosen starting focus. dialogText_
        /// keeps the lines split at "\n"; drawing uses text_.
        /// </summary>
        public static EventWindow createDialogWindow(int after, string text, int type, int defFocus)
        {
            EventWindow new_win = new EventWindow(TYPE_DIALOG, after);

            text = Lib.LT(text);
            new_win.text_ = text;
            // The split takes a third argument true; the drawing path uses text_ and not these
            // lines.
            new_win.dialogText_ = MyCanvas.split(text, "\n", true);
            new_win.dialogType_ = type;
            new_win.dialogFocus_ = defFocus;
            return new_win;
        }

        /// <summary>
        /// OK-only dialog whose text can contain tab line breaks and repParam placeholders. Line
        /// breaks are turned into &lt;br&gt; for text_, which drawDialog lays out.
        /// </summary>
        public static EventWindow createDialogWindow(int after, string text, string repParam)
        {
            EventWindow new_win = new EventWindow(TYPE_DIALOG, after);
            // Tabs are turned into newlines before localizing so that both the split lines and the
            // <br> text keep the same breaks.
            string workText = string.Copy(text.Replace("\t", "\n"));
            workText = Lib.LT(workText, repParam);
            // The <br> form is what TextLayout draws inside drawDialog.
            new_win.text_ = workText.Replace("\n", "<br>");
            new_win.dialogText_ = MyCanvas.split(workText, "\n", true);
            new_win.dialogType_ = DIALOG_TYPE_OK;
            new_win.dialogFocus_ = AppData.YES;
            return new_win;
        }
    
        /// <summary>
        /// Fan-list window. The arrays are stored by reference, so in UP_DOWN mode process writes
        /// the new values straight into the caller's funList_ rows.
        /// </summary>
        public static EventWindow createFunListWindow(int after, int mode, int[][] funList, int[][] addList)
        {
            EventWindow new_win = new EventWindow(TYPE_FUN_LIST, after);
            new_win.funListMode_ = mode;
            // funList_ and addList must have the same number of rows with at least two columns
            // each; process and draw index both with the same i.
            new_win.funList_ = funList;
            new_win.funAddList_ = addList;
            // An interval of 8; step 0 ends once its pass count goes above 7, or at once if SELECT
            // sets it to 8.
            new_win.funListAnimeCount_ = new Counter(8);
            new_win.funListAnimeStep_ = 0;
            return new_win;
        }
    
        /// <summary>
        /// Title-list window. The loop leaves titleFocus_ on the highest index whose openTitle
        /// entry is YES; for YES at 0, 2 and 5 it starts at 5.
        /// </summary>
        public static EventWindow createTitleWindow(int after)
        {
            EventWindow new_win = new EventWindow(TYPE_TITLE, after);
            new_win.workerHappy_ = new ObjectBase(ObjectBase.OBJ_TYPE_NONE);

            // If no title is open, titleFocus_ stays 0.
            for (int i = 0; i < new_win.ap_.player.openTitle.Length; i++)
            {
                if (new_win.ap_.player.openTitle[i] == AppData.YES)
                {
                    new_win.titleFocus_ = i;
                }
            }

            // The worker sprite is created a second time here, replacing the one made above.
            new_win.workerHappy_ = new ObjectBase(ObjectBase.OBJ_TYPE_NONE);
            return new_win;
        }

        /// <summary>
        /// Harvest-item window. Discovered entries of the player's harvest list are copied in order
        /// to the front of harvestList_, each keeping its original index. Example: flags NO, YES,
        /// YES give rows {count1, YES, 1}, {count2, YES, 2}, {0, NO, -1}. The menu's "new" mark for
        /// harvest info is cleared on opening.
        /// </summary>
        public static EventWindow createHarvestWindow(int after)
        {
            EventWindow new_win = new EventWindow(TYPE_HARVEST, after);
            // harvestList_ has as many rows as the player's list, so the row indexes and original
            // indexes share one range.
            new_win.harvestList_ = new int[new_win.ap_.player.harvestList.Length][];
            for (int i = 0; i < new_win.harvestList_.Length; i++)
            {
                new_win.harvestList_[i] = new int[3];
                new_win.harvestList_[i][0] = 0;
                new_win.harvestList_[i][1] = AppData.NO;
                new_win.harvestList_[i][2] = -1;
            }

            // k is the next free packed row; only discovered entries use one.
            int k = 0;
            for (int i = 0; i < new_win.harvestList_.Length; i++)
            {
                if (new_win.ap_.player.harvestList[i][1] == AppData.YES)
                {
                    new_win.harvestList_[k][0] = new_win.ap_.player.harvestList[i][0];
                    new_win.harvestList_[k][1] = new_win.ap_.player.harvestList[i][1];
                    new_win.harvestList_[k][2] = i;
                    k++;
                }
            }

            new_win.harvestExeNum_ = HARVEST_PRO_SELECT;
            new_win.harvestPageFocus_ = 0;
            new_win.harvestFocus_ = 0;
            // Filled with zeros; process replaces all three slots before the result step reads
            // them.
            new_win.useHarvestCheck_ = new int[USE_HARVEST_ALL_NUM];
            new_win.harvestSubEvent_ = new List<object>();
            new_win.stockSizeUp_ = false;
            // Clears the harvest menu's "new" mark because the list is now being looked at.
            AppData.getInstance().deleteMenuNewMark(AppData.CALL_MENU_INFO_HARVEST);
            return new_win;
        }

        /// <summary>
        /// Item-change window that starts at the category list with no owned-item list yet. It
        /// clears the "new" mark of its menu entry.
        /// </summary>
        public static EventWindow createChangeItem(int after)
        {
            EventWindow new_win = new EventWindow(TYPE_CHANGE_ITEM, after);
            new_win.changeItemExeNum_ = CHANGE_ITEM_SELECT;
            new_win.changeItemFocus_ = 0;
            new_win.changeItemList_ = null;
            new_win.changeItemTypeFocus_ = 0;
            // Clears the item-change menu's "new" mark on opening.
            AppData.getInstance().deleteMenuNewMark(AppData.CALL_MENU_FISH_CHANGE_ITEM);
            return new_win;
        }

        /// <summary>
        /// Makes one card-shop visit. Five different cards are picked at random from stocked ranks
        /// 1 to 3 that are not TYPE_DESTROY, plus up to two stocked rank-4 cards; the picks are
        /// sorted by rank, master card 25 is put in front, and an opening talk is prepared. The
        /// first pool needs at least five cards, because each pick removes its card and indexes the
        /// pool with getRandInt(workList.Count).
        /// </summary>
        public static EventWindow createCardShopWindow(int after)
        {
            EventWindow new_win = new EventWindow(TYPE_CARD_SHOP, after);
            // Number of purchases allowed in this visit.
            new_win.shopBuyNum_ = 2;
            new_win.shopCardList_ = new List<object>();
            List<object> workList = new List<object>();
            // First pool: cards the shop has in stock (shopHaveNum not 0), of rank 1 to 3,
            // excluding TYPE_DESTROY.
            for (int i = 0; i < new_win.ap_.cardList.Length; i++)
            {
                int workRank = new_win.ap_.cardList[i].cardRank;
                int workShopNum = new_win.ap_.cardList[i].shopHaveNum;
                if (workShopNum != 0)
                {
                    if (1 <= workRank && workRank <= 3)
                    {
                        if (new_win.ap_.cardList[i].defType != CardList.TYPE_DESTROY)
                        {
                            workList.Add(new_win.ap_.cardList[i]);
                        }
                    }
                }
            }
            // Five picks without repeats: each picked card is removed from the pool before the
            // next draw.
            for (int i = 0; i < 5; i++)
            {
                CardList cardList = (CardList)workList[new_win.gc_.getRandInt(workList.Count)];
                new_win.shopCardList_.Add(cardList);
                workList.Remove(cardList);
            }

            workList.Clear();
            // Second pool: stocked rank-4 cards only.
            for (int i = 0; i < new_win.ap_.cardList.Length; i++)
            {
                int workRank = new_win.ap_.cardList[i].cardRank;
                int workShopNum = new_win.ap_.cardList[i].shopHaveNum;
                if (workShopNum != 0)
                {
                    if (workRank == 4)
                    {
                        workList.Add(new_win.ap_.cardList[i]);
                    }
                }
            }
            // Two independent tries, each adding one more rank-4 card when it succeeds, so zero,
            // one or two are added.
            for (int i = 0; i < 2; i++)
            {
                // Passes when the random value is at most 40.
                if (new_win.gc_.getRandInt(100) <= (40))
                {
                    CardList cardList = (CardList)workList[new_win.gc_.getRandInt(workList.Count)];
                    new_win.shopCardList_.Add(cardList);
                    workList.Remove(cardList);
                }
            }

            // Copies the picks in their pick order so they can be re-added sorted.
            workList = new List<object>();
            for (int i = 0; i < new_win.shopCardList_.Count; i++)
            {
                CardList cardList = (CardList)new_win.shopCardList_[i];
                workList.Add(cardList);
            }

            new_win.shopCardList_.Clear();
            // Sorts by rank 1 to 5, keeping pick order within a rank because the inner loop scans
            // the copy in order. Example: picks of rank 3, 1, 4, 1 become 1, 1, 3, 4.
            for (int i = 1; i <= 5; i++)
            {
                for (int j = 0; j < workList.Count; j++)
                {
                    CardList cardList = (CardList)workList[j];
                    if (i == cardList.cardRank)
                    {
                        new_win.shopCardList_.Add(cardList);
                    }
                }
            }
            // Master card 25 is always the first entry, whatever was drawn.
            new_win.shopCardList_.Insert(0, new_win.ap_.cardList[25]);
            new_win.shopExeNum_ = SHOP_PRO_FIRST_TALK;
            string[] talkTmp = { AppData.STRTBL[AppData.STR_CARD_HANBAI] };
            // Opening talk; afterExeNum SHOP_PRO_BUY and portrait index 30 are kept by the shop
            // for its later talks as well.
            new_win.shopTalk_ = EventWindow.createTalkWindow(SHOP_PRO_BUY, 30, AppData.STRTBL[AppData.STR_CARD_YA], talkTmp, string.Empty);
            new_win.shopFocus_ = 0;
            return new_win;
        }

        /// <summary>
        /// Draws the card shop for its current step: the child talk in the talk steps, or the card
        /// table in the buying step. The table shows name, price and how many the player owns, a
        /// cursor bar on shopFocus_ and the focused card's explanation.
        /// </summary>
        private void drawCardShop(Graphics g)
        {
            // In the talk steps only the child window is drawn; it may be null between steps.
            if (shopExeNum_ == SHOP_PRO_FIRST_TALK)
            {
                if (shopTalk_ != null)
                {
                    shopTalk_.draw(g);
                }
            }
            else if (shopExeNum_ == SHOP_PRO_BUY)
            {
                int innerW = 231;
                int innerH = 194;

                // drawWindow returns the inner origin; later coordinates are relative to it
                // through setOffsetPos.
                int[] innerPos = AppData.drawWindow(g, -1, AppData.STRTBL[AppData.STR_CARD_YA2], innerW, innerH);

                gc_.setOffsetPos(innerPos[0], innerPos[1]);

                // Table frame; the header row and column lines are drawn over it.
                AppData.drawBox(g, 9, 26, 207, 149);

                gc_.setColor(g, MyCanvas.DEFAULT_COLOR_GRAY);
                gc_.drawString(Lib.LF(", +6"), g, AppData.STRTBL[AppData.STR_MEISYOU], 47, 41);
                gc_.drawString(Lib.LF(", +9"), g, AppData.STRTBL[AppData.STR_KAKAU], 127, 41);
                gc_.drawString(g, AppData.STRTBL[AppData.STR_KAZU], 192, 41);

                gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
                // The cursor bar is 16 pixels per row, matching the row pitch of the text below.
                gc_.fillRect(g, 14, 47 + (shopFocus_ * 16), 201, 15);
                gc_.setColor(g, 182, 233, 255);
                gc_.drawLine(g, 9, 45, 216, 45);
                // The first column divider moves with the language, as in the use-card table.
                gc_.drawLine(g, Lib.jp() ? 105 : 120, 26, Lib.jp() ? 105 : 120, 176);
                gc_.drawLine(g, 179, 26, 179, 175);
                gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                for (int i = 0; i < shopCardList_.Count; i++)
                {
                    CardList thisCard = (CardList)shopCardList_[i];
                    // Each row registers a touch area whose id carries 131072 with the row index,
                    // so a tap goes through setTouchValue into select_ and then into shopFocus_.
                    GameView.addTouch(g, 10, 14 + MyCanvas.drawOffsetPos_x, 47 + (i * 16) + MyCanvas.drawOffsetPos_y, 201, 16, 131072 | i, TouchOption.create(TouchOption.FLAG_MARKER));
                    gc_.drawString(Lib.LF("10"), g, thisCard.name, 16, 60 + ((i) * 16));
                    gc_.drawAnchorString(g, YEN(thisCard.price), 106, 60 + ((i) * 16), 71, 0, MyCanvas.ANCHOR_RIGHT);
                    gc_.drawAnchorString(g, "" + ap_.player.getCardsNum(thisCard.ID), 189, 60 + ((i) * 16), 20, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                }
                // Explanation of the focused card; shopFocus_ must be a valid index in
                // shopCardList_.
                CardList info_Mes = ((CardList)shopCardList_[shopFocus_]);
                gc_.drawString(g, info_Mes.explain, 16, 190);
            }
            else if (shopExeNum_ == SHOP_PRO_FULL)
            {
                if (shopTalk_ != null)
                {
                    shopTalk_.draw(g);
                }
            }
            else if (shopExeNum_ == SHOP_PRO_ERR)
            {
                shopTalk_.draw(g);
            }
            else if (shopExeNum_ == SHOP_PRO_END)
            {
                shopTalk_.draw(g);
            }
        }

        /// <summary>
        /// Use-card window. useCardList_ gets the master indexes of the cards the player has found,
        /// packed at the front and padded with AppData.ERR_NUM. Focus and scroll start at the top,
        /// and the menu's "new" mark is cleared.
        /// </summary>
        public static EventWindow createUseCardWindow(int after)
        {
            EventWindow new_win = new EventWindow(TYPE_USE_CARD, after);
            int workIndex = 0;
            // Sized to the full card list so that every found card fits.
            new_win.useCardList_ = new int[new_win.ap_.cardList.Length];
            for (int i = 0; i < new_win.useCardList_.Length; i++)
            {
                new_win.useCardList_[i] = AppData.ERR_NUM;
            }

            // Found cards are collected in master index order; updateUseCardWindow maps a row back
            // to a card by scanning in this same order.
            for (int i = 0; i < new_win.ap_.cardList.Length; i++)
            {
                if (new_win.ap_.player.cardIsFind(i))
                {
                    new_win.useCardList_[workIndex] = i;
                    workIndex++;
                }
            }

            new_win.useCardFocus_ = 0;
            new_win.useCardWorkFocus_ = 0;

            AppData.getInstance().deleteMenuNewMark(AppData.CALL_MENU_USE_CRAD);

            return new_win;
        }

        /// <summary>
        /// Runs one frame of the use-card list. Back clears the chosen card and closes. UP/DOWN
        /// wrap the cursor over the found cards and keep it inside an eight-row window. SELECT
        /// turns the row back into a card index and, when the player holds at least one, asks the
        /// steward window to pick a place, fires first-time events and closes.
        /// </summary>
        private int updateUseCardWindow()
        {
            gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
            if (gc_.getKeyD(MyCanvas.KEY_SOFT_2))
            {
                // Cancelling leaves no card chosen, so whoever reads useCardTypeFocus_ sees
                // AppData.ERR_NUM.
                ap_.player.useCardTypeFocus_ = AppData.ERR_NUM;
                return RETURN_STATE_END;
            } else {
                // lineNum is the number of found cards, the same count that useCardList_ packs at
                // the front.
                int lineNum = ap_.player.getFindCardsNum();
                if (0 < lineNum)
                {
                    if (gc_.getKeyDtoA(MyCanvas.KEY_UP))
                    {
                        // Wraps upward. Example with 10 cards: from row 0 the cursor goes to 9.
                        useCardFocus_ = (useCardFocus_ - 1 + lineNum) % lineNum;
                        if (7 < lineNum)
                        {
                            if (useCardFocus_ < useCardWorkFocus_)
                            {
                                useCardWorkFocus_--;
                            }
                            // Wrapping to the last row shows the final eight rows; with 10 cards
                            // the first visible row becomes 2.
                            if (useCardFocus_ == lineNum -1)
                            {
                                useCardWorkFocus_ = lineNum-8;
                            }
                        }
                        if (useCardFocus_ == 0)
                        {
                            useCardWorkFocus_ = 0;
                        }
                    }
                    if (gc_.getKeyDtoA(MyCanvas.KEY_DOWN))
                    {
                        // Wraps downward; the cursor goes from the last row back to 0.
                        useCardFocus_ = (useCardFocus_ + 1) % lineNum;
                        if (7 < lineNum)
                        {
                            // Scrolls one row when the cursor moves past the eighth visible row.
                            if (useCardWorkFocus_ + 8 - 1 < useCardFocus_)
                            {
                                useCardWorkFocus_++;
                            }
                        }
                        // Wrapping to the top always shows the list from its first row.
                        if (useCardFocus_ == 0)
                        {
                            useCardWorkFocus_ = 0;
                        }
                    }
                }
                if (gc_.getKeyD(MyCanvas.KEY_SELECT))
                {
                    // Turns the visible row back into a master card index by counting found cards
                    // in index order.
                    int workIndex = 0;
                    for (int i = 0; i < ap_.player.cardListSize_; i++)
                    {
                        if (ap_.player.cardIsFind(i))
                        {
                            if (workIndex == useCardFocus_)
                            {
                                ap_.player.useCardTypeFocus_ = i;
                                break;
                            }
                            workIndex++;
                        }
                    }
                    // The card may have been found but not held now; then SELECT does nothing and
                    // the window stays open.
                    if (ap_.player.getCardsNum(ap_.player.useCardTypeFocus_) > 0)
                    {
                        // A connect-type card asks for a place to connect and fires its first-time
                        // event once; other cards ask for a place to use the card.
                        if (ap_.cardList[ap_.player.useCardTypeFocus_].defType == CardList.TYPE_CONNECT)
                        {
                            ap_.fieldMapMana.addStewardWindow("请选择要连接的地点", false, ObjectBase.HITUJI_TALK_TYPE_USE_CARD);
                            if (ap_.checkExeEvent(AppData.EVENT_FIRST_CONNECT))
                            {
                                ap_.exeFixedEvent(AppData.EVENT_FIRST_CONNECT);
                            }
                        }
                        else
                        {
                            ap_.fieldMapMana.addStewardWindow("请指定使用卡牌的地点", false, ObjectBase.HITUJI_TALK_TYPE_USE_CARD);
                        }
                        // Cards whose changeAfter is 21 or 18 each have their own first-time
                        // explanation event.
                        if (ap_.cardList[ap_.player.useCardTypeFocus_].changeAfter == 21 && ap_.checkExeEvent(AppData.EVENT_FIRST_USE_CARD_INFO_OFFICE))
                        {
                            ap_.exeFixedEvent(AppData.EVENT_FIRST_USE_CARD_INFO_OFFICE);
                        }
                        if (ap_.cardList[ap_.player.useCardTypeFocus_].changeAfter == 18 && ap_.checkExeEvent(AppData.EVENT_FIRST_USE_CARD_HOTEL))
                        {
                            ap_.exeFixedEvent(AppData.EVENT_FIRST_USE_CARD_HOTEL);
                        }
                        // Closing hands the chosen card in useCardTypeFocus_ to the field map for
                        // placing.
                        return RETURN_STATE_END;
                    }
                }
            }
            return RETURN_STATE_THIS;
        }

        /// <summary>
        /// Draws the use-card list: a title with found/held/maximum counts, a scroll bar, eight
        /// rows of name, rank stars and held count, and the focused card's explanation. Cards with
        /// zero held are drawn in gray.
        /// </summary>
        private void drawUseCardWindow(Graphics g)
        {
            if (useCardList_ == null)
            {
                return;
            }
            int innerW = 231;
            int innerH = 194;
            int havingNum = ap_.player.getFindCardsNum();
            // Title placeholders: number of found cards, total cards held and the card stock limit
            // from the save data.
            int[] innerPos = AppData.drawWindow(g, -1, Lib.LT("使用卡牌  <0>中  <1>/<2>张", havingNum + "\t" + ap_.player.getAllCardsNum() + "\t" + ap_.save_.ints[AppData.SAVEI_CARD_STOCK_MAX]), innerW, innerH, 1);

            int scrollPos = useCardWorkFocus_;
            int scrollMax = havingNum;

            if (scrollPos < 0)
            {
                scrollPos = 0;
            }
            int tmpLine = 8;
            // Seven or fewer rows fit without scrolling, so the bar is drawn with a zero range.
            if (scrollMax - 7 <= 0)
            {
                scrollPos = 0;
                scrollMax = 0;
                tmpLine = 1;
            }
            // The bar is drawn from useCardWorkFocus_ against the number of found cards.
            AppData.drawVerticalScroll(g, 224, innerPos[1] + 27, 5, 149, scrollPos, scrollMax, tmpLine);

            gc_.setOffsetPos(innerPos[0], innerPos[1]);
            AppData.drawBox(g, 9, 26, 207, 149);
            // Screen row of the cursor, found by matching the first visible row plus i against
            // useCardFocus_.
            int visibleFocus = useCardFocus_;
            for (int i = 0; i < 8; i++)
            {
                if (useCardWorkFocus_ + i == useCardFocus_)
                {
                    visibleFocus = i;
                }
            }

            gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
            gc_.fillRect(g, 14, 47 + (visibleFocus * 16), 201, 15);

            gc_.setColor(g, 182, 233, 255);
            gc_.drawLine(g, 12, 45, 217, 45);
            gc_.drawLine(g, Lib.jp() ? 105 : 120, 26, Lib.jp() ? 105 : 120, 176);
            gc_.drawLine(g, Lib.jp() ? 169 : 184, 26, Lib.jp() ? 169 : 184, 176);

            gc_.setColor(g, MyCanvas.DEFAULT_COLOR_GRAY);
            gc_.drawString(Lib.LF(", +6"), g, AppData.STRTBL[AppData.STR_MEISYOU], 47, 41);
            gc_.drawString(Lib.LF(", +13"), g, AppData.STRTBL[AppData.STR_RANK], 128, 41);
            gc_.drawString(g, AppData.STRTBL[AppData.STR_KAZU], 192, 41);
            gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
            int dispLine = 0;
            // Draws up to eight rows starting at the scroll position and skips the padding
            // entries.
            for (int i = useCardWorkFocus_; i < useCardWorkFocus_ + 8; i++)
            {
                if (i < useCardList_.Length && useCardList_[i] != AppData.ERR_NUM)
                {
                    // Touch ids carry the absolute list index, not the screen row, so a tap sets
                    // useCardFocus_ straight to that card's row.
                    GameView.addTouch(g, 11, 14 + MyCanvas.drawOffsetPos_x, 47 + (dispLine * (16)) + MyCanvas.drawOffsetPos_y, 201, 15, 131072 | i, TouchOption.create(TouchOption.FLAG_MARKER));

                    // Found cards the player no longer holds are grayed out.
                    if (ap_.player.getCardsNum(useCardList_[i]) == 0)
                    {
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_GRAY);
                    }
                    else
                    {
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                    }
                    gc_.drawString(Lib.LF("10"), g, ap_.cardList[useCardList_[i]].name, 16, 60 + (dispLine * 16));
                    // One star image for each point of card rank, 11 pixels apart.
                    for (int j = 0; j < ap_.cardList[useCardList_[i]].cardRank; j++)
                    {
                        gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), (Lib.jp() ? 111 : 126) + (j * 11), 49 + (dispLine * 16), 88, 28, 9, 9);
                    }
                    gc_.drawAnchorString(Lib.LF(", +6"), g, "" + ap_.player.getCardsNum(useCardList_[i]), 176, 60 + (dispLine * 16), 27, 0, MyCanvas.ANCHOR_RIGHT);
                    dispLine++;
                }
            }
            gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
            // The padding entries have no card, so the explanation is skipped there.
            if (useCardList_[useCardFocus_] != AppData.ERR_NUM)
                gc_.drawString(g, ap_.cardList[useCardList_[useCardFocus_]].explain, 16, 190);
        }

        /// <summary>
        /// Tour-opening banner. It stores the tour to name and starts a fresh animation clock.
        /// </summary>
        public static EventWindow createOpenTourWindow(int after, TourList list)
        {
            EventWindow new_win = new EventWindow(TYPE_OPEN_TOUR, after);
            new_win.openTourList = list;
            new_win.openTourCount_ = new Counter(0);
            new_win.openTourSeCheck_ = false;
            return new_win;
        }

        /// <summary>
        /// Research window. researchList_ gets the indexes of opened researches that can still take
        /// money: either not infinite with column 1 at 0, or infinite. The rest is padded with
        /// AppData.ERR_NUM, and the menu's "new" mark is cleared.
        /// </summary>
        public static EventWindow createResearchWindow(int after)
        {
            EventWindow new_win = new EventWindow(TYPE_RESEARCH, after);
            new_win.researchExeNum_ = RESEARCH_PRO_SELECT;
            new_win.researchAddMoney_ = 0;
            new_win.researchFocus_ = 0;
            new_win.researchWorkFocus_ = 0;
            new_win.researchAddMoneyFocus_ = 0;
            new_win.researchList_ = new int[new_win.ap_.player.openResearch.Length];
            for (int j = 0; j < new_win.researchList_.Length; j++)
            {
                new_win.researchList_[j] = AppData.ERR_NUM;
            }

            new_win.researchSubEvent_ = new List<object>();

            int k = 0;
            for (int i = 0; i < new_win.ap_.player.openResearch.Length; i++)
            {
                if (new_win.ap_.player.openResearch[i][0] == AppData.YES)
                {
                    // Opened researches appear either when they are infinite or when they are not
                    // infinite and column 1 is 0.
                    if ((new_win.ap_.player.openResearch[i][1] == 0 && new_win.ap_.researchList[i].infinity == AppData.NO) || (new_win.ap_.researchList[i].infinity == AppData.YES))
                    {
                        new_win.researchList_[k] = i;
                        k++;
                    }
                }
            }

            // Clears the research menu's "new" mark.
            AppData.getInstance().deleteMenuNewMark(AppData.CALL_MENU_RESEARCH);
            return new_win;
        }
    
        /// <summary>
        /// Draws the research steps. The select and invest steps share the list view; the invest
        /// step adds a panel on top; the confirm step draws a dialog; the first-time step draws its
        /// queued window. The list shows three 53-pixel cards with icon, name, progress bar and
        /// invested total.
        /// </summary>
        private void drawResearchWindow(Graphics g)
        {
            // In the first-time step the front queued window is drawn first.
            if (researchExeNum_ == RESEARCH_PRO_FIRST && 0 < researchSubEvent_.Count)
            {
                EventWindow frontWindow = (EventWindow)researchSubEvent_[0];
                frontWindow.draw(g);
            }

            if (researchExeNum_ == RESEARCH_PRO_SELECT || researchExeNum_ == RESEARCH_PRO_RATE_CHAGE)
            {
                {
                    int innerW = 231;
                    int innerH = 196;
                    int[] innerPos = AppData.drawWindow(g, -1, AppData.STRTBL[AppData.STR_KENKYU], innerW, innerH);

                    gc_.setOffsetPos(innerPos[0], innerPos[1]);

                    AppData.drawBox(g, 10, 28, 211, 162);
                    // Counts the real entries; the list padding is not shown.
                    int workMax = 0;
                    for (int i = 0; i < researchList_.Length; i++)
                    {
                        if (researchList_[i] != AppData.ERR_NUM)
                        {
                            workMax++;
                        }
                    }

                    int scrollPos = researchWorkFocus_;
                    int scrollMax = workMax;

                    if (scrollPos < 0)
                    {
                        scrollPos = 0;
                    }
                    // Three rows are visible; with two or fewer the bar gets a zero range.
                    int tmpLine = 3;
                    if (scrollMax - 2 <= 0)
                    {
                        scrollPos = 0;
                        scrollMax = 0;
                        tmpLine = 1;
                    }
                    AppData.drawVerticalScroll(g, 224 + innerPos[0] + 1 - 2, 28 + innerPos[1] + 2, 5, 159, scrollPos, scrollMax, tmpLine, researchExeNum_ == RESEARCH_PRO_SELECT);

                    if (0 < workMax)
                    {
                        // Screen row (0 to 2) of the cursor inside the three-row window.
                        int comeAfter = 0;
                        if (researchWorkFocus_ == researchFocus_)
                        {
                            comeAfter = 0;
                        }
                        if (researchWorkFocus_ + 1 == researchFocus_)
                        {
                            comeAfter = 1;
                        }
                        if (researchWorkFocus_ + 2 == researchFocus_)
                        {
                            comeAfter = 2;
                        }
                        gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
                        gc_.fillRect(g, 66, 34 + (comeAfter * 53), 141, 15);

                        int dispLine = 0;
                        // Draws up to three research cards from the scroll position, skipping
                        // padding.
                        for (int i = researchWorkFocus_; i < researchWorkFocus_ + 3; i++)
                        {
                            if (i < researchList_.Length && researchList_[i] != AppData.ERR_NUM)
                            {

                                gc_.setColor(g, 129, 165, 142);
                                gc_.drawRect(g, 12, 31 + (dispLine * 53), 207, 50);
                                if (researchExeNum_ == RESEARCH_PRO_SELECT)
                                {
                                    // Touch rows exist only in the select step, so taps cannot
                                    // move the list while the invest panel is open.
                                    GameView.addTouch(g, 11, 12 + MyCanvas.drawOffsetPos_x, 31 + (dispLine * 53) + MyCanvas.drawOffsetPos_y, 197, 50, 131072 | i);
                                }
                                gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                                Research rsch = ap_.researchList[researchList_[i]];
                                gc_.drawString(g, rsch.name, 71, 46 + (dispLine * 53));
                                // The bar uses column 3 against maxMoney, both reduced by 1000
                                // first. Example: 250,000 of 1,000,000 gives 250 * 100 / 1000 = 25
                                // percent.
                                long nowVal = ap_.player.openResearch[researchList_[i]][3] / 1000;
                                long maxVal = rsch.maxMoney / 1000;
                                // That percent is also the bar width in pixels below, out of a
                                // 102-pixel background.
                                int percent = (int)(nowVal * 100 / maxVal);
                                gc_.drawAnchorString(g, percent + AppData.STRTBL[AppData.STR_PERCENT], 71, 61 + (dispLine * 53), 30, 0, MyCanvas.ANCHOR_RIGHT);
                                percent = percent * 100 / 100;
                                int nowVal2 = ap_.player.openResearch[researchList_[i]][2];
                                gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_RESEARCH_BAR), 107, 52 + (dispLine * 53), 0, 0, 102, 9);
                                // Researches that already have money invested (column 2) get an
                                // additive white glow.
                                if (nowVal2 > 0)
                                {
                                    // Glow strength: (sin(frame * 10 degrees) + 1) / 2 * 128 runs
                                    // from 0 to 128 and repeats every 36 frames.
                                    int grey = (int)((Math.Sin(((frame_ * 10) % 360) * Math.PI / 180) + 1) / 2 * 128);
                                    gc_.setColor(g, 255, 255, 255);
                                    g.setRenderMode(Graphics.OP_ADD, grey);
                                    gc_.fillRect(g, 107, 52 + (dispLine * 53), 102, 9);

                                    g.setRenderMode();
                                }
                                // The filled part of the bar is cut from the image with a width
                                // equal to the percent.
                                gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_RESEARCH_BAR), 108, 53 + (dispLine * 53), 1, 9, percent, 7);
                                gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                                // With money invested, the caption switches every 40 frames
                                // between the invested total and that total as a percent of
                                // maxMoney.
                                if (nowVal2 == 0 || ((0 < nowVal2) && (frame_ / 40) % 2 == 0))
                                {
                                    gc_.drawString(g, AppData.STRTBL[AppData.STR_TOUSI_GOUKEI], 71, 78 + (dispLine * 53));
                                    gc_.drawAnchorString(g, YEN(nowVal2), 113, 78 + (dispLine * 53), 95, 0, MyCanvas.ANCHOR_RIGHT);
                                }
                                else
                                {
                                    // Example: 300,000 invested of 1,000,000 shows 30.
                                    int nowValP = nowVal2 * 100 / rsch.maxMoney;
                                    gc_.drawAnchorString(g, Lib.LT("", nowValP), 122, 78 + (dispLine * 53), 95, 0, MyCanvas.ANCHOR_RIGHT);
                                }
                                gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_RESEARCH_PANEL), 18, 36 + (dispLine * 53), rsch.iconU, rsch.iconV, Research.ICON_SIZE, Research.ICON_SIZE);
                                dispLine++;
                            }
                        }
                    }
                    else
                    {
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                        gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_KENKYU_NAI], 0, 61, innerW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                    }

                    // Invest panel drawn over the list. It shows the projected percent, the
                    // current total, the pending amount with left/right arrows, and a confirm
                    // button that turns into a warning when the player has less than 10,000.
                    if (researchExeNum_ == RESEARCH_PRO_RATE_CHAGE)
                    {
                        gc_.setOffsetPos(0, 0);
                        innerW = 189;
                        innerH = 139;
                        innerPos = AppData.drawWindow(g, -1, AppData.STRTBL[AppData.STR_TOUSI], innerW, innerH);
                        gc_.setOffsetPos(innerPos[0], innerPos[1]);
                        AppData.drawBox(g, 10, 28, 169, 90);
                        Research rsch = ap_.researchList[researchList_[researchFocus_]];
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                        gc_.drawAnchorString(g, rsch.name, 0, 43, innerW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);

                        // Projected percent after the pending amount. Example: 200,000 invested
                        // plus 50,000 pending of 1,000,000 gives 25.
                        int percent = (ap_.player.openResearch[researchList_[researchFocus_]][2] + researchAddMoney_) * 100 / rsch.maxMoney;


                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLUE);
                        Lib.drawString2(g, Lib.LT("", percent), 11 + MyCanvas.drawOffsetPos_x,
                            47 + MyCanvas.drawOffsetPos_y,
                            168, 27,
                            Graphics.ANCHOR_CENTER | Graphics.ANCHOR_MIDDLE);
                        
                        gc_.setColor(g, 182, 233, 255);
                        gc_.drawLine(g, 10, 80, 178, 80);
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLUE);
                        gc_.drawString(g, AppData.STRTBL[AppData.STR_TOUSI_GOUKEI], 27, 96);
                        gc_.drawString(g, AppData.STRTBL[AppData.STR_TSUIKA], 27, 112);
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                        gc_.drawAnchorString(g, YEN(ap_.player.openResearch[researchList_[researchFocus_]][2]), 77, 96, 75, 0, MyCanvas.ANCHOR_RIGHT);
                        if (researchAddMoneyFocus_ == 0)
                        {
                            gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
                            gc_.fillRect(g, 77, 99, 82, 15);
                        }
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                        gc_.drawAnchorString(g, YEN(researchAddMoney_), 77, 112, 75, 0, MyCanvas.ANCHOR_RIGHT);
                        // Touch area for the amount row, sent through type 131072 to select_ and
                        // so to researchAddMoneyFocus_.
                        GameView.addTouch(g, 3, 77 + MyCanvas.drawOffsetPos_x, 99 + MyCanvas.drawOffsetPos_y, 82, 15, 131072, TouchOption.create().margin(60, 60, 10, 10));
                        AppData.smallLRMoveArrow(g, AppData.ARROW_TYPE_M, AppData.MOVE_LR_ARROW_LR, 69, 102, 95, true, TouchOption.create(TouchOption.FLAG_THROUGH).margin(60, 10, 20, 20), TouchOption.create(TouchOption.FLAG_THROUGH).margin(5, 60, 20, 20));

                        // Position of the 38×14 confirm button, centered near the bottom of the
                        // panel.
                        int[] pos = MyCanvas.getAnchorPos(38, 14, 0, innerH - 16 - 2 + 1 - 1, innerW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                        if (researchAddMoneyFocus_ == 0)
                        {
                            gc_.setColor(g, MyCanvas.DEFAULT_COLOR_RED);
                            // With less than 10,000 the amount cannot be raised, so a red
                            // requirement line replaces the confirm label on the amount row.
                            if (ap_.player.getMoney() < 10000)
                            {
                                gc_.drawAnchorString(g, Lib.LT("需要<0>金以上", currency(10000)), 0, 135, innerW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                            }
                            else
                            {
                                gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                                gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_KETTEI], 0, 135, innerW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                            }
                        }
                        else
                        {
                            gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
                            gc_.fillRect(g, pos[0], pos[1] + 1 + 1, 38, 14);
                            AppData.drawFingerSelectArrow(g, AppData.ANGLE_LEFT, true, 113, 125);
                            gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                            gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_KETTEI], 0, 135, innerW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                        }
                        // The variable named ty is passed as the touch width: 130 pixels, moved 45
                        // to the left, to cover the warning line when money is short, otherwise
                        // the 38-pixel button.
                        int tx, ty;
                        if (ap_.player.getMoney() < 10000)
                        {
                            tx = pos[0] + MyCanvas.drawOffsetPos_x - (5 * 5 + 20);
                            ty = 130;
                        }
                        else
                        {
                            tx = pos[0] + MyCanvas.drawOffsetPos_x;
                            ty = 38;
                        }
                        // Confirm touch id 131073: type 131072 with low bits 1.
                        GameView.addTouch(g, 3, tx, pos[1] + 1 + 1 + MyCanvas.drawOffsetPos_y, ty, 14, 131073, TouchOption.create(TouchOption.FLAG_TOUCH_F_RECT).margin(30, 30, 5, 10));
                    }
                }
            }
            // After investing, a dialog names the research and the amount; the amount is formatted
            // through currency.
            if (researchExeNum_ == RESEARCH_PRO_REGIST_DIALOG)
            {
                string sentence = Lib.LT("在<0>上\n投资了<1>金", ap_.researchList[researchList_[researchFocus_]].name + "\t" + currency(researchAddMoney_));
                drawDialog(g, sentence, DIALOG_TYPE_OK, 0);
            }
        }

        /// <summary>
        /// Play-point breakdown window, starting at the top row.
        /// </summary>
        public static EventWindow createPlayPointWindow(int after)
        {
            EventWindow new_win = new EventWindow(TYPE_PLAY_POINT, after);
            new_win.playPointFocus_ = 0;
            new_win.playWorkPointFocus_ = 0;
            return new_win;
        }

        /// <summary>
        /// System-menu window that records its menu kind; process does nothing for this kind.
        /// </summary>
        public static EventWindow createSystemMenuWindow(int after, int menuType)
        {
            EventWindow new_win = new EventWindow(TYPE_SYSTEM_MENU, after);
            new_win.systemMenuType_ = menuType;
            new_win.systemExeNum_ = 0;
            return new_win;
        }

        /// <summary>
        /// Money-table window.
        /// </summary>
        public static EventWindow createMoneyTable(int after)
        {
            EventWindow new_win = new EventWindow(TYPE_MONEY_TABLE, after);
            // Starts at period 2, which draw shows as page 1 of 3.
            new_win.moneyTableFocus_ = 2;
            return new_win;
        }

        /// <summary>
        /// Present-appraisal window for a map chip. The base harvest chance comes from the chip
        /// level, plus one fifth of the connectAddParam summed over connected panels, capped at
        /// 100. The cost and two worker sprites are prepared, and the base rate is kept as the
        /// lowest allowed rate.
        /// </summary>
        public static EventWindow createPresentWindow(int after, MapChip2 chip)
        {
            EventWindow new_win = new EventWindow(TYPE_PRESENT, after);
            new_win.presentChip = chip;
            new_win.presentExeNum_ = PRESENT_PRO_SELECT;
            new_win.presentFocus_ = AppData.YES;
            new_win.presentGetRate_ = 0;
            // Indexed by chip level, so getLv() must be 0 to 5. Example: level 1 starts at 60.
            int[] maxPresentRate = { 65, 60, 50, 40, 30, 20 };
            new_win.presentGetRate_ = maxPresentRate[chip.getLv()];

            List<object> search = new List<object>();
            // Collects the panels connected to this chip; initSearchFlag then clears the marks the
            // search left on the map.
            new_win.ap_.fieldMapMana.searchConnectChip(search, chip.connectID, chip.Apos.x, chip.Apos.y);
            // Must run after the search so that the next search starts with clean flags.
            new_win.ap_.fieldMapMana.initSearchFlag();

            int plusConnectNum = 0;
            for (int i = 0; i < search.Count; i++)
            {
                MapChip2 pair = (MapChip2)search[i];
                // The chip itself is skipped.
                if (chip.Apos.x != pair.Apos.x || chip.Apos.y != pair.Apos.y)
                {
                    // Fishing-area panels count once, through their parent piece; every other
                    // panel type counts.
                    if ((pair.defType == MapChip2.DEF_TYPE_FISHING_AREA && pair.fishingAreaParent == AppData.YES) || pair.defType != MapChip2.DEF_TYPE_FISHING_AREA)
                    {
                        plusConnectNum += new_win.ap_.panelEventList[pair.getEventType()].connectAddParam;
                    }
                }
            }
            // Example: level 1 (60) with a connected sum of 27 gives 60 + 27 / 5 = 65.
            new_win.presentGetRate_ += plusConnectNum / 5;
            if (100 < new_win.presentGetRate_)
            {
                new_win.presentGetRate_ = 100;
            }
            // Starting cost is the player's current present-open price, with no extra rate.
            new_win.presentJudgeCost_ = new_win.ap_.player.stateList[Player.STATE_PRESENT_OPEN_PRICE];
            // Raising the rate is measured from this value, and lowering it stops here.
            new_win.presentGetBaseRate_ = new_win.presentGetRate_;
            new_win.workerR_ = new ObjectBase(ObjectBase.OBJ_TYPE_NONE);
            new_win.workerL_ = new ObjectBase(ObjectBase.OBJ_TYPE_NONE);
            // The workers loop their walking animations while the player decides.
            new_win.workerR_.playAnime(AppData.workerAnime, AppData.WORKER_ANIME_RIGHT_MOVE, 6, true);
            new_win.workerL_.playAnime(AppData.workerAnime, AppData.WORKER_ANIME_LEFT_MOVE, 6, true);
            new_win.smokeEffect_ = new ObjectBase(ObjectBase.OBJ_TYPE_NONE);
            new_win.presentAnimeStep_ = 0;
            new_win.presentAnimeCount_ = 0;
            new_win.presentAnimeBarCount_ = 0;


            return new_win;
        }
    
        /// <summary>
        /// Ranking window. For each of the player's ranking lists it builds a name list in which
        /// the player's own position shows the player's name and the other positions show an area
        /// name chosen by the stored index.
        /// </summary>
        public static EventWindow createRankingWindow(int after)
        {
            EventWindow new_win = new EventWindow(TYPE_RANKING, after);
            new_win.rankingPageFocus_ = 0;

            // Area names chosen by the values in the player's ranking lists; every stored value
            // must be a valid index here.
            string[] areaName = new string[] { "暖洋洋观光岛", "醇厚王国", "白目川温泉乡", "青花山溪谷", "牙牙连峰", "红树林平原", "水獭湖" };

            // Three pages, matching the three pages draw and process move through.
            new_win.rankingList_ = new List<object>[3];
            for (int i = 0; i < new_win.ap_.player.rankinList.Length; i++)
            {
                new_win.rankingList_[i] = new List<object>();
                for (int j = 0; j < new_win.ap_.player.rankinList[i].Length; j++)
                {
                    // At the player's own index the player's name is placed instead of an area.
                    if (j == new_win.ap_.player.rankingNum[i])
                    {
                        new_win.rankingList_[i].Add(new_win.ap_.player.playerName);
                    }
                    else
                    {
                        new_win.rankingList_[i].Add(areaName[new_win.ap_.player.rankinList[i][j]]);
                    }
                }
            }

            // Debug-only dump of the player's ranking values.
            if (AppData.DEBUG_PRINT)
            {
                for (int i = 0; i < new_win.ap_.player.getRankList.Length; i++)
                {
                    for (int j = 0; j < new_win.ap_.player.getRankList[i].Length; j++)
                    {
                        System.Console.WriteLine(new_win.ap_.player.getRankList[i][j]);
                    }
                    System.Console.WriteLine();
                }

            }


            return new_win;
        }
    
        /// <summary>
        /// Runs one frame of this window and returns a RETURN_STATE_* code. The talk, event, news,
        /// dialog and fan-list kinds are separate ifs; from title on, one else-if chain handles
        /// exactly one kind. Several branches return early; the harvest, card-shop and present
        /// branches set returnState instead.
        /// </summary>
        public int process()
        {
            int returnState = RETURN_STATE_THIS;

            // The modulo wraps the counter back to 0 before it can overflow.
            frame_ = (frame_ + 1) % int.MaxValue;

            if (winType_ == TYPE_SYSTEM_MENU)
            {
            }
            // Talk: SELECT (or the debug key held) shows the rest of a page that is still typing,
            // or loads the next page once the current one is complete; after the last page the
            // window ends.
            if (winType_ == TYPE_TALK)
            {
                gc_.setSoftLabel(string.Empty, string.Empty);

                textLay_.frame();
                // checkKeyPulse is used here, while most other windows use getKeyD.
                if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT) || (mySystem.common.Config.DEBUG_CMD && canvas_.checkKeyState(MyCanvas.KEY_6)))
                {
                    // A complete page moves on; an unfinished page is first flushed so that one
                    // press shows all of it.
                    if (textLay_.isEnd())
                    {
                        talkFocus_++;
                        // More pages remain; otherwise the talk ends.
                        if (talkFocus_ < textAry_.Length)
                        {
                            textLay_.setText(textAry_[talkFocus_]);

                        }
                        else
                        {
                            return RETURN_STATE_END;
                        }
                    }
                    else
                    {
                        // Reveals the rest of the page at once.
                        textLay_.flush();
                    }
                }
            }
            // Event: plays the jingle on the first frame, keeps the worker happy animation running
            // for the "ok" kinds, and closes on SELECT once the reveal has had time to run.
            if (winType_ == TYPE_EVENT)
            {
                gc_.setSoftLabel(string.Empty, string.Empty);
                eventAnimCount_.count();
                // Twice the pass count, the same value draw uses as the reveal height.
                int animCount = eventAnimCount_.getPassCount() * 2;
                // The jingle plays once: the sad jingle for sad events, the happy one for every
                // other event kind.
                if (!eventSeCheck_)
                {
                    eventSeCheck_ = true;
                    int soundNum = AppData.SE_HAPPY_EVENT;
                    if (eventType == EVENT_TYPE_SAD)
                    {
                        soundNum = AppData.SE_SAD_EVENT;
                    }
                    ap_.sndManager.playJingle(soundNum);
                }

                // These six kinds draw the worker sprites, so their animation is kept running.
                if (eventType == EVENT_TYPE_OK_BUS || eventType == EVENT_TYPE_OK_TRAIN || eventType == EVENT_TYPE_OK_NEW_TRAIN || eventType == EVENT_TYPE_OPNE_PANEL || eventType == EVENT_TYPE_OPEN_DISH || eventType == EVENT_TYPE_OPEN_SERVICE)
                {
                    workerHappy_.playAnime(AppData.workerAnime, AppData.WORKER_ANIME_HAPPY, 6, true);
                }

                // SELECT is ignored until the count passes 54, which needs a pass count of 28 or
                // more.
                if (54 < animCount && gc_.getKeyD(MyCanvas.KEY_SELECT))
                {
                    ap_.sndManager.stopSe();
                    // On closing, the map music comes back: the parade tune when a parade is
                    // running whose type is not 5, otherwise the normal map tune.
                    if (ap_.fieldMapMana.paradeList != null)
                    {
                        if (ap_.fieldMapMana.paradeList.type != 5)
                        {
                            if (ap_.sndManager.playBgm(AppData.BGM_PRADE, true, true))
                            {
                            }
                        }
                        else
                        {
                            ap_.sndManager.playBgm(AppData.BGM_MAP, true, true);
                        }
                    }
                    else
                    {
                        ap_.sndManager.playBgm(AppData.BGM_MAP, true, true);
                    }
                    return RETURN_STATE_END;
                }
            }
            // News: LEFT/RIGHT wrap over the pages, SELECT moves to the next page and closes after
            // the last, back closes at once.
            if (winType_ == TYPE_NEWS)
            {
                gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
                if (gc_.getKeyD(MyCanvas.KEY_LEFT))
                {
                    // Wraps backwards. Example with 3 pages: page 0 goes to 2.
                    newsFocus_ = (newsFocus_ - 1 + newsText_.Length) % newsText_.Length;
                    if (AppData.DEBUG_PRINT)
                    {
                        System.Console.WriteLine(newsFocus_);
                    }
                }
                if (gc_.getKeyD(MyCanvas.KEY_RIGHT))
                {
                    newsFocus_ = (newsFocus_ + 1) % newsText_.Length;
                }

                // On the last page SELECT keeps the focus on that page and closes; with a single
                // page the first SELECT closes.
                if (gc_.getKeyD(MyCanvas.KEY_SELECT))
                {
                    newsFocus_++;
                    if (newsText_.Length <= newsFocus_)
                    {
                        newsFocus_ = newsText_.Length - 1;
                        return RETURN_STATE_END;
                    }
                }
                else if (gc_.getKeyD(MyCanvas.KEY_SOFT_2))
                {
                    return RETURN_STATE_END;
                }
            }
            // Dialog: a yes/no dialog toggles its answer on LEFT or RIGHT. SELECT returns
            // DIALOG_YES for an OK dialog, and YES or NO by focus for a yes/no dialog. This branch
            // does not return RETURN_STATE_END.
            if (winType_ == TYPE_DIALOG)
            {
                gc_.setSoftLabel(string.Empty, string.Empty);
                if (dialogType_ == DIALOG_TYPE_OK)
                {
                }
                // Either arrow switches between the two answers.
                if (dialogType_ == DIALOG_TYPE_YES_NO)
                {
                    if (gc_.getKeyDtoA(MyCanvas.KEY_LEFT) || gc_.getKeyDtoA(MyCanvas.KEY_RIGHT))
                    {
                        if (dialogFocus_ == AppData.YES)
                        {
                            dialogFocus_ = AppData.NO;
                        }
                        else
                        {
                            dialogFocus_ = AppData.YES;
                        }
                    }
                }
                // Callers tell a yes/no answer from an OK by these codes; the card shop also
                // treats DIALOG_YES from its OK dialog as finished.
                if (gc_.getKeyD(MyCanvas.KEY_SELECT))
                {
                    if (dialogType_ == DIALOG_TYPE_OK)
                    {
                        return RETURN_STATE_DIALOG_YES;
                    }
                    if (dialogType_ == DIALOG_TYPE_YES_NO)
                    {
                        if (dialogFocus_ == AppData.YES)
                        {
                            return RETURN_STATE_DIALOG_YES;
                        }
                        else
                        {
                            return RETURN_STATE_DIALOG_NO;
                        }
                    }
                }
            }
            // Fan list: locked mode only waits to close; UP_DOWN mode runs the three animation
            // steps described at funListAnimeStep_.
            if (winType_ == TYPE_FUN_LIST)
            {
                // A still table that closes on SELECT or back.
                if (funListMode_ == FUN_LIST_MODE_LOCK)
                {
                    gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
                    if (gc_.getKeyD(MyCanvas.KEY_SELECT) || gc_.getKeyD(MyCanvas.KEY_SOFT_2))
                    {
                        return RETURN_STATE_END;
                    }
                }
                else if (funListMode_ == FUN_LIST_MODE_UP_DOWN)
                {
                    // Step 0 flashes the deltas until the counter's pass count goes above 7;
                    // SELECT skips straight there.
                    if (funListAnimeStep_ == 0)
                    {
                        gc_.setSoftLabel(string.Empty, string.Empty);
                        // countType2 also moves the blink flag that draw reads.
                        funListAnimeCount_.countType2();

                        // Skips the flashing by jumping the counter to the end.
                        if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                        {
                            funListAnimeCount_.setPassCount(8);
                        }

                        // Deltas are applied once, with a sound, and the counter is reset for the
                        // rolling step.
                        if (7 < funListAnimeCount_.getPassCount()) {
                            ap_.sndManager.playSe(AppData.SE_7);
                            funListAnimeStep_++;
                            funListAnimeCount_.setInterval(0);
                            funListAnimeCount_.reset();
                            // Each column is increased by its delta and clamped to 0..999.
                            // Example: 995 + 10 becomes 999 and 3 - 5 becomes 0.
                            for (int i = 0; i < funList_.Length; i++)
                            {
                                funList_[i][0] += funAddList_[i][0];
                                if (funList_[i][0] < 0)
                                {
                                    funList_[i][0] = 0;
                                }
                                if (999 < funList_[i][0])
                                {
                                    funList_[i][0] = 999;
                                }
                                funList_[i][1] += funAddList_[i][1];
                                if (funList_[i][1] < 0)
                                {
                                    funList_[i][1] = 0;
                                }
                                if (999 < funList_[i][1])
                                {
                                    funList_[i][1] = 999;
                                }
                            }
                        }
                    }
                    // Step 1 lasts until the pass count goes above 12; SELECT skips to 13.
                    if (funListAnimeStep_ == 1)
                    {
                        funListAnimeCount_.count();
                        if (canvas_.checkKeyPulse(MyCanvas.KEY_SELECT))
                        {
                            // The skip value 13 is just over the threshold, and draw caps the roll
                            // at 12.
                            funListAnimeCount_.setPassCount(13);
                        }

                        if (12 < funListAnimeCount_.getPassCount())
                        {
                            funListAnimeStep_++;
                        }
                    }
                    // Step 2 closes on SELECT or back and first starts the first-time fan event if
                    // it has not run.
                    if (funListAnimeStep_ == 2)
                    {
                        gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
                        if (gc_.getKeyD(MyCanvas.KEY_SELECT) || gc_.getKeyD(MyCanvas.KEY_SOFT_2))
                        {
                            // The first-time event is queued here, before this window closes.
                            if (ap_.checkExeEvent(AppData.EVENT_FIRST_ADD_FUN))
                            {
                                ap_.exeFixedEvent(AppData.EVENT_FIRST_ADD_FUN);
                            }
                            return RETURN_STATE_END;
                        }
                    }
                }
            }
            // Title list: back closes, LEFT/RIGHT wrap titleFocus_ within the number of open
            // titles, and the worker cheers while the focused title has been obtained.
            if (winType_ == TYPE_TITLE)
            {
                gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
                if (gc_.getKeyD(MyCanvas.KEY_SOFT_2))
                {
                    return RETURN_STATE_END;
                }
                // Open titles are counted on every frame, so newly opened titles are included.
                int lineNum = 0;
                for (int i = 0; i < ap_.player.openTitle.Length; i++)
                {
                    if (ap_.player.openTitle[i] == AppData.YES)
                    {
                        lineNum++;
                    }
                }

                if (0 < lineNum)
                {
                    if (gc_.getKeyDtoA(MyCanvas.KEY_LEFT))
                    {
                        titleFocus_ = (titleFocus_ - 1 + lineNum) % lineNum;
                    }
                    if (gc_.getKeyDtoA(MyCanvas.KEY_RIGHT))
                    {
                        titleFocus_ = (titleFocus_ + 1) % lineNum;
                    }
                }

                // getTitleList holds the week a title was obtained, or AppData.ERR_NUM when it has
                // not been obtained.
                if (ap_.player.getTitleList[titleFocus_] != AppData.ERR_NUM)
                {
                    workerHappy_.playAnime(AppData.workerAnime, AppData.WORKER_ANIME_HAPPY, 6, true);
                }
                else
                {
                    workerHappy_.animeCount.reset();
                }
            }
            else if (winType_ == TYPE_HARVEST)
            {
                // Harvest select: back closes; LEFT/RIGHT change page, UP/DOWN move within six
                // rows; SELECT on a row that holds at least one item opens a yes/no dialog.
                if (harvestExeNum_ == HARVEST_PRO_SELECT)
                {
                    gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
                    if (gc_.getKeyD(MyCanvas.KEY_SOFT_2))
                    {
                        return RETURN_STATE_END;
                    }
                    int lineNum = 0;
                    for (int i = 0; i < harvestList_.Length; i++)
                    {
                        if (harvestList_[i][1] == AppData.YES)
                        {
                            lineNum++;
                        }
                    }
                    // Pages of six, rounded up. Example: 13 rows give 3 pages.
                    int pageNum = lineNum / 6;
                    if (lineNum % 6 != 0)
                    {
                        pageNum++;
                    }
                    if (0 < lineNum)
                    {
                        if (gc_.getKeyDtoA(MyCanvas.KEY_LEFT))
                        {
                            harvestPageFocus_ = (harvestPageFocus_ - 1 + pageNum) % pageNum;
                        }
                        if (gc_.getKeyDtoA(MyCanvas.KEY_RIGHT))
                        {
                            harvestPageFocus_ = (harvestPageFocus_ + 1) % pageNum;
                        }
                        if (gc_.getKeyDtoA(MyCanvas.KEY_UP))
                        {
                            // The row cursor wraps within 0..5 even on a shorter last page; SELECT
                            // below checks that the row exists.
                            harvestFocus_ = (harvestFocus_ - 1 + 6) % 6;
                        }
                        if (gc_.getKeyDtoA(MyCanvas.KEY_DOWN))
                        {
                            harvestFocus_ = (harvestFocus_ + 1) % 6;
                        }
                        if (gc_.getKeyD(MyCanvas.KEY_SELECT))
                        {
                            // Absolute row in harvestList_. Example: page 2, row 1 is 13, which is
                            // out of range when there are 13 rows, so nothing happens.
                            int tmpFocus = harvestPageFocus_ * 6 + harvestFocus_;
                            if (tmpFocus < lineNum)
                            {
                                // Only rows with at least one item can be used.
                                if (0 <= harvestList_[tmpFocus][0] - 1)
                                {
                                    string harvestName = PanelData.harvestNameList[harvestList_[tmpFocus][2]];
                                    // The dialog text is localized from the item's name.
                                    harvestDialog_ = EventWindow.createDialogWindow(-1, Lib.LT("", harvestName), DIALOG_TYPE_YES_NO);
                                    harvestExeNum_ = HARVEST_PRO_DECIDE;
                                }
                            }
                        }
                    }
                }
                else if (harvestExeNum_ == HARVEST_PRO_DECIDE)
                {
                    // Confirm step: the child dialog runs, YES uses one item, NO returns to the
                    // list.
                    int talkEnd = harvestDialog_.process();
                    if (talkEnd == RETURN_STATE_DIALOG_YES)
                    {
                        harvestDialog_ = null;
                        int tmpFocus = harvestPageFocus_ * 6 + harvestFocus_;
                        System.Console.WriteLine(tmpFocus);
                        // One item is taken from both the packed copy and the player's list, and
                        // column 2 of the player's entry, the use count, goes up.
                        harvestList_[tmpFocus][0]--;
                        int fmFocus = harvestList_[tmpFocus][2];
                        // fmFocus is the original index in the player's list, kept in the packed
                        // row's third column.
                        ap_.player.harvestList[fmFocus][0]--;
                        ap_.player.harvestList[fmFocus][2]++;
                        string sentence1 = Lib.LT("将<0>作为景区名物使用", PanelData.harvestNameList[fmFocus]);
                        // Each check returns the index of what this harvest unlocks, or -1; each
                        // unlock queues a talk plus an event window.
                        useHarvestCheck_[USE_HARVEST_OPEN_SEARVICE] = ap_.fieldMapMana.checkNewService(fmFocus);
                        if (useHarvestCheck_[USE_HARVEST_OPEN_SEARVICE] != -1)
                        {
                            ap_.player.openService[useHarvestCheck_[USE_HARVEST_OPEN_SEARVICE]] = AppData.YES;
                            string[] talk = { sentence1, Lib.LT("发现了新的<0>", "服务") };
                            harvestSubEvent_.Add(EventWindow.createTalkWindow(-1, EventWindow.TALK_CHAR_HITUJI, string.Empty, talk, string.Empty));
                            string talk2 = Lib.LT("问讯处发现了新服务\n「<0>」。", ap_.officeList[useHarvestCheck_[USE_HARVEST_OPEN_SEARVICE]].name);
                            EventWindow newEvent = EventWindow.createEventWindow(-1, EVENT_TYPE_OPEN_SERVICE, talk2, "\n");
                            // Panel image for the service event: 21, or 48 once the custom-office
                            // state is 4 or more.
                            newEvent.eventOpenPanelType = 21;
                            if (4<=ap_.player.stateList[Player.STATE_CUSTOM_OFFICE])
                            {
                                newEvent.eventOpenPanelType = 48;
                            }
                                
                             
                            harvestSubEvent_.Add(newEvent);
                            if (ap_.checkExeEvent(AppData.EVENT_FIRST_OPEN_SERVICE))
                            {
                                // Adds the first-time service event to the same queue so that it
                                // plays in turn.
                                ap_.exeFixedEvent(harvestSubEvent_, AppData.EVENT_FIRST_OPEN_SERVICE);
                            }
                        }
                        // A tour unlock only queues windows; the tour itself is not marked here.
                        useHarvestCheck_[USE_HARVEST_OPEN_TOUR] = ap_.fieldMapMana.checkOpenTour(fmFocus);
                        if (useHarvestCheck_[USE_HARVEST_OPEN_TOUR] != -1)
                        {
                            string[] talk = { sentence1, Lib.LT("发现了新的<0>", "旅游节") };
                            harvestSubEvent_.Add(EventWindow.createTalkWindow(-1, EventWindow.TALK_CHAR_HITUJI, string.Empty, talk, string.Empty));
                            int Index = useHarvestCheck_[USE_HARVEST_OPEN_TOUR];
                            string talk2 = Lib.LT("「<0>」\n可以使用了", ap_.tourList[Index].name);
                            harvestSubEvent_.Add(EventWindow.createEventWindow(-1, EVENT_TYPE_HAPPY, talk2, "\n"));
                        }
                        // Dish unlock: the dish is marked open, and the hotel type (0, 1 or 2)
                        // picks both the lodging label and the panel image 18, 19 or 20.
                        useHarvestCheck_[USE_HARVEST_OPEN_DISH] = ap_.fieldMapMana.checkOpenDish(fmFocus);
                        if (useHarvestCheck_[USE_HARVEST_OPEN_DISH] != -1)
                        {
                            ap_.player.openDish[useHarvestCheck_[USE_HARVEST_OPEN_DISH]] = AppData.YES;
                            string[] talk = { sentence1, Lib.LT("发现了新的<0>", "料理") };
                            harvestSubEvent_.Add(EventWindow.createTalkWindow(-1, EventWindow.TALK_CHAR_HITUJI, string.Empty, talk, string.Empty));

                            int Index = useHarvestCheck_[USE_HARVEST_OPEN_DISH];
                            string sentence = string.Empty;
                            // Hotel types other than 0 to 2 leave the label empty and
                            // eventOpenPanelType at 0.
                            if (ap_.hotelList[Index].hotelType == 0)
                            {
                                sentence = AppData.STRTBL[AppData.STR_MINSYUKU];
                            }
                            if (ap_.hotelList[Index].hotelType == 1)
                            {
                                sentence = AppData.STRTBL[AppData.STR_ONSENYADO];
                            }
                            if (ap_.hotelList[Index].hotelType == 2)
                            {
                                sentence = AppData.STRTBL[AppData.STR_HOTEL];
                            }
                            string talk2 = Lib.LT("<0>发现了新料理\n「<1>」。", sentence + "\t" + ap_.hotelList[Index].name);
                            EventWindow newEvent = EventWindow.createEventWindow(-1, EVENT_TYPE_OPEN_DISH, talk2, "\n");
                            if (ap_.hotelList[Index].hotelType == 0)
                            {
                                newEvent.eventOpenPanelType = 18;
                            }
                            if (ap_.hotelList[Index].hotelType == 1)
                            {
                                newEvent.eventOpenPanelType = 19;
                            }
                            if (ap_.hotelList[Index].hotelType == 2)
                            {
                                newEvent.eventOpenPanelType = 20;
                            }
                            harvestSubEvent_.Add(newEvent);

                            if (ap_.checkExeEvent(AppData.EVENT_FIRST_OPNE_DISH))
                            {
                                ap_.exeFixedEvent(harvestSubEvent_, AppData.EVENT_FIRST_OPNE_DISH);
                            }
                        }
                        // When nothing was unlocked, the use may instead raise one stock limit, or
                        // end with a plain talk.
                        if (harvestSubEvent_.Count <= 0)
                        {
                            stockSizeUp_ = true;
                            // Success roll against the item's success rate; passing allows a limit
                            // raise.
                            if (canvas_.getRand(100) <= (PanelData.harvestSuccessRate[fmFocus]))
                            {
                                // Only the first matching limit is raised, in the order food,
                                // work, money, card, and only while that limit is below its cap
                                // (999, or 999,999,999 for money).
                                if (0 < PanelData.harvestFoodMaxUp[fmFocus] && ap_.save_.ints[AppData.SAVEI_FOOD_STOCK_MAX] < 999)
                                {
                                    int tmpOldVal = ap_.save_.ints[AppData.SAVEI_FOOD_STOCK_MAX];
                                    ap_.player.addFoodSize(PanelData.harvestFoodMaxUp[fmFocus]);
                                    // Uses evMsgList entry 25 with the old and new food limits as
                                    // the tab-separated placeholders; the work, money and card
                                    // cases use entries 26, 27 and 28.
                                    harvestSubEvent_.Add(EventWindow.createEventWindow(-1, 25, "" + tmpOldVal + "\t" + ap_.save_.ints[AppData.SAVEI_FOOD_STOCK_MAX]));

                                }
                                else if (0 < PanelData.harvestWorkMaxUp[fmFocus] && ap_.save_.ints[AppData.SAVEI_WORK_STOCK_MAX] < 999)
                                {
                                    int tmpOldVal = ap_.save_.ints[AppData.SAVEI_WORK_STOCK_MAX];
                                    ap_.player.addWorkPointSize(PanelData.harvestWorkMaxUp[fmFocus]);
                                    harvestSubEvent_.Add(EventWindow.createEventWindow(-1, 26, "" + tmpOldVal + "\t" + ap_.save_.ints[AppData.SAVEI_WORK_STOCK_MAX]));
                                }
                                else if (0 < PanelData.harvestMoneyMaxUp[fmFocus] && ap_.save_.lngs[AppData.SAVEL_MONEY_STOCK_MAX] < 999999999L)
                                {
                                    ap_.player.addMoneySize(PanelData.harvestMoneyMaxUp[fmFocus]);
                                    harvestSubEvent_.Add(EventWindow.createEventWindow(-1, 27, "" + AppData.commaSeparate(PanelData.harvestMoneyMaxUp[fmFocus])));
                                }
                                else if (0 < PanelData.harvestCardMaxUp[fmFocus] && ap_.save_.ints[AppData.SAVEI_CARD_STOCK_MAX] < 999)
                                {
                                    ap_.player.addCardSize(PanelData.harvestCardMaxUp[fmFocus]);
                                    harvestSubEvent_.Add(EventWindow.createEventWindow(-1, 28, "" + PanelData.harvestCardMaxUp[fmFocus] + "\t" + ap_.save_.ints[AppData.SAVEI_CARD_STOCK_MAX]));
                                }
                                else
                                {
                                    stockSizeUp_ = false;
                                }
                            }
                            else
                            {
                                stockSizeUp_ = false;
                            }

                            if (!stockSizeUp_)
                            {
                                string[] talkTmp = { sentence1, "应该能吸引来很多的人。" };
                                harvestSubEvent_.Add(EventWindow.createTalkWindow(-1, TALK_CHAR_HITUJI, string.Empty, talkTmp, string.Empty));
                                // Uses evMsgList entry 0 (the EVENT_TYPE_HAPPY value passed as an
                                // index) with the item name as the placeholder.
                                harvestSubEvent_.Add(EventWindow.createEventWindow(-1, EVENT_TYPE_HAPPY, PanelData.harvestNameList[fmFocus]));
                            }
                        }
                        // The result step always follows a YES, even when the queue was filled
                        // only by the plain talk path.
                        harvestExeNum_ = HARVEST_PRO_RESULT;
                    }
                    else if (talkEnd == RETURN_STATE_DIALOG_NO)
                    {
                        // NO drops the dialog and goes back to the list with the cursor unchanged.
                        harvestDialog_ = null;
                        harvestExeNum_ = HARVEST_PRO_SELECT;
                    }
                }
                else if (harvestExeNum_ == HARVEST_PRO_RESULT)
                {
                    // Result step: the front queued window runs and is removed when it ends; the
                    // harvest window ends with its last entry.
                    if (0 < harvestSubEvent_.Count)
                    {
                        EventWindow frontWindow = (EventWindow)harvestSubEvent_[0];
                        int frontState = frontWindow.process();
                        if (frontState == RETURN_STATE_END)
                        {
                            harvestSubEvent_.Remove(frontWindow);
                            if (harvestSubEvent_.Count <= 0)
                            {
                                returnState = RETURN_STATE_END;
                            }

                        }
                    }
                    else
                    {
                        // An empty queue ends the window at once.
                        returnState = RETURN_STATE_END;
                    }
                    // On the frame the window ends, a parade starts on the map unless something
                    // was unlocked.
                    if (returnState == RETURN_STATE_END)
                    {
                        bool flag = false;
                        for (int i = 0; i < useHarvestCheck_.Length; i++)
                        {
                            if (useHarvestCheck_[i] != -1)
                            {
                                flag = true;
                            }
                        }
                        // With no unlock, parade copy 6 follows a stock raise and copy 0 follows a
                        // plain use; the car and train timers are reset so traffic restarts.
                        if (!flag)
                        {
                            if (stockSizeUp_)
                            {
                                ap_.fieldMapMana.paradeList = ap_.paradeList[6].getCopy();
                            }
                            else
                            {
                                ap_.fieldMapMana.paradeList = ap_.paradeList[0].getCopy();
                            }
                            ap_.fieldMapMana.carNextCount_ = 0;
                            ap_.fieldMapMana.trainNextCount_ = 0;
                        }
                    }
                }
            }
            else if (winType_ == TYPE_CHANGE_ITEM)
            {
                // Category step: back closes, UP/DOWN wrap over the four categories, SELECT builds
                // the owned-item list and enters the detail step.
                if (changeItemExeNum_ == CHANGE_ITEM_SELECT)
                {
                    gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
                    if (gc_.getKeyD(MyCanvas.KEY_SOFT_2))
                    {
                        return RETURN_STATE_END;
                    }

                    if (gc_.getKeyDtoA(MyCanvas.KEY_UP))
                    {
                        changeItemFocus_ = (changeItemFocus_ - 1 + 4) % 4;
                    }
                    if (gc_.getKeyDtoA(MyCanvas.KEY_DOWN))
                    {
                        changeItemFocus_ = (changeItemFocus_ + 1) % 4;
                    }
                    if (gc_.getKeyD(MyCanvas.KEY_SELECT))
                    {
                        // Category row to item type; process and draw both use this same order.
                        int[] itemIndex = { Item.TYPE_ROD, Item.TYPE_REEL, Item.TYPE_LINE, Item.TYPE_LURE };
                        // Sized to the category's item count, with owned item indexes packed at
                        // the front.
                        changeItemList_ = new int[ap_.player.fishingItemList[itemIndex[changeItemFocus_]].Length];
                        for (int i = 0; i < changeItemList_.Length; i++)
                        {
                            changeItemList_[i] = AppData.ERR_NUM;
                        }

                        int count = 0;
                        for (int i = 0; i < changeItemList_.Length; i++)
                        {
                            // Item.HAVE marks whether the player owns that item.
                            if (ap_.player.itemList[itemIndex[changeItemFocus_]][i][Item.HAVE] == AppData.YES)
                            {
                                changeItemList_[count] = i;
                                count++;
                            }
                        }


                        // The detail cursor starts at the equipped item's index from stateList.
                        changeItemTypeFocus_ = ap_.player.stateList[itemIndex[changeItemFocus_]];
                        changeItemExeNum_ = CHANGE_ITEM_DETAIL_SELECT;
                    }
                }
                else if (changeItemExeNum_ == CHANGE_ITEM_DETAIL_SELECT)
                {
                    // Detail step: back returns to the categories, UP/DOWN wrap over the owned
                    // items, SELECT equips the row and returns.
                    gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
                    if (gc_.getKeyD(MyCanvas.KEY_SOFT_2))
                    {
                        changeItemTypeFocus_ = 0;
                        changeItemExeNum_ = CHANGE_ITEM_SELECT;
                    }
                    else
                    {
                        // Number of owned items, the packed entries before the padding.
                        int workIndex = 0;
                        for (int i = 0; i < changeItemList_.Length; i++)
                        {
                            if (changeItemList_[i] != AppData.ERR_NUM)
                            {
                                workIndex++;
                            }
                        }
                        if (0 < workIndex)
                        {
                            if (gc_.getKeyDtoA(MyCanvas.KEY_UP))
                            {
                                changeItemTypeFocus_ = (changeItemTypeFocus_ - 1 + workIndex) % workIndex;
                            }
                            if (gc_.getKeyDtoA(MyCanvas.KEY_DOWN))
                            {
                                changeItemTypeFocus_ = (changeItemTypeFocus_ + 1) % workIndex;
                            }
                        }

                        if (gc_.getKeyD(MyCanvas.KEY_SELECT))
                        {
                            int[] itemIndex = { Item.TYPE_ROD, Item.TYPE_REEL, Item.TYPE_LINE, Item.TYPE_LURE };
                            // Stores the chosen item as the equipped one; reflectionItemPow then
                            // recomputes the player's fishing power from it.
                            ap_.player.stateList[itemIndex[changeItemFocus_]] = changeItemList_[changeItemTypeFocus_];
                            ap_.player.reflectionItemPow();
                            changeItemTypeFocus_ = 0;
                            changeItemExeNum_ = CHANGE_ITEM_SELECT;
                        }
                    }
                }
            }
            else if (winType_ == TYPE_CARD_SHOP)
            {
                // Shop opening: when the talk ends, a full card list leads to the full-inventory
                // talk; otherwise the buying list opens and the map's offscreen image is marked
                // for redraw.
                if (shopExeNum_ == SHOP_PRO_FIRST_TALK)
                {
                    if (shopTalk_ != null)
                    {
                        if (shopTalk_.process() == RETURN_STATE_END)
                        {
                            // The player cannot hold more cards, so the shop only talks and then
                            // closes.
                            if (ap_.player.cardListIsFull())
                            {
                                string[] talkTmp = { AppData.STRTBL[AppData.STR_CARD_FULL] };
                                shopTalk_ = createTalkWindow(SHOP_PRO_FULL, 30, AppData.STRTBL[AppData.STR_CARD_YA], talkTmp, string.Empty);
                                shopExeNum_ = SHOP_PRO_FULL;
                            }
                            else
                            {
                                shopTalk_ = null;
                                shopExeNum_ = SHOP_PRO_BUY;
                                // The map behind must be redrawn once the shop list covers it.
                                ap_.fieldMapMana.updateOffscreenMapFlag = true;
                            }
                        }
                    }
                }
                else if (shopExeNum_ == SHOP_PRO_BUY)
                {
                    // Buying step: back starts the goodbye talk; UP/DOWN wrap over the offered
                    // cards; SELECT buys or reports missing money.
                    gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
                    if (gc_.getKeyD(MyCanvas.KEY_SOFT_2))
                    {
                        string[] talkTmp = { AppData.STRTBL[AppData.STR_CARD_BYE] };
                        // The goodbye talk goes straight to SHOP_PRO_END, which the block at the
                        // end of this branch runs.
                        shopTalk_ = EventWindow.createTalkWindow(RETURN_STATE_END, 30, AppData.STRTBL[AppData.STR_CARD_YA], talkTmp, string.Empty);
                        shopExeNum_ = SHOP_PRO_END;
                    }
                    else
                    {
                        // Wraps over the offered cards. Example with 6 cards: from row 0 UP goes
                        // to 5.
                        if (gc_.getKeyDtoA(MyCanvas.KEY_UP))
                        {
                            shopFocus_ = (shopFocus_ - 1 + shopCardList_.Count) % shopCardList_.Count;
                        }
                        if (gc_.getKeyDtoA(MyCanvas.KEY_DOWN))
                        {
                            shopFocus_ = (shopFocus_ + 1) % shopCardList_.Count;
                        }
                        if (gc_.getKeyD(MyCanvas.KEY_SELECT))
                        {
                            // The price is checked against the money held; buying is refused when
                            // it would go below 0.
                            CardList targetCard = (CardList)shopCardList_[shopFocus_];
                            if (ap_.player.getMoney() - targetCard.price < 0)
                            {
                                shopTalk_ = EventWindow.createDialogWindow(SHOP_PRO_BUY, AppData.STRTBL[AppData.STR_OKANE_HUSOKU], DIALOG_TYPE_OK);
                                shopExeNum_ = SHOP_PRO_ERR;
                            }
                            else
                            {
                                // Payment is also recorded as "other" spending in the money table.
                                ap_.player.subMoney(targetCard.price);
                                ap_.player.moneyTableAdd[Player.TABLE_AOTHR][Player.TABLE_MONEY_OUT] += targetCard.price;
                                ap_.player.addCard(targetCard.ID, 1);
                                shopBuyNum_--;



                                // With buys left the talk continues, or goes to the closing step
                                // if the card list is now full; with none left the shop says the
                                // visit is over and closes.
                                if (0 < shopBuyNum_)
                                {
                                    bool cardListFull = ap_.player.cardListIsFull();
                                    string[] talkTmp = { Lib.LT("<0>"+AppData.STRTBL[AppData.STR_CARD_BUY], targetCard.name), cardListFull ? AppData.STRTBL[AppData.STR_CARD_FULL] : AppData.STRTBL[AppData.STR_CARD_CONTINUE] };

                                    shopTalk_ = createTalkWindow(cardListFull ? SHOP_PRO_END : SHOP_PRO_BUY, 30, AppData.STRTBL[AppData.STR_CARD_YA], talkTmp, string.Empty);
                                }
                                else
                                {
                                    string[] talkTmp = { Lib.LT("<0>" + AppData.STRTBL[AppData.STR_CARD_BUY], targetCard.name), AppData.STRTBL[AppData.STR_CARD_TIMEOUT] };
                                    shopTalk_ = EventWindow.createTalkWindow(SHOP_PRO_END, 30, AppData.STRTBL[AppData.STR_CARD_YA], talkTmp, string.Empty);
                                }

                                // A card the shop had in stock is sold out and taken off the list;
                                // cards with shopHaveNum 0 stay and can be bought again.
                                if (0 < targetCard.shopHaveNum)
                                {
                                    targetCard.shopHaveNum = 0;
                                    shopCardList_.Remove(targetCard);
                                }
                                // Keeps the cursor on a valid row after removal.
                                if (shopCardList_.Count <= shopFocus_)
                                {
                                    shopFocus_ = shopCardList_.Count - 1;
                                }
                                // Despite its name, this step here only shows the new talk and
                                // then moves to that talk's afterExeNum.
                                shopExeNum_ = SHOP_PRO_ERR;
                            }
                        }
                    }
                }
                else if (shopExeNum_ == SHOP_PRO_FULL)
                {
                    gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
                    if (shopTalk_.process() == RETURN_STATE_END)
                    {
                        shopTalk_ = null;
                        shopExeNum_ = SHOP_PRO_END;
                    }
                }
                else if (shopExeNum_ == SHOP_PRO_ERR)
                {
                    // Waits for the child; an OK dialog returns DIALOG_YES and a talk returns END.
                    int talkEnd = shopTalk_.process();
                    if (talkEnd == RETURN_STATE_DIALOG_YES || talkEnd == RETURN_STATE_END)
                    {
                        if (AppData.DEBUG_PRINT)
                        {
                            System.Console.WriteLine("end");
                        }
                        // The child's afterExeNum becomes the next step: back to buying, or
                        // SHOP_PRO_END.
                        shopExeNum_ = shopTalk_.afterExeNum;
                        shopTalk_ = null;
                    }
                }

                // Runs after the chain, so a step set to SHOP_PRO_END above is handled in the same
                // frame. Example: when the last-buy talk ends, its afterExeNum sets END, shopTalk_
                // is null, and the window closes at once.
                if (shopExeNum_ == SHOP_PRO_END)
                {
                    if (shopTalk_ != null)
                    {
                        if (shopTalk_.process() == RETURN_STATE_END)
                        {
                            shopTalk_ = null;
                        }
                        else
                        {
                            return RETURN_STATE_THIS;
                        }
                    }
                    returnState = RETURN_STATE_END;
                    // Touch areas registered by the shop are cleared as it closes.
                    GameView.getInstance().clearTouchComponent();
                }
            }
            else if (winType_ == TYPE_USE_CARD)
            {
                // The use-card logic lives in updateUseCardWindow, which returns the state
                // directly.
                returnState = updateUseCardWindow();
            }
            else if (winType_ == TYPE_OPEN_TOUR)
            {
                // Tour banner: happy jingle once, then SELECT closes after the count passes 50 and
                // the map music resumes.
                gc_.setSoftLabel(string.Empty, string.Empty);
                if (!openTourSeCheck_)
                {
                    openTourSeCheck_ = true;
                    ap_.sndManager.playJingle(AppData.SE_HAPPY_EVENT);
                }
                openTourCount_.count();

                // Twice the pass count, matching the reveal height draw uses.
                int animCount = openTourCount_.getPassCount() * 2;
                if (50 < animCount && gc_.getKeyD(MyCanvas.KEY_SELECT))
                {
                    ap_.sndManager.stopSe();
                    ap_.sndManager.playBgm(AppData.BGM_MAP, true, true);
                    return RETURN_STATE_END;
                }
            }
            else if (winType_ == TYPE_RESEARCH)
            {
                // Research list: back closes, UP/DOWN wrap the cursor with a three-row window,
                // SELECT opens the invest panel when the list is not empty.
                if (researchExeNum_ == RESEARCH_PRO_SELECT)
                {
                    gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
                    if (gc_.getKeyD(MyCanvas.KEY_SOFT_2))
                    {
                        return RETURN_STATE_END;
                    }

                    int workMax = 0;
                    for (int i = 0; i < researchList_.Length; i++)
                    {
                        if (researchList_[i] != AppData.ERR_NUM)
                        {
                            workMax++;
                        }
                    }

                    // Example with 5 entries: UP from row 0 goes to 4 and shows rows 2 to 4.
                    if (0 < workMax)
                    {
                        if (gc_.getKeyDtoA(MyCanvas.KEY_UP))
                        {
                            researchFocus_ = (researchFocus_ - 1 + workMax) % workMax;
                            if (2 < workMax)
                            {
                                if (researchFocus_ < researchWorkFocus_)
                                {
                                    researchWorkFocus_--;
                                }
                                // Wrapping to the last row shows the final three rows.
                                if (researchFocus_ == workMax - 1)
                                {
                                    researchWorkFocus_ = workMax - 3;
                                }
                            }
                            if (researchFocus_ == 0)
                            {
                                researchWorkFocus_ = 0;
                            }
                        }
                        if (gc_.getKeyDtoA(MyCanvas.KEY_DOWN))
                        {
                            researchFocus_ = (researchFocus_ + 1) % workMax;
                            if (2 < workMax)
                            {
                                // Scrolls one row when the cursor passes the third visible row.
                                if (researchWorkFocus_ + 3 - 1 < researchFocus_)
                                {
                                    researchWorkFocus_++;
                                }
                            }
                            if (researchFocus_ == 0)
                            {
                                researchWorkFocus_ = 0;
                            }
                        }
                    }
                    // With an empty list SELECT does nothing.
                    if (gc_.getKeyD(MyCanvas.KEY_SELECT))
                    {
                        if (0 < workMax)
                        {
                            researchExeNum_ = RESEARCH_PRO_RATE_CHAGE;
                        }
                    }
                }
                else if (researchExeNum_ == RESEARCH_PRO_RATE_CHAGE)
                {
                    // Invest panel: back cancels and clears the pending amount; UP/DOWN switch
                    // rows; on the amount row RIGHT/LEFT change the amount; on the confirm row
                    // SELECT invests.
                    gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
                    if (gc_.getKeyD(MyCanvas.KEY_SOFT_2))
                    {
                        researchExeNum_ = RESEARCH_PRO_SELECT;
                        researchAddMoneyFocus_ = 0;
                        researchAddMoney_ = 0;
                    }
                    else
                    {
                        // Either arrow toggles between the amount row and the confirm button.
                        if (gc_.getKeyDtoA(MyCanvas.KEY_UP) || gc_.getKeyDtoA(MyCanvas.KEY_DOWN))
                        {
                            if (researchAddMoneyFocus_ == 0)
                            {
                                researchAddMoneyFocus_ = 1;
                            }
                            else
                            {
                                researchAddMoneyFocus_ = 0;
                            }
                        }

                        if (researchAddMoneyFocus_ == 0)
                        {
                            // RIGHT adds 10,000 only if the player could pay the new total.
                            if (gc_.getKeyDtoA(MyCanvas.KEY_RIGHT) && 0 <= ap_.player.getMoney() - (researchAddMoney_ + 10000))
                            {
                                {
                                    researchAddMoney_ += 10000;

                                    // Upper limit of 50,000,000 for a single investment.
                                    if (researchAddMoney_ > 50000000)
                                    {
                                        researchAddMoney_ = 50000000;
                                    }

                                    Research rsch = ap_.researchList[researchList_[researchFocus_]];
                                    // Also undone when the research total would go past maxMoney.
                                    // Example: 995,000 invested of 1,000,000 with 0 pending
                                    // becomes 10,000, exceeds the maximum, and goes back to 0.
                                    if (rsch.maxMoney < ap_.player.openResearch[researchList_[researchFocus_]][2] + researchAddMoney_)
                                    {
                                        researchAddMoney_ -= 10000;
                                    }
                                }
                            }
                            // LEFT lowers by 10,000 and stops at 0.
                            if (gc_.getKeyDtoA(MyCanvas.KEY_LEFT))
                            {
                                researchAddMoney_ -= 10000;

                                if (researchAddMoney_ < 0)
                                {
                                    researchAddMoney_ = 0;
                                }
                            }
                        }
                        else if (gc_.getKeyD(MyCanvas.KEY_SELECT))
                        {
                            // A positive amount the player can still afford is paid, logged as
                            // research spending and added to the research total (column 2);
                            // otherwise the panel closes without investing.
                            if (0 < researchAddMoney_ && 0 <= ap_.player.getMoney() - researchAddMoney_)
                            {
                                ap_.player.subMoney(researchAddMoney_);
                                ap_.player.moneyTableAdd[Player.TABLE_RESEACH][Player.TABLE_MONEY_OUT] += researchAddMoney_;
                                ap_.player.openResearch[researchList_[researchFocus_]][2] += researchAddMoney_;
                                researchAddMoneyFocus_ = 0;
                                // Shows the confirmation; the offscreen map is marked for redraw.
                                researchExeNum_ = RESEARCH_PRO_REGIST_DIALOG;
                                ap_.fieldMapMana.updateOffscreenMapFlag = true;
                            }
                            else
                            {
                                researchExeNum_ = RESEARCH_PRO_SELECT;
                                researchAddMoneyFocus_ = 0;
                                researchAddMoney_ = 0;
                            }
                        }
                    }
                }
                else if (researchExeNum_ == RESEARCH_PRO_REGIST_DIALOG)
                {
                    gc_.setSoftLabel(string.Empty, string.Empty);
                    // Confirmation: SELECT clears the amount and, if the first-investment event
                    // has not run, queues it; a non-empty queue is then played before returning to
                    // the list.
                    if (gc_.getKeyD(MyCanvas.KEY_SELECT))
                    {
                        researchAddMoney_ = 0;
                        // exeFixedEvent fills researchSubEvent_, which is why the count is checked
                        // right after.
                        if (ap_.checkExeEvent(AppData.EVENT_FIRST_ADD_MONEY))
                        {
                            ap_.exeFixedEvent(researchSubEvent_, AppData.EVENT_FIRST_ADD_MONEY);
                        }
                        // Queued windows are shown in the RESEARCH_PRO_FIRST step.
                        if (0 < researchSubEvent_.Count)
                        {
                            researchExeNum_ = RESEARCH_PRO_FIRST;
                        }
                        else
                        {
                            researchExeNum_ = RESEARCH_PRO_SELECT;
                        }
                    }
                }
                else if (researchExeNum_ == RESEARCH_PRO_FIRST)
                {
                    // Plays the queue front to back and returns to the list when it is empty.
                    if (0 < researchSubEvent_.Count)
                    {
                        EventWindow frontWindow = (EventWindow)researchSubEvent_[0];
                        int frontState = frontWindow.process();
                        if (frontState == RETURN_STATE_END)
                        {
                            researchSubEvent_.Remove(frontWindow);
                            if (researchSubEvent_.Count <= 0)
                            {
                                researchExeNum_ = RESEARCH_PRO_SELECT;

                            }
                        }
                    }
                    else
                    {
                        researchExeNum_ = RESEARCH_PRO_SELECT;

                    }
                }
            }
            else if (winType_ == TYPE_PLAY_POINT)
            {
                // Play-point breakdown: back closes; UP/DOWN move the cursor over 13 rows with a
                // four-row window.
                gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
                if (gc_.getKeyD(MyCanvas.KEY_SOFT_2))
                {
                    return RETURN_STATE_END;
                }

                // Debug aid: SELECT on row 3 prints every opened panel's index and name.
                if (AppData.DEBUG_INFO && playPointFocus_ == 3 && gc_.getKeyD(MyCanvas.KEY_SELECT))
                {
                    for (int i = 0; i < ap_.player.openPanel.Length; i++)
                    {
                        if (ap_.player.openPanel[i] == AppData.YES)
                        {
                            System.Console.WriteLine(i + ":" + ap_.panelEventList[i].defName);
                        }
                    }
                }

                // Thirteen rows, the same count as the playPoints array in draw.
                int workMax = 13;
                if (0 < workMax)
                {
                    if (gc_.getKeyDtoA(MyCanvas.KEY_UP))
                    {
                        playPointFocus_ = (playPointFocus_ - 1 + workMax) % workMax;
                        if (3 < workMax)
                        {
                            if (playPointFocus_ < playWorkPointFocus_)
                            {
                                playWorkPointFocus_--;
                            }
                            if (playPointFocus_ == workMax - 1)
                            {
                                // Wrapping to the last row (12) shows rows 9 to 12.
                                playWorkPointFocus_ = workMax - 4;
                            }
                        }
                        if (playPointFocus_ == 0)
                        {
                            playWorkPointFocus_ = 0;
                        }
                    }
                    if (gc_.getKeyDtoA(MyCanvas.KEY_DOWN))
                    {
                        playPointFocus_ = (playPointFocus_ + 1) % workMax;
                        if (3 < workMax)
                        {
                            // Scrolls one row when the cursor passes the fourth visible row.
                            if (playWorkPointFocus_ + 4 - 1 < playPointFocus_)
                            {
                                playWorkPointFocus_++;
                            }
                        }
                        if (playPointFocus_ == 0)
                        {
                            playWorkPointFocus_ = 0;
                        }
                    }
                }
            }
            else if (winType_ == TYPE_MONEY_TABLE)
            {
                // Money table: back closes, LEFT/RIGHT wrap the period 0 to 2.
                gc_.setSoftLabel(string.Empty, AppData.STRTBL[AppData.STR_MODORU]);
                if (gc_.getKeyD(MyCanvas.KEY_SOFT_2))
                {
                    return RETURN_STATE_END;
                }
                if (gc_.getKeyDtoA(MyCanvas.KEY_LEFT))
                {
                    // Wraps backwards, so period 0 goes to 2.
                    moneyTableFocus_ = (moneyTableFocus_ - 1 + 3) % 3;
                }
                if (gc_.getKeyDtoA(MyCanvas.KEY_RIGHT))
                {
                    moneyTableFocus_ = (moneyTableFocus_ + 1) % 3;
                }
            }
            else if (winType_ == TYPE_PRESENT)
            {
                // Present select: soft key 1 discards the present; LEFT/RIGHT toggle yes/no; keys
                // 1 and 2 change the rate by 5; SELECT with YES pays and decides the reward,
                // SELECT with NO closes.
                if (presentExeNum_ == PRESENT_PRO_SELECT)
                {
                    presentAnimeCount_++;
                    // The workers are held on the first frame of their walk while waiting.
                    workerR_.playAnime(AppData.workerAnime, AppData.WORKER_ANIME_RIGHT_MOVE, 6, true);
                    workerL_.playAnime(AppData.workerAnime, AppData.WORKER_ANIME_LEFT_MOVE, 6, true);
                    workerR_.animeCount.reset();
                    workerL_.animeCount.reset();
                    gc_.setSoftLabel(AppData.softLabels_[AppData.SOFT_HAKI], string.Empty);
                    // Discarding clears the chip flag and jumps to the end step, which runs below
                    // in the same frame.
                    if (gc_.getKeyD(MyCanvas.KEY_SOFT_1))
                    {
                        presentChip.presentFlag = AppData.NO;
                        presentExeNum_ = PRESENT_PRO_END;
                    }
                    else
                    {
                        if (gc_.getKeyDtoA(MyCanvas.KEY_LEFT) || gc_.getKeyDtoA(MyCanvas.KEY_RIGHT))
                        {
                            if (presentFocus_ == AppData.YES)
                            {
                                presentFocus_ = AppData.NO;
                            }
                            else
                            {
                                presentFocus_ = AppData.YES;
                            }
                        }
                        // The rate never goes below the base rate; the +5% button is only drawn
                        // while the rate is under 100.
                        if (gc_.checkKeyPulse(MyCanvas.KEY_1))
                        {
                            presentGetRate_ = AppData.clamp(presentGetRate_ - 5, presentGetBaseRate_, int.MaxValue);
                        }
                        else if (gc_.checkKeyPulse(MyCanvas.KEY_2))
                        {
                            presentGetRate_ = AppData.clamp(presentGetRate_ + 5, presentGetBaseRate_, int.MaxValue);
                        }

                        // Points added above the base rate.
                        int tmpDiff = presentGetRate_ - presentGetBaseRate_;
                        // Shift binds looser than division, so the price is shifted by diff / 5,
                        // doubling for each 5 points. Example: price 4,000 with 10 points added
                        // costs 4,000 << 2 = 16,000.
                        presentJudgeCost_ = ap_.player.stateList[Player.STATE_PRESENT_OPEN_PRICE] << tmpDiff / 5;

                        if (gc_.getKeyD(MyCanvas.KEY_SELECT))
                        {
                            if (presentFocus_ == AppData.YES)
                            {
                                // Not enough money leads to the notice step instead of an
                                // appraisal.
                                if (0 <= ap_.player.getMoney() - presentJudgeCost_)
                                {
                                    ap_.player.subMoney(presentJudgeCost_);
                                    bool flag = false;
                                    // Reads the price before the increment below: when it is
                                    // exactly 2,000, this appraisal always gives the harvest item.
                                    if (ap_.player.stateList[Player.STATE_PRESENT_OPEN_PRICE] == 2000)
                                    {
                                        flag = true;
                                    }
                                    // Every appraisal raises the stored price by 2,000, so later
                                    // presents cost more.
                                    ap_.player.stateList[Player.STATE_PRESENT_OPEN_PRICE] += 2000;
                                    // Harvest reward: the panel's item for this chip level, unless
                                    // the roll fails.
                                    if (gc_.getRandInt(100) <= presentGetRate_ || flag)
                                    {
                                        presentGetType_ = PanelData.PRESENT_TYPE_HARVEST;
                                        presentGetFocus_ = ap_.panelEventList[presentChip.getEventType()].itemList[presentChip.getLv()];
                                        presetName_ = PanelData.harvestNameList[presentGetFocus_];
                                    }
                                    else
                                    {

                                        // On failure a random entry of the panel's presentScript
                                        // decides the reward as {type, value}.
                                        int tmpFocus = gc_.getRandInt(ap_.panelEventList[presentChip.getEventType()].presentScript.Length);
                                        int[] tmpScript = ap_.panelEventList[presentChip.getEventType()].presentScript[tmpFocus];
                                        presentGetType_ = tmpScript[0];
                                        if (presentGetType_ != PanelData.PRESENT_TYPE_NONE)
                                        {
                                            presentGetFocus_ = tmpScript[1];
                                            if (presentGetType_ == PanelData.PRESENT_TYPE_CARD)
                                            {
                                                presetName_ = ap_.cardList[presentGetFocus_].name;
                                            }
                                        }
                                    }
                                    presentExeNum_ = PRESENT_PRO_CHECK;
                                }
                                else
                                {
                                    presentExeNum_ = PRESENT_PRO_NO_MONEY;
                                }
                            }
                            else
                            {
                                // NO closes the window without paying; the chip flag is left as it
                                // is.
                                returnState = RETURN_STATE_END;
                            }

                        }
                    }
                }
                else if (presentExeNum_ == PRESENT_PRO_CHECK)
                {
                    gc_.setSoftLabel(string.Empty, string.Empty);
                    // Bar phase: each frame fills the bar; after 15 and after 30 frames the
                    // workers speed up and the balloon counter gains an extra step; past 60 the
                    // smoke phase starts.
                    if (presentAnimeStep_ == 0)
                    {
                        presentAnimeBarCount_++;
                        presentAnimeCount_++;
                        int animeSpeed = 6;
                        // A quarter of 60 is 15.
                        if (PRESENT_BAR_MAX_COUNT * 1 / 4 < presentAnimeBarCount_)
                        {
                            animeSpeed = 4;
                            presentAnimeCount_++;
                        }
                        if (PRESENT_BAR_MAX_COUNT * 2 / 4 < presentAnimeBarCount_)
                        {
                            animeSpeed = 2;
                            presentAnimeCount_++;
                        }
                        workerR_.playAnime(AppData.workerAnime, AppData.WORKER_ANIME_RIGHT_LENS, animeSpeed, true);
                        workerL_.playAnime(AppData.workerAnime, AppData.WORKER_ANIME_LEFT_LENS, animeSpeed, true);
                        // The bar is clamped to full and the balloon counter restarts.
                        if (PRESENT_BAR_MAX_COUNT < presentAnimeBarCount_)
                        {
                            presentAnimeBarCount_ = PRESENT_BAR_MAX_COUNT;
                            presentAnimeCount_ = 0;
                            presentAnimeStep_++;
                        }
                    }
                    else if (presentAnimeStep_ == 1)
                    {
                        // Smoke phase: the workers freeze while the effect plays; when playAnime
                        // returns true the result step starts.
                        presentAnimeCount_++;
                        workerR_.playAnime(AppData.workerAnime, AppData.WORKER_ANIME_RIGHT_MOVE, 6, true);
                        workerL_.playAnime(AppData.workerAnime, AppData.WORKER_ANIME_LEFT_MOVE, 6, true);
                        workerR_.animeCount.reset();
                        workerL_.animeCount.reset();
                        // playAnime's return value ends this phase.
                        if (smokeEffect_.playAnime(AppData.cardEffectAnime, 0))
                        {
                            presentAnimeCount_ = 0;
                            presentExeNum_ = PRESENT_PRO_RESULT;
                        }
                    }
                }
                else if (presentExeNum_ == PRESENT_PRO_RESULT)
                {
                    // Result: the workers cheer for a harvest and look sad otherwise; SELECT first
                    // skips the reveal to 49, then ends.
                    presentAnimeCount_++;
                    int happyNum = AppData.WORKER_ANIME_HAPPY;
                    if (presentGetType_ != PanelData.PRESENT_TYPE_HARVEST)
                    {
                        happyNum = AppData.WORKER_ANIME_SAD;
                    }

                    workerR_.playAnime(AppData.workerAnime, happyNum, 6, true);
                    workerL_.playAnime(AppData.workerAnime, happyNum, 6, true);
                    // After the reveal count reaches 49, SELECT finishes the present.
                    if (50 - 1 < presentAnimeCount_)
                    {
                        if (gc_.getKeyD(MyCanvas.KEY_SELECT))
                        {
                            presentExeNum_ = PRESENT_PRO_END;
                        }
                    }
                    else
                    {
                        // An early SELECT completes the reveal instead of closing.
                        if (gc_.getKeyD(MyCanvas.KEY_SELECT))
                        {
                            presentAnimeCount_ = 50 - 1;
                        }
                    }
                }
                else if (presentExeNum_ == PRESENT_PRO_NO_MONEY)
                {
                    // The notice closes back to the select step, where the rate and cost can be
                    // changed.
                    if (gc_.getKeyD(MyCanvas.KEY_SELECT))
                    {
                        presentExeNum_ = PRESENT_PRO_SELECT;
                    }
                }
                // Runs after the chain, so discarding or finishing is handled in the same frame.
                // The reward is granted by type, the chip's present flag is cleared and the window
                // ends.
                if (presentExeNum_ == PRESENT_PRO_END)
                {
                    if (PanelData.PRESENT_TYPE_FOOD == presentGetType_)
                    {
                        ap_.player.addFood(presentGetFocus_);
                        ap_.player.moneyTableAdd[Player.TABLE_FOOD][Player.TABLE_MONEY_IN] += presentGetFocus_;
                    }
                    if (PanelData.PRESENT_TYPE_WORK_POINT == presentGetType_)
                    {
                        ap_.player.addWorkPoint(presentGetFocus_);
                        ap_.player.moneyTableAdd[Player.TABLE_WORK_POINT][Player.TABLE_MONEY_IN] += presentGetFocus_;
                    }
                    if (PanelData.PRESENT_TYPE_MONEY == presentGetType_)
                    {
                        ap_.player.addMoney(presentGetFocus_);
                        ap_.player.moneyTableAdd[Player.TABLE_AOTHR][Player.TABLE_MONEY_IN] += presentGetFocus_;
                    }
                    if (PanelData.PRESENT_TYPE_CARD == presentGetType_)
                    {
                        ap_.player.addCard(presentGetFocus_, 1);
                    }
                    // A harvest adds one to the count and, the first time this item is gained,
                    // marks it discovered and puts a "new" mark on the harvest menu.
                    if (PanelData.PRESENT_TYPE_HARVEST == presentGetType_)
                    {
                        ap_.player.harvestList[presentGetFocus_][0]++;
                        if (ap_.player.harvestList[presentGetFocus_][1] == AppData.NO)
                        {
                            ap_.player.harvestList[presentGetFocus_][1] = AppData.YES;
                            ap_.addMenuNewMark(AppData.CALL_MENU_INFO_HARVEST);
                        }
                    }

                    // After a discard, presentGetType_ still holds its starting value, and the
                    // grants above are checked against it.
                    presentChip.presentFlag = AppData.NO;
                    returnState = RETURN_STATE_END;
                }
            }
            else if (winType_ == TYPE_RANKING)
            {
                // Ranking: back closes, LEFT/RIGHT wrap through the three pages.
                gc_.setSoftLabel(string.Empty, "返回");
                if (gc_.getKeyD(MyCanvas.KEY_SOFT_2))
                {
                    return RETURN_STATE_END;
                }
                // Wraps backwards, so page 0 goes to 2.
                if (gc_.getKeyDtoA(MyCanvas.KEY_LEFT))
                {
                    rankingPageFocus_ = (rankingPageFocus_ - 1 + 3) % 3;
                }
                if (gc_.getKeyDtoA(MyCanvas.KEY_RIGHT))
                {
                    rankingPageFocus_ = (rankingPageFocus_ + 1) % 3;
                }
            }
            // The harvest, card-shop and present branches report their end through this value
            // rather than an early return.
            return returnState;
        }
    
        /// <summary>
        /// Renders the window for its kind and step. Most kinds draw a frame with
        /// AppData.drawWindow and then draw relative to its inner origin through setOffsetPos; the
        /// offset is reset to 0 at the end so later drawing is not shifted.
        /// </summary>
        public void draw(Graphics g)
        {
            // Talk: typed text, a blinking arrow once the page is complete, and either the
            // assistant's portrait and name or a human portrait with talkCharName_.
            if (winType_ == TYPE_TALK)
            {
                int innerW = 204;
                int innerH = 132;
                int[] innerPos = AppData.drawWindow(g, AppData.WINDOW_TYPE_TALK, AppData.STRTBL[AppData.STR_KAIWA_WINDOW], innerW, innerH, 1);
                gc_.setOffsetPos(innerPos[0], innerPos[1]);

                {
                    gc_.setColor(g, 80, 100, 130);
                    textLay_.draw(g, 19 + MyCanvas.drawOffsetPos_x, 38 + MyCanvas.drawOffsetPos_y);
                    // The blink counter advances only while the page is complete, because the &&
                    // skips countType2 otherwise.
                    if (textLay_.isEnd() && blinkCount_.countType2())
                    {
                        gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), 185, 97, 209, 50, 7, 5);
                    }
                }

                gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), 162, 103, 200, 50, 5, 6);
                // A negative index is the assistant (TALK_CHAR_HITUJI); 0 or more picks a human
                // image.
                if (talkCharIndex_ < 0)
                {
                    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), 168, 108, Lib.jp() ? 119 : 120, 0, 14, 20);
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                    gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_ASIST_NAME], 0, 124, innerW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                }
                else
                {
                    gc_.drawImage(g, ap_.getHumanImg(talkCharIndex_), 167, 108, 0, 0, Human.CHAR_W, Human.CHAR_H);
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                    gc_.drawAnchorString(g, talkCharName_, -4, 124, innerW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                }

                // A touch entry of kind 2, the same one the other tap-to-continue windows
                // register.
                GameView.addTouch(2);
            }
            // Event: three layouts chosen by eventType: image banners for titles, rankings and the
            // ending; animated characters for happy and sad; and a map scene with workers for the
            // "ok" kinds.
            if (winType_ == TYPE_EVENT)
            {
                // Title, ranking and ending events share one layout; the ranking and ending ones
                // use the fishing-rally image.
                if (eventType == EVENT_TYPE_GET_TITLE || eventType == EVENT_TYPE_GET_RANKING || eventType == EVENT_TYPE_ENDING)
                {
                    int[] innerPos = AppData.drawWindow(g, AppData.WINDOW_TYPE_NORMAL, AppData.STRTBL[AppData.STR_EVENT], 200, 170, 0);
                    gc_.setOffsetPos(innerPos[0], innerPos[1]);
                    int tmpNum = AppData.COMMON_IMG_GET_TITLE;
                    if (eventType == EVENT_TYPE_GET_RANKING || eventType == EVENT_TYPE_ENDING)
                    {
                        tmpNum = AppData.COMMON_IMG_FISHING_RALLY;
                    }
                    gc_.drawImage(g, ap_.getCommonImg(tmpNum), 10, 29);
                    // Reveal height of 2 per pass count, capped at 51; the arrow blinks once fully
                    // shown.
                    int animCount = eventAnimCount_.getPassCount() * 2;
                    if (51 < animCount)
                    {
                        animCount = 51;
                    }
                    // Lines outside the clip stay hidden, so the text appears to slide into view
                    // as the height grows.
                    gc_.setClip(g, 11, 111, 179, animCount);
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                    for (int i = 0; i < eventText_.Length; i++)
                    {
                        gc_.drawAnchorString(Lib.LF("10, , +1"), g, eventText_[i], 0, ((126) + (i * 16)), 200, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                    }
                    if (animCount == 51)
                    {
                        if (blinkCount_.countType2())
                        {
                            gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), 183, 156, 209, 50, 7, 5);
                        }
                    }
                }
                // Happy and sad events show three character sprites that bob along their own
                // table, each starting a little later than the one before.
                if (eventType == EVENT_TYPE_HAPPY || eventType == EVENT_TYPE_SAD)
                {
                    int[] innerPos = AppData.drawWindow(g, AppData.WINDOW_TYPE_NORMAL, AppData.STRTBL[AppData.STR_EVENT], 200, 170, 0);
                    gc_.setOffsetPos(innerPos[0], innerPos[1]);
                    int imageCharNum = 0;
                    if (eventType == EVENT_TYPE_HAPPY)
                    {
                        gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_HAPPY_BACK), 10, 29);
                        imageCharNum = AppData.COMMON_IMG_HAPPY_CHAR;
                    }
                    if (eventType == EVENT_TYPE_SAD)
                    {
                        gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_SAD_BACK), 10, 29);
                        imageCharNum = AppData.COMMON_IMG_SAD_CHAR;
                    }
                    // The offset keeps only the y origin; the sprite x positions below are
                    // absolute.
                    gc_.setOffsetPos(0, innerPos[1]);

                    int k = 20;
                    // Source rectangles {x, y, w, h} for the three sprites; the first set is for
                    // happy and the second for sad, indexed by eventType.
                    int[][][] fishingAreaImageX = { new int[][] { new int[]{0,0,45,51},new int[]{45,0,42,51},new int[]{87,0,44,51} }, new int[][] { new int[]{0,0,23,46},new int[]{23,0,23,46},new int[]{46,0,20,46} },};
                    gc_.setClip(g, 10, 29, 180, 80);
                    int i = 0;
                    int j = 0;
                    // Per-step vertical offsets; happy drops in from 10 and bounces, sad sinks to
                    // 7 and sways.
                    int[] happyPos2 = { 10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0, 0, 0, 0, 0, 0, 1, 2, 3, 4, 4, 3, 2, 1, 0, };
                    if (eventType == EVENT_TYPE_HAPPY)
                    {
                        happyPos2 = new int[] { 10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0, 0, 0, 0, 0, 0, 1, 2, 3, 4, 4, 3, 2, 1, 0, };
                        i = -22;
                    }
                    else
                    {
                        happyPos2 = new int[] { 0, 0, 1, 1, 2, 2, 3, 4, 4, 5, 5, 6, 6, 7, 7, 6, 5, 4, 3, 2, 1, 1, 1, 2, 3, };
                        i = -10;
                        j = 5;
                    }
                    // Sprite positions x = 120 + i - 46 + fai * 46; for happy (i = -22) that gives
                    // 52, 98 and 144.
                    for (int fai = 0; fai < fishingAreaImageX[eventType].Length; fai++)
                    {
                        int animeAdd = happyPos2[0];
                        // Each sprite starts 2 steps after the one before. Example: pass count 10
                        // gives table indexes 5, 3 and 1; before its start a sprite uses entry 0,
                        // after the end it keeps the last one.
                        int catchCount = eventAnimCount_.getPassCount() / 2 - 2 * fai;
                        if (0 <= catchCount)
                        {
                            if (catchCount < happyPos2.Length)
                            {
                                animeAdd = happyPos2[catchCount];
                            }
                            else
                            {
                                animeAdd = happyPos2[(happyPos2.Length - 1)];
                            }
                        }
                        gc_.drawImage(g, ap_.getCommonImg(imageCharNum), 120 + i - 46 + (fai * 46), k + 37 + (animeAdd) + j, fishingAreaImageX[eventType][fai]);
                    }

                    MyCanvas.setDefDrawArea(g);
                    // Text reveal capped at 54, the same threshold process uses before SELECT can
                    // close.
                    int animCount = eventAnimCount_.getPassCount() * 2;
                    if (54 < animCount)
                    {
                        animCount = 54;
                        if (blinkCount_.countType2())
                        {
                            gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), 206, 157, 209, 50, 7, 5);
                        }
                    }
                    // The clip reveals the event lines below the picture.
                    gc_.setClip(g, 26, 114, 187, animCount);
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);

                    for (int fei = 0; fei < eventText_.Length; fei++)
                    {
                        gc_.drawAnchorString(Lib.LF("10, , +1"), g, eventText_[fei], 0, ((158 - 31) + (fei * 16)), 240, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                    }
                    MyCanvas.setDefDrawArea(g);
                }
                // The "ok" kinds draw a scaled map background, a vehicle or panel picture, and
                // four cheering workers.
                if (eventType == EVENT_TYPE_OK_BUS || eventType == EVENT_TYPE_OK_TRAIN || eventType == EVENT_TYPE_OK_NEW_TRAIN
                    || eventType == EVENT_TYPE_OPNE_PANEL || eventType == EVENT_TYPE_OPEN_DISH || eventType == EVENT_TYPE_OPEN_SERVICE
                )
                {
                    int innerW = 200;
                    int innerH = 170;
                    int[] innerPos = AppData.drawWindow(g, AppData.WINDOW_TYPE_NORMAL, AppData.STRTBL[AppData.STR_EVENT], innerW, innerH, 0);
                    gc_.setOffsetPos(innerPos[0], innerPos[1]);

                    gc_.setColor(g, 121, 151, 183);
                    gc_.fillRect(g, 10, 29, 180, 80);
                    gc_.setClip(g, 11, 30, 178, 78);
                    // Map image 50 scaled from 240×480 into the 179×79 picture area.
                    g.drawScaledImage(ap_.getMapImg(50), 11 + MyCanvas.drawOffsetPos_x, 30 + MyCanvas.drawOffsetPos_y, 179, 79, 0, 0, 240, 480);
                    if (eventType == EVENT_TYPE_OK_BUS)
                    {
                        gc_.drawImage(g, ap_.getMapImg(25), 60, 46);
                        gc_.drawImage(g, ap_.getVehicleImg(Vehicle.IMG_CAR_BUS_1), 86, 53, 33, 0, 33, 24);
                    }
                    if (eventType == EVENT_TYPE_OK_TRAIN)
                    {
                        gc_.drawImage(g, ap_.getMapImg(28), 60, 46);
                        gc_.drawImage(g, ap_.getVehicleImg(Vehicle.IMG_TRAIN_2), 84, 47, 0, 0, 46, 34);
                    }
                    if (eventType == EVENT_TYPE_OK_NEW_TRAIN)
                    {
                        gc_.drawImage(g, ap_.getMapImg(28), 60, 46);
                        gc_.drawImage(g, ap_.getVehicleImg(Vehicle.IMG_TRAIN_3), 83, 51, 0, 0, 49, 30);
                    }
                    // Panel, dish and service events draw the chip set in eventOpenPanelType; type
                    // 20 is drawn 10 pixels lower.
                    if (eventType == EVENT_TYPE_OPNE_PANEL || eventType == EVENT_TYPE_OPEN_DISH || eventType == EVENT_TYPE_OPEN_SERVICE)
                    {
                        int addY = 0;
                        if (eventOpenPanelType == 20)
                        {
                            addY = 10;
                        }
                        MapChip2.draw(g, eventOpenPanelType, 60, 46 + addY + 10);
                    }
                    // Four worker positions, two on each side of the picture.
                    int[] workerOfsX = { 19, 37, 151, 169 };
                    for (int i = 0; i < workerOfsX.Length; i++)
                    {
                        workerHappy_.drawAnime(g, ap_.getCommonImg(), AppData.workerAnime[AppData.WORKER_ANIME_HAPPY], workerOfsX[i], 85);
                    }
                    MyCanvas.setDefDrawArea(g);
                    // Reveal capped at 50; process waits for 54 before SELECT closes.
                    int animCount = eventAnimCount_.getPassCount() * 2;
                    if (50 < animCount)
                    {
                        animCount = 50;
                        if (blinkCount_.countType2())
                        {
                            gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), 183, 156, 209, 50, 7, 5);
                        }
                    }

                    gc_.setClip(g, 10, 112, 181, animCount);
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                    for (int i = 0; i < eventText_.Length; i++)
                    {
                        gc_.drawAnchorString(Lib.LF("10, , +1"), g, eventText_[i], 0, ((126) + (i * 16)), innerW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                    }
                    MyCanvas.setDefDrawArea(g);
                }
                GameView.addTouch(2);
            }
            // News: a page counter appears in the title when there is more than one page, with
            // arrows; the text is drawn scrolled to the current page.
            if (winType_ == TYPE_NEWS)
            {
                int innerW = 179;
                int innerH = 182;
                string tmpTitle = Lib.LT(AppData.STRTBL[AppData.STR_NEWS]);
                // A single page shows the plain title.
                if (1 < newsText_.Length)
                {
                    tmpTitle = tmpTitle + " " + (newsFocus_ + 1) + "/" + newsText_.Length;
                }
                int[] innerPos = AppData.drawWindow(g, -1, tmpTitle, innerW, innerH);

                if (newsText_.Length > 1)
                {
                    AppData.smallLRMoveArrow(g, AppData.ARROW_TYPE_M, AppData.MOVE_LR_ARROW_LR, Lib.jp() ? 60 : 49, innerPos[1] + 6, Lib.jp() ? 120 : 140, true);
                }

                gc_.setOffsetPos(innerPos[0], innerPos[1]);

                gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_NEWS_HEADLINE), 28, 27);
                gc_.setColor(g, 246, 185, 181);
                gc_.drawLine(g, 28, 48, 151, 48);

                AppData.drawBox(g, 11, 52, 158, 122);
                gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);

                // Vertical offset of newsFocus_ * 18 * NEWS_LINES, which is 108 pixels per page.
                textLay_.draw(g, 19 + MyCanvas.drawOffsetPos_x, 60 + MyCanvas.drawOffsetPos_y, newsFocus_ * 18 * NEWS_LINES);
                GameView.addTouch(2, TouchOption.create(TouchOption.FLAG_MIN_PRIORITY));
            }
            // Dialogs draw through the shared drawDialog with their own text, kind and focus.
            if (winType_ == TYPE_DIALOG)
            {
                drawDialog(g, text_, dialogType_, dialogFocus_);
            }
            // Fan list: four category rows with two bars each. Locked mode draws the bars and
            // numbers; UP_DOWN mode also blinks the deltas in step 0 and rolls changed numbers
            // afterwards.
            if (winType_ == TYPE_FUN_LIST)
            {
                int innerW = 227;
                int innerH = 157;
                int[] innerPos = AppData.drawWindow(g, AppData.WINDOW_TYPE_NORMAL, AppData.STRTBL[AppData.STR_FAN_ZONE], innerW, innerH, 0);
                gc_.setOffsetPos(innerPos[0], innerPos[1]);
                gc_.drawImage(g, ap_.getHumanImg(4), 10, 49, 0, 21, 14, 21);
                gc_.drawImage(g, ap_.getHumanImg(13), 10, 73, 0, 21, 14, 21);
                gc_.drawImage(g, ap_.getHumanImg(0), 10, 97, 0, 21, 14, 21);
                gc_.drawImage(g, ap_.getHumanImg(16), 10, 121, 0, 21, 14, 21);

                // The row labels come from one comma-separated string.
                string[] funTableParam = MyCanvas.split(AppData.STRTBL[AppData.STR_FANS], ",");
                gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                for (int i = 0; i < funTableParam.Length; i++)
                {
                    gc_.drawString(Lib.LF("8, , +1"), g, funTableParam[i], 26, 66 + (24 * i));
                }

                gc_.setColor(g, 17, 80, 255);
                gc_.drawString(g, AppData.STRTBL[AppData.STR_MALE], 106, 47);
                gc_.drawImage(g, ap_.getHumanImg(2), 122, 33, 1, 1, 12, 15);

                gc_.setColor(g, 255, 2, 2);
                gc_.drawString(g, AppData.STRTBL[AppData.STR_FEMALE], 172, 47);
                gc_.drawImage(g, ap_.getHumanImg(7), 186, 32, 2, 0, 12, 16);

                gc_.setColor(g, 214, 255, 237);
                // Background strips for the two bar columns.
                gc_.fillRect(g, 95, 52, 52, 90);
                gc_.fillRect(g, 163, 52, 52, 90);
                if (funListMode_ == FUN_LIST_MODE_LOCK)
                {
                    for (int i = 0; i < funList_.Length; i++)
                    {
                        // Bar length: values up to 200 fill 80 percent linearly and 200 to 1000
                        // add up to 20 more, then the result is scaled to 52 pixels. Example: 100
                        // gives 40 and then 20 pixels; 600 gives 90 and then 46 pixels.
                        int funValue = 0;
                        if (funList_[i][0] <= 200)
                        {
                            funValue = funList_[i][0] * 80 / 200;
                        }
                        else
                        {
                            funValue = 80;
                            funValue += (funList_[i][0] - 200) * 20 / 800;
                        }

                        // Percent to pixels on the 52-pixel bar.
                        funValue = funValue * 52 / 100;
                        gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FUN_MENU), 95, 56 + (i * 24), 0, 27, funValue, 10);
                        // A partly filled bar gets a darker end line.
                        if (0 < funValue && funValue != 52)
                        {
                            gc_.setColor(g, 40, 107, 11);
                            gc_.drawLine(g, 95 + funValue, 56 + (i * 24), 95 + funValue, 56 + (i * 24) + 9);
                        }
                        AppData.drawNumImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FUN_MENU), "" + funList_[i][0], 95 + 45 + 2, 56 + (i * 24), 8, 18, 7, 9, 0, AppData.ANCHOR_RIGHT);
                    }

                    for (int i = 0; i < funList_.Length; i++)
                    {
                        int funValue = 0;
                        if (funList_[i][1] <= 200)
                        {
                            funValue = funList_[i][1] * 80 / 200;
                        }
                        else
                        {
                            funValue = 80;
                            funValue += (funList_[i][1] - 200) * 20 / 800;
                        }
                        funValue = funValue * 52 / 100;
                        gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FUN_MENU), 163, 56 + (i * 24), 0, 37, funValue, 10);
                        if (0 < funValue && funValue != 52)
                        {
                            gc_.setColor(g, 107, 11, 29);
                            gc_.drawLine(g, 163 + funValue, 56 + (i * 24), 163 + funValue, 56 + (i * 24) + 9);
                        }
                        AppData.drawNumImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FUN_MENU), "" + funList_[i][1], 163 + 45 + 2, 56 + (i * 24), 8, 18, 7, 9, 0, AppData.ANCHOR_RIGHT);
                    }
                }
                else if (funListMode_ == FUN_LIST_MODE_UP_DOWN)
                {
                    // In step 0 the counter's flag blinks the deltas; later steps do not show
                    // them.
                    bool flag = funListAnimeCount_.getFlag();

                    if (funListAnimeStep_ != 0)
                    {
                        flag = false;
                    }

                    // The roll offset is capped at 12, the height of a number's clip box.
                    int animCount = funListAnimeCount_.getPassCount();
                    if (12 < animCount)
                    {
                        animCount = 12;
                    }

                    for (int i = 0; i < funList_.Length; i++)
                    {
                        int funValue = 0;
                        if (funList_[i][0] <= 200)
                        {
                            funValue = funList_[i][0] * 80 / 200;
                        }
                        else
                        {
                            funValue = 80;
                            funValue += (funList_[i][0] - 200) * 20 / 800;
                        }

                        funValue = funValue * 52 / 100;
                        gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FUN_MENU), 95, 56 + (i * 24), 0, 27, funValue, 10);
                        if (0 < funValue && funValue != 52)
                        {
                            gc_.setColor(g, 40, 107, 11);
                            gc_.drawLine(g, 95 + funValue, 56 + (i * 24), 95 + funValue, 56 + (i * 24) + 9);
                        }
                        // Unchanged values are drawn still; changed ones are drawn by the blinking
                        // or rolling code below.
                        if (funAddList_[i][0] == 0)
                        {
                            AppData.drawNumImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FUN_MENU), "" + funList_[i][0], 95 + 45 + 2, 56 + (i * 24), 8, 18, 7, 9, 0, AppData.ANCHOR_RIGHT);
                        }

                        // Step 0 shows a signed delta next to the old value on alternating frames.
                        if (funListAnimeStep_ == 0)
                        {

                            if (0 < funAddList_[i][0])
                            {
                                if (flag)
                                {
                                    int tmpWidth = AppData.drawNumImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FUN_MENU), "" + funAddList_[i][0], 95 + 45 + 2, 56 + (i * 24), 8, 9, 7, 9, 0, AppData.ANCHOR_RIGHT);
                                    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FUN_MENU), 95 + 45 + 2 - (tmpWidth + 7 + 2), 56 + (i * 24), 0, 9, 7, 9);
                                }
                            }
                            else if (funAddList_[i][0] < 0)
                            {
                                if (flag)
                                {
                                    int tmpWidth = AppData.drawNumImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FUN_MENU), "" + funAddList_[i][0], 95 + 45 + 2, 56 + (i * 24), 8, 0, 7, 9, 0, AppData.ANCHOR_RIGHT);
                                    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FUN_MENU), 95 + 45 + 2 - (tmpWidth + 7 + 2), 56 + (i * 24), 0, 0, 7, 9);
                                }
                            }
                        }
                        else if (funListAnimeStep_ != 0)
                        {
                            // After step 0 the new value rolls into a 12-pixel clip box.
                            if (0 < funAddList_[i][0])
                            {
                                gc_.setClip(g, 120, 55 + (i * 24), 22, 12);
                                // Gains come up from below: the offset falls from 12 to 0 as
                                // animCount rises.
                                int tmpAdd = 12 - animCount;
                                AppData.drawNumImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FUN_MENU), "" + funList_[i][0], 95 + 45 + 2, 56 + (i * 24) + tmpAdd, 8, 18, 7, 9, 0, AppData.ANCHOR_RIGHT);
                                MyCanvas.setDefDrawArea(g);
                            }
                            else if (funAddList_[i][0] < 0)
                            {
                                gc_.setClip(g, 120, 55 + (i * 24), 22, 12);
                                // Losses come down from above: the offset rises from -12 to 0.
                                int tmpAdd = animCount - 12;
                                AppData.drawNumImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FUN_MENU), "" + funList_[i][0], 95 + 45 + 2, 56 + (i * 24) + tmpAdd, 8, 18, 7, 9, 0, AppData.ANCHOR_RIGHT);
                                MyCanvas.setDefDrawArea(g);
                            }
                        }
                    }
                    // The second column repeats the first column's logic with its own x positions
                    // and colors.
                    for (int i = 0; i < funList_.Length; i++)
                    {
                        int funValue = 0;
                        if (funList_[i][1] <= 200)
                        {
                            funValue = funList_[i][1] * 80 / 200;
                        }
                        else
                        {
                            funValue = 80;
                            funValue += (funList_[i][1] - 200) * 20 / 800;
                        }
                        funValue = funValue * 52 / 100;
                        gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FUN_MENU), 163, 56 + (i * 24), 0, 37, funValue, 10);
                        if (0 < funValue && funValue != 52)
                        {
                            gc_.setColor(g, 107, 11, 29);
                            gc_.drawLine(g, 163 + funValue, 56 + (i * 24), 163 + funValue, 56 + (i * 24) + 9);
                        }
                        if (funAddList_[i][1] == 0)
                        {
                            AppData.drawNumImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FUN_MENU), "" + funList_[i][1], 163 + 45 + 2, 56 + (i * 24), 8, 18, 7, 9, 0, AppData.ANCHOR_RIGHT);
                        }

                        if (funListAnimeStep_ == 0)
                        {

                            if (0 < funAddList_[i][1])
                            {
                                if (flag)
                                {
                                    int tmpWidth = AppData.drawNumImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FUN_MENU), "" + funAddList_[i][1], 163 + 45 + 2, 56 + (i * 24), 8, 9, 7, 9, 0, AppData.ANCHOR_RIGHT);
                                    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FUN_MENU), 163 + 45 + 2 - (tmpWidth + 7 + 2), 56 + (i * 24), 0, 9, 7, 9);
                                }
                            }
                            else if (funAddList_[i][1] < 0)
                            {
                                if (flag)
                                {
                                    int tmpWidth = AppData.drawNumImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FUN_MENU), "" + funAddList_[i][1], 163 + 45 + 2, 56 + (i * 24), 8, 0, 7, 9, 0, AppData.ANCHOR_RIGHT);
                                    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FUN_MENU), 163 + 45 + 2 - (tmpWidth + 7 + 2), 56 + (i * 24), 0, 0, 7, 9);
                                }
                            }
                        }
                        else if (funListAnimeStep_ != 0)
                        {
                            if (0 < funAddList_[i][1])
                            {
                                gc_.setClip(g, 188, 55 + (i * 24), 22, 12);
                                int tmpAdd = 12 - animCount;
                                AppData.drawNumImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FUN_MENU), "" + funList_[i][1], 163 + 45 + 2, 56 + (i * 24) + tmpAdd, 8, 18, 7, 9, 0, AppData.ANCHOR_RIGHT);
                                MyCanvas.setDefDrawArea(g);
                            }
                            else if (funAddList_[i][1] < 0)
                            {
                                gc_.setClip(g, 188, 55 + (i * 24), 22, 12);
                                int tmpAdd = animCount - 12;
                                AppData.drawNumImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FUN_MENU), "" + funList_[i][1], 163 + 45 + 2, 56 + (i * 24) + tmpAdd, 8, 18, 7, 9, 0, AppData.ANCHOR_RIGHT);
                                MyCanvas.setDefDrawArea(g);
                            }
                        }
                    }
                    GameView.addTouch(2);
                }
            }
            // Title list: for a title not yet obtained, the guest and money conditions with
            // met/unmet marks and its explanation; for an obtained one, a congratulation with the
            // week it was obtained; below, how many titles are still missing.
            if (winType_ == TYPE_TITLE)
            {
                int innerW = 201;
                int innerH = 189;

                string tmpTitile = Lib.LT(AppData.STRTBL[AppData.STR_TITLE]);
                // The title counter shows "n/m" only with more than one open title.
                int lineNum = 0;
                for (int i = 0; i < ap_.player.openTitle.Length; i++)
                {
                    if (ap_.player.openTitle[i] == AppData.YES)
                    {
                        lineNum++;
                    }
                }
                if (1 < lineNum)
                {
                    tmpTitile += " " + (titleFocus_ + 1) + "/" + lineNum;
                }

                int[] innerPos = AppData.drawWindow(g, -1, tmpTitile, innerW, innerH);
                gc_.setOffsetPos(innerPos[0], innerPos[1]);
                AppData.drawBox(g, 6, 43, 188, 107);

                if (1 < lineNum)
                {
                    AppData.smallLRMoveArrow(g, AppData.ARROW_TYPE_M, AppData.MOVE_LR_ARROW_LR, 20, 6, innerW - 40, true);
                }

                gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
                if (Lib.jp())
                {
                    gc_.fillRect(g, 46, 23, 112, 18);
                }
                else
                {
                    gc_.fillRect(g, 41, 23, 122, 18);
                }
                gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                gc_.drawAnchorString(g, ap_.titleList[titleFocus_].name, 0, 37, innerW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                // AppData.ERR_NUM means not obtained yet, so the conditions are listed.
                if (ap_.player.getTitleList[titleFocus_] == AppData.ERR_NUM)
                {
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_GRAY);
                    gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_TITLE_TERM], 0, 65, innerW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);

                    gc_.setColor(g, 20, 48, 255);
                    gc_.drawString(g, AppData.STRTBL[AppData.STR_NENKAN_RAIKYAKU], 23, 81);
                    gc_.drawString(g, AppData.STRTBL[AppData.STR_SIKIN], 41, 97);


                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                    gc_.drawAnchorString(g, Lib.LT("<0>人", MyCanvas.commaSeparate(ap_.titleList[titleFocus_].termGuest)), Lib.jp() ? 71 : 77, 81, 69, 0, MyCanvas.ANCHOR_RIGHT);
                    // Each condition is met when the player's value reaches the title's
                    // requirement, and is shown in red when it is not met.
                    if (ap_.titleList[titleFocus_].termGuest <= ap_.player.getTitleTermGuest)
                    {
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                        gc_.drawString(g, AppData.STRTBL[AppData.STR_TASSEI], 157, 81);
                    }
                    else
                    {
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_RED);
                        gc_.drawString(Lib.LF(", +8"), g, AppData.STRTBL[AppData.STR_MITASSEI], 151, 81);
                    }
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                    gc_.drawAnchorString(g, YEN(ap_.titleList[titleFocus_].termMoney), 71, 97, 69, 0, MyCanvas.ANCHOR_RIGHT);
                    if (ap_.titleList[titleFocus_].termMoney <= ap_.player.getTitleTermMoney)
                    {
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                        gc_.drawString(g, AppData.STRTBL[AppData.STR_TASSEI], 157, 97);
                    }
                    else
                    {
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_RED);
                        gc_.drawString(Lib.LF(", +8"), g, AppData.STRTBL[AppData.STR_MITASSEI], 151, 97);
                    }

                    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), 10, 107, 1, 146, 166, 37);
                    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), 177, 116, Lib.jp() ? 119 : 120, 0, 14, 26);

                    string explain = ap_.titleList[titleFocus_].explain.Replace('\t', '\n');
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                    TextLayout.draw(Lib.LF("11"), g, explain, 14 + MyCanvas.drawOffsetPos_x, 109 + MyCanvas.drawOffsetPos_y, 150, 30, MyCanvas.DEFAULT_COLOR_BLACK, 2, Graphics.ANCHOR_CENTER | Graphics.ANCHOR_MIDDLE);
                }
                else
                {
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_RED);
                    gc_.drawString(g, AppData.STRTBL[AppData.STR_SYUTOKU_KANRYOU], 46, 65);
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                    g.drawString(AppData.STRTBL[AppData.STR_OMEDETOU], innerW / 2 + MyCanvas.drawOffsetPos_x, 99 + MyCanvas.drawOffsetPos_y - 12, Graphics.ANCHOR_CENTER);
                    gc_.setColor(g, 0, 60, 255);
                    g.drawString(AppData.STRTBL[AppData.STR_SYUTOKUBI], innerW / 2 + MyCanvas.drawOffsetPos_x, 115 + MyCanvas.drawOffsetPos_y - 12, Graphics.ANCHOR_CENTER);


                    // Week index when the title was obtained; years have 48 weeks and months 4.
                    int workFocus = ap_.player.getTitleList[titleFocus_];
                    // Example: week 53 gives year 53 / 48 + 1 = 2, month 13 - 12 + 1 = 2 and week
                    // 53 % 4 + 1 = 2.
                    int year = workFocus / 48 + 1;
                    int month = workFocus / 4 - workFocus / 48 * 12 + 1;
                    int week = workFocus % 4 + 1;

                    gc_.drawAnchorString(g, Lib.LT("<0>年 <1>月 <2>周", year + "\t" + month + "\t" + week), 0, 131, innerW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);

                    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), Lib.jp() ? 52 : 37, 88, 92, 132, 13, 11);
                    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), Lib.jp() ? 131 : 146, 88, 92, 132, 13, 11);
                    workerHappy_.drawAnime(g, ap_.getCommonImg(), AppData.workerAnime[AppData.WORKER_ANIME_HAPPY], 31, Lib.jp() ? 102 : 108);
                    workerHappy_.drawAnime(g, ap_.getCommonImg(), AppData.workerAnime[AppData.WORKER_ANIME_HAPPY], 153, Lib.jp() ? 102 : 108);
                }

                gc_.setColor(g, 20, 48, 255);
                // Counts the obtained titles so the footer can show how many are left, or a
                // message when none are.
                int num = 0;
                for (int i = 0; i < ap_.player.getTitleList.Length; i++)
                {
                    if (ap_.player.getTitleList[i] != AppData.ERR_NUM)
                    {
                        num++;
                    }
                }
                num = ap_.player.getTitleList.Length - num;
                if (0 < num)
                {
                    gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_SEIHAMADE], 0, 168, innerW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                    gc_.drawAnchorString(g, Lib.LT("", num), 0, 184, innerW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                }
                else
                {
                    gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_SUBETENO_SYOUGOUWO], 0, 168, innerW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                    gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_SEIHA_SIMASITA], 0, 184, innerW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                }
                GameView.addTouch(5, GameView.KEYID_SOFT2, TouchOption.create(TouchOption.FLAG_MIN_PRIORITY));
            }
            // Harvest: the confirm dialog alone when it is open; otherwise the paged item list in
            // the select step, or the front queued window in the result step.
            if (winType_ == TYPE_HARVEST)
            {
                // Drawing the child ends with its own offset reset, so this early return leaves
                // the canvas unshifted.
                if (harvestDialog_ != null)
                {
                    harvestDialog_.draw(g);
                    return;
                }
                if (harvestExeNum_ == HARVEST_PRO_SELECT)
                {
                    int lineNum = 0;
                    for (int i = 0; i < harvestList_.Length; i++)
                    {
                        if (harvestList_[i][1] == AppData.YES)
                        {
                            lineNum++;
                        }
                    }
                    // Same page count as process: rows / 6 rounded up.
                    int pageNum = lineNum / 6;
                    if (lineNum % 6 != 0)
                    {
                        pageNum++;
                    }
                    int tmpW = 221;
                    int tmpH = 171;
                    string tmpTitle = Lib.LT(AppData.STRTBL[AppData.STR_KANKOU_MEIBUTSU]);
                    if (1 < pageNum)
                    {
                        tmpTitle = tmpTitle + "　" + (harvestPageFocus_ + 1) + "/" + pageNum;
                    }
                    int[] innerPos = AppData.drawWindow(g, AppData.WINDOW_TYPE_INFO, tmpTitle, tmpW, tmpH, 1);

                    gc_.setOffsetPos(innerPos[0], innerPos[1]);

                    if (1 < pageNum)
                    {
                        AppData.smallLRMoveArrow(g, AppData.ARROW_TYPE_M, AppData.MOVE_LR_ARROW_LR, 20, 6, tmpW - 40, true);
                    }
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_GRAY);
                    gc_.drawString(g, AppData.STRTBL[AppData.STR_NAMAE], 35, 36);
                    gc_.drawString(Lib.LF(", -11"), g, AppData.STRTBL[AppData.STR_KOSUU], 158, 36);
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                    // With nothing discovered, a centered notice replaces the list.
                    if (lineNum == 0)
                    {
                        gc_.drawAnchorString(g, AppData.STRTBL[AppData.STR_NANIMO_HAKKEN], 0, 0, tmpW, tmpH, MyCanvas.ANCHOR_CENTER);
                    }
                    else
                    {
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                        gc_.drawString(g, "点击可以使用", 12, 166);
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                        gc_.drawAnchorString(g, Lib.LT("", lineNum), 143, 166, 61, 0, MyCanvas.ANCHOR_RIGHT);



                        gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
                        gc_.setColor(g, 255, 184, 97);
                        // Cursor bar on the row within the page.
                        gc_.fillRect(g, 14, 46 + (harvestFocus_ * 16) + 1 + 1, 180, 16);
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                        int dispLine = 0;
                        // The six rows of this page; discovered rows are packed first, so they
                        // follow one another.
                        for (int i = harvestPageFocus_ * 6; i < harvestPageFocus_ * 6 + 6; i++)
                        {
                            if (i < harvestList_.Length)
                            {
                                if (harvestList_[i][1] == AppData.YES)
                                {
                                    if (harvestList_[i][0] == 0)
                                    {
                                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_GRAY);
                                    }
                                    else
                                    {
                                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                                    }
                                    gc_.drawString(g, PanelData.harvestNameList[harvestList_[i][2]], 36, 60 + (dispLine * 16) + 1 + 1);
                                    gc_.drawAnchorString(g, Lib.LT("<0>个", harvestList_[i][0]), 123, 61 + (dispLine * 16) + 1, 59, 0, MyCanvas.ANCHOR_RIGHT);

                                    // Touch ids carry the screen row, which select_ stores in
                                    // harvestFocus_, the row within the page.
                                    GameView.addTouch(g, 10, 14 + MyCanvas.drawOffsetPos_x, 46 + (dispLine * 16) + 1 + 1 + MyCanvas.drawOffsetPos_y, 180, 16, 131072 | dispLine);
                                    dispLine++;
                                }
                            }
                        }
                    }
                }
                else if (harvestExeNum_ == HARVEST_PRO_RESULT)
                {
                    // In the result step only the front queued window is visible.
                    if (0 < harvestSubEvent_.Count)
                    {
                        EventWindow frontWindow = (EventWindow)harvestSubEvent_[0];
                        frontWindow.draw(g);
                    }
                }
            }
            // Item change: the category view shows the equipped item, its level and the four
            // stats; the detail view lists the owned items of the chosen category with level and
            // stat, and the experience to the next level.
            if (winType_ == TYPE_CHANGE_ITEM)
            {
                if (changeItemExeNum_ == CHANGE_ITEM_SELECT)
                {
                    int innerW = 221;
                    int innerH = 171;
                    int[] innerPos = AppData.drawWindow(g, -1, AppData.STRTBL[AppData.STR_DOUGU_KOUKAN], innerW, innerH);
                    gc_.setOffsetPos(innerPos[0], innerPos[1]);
                    AppData.drawBox(g, 10, 28, 202, 122);
                    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_PLAYER), 34, 42, 51, 35, 15, 26);
                    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_FISH_INFO_WINDOW), 56, 35, 0, 14 + 142, 140, 37);
                    string[] list = MyCanvas.split(AppData.STRTBL[AppData.STR_TSURIGU_PARAMS], ",");
                    int[] itemIndex = { Item.TYPE_ROD, Item.TYPE_REEL, Item.TYPE_LINE, Item.TYPE_LURE };
                    // The displayed level is getItemLv's zero-based result plus 1.
                    int lv = ap_.player.getItemLv(itemIndex[changeItemFocus_], ap_.player.stateList[itemIndex[changeItemFocus_]], ap_.player.itemList[itemIndex[changeItemFocus_]][ap_.player.stateList[itemIndex[changeItemFocus_]]][Item.EXP]) + 1;
                    string itemName = ap_.player.getItemInfo(itemIndex[changeItemFocus_]).name + " Lv" + lv;
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                    gc_.drawString(Lib.LF(", -10"), g, itemName, 84, 50);
                    // Shows the maximum-level note once the displayed level reaches Item.MAX_LV.
                    if (Item.MAX_LV - 1 < lv)
                    {
                        gc_.drawString(Lib.LF(", -10"), g, "等级满了", 84, 66);
                    }

                    // Stat of the equipped item in each category at its current level; the reel
                    // value goes through getFlyingLength and the lure value is divided by 100.
                    int[] tmpSkil = new int[Item.TYPE_ALL_NUM];
                    for (int i = 0; i < tmpSkil.Length; i++)
                    {
                        int tmpLv = ap_.player.getItemLv(i, ap_.player.stateList[i], ap_.player.itemList[i][ap_.player.stateList[i]][Item.EXP]);
                        tmpSkil[i] = ap_.player.fishingItemList[i][ap_.player.stateList[i]].addSkilPoint[tmpLv];
                        // Index 1 and 3 are adjusted here; the formatting below then uses item
                        // types through itemIndex.
                        if (i == 1)
                        {
                            tmpSkil[i] = FishAreaManager.getFlyingLength(tmpSkil[i]);
                        }
                        if (i == 3)
                        {
                            tmpSkil[i] = tmpSkil[i] / 100;
                        }
                    }

                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLUE);
                    for (int i = 0; i < list.Length; i++)
                    {
                        gc_.drawString(Lib.LF(", -10"), g, list[i], 52, 92 + (i * 16));
                    }
                    gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
                    gc_.fillRect(g, 131, 92 + (changeItemFocus_ * 16) - 12, 45, 14);
                    
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                    // Formats each stat by item type. Example: a rod value of 123 shows as
                    // "12.3m".
                    for (int i = 0; i < tmpSkil.Length; i++)
                    {
                        string tmpStr = "";
                        if (itemIndex[i] == Item.TYPE_ROD)
                        {
                            // Rod values are in tenths of a meter.
                            tmpStr = tmpSkil[itemIndex[i]] / 10 + "." + tmpSkil[itemIndex[i]] % 10 + "m";
                        }
                        if (itemIndex[i] == Item.TYPE_REEL)
                        {
                            tmpStr = tmpSkil[itemIndex[i]] / 100 + "." + (tmpSkil[itemIndex[i]] % 100) / 10 + "m";
                        }
                        if (itemIndex[i] == Item.TYPE_LINE)
                        {
                            tmpStr = "" + (tmpSkil[itemIndex[i]]) + "　";
                        }
                        if (itemIndex[i] == Item.TYPE_LURE)
                        {
                            tmpStr = tmpSkil[itemIndex[i]] / 100 + "." + ((tmpSkil[itemIndex[i]] % 100) / 10) + "m";
                        }
                        gc_.drawAnchorString(g, tmpStr, 131, 92 + (i * 16), 40, 0, MyCanvas.ANCHOR_RIGHT);
                        // Each stat row is a touch target through 131072 with the row index, so
                        // tapping it picks that category.
                        GameView.addTouch(g, 3, 131 + MyCanvas.drawOffsetPos_x, 92 + (i * 16) - 12 + MyCanvas.drawOffsetPos_y, 45, 14, 131072 | i, TouchOption.create(TouchOption.FLAG_TOUCH_F_RECT));
                    }
                    AppData.drawFingerSelectArrow(g, AppData.ANGLE_LEFT, true, 177, 81 + (changeItemFocus_ * 16));

                    string[] comment = MyCanvas.split(AppData.STRTBL[AppData.STR_TSURIGU_EXPL], ",");
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                    gc_.drawAnchorString(g, comment[changeItemFocus_], 0, 166, innerW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);


                }
                // Detail list of owned items in the chosen category.
                if (changeItemExeNum_ == CHANGE_ITEM_DETAIL_SELECT)
                {
                    string[] tmpFocus = MyCanvas.split(AppData.STRTBL[AppData.STR_ITEMS], ",");
                    int[] itemIndex = { Item.TYPE_ROD, Item.TYPE_REEL, Item.TYPE_LINE, Item.TYPE_LURE };

                    int tmpW = 221;
                    int tmpH = 171;
                    int[] innerPos = AppData.drawWindow(g, AppData.WINDOW_TYPE_INFO, Lib.LT("<0>的交换", tmpFocus[changeItemFocus_]), tmpW, tmpH, 1);
                    gc_.setOffsetPos(innerPos[0], innerPos[1]);

                    string[] mainTitle = MyCanvas.split(AppData.STRTBL[AppData.STR_TSURIGU_PARAMS], ",");
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_GRAY);
                    gc_.drawString(g, AppData.STRTBL[AppData.STR_NAMAE], 35, 36);
                    gc_.drawString(g, "Lv", 132, 36);
                    gc_.drawAnchorString(g, mainTitle[changeItemFocus_], 144, 36, 60, 0, MyCanvas.ANCHOR_RIGHT);
                    gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
                    gc_.fillRect(g, 17, 49 + (changeItemTypeFocus_ * 16), 188, 16);
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                    {
                        int tmpLineFocus = 0;
                        // Walks the packed list, skipping padding, and draws one 16-pixel row per
                        // owned item.
                        for (int i = 0; i < changeItemList_.Length; i++)
                        {
                            if (changeItemList_[i] != AppData.ERR_NUM)
                            {
                                int type = itemIndex[changeItemFocus_];
                                int num = changeItemList_[i];
                                int exp = ap_.player.itemList[itemIndex[changeItemFocus_]][changeItemList_[i]][Item.EXP];
                                int lv = ap_.player.getItemLv(type, num, exp);

                                gc_.drawString(g, "" + ap_.player.fishingItemList[itemIndex[changeItemFocus_]][changeItemList_[i]].name, 36, 60 + (16 * tmpLineFocus) + 1 + 1);
                                gc_.drawString(g, "" + (lv + 1), 135, 60 + (16 * tmpLineFocus) + 1 + 1);

                                // Stat of the item at its own level, formatted like the category
                                // view; here the rod value is converted by getFlyingLength.
                                int skil = ap_.player.fishingItemList[type][num].addSkilPoint[lv];
                                string tmpStr = "";
                                if (type == Item.TYPE_ROD)
                                {
                                    skil = FishAreaManager.getFlyingLength(skil);
                                    tmpStr = skil / 10 + "." + skil % 10 + "m";
                                }
                                if (type == Item.TYPE_REEL)
                                {
                                    tmpStr = skil / 100 + "." + (skil % 100) / 10 + "m";
                                }
                                if (type == Item.TYPE_LINE)
                                {
                                    tmpStr = "" + (skil / 100) + "　";
                                }
                                if (type == Item.TYPE_LURE)
                                {
                                    tmpStr = skil / 100 + "." + ((skil % 100) / 10) + "m";
                                }
                                gc_.drawAnchorString(g, tmpStr, 145, 61 + (tmpLineFocus * 16) + 1, 59, 0, MyCanvas.ANCHOR_RIGHT);

                                GameView.addTouch(g, 10, 17 + MyCanvas.drawOffsetPos_x, 49 + (tmpLineFocus * 16) + MyCanvas.drawOffsetPos_y, 188, 16, 131072 | tmpLineFocus);
                                tmpLineFocus++;
                            }
                        }

                        // Experience still needed by the focused item, or the max-level text when
                        // no next threshold exists.
                        int tx = itemIndex[changeItemFocus_];
                        int focusNum = changeItemList_[changeItemTypeFocus_];
                        int focusExp = ap_.player.itemList[itemIndex[changeItemFocus_]][changeItemList_[changeItemTypeFocus_]][Item.EXP];
                        int focusLv = ap_.player.getItemLv(tx, focusNum, focusExp);
                        string gLvStr = AppData.STRTBL[AppData.STR_NEXT_EXP] + "<0>";
                        // nextLvExp[lv + 1] is the threshold of the next level; the item's current
                        // experience is subtracted.
                        if (focusLv + 1 < ap_.player.fishingItemList[tx][focusNum].nextLvExp.Length)
                        {
                            int val = ap_.player.fishingItemList[tx][focusNum].nextLvExp[focusLv + 1] - ap_.player.itemList[tx][focusNum][Item.EXP];
                            gLvStr = Lib.LT(gLvStr, val);
                        }
                        else
                        {
                            gLvStr = AppData.STRTBL[AppData.STR_LV_SAIDAI];
                        }
                        gc_.drawAnchorString(g, gLvStr, 0, 166, tmpW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                    }
                }
            }
            // The card shop draws through drawCardShop.
            if (winType_ == TYPE_CARD_SHOP)
            {
                drawCardShop(g);
            }
            if (winType_ == TYPE_USE_CARD)
            {
                drawUseCardWindow(g);
            }
            // Tour banner: picture, tour name revealed by a growing clip up to 50, then the
            // blinking arrow.
            if (winType_ == TYPE_OPEN_TOUR)
            {
                int innerW = 200;
                int innerH = 170;
                int[] innerPos = AppData.drawWindow(g, AppData.WINDOW_TYPE_NORMAL, AppData.STRTBL[AppData.STR_TOUR_KAISAI], innerW, innerH, 0);
                gc_.setOffsetPos(innerPos[0], innerPos[1]);
                gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_TOUR_OPNE), 10, 29);
                // Twice the pass count, the same value process compares against 50.
                int animCount = openTourCount_.getPassCount() * 2;
                if (50 < animCount)
                {
                    animCount = 50;
                }
                gc_.setClip(g, 10, 112, 182, animCount);
                gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                gc_.drawAnchorString(g, Lib.LT("举办<0>！！", openTourList.name), 0, 141, innerW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                if (50 <= animCount)
                {
                    if (blinkCount_.countType2())
                    {
                        gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), 183, 156, 209, 50, 7, 5);
                    }
                }
                MyCanvas.setDefDrawArea(g);
                GameView.addTouch(2);
            }
            if (winType_ == TYPE_RESEARCH)
            {
                drawResearchWindow(g);
            }
            // Play-point breakdown: the high score heading, then 13 rows of achieved value and the
            // points it gives, four rows at a time with a scroll bar.
            if (winType_ == TYPE_PLAY_POINT)
            {
                int innerW = 228;
                int innerH = 191;
                string playMenuTitile = "最高分详情";
                long playHighScore = ap_.getPlayHighscore();
                long nowHighScore = ap_.getLocalHighscore();
                // The heading switches to the current-score wording when the local score beats the
                // stored high score.
                if (playHighScore < nowHighScore)
                {
                    playMenuTitile = "现在的分数详情";
                }
                int[] innerPos = AppData.drawWindow(g, -1, playMenuTitile, innerW, innerH);

                gc_.setOffsetPos(innerPos[0], innerPos[1]);
                AppData.drawBox(g, 10, 39, 207, 144);

                gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLUE);

                gc_.drawString(g, ap_.systemSettingString_[AppData.SYSTEMSTR_PLAY_NAME], 17, 36);
                gc_.setColor(g, 200, 100, 60);
                gc_.drawAnchorString(g, MyCanvas.commaSeparate(playHighScore) + "P", 148, 36, 65, 0, MyCanvas.ANCHOR_RIGHT);

                string[] play = MyCanvas.split(AppData.STRTBL[AppData.STR_PLAYPOINT_DETAIL], ",");
                string yearMoney = AppData.STRTBL[AppData.STR_MISYUTOKU];
                int tmpMoney = 0;
                // Week index at which all titles were obtained; 0 means not yet, which shows the
                // "not obtained" text and gives 0 points.
                int year = ap_.playPoint[AppData.PLAY_POINT_TITLE_ALL_OK];
                if (year != 0)
                {
                    // Earlier years earn more: 21 minus the year, not below 0, times 1,000,000.
                    // Example: week 100 is year 3, worth 18,000,000 points.
                    tmpMoney = 21 - (year / 48 + 1);
                    if (tmpMoney < 0)
                    {
                        tmpMoney = 0;
                    }
                    yearMoney = (year / 48 + 1) + AppData.STRTBL[AppData.STR_NEN_SYUTOKU];
                }
                // Display values in the same order as the row labels and as playPoints.
                string[] playStr = { yearMoney, YEN(ap_.playPointMaxMoney), ap_.playPoint[AppData.PLAY_POINT_MAX_GUEST] + Lib.LT(AppData.STRTBL[AppData.STR_S_NIN]), ap_.playPoint[AppData.PLAY_POINT_OPEN_PANEL_NUM] + " /" + ap_.panelEventList.Length, ap_.playPoint[AppData.PLAY_POINT_OPEN_TOUR_NUM] + " /" + ap_.tourList.Length, ap_.playPoint[AppData.PLAY_POINT_OPEN_DISH] + " /" + ap_.hotelList.Length, ap_.playPoint[AppData.PLAY_POINT_OPEN_WORK] + " /" + ap_.workList.Length, ap_.playPoint[AppData.PLAY_POINT_OPEN_FISH_NUM] + " /" + ap_.defFishData.Length, ap_.playPoint[AppData.PLAY_POINT_OPEN_HARVEST] + " /" + (PanelData.harvestNameList.Length - 2), ap_.playPoint[AppData.PLAY_POINT_OPNE_SERVICE] + " /" + ap_.officeList.Length, ap_.playPoint[AppData.PLAY_POINT_OPEN_RESEARCH] + " /" + ap_.researchList.Length, ap_.playPoint[AppData.PLAY_POINT_FISH_NUM] + " 条", ap_.playPoint[AppData.PLAY_POINT_MAX_FISH_SIZE] + " cm" };
                int playMoneyBase = 10000;
                // Points per row: the money row from the year, maximum money / 1000, guests × 100,
                // each unlock count × 10,000, fish caught × 1000, largest fish × 2000.
                long[] playPoints = {((tmpMoney * 1000000)), ap_.playPointMaxMoney / (playMoneyBase / 10), ap_.playPoint[AppData.PLAY_POINT_MAX_GUEST] *(100), ap_.playPoint[AppData.PLAY_POINT_OPEN_PANEL_NUM] * (playMoneyBase), ap_.playPoint[AppData.PLAY_POINT_OPEN_TOUR_NUM] * (playMoneyBase), ap_.playPoint[AppData.PLAY_POINT_OPEN_DISH] * (playMoneyBase), ap_.playPoint[AppData.PLAY_POINT_OPEN_WORK] * (playMoneyBase), ap_.playPoint[AppData.PLAY_POINT_OPEN_FISH_NUM] * (playMoneyBase), ap_.playPoint[AppData.PLAY_POINT_OPEN_HARVEST] * (playMoneyBase), ap_.playPoint[AppData.PLAY_POINT_OPNE_SERVICE] * (playMoneyBase), ap_.playPoint[AppData.PLAY_POINT_OPEN_RESEARCH] * (playMoneyBase), ap_.playPoint[AppData.PLAY_POINT_FISH_NUM] * (1000), ap_.playPoint[AppData.PLAY_POINT_MAX_FISH_SIZE] * (2000) };

                int scrollPos = playWorkPointFocus_;
                // Four rows are visible; the bar gets a zero range when everything fits.
                int scrollMax = playPoints.Length - 1;

                if (scrollPos < 0)
                {
                    scrollPos = 0;
                }
                int tmpLine = 4;
                if (scrollMax - 3 <= 0)
                {
                    scrollPos = 0;
                    scrollMax = 0;
                    tmpLine = 1;
                }
                AppData.drawVerticalScroll(g, 220 + innerPos[0] + 1, 40 + innerPos[1], 3, 145, scrollPos, scrollMax, tmpLine);

                // Screen row of the cursor inside the four-row window.
                int dispFocus = 0;
                if (playWorkPointFocus_ == playPointFocus_)
                {
                    dispFocus = 0;
                }
                if (playWorkPointFocus_ + 1 == playPointFocus_)
                {
                    dispFocus = 1;
                }
                if (playWorkPointFocus_ + 2 == playPointFocus_)
                {
                    dispFocus = 2;
                }
                if (playWorkPointFocus_ + 3 == playPointFocus_)
                {
                    dispFocus = 3;
                }
                int interval = 36;
                gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
                gc_.fillRect(g, 14, 41 + dispFocus * interval + 2 - 1, 199, 31);

                gc_.setColor(g, 182, 233, 255);
                for (int i = 0; i < 3; i++)
                {
                    gc_.drawLine(g, 10, 76 + (i * interval) - 2 + 1, 216, 76 + (i * interval) - 2 + 1);
                }

                int lineNum = 0;
                // Rows 36 pixels apart, each with a label, the value, an arrow and the points.
                for (int i = playWorkPointFocus_; i < playWorkPointFocus_ + 4; i++)
                {
                    if (i < playPoints.Length)
                    {
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLUE);
                        gc_.drawString(g, play[i], 17, 58 + (lineNum * interval) - 1);
                        gc_.drawAnchorString(g, playStr[i], 110, 58 + (lineNum * interval) - 1, 92, 0, MyCanvas.ANCHOR_RIGHT);
                        gc_.drawString(g, "→", 63, 73 + (lineNum * interval) - 1);
                        gc_.setColor(g, 200, 100, 60);
                        gc_.drawAnchorString(g, MyCanvas.commaSeparate(playPoints[i]) + " P", 110, 74 + (lineNum * interval) - 2 - 1, 92, 0, MyCanvas.ANCHOR_RIGHT);

                        lineNum++;
                    }
                }
            }
            // Money table: income and spending per category for the chosen period, a totals row,
            // and guest, food and material counts at the bottom.
            if (winType_ == TYPE_MONEY_TABLE)
            {
                int tmpW = 230;
                int tmpH = 217;
                // Period to page number: 2 is page 1, 0 is page 2, 1 is page 3.
                int page = 0;
                if (moneyTableFocus_ == 2)
                {
                    page = 1;
                }
                if (moneyTableFocus_ == 1)
                {
                    page = 3;
                }
                if (moneyTableFocus_ == 0)
                {
                    page = 2;
                }
                int[] innerPos = AppData.drawWindow(g, -1, Lib.LT(AppData.STRTBL[AppData.STR_SYUUSI_ICHIRAN]) + " " + page + "/3", tmpW, tmpH);

                gc_.setOffsetPos(innerPos[0], innerPos[1]);
                AppData.smallLRMoveArrow(g, AppData.ARROW_TYPE_M, AppData.MOVE_LR_ARROW_LR, 20, 6, tmpW - 40, true);
                AppData.drawBox(g, 7, 41, 214, 137);
                string[] moneyTableFocusTitle = MyCanvas.split(AppData.STRTBL[AppData.STR_SYUUSI_PAGES], ",");
                gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                gc_.drawString(g, moneyTableFocusTitle[moneyTableFocus_], 15, 37);
                gc_.setColor(g, MyCanvas.DEFAULT_COLOR_GRAY);
                gc_.drawString(g, AppData.STRTBL[AppData.STR_SYUUNYU], 98, 37);
                gc_.drawString(g, AppData.STRTBL[AppData.STR_SISYUTSU], 170, 37);
                string[] list = MyCanvas.split(AppData.STRTBL[AppData.STR_SYUUSI_LIST], ",");
                int tmpTIn = 0;
                int tmpTOut = 0;
                // Every label except the last is a category row; the last label is the totals row.
                for (int i = 0; i < list.Length - 1; i++)
                {
                    tmpTIn += ap_.player.moneyTable[moneyTableFocus_][i][0];
                    tmpTOut += ap_.player.moneyTable[moneyTableFocus_][i][1];
                }
                int tempAdd = -2;

                for (int i = 0; i < list.Length; i++)
                {
                    gc_.setColor(g, 214, 239, 251);
                    gc_.drawLine(g, 13, 61 + (i * 16), 203, 61 + (i * 16));
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLUE);
                    gc_.drawString(Lib.LF("10, , +2"), g, list[i], 15, 61 + (i * 16) + tempAdd);
                    gc_.setColor(g, 27, 38, 255);
                    // Category rows show their own income (column 0); the final row shows the
                    // summed income.
                    if (i < list.Length - 1)
                    {
                        gc_.drawAnchorString(g, YEN(ap_.player.moneyTable[moneyTableFocus_][i][0]), 56, 61 + (i * 16) + tempAdd, 81, 0, MyCanvas.ANCHOR_RIGHT);
                    }
                    else
                    {
                        gc_.drawAnchorString(g, YEN(tmpTIn), 56, 61 + (i * 16) + tempAdd, 81, 0, MyCanvas.ANCHOR_RIGHT);
                    }

                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_RED);
                    if (i < list.Length - 1)
                    {
                        gc_.drawAnchorString(g, YEN(ap_.player.moneyTable[moneyTableFocus_][i][1]), 137, 61 + (i * 16) + tempAdd, 78, 0, MyCanvas.ANCHOR_RIGHT);
                    }
                    else
                    {
                        gc_.drawAnchorString(g, YEN(tmpTOut), 137, 61 + (i * 16) + tempAdd, 78, 0, MyCanvas.ANCHOR_RIGHT);
                    }
                }

                gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLUE);
                gc_.drawString(g, AppData.STRTBL[AppData.STR_RAIKYAKUSU], 34, 195);
                gc_.drawString(g, AppData.STRTBL[AppData.STR_NIN], 178, 195);
                gc_.drawString(g, AppData.STRTBL[AppData.STR_ESA], 34, 209);
                gc_.drawString(g, AppData.STRTBL[AppData.STR_KO], 95, 209);
                gc_.drawString(g, AppData.STRTBL[AppData.STR_SIZAI], 118, 209);
                gc_.drawString(g, AppData.STRTBL[AppData.STR_KO], 178, 209);


                gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                // The bottom counts use the income column of the food, work-point and guest rows.
                gc_.drawAnchorString(g, MyCanvas.commaSeparate(ap_.player.moneyTable[moneyTableFocus_][Player.TABLE_FOOD][0]), 63, 209, 32, 0, MyCanvas.ANCHOR_RIGHT);
                gc_.drawAnchorString(g, MyCanvas.commaSeparate(ap_.player.moneyTable[moneyTableFocus_][Player.TABLE_WORK_POINT][0]), 146, 209, 32, 0, MyCanvas.ANCHOR_RIGHT);
                gc_.drawAnchorString(g, MyCanvas.commaSeparate(ap_.player.moneyTable[moneyTableFocus_][Player.TABLE_GUEST][0]), 91, 195, 87, 0, MyCanvas.ANCHOR_RIGHT);
            }
            // Present: the money notice dialog, or the appraisal window for the select, check and
            // result steps, with the four workers drawn last.
            if (winType_ == TYPE_PRESENT)
            {
                if (presentExeNum_ == PRESENT_PRO_NO_MONEY)
                {
                    drawDialog(g, "金钱不足", DIALOG_TYPE_OK, AppData.YES);
                }
                // The discard and grant steps draw nothing; process ends the window in that same
                // frame.
                if (presentExeNum_ == PRESENT_PRO_SELECT || presentExeNum_ == PRESENT_PRO_CHECK || presentExeNum_ == PRESENT_PRO_RESULT)
                {
                    int tmpW = 199;
                    int tmpH = 179;

                    int[] innerPos = AppData.drawWindow(g, AppData.WINDOW_TYPE_NORMAL, "谜之收获物", tmpW, tmpH);

                    gc_.setOffsetPos(innerPos[0], innerPos[1]);
                    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_HAPPY_BACK), 10, 29);

                    if (presentExeNum_ == PRESENT_PRO_SELECT)
                    {
                        // The -5% button appears only above the base rate and the +5% button only
                        // below 100.
                        if (presentGetRate_ > presentGetBaseRate_)
                        {
                            gc_.drawTextButton(g, "-5%", 10, 113, 34, 16, Graphics.getColorOfRGB(255, 189, 173), Graphics.getColorOfRGB(255, 244, 221), MyCanvas.DEFAULT_COLOR_BLACK, GameView.KEYID_1);
                        }
                        if (presentGetRate_ < 100)
                        {
                            gc_.drawTextButton(g, "+5%", 155, 113, 34, 16, Graphics.getColorOfRGB(255, 189, 173), Graphics.getColorOfRGB(255, 244, 221), MyCanvas.DEFAULT_COLOR_BLACK, GameView.KEYID_2);
                        }

                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                        // The shown rate is capped at 100 percent.
                        gc_.drawAnchorString(Lib.LF("10, +2, +1"), g, Lib.LT("名物的可能性") + " " + AppData.clampMax(presentGetRate_, 100) + "%", 0, 121 + 5, tmpW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                        Lib.drawString2(g, Lib.LT("要用<co=3c64c8><0>金</co>进行鉴定吗？", currency(presentJudgeCost_)), 8 + MyCanvas.drawOffsetPos_x, 137 + MyCanvas.drawOffsetPos_y, 186, 11, Graphics.ANCHOR_CENTER | Graphics.ANCHOR_MIDDLE);

                        gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
                        // The yes/no cursor moves 55 pixels with the focus value.
                        gc_.fillRect(g, 47 + presentFocus_ * 55, 155, 49, 15);


                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                        gc_.drawString(g, "是", 61, 168);
                        gc_.drawString(Lib.LF(", +10"), g, "否", 110, 168);

                        for (int i = 0; i < 2; i++)
                        {
                            int tx = 77 + i * 48 - innerPos[0] + MyCanvas.drawOffsetPos_x;
                            int ty = 145 + 10 + 10 + MyCanvas.drawOffsetPos_y;
                            // Touch ids 131072|0 and 131072|1 set presentFocus_ through select_.
                            GameView.addTouch(g, 2, tx, ty, 46 - 8, 14, 131072 | i);
                        }

                        // The balloon bobs with presentAnimeCount_ / 2 through the eight-entry
                        // offset table.
                        gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_HARVEST_ICON), 91, 55 + balloonPosTable_[((presentAnimeCount_ / 2) % balloonPosTable_.Length)], 48, 64, 16, 16);
                    }
                    if (presentExeNum_ == PRESENT_PRO_CHECK)
                    {
                        if (presentAnimeStep_ == 0)
                        {
                            gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), 72, 44, 0, 0, 52, 6);
                            // Bar width out of 50 pixels. Example: 30 of 60 frames gives 50
                            // percent, then 25 pixels.
                            int presentBarVal = presentAnimeBarCount_ * 100 / PRESENT_BAR_MAX_COUNT;
                            presentBarVal = presentBarVal * 50 / 100;
                            gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), 73, 45, 1, 6, presentBarVal, 6);

                            gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_HARVEST_ICON), 91, 55 + balloonPosTable_[((presentAnimeCount_ / 2) % balloonPosTable_.Length)], 48, 64, 16, 16);
                        }
                        else if (presentAnimeStep_ == 1)
                        {
                            // During the smoke the balloon shows for the first frames and the
                            // reward icon from pass count 5.
                            if (smokeEffect_.animeCount.getPassCount() <= 1)
                            {
                                gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_HARVEST_ICON), 91, 55 + balloonPosTable_[((presentAnimeCount_ / 2) % balloonPosTable_.Length)], 48, 64, 16, 16);
                            }
                            // The icon source cell comes from the reward type; harvest items use
                            // their 16-pixel grid cell from harvestDrawX/Y.
                            if (5 <= smokeEffect_.animeCount.getPassCount())
                            {
                                int workX = 0;
                                int workY = 0;
                                if (presentGetType_ == PanelData.PRESENT_TYPE_HARVEST)
                                {
                                    // Harvest icons are picked from a grid of 16-pixel cells.
                                    workX = PanelData.harvestDrawX[presentGetFocus_] * 16;
                                    workY = PanelData.harvestDrawY[presentGetFocus_] * 16;
                                }
                                if (PanelData.PRESENT_TYPE_FOOD == presentGetType_)
                                {
                                    workX = 16;
                                    workY = 0;
                                }
                                if (PanelData.PRESENT_TYPE_WORK_POINT == presentGetType_)
                                {
                                    workX = 0;
                                    workY = 0;
                                }
                                if (PanelData.PRESENT_TYPE_MONEY == presentGetType_)
                                {
                                    workX = 80;
                                    workY = 64;
                                }
                                if (PanelData.PRESENT_TYPE_CARD == presentGetType_)
                                {
                                    workX = 96;
                                    workY = 64;
                                }
                                if (PanelData.PRESENT_TYPE_NONE != presentGetType_)
                                {
                                    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_HARVEST_ICON), 91, 55 + balloonPosTable_[((presentAnimeCount_ / 2) % balloonPosTable_.Length)], workX, workY, 16, 16);
                                }
                            }

                            smokeEffect_.drawAnime(g, ap_.getCommonImg(), AppData.cardEffectAnime[0], 58, 44);
                        }
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);

                        gc_.drawAnchorString(g, "鉴定中", 0, 141, tmpW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                    }
                    else if (presentExeNum_ == PRESENT_PRO_RESULT)
                    {
                        if (presentGetType_ == PanelData.PRESENT_TYPE_HARVEST)
                        {
                        }

                        int workX = 0;
                        int workY = 0;
                        if (presentGetType_ == PanelData.PRESENT_TYPE_HARVEST)
                        {
                            workX = PanelData.harvestDrawX[presentGetFocus_] * 16;
                            workY = PanelData.harvestDrawY[presentGetFocus_] * 16;
                        }
                        if (PanelData.PRESENT_TYPE_FOOD == presentGetType_)
                        {
                            workX = 16;
                            workY = 0;
                        }
                        if (PanelData.PRESENT_TYPE_WORK_POINT == presentGetType_)
                        {
                            workX = 0;
                            workY = 0;
                        }
                        if (PanelData.PRESENT_TYPE_MONEY == presentGetType_)
                        {
                            workX = 80;
                            workY = 64;
                        }
                        if (PanelData.PRESENT_TYPE_CARD == presentGetType_)
                        {
                            workX = 96;
                            workY = 64;
                        }
                        if (PanelData.PRESENT_TYPE_NONE != presentGetType_)
                        {
                            gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_HARVEST_ICON), 91, 55 + balloonPosTable_[((presentAnimeCount_ / 2) % balloonPosTable_.Length)], workX, workY, 16, 16);
                        }

                        // The result text is revealed by a clip growing up to 49 pixels, the count
                        // process waits for.
                        int animCount = presentAnimeCount_;
                        if (50 - 1 < animCount)
                        {
                            animCount = 50 - 1;
                        }

                        gc_.setClip(g, 10, 112, 182, animCount);
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                        string harvestFocusText = presetName_;
                        // presentGetType_ indexes this table directly, so its order has to follow
                        // the PanelData present type values.
                        string[] getMes = { "空的……", Lib.LT("", presentGetFocus_), Lib.LT("", presentGetFocus_), Lib.LT("是<0>金……", currency(presentGetFocus_)), Lib.LT("", harvestFocusText), Lib.LT("", harvestFocusText) };
                        if (Lib.jp())
                        {
                            gc_.drawAnchorString(g, getMes[presentGetType_], 0, 153, tmpW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                        }
                        else
                        {
                            // Outside Japanese, the message is split at line breaks into 18-pixel
                            // rows.
                            string[] value = StringUtil.split(getMes[presentGetType_], "\n");
                            for (int i = 0; i < value.Length; i++)
                            {
                                gc_.drawAnchorString(g, value[i], 0, 136 + (i * 18), tmpW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                            }

                        }

                        if (blinkCount_.countType2())
                        {
                            gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), 183, 156, 209, 50, 7, 5);
                        }
                        MyCanvas.setDefDrawArea(g);
                        GameView.addTouch(2);

                    }

                    // Each worker object is drawn twice per side, so four workers share two
                    // animation states.
                    workerR_.drawAnime(g, ap_.getCommonImg(), AppData.workerAnime[workerR_.drawInfo.animeState], 50, 74);
                    workerR_.drawAnime(g, ap_.getCommonImg(), AppData.workerAnime[workerR_.drawInfo.animeState], 31, 74);
                    workerL_.drawAnime(g, ap_.getCommonImg(), AppData.workerAnime[workerL_.drawInfo.animeState], 137, 74);
                    workerL_.drawAnime(g, ap_.getCommonImg(), AppData.workerAnime[workerL_.drawInfo.animeState], 156, 74);
                }
            }
            // Ranking: the page's rule text, the list with the player's row in red, and a bottom
            // line when the player is off the list or ranked below the visible rows.
            if (winType_ == TYPE_RANKING)
            {
                int tmpW = 221;
                int tmpH = 164;
                int[] innerPos = AppData.drawWindow(g, -1, Lib.LT(Ranking.rankName[rankingPageFocus_]) + " " + (rankingPageFocus_ + 1) + "/3", tmpW, tmpH);
                
                gc_.setOffsetPos(innerPos[0], innerPos[1]);
                AppData.smallLRMoveArrow(g, AppData.ARROW_TYPE_M, AppData.MOVE_LR_ARROW_LR, 20, 6, tmpW - 40, true);
                AppData.drawBox(g, 7, 41, 205, 103);

                string[] rankingExplains = { "竞争能钓起的鱼的大小的排名", "竞争景区人气的排名", "竞争环境的排名" };
                gc_.setColor(g, 0, 66, 255);
                gc_.drawAnchorString(g, rankingExplains[rankingPageFocus_], 0, 36, tmpW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                gc_.setOffsetPos(innerPos[0] + 30 + 5, innerPos[1]);
                gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON), 13, 48, 88, 28, 9, 9);

                // Draws every entry of the page list except the last, one per 16 pixels.
                for (int i = 0; i < rankingList_[rankingPageFocus_].Count - 1; i++)
                {
                    string text = Lib.LT((string)rankingList_[rankingPageFocus_][i]);

                    // The player's own position is shown in red.
                    if (i == ap_.player.rankingNum[rankingPageFocus_])
                    {
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_RED);
                    }
                    else
                    {
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                    }
                    gc_.drawString(g, Lib.LT("<0>名", (i + 1)) + " " + text, 29, 62 + (i * 16 - 4));
                }
                // AppData.ERR_NUM means the player is not ranked, shown as off the chart with the
                // player's name.
                if (ap_.player.rankingNum[rankingPageFocus_] == AppData.ERR_NUM)
                {
                    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_RED);
                    gc_.drawAnchorString(g, "榜外", 12, 160, 33, 0, MyCanvas.ANCHOR_RIGHT);
                    gc_.drawString(g, ap_.player.playerName, 12 + 45, 160);
                }
                else {
                    // A position index above 5 gets its own line with the 1-based rank and the
                    // name.
                    if (5 < ap_.player.rankingNum[rankingPageFocus_])
                    {
                        gc_.setColor(g, MyCanvas.DEFAULT_COLOR_RED);
                        gc_.drawAnchorString(g, Lib.LT("<0>名", (ap_.player.rankingNum[rankingPageFocus_] + 1)), 12, 160, 33, 0, MyCanvas.ANCHOR_RIGHT);
                        gc_.drawString(g, ap_.player.playerName, 12 + 45, 160);
                    }
                }

            }
            // Resets the offset so the next drawing is not shifted by this window's inner origin.
            gc_.setOffsetPos(0, 0);
        }
    
        /// <summary>
        /// Shared dialog painter used by dialog windows, the research confirmation and the present
        /// notice. It draws a message window, the centered text, and either yes/no buttons with a
        /// cursor on focus or a single OK button, and registers their touch areas.
        /// </summary>
        public static void drawDialog(Graphics g, string text, int type, int focus)
        {
            int innerW = 200;
            int innerH = 110;
            int[] innerPos = AppData.drawWindow(g, AppData.WINDOW_TYPE_NORMAL, AppData.STRTBL[AppData.STR_MESSAGE_L], innerW, innerH, 1);

            MyCanvas mc = MyCanvas.getInstance();
            mc.setOffsetPos(innerPos[0], innerPos[1]);
            // Yes/no buttons are 48 pixels apart; focus 0 or 1 puts the cursor on the left or
            // right button.
            if (type == DIALOG_TYPE_YES_NO)
            {
                // Subtracting innerPos[0] cancels the offset so the buttons sit at fixed screen x
                // positions.
                int tx = 77 + focus * 48 - innerPos[0];
                int ty = 92;
                mc.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
                mc.fillRect(g, tx, ty, 38, 14);
                mc.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                g.drawString(("是"), 77 - innerPos[0] + 19 + MyCanvas.drawOffsetPos_x, ty + 7 + MyCanvas.drawOffsetPos_y, Graphics.ANCHOR_CENTER | Graphics.ANCHOR_MIDDLE);
                g.drawString(("否"), 77 - innerPos[0] + 48 + 19 + MyCanvas.drawOffsetPos_x, ty + 7 + MyCanvas.drawOffsetPos_y, Graphics.ANCHOR_CENTER | Graphics.ANCHOR_MIDDLE);
            }
            else
            {
                mc.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
                int[] pos = MyCanvas.getAnchorPos(38, 14, 0, 92, innerW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
                mc.fillRect(g, pos[0], pos[1], 38, 14);
                mc.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
                mc.drawAnchorString(g, AppData.STRTBL[AppData.STR_RYOUKAI], 0, 104, innerW, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
            }

            mc.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
            // The text is centered in a 187×58 box above the buttons.
            TextLayout.draw(g, text, 27 - innerPos[0] + MyCanvas.drawOffsetPos_x, 26 + MyCanvas.drawOffsetPos_y, 187, 58, Graphics.getColorOfRGB(37, 35, 54), 6, Graphics.ANCHOR_CENTER | Graphics.ANCHOR_MIDDLE);
            // An OK dialog registers a kind-2 touch entry; a yes/no dialog registers two button
            // areas whose ids 131072|0 and 131072|1 move the focus through select_.
            if (type == DIALOG_TYPE_OK)
            {
                GameView.addTouch(2);
            }
            else
            {
                for (int i = 0; i < 2; i++)
                {
                    int tx = 77 + i * 48 - innerPos[0] + MyCanvas.drawOffsetPos_x;
                    int ty = 70 + 29 - 2 - 5 + 1 + MyCanvas.drawOffsetPos_y;
                    GameView.addTouch(g, 2, tx, ty, 38, 14, 131072 | i);
                }
            }
            mc.setOffsetPos(0, 0);
        }
    
        /// <summary>
        /// Touch read hook. The low 16 bits of type are dropped, then 131072 returns select_,
        /// 262144 returns scrollValue_, 65536 returns 0, and any other type is passed to the game
        /// form.
        /// </summary>
        public int getTouchValue(int type, int index)
        {
            // -65536 is 0xFFFF0000. Example: 131072|5 becomes 131072.
            type &= -65536;
            switch (type)
            {
                case 131072:
                    return select_;
                case 262144:
                    return scrollValue_;
                case 65536:
                    return 0;
            }
            // Types this window does not handle are answered by the game form.
            return ((MyFormBase)ap_.frmGame_).getTouchValue(type, index);
        }
    
        /// <summary>
        /// Touch write hook, masked the same way: 131072 sets select_, 262144 sets scrollValue_,
        /// 65536 simulates a key press, and other types go to the game form.
        /// </summary>
        public void setTouchValue(int type, int value)
        {
            type &= -65536;
            switch (type)
            {
                case 131072:
                    select_ = value;
                    return;
                case 262144:
                    scrollValue_ = value;
                    return;
                case 65536:
                    // value is a key bit position. Example: value 3 clicks the key with mask 8.
                    gc_.keyClick(1 << value);
                    return;
            }
            ((MyFormBase)ap_.frmGame_).setTouchValue(type, value);
        }

        /// <summary>
        /// Formats a money amount through MyFormBase.YEN with the in-game money unit.
        /// </summary>
        public static string YEN(long value)
        {
            return MyFormBase.YEN("金", value, true);
        }

        /// <summary>
        /// Comma-separated amount; outside the Japanese language the value is divided by 100 first.
        /// </summary>
        public static string currency(long value)
        {
            // Example: 10,000 shows as "10,000" in Japanese and "100" otherwise.
            return AppData.commaSeparate(Lib.jp() ? value : value / 100);
        }
    }
}
