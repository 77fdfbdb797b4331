/*
 * Uploads the save record to a server and also holds helpers used across the app. sendSaveData
 * arms the upload and processSendSaveData is then polled: it waits for the select key, packs the
 * record, splits it into parts, posts each part with a user-driven retry, then clears the log and
 * saves settings. Several high scores are kept in systemSettingInfo_ as pairs of ints, and
 * updatePlayPoint combines the best-ever counts from colPlayPoint into a play score that updates
 * those pairs. Touch areas pack a type in the high 16 bits and a parameter in the low 16 bits; tv
 * builds these values and getTouchValue/setTouchValue read them. The rest are drawing, clamping,
 * number-formatting, soft-key and registration-URL utilities.
 */
using form;
using bririlin.unity.form;
using bririlin.unity.ui;
using System;
using System.Text;
using UnityEngine;
using appli.obj;
using ext.util;
using mySystem.io;
using mySystem.resource;
using mySystem.ui;
using mySystem.util;
using common=mySystem.common;
using Graphics = mySystem.ui.Graphics;
using Font = mySystem.ui.Font;
using Image = mySystem.ui.Image;

namespace appli.resource
{
    // アプリケーションで使用する便利な処理やデータを保持するクラス。
    public partial class AppData
    {
        /// <summary>
        /// Rebuilds the 64-bit score from the HI/LO int pair written by setLocalHighscore; for
        /// example, HI=1 and LO=2 give 0x100000002.
        /// </summary>
        public long getLocalHighscore() {
            // The low word goes through uint so a set bit 31 does not sign-extend into the high word.
            return ((long)systemSettingInfo_[SYSTEM_LOCAL_HIGHSCORE_HI] << 32)
                | (uint)systemSettingInfo_[SYSTEM_LOCAL_HIGHSCORE_LO];
        }

        /// <summary>
        /// Stores only the split pair; no getter for this pair is shown in this part of the class.
        /// </summary>
        public void setNetHighscore(long value) {
            // The top 32 bits are masked and cast unchecked, so bit patterns that do not fit a
            // signed int wrap without an OverflowException.
            systemSettingInfo_[SYSTEM_NET_HIGHSCORE_HI] = unchecked((int)((value >> 32) & 0xffffffff));
            systemSettingInfo_[SYSTEM_NET_HIGHSCORE_LO] = unchecked((int)(value & 0xffffffff));
        }

        /// <summary>
        /// Splits the value into the same HI/LO layout that getLocalHighscore reads back.
        /// updatePlayPoint calls this only when the new sum beats both the play and the local high
        /// score.
        /// </summary>
        public void setLocalHighscore(long value) {
            systemSettingInfo_[SYSTEM_LOCAL_HIGHSCORE_HI] = unchecked((int)((value >> 32) & 0xffffffff));
            systemSettingInfo_[SYSTEM_LOCAL_HIGHSCORE_LO] = unchecked((int)(value & 0xffffffff));
        }

        /// <summary>
        /// The uint cast on the low word keeps a LO value with bit 31 set from sign-extending over
        /// the HI word.
        /// </summary>
        public long getLookHighscore() {
            return ((long)systemSettingInfo_[SYSTEM_LOOK_HIGHSCORE_HI] << 32)
              | (uint)systemSettingInfo_[SYSTEM_LOOK_HIGHSCORE_LO];
        }

        // 閲覧中のハイスコアの代入
        public void setLookHighscore(long value) {
            systemSettingInfo_[SYSTEM_LOOK_HIGHSCORE_HI] = unchecked((int)((value >> 32) & 0xffffffff));
            systemSettingInfo_[SYSTEM_LOOK_HIGHSCORE_LO] = unchecked((int)(value & 0xffffffff));
        }

        /// <summary>
        /// Read by updatePlayPoint to decide whether a new play-point sum is a record.
        /// </summary>
        public long getPlayHighscore() {
            return ((long)systemSettingInfo_[SYSTEM_PLAY_HIGHSCORE_HI] << 32)
              | (uint)systemSettingInfo_[SYSTEM_PLAY_HIGHSCORE_LO];
        }

        public void setPlayHighscore(long value) {

            systemSettingInfo_[SYSTEM_PLAY_HIGHSCORE_HI] = unchecked((int)((value >> 32) & 0xffffffff));
            systemSettingInfo_[SYSTEM_PLAY_HIGHSCORE_LO] = unchecked((int)(value & 0xffffffff));
        }

        /// <summary>
        /// 送信を開始する
        /// </summary>
        public void sendSaveData(string text) {

            // Prepends the device model and the version header to the caller's text. The result is
            // sent later as the "info" part together with the player name.
            text_ = "dev=" + SystemInfo.deviceModel + "\n" +
                "ver" + APPLI_VERSION + "\n" + text
                ;

            // Clears both soft-key labels so no soft-key action is offered while the send screen
            // is shown.
            gc_.setSoftLabel(Frame.SOFT_KEY_1, string.Empty);
            gc_.setSoftLabel(Frame.SOFT_KEY_2, string.Empty);

            // Taken once per send and passed to every post call, so all parts of one upload carry
            // the same date parameter.
            date_ = DateTime.Now.ToString("yyyy.MM.dd_hh.mm.ss");

            // Arms the state machine. processSendSaveData must be polled after this and shows the
            // confirmation screen until select is pressed.
            sendState_ = SENDSTATE_WAIT;
            // Drops keys pressed before the confirmation screen, so an earlier press cannot
            // confirm the send at once.
            gc_.clearKeyBuffer();
        }

        /// <summary>
        /// 送信処理定期送信の処理を行なう
        /// </summary>
        /// <returns>trueの時には処理が終了した時に定期処理を行わない場合 </returns>
        public bool processSendSaveData() {
            // Returns false to mean "call again". It returns true when the upload finishes or when
            // the user declines a retry. Exceptions outside the per-part retry land in the outer
            // catch, and the state is left as it was.
            try {

                if (sendState_ == SENDSTATE_WAIT) {
                    draw();

                    // Pressing select only changes state here; the upload itself starts on the
                    // next poll.
                    if (gc_.getKeyD(MyCanvas.KEY_SELECT)) {
                        sendState_ = SENDSTATE_CONNECTING;
                    }

                }
                // 送信を初めたのであれば
                else if (sendState_ == SENDSTATE_CONNECTING) {
                    // Paints the "sending" screen before the blocking work below. Everything in
                    // this branch runs within a single call.
                    draw();

                    // 通信を行なう
                    RecordStore rs = null;
                    ByteArrayInputStream ba = null;
                    ByteArrayOutputStream bao = null;
                    DataInputStream dis = null;

                    byte[] buf = null;
                    try {
                        // Payload layout: the five ASCII bytes "save0", one application-type byte,
                        // a zero byte, the record length as encoded by EncodeUtil.intToByteAry,
                        // then the record bytes.
                        bao = new ByteArrayOutputStream();
                        bao.write('s');
                        bao.write('a');
                        bao.write('v');
                        bao.write('e');
                        bao.write('0');

                        // Only the low 8 bits of APPLI_TYPE are written.
                        bao.write((byte)common.Config.APPLI_TYPE);

                        {
                            // An exception here, such as a missing record, is not retried per part
                            // and goes to the outer catch's retry dialog.
                            var b = RecordStore.readRecord(RS_SYSTEM, RSSYS_SAVE1);
                            bao.write(0);
                            bao.write(EncodeUtil.intToByteAry(b.Length));
                            bao.write(b);
                        }

                        // buf always holds at least the header bytes, so the split below yields at
                        // least one save part.
                        buf = bao.toByteArray();
                    }
                    finally {
                        if (rs != null) {
                            rs.closeRecordStore();
                            rs = null;
                        }

                        if (ba != null) {
                            ba.close();
                            ba = null;
                        }

                        if (dis != null) {
                            dis.close();
                            dis = null;
                        }

                        if (bao != null) {
                            bao.close();
                            bao = null;
                        }

                    }

                    string url = common.Config.URL_SP + "&ver=" + APPLI_VERSION;
                    // One slot per 51200-byte part, rounded up, plus slot 0 for the info text. For
                    // example, 120000 bytes give (120000+51199)/51200 = 3 parts and 4 slots.
                    byte[][] datas = new byte[(buf.Length + 51200 - 1) / 51200 + 1][];
                    string[] files = new string[datas.Length];
                    string[] indexs = new string[files.Length];

                    // Slot 0 holds the player name (empty when there is no player), a newline, and
                    // the text_ header built by sendSaveData.
                    datas[0] = Encoding.UTF8.GetBytes(
                            (player != null ? player.playerName : string.Empty) + "\n" + text_);
                    files[0] = "info";
                    indexs[0] = "0";

                    // pos walks through buf. Every part is 51200 bytes except the last one, which
                    // takes the rest (17600 in the 120000-byte example).
                    int pos = 0;
                    for (int i = 0; i < datas.Length - 1; i++) {
                        int len = buf.Length - pos;
                        if (len > 51200) {
                            len = 51200;
                        }
                        datas[i + 1] = new byte[len];
                        Array.Copy(buf, pos, datas[i + 1], 0, len);
                        files[i + 1] = "save";
                        // Save parts are numbered from 0 using the loop index, so the info part
                        // and the first save part both use index "0" and differ only by file name.
                        indexs[i + 1] = i.ToString();
                        pos += len;
                    }

                    int j;
                    for (j = 0; j < datas.Length; j++) {
                        // Posts the same part until it succeeds. Parts go out in order, and a
                        // failed part is retried before the next one is sent.
                        while (true) {
                            draw();

                            try {
                                post(url, files[j], indexs[j], date_, datas[j]);
                                break;
                            }
                            catch (Exception) {
                                Log.println(STRTBL[STR_ERROR_RETRY]);
                                // 返信に失敗した時
                                Dialog d = new Dialog(
                                    Dialog.DIALOG_YESNO,
                                    STRTBL[STR_ERROR]);

                                d.setText(
                                    STRTBL[STR_ERROR_RETRY]);
                                d.show();
                                // Choosing No abandons the send and returns true. clearLog and
                                // saveSettingData are then skipped, so the log is kept.
                                if (d.show() == Dialog.BUTTON_NO) {
                                    return true;
                                }
                            }
                        }
                    }

                    // Runs only after every part has been posted. clearLog also saves settings on
                    // its own.
                    clearLog();

                    try {
                        saveSettingData();
                    }
                    catch (Exception) {
                    }

                    // 送信が完了した時

                    Dialog d2 = new Dialog(
                            Dialog.DIALOG_INFO,
                            STRTBL[STR_KANRYOU]);

                    d2.setText(
                            STRTBL[STR_SOUSIN_FIN]);
                    d2.show();

                    // The completion dialog blocks until dismissed. The returned value depends
                    // only on whether sendState_ is still something other than SENDSTATE_WAIT.
                    return sendState_ != SENDSTATE_WAIT;
                                    
                }

                // Reached only when the state is not CONNECTING, so waiting polls are throttled to
                // about 10 per second.
                System.Threading.Thread.Sleep(100);

			} catch (Exception) {
                Dialog d2 = new Dialog(Dialog.DIALOG_YESNO,
						STRTBL[STR_ERROR]);
					d2.setText(
						STRTBL[STR_ERROR_RETRY]);
				// On Yes the method falls through to return false, and the next poll retries from
				// the same state.
				if (d2.show() == Dialog.BUTTON_NO) {
					return true;

                
				}
			}
            return false;
        }

        /// <summary>
        /// Paints the full 240x240 screen for the current state between Lock and unlock. In the
        /// wait state it also reads the select key and can move the state to CONNECTING.
        /// </summary>
        private void draw() {
            string text;

            // 送信を初めたのであれば
            if (sendState_ == SENDSTATE_WAIT) {
                Graphics g = gc_.getGraphics();
                g.Lock();

                Font font = gc_.getFont();

                // 背景を塗りつぶす
                g.setColor(Graphics.getColorOfRGB(0, 0, 64));
                g.fillRect(0, 0, 240, 240);

                g.setColor(Graphics.getColorOfRGB(255, 255, 255));

                // 「送信を開始しますか？」
                text = STRTBL[STR_KETTEI_SOUSIN];
                // Centres the text horizontally on x=120; a string 80 pixels wide starts at x=80.
                g.drawString(text, 120 - font.stringWidth(text) / 2, 100);

                g.unlock(true);

                if (gc_.getKeyD(MyCanvas.KEY_SELECT)) {
                    sendState_ = SENDSTATE_CONNECTING;
                }

            } else if (sendState_ == SENDSTATE_CONNECTING) {
                Graphics g = gc_.getGraphics();
                g.Lock();

                Font font = gc_.getFont();

                // 背景を塗りつぶす
                g.setColor(Graphics.getColorOfRGB(0, 0, 64));
                g.fillRect(0, 0, 240, 240);

                g.setColor(Graphics.getColorOfRGB(255, 255, 255));

                // 「送信中です」
                text = STRTBL[STR_SAVE_SOUSINTYU1];
                g.drawString(text, 120 - font.stringWidth(text) / 2, 100);

                // 「送信には数秒かかります」
                text = STRTBL[STR_SAVE_SOUSINTYU2];
                // Second line, placed 16 pixels below the first.
                g.drawString(text, 120 - font.stringWidth(text) / 2, 100 + 16);

                g.unlock(true);

            }
        }

        /// <summary>
        /// ポスト送信をして返信を受け取ります。
        /// </summary>
        private void post(string url, string file, string index,
            String date, byte[] data) {
            // Logs only the URL, the part name and the payload size; the payload bytes are never
            // logged.
            if (DEBUG_PRINT) {
                Log.println("post:" + url + ","
                    + file + "," + data.Length);
            }

            // The part name, index and parenthesised date are appended as query parameters. Any
            // exception from the connection reaches the caller's retry loop.
            MyConnection.connect(url + "&file=" + file + "&index=" + index + "&date=("
                + date + ")", data, true);
        }

        /// <summary>
        /// Does nothing when the settings strings are not loaded. Save errors are ignored, so the
        /// in-memory log is cleared even if it is not persisted.
        /// </summary>
        public void clearLog() {
            if (systemSettingString_ == null) {
                return;
            }

            systemSettingString_[SYSTEMSTR_LOG] = string.Empty;

            try {
                saveSettingData();
            }
            catch (Exception) {
            }
        }

        // ログを追加する
        public void addLog(string text) {
            // Appends a line to the persistent log, inserting a newline only when the log is not
            // empty, then trims it to fit its storage slot.
            if (systemSettingString_ == null) {
                return;
            }
            if (systemSettingString_[SYSTEMSTR_LOG] == null) {
                systemSettingString_[SYSTEMSTR_LOG] = string.Empty;
            }

            if (systemSettingString_[SYSTEMSTR_LOG].Length > 0) {
                systemSettingString_[SYSTEMSTR_LOG] += '\n';
            }

            systemSettingString_[SYSTEMSTR_LOG] += text;

            // Byte budget is SPSIZE_LOG minus 4, measured in UTF-8. If SPSIZE_LOG were 100 and the
            // log were 100 ASCII bytes, the 4 oldest characters would be dropped.
            int remove = SPSIZE_LOG - 4;
            int len = Encoding.UTF8.GetBytes(systemSettingString_[SYSTEMSTR_LOG])
                .Length - remove;
            // Removes one leading character at a time and re-measures after each, because
            // non-ASCII characters take more than one UTF-8 byte.
            while (len > 0) {
                systemSettingString_[SYSTEMSTR_LOG]
                    = systemSettingString_[SYSTEMSTR_LOG].Substring(1);
                len = Encoding.UTF8.GetBytes(systemSettingString_[SYSTEMSTR_LOG])
                    .Length - remove;
            }

            try {
                saveSettingData();
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Raises each playPoint slot to the current count when that count is higher, so stored
        /// values never go down. It returns false without changes only when openPanel is null; the
        /// other arrays are used as-is.
        /// </summary>
        public bool colPlayPoint() {
            if (ap_.player.openPanel == null) {
                return false;
            }

            int num;

            // PLAY_POINT_OPEN_PANEL_NUM
            num = 0;
            for (int i = 0; i < ap_.player.openPanel.Length; ++i) {
                if (ap_.player.openPanel[i] == YES) {
                    ++num;
                }
            }
            if (playPoint[PLAY_POINT_OPEN_PANEL_NUM] < num) {
                playPoint[PLAY_POINT_OPEN_PANEL_NUM] = num;
            }

            // PLAY_POINT_OPEN_WORK
            num = 0;
            // Counts work types whose entry is not ERR_NUM, rather than entries equal to YES.
            for (int i = 0; i < ap_.player.openWorkType.Length; ++i) {
                if (ap_.player.openWorkType[i] != ERR_NUM) {
                    ++num;
                }
            }
            if (playPoint[PLAY_POINT_OPEN_WORK] < num) {
                playPoint[PLAY_POINT_OPEN_WORK] = num;
            }

            // PLAY_POINT_OPEN_DISH
            num = 0;
            for (int i = 0; i < ap_.player.openDish.Length; ++i) {
                if (ap_.player.openDish[i] == YES) {
                    ++num;
                }
            }
            if (playPoint[PLAY_POINT_OPEN_DISH] < num) {
                playPoint[PLAY_POINT_OPEN_DISH] = num;
            }

            // PLAY_POINT_OPEN_TOUR_NUM
            num = 0;
            for (int i = 0; i < ap_.player.openTourList.Length; ++i) {
                if (ap_.player.openTourList[i] == YES) {
                    ++num;
                }
            }
            if (playPoint[PLAY_POINT_OPEN_TOUR_NUM] < num) {
                playPoint[PLAY_POINT_OPEN_TOUR_NUM] = num;
            }

            // PLAY_POINT_OPEN_FISH_NUM
            num = 0;
            // Counts species caught at least once. PLAY_POINT_FISH_NUM below sums the catch counts
            // instead.
            for (int i = 0; i < ap_.player.fishPictureBook.Length; ++i) {
                if (ap_.player.fishPictureBook[i][Player.FISHING_NUM] != 0) {
                    ++num;
                }
            }
            if (playPoint[PLAY_POINT_OPEN_FISH_NUM] < num) {
                playPoint[PLAY_POINT_OPEN_FISH_NUM] = num;
            }

            // PLAY_POINT_OPEN_HARVEST
            num = 0;
            for (int i = 0; i < ap_.player.harvestList.Length; ++i) {
                // Harvest uses column 1 of each entry, while research below uses column 0.
                if (ap_.player.harvestList[i][1] == YES) {
                    ++num;
                }
            }
            if (playPoint[PLAY_POINT_OPEN_HARVEST] < num) {
                playPoint[PLAY_POINT_OPEN_HARVEST] = num;
            }

            // PLAY_POINT_OPNE_SERVICE
            num = 0;
            for (int i = 0; i < ap_.player.openService.Length; ++i) {
                if (ap_.player.openService[i] == YES) {
                    ++num;
                }
            }
            if (playPoint[PLAY_POINT_OPNE_SERVICE] < num) {
                playPoint[PLAY_POINT_OPNE_SERVICE] = num;
            }

            // PLAY_POINT_OPEN_RESEARCH
            num = 0;
            for (int i = 0; i < ap_.player.openResearch.Length; ++i) {
                if (ap_.player.openResearch[i][0] == YES) {
                    ++num;
                }
            }
            if (playPoint[PLAY_POINT_OPEN_RESEARCH] < num) {
                playPoint[PLAY_POINT_OPEN_RESEARCH] = num;
            }

            // PLAY_POINT_FISH_NUM
            num = 0;
            for (int i = 0; i < ap_.player.fishPictureBook.Length; ++i) {
                num += ap_.player.fishPictureBook[i][Player.FISHING_NUM];
            }
            if (playPoint[PLAY_POINT_FISH_NUM] < num) {
                playPoint[PLAY_POINT_FISH_NUM] = num;
            }

            // PLAY_POINT_MAX_FISH_SIZE
            num = 0;
            // Keeps the largest recorded size across all species.
            for (int i = 0; i < ap_.player.fishPictureBook.Length; ++i) {
                if (num < ap_.player.fishPictureBook[i][Player.FISHING_MAX_SIZE]) {
                    num = ap_.player.fishPictureBook[i][Player.FISHING_MAX_SIZE];
                }
            }
            if (playPoint[PLAY_POINT_MAX_FISH_SIZE] < num) {
                playPoint[PLAY_POINT_MAX_FISH_SIZE] = num;
            }

            return true;
        }

        /// <summary>
        /// Refreshes the best counts, turns them into a weighted sum, and records it when it beats
        /// the stored play high score.
        /// </summary>
        public void updatePlayPoint() {
            if (colPlayPoint()) {
                int temp = playPoint[PLAY_POINT_TITLE_ALL_OK];
                int temp2 = 0;
                if (temp != 0) {
                    // Bonus from PLAY_POINT_TITLE_ALL_OK: 21-(temp/48+1), floored at 0. For
                    // example, temp=100 gives 21-3=18, which becomes 18,000,000 points; temp=0
                    // gives no bonus.
                    temp2 = 21 - ((temp / 48) + 1);
                    if (temp2 < 0) {
                        temp2 = 0;
                    }
                }

                int weight = 10000;
                // Each unlock count is worth 10000. Money is divided by 1000, so 5,000,000 money
                // adds 5000. Each fish caught adds 1000, each unit of maximum fish size adds 2000,
                // and each unit of maximum guests adds 100.
                long[] bonus = new long[]{
                        temp2 * 1000000,
                        playPointMaxMoney / (weight / 10),
                        playPoint[PLAY_POINT_OPEN_PANEL_NUM] * weight,
                        playPoint[PLAY_POINT_OPEN_TOUR_NUM] * weight,
                        playPoint[PLAY_POINT_OPEN_DISH] * weight,
                        playPoint[PLAY_POINT_OPEN_WORK] * weight,
                        playPoint[PLAY_POINT_OPEN_FISH_NUM] * weight,
                        playPoint[PLAY_POINT_OPEN_HARVEST] * weight,
                        playPoint[PLAY_POINT_OPNE_SERVICE] * weight,
                        playPoint[PLAY_POINT_OPEN_RESEARCH] * weight,
                        playPoint[PLAY_POINT_FISH_NUM] * 1000,
                        playPoint[PLAY_POINT_MAX_FISH_SIZE] * 2000,
                        playPoint[PLAY_POINT_MAX_GUEST] * 100};

                long playPointSum = 0;
                for (int i = 0; i < bonus.Length; ++i) {
                    playPointSum += bonus[i];
                }

                if (playPointSum > getPlayHighscore()) {
                    setPlayHighscore(playPointSum);
                    systemSettingString_[SYSTEMSTR_PLAY_NAME] = player.playerName;

                    // The local high score is checked only after the play high score has been
                    // beaten, and both names are taken from player.playerName.
                    if (playPointSum > getLocalHighscore()) {
                        setLocalHighscore(playPointSum);
                        systemSettingString_[SYSTEMSTR_HIGHSCORE_NAME] = player.playerName;
                    }

                    // Settings are saved only when a record was set; save errors are ignored.
                    try {
                        saveSettingData();
                    }
                    catch (Exception) {
                    }
                }
            }
        }

        // ソフトキー
        public bool isPushSoftLabel(int softlabel) {
            // Passes 0 as the extra key.
            return isPushSoftLabel(softlabel, 0);
        }

        /// <summary>
        /// True when a shown soft label equals softLabels_[softlabel] and its matching soft key
        /// pulsed, or when the extra key pulsed. The left label goes with KEY_SOFT_1 and the right
        /// with KEY_SOFT_2.
        /// </summary>
        public bool isPushSoftLabel(int softlabel, int key) {
            string l = gc_.getSoftLabelL();
            string r = gc_.getSoftLabelR();

            if ((l.Equals(softLabels_[softlabel])
                && gc_.checkKeyPulse(MyCanvas.KEY_SOFT_1))
                || gc_.checkKeyPulse(key)) {

                return true;
            } else if ((r.Equals(softLabels_[softlabel])
                && gc_.checkKeyPulse(MyCanvas.KEY_SOFT_2))
                || gc_.checkKeyPulse(key)) {

                return true;
            }

            return false;
        }

        // 指定したフォームが最前面かどうか
        public bool isTopForm(bririlin.unity.form.FormBase formBase) {
            form.FormManager m = form.FormManager.getInstance();
            // Casts both sides to object so the comparison is by reference even if the form types
            // overload ==.
            return (object)formBase == (object)m.getTopForm();
        }

        // 指定した値の範囲内に値を制限する
        public static int clamp(int val, int min, int max) {
            // Applies max before min, so when min > max the result is min; for example, clamp(5,
            // 10, 3) returns 10.
            if (val > max) {
                val = max;
            }
            if (val < min) {
                val = min;
            }

            return val;
        }

        // 指定した値の範囲内に値を制限する
        public static long clamp(long val, long min, long max) {
            if (val > max) {
                val = max;
            }
            if (val < min) {
                val = min;
            }

            return val;
        }

        // 指定した値から大きくならないようにする
        public static int clampMax(int val, int max) {
            if (val > max) {
                return max;
            }
            return val;
        }

        // 指定した値から大きくならないようにする
        public static long clampMax(long val, long max) {
            if (val > max) {
                return max;
            }
            return val;
        }

        // 指定した値より小さくならないようにする
        public static int clampMin(int val, int min) {
            if (val < min) {
                return min;
            }
            return val;
        }

        // 指定した値より小さくならないようにする
        public static long clampMin(long val, long min) {
            if (val < min) {
                return min;
            }
            return val;
        }

        /// <summary>
        /// 指定された範囲を均等に分割した場合の、指定した番目の
        /// 左端と右端の値を配列で返す
        /// </summary>
        public int[] getEvenlyDivisionArea(int left, int right, int padding,
            int index, int max) {

            // Splits the span into max slots with padding between them. For left=0, right=100,
            // padding=10 and max=3, width=26, and index 1 gives 36..62. A max of zero throws
            // DivideByZeroException.
            int width = ((right - left) - (padding * (max - 1))) / max;
            getEvenlyDivisionArea_tmp_[0] = left + index * (width + padding);
            getEvenlyDivisionArea_tmp_[1] = left + index * (width + padding) + width;

            // Returns the same shared array on every call, so the caller must copy the pair before
            // calling again.
            return getEvenlyDivisionArea_tmp_;
        }

        /// <summary>
        /// タッチエリアのタイプとパラメータを連結して返す
        /// *2バイトのタイプと2バイトのパラメータを下位になるように
        /// 配置して、一つの数値にして返します
        /// </summary>
        public int tv(int type, int value) {

            // & binds tighter than |, so only the low 16 bits of value are OR-ed in. tv(0x20000,
            // 3) gives 0x20003, and a value of -1 becomes 0xffff.
            return type | (short)value & 0xffff;
        }

        /// <summary>
        /// queryにparamを連結して返す
        /// </summary>
        public static string makeQuery(string query, string param) {
            // A null param drops the whole key from the query, while an empty param still yields
            // the bare key.
            if (param == null) {
                return string.Empty;
            }

            return query + param;
        }

        public byte[] cgiRegist(string cm, string r) {
            // 登録斬が有効でなければ
            if (!common.Config.REGIST_ENABLE) {
                // With registration disabled there is no network call, and the reply has the same
                // "result line, then version" shape that the server path produces.
                return Encoding.UTF8.GetBytes("1\n" + APPLI_VERSION);
            }

            string url = cgiRegistURL(cm, r);

            // The response is decoded as UTF-8 and re-encoded with the version appended.
            byte[] rd = Http.connect(url, null, true);

            // アプリケーションのバージョンをくっつける
            return Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(rd) + "\n" + APPLI_VERSION);
        }

        public string cgiRegistURL(string cm, string r) {
            cm = AppData.makeQuery("&cm=", cm);
            r = AppData.makeQuery("&r=", r);

            // Null cm or r arguments are omitted from the URL through makeQuery.
            return common.Config.URL_REGIST + "&ver=" + APPLI_VERSION + cm + r;
        }

        public string getHttpErrorText() {
            // Fixed default message, replaced by the Http error text whenever one is set.
            string text = "请确认通信许可和信号状态。";
            // 通信がエラーなら
            if (Http.getErrorText() != null) {
                text = Http.getErrorText();
            }

            return text;
        }

        // 横にゲージを描画する
        public static void drawHorizontalGauge(Graphics g, int x, int y, int width, int height,
            int ratio, int color) {
            // The ratio is a percentage clamped to 0..100. Any nonzero ratio draws at least 1
            // pixel; for example, width 50 at 1% computes 0 and is raised to 1.
            ratio = clamp(ratio, 0, 100);
            int len = width * ratio / 100;
            len = clampMax(len, width);
            if (len <= 0 && ratio > 0) {
                len = 1;
            }

            g.setColor(color);
            g.fillRect(x, y, len, height);
        }

        // 縦にゲージを描画する
        public static void drawVerticalGauge(Graphics g, int x, int y, int width, int height,
            int ratio, int color) {
            ratio = clamp(ratio, 0, 100);
            int len = height * ratio / 100;
            len = clampMax(len, height);
            if (len <= 0 && ratio > 0) {
                len = 1;
            }

            g.setColor(color);
            // Fills from the bottom edge upward by starting at y+(height-len).
            g.fillRect(x, y + (height - len), width, len);
        }

        // 横にゲージを描画する
        public static void drawHorizontalGaugeImage(Graphics g, Image img, int x, int y,
            int sx, int sy, int width, int height, int ratio) {
            ratio = clamp(ratio, 0, 100);
            int len = width * ratio / 100;
            len = clampMax(len, width);
            if (len <= 0 && ratio > 0) {
                len = 1;
            }

            // Draws only the left len pixels of the source strip at (sx, sy).
            g.drawImage(img, x, y, sx, sy, len, height);
        }

        // 縦にゲージを描画する
        public static void drawVerticalGaugeImage(Graphics g, Image img, int x, int y,
            int sx, int sy, int width, int height, int ratio) {
            ratio = clamp(ratio, 0, 100);
            int len = height * ratio / 100;
            len = clampMax(len, height);
            if (len <= 0 && ratio > 0) {
                len = 1;
            }

            // Shifts both the target and source y by the same amount, so the bottom part of the
            // image stays aligned as the gauge fills upward.
            g.drawImage(img, x, y + (height - len), sx, sy + (height - len), width, len);
        }

        public static string commaSeparate(long value) {
            return commaSeparate(value, 3);
        }

        /// <summary>
        /// Groups digits from the right into groups of sep digits. 1234567 gives "1,234,567", -1234
        /// gives "-1,234", and sep=4 turns 12345678 into "1234,5678".
        /// </summary>
        public static string commaSeparate(long value, int sep) {
            // マイナスの場合
            bool minus = value < 0;
            if (minus) {
                value = -value;
            }

            string s = string.Empty + value;
            string ret = string.Empty;
            int count = 0;

            for (int i = s.Length - 1; i >= 0; --i) {
                // count > 0 keeps a comma from being placed after the last digit.
                if (count > 0 && count % sep == 0) {
                    ret = ',' + ret;
                }

                ret = s[i] + ret;
                ++count;
            }

            if (minus) {
                ret = "-" + ret;
            }

            return ret;
        }

        // タッチエリアのタイプ(上位16ビット)
        private const int TOUCH_TYPE_FAKE_INDEX = 0x10000;
        /// <summary>
        /// Touch types are compared only after the low 16 bits are masked off, so each case must
        /// match an exact high-bit pattern.
        /// </summary>
        private const int TOUCH_TYPE_GUM_INDEX = 0x20000;
        private const int TOUCH_TYPE_SCROLL_VALUE = 0x40000;
        private const int TOUCH_TYPE_GAME_SPEED = 0x70000;
        private const int TOUCH_TYPE_BGM_VOLUME = 0x80000;
        private const int TOUCH_TYPE_SE_VOLUME = 0x90000;
        private const int TOUCH_TYPE_USE_VIB = 0xC0000;

        // タッチエリアから値を取得する

        public int getTouchValue(int type, int index) {
            // 上位ビットだけチェックする
            type &= ~0xffff;

            // Types not handled here are forwarded with the masked type to the game form, cast to
            // MyFormBase.
            switch (type) {
                case TOUCH_TYPE_GUM_INDEX:
                    return select_;
                case TOUCH_TYPE_SCROLL_VALUE:
                    return scrollValue_;
                case TOUCH_TYPE_FAKE_INDEX:
                    return 0;

                case TOUCH_TYPE_GAME_SPEED:
                    return systemSettingInfo_[SYSTEM_GAME_SPEED];
                case TOUCH_TYPE_BGM_VOLUME:
                    return systemSettingInfo_[SYSTEM_BGM_VOLUME];
                case TOUCH_TYPE_SE_VOLUME:
                    return systemSettingInfo_[SYSTEM_SE_VOLUME];
                case TOUCH_TYPE_USE_VIB:
                    return systemSettingInfo_[SYSTEM_USE_VIB];
            }

            return ((form.MyFormBase)ap_.frmGame_).getTouchValue(type, index);
        }

        // タッチエリアに値を設定する
        public void setTouchValue(int type, int value) {
            // 上位ビットだけチェックする
            type &= ~0xffff;

            switch (type) {
                case TOUCH_TYPE_GUM_INDEX:
                    select_ = value;
                    break;
                case TOUCH_TYPE_SCROLL_VALUE:
                    scrollValue_ = value;
                    break;
                case TOUCH_TYPE_FAKE_INDEX:
                    // For the fake index type the value is a key bit number, so value 3 clicks key
                    // mask 8.
                    gc_.keyClick(1 << value);
                    break;
                case TOUCH_TYPE_GAME_SPEED:
                    systemSettingInfo_[SYSTEM_GAME_SPEED] = value;
                    break;
                case TOUCH_TYPE_BGM_VOLUME:
                    // Applies changes only; on iPhone proc_otherAudioIsPlaying is called instead
                    // of setting the BGM volume directly.
                    if (systemSettingInfo_[SYSTEM_BGM_VOLUME] != value) {
                        systemSettingInfo_[SYSTEM_BGM_VOLUME] = value;
                        if (Application.platform == RuntimePlatform.IPhonePlayer) {
                            proc_otherAudioIsPlaying(false);
                        } else {
                            sndManager.setVol(SoundManager.SOUND_BGM,
                            SoundManager.toVol(systemSettingInfo_[SYSTEM_BGM_VOLUME]));
                        }
                    }
                    break;
                case TOUCH_TYPE_SE_VOLUME:
                    if (systemSettingInfo_[SYSTEM_SE_VOLUME] != value) {
                        systemSettingInfo_[SYSTEM_SE_VOLUME] = value;
                        sndManager.setVol(SoundManager.SOUND_SE,
                        SoundManager.toVol(systemSettingInfo_[SYSTEM_SE_VOLUME]));
                        // Plays SE_1 as a preview at the new volume, but not when the volume is 0.
                        if (0 < systemSettingInfo_[SYSTEM_SE_VOLUME]) {
                            sndManager.playSe(SE_1);
                        }
                    }
                    break;
                case TOUCH_TYPE_USE_VIB:
                    systemSettingInfo_[SYSTEM_USE_VIB] = value;
                    break;
                default:
                    ((form.MyFormBase)ap_.frmGame_).setTouchValue(type, value);
                    break;
            }
        }

        public static string YEN(long value) {
            // Formats with the "金" prefix through MyFormBase.YEN.
            return form.MyFormBase.YEN("金", value, true);
        }

        public static string currency(long value) {
            // When Lib.jp() is false the value is divided by 100 before formatting, truncating
            // toward zero; for example, 12345 shows as "123".
            return commaSeparate(Lib.jp() ? value : (value / 100));
        }

        /// <summary>
        /// On a pause change the native other-audio check runs first, then
        /// proc_otherAudioIsPlaying; pauseStatus is not used.
        /// </summary>
        public void onPuase(Boolean pauseStatus) {
            NativePlugin.CheckIfOtherAudioIsPlaying();
            proc_otherAudioIsPlaying(false);
        }

        public void update_otherAudioIsPlaying(Boolean not_initialize) {
            // Always resets the flag to false; the argument is ignored.
            otherAudioIsPlaying = false;
        }

        public void update_otherAudioPlayingNum() {
        }

        public void proc_otherAudioIsPlaying(Boolean notInitialize) {
        }
    }
}
