/*
 * Unity entry point for the application. Start passes this instance to init before base start-up
 * runs. The internal start then fetches the canvas and app-data singletons and sets up surfaces.
 * It makes the canvas the current display and switches to the boot form. Finally it reads an
 * archive from the record store and loads softkey.txt and text.txt into Language tables as
 * tab-split rows. A failure while loading resources is only logged when Config.PRINT is set. Any
 * other start-up error is added to the app log and shown in an info dialog.
 */
using appli.resource;
using form;
using bririlin.unity.form;
using bririlin.unity.ui;
using mySystem.common;
using Log = mySystem.util.Log;
using mySystem.ui;
using mySystem.io;
using System;

namespace appli.main
{
    //アプリケーションメイン

    public class AppliMain : bririlin.unity.ui.IApplication
    {
        //アプリケーションキャンバス
        private MyCanvas gc_;
        //ゲームオブジェクト
        private AppData ap_;

        protected override void Start()
        {
            // Keeps init(this) ahead of base.Start; swapping them would run the base start-up
            // before init has received this instance.
            init(this);
            base.Start();
        }
        //内部起動
        protected override void start()
        {
            
            try
            {

                // gc_ must be assigned here because setCurrent, the boot form lookup and resume
                // all read it.
                this.gc_ = MyCanvas.getInstance();
                this.ap_ = AppData.getInstance();
                appli.surface.SurfaceManager.setup();

                Display.setCurrent(this.gc_);
                //----リソースの取得--------
                form.FormManager fm = form.FormManager.getInstance();
                // The boot form is chosen before any resource is read, so it is current even if
                // loading fails.
                fm.changeCurrentForm(this.gc_.forms_[AppData.FORMID_BOOT]);
                // Declared outside the try so the finally block can close it; it stays null if the
                // constructor throws.
                mySystem.util.JarInflater ji = null;
                try
                {
                    // Both arrays are reused for the two files. Whenever loadStringArray returns
                    // null, the matching Language table is left unset.
                    string[] records = null;
                    string[][] parsedRecords = null;
                    ji = new mySystem.util.JarInflater(RecordStore.readRecord(AppData.RS_RESOURCE, AppData.RSRES_XLS));
                    //softkeyの取得
                    records = mySystem.util.StringUtil.loadStringArray(ji, "softkey.txt");

                    //ファイルを取得できていたら
                    if (records != null)
                    {
                        //string型配列の初期化
                        parsedRecords = new string[records.Length][];
                        //取得したレコードの配列だけループする
                        for (int i = 0; i < parsedRecords.Length; i++)
                        {
                            //レコードをタブで分割し、レコード配列の要素に挿入する
                            parsedRecords[i] = mySystem.util.StringUtil.split(records[i],
                                                "\t", false, false, false);
                        }
                        //softkyeレコード配列を格納する
                        mySystem.util.Language.setSoftLabelTable(parsedRecords);
                    }

                    // Unlike softkey rows, text rows turn the two characters backslash and n into
                    // a real newline, so "A\nB" becomes two display lines.
                    records = mySystem.util.StringUtil.loadStringArray(ji, "text.txt");
                    if (records != null)
                    {
                        //string型配列の初期化
                        parsedRecords = new string[records.Length][];
                        //取得したレコードの配列だけループする
                        for (int i = 0; i < parsedRecords.Length; i++)
                        {
                            //レコードの置換
                            records[i] = mySystem.util.StringUtil.replace(records[i], "\\n", "\n");
                            //レコードをタブで分割し、レコード配列の要素に挿入する
                            parsedRecords[i] = mySystem.util.StringUtil.split(records[i],
                                                "\t", false, false, false);
                        }
                        //textレコードを格納する
                        mySystem.util.Language.setTextTable(parsedRecords);
                    }
                }
                catch (Exception e)
                {
                    // The exception is swallowed here, so start goes on without the tables.
                    if (Config.PRINT)
                    {
                        Log.info(e);
                    }
                }
                finally
                {
                    if (ji != null)
                    {
                        // Closes the archive whether loading succeeded or not.
                        ji.close();
                    }
                }
            }
            catch (Exception e)
            {
                //エラーはログに記録する
                this.ap_.addLog(e.ToString());
                // Reached by failures outside the resource block, such as singleton, surface or
                // form setup.
                bririlin.unity.form.Dialog dialog = new bririlin.unity.form.Dialog(bririlin.unity.form.Dialog.DIALOG_INFO, "错误");
                dialog.setText("出现了错误");
                dialog.show();
                if (AppData.DEBUG_PRINT)
                {
                    mySystem.util.Log.println(e);
                }
            }

        }

        /// <summary>
        /// No per-frame work is done here.
        /// </summary>
        protected override void main()
        {
        }
        //開始
        public void resume()
        {

            try
            {
                // Resumption is delegated to the canvas process; exceptions are swallowed, and the
                // stack trace is printed only under DEBUG_PRINT.
                this.gc_.getMyProcess().resume();
            }
            catch (Exception e)
            {
                if (AppData.DEBUG_PRINT)
                {
                    Console.WriteLine(e.StackTrace);
                }

            }
        }

        public override bririlin.unity.form.FormManager getFormManager()
        {
            // Returns the same form manager singleton that start used to select the boot form.
            return form.FormManager.getInstance();
        }
    }
}
