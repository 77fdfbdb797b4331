/*
 * Shows short on-screen messages in two ways. The static show(string) hands the text to a Java
 * class through AndroidJavaClass. The instance path works differently: show stamps the start time
 * and passes the toast to MyCamera.addToast. After that, draw paints it with Unity immediate-mode
 * GUI, centred near the bottom of the application area. isShown reports whether fewer than three
 * seconds have passed since that stamp.
 */
using UnityEngine;

namespace android.widget
{
    public class Toast
    {
        //コンストラクタです。テキストを渡してください。
        public Toast(string text)
        {
            this.text_ = text;
        }
        public const int LENGTH_SHORT = 0;
        public const int LENGTH_LONG = 1;
        /// <summary>
        /// Both static fields are shared by every toast, so all toasts measure and render at one
        /// size.
        /// </summary>
        private static mySystem.ui.Font font_;//表示中のフォント
        private static GUIStyle guiStyle_;//テキストスタイル

        //描画テキストです
        private string text_;


        //表示開始時刻
        long showBeingTime_;

        /// <summary>
        /// The style's font size is copied from font_, so the widths measured in draw match the
        /// size of the rendered text.
        /// </summary>
        static Toast()
        {
            font_ = new mySystem.ui.Font();
            font_.setSize(12);
            guiStyle_ = new GUIStyle();
            guiStyle_.fontSize = font_.getSize();
            guiStyle_.normal.textColor = Color.white;
        }
        public static Toast makeText(string text)
        {
            Toast toast = new Toast(text);
            return toast;
        }
        public static void show(string text)
        {
            UnityEngine.AndroidJavaClass cl = new UnityEngine.AndroidJavaClass("bririlin.android.util.Toast");
            cl.CallStatic("show", new System.Object[] { text });
        }
        //テキストを表示します
        public void show()
        {
            // Timestamp in milliseconds; draw and isShown both measure elapsed time against it.
            showBeingTime_ = java.lang.System.currentTimeMillis();
            MyCamera.addToast(this);
        }
        //テキストを描画します。
        public void draw()
        {
            //描画開始して少しはまだ描画しないようにする
            if (java.lang.System.currentTimeMillis() - showBeingTime_ < 50L)
                return;
            bririlin.unity.ui.IApplication ap = bririlin.unity.ui.IApplication.getCurrentApp();//アプリケーションシンプレットを取得する
            int aw = ap.getWidth();//アプリケーションシンプレットの幅高さを取得する
            int ah = ap.getHeight();
            //改行区切りで中央に描画しよう

            int maxWidth = 0;//一番幅の大きい行の幅
            //1行ごとにループ
            {//行をループ
                // Each newline-separated line is measured, and the widest one sets the box width.
                string[] lineTexts = mySystem.util.StringUtil.split(this.text_, "\n");
                for (int i = 0; i < lineTexts.Length; i++)
                {
                    //文字幅を取得
                    int width = font_.stringWidth(lineTexts[i]);
                    //最大幅を比較
                    if (width > maxWidth)
                    {
                        maxWidth = width;
                    }
                }
            }
            // Centres the widest line: with aw 320 and maxWidth 100, posx is 110. The box starts
            // 100 px above the bottom and is padded 5 px on each side.
            int posx = (aw / 2 - maxWidth / 2);//描画する座標を求める
            int posy = ah - 100;
            //背景描画
            GUI.Box(new Rect(posx - 5, posy, maxWidth + 10, 40), string.Empty);
            //テキストを描画する
            GUI.Label(new Rect(posx, posy, maxWidth, 40), this.text_, guiStyle_);
        }

        public bool isShown()
        {
            // Gives a 3000 ms display window; draw itself does not check this.
            return java.lang.System.currentTimeMillis() - showBeingTime_ < 3000L;
        }
    }
}
