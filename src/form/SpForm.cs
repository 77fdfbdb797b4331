/*
 * Runs a support screen that uploads save data plus a diagnostic text to a server, or downloads
 * save data from it and writes it back into local storage. init builds a menu of commands. update
 * runs a three-state machine (main menu, sending, receiving): it polls pending dialogs and the
 * code-input panel, then starts run() on a background thread. run() works through the shared task_
 * list in 51200-byte chunks and sets succeed_, errorCode_ and recv_. It clears th_ last, so the
 * next update knows it may read those results on the main thread and apply them. _draw renders
 * either the menu or a progress percentage computed from task_ and taskMax_.
 */
using System;
using System.Collections.Generic;
using System.Text;
using appli.resource;
using appli.obj;
using appli.surface;
using mySystem.common;
using mySystem.ui;
using mySystem.io;
using mySystem.surface;
using mySystem.util;
using system;
using BririlinPlugin;
using Dialog = bririlin.unity.form.Dialog;

namespace form {

/// <summary>
/// Form keyed by AppData.FORMID_SP; the two constructors differ only in whether an error
/// description is prepared for the show-error command.
/// </summary>
public class SpForm:MyFormBase{
    /// <summary>
    /// Leaves text_ null, so init adds no show-error command (-3).
    /// </summary>
    public SpForm() : base(AppData.FORMID_SP) {
    }

    /// <summary>
    /// High 16-bit tag for this form's touch areas; each row registers PART_ID_LIST | rowIndex, and
    /// the touch-value methods mask with -65536 (0xFFFF0000) to recover the tag.
    /// </summary>
    private const int PART_ID_LIST = 0x20000;
    /// <summary>
    /// Touch type passed to GameView.addTouch for every menu row.
    /// </summary>
    private const int TOUCH_TYPE_KEY = 3;

    /// <summary>
    /// Per-update counter used only to animate the progress dots: frame_%16 of 9 lets the loop add
    /// dots at i=4 and i=8, giving two dots.
    /// </summary>
    private int frame_;
    private int page_;
    /// <summary>
    /// Error description built by the exception constructor; null means the show-error command is
    /// not offered.
    /// </summary>
    private string text_;
    /// <summary>
    /// Timestamp taken once in init and sent as the date parameter of every upload chunk, including
    /// chunks resent after a retry.
    /// </summary>
    private string date_;
    /// <summary>
    /// Written by run() on the worker thread; update reads it only after th_ becomes null.
    /// </summary>
    private bool succeed_;
    /// <summary>
    /// Set to -2 at the start of run(); a server "NG" reply replaces it with the code on the
    /// reply's second line, and -200 triggers the no-data message.
    /// </summary>
    private int errorCode_;
    private string errorText_;
    /// <summary>
    /// One of the STATE_ values; it also indexes softLabels_.
    /// </summary>
    private int state_;
    private static readonly int STATE_MAIN = 0;
    private static readonly int STATE_SEND = 1;
    private static readonly int STATE_RECV = 2;
    /// <summary>
    /// For each state, a left and right index into AppData.softLabels_; only the main state shows
    /// the back key that update checks.
    /// </summary>
    private static readonly int[][] softLabels_ = new int[][] {
        new int[] {AppData.SOFT_NONE, AppData.SOFT_MODORU},
        new int[] {AppData.SOFT_NONE, AppData.SOFT_NONE},
        new int[] {AppData.SOFT_NONE, AppData.SOFT_NONE},
    };
    /// <summary>
    /// Each entry is a string[]: [0] numeric id, [1] label, [2] byte size or -1, and for filled
    /// save slots [3] name, [4] packed date, [5] money. A two-element entry is an empty slot, which
    /// is drawn grey and cannot be selected. Ids 0 and 1 are manual slots and 10 and 11 auto slots
    /// (tens digit 1 means auto, units digit is the slot). -1 is the system store, -2 both
    /// ScratchPad areas, -3 shows the error text, -4 downloads by code.
    /// </summary>
    private List<object> commands_;
    /// <summary>
    /// Row highlighted in the menu; send_ copies it when a transfer starts, and makeSendDataTask
    /// reads that copy.
    /// </summary>
    private int select_;
    private int send_;
    /// <summary>
    /// Worker thread; non-null while run() is in progress, because run() sets it to null as its
    /// last step.
    /// </summary>
    private System.Threading.Thread th_=null;
    /// <summary>
    /// Pending work consumed from the front by run(): object[] {bytes, file, index} when sending,
    /// int[] {pos, len} when receiving. Null means the list must be built; a retry keeps the
    /// remaining items, so finished chunks are not repeated.
    /// </summary>
    private List<object> task_;
    /// <summary>
    /// Empty requests save.bin; otherwise the typed inquiry code plus ".bin" is requested.
    /// </summary>
    private string recvDataId_ = string.Empty;
    /// <summary>
    /// Download buffer sized from the server's size reply and filled chunk by chunk at each chunk's
    /// offset.
    /// </summary>
    private byte[] recv_;
    /// <summary>
    /// Task count when the list was built; the denominator of the progress percentage.
    /// </summary>
    private int taskMax_;
    private bool startRecv_;
    /// <summary>
    /// Id put on the completion dialog so that, once it is answered, update leaves the form instead
    /// of reading the answer as the overwrite question.
    /// </summary>
    private static readonly int DIALOG_RESTART = 99;
    /// <summary>
    /// Dialog that update polls across frames: the debug download prompt, the system-overwrite
    /// question, or the completion notice.
    /// </summary>
    private Dialog dialog2_;
    // the platform yes/no dialog of showDialog, until it is answered
    private Dialog sysDialog_;
    /// <summary>
    /// Stream over recv_ kept open after the package header when the system store must be restored,
    /// so the overwrite answer can read the remaining records later.
    /// </summary>
    private InputStream bais_;
    private byte[] write_;
    /// <summary>
    /// Set when the system record was overwritten on Android; closing the completion dialog then
    /// removes all forms instead of popping this one.
    /// </summary>
    private bool restart_;
    /// <summary>
    /// Code-input panel; while it is open in the main state, update only polls it.
    /// </summary>
    private MainPanel panel_;
    private string dataId_;
    private bool openPanel_;

    /// <summary>
    /// Builds text_ from the last HTTP error and the exception. An error URL ending in "/x/bar.cgi"
    /// is cut to "bar" (path and extension dropped), giving the line "bar,&lt;code&gt;". The
    /// exception text follows.
    /// </summary>
    public SpForm(Exception th):base(AppData.FORMID_SP) {
        text_ = null;
        if (th != null) {
            if (Config.PTW) {
                text_ = string.Empty;
            }

            string url;
            int i;
            if (Http.getErrorUrl() != null) {
                url = Http.getErrorUrl();
                i = url.LastIndexOf('/');
                if (i != -1) {
                    url = url.Substring(i+1);
                }
                i = url.LastIndexOf('.');
                if (i != -1) {
                    url = url.Substring(0, i);
                }
                this.text_ += url+","+Http.getErrorCode()+"\n";
            }

            // Cuts the exception's string form so it starts at the simple type name, dropping any
            // namespace prefix in front of it.
            string str = string.Empty+th;
            string name = th.GetType().Name;
            i = name.LastIndexOf('.');
            if (i != -1) {
                name = name.Substring(i+1);
            }
            i = str.IndexOf(name);
            if (i != -1) {
                str = str.Substring(i);
            }
            text_ += str;
        }
    }

    public string toString() {
        return "SpForm:"+state_;
    }

    /// <summary>
    /// Resets to the main state and builds the menu. Auto-save slots are left out on Docomo and
    /// SoftBank, "all" (-2) appears only on Docomo, -3 only when error text exists, and -4 only in
    /// debug builds.
    /// </summary>
    public override bool init() {
        base.init();
        
        changeState(STATE_MAIN);
        
        bool isDirectPay = Config.APPLI_TYPE == Config.APPLITYPE_DOCOMO || Config.APPLI_TYPE == Config.APPLITYPE_SOFTBANK;
        
        commands_ = new List<object>();
        if (!isDirectPay) {
            addCommand(10, BririlinText.LT("中断存档<0>", "1"));
        }
        addCommand(0, BririlinText.LT("存档<0>", "1"));
        if (!isDirectPay) {
            addCommand(11, BririlinText.LT("中断存档<0>", "2"));
        }
        addCommand(1, BririlinText.LT("存档<0>", "2"));
        addCommand(-1, "发送全部存档");
        if (Config.APPLI_TYPE == Config.APPLITYPE_DOCOMO) {
            addCommand(-2, "全部发送");
        }
        if (text_ != null) {
            addCommand(-3, "显示错误内容");
        }
        if (Config.DEBUG) {
            addCommand(-4, BririlinText.LT("输入询问码"));
        }
        // Fixed here so that every chunk and retry of one upload carries the same date value.
        date_ = DateTime.Now.ToString("yyyy.MM.dd_HH.mm.ss");
        return true;
    }

    /// <summary>
    /// Appends one menu entry. Its array length and size field come from the id group, as described
    /// for commands_. Any storage failure while measuring leaves the size at 0 instead of aborting.
    /// </summary>
    protected void addCommand(int id, string str) {
        RecordStore rs = null;
        int size = 0;
        if (id >= 0) {
            // Decodes the id: 11 gives auto=true and index 1, while 1 gives auto=false and index
            // 1.
            bool auto = (id/10) == 1;
            int index = (id%10);
            string name = apdat_.sysSave_.strs[AppData.SYSSAVES_SAVE1_NAME+index];
            string money = apdat_.sysSave_.strs[AppData.SYSSAVES_SAVE1_MONEY+index];
            int date = apdat_.sysSave_.ints[AppData.SYSSAVEI_SAVE1_DATE+index];
            // A date of -1 marks an empty slot, which gets the two-element entry that is drawn
            // disabled.
            if (date == -1) {
                commands_.Add(new string[] {
                    id.ToString(), str
                });
            }
            else {
                try {
                    rs = RecordStore.openRecordStore(AppData.RS_SYSTEM);
                    size = rs.getRecordSize((auto?AppData.RSSYS_AUTO1:AppData.RSSYS_SAVE1)+index);
                }
                catch(Exception ) {
                }
                finally {
                    if (rs != null) {
                        try {
                            rs.closeRecordStore();
                        }
                        catch(Exception ) {
                        }
                    }
                }
                commands_.Add(new string[] {
                    id.ToString(), str, size.ToString(), name, date.ToString(), money
                });
            }
        }
        else if (id == -1) {
            // System size is the size of ScratchPad area 0 on Docomo, and otherwise the sum of
            // every record in the system store.
            try {
                if (Config.APPLI_TYPE == Config.APPLITYPE_DOCOMO) {
                    size = ScratchPad.getSPSize(0);
                }
                else {
                    rs = RecordStore.openRecordStore(AppData.RS_SYSTEM);
                    int num = rs.getNumRecords();
                    for (int i=0; i<num; i++) {
                        size += rs.getRecordSize(i);
                    }
                }
            }
            catch(Exception ) {
            }
            finally {
                if (rs != null) {
                    try {
                        rs.closeRecordStore();
                    }
                    catch(Exception ) {
                    }
                }
            }
            commands_.Add(new string[] {
                id.ToString(), str, size.ToString()
            });
        }
        else if (id == -2) {
            try {
                // Both ScratchPad areas added together; a failure leaves 0.
                size = ScratchPad.getSPSize(0)+ScratchPad.getSPSize(1);
            }
            catch(Exception ) {
            }
            commands_.Add(new string[] {
                id.ToString(), str, size.ToString()
            });
        }
        else {
            // Commands -3 and -4 store size -1 so no size is drawn, while the third element still
            // marks them selectable.
            commands_.Add(new string[] {
                id.ToString(), str, (-1).ToString()
            });
        }
    }

    /// <summary>
    /// Each frame, handles the input panel, then dialog2_, then sysDialog_, then dialogForm, and
    /// only then keys and transfer results. Any early return true leaves the form waiting for the
    /// next frame.
    /// </summary>
    public override bool update() {
        base.update();
        
        formMan_.drawAllForms();
        
        if (state_ == STATE_MAIN && panel_ != null) {
            if (panel_.buttonPressed()) {
                dataId_ = panel_.getResult();
                // A null result means the panel was cancelled; the form returns to plain menu
                // input.
                if (dataId_ == null) {
                    panel_ = null;
                    return true;
                }
                // Removes backspace and newline characters and surrounding whitespace, because the
                // code is inserted directly into the download URL.
                dataId_ = StringUtil.replace(dataId_, "\b", string.Empty);
                dataId_ = StringUtil.replace(dataId_, "\n", string.Empty);
                dataId_ = dataId_.Trim();
                send_ = select_;
                task_ = null;
                taskMax_ = 0;
                recvDataId_ = dataId_;
                changeState(STATE_RECV);
                th_ = new System.Threading.Thread(run);
                th_.Start();
                panel_ = null;
            }
            return true;
        }
        
        // getResult() returns -1 until the user answers, so the dialog is polled again next frame.
        if (dialog2_ != null) {
            int result = dialog2_.getResult();
            if (result == -1) {
                return true;
            }
            // Debug download prompt: yes fetches save.bin with an empty id, any other answer opens
            // the panel for an inquiry code.
            if (Config.DEBUG && state_ == STATE_MAIN) {
                if (result == Dialog.BUTTON_YES) {
                    send_ = select_;
                    task_ = null;
                    taskMax_ = 0;
                    recvDataId_ = string.Empty;
                    changeState(STATE_RECV);
                    th_ = new System.Threading.Thread(run);
                    th_.Start();
                }
                else {
                    panel_ = new MainPanel(BririlinText.LT("支援专用\n请输入咨询代码"), string.Empty);
                    panel_.setItemName(BririlinText.LT("咨询代码"));
                    panel_.show();
                    dialog2_ = null;
                    return true;
                }
            }
            else if (state_ == STATE_RECV) {
                // The completion dialog has been closed: restart_ decides between removing every
                // form and popping only this one.
                if (dialog2_.id_ == DIALOG_RESTART) {
                    if (restart_) {
                        return formMan_.removeAllForms();
                    }
                    else {
                        return pop();
                    }
                }
                else if (result == Dialog.BUTTON_CANCEL) {
                    changeState(STATE_MAIN);
                    return true;
                }
                // Overwrite question after a system-store package: yes also restores the system
                // record, no restores only the others.
                bool @override = result == Dialog.BUTTON_YES;
                restart_ = false;
                RecordStore rs = null;
                try {
                    rs = RecordStore.openRecordStore(AppData.RS_SYSTEM);
                    int num = rs.getNumRecords();
                    byte[] syssave = null;
                    // Reads one length-prefixed block per record, in store order, matching how
                    // makeSendDataTask wrote them. The system record's block is held aside, and
                    // every other block is written back with its time, money and name copied into
                    // the summary fields. AUTO1 and SAVE1 map to index 0, all other records to 1.
                    for (int i=0; i<num; i++) {
                        if (i == AppData.RSSYS_SYSSAVE) {
                            syssave = StreamUtil.read(bais_, true);
                        }
                        else {
                            write_ = StreamUtil.read(bais_, true);
                            rs.writeRecord(i, write_);
                            try {
                                Property prop = new Property(AppData.defSaveP_, AppData.defSaveI_, AppData.defSaveL_, AppData.defSaveS_, AppData.defSaveB_);
                                prop.load(write_);
                                bool auto = i == AppData.RSSYS_AUTO1 || i == AppData.RSSYS_AUTO2;
                                int index = i == AppData.RSSYS_AUTO1 || i == AppData.RSSYS_SAVE1 ? 0 : 1;
                                apdat_.sysSave_.ints[(auto?AppData.SYSSAVEI_AUTO1_DATE:AppData.SYSSAVEI_SAVE1_DATE)+index] = prop.ints[AppData.SAVEI_TIME];
                                apdat_.sysSave_.strs[(auto?AppData.SYSSAVES_AUTO1_MONEY:AppData.SYSSAVES_SAVE1_MONEY)+index] = prop.lngs[AppData.SAVEL_MONEY].ToString();
                                apdat_.sysSave_.strs[(auto?AppData.SYSSAVES_AUTO1_NAME:AppData.SYSSAVES_SAVE1_NAME)+index] = prop.strs[AppData.SAVES_NAME];
                            }
                            catch(Exception) {
                            }
                        }
                    }
                    try {
                        // Persists the refreshed summaries; the downloaded system record, if
                        // accepted, is written only after this call.
                        apdat_.saveSystem();
                    }
                    catch(Exception ) {
                    }
                    if (@override) {
                        rs.writeRecord(AppData.RSSYS_SYSSAVE, syssave);
                        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android) {
                            restart_ = true;
                        }
                    }
                }
                finally {
                    if (rs != null) {
                        rs.closeRecordStore();
                        rs = null;
                    }
                }
                // Tagged with DIALOG_RESTART so its answer is handled at the top of this branch on
                // a later frame.
                dialog2_ = new Dialog(Dialog.DIALOG_INFO, "完毕");
                dialog2_.id_ = DIALOG_RESTART;
                dialog2_.setText("发送完毕。"+(restart_ ? "\n结束游戏":string.Empty));
                dialog2_.show();
                return true;
            }
            dialog2_ = null;
        }
        
        // Turns an answered platform dialog into a dialogForm result (0 for yes, 1 otherwise), so
        // both dialog routes share the handling below.
        if (sysDialog_ != null) {
            if (sysDialog_.getResult() == -1) {
                return true;
            }
            dialogForm = new SubForm(SubForm.TYPE_DIALOG);
            dialogForm.result_ = sysDialog_.getResult() == Dialog.BUTTON_YES ? 0 : 1;
            sysDialog_ = null;
        }
        if (dialogForm != null) {
            // Confirmation in the main menu: yes starts the selected transfer, with id -4 entering
            // the receive state and every other id the send state.
            if (state_ == STATE_MAIN) {
                if (dialogForm.result_ == 0) {
                    string[] com = (string[])commands_[select_];
                    int index = int.Parse(com[0]);
                    send_ = select_;
                    task_ = null;
                    taskMax_ = 0;
                    if (index == -4) {
                        changeState(STATE_RECV);
                    }
                    else {
                        changeState(STATE_SEND);
                    }
                    th_ = new System.Threading.Thread(run);
                    th_.Start();
                }
            }
            else if (state_ == STATE_SEND || state_ == STATE_RECV) {
                // Answer to the retry prompt: yes reruns run() on the tasks still left, and no
                // discards them and returns to the menu.
                if (dialogForm.result_ == 0) {
                    th_ = new System.Threading.Thread(run);
                    th_.Start();
                }
                else {
                    if (task_ != null) {
                        task_.Clear();
                    }
                    task_ = null;
                    changeState(STATE_MAIN);
                }
            }
            dialogForm = null;
        }

        // Wraps the counter to 0 instead of letting it overflow.
        this.frame_ = (this.frame_+1)%int.MaxValue;

        if (state_ == STATE_MAIN) {
            if (gc_.checkKeyRepeat(MyCanvas.KEY_UP)) {
                // Wraps around the menu; with 6 commands, moving up from row 0 gives (0-1+6)%6 =
                // 5.
                select_ = (select_-1+commands_.Count)%commands_.Count;
            }
            else if (gc_.checkKeyRepeat(MyCanvas.KEY_DOWN)) {
                select_ = (select_+1)%commands_.Count;
            }
            else if (gc_.checkKeyPulse(MyCanvas.KEY_SELECT)) {
                string[] com = (string[])commands_[select_];
                // Two-element entries (empty slots) ignore the select key.
                if (com.Length > 2) {
                    string text = string.Empty;
                    int index = int.Parse(com[0]);
                    if (index == -3) {
                        gc_.imeOnBlock(text_, 0, 1);
                    }
                    else if (index == -4) {
                        string dataId = null;
                        setSoftLabel(string.Empty, string.Empty);
                        gc_.updateSoftLabel();
                        try {
                            if (Config.DEBUG) {
                                text = "'save.bin'をダウンロードしますか？";
                                Dialog dialog = new Dialog(Dialog.DIALOG_YESNO, "※DEBUG※"); 
                                dialog.setText(text);
                                int num = dialog.show();
                                if (num == Dialog.BUTTON_YES) {
                                    dataId = string.Empty;
                                }
                                dialog2_ = dialog;
                            }
                        }
                        finally {
                            setSoftLabel(AppData.softLabels_[softLabels_[state_][0]], AppData.softLabels_[softLabels_[state_][1]]);
                        }
                    }
                    else {
                        // Each upload asks for confirmation first; the answer comes back through
                        // dialogForm or sysDialog_.
                        if (index == -1) {
                            showDialog("已发送全部存档", "是\t否");
                        }
                        else if (index == -2) {
                            showDialog("全部发送", "是\t否");
                        }
                        else {
                            // Slot number shown 1-based: id 11 gives 2.
                            int num = (index%10)+1;
							showDialog(BririlinText.LT("发送询问数据\n不会发送个人情报", num.ToString()), "是\t否");
                        }
                    }
					return true;
                }
            }
            else if (apdat_.isPushSoftLabel(AppData.SOFT_MODORU)) {
                return pop();
            }
        }
        else if (state_ == STATE_SEND) {
            // Waits until run() has cleared th_ before reading succeed_.
            if (th_ != null) {
                return true;
            }
            if (succeed_) {
                // A finished upload clears the stored error string before the system save is
                // written.
                apdat_.sysSave_.strs[AppData.SYSSAVES_ERROR] = string.Empty;
                try {
                    apdat_.saveSystem();
                }
                catch(Exception ) {
                }
                Dialog dialog = new Dialog(Dialog.DIALOG_INFO, "完毕");
                dialog.setText("发送完成。\n非常感谢您的配合。\n还请再联系客服。");
                dialog.show();
                return pop();
            }
            else {
                showDialog("发生错误，\n要重试吗？", "是\t否");
                return true;
            }
        }
        else if (state_ == STATE_RECV) {
            // Waits for the worker, then applies the downloaded bytes on the main thread.
            if (th_ != null) {
                return true;
            }
            if (succeed_) {
                bool success = false;
                try {
                    // A buffer starting with "save" and holding at least 7 bytes is the package
                    // format: 4-byte tag, version byte, application-type byte, then the id byte.
                    // Anything else is treated as a raw save record.
                    if (7 <= recv_.Length && recv_[0] == 's' && recv_[1] == 'a' && recv_[2] == 'v' && recv_[3] == 'e') {
                        ByteArrayInputStream bais = new ByteArrayInputStream(recv_);
                        this.bais_ = bais;
                        bais.skip(4);
                        // The sbyte casts turn the ids written as negative numbers back into
                        // negatives: -2 was stored as byte 254, and (sbyte)254 is -2.
                        int ver = (sbyte)StreamUtil.readByte(bais);
                        int app = (sbyte)StreamUtil.readByte(bais);
                        int index = (sbyte)StreamUtil.readByte(bais);
                        Log.println("ver = "+ver);
                        Log.println("app = "+app);
                        Log.println("id = "+index);
                        // A single-slot package is always written into the SAVE1 record; the
                        // summary date comes from the current player's day, with a minimum of 1.
                        if (index >= 0) {
                            byte[] data = StreamUtil.read(bais, true);
                            write_ = data;
                            RecordStore.writeRecord(AppData.RS_SYSTEM, AppData.RSSYS_SAVE1, data);
                            try {
                                Property prop = new Property(AppData.defSaveP_, AppData.defSaveI_, AppData.defSaveL_, AppData.defSaveS_, AppData.defSaveB_);
                                prop.load(data);
                                apdat_.sysSave_.ints[AppData.SYSSAVEI_SAVE1_DATE] = apdat_.player.stateList[Player.STATE_DAY];
                                if (apdat_.sysSave_.ints[AppData.SYSSAVEI_SAVE1_DATE] < 1) {
                                    apdat_.sysSave_.ints[AppData.SYSSAVEI_SAVE1_DATE] = 1;
                                }
                                apdat_.sysSave_.strs[AppData.SYSSAVES_SAVE1_MONEY] = prop.lngs[AppData.SAVEL_MONEY].ToString();
                                apdat_.sysSave_.strs[AppData.SYSSAVES_SAVE1_NAME] = prop.strs[AppData.SAVES_NAME];
                                apdat_.saveSystem();
                            }
                            catch(Exception ex) {
                                Log.println(ex);
                            }
                        }
                        // A system-store package is written straight to ScratchPad area 0 on
                        // Docomo. On other platforms the user is asked first, and the method
                        // returns before close so bais_ is still readable when the answer arrives.
                        if (index == -1) {
                            if (Config.APPLI_TYPE == Config.APPLITYPE_DOCOMO) {
                                byte[] data = StreamUtil.read(bais, true);
                                ScratchPad.writeByteArray(0, 0, data);
                            }
                            else {
                                dialog2_ = new Dialog(Dialog.DIALOG_YESNO, "消息");
                                dialog2_.setText("系统存档也要覆盖吗？");
                                dialog2_.show();
                                return true;
                            }
                        }
                        // An all-data package holds two blocks, for ScratchPad areas 0 and 1. Only
                        // this case sets success, which ends the game after the notice.
                        if (index == -2) {
                            byte[] data = StreamUtil.read(bais, true);
                            ScratchPad.writeByteArray(0, 0, data);
                            data = StreamUtil.read(bais, true);
                            ScratchPad.writeByteArray(1, 0, data);
                            if (apdat_.sysSave_.ints[AppData.SYSSAVEI_SAVE1_DATE] < 1) {
                                apdat_.sysSave_.ints[AppData.SYSSAVEI_SAVE1_DATE] = 1;
                            }
                            success = true;
                        }
                        bais.close();
                    }
                    else {
                        // An empty reply means the requested file does not exist on the server.
                        if (recv_.Length == 0) {
                            Dialog dialog = new Dialog(Dialog.DIALOG_INFO, "失败");
                            dialog.setText("没有发现文件。");
                            dialog.show();
                            changeState(STATE_MAIN);
                            return true;
                        }
                        // A raw reply is stored whole as the SAVE1 record; here the money summary
                        // comes from the current player, not from the loaded data.
                        RecordStore.writeRecord(AppData.RS_SYSTEM, AppData.RSSYS_SAVE1, recv_);
                        try {
                            Property prop = new Property(AppData.defSaveP_, AppData.defSaveI_, AppData.defSaveL_, AppData.defSaveS_, AppData.defSaveB_);
                            prop.load(recv_);
                            apdat_.sysSave_.ints[AppData.SYSSAVEI_SAVE1_DATE] = apdat_.player.stateList[Player.STATE_DAY];
                            apdat_.sysSave_.strs[AppData.SYSSAVES_SAVE1_MONEY] = apdat_.player.getMoney().ToString();
                            apdat_.sysSave_.strs[AppData.SYSSAVES_SAVE1_NAME] = prop.strs[AppData.SAVES_NAME];
                            apdat_.saveSystem();
                        }
                        catch(Exception ex) {
                            Log.println(ex);
                        }
                    }
                }
                catch(Exception ex) {
                    Log.println(ex);
                }
                Dialog dialog2 = new Dialog(Dialog.DIALOG_INFO, "完毕");
                dialog2.setText("发送完毕。"+(success ? "\n结束游戏":string.Empty));
                dialog2.show();
                if (success) {
                    return formMan_.removeAllForms();
                }
                return pop();
            }
            else if (errorCode_ == -200) {
                Dialog dialog = new Dialog(Dialog.DIALOG_INFO, "失败");
                dialog.setText("不存在对应的数据。");
                dialog.show();
                changeState(STATE_MAIN);
                return true;
            }
            else {
                showDialog("发生错误\n要重试吗？", "是\t否");
                return true;
            }
        }
        return true;
    }

    /// <summary>
    /// The finally resets the graphics origin even if _draw throws.
    /// </summary>
    public override void draw(Graphics g) {
        base.draw(g);
        
        int formX = 0;
        int formY = 0;
        formX += (this.view_.getGameWidth()-240)/2;
        formY += (this.view_.getGameHeight()-240)/2;
        
        try {
            _draw(g);
        }
        finally {
            g.setOrigin(0, 0);
        }
    }

    /// <summary>
    /// Draws only while this form is on top. The window height is 48 plus 35 per save row and 19
    /// per other row: four save rows and one system row give 48+140+19 = 207.
    /// </summary>
    private void _draw(Graphics g) {
        if (!apdat_.isTopForm(this)) {
            return;
        }
        
        int wndHeight = 48;
        for (int i=0; i<commands_.Count; i++) {
            string[] com = (string[])commands_[i];
            int index = int.Parse(com[0]);
            if (index >= 0) {
                wndHeight += 16+19;
            }
            else {
                wndHeight += 19;
            }
        }
        int[] rt = null;
        try {
            // If drawWindow throws, an equivalent 220-wide rectangle is built by hand, centred
            // around y = 120.
            rt = this.drawWindow(g, 220, wndHeight+4, "发送询问数据", 6, 6, 25, 80, WNDFLAG_BOX);
        }
        catch(Exception ) {
            rt = new int[WNDRET_BOX_END];
            rt[WNDRET_TOP] = 120-wndHeight/2+15;
            rt[WNDRET_LEFT] = 10;
            rt[WNDRET_RIGHT] = rt[WNDRET_LEFT]+220;
            rt[WNDRET_BOTTOM] = rt[WNDRET_TOP]+wndHeight-15;
            rt[WNDRET_BOX_LEFT] = rt[WNDRET_LEFT]+6;
            rt[WNDRET_BOX_RIGHT] = rt[WNDRET_RIGHT]-6;
            rt[WNDRET_BOX_TOP] = rt[WNDRET_TOP]+6;
            rt[WNDRET_BOX_BOTTOM] = rt[WNDRET_BOTTOM]-21;
        }
        int left = rt[WNDRET_BOX_LEFT]+10;
        int y = 0;
        y = rt[WNDRET_BOX_TOP]+6;
        if (state_ == STATE_MAIN) {
            for (int i=0; i<commands_.Count; i++) {
                string[] com = (string[])commands_[i];
                bool valid = com.Length > 2;
                int index = int.Parse(com[0]);
                string name = com[1];
                int x0 = rt[WNDRET_BOX_LEFT]+10;
                int w = rt[WNDRET_BOX_RIGHT]-rt[WNDRET_BOX_LEFT]-20;
                int height = 0;
                if (index >= 0) {
                    height += 16;
                }
                // The highlight covers two text lines for save rows and one for others.
                if (select_ == i) {
                    g.setColor(200, 200, 255);
                    g.fillRect(x0-6, y-2, w+12, height+16);
                }
                {
                    // The touch area is 16 high, and its margin extends it by height+10 below so
                    // it also covers a save row's second line.
                    GameView.addTouch(g, TOUCH_TYPE_KEY, x0-6, y-2, w+12, 16, PART_ID_LIST | i, TouchOption.create().margin(0, 0, 10, height+10));
                }
                if (valid) {
                    g.setColor(30, 30, 30);
                }
                else {
                    g.setColor(128, 128, 128);
                }
                if (index >= 0) {
                    // Empty-slot labels move down 10 pixels to sit centred in their two-line row.
                    g.drawString(LF("10,-23,+2"), name, left+20, y+(valid ? 0:10));
                }
                else {
                    g.drawString(LF("10,-3,+2"), name, left, y);
                }
                if (valid && int.Parse(com[2]) != -1) {
                    // Size in kilobytes, rounded up: 1025 bytes gives (1025+1023)/1024 = 2k.
                    g.drawString(LF("10,,+2"), ((int.Parse(com[2])+1023)/1024)+"k", rt[WNDRET_BOX_RIGHT]-10, y, Graphics.ANCHOR_RIGHT);
                }
                if (index >= 0) {
                    int x = x0+20+60;
                    int r = rt[WNDRET_BOX_RIGHT]-10-24;
                    g.drawString(LF("10,,+2"), valid ? com[3] : string.Empty, x+(r-x)/2, y, Graphics.ANCHOR_CENTER);
                }
                int lineY = y-2;
                if (index >= 0) {
                    lineY += 8;
                }
                if (index >= 0) {
                    y += 16;
                    if (valid) {
                        // The packed date counts weeks, 4 to a month and 12 months to a year. A
                        // value of 53 gives year 1, month 13-12 = 1 and week 1, shown 1-based as
                        // year 2, month 2, week 2.
                        int state = int.Parse(com[4]);
                        int year = state/(12*4);
                        int month = (state/4)-(year*12);
                        int week = (state%4);
                        g.setColor(Graphics.getColorOfRGB(30, 30, 30));
                        g.drawString(LF("10,,+2"), MyFormBase.LT("<0>年<1>月<2>周", StringUtil.formatString((year+1).ToString(), 2, ' ')+"\t"+StringUtil.formatString((month+1).ToString(), 2, ' ', false)+"\t"+(week+1).ToString()), left+24+66-72, y);
                        g.drawString(LF("10,,+2"), MyFormBase.YEN(long.Parse(com[5])), rt[WNDRET_BOX_RIGHT]-10, y, Graphics.ANCHOR_RIGHT);
                    }
                }
                // A separator line between rows adds 3 pixels of spacing; none follows the last
                // row.
                if (i < commands_.Count-1) {
                    g.setColor(Graphics.getColorOfRGB(206, 187, 153));
                    g.drawLine(rt[WNDRET_BOX_LEFT]+2, y+15, rt[WNDRET_BOX_RIGHT]-3, y+15);
                    y += 3;
                }
                y += 16;
            }

            y = MyFormBase.getBoxFooterY(rt[WNDRET_BOX_BOTTOM]);
            g.setColor(60, 100, 200);
            g.drawString("请选择发送的内容", 120, y, Graphics.ANCHOR_CENTER);
        }
        else if (state_ == STATE_SEND) {
       
            // Progress is the finished share of the tasks: taskMax_ 5 with 2 left gives
            // (5-2)*100/5 = 60%.
            y = rt[WNDRET_BOX_TOP]+(rt[WNDRET_BOX_BOTTOM]-rt[WNDRET_BOX_TOP]-28)/2;
            Font font = g.getFont();
            g.setColor(30, 30, 30);
            string text = BririlinText.LT("发送存档中");
            string ps = string.Empty;
            for (int i = 4; i < frame_%16; i += 4) {
                ps += ".";
            }
            int percent = 0;
            if (taskMax_ != 0) {
                percent = (this.taskMax_-(task_ == null ? 0 : task_.Count))*100/taskMax_;
            }
            g.drawString(text+ps, 105-font.stringWidthF(text)/2, y);
            g.drawString(percent+"%", 105+font.stringWidthF(text)/2+19, y);
            text = "请不要按电源键。";
            g.drawString(text, 120, y+16, Graphics.ANCHOR_CENTER);
        }
        else if (state_ == STATE_RECV) {
            // Same layout and percentage as sending, applied to download chunks.
            y = rt[WNDRET_BOX_TOP]+(rt[WNDRET_BOX_BOTTOM]-rt[WNDRET_BOX_TOP]-28)/2;    
            Font font = g.getFont();
            g.setColor(30, 30, 30);
            string text = "数据接收中";
            string ps = string.Empty;
            for (int i = 4; i < frame_%16; i += 4) {
                ps += ".";
            }
            int percent = 0;
            if (taskMax_ != 0) {
                percent = (this.taskMax_-(task_ == null ? 0 : task_.Count))*100/taskMax_;
            }
            g.drawString(text+ps, 105-font.stringWidthF(text)/2, y);
            g.drawString(percent+"%", 105+font.stringWidthF(text)/2+19, y);
            text = "请不要按电源键。";
            g.drawString(text, 120, y+16, Graphics.ANCHOR_CENTER);
        }
    }

    public override bool resume() {
        base.resume();
        return true;
    }

    public override bool finish() {
        base.finish();
        return true;
    }

    /// <summary>
    /// Every state change also updates the soft keys for the new state.
    /// </summary>
    private void changeState(int state) {
        this.state_ = state;
        setSoftLabel();
    }

    private void setSoftLabel() {
        int[] label = softLabels_[state_];
        if (label == null) {
            return;
        }
        int lb_left = label[0];
        int lb_right = label[1];
        setSoftLabel(AppData.softLabels_[lb_left], AppData.softLabels_[lb_right]);
    }

    /// <summary>
    /// Asks a question through push when resCom_ is set. Otherwise it uses a platform dialog, which
    /// is yes/no when the button string contains a tab. An immediate answer becomes a dialogForm
    /// result right away, while -1 is kept in sysDialog_ for update to poll; info dialogs produce
    /// no result.
    /// </summary>
    protected void showDialog(string text, string buttons) {
        if(apdat_.resCom_ != null)
        {
            push(text, buttons);
        }
        else
        {
            int dialogType = Dialog.DIALOG_INFO;
            if (buttons.IndexOf('\t') != -1) {
                dialogType = Dialog.DIALOG_YESNO;
            }
            Dialog dialog = new Dialog(dialogType, "消息"); 
            dialog.setText(text);
            int num = dialog.show();
            // On the main thread show() gives -1: update() waits for the answer.
            if (num == -1 && dialogType == Dialog.DIALOG_YESNO) {
                sysDialog_ = dialog;
                return;
            }
            if (dialogType == Dialog.DIALOG_YESNO) {
                dialogForm = new SubForm(SubForm.TYPE_DIALOG);
                if (num == Dialog.BUTTON_YES) {
                    dialogForm.result_ = 0;
                }
                else {
                    dialogForm.result_ = 1;
                }
            }
        }
    }
    /// <summary>
    /// Body of the worker thread; it decides what to do from state_ alone and publishes its outcome
    /// through succeed_, errorCode_, errorText_ and recv_.
    /// </summary>
    public void run() {
        try {
            System.Threading.Thread.Sleep(100);
        }
        catch(System.Threading.ThreadAbortException) {
        }
        bool load404 = false;

        // Default code kept if the failure happens before any HTTP error is recorded.
        this.errorCode_ = -2;
        this.errorText_ = null;
        try {
            if (this.state_ == STATE_SEND) {
                string url = Config.URL_SP+"&ver="+AppData.APPLI_VERSION;
                if (task_ == null) {
                    makeSendDataTask();
                }
                // Each chunk is removed only after its connect call returns. A throw leaves the
                // failed chunk at the front, so a retry resends it and everything after it.
                while (task_.Count > 0) {
                    object[] task = (object[])task_[0];
                    Http.connect(url+"&file="+task[1]+"&index="+task[2]+"&date=("+date_+")", (byte[])task[0], true);
                    task[0] = null;
                    task_.RemoveAt(0);
                }
            }
            else if (state_ == STATE_RECV) {
                string url = Config.URL_SP+"&ver="+AppData.APPLI_VERSION;
                {
                    if (recvDataId_.Length == 0) {
                        url += "&load=save.bin";
                    }
                    else {
                        url += "&load="+recvDataId_+".bin";
                    }
                }
                if (task_ == null) {
                    // The first request asks only for the size. The reply is either decimal text
                    // or "NG" followed by lines holding an error code and a message.
                    byte[] data = Http.connect(url+"&size=1", null, false);
                    if (1 < data.Length && data[0] == 'N' && data[1] == 'G') {
                        string[] lines = StringUtil.split(Encoding.UTF8.GetString(data), "\n");
                        if (1 < lines.Length) {
                            errorCode_ = int.Parse(lines[1]);
                        }
                        if (2 < lines.Length) {
                            errorText_ = lines[2];
                        }
                        load404 = true;
                        throw new System.IO.IOException();
                    }
                    else {
                        int size = int.Parse(Encoding.UTF8.GetString(data));
                        task_ = new List<object>();
                        // Splits the size into 51200-byte ranges: 120000 gives [0,51200],
                        // [51200,51200] and [102400,17600], so taskMax_ is 3.
                        for (int i=0; i<size; i+=51200) {
                            int rest = 51200;
                            if (i+rest > size) {
                                rest = size-i;
                            }
                            task_.Add(new int[] {
                                i, rest
                            });
                        }
                        taskMax_ = task_.Count;
                        recv_ = new byte[size];
                    }
                }
                while (task_.Count > 0) {
                    int[] task = (int[])task_[0];
                    byte[] data = Http.connect(url+"&pos="+task[0]+"&len="+task[1], null, false);
                    if (1 < data.Length && data[0] == 'N' && data[1] == 'G') {
                        string[] lines = StringUtil.split(Encoding.UTF8.GetString(data), "\n");
                        if (1 < lines.Length) {
                            errorCode_ = int.Parse(lines[1]);
                        }
                        if (2 < lines.Length) {
                            errorText_ = lines[2];
                        }
                        // Marks a server-reported error so the catch block keeps the parsed code
                        // instead of taking Http's.
                        load404 = true;
                        throw new System.IO.IOException();
                    }
                    else {
                        // Copies each chunk to its own offset; a retry continues with the
                        // remaining ranges in the same buffer.
                        System.Array.Copy(data, 0, recv_, task[0], data.Length);
                    }
                    task_.RemoveAt(0);
                }
            }
            this.succeed_ = true;
        }
        catch(Exception th) {
            this.succeed_ = false;
            if (!load404) {
                this.errorCode_ = Http.getErrorCode();
                this.errorText_ = Http.getErrorUrl();
            }
            if (Config.PRINT) {
                Log.println(th);
            }
        }
        // Cleared last, so update sees a finished thread only after every result field is written.
        this.th_ = null;
    }

    /// <summary>
    /// Builds the upload for the row in send_: an info text task plus the binary package split into
    /// 51200-byte chunks. The package is the tag "save", the byte 48, the application type, the id
    /// byte, then length-prefixed blocks, the layout the receive path parses.
    /// </summary>
    protected void makeSendDataTask() {
        string[] com = (string[])commands_[send_];
        int index = int.Parse(com[0]);

        string verStr = string.Empty+AppData.APPLI_VERSION;
        string str = "dev="+apdat_.platform_;
        str += "\nos="+apdat_.os_;
        str += "\nver"+verStr;
        // The info text carries device, OS, version, the stored error string, the target name, the
        // player name and the FPS statistics.
        str += "\nerr="+apdat_.sysSave_.strs[AppData.SYSSAVES_ERROR]+"\n";
        
        string log = apdat_.systemSettingString_[AppData.SYSTEMSTR_LOG];
        if (log == null) {
            log = string.Empty;
        }
        if (index == -1) {
            str += "system";
        }
        else if (index == -2) {
            str += "all";
        }
        else if ((index/10) == 1) {
            str += "auto"+((index%10)+1);
        }
        else {
            str += "save"+((index%10)+1);
        }
        str += "\n"+(apdat_.player != null ? MyFormBase.LT(apdat_.player.playerName) : string.Empty)+"\n";
        int[] ints = apdat_.sysSave_.ints;
        str += "fpsMax="+ints[AppData.SYSSAVEI_FPS_MAX]+"\n";
        str += "fpsMin="+ints[AppData.SYSSAVEI_FPS_MIN]+"\n";
        str += "fpsAve="+ints[AppData.SYSSAVEI_FPS_AVE]+"\n";
        ByteListOutputStream data = new ByteListOutputStream();
        StreamUtil.writeByte(data, (byte)'s');
        StreamUtil.writeByte(data, (byte)'a');
        StreamUtil.writeByte(data, (byte)'v');
        StreamUtil.writeByte(data, (byte)'e');
        StreamUtil.writeByte(data, (byte)48);
        StreamUtil.writeByte(data, (byte)Config.APPLI_TYPE);
        if (index >= 0) {
            bool auto = (index/10) == 1;
            int save = index%10;
            // If the slot record cannot be read, the failure is noted in the info text and the
            // package falls back to the system-store form (-1).
            try {
                byte[] bin = RecordStore.readRecord(AppData.RS_SYSTEM, (auto?AppData.RSSYS_AUTO1:AppData.RSSYS_SAVE1)+save);
                StreamUtil.writeByte(data, (byte)index);
                StreamUtil.write(data, bin, true);
            }
            catch(Exception ex) {
                str += "\nfailed-read["+ex.ToString()+"]";
                index = -1;
            }
        }
        if (index == -1) {
            StreamUtil.writeByte(data, (byte)index);
            if (Config.APPLI_TYPE == Config.APPLITYPE_DOCOMO) {
                byte[] bin = ScratchPad.readByteArray(0, 0, ScratchPad.getSPSize(0));
                StreamUtil.write(data, bin, true);
            }
            else {
                RecordStore rs = null;
                try {
                    rs = RecordStore.openRecordStore(AppData.RS_SYSTEM);
                    int num = rs.getNumRecords();
                    // One block per record in store order, which is the order the restore loop in
                    // update writes them back.
                    for (int i=0; i<num; i++) {
                        StreamUtil.write(data, rs.readRecord(i), true);
                    }
                }
                finally {
                    if (rs != null) {
                        rs.closeRecordStore();
                    }
                    rs = null;
                }
            }
        }
        if (index == -2) {
            StreamUtil.writeByte(data, (byte)index);
            byte[] bin = null;
            bin = ScratchPad.readByteArray(0, 0, ScratchPad.getSPSize(0));
            StreamUtil.write(data, bin, true);
            bin = null;
            bin = ScratchPad.readByteArray(1, 0, ScratchPad.getSPSize(1));
            StreamUtil.write(data, bin, true);
        }
        // The info text is always the first task, with index 0; the save chunks follow, numbered
        // from 0. A 60000-byte package gives chunks of 51200 and 8800 bytes, so three tasks.
        task_ = new List<object>();
        {
            task_.Add(new object[] {
                Encoding.UTF8.GetBytes(str), "info", "0"
            });
        }
        for (int pos=0, i=0; pos<data.size(); pos+=51200, i++) {
            int size = data.size()-pos;
            if (size > 51200) {
                size = 51200;
            }
            task_.Add(new object[] {
                data.toByteArray(pos, size), "save", i.ToString()
            });
        }
        taskMax_ = task_.Count;
    }

    /// <summary>
    /// For a menu row, the touch system receives select_, the current selection; other types go to
    /// the base form.
    /// </summary>
    public override int getTouchValue(int type, int index) {
        type &= -65536;
        switch (type) {
            case PART_ID_LIST: {
                return select_;
            }
        }
        return base.getTouchValue(type, index);
    }

    /// <summary>
    /// Touching a menu row sets select_ to the touched row's value.
    /// </summary>
    public override void setTouchValue(int type, int value) {
        type &= -65536;
        switch (type) {
            case PART_ID_LIST: {
                select_ = value;
                break;
            }
            default: {
                base.setTouchValue(type, value);
                break;
            }
        }

    }
}

}
