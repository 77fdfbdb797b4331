/*
 * Runs as a lazily created single instance of the library form manager that paces frames, records
 * how long update and draw take, and asks before quitting. preUpdate and preDraw each stamp
 * startTime_, and updated and drawn subtract it into Config.updataTime_ and Config.drawTime_, so
 * each start call must precede its matching end call without the other pair in between. updated
 * also waits until 1000 / target-fps milliseconds have passed since the previous frame's wait
 * ended, then restarts that clock. When Config.DEBUG is set, key 7 switches the language.
 */
namespace form
{
    using appli.resource;
    using bririlin.unity.form;
    using mySystem.common;
    using mySystem.ui;
    using mySystem.util;
    using System;
    using System.Runtime;
    using System.Threading;

    public class FormManager : bririlin.unity.form.FormManager
    {
        /// <summary>
        /// Time the previous frame's wait ended; the next frame's pacing counts from here.
        /// </summary>
        private long oldTime_;
        private long fpsTime_;
        /// <summary>
        /// When true, updated skips the wait entirely.
        /// </summary>
        private bool fpsUnlimited_;
        private int tagFps_;
        private int fps_;
        private int frameCount_;
        /// <summary>
        /// Duration and on flag are only recorded by startVibrator and stopVibrator.
        /// </summary>
        private int vibeTime_;
        private int vibeFlag_;
        /// <summary>
        /// One start stamp shared by update timing and draw timing.
        /// </summary>
        private long startTime_;
        /// <summary>
        /// Id of the top form at the last preUpdate, -1 before the first.
        /// </summary>
        private int lastTopFormId_;

        protected FormManager()
        {
            this.oldTime_ = java.lang.System.currentTimeMillis();
            // At 20 fps each frame lasts at least 50 ms.
            this.setTargetFps(20);
            this.fps_ = 1;
            this.lastTopFormId_ = -1;
        }
        private static FormManager instance_ = null;
        /// <summary>
        /// Creates the manager on the first call and returns that same object afterwards.
        /// </summary>
        public static FormManager getInstance()
        {
            if (instance_ == null)
            {
                instance_ = new FormManager();
            }
            return instance_;
        }

        public override void resume()
        {
            base.resume();
        }

        protected override void preUpdate()
        {
            base.preUpdate();
            // Expects a form on the stack, since getId is called on the result directly.
            FormBase topform = base.getTopForm();
            this.lastTopFormId_ = topform.getId();
            this.startTime_ = java.lang.System.currentTimeMillis();
        }

        protected override void updated()
        {
            AppData Appdate = AppData.getInstance();
            mySystem.common.Config.updataTime_ = java.lang.System.currentTimeMillis() - this.startTime_;
            int target = this.tagFps_;
            // Integer division: 20 fps waits 50 ms and 30 fps waits 33 ms; the target must not be
            // 0.
            long wait = (1000 / target);
            if (this.fpsUnlimited_ == false)
            {
                try
                {
                    MyCanvas c = MyCanvas.getInstance();
                    // Polls in 1 ms sleeps until the time since the last frame reaches wait; an
                    // exception ends the wait silently and the frame continues.
                    while (java.lang.System.currentTimeMillis() - this.oldTime_ < wait)
                    {
                        Thread.Sleep(1);
                    }
                }
                catch (Exception)
                {
                }
            }
            // Restarted after the wait, so the next interval includes that frame's update and draw
            // time.
            this.oldTime_ = java.lang.System.currentTimeMillis();
            if (Config.DEBUG)
            {
                if (MyCanvas.getInstance().checkKeyPulse(MyCanvas.KEY_7))
                {
                    // Japanese switches to English, and any other language switches to Japanese.
                    if (mySystem.util.Language.get() == mySystem.util.Language.JAPANESE)
                    {
                        mySystem.util.Language.set(mySystem.util.Language.ENGLISH);
                    }
                    else
                    {
                        mySystem.util.Language.set(mySystem.util.Language.JAPANESE);
                    }
                }
            }
            base.updated();
        }

        protected override void preDraw()
        {
            base.preDraw();
            this.startTime_ = java.lang.System.currentTimeMillis();
        }

        protected override void drawn()
        {
            base.drawn();
            mySystem.common.Config.drawTime_ = java.lang.System.currentTimeMillis() - this.startTime_;
        }

        public int getFps()
        {
            return fps_;
        }

        public void startVibrator(int ms)
        {
            vibeFlag_ = 1;
            vibeTime_ = ms;
        }

        public void stopVibrator()
        {
            vibeFlag_ = 0;
        }

        public void setTargetFps(int fps)
        {
            this.tagFps_ = fps;
        }

        public int getTargetFps()
        {
            return this.tagFps_;
        }

        public void drawTopBar(mySystem.ui.Graphics g)
        {
            g.setOrigin(0, 0);
            g.clearClip();
        }

        public void drawTop_(mySystem.ui.Graphics g)
        {
            g.setOrigin(0, 0);
            g.clearClip();
        }

        /// <summary>
        /// Finds the form in the stack and removes it only when its finish returns true; a
        /// main-window form also triggers a garbage collection and a 100 ms pause. Every path
        /// returns true, exceptions included, and currentForm_ is cleared in all cases.
        /// </summary>
        public override bool removeForm(FormBase form)
        {
            try
            {
                for (int i = 0; i < this.formStack_.Count; ++i)
                {
                    if (this.formStack_[i].Equals(form))
                    {
                        if (form.finish())
                        {
                            this.formStack_.RemoveAt(i);
                        }
                        if (form.checkMainWindow())
                        {
                            GC.Collect();
                            Thread.Sleep(100);
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return true;
            }
            finally
            {
                this.currentForm_ = null;
            }
        }

        public override bool push(FormBase position, FormBase form, bool before)
        {
            return base.push(position, form, before);
        }


        public override void drawAllForms(bool flush)
        {
            base.drawAllForms(flush);
            for (int i = 0; i < this.formStack_.Count; ++i)
            {
                FormBase _form = (FormBase)this.formStack_[i];
            }
        }

        public bool isDrawAll()
        {
            return drawall_;
        }

        protected override bool doTerminationDialog()
        {
            // Yes clears the dialog, sets termination_ and removes all forms; no only clears the
            // dialog.
            terminationDialog_ = new bririlin.unity.form.Dialog(bririlin.unity.form.Dialog.DIALOG_YESNO, "确认", delegate ()
            {
                this.terminationDialog_ = null;
                this.termination_ = true;
                this.removeAllForms();
            }, delegate ()
            {
                this.terminationDialog_ = null;
            });
            this.terminationDialog_.setText("结束游戏");
            this.terminationDialog_.show();
            mySystem.util.Log.println("doterminationdialog kita");
            return false;
        }
    }
}
