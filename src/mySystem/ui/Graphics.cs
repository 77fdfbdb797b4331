/*
 * Collects drawing requests (strings, image regions, lines, filled rectangles, polygons, clip
 * changes and flip modes) as DrawingInfo records in one list, then replays that whole list inside
 * OnGUI on each Repaint event through Unity's immediate-mode GUI and GL calls. The public draw
 * methods never paint directly. Each one snapshots the current colour, origin offset and scale
 * percentage into its record, so later state changes leave queued entries alone. Clip and flip
 * records change replay state for every record after them, so call order matters. The list is
 * emptied only by clearDrawingInfoList. Scale values are percentages, where 100 means unscaled.
 */
using System;
using System.Collections.Generic;
using mySystem.common;
using mySystem.util;
using UnityEngine;
using UnityEngine.UI;

namespace mySystem.ui
{
    /**
      * <p></p>.
      */
    public class Graphics : MonoBehaviour
    {
        /** AQUA */
        public static readonly int AQUA = unchecked((int)0xff00ffff);
        /** BLACK */
        public static readonly int BLACK = unchecked((int)0xff000000);
        /** BLUE */
        public static readonly int BLUE = unchecked((int)0xff0000ff);
        /** FUCHSIA */
        public static readonly int FUCHSIA = unchecked((int)0xffff00ff);
        /** GRAY */
        public static readonly int GRAY = unchecked((int)0xff808080);
        /** GREEN */
        public static readonly int GREEN = unchecked((int)0xff008000);
        /** LIME */
        public static readonly int LIME = unchecked((int)0xff00ff00);
        /** MAROON */
        public static readonly int MAROON = unchecked((int)0xff800000);
        /** NAVY */
        public static readonly int NAVY = unchecked((int)0xff000080);
        /** OLIVE */
        public static readonly int OLIVE = unchecked((int)0xff808000);
        /** PURPLE */
        public static readonly int PURPLE = unchecked((int)0xff800080);
        /** RED */
        public static readonly int RED = unchecked((int)0xffff0000);
        /** SILVER */
        public static readonly int SILVER = unchecked((int)0xffc0c0c0);
        /** TEAL */
        public static readonly int TEAL = unchecked((int)0xff008080);
        /** WHITE */
        public static readonly int WHITE = unchecked((int)0xffffffff);
        /** YELLOW */
        public static readonly int YELLOW = unchecked((int)0xffffff00);

        /** FLIP_NONE */
        public static readonly int FLIP_NONE = 0;
        /** FLIP_HORIZONTAL */
        public static readonly int FLIP_HORIZONTAL = 1;
        /** FLIP_VERTICAL */
        public static readonly int FLIP_VERTICAL = 2;
        /** FLIP_ROTATE */
        public static readonly int FLIP_ROTATE = 3;
        /** FLIP_ROTATE_LEFT */
        public static readonly int FLIP_ROTATE_LEFT = 4;
        /** FLIP_ROTATE_RIGHT */
        public static readonly int FLIP_ROTATE_RIGHT = 5;
        
        /** ANCHOR_LEFT */
        public static readonly int ANCHOR_LEFT = 1;
        /** ANCHOR_CENTER */
        public static readonly int ANCHOR_CENTER = 2;
        /** ANCHOR_RIGHT */
        public static readonly int ANCHOR_RIGHT = 4;
        /** ANCHOR_TOP */
        public static readonly int ANCHOR_TOP = 16;
        /** ANCHOR_MIDDLE */
        public static readonly int ANCHOR_MIDDLE = 32;
        /** ANCHOR_BOTTOM */
        public static readonly int ANCHOR_BOTTOM = 64;

        /** OP_ADD */
        public static readonly int OP_ADD = 1;
        /** OP_REPL */
        public static readonly int OP_REPL = 0;
        /** OP_SUB */
        public static readonly int OP_SUB = 2;

        /// <summary>
        /// Unity ShaderLab source compiled by the Material constructor in Start. Pass 0, picked by
        /// material_.SetPass(0) before the GL quads in OnGUI, draws vertex colours blended by their
        /// alpha. Pass 1 draws _MainTex unlit, and SetPass(1) is never called in this class.
        /// </summary>
        private const string shaderText_ =
        "Shader \"Fill Shader\" {" +
        "Properties {" +
        "_MainTex (\"Base (RGB)\", 2D) = \"white\" {}" +
        "}" +
        "SubShader {" +
        "Tags {\"Queue\"=\"Transparent\" \"IgnoreProjector\"=\"True\" \"RenderType\"=\"Transparent\"}" +

        // 四角をoperation(ブレンド方法)に基づいて塗るパス(塗り方の処理内容)
        "Pass {" +
        " Blend SrcAlpha OneMinusSrcAlpha" +
        " BindChannels { Bind \"vertex\", vertex Bind \"color\", color }" + // GL.Color of each vertex
        " }" +

        // 画像を描画するパス(描写自体の処理内容)
        "Pass {" +
        " Blend SrcAlpha OneMinusSrcAlpha" +
        " Lighting Off" +
        " SetTexture [_MainTex] {" + // Set the texture
        " combine texture" +
        " }" +
        " }" +
        "}" +
        "}";


        /// <summary>
        /// Current font. setFont copies into this object rather than replacing it, and each queued
        /// string takes its own copy, so size changes made after queuing don't reach text that is
        /// already queued.
        /// </summary>
        protected Font font_;
        /// <summary>
        /// getFont copies font_ into this object and returns it, so callers never hold font_
        /// itself; each getFont call overwrites what an earlier caller received.
        /// </summary>
        protected Font backupFont_;
        /// <summary>
        /// Loaded from Resources on the first OnGUI call if nothing assigned it, then applied to
        /// GUI.skin on every call.
        /// </summary>
        public GUISkin skin_;

        /// <summary>
        /// Current colour for strings and lines, and the tint fillRect uses; components run 0 to 1.
        /// It is set by setColor and by setRenderMode.
        /// </summary>
        private Color color_;
        /// <summary>
        /// Tint copied into each queued image; setRenderMode and setImageColor change it, and
        /// fillRect swaps it briefly.
        /// </summary>
        private Color imageColor_;

        /// <summary>
        /// Queue of draw records, created in Start and replayed in order on each Repaint until
        /// clearDrawingInfoList empties it.
        /// </summary>
        private List<DrawingInfo> drawingInfoList_;
        private RenderTexture rt_;
        /// <summary>
        /// Material built from shaderText_; its pass 0 is set before the GL rectangle and polygon
        /// quads.
        /// </summary>
        private Material material_;

        /** clipCount_ */
        private int clipCount_;
        /** clipRect_ */
        protected int[] clipRect_ = new int[4];

        protected int renderModeStackNum_;
        /// <summary>
        /// While false, setOrigin ignores the values it is given; starts false.
        /// </summary>
        protected bool originEnabled_;
        /// <summary>
        /// Offset added to every queued x coordinate at queue time, not at replay.
        /// </summary>
        protected int originX_;
        protected int originY_;
        /// <summary>
        /// Origin saved by setOriginEnabled(false) and restored by setOriginEnabled(true).
        /// </summary>
        protected int bkOriginX_;
        protected int bkOriginY_;
        /// <summary>
        /// Application size read once in init, and used as the full-screen clip by clearRenderRect.
        /// </summary>
        protected int width_;
        protected int height_;
        /// <summary>
        /// Stored by setRenderMode; only colour and alpha changes made there affect drawing.
        /// </summary>
        protected int renderOperator_;
        protected int renderSrcRatio_;
        protected int renderDstRatio_;
        /// <summary>
        /// Set during replay from FlipInfo records, not by setFlipMode directly. It keeps its last
        /// value between Repaints, so images that come before any FlipInfo use the mode left over
        /// from the previous replay.
        /// </summary>
        protected int flipmode_;
        /// <summary>
        /// Drawing scale in percent (150 means one and a half times) copied into each record when
        /// it is queued.
        /// </summary>
        protected int scale_ = 100;
        /// <summary>
        /// Scale in percent copied into ClipInfo records; scale(int) sets it together with scale_,
        /// scale(int, false) leaves it alone.
        /// </summary>
        protected int clipScale_ = 100;
        protected float bkColorAlpha_;

        /// <summary>
        /// One opaque white pixel, stretched and tinted by GUI.color to draw diagonal lines during
        /// replay.
        /// </summary>
        private Texture2D lineTexture_;
        /// <summary>
        /// One-pixel image that fillRect stretches to the requested size and tints with color_.
        /// </summary>
        private Image shapeImage_;
        /// <summary>
        /// True until the first Repaint has run the one-off font warm-up in OnGUI.
        /// </summary>
        private bool first_;
        private RenderTexture m_PreviousActiveTexture;
        /// <summary>
        /// Single slot used by fillRect to put imageColor_ back after tinting; nested use would
        /// overwrite it.
        /// </summary>
        private Color bkImageColor_ = new Color();


        /** <p>Graphics</p>. */
        public Graphics()
        {
        }

        // Use this for initialization
        void Start()
        {
            // init must not queue anything, because drawingInfoList_ is still null here. Its
            // setFont, scale and setClipScale calls only set fields.
            init();

            // Color型のメモリを割りあてる
            color_ = new Color();
            imageColor_ = new Color();
            // Any drawing call that reaches the list before Start runs hits a null list; only
            // clearDrawingInfoList checks for that.
            drawingInfoList_ = new List<DrawingInfo>();

            material_ = new Material(shaderText_);

            // ライン描画に使うテクスチャ
            lineTexture_ = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            // Apply uploads the pixel change to the GPU; without it the texture would keep its
            // initial contents.
            lineTexture_.SetPixel(0, 0, Color.white);
            lineTexture_.Apply();

            // Created once and reused by every fillRect call, which stretches it and tints it.
            shapeImage_ = Image.createImage(1, 1);
        }

        /**
         * resetRender.
         * 
         */
        public void resetRender()
        {
            // Resets the render rect and origin and queues a full-screen clip. That clip, and the
            // one clearClip queues below, carry the clip scale in force before the scale call at
            // the end.
            clearRenderRect();
            // Replace mode at 255 sets both color_ and imageColor_ to opaque white; the next line
            // then turns color_ to opaque black while images keep the white tint.
            setRenderMode(OP_REPL, 255, 0);
            setColor(getColorOfRGB(0, 0, 0));
            clearClip();
            originX_ = 0;
            originY_ = 0;
            scale_ = 100;
            // Sets scale_ and clipScale_ to the application's ratio; only records queued after
            // this use it.
            scale(bririlin.unity.ui.IApplication.getCurrentApp().getScaleRatio());
        }

        /**
         * init.
         * 
         */
        private void init()
        {
            // Screen size and scale ratio come from the current application, so one exists before
            // Start runs.
            bririlin.unity.ui.IApplication app = bririlin.unity.ui.IApplication.getCurrentApp();
            int scaleRatio = app.getScaleRatio();
            width_ = app.getWidth();
            height_ = app.getHeight();
            // The clip rect starts as the whole application area in unscaled units.
            clipRect_[0] = 0;
            clipRect_[1] = 0;
            clipRect_[2] = width_;
            clipRect_[3] = height_;
            // A font set on the fields beforehand is kept; only missing ones are created.
            if (font_ == null) { font_ = new Font(); }
            if (backupFont_ == null) { backupFont_ = new Font(); }
            // Copies font_ into itself and then adjusts it for getScale(), using scale_ as it
            // stands before the scale call on the next line.
            setFont(font_);
            scale(scaleRatio);
            setClipScale(scaleRatio);
            clipCount_ = 0;
            // Makes the first Repaint queue the warm-up string.
            first_ = true;
        }

        /**
         * getOriginX.
         * @return 
         */
        public int getOriginX()
        {
            return this.originX_;
        }

        /**
         * getOriginY.
         * @return 
         */
        public int getOriginY()
        {
            return this.originY_;
        }

        /// <summary>
        /// Unity calls this several times a frame, once per GUI event; drawing happens only for
        /// Repaint.
        /// </summary>
        private void OnGUI()
        {
            // The catch wraps the whole loop, so an exception from any record is logged and the
            // rest of that Repaint's records are skipped.
            try
            {
                if (skin_ == null)
                {
                    skin_ = Resources.Load("Skin/New GUISkin") as GUISkin;
                }
                GUI.skin = skin_;

                bririlin.unity.ui.IApplication app = bririlin.unity.ui.IApplication.getCurrentApp();

                // Layout and input events pass through untouched, so the same queue is replayed on
                // every Repaint until it is cleared.
                if (Event.current.type == EventType.Repaint)
                {
                    // 初回のみ実行する処理 (日本語APKビルド時にgpparcerを行うため、日本語以外の処理を無理矢理実行させるようにしました)
                    if (first_)
                    {
                        // The string is queued like any other, at the screen's far corner plus the
                        // origin, and stays in the list until cleared. Its StringInfo keeps its
                        // own copy of the 128-size font, so restoring the size afterwards doesn't
                        // shrink it.
                        int font_size_backup = font_.getSize();
                        font_.setSize(128);
                        // フォントにすべての英数字を読み込む
                        drawString("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789",
                            Screen.width, Screen.height);
                        font_.setSize(font_size_backup);
                        first_ = false;
                    }

                    // Zero means no scale has been seen yet. The first record's scale is adopted,
                    // and after that only ClipInfo records change it, so a FlipInfo first in the
                    // list sets it to 100.
                    int scale = 0;
                    // One style is reused for all strings in this pass; only its fontSize and text
                    // colour are set per string.
                    GUIStyle mystyle = new GUIStyle();
                    // 収集した描画用変数をもとに呼び出しを行う.
                    foreach (DrawingInfo info in drawingInfoList_)
                    {
                        int infoScale = info.scale;
                        // 最初に来た情報がスケールだったらそれを適応する
                        if (scale == 0)
                        {
                            scale = infoScale;
                        }
                        // クリップ範囲の指定を行う
                        // 例 clipRect_ = (113, 31, 21, 26)
                        //    info      = (113, 31)
                        int clipRectX = (clipRect_[0] * scale) / 100;
                        // With scale 200 and clipRect_ (113, 31, 21, 26), the group rect becomes
                        // (226, 62, 42, 52). Every record, including clip and flip records, opens
                        // its own group, and the matching EndGroup comes at the end of the loop
                        // body.
                        int clipRectY = (clipRect_[1] * scale) / 100;
                        int clipRectW = (clipRect_[2] * scale) / 100;
                        int clipRectH = (clipRect_[3] * scale) / 100;

                        // -------------------------------------------------------------
                        // 注意；clipRectW と pictureWidth が連携していない
                        // -------------------------------------------------------------
                        
                        GUI.BeginGroup(new Rect(clipRectX,
                                                clipRectY,
                                                clipRectW,
                                                clipRectH));

                        // 表示する位置…元画像の場所と同じにするために、現在クリップ
                        // している矩形の位置を引いた場所がいい
                        float infox = info.x - clipRect_[0];
                        // Positions become relative to the group and stay unscaled until
                        // multiplied by infoScale. For example, x 120 with clip x 113 gives 7,
                        // which at scale 200 is 14 inside a group starting at 226, so the image
                        // lands at 240, which is 120 times 2.
                        float infoy = info.y - clipRect_[1];

                        //------------------------------------------------------
                        // 画像の描画
                        //------------------------------------------------------
                        if (info.type == DrawingInfo.TYPE_IMAGE)
                        {
                            ImageInfo imageInfo = info as ImageInfo;
                            Image image = imageInfo.image;
                            float ix = imageInfo.sx;
                            float iy = imageInfo.sy;
                            // Destination size in screen pixels; the source region size (sw, sh)
                            // only feeds the UV rect below.
                            float iw = imageInfo.w * infoScale / 100.0f;
                            float ih = imageInfo.h * infoScale / 100.0f;

                            float pictureWidth = (float)image.getWidth();
                            float pictureHeight = (float)image.getHeight();
                            float swidth = imageInfo.sw;
                            float sheight = imageInfo.sh;
                            float swRatio = swidth / pictureWidth;
                            float shRatio = sheight/ pictureHeight;
					        // Texture coordinates start at the bottom-left, so the top-based
					        // source y is flipped. With a 256-high picture, sy 0 and sh 64, ry =
					        // (256 - 64 - 0) / 256 = 0.75 and the height ratio is 0.25, which
					        // selects the top quarter.
					        float rx = (ix) / pictureWidth;
                            float ry = (pictureHeight - sheight - iy) / pictureHeight;


                            // The group must be closed before continue, because continue skips the
                            // EndGroup at the end of the loop.
                            Texture2D sourceTexture = image.getImage() as Texture2D;
                            if (sourceTexture == null)
                            {
                                Log.println("texture = null, name = " + image.getName());
                                // クリップ範囲の終了処理
                                GUI.EndGroup();
                                continue;
                            }

                            // 現在のGUI.colorを取得して、一時的に退避しておく
                            Color colorBackup = new Color (GUI.color.r, GUI.color.g, GUI.color.b, GUI.color.a);
                            // GUI.color tints the texture draw that follows; the backup is
                            // restored straight after.
                            GUI.color = imageInfo.color;

                            // 反転するようなとき
                            if (flipmode_ != FLIP_NONE)
                            {
                                // 対象の画像の中心点の計算
                                Vector2 center = new Vector2(infox * infoScale / 100.0f + imageInfo.w * infoScale / 100 / 2, infoy * infoScale / 100.0f + imageInfo.h * infoScale / 100 / 2);
                                // The left and right rotations turn the image a quarter about its
                                // centre; the other modes mirror it across one axis or both.
                                if (flipmode_ == FLIP_ROTATE_LEFT || flipmode_ == FLIP_ROTATE_RIGHT)
                                {
                                    // Rotation changes GUI.matrix about the image centre; the
                                    // matrix is reset to identity after drawing.
                                    GUIUtility.RotateAroundPivot(flipmode_ == FLIP_ROTATE_LEFT ? -90 : 90, center);
                                }
                                else
                                {
                                    // 反転するために面倒な座標計算をこの1行でやってくれる
                                    GUIUtility.ScaleAroundPivot(new Vector2(flipmode_ == FLIP_VERTICAL ? 1 : -1, flipmode_ == FLIP_HORIZONTAL ? 1 : -1), center);
                                }
                            }

                            // When a flip is active this draws under the changed matrix:
                            // FLIP_HORIZONTAL scales by (-1, 1), FLIP_VERTICAL by (1, -1) and
                            // FLIP_ROTATE by (-1, -1), each about the image centre. The final true
                            // turns on alpha blending.
                            GUI.DrawTextureWithTexCoords(
                                                            new Rect(infox * infoScale / 100.0f, infoy * infoScale / 100.0f, iw, ih),
                                                            sourceTexture,
                                                            new Rect(rx, ry, swRatio, shRatio), true
                                                        );

                            // 一時的に退避したGUR.colorをもとに戻してあげる
                            GUI.color = colorBackup;

                            // 反転して描画した画像は反転を元に戻してあげないと別の描画に影響が出る
                            if (flipmode_ != FLIP_NONE)
                            {
                                // Resets to identity rather than to the matrix in place before the
                                // flip.
                                GUI.matrix = Matrix4x4.identity;
                            }
                        }
                        //------------------------------------------------------
                        // 文字列の描画
                        //------------------------------------------------------
                        else if (info.type == DrawingInfo.TYPE_STRING)
                        {
                            StringInfo stringInfo = info as StringInfo;
                            // Font height times the percentage, in integer arithmetic: height 24
                            // at scale 150 gives 36.
                            mystyle.fontSize = stringInfo.font.getHeight() * infoScale / 100;
                            mystyle.normal.textColor = stringInfo.color;
                            // The rect is placed at the scaled offset within the clip group; the
                            // text colour comes from the copy stored in the record.
                            GUI.Label(new Rect(infox * infoScale / 100.0f, infoy * infoScale / 100.0f, 1, 1), stringInfo.str, mystyle);
                        }
                        // -------------------------------------------------
                        // 図形描画
                        // -------------------------------------------------
                        else if (info.type == DrawingInfo.TYPE_SHAPE) {
                            ShapeInfo shapeInfo = info as ShapeInfo;
                            float iw = shapeInfo.w * infoScale / 100.0f;
                            // Half a pixel is added to the height; for lines this also feeds the
                            // angle and length below.
                            float ih = shapeInfo.h * infoScale / 100.0f + 0.5f;
                            infox = infox * infoScale / 100.0f;
                            // GL draws in screen pixels with the origin at the bottom-left,
                            // outside the GUI group, so the y coordinate is flipped by hand below.
                            if (shapeInfo.shapeType == ShapeInfo.SHAPE_TYPE_FILL_RECT) {
                                // 矩形描画
                                material_.SetPass(0);
                                GL.PushMatrix();
                                // Set transformation matrix for drawing to
                                // match our transform
                                GL.LoadPixelMatrix();
                                // The viewport covers the whole screen, matching the pixel matrix
                                // loaded just above.
                                GL.Viewport (new Rect(0, 0, Screen.width, Screen.height));


                                // Draw stuff
                                GL.Begin(GL.QUADS);

                                GL.Color (shapeInfo.color);
                                // Turns the top edge into the bottom edge in GL's bottom-up space:
                                // with screen height 600, y 100, h 20 and scale 100, this gives
                                // 600 - 100 - 20 = 480.
                                infoy = Screen.height - infoy * infoScale / 100.0f - shapeInfo.h * infoScale / 100.0f;
                                float ox = infox;
                                float oy = infoy - 0.5f;
                                GL.Vertex3(ox, oy, 0.0f);
                                GL.Vertex3(ox, oy + ih, 0.0f);
                                GL.Vertex3(ox + iw, oy + ih, 0.0f);
                                GL.Vertex3(ox + iw, oy, 0.0f);
                                
                                GL.End();
                                GL.PopMatrix();
                            }else if (shapeInfo.shapeType == ShapeInfo.SHAPE_TYPE_LINE) {
                                // 直線描画
                                infoy = infoy * infoScale / 100.0f;
                                // Angle in degrees from the scaled deltas: iw 100 and ih 100.5
                                // give about 45.1 degrees. The half pixel added to ih is part of
                                // it.
                                float angle = (float)System.Math.Atan2(ih, iw) * 180 / (float) (Math.PI);
                                GUIUtility.RotateAroundPivot(angle, new Vector2(infox, infoy));
                                // The line is a 1 pixel high white texture stretched to the segment
                                // length, rotated about its start point and tinted the shape's colour.
                                Color colorBackup = GUI.color;
                                GUI.color = shapeInfo.color;
                                // The texture is stretched to the segment length, sqrt(iw² + ih²),
                                // and one pixel high.
                                GUI.DrawTexture(new Rect(infox, infoy, (float)System.Math.Sqrt(iw * iw + ih * ih),  1), lineTexture_);
                                GUI.color = colorBackup;
                                // 描画を回転してしまったので、本来の描画へと戻してあげる.
                                GUI.matrix = Matrix4x4.identity; 
                            }else if (shapeInfo.shapeType == ShapeInfo.SHAPE_TYPE_POLYGON) {
                                // 図形描画
                                material_.SetPass(0);
                                GL.PushMatrix();
                                // Set transformation matrix for drawing to
                                // match our transform
                                GL.LoadPixelMatrix();
                                GL.Viewport (new Rect(0, 0, Screen.width, Screen.height));
                                // Draw stuff
                                GL.Begin(GL.QUADS);

                                GL.Color (shapeInfo.color);

                                // 可変長配列の長さ
                                // Copies, so the caller's points and the queued entry stay as
                                // they were for the next Repaint.
                                float[] xPoints = (float[])shapeInfo.xPoints.Clone();
                                float[] yPoints = (float[])shapeInfo.yPoints.Clone();

                                for (int i = 0; i < xPoints.Length; i++) {
                                    // Each x is shifted by the clip origin and then scaled: x 150
                                    // with clip x 100 at scale 200 gives 100.
                                    xPoints[i] = xPoints[i] - clipRect_[0];
                                    xPoints[i] = xPoints[i] * infoScale / 100.0f;
                                }
                                for (int i = 0; i < yPoints.Length; i++) {
                                    yPoints[i] = yPoints[i] - clipRect_[1];
                                    // Flips y into GL's bottom-up space like the rectangle case.
                                    // fillPolygon stores h as 0, so that term drops out for
                                    // polygons.
                                    yPoints[i] = Screen.height - yPoints[i] * infoScale / 100.0f - shapeInfo.h * infoScale / 100.0f; // infoyを反転
                                    yPoints[i] -= 0.5f;
                                }

                                GL.Vertex3(xPoints[0], yPoints[0], 0.0f);
                                GL.Vertex3(xPoints[1], yPoints[1], 0.0f);
                                GL.Vertex3(xPoints[2], yPoints[2], 0.0f);
                                GL.Vertex3(xPoints[3], yPoints[3], 0.0f);

                                GL.End();
                                GL.PopMatrix();
                            }
                        //------------------------------------------------------
                        // クリッピングの描画
                        //------------------------------------------------------
                        }
                        else if (info.type == DrawingInfo.TYPE_CLIP)
                        {
                            ClipInfo clipInfo = info as ClipInfo;
                            // Replay overwrites clipRect_, so after a pass it holds the last
                            // clip's values, and getRenderRect returns those. The origin is
                            // already part of x and y; width and height are unscaled.
                            clipRect_[0] = (int)clipInfo.x;
                            clipRect_[1] = (int)clipInfo.y;
                            clipRect_[2] = clipInfo.w;
                            clipRect_[3] = clipInfo.h;
                            // Later records are clipped with the scale captured when this clip was
                            // queued, not with their own scale.
                            scale = clipInfo.scale;
                        }
                        //------------------------------------------------------
                        // 回転の描画
                        //------------------------------------------------------
                        else if (info.type == DrawingInfo.TYPE_FLIP)
                        {
                            FlipInfo flipInfo = info as FlipInfo;
                            // Only image records read flipmode_; strings and shapes are drawn
                            // unflipped whatever it holds.
                            flipmode_ = flipInfo.flipMode;
                        }
                        // Closes the group opened for this record, whatever its type.
                        GUI.EndGroup();
                    }
                }
            }
            catch (Exception e)
            {
                // Logs and swallows the exception; the next OnGUI call starts the queue from the
                // beginning again.
                Log.println(e);
            }
        }

        /**
         * 2点間に直線を描きます.
         * @param pointA 直線の始点（X,Y座標
         * @param pointB 直線の終点（X,Y座標
         * @param color 描きたい色
         * @param width 幅
         */
        static float angle_ = 0.0f;
        /// <summary>
        /// Created on the first DrawLine call and shared by all later calls.
        /// </summary>
        static Texture2D shapeTexture_ = null;
        /// <summary>
        /// Draws immediately through GUI calls instead of queuing, so it only works while Unity is
        /// running OnGUI. It restores the matrix and colour it changed.
        /// </summary>
        public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width)
        {
            // 位置を強制的に変更
            pointA.x = (int)pointA.x;
            pointA.y = (int)pointA.y;
            pointB.x = (int)pointB.x;
            pointB.y = (int)pointB.y;

            // A Unity object converts to false when null or destroyed, so a destroyed texture is
            // also recreated.
            if (!shapeTexture_) {
                // A texture for drawing the line with
                shapeTexture_ = new Texture2D(1, 1);
            }

            Color colorBackup = GUI.color;
            GUI.color = color;

            Matrix4x4 matrixBackup = GUI.matrix;
            // Atan2 of the deltas in degrees; from (0, 0) to (10, 10) gives 45, rotating the
            // texture about pointA.
            float angle = Mathf.Atan2(pointB.y - pointA.y, pointB.x - pointA.x) * 180 / Mathf.PI; 
            float length = (pointA - pointB).magnitude;
            GUIUtility.RotateAroundPivot(angle, pointA);
            // The texture's width is the segment length and its height is the line thickness,
            // before the rotation is applied.
            GUI.DrawTexture(new Rect(pointA.x, pointA.y, length, width), shapeTexture_);
            // Puts back the saved matrix instead of identity, so any transform the caller set
            // stays in force.
            GUI.matrix = matrixBackup;

            GUI.color = colorBackup;
        }


        /**
         * clearDrawingInfoList.
         */
        public void clearDrawingInfoList()
        {
            // Returns quietly if called before Start has created the list.
            if(drawingInfoList_ == null) return;
            drawingInfoList_.Clear();
        }

        /**
         * getColorOfName.
         * @param name 
         * @return 
         */
        public static int getColorOfName(int name)
        {
            // Returns its argument unchanged; the colour constants are already packed ARGB values.
            return name;
        }

        /**
         * <p></p>.
         * @param v 
         * @param x 
         * @param y 
         * @param anchor 
         */
        public void drawString(long v, float x, float y, int anchor)
        {
            // The number is converted to text and drawn with no TextFormat.
            drawString(null, v.ToString(), x, y, anchor);
        }

        /**
         * <p></p>.
         * @param str 
         * @param x 
         * @param y 
         * @param anchor 
         */
        public void drawString(String str, float x, float y, int anchor)
        {
            drawString(null, str, x, y, anchor);
        }

        /**
         * <p></p>.
         * @param str 
         * @param x 
         * @param y 
         */
        public void drawString(String str, float x, float y)
        {
            // Without an anchor, text is placed by its top-left corner.
            drawString(null, str, x, y, ANCHOR_LEFT | ANCHOR_TOP);
        }

        /**
         * <p></p>.
         * @param lf 
         * @param str 
         * @param x 
         * @param y 
         */
        public void drawString(TextFormat lf, String str, float x, float y)
        {
            drawString(lf, str, x, y, ANCHOR_LEFT | ANCHOR_TOP);
        }

        /**
         * <p></p>.
         * @param lf 
         * @param str 
         * @param x 
         * @param y 
         * @param anchor 
         */
        public void drawString(TextFormat lf, String str, float x, float y, int anchor)
        {
            // -1 means font_ was not resized and need not be restored.
            int fontSizeBak = -1;
            // TextFormat adjustments (font size, position and anchor) apply only when
            // Language.japanese() is false; otherwise the arguments are used as given.
            if (!Language.japanese())
            {
                if (lf != null)
                {
                    // -1 from getFont means no size override; a size equal to the current one is
                    // also skipped.
                    if (lf.getFont() != -1 && lf.getFont() != font_.getSize())
                    {
                        fontSizeBak = font_.getSize();
                        font_.setSize(lf.getFont());
                    }
                    x = lf.getX(x);
                    y = lf.getY(y);
                    anchor = lf.getAnchor(anchor);
                }
            }

            // Translated first, so the anchor offsets below measure the text that is actually
            // drawn.
            str = Language.translateText(str);
            // Centre wins over right when both bits are set, and left needs no shift: text 80 wide
            // centred at x 200 starts at 160.
            if ((anchor & ANCHOR_CENTER) != 0)
            {
                x -= font_.stringWidthF(str) / 2f;
            }
            else if ((anchor & ANCHOR_RIGHT) != 0)
            {
                x -= font_.stringWidthF(str);
            }

            // Middle wins over bottom: with font height 20, bottom-anchored y 100 becomes 80.
            if ((anchor & ANCHOR_MIDDLE) != 0)
            {
                y -= font_.getHeight() / 2f;
            }
            else if ((anchor & ANCHOR_BOTTOM) != 0)
            {
                y -= font_.getHeight();
            }

            // The origin is added after anchoring. The record copies the colour and font, so
            // restoring the font size below leaves it unchanged.
            drawingInfoList_.Add(new StringInfo(str, x + originX_, y + originY_, color_, font_, scale_));

            if (fontSizeBak != -1)
            {
                // Puts back the size changed for the TextFormat override, so it doesn't leak into
                // later calls.
                font_.setSize(fontSizeBak);
            }
        }

        /**
         * <p></p>.
         * @param str 
         * @param x 
         * @param y 
         * @param color 
         */
        public void drawStringBold(String str, float x, float y, int color)
        {
            // Bold text with no TextFormat is placed by its top-left corner.
            drawStringBold(null, str, x, y, color, ANCHOR_TOP | ANCHOR_LEFT);
        }

        /**
         * <p></p>.
         * @param lf 
         * @param str 
         * @param x 
         * @param y 
         * @param color 
         */
        public void drawStringBold(TextFormat lf, String str, float x, float y, int color)
        {
            drawStringBold(lf, str, x, y, color, ANCHOR_TOP | ANCHOR_LEFT);
        }

        /**
         * <p></p>.
         * @param str 
         * @param x 
         * @param y 
         * @param color 
         * @param anchor 
         */
        public void drawStringBold(String str, float x, float y, int color, int anchor)
        {
            drawStringBold(null, str, x, y, color, anchor);
        }

        //----------------------------------------------------------------------
        // 太字表示にしたい場合に使用
        //----------------------------------------------------------------------
        public void drawStringBold(TextFormat lf, String str, float x, float y, int color, int anchor)
        {
            // Any font size override stays in force across all nine drawString calls below and is
            // restored at the end.
            int fontSizeBak = -1;
            if (!Language.japanese())
            {
                if (lf != null)
                {
                    if (lf.getFont() != -1 && lf.getFont() != font_.getSize())
                    {
                        fontSizeBak = font_.getSize();
                        font_.setSize(lf.getFont());
                    }
                    // Adding 0.01 before truncating lets values just under a whole number round
                    // up: 12.995 becomes 13.005, then 13.
                    x = (int)(lf.getX(x) + 0.01f);
                    y = (int)(lf.getY(y) + 0.01f);
                    anchor = lf.getAnchor(anchor);
                }
            }

            // The colour argument is the outline colour; the text itself is drawn last in the
            // colour that was current before the call.
            int bkColor = getColor();
            setColor(color);

            // 縁取りを描く。
            drawString(str, x - 1, y - 1, anchor);
            drawString(str, x, y - 1, anchor);
            drawString(str, x + 1, y - 1, anchor);
            drawString(str, x - 1, y, anchor);
            drawString(str, x + 1, y, anchor);
            drawString(str, x - 1, y + 1, anchor);
            drawString(str, x, y + 1, anchor);
            drawString(str, x + 1, y + 1, anchor);

            // 文字を描く。
            setColor(bkColor);
            drawString(str, x, y, anchor);

            // Undoes the TextFormat size override only after all nine copies have been queued.
            if (fontSizeBak != -1)
            {
                font_.setSize(fontSizeBak);
            }
        }

        /**
         * <p></p>.
         */
        public void popClip()
        {
            // There is no stack of clips; popping always returns to the full application area.
            clearClip();
        }

        /**
         * <p></p>.
         * @param x 
         * @param y 
         * @param w 
         * @param h 
         */
        public void setClip(int x, int y, int w, int h) {
            // Queues a full-screen clip and then this rectangle, so the new clip replaces any
            // earlier one instead of intersecting with it.
            clearClip();
            
            drawingInfoList_.Add(new ClipInfo(x + originX_, y + originY_, w, h, clipScale_));
            clipCount_ = 1;
        }

        /**
         * <p></p>.
         * @param x 
         * @param y 
         * @param w 
         * @param h 
         */
        public void clipRect(float x, float y, float w, float h) {
            // Like setClip but without the reset. At replay this rectangle still replaces the
            // previous clip rather than narrowing it.
            drawingInfoList_.Add(new ClipInfo((int)x + originX_, (int)y + originY_, (int)w, (int)h, clipScale_));
            clipCount_++;
        }

        /**
         * <p></p>.
         */
        public void clearClip() {
            bririlin.unity.ui.IApplication app = bririlin.unity.ui.IApplication.getCurrentApp();
            // Uses the application's current size rather than width_ and height_ captured in init.
            drawingInfoList_.Add(new ClipInfo(0, 0, app.getWidth(), app.getHeight(), clipScale_));
            clipCount_ = 0;
        }


        /**
         * <p></p>.
         * @param image 
         * @param x 
         * @param y 
         * @param width 
         * @param height 
         * @param sx 
         * @param sy 
         * @param swidth 
         * @param sheight 
         */
        private void drawImageUGUI(Image image, float dx, float dy, float width, float height, int sx, int sy, int swidth, int sheight)
        {
            // Adds a new RawImage object under the first Canvas found every time it is called;
            // nothing here removes it, and a scene with no Canvas fails at SetParent.
            Canvas canvas = UnityEngine.Object.FindObjectOfType(typeof(Canvas)) as Canvas;
            GameObject go = new GameObject("RawImage");
            go.transform.SetParent(canvas.transform);

            RawImage img = go.AddComponent<RawImage>();

            // 拡大縮小の適応
            img.rectTransform.sizeDelta
                = new Vector2((float)width * (float)scale_ / 100.0f, (float)height * (float)scale_ / 100.0f);

            // 座標の適応
            img.rectTransform.localPosition
                = new Vector3((float)dx * (float)scale_ / 100.0f, (float)dy * (float)scale_ / 100.0f, 0);

            // 拡大率を1にしておく
            img.rectTransform.localScale = new Vector3(1, 1, 1);

            // すべての重要設定を左下に配置しておく
            img.rectTransform.pivot = new Vector2(0, 0);
            // Pivot and both anchors at (0, 0) make the bottom-left corner the reference point for
            // size and position.
            img.rectTransform.anchorMax = new Vector2(0, 0);
            img.rectTransform.anchorMin = new Vector2(0, 0);

            // テクスチャ設定
            img.texture = (Texture)(image.getImage() as Texture2D);

            // sx, sy, swidth, sheight の座標に合うようにUVを微調整
            img.uvRect = new Rect((float)sx / (float)image.getWidth(),
                    (float)(image.getHeight() - sheight - sy) / (float)image.getHeight(),
                    (float)swidth / (float)image.getWidth(),
                    (float)sheight / (float)image.getHeight());
        }

        /**
         * <p></p>.
         * @param image 
         * @param x 
         * @param y 
         */
        public void drawImage(Image image, float x, float y) {
            // Draws the whole image at its own size.
            drawScaledImage(image, x, y, image.getWidth(), image.getHeight(), 0, 0, image.getWidth(), image.getHeight());
        }

        /**
         * <p></p>.
         * @param image 
         * @param x 
         * @param y 
         * @param sx 
         * @param sy 
         * @param w 
         * @param h 
         */
        public void drawImage(Image image, float x, float y, float sx, float sy, float w, float h) {
            // The source size is also used as the destination size, so nothing is stretched; float
            // source values are truncated.
            drawScaledImage(image, x, y, w, h, (int)sx, (int)sy, (int)w, (int)h);
        }

        /**
         * <p></p>.
         * @param image 
         * @param x 
         * @param y 
         * @param width 
         * @param height 
         * @param sx 
         * @param sy 
         * @param swidth 
         * @param sheight 
         */
        public void drawScaledImage(Image image, float dx, float dy, float width, float height, int sx, int sy, int swidth, int sheight)
        {
            // A null image draws nothing: it is not queued.
            if (Config.PRINT && image == null)
            {
                // A null image is only logged, and only when Config.PRINT is set.
                Log.println("[drawImage] image=null");
            }
            else if (image != null && image.getImage() == null)
            {
                // A missing underlying image fails here at queue time instead of during replay.
                // The tint is copied into a new Color, so later setImageColor calls don't change
                // queued images.
                throw new System.NullReferenceException("[drawImage] image.image_=null");
            }

            // 描画するべき内容を蓄えておく
            if (image != null) drawingInfoList_.Add(new ImageInfo(image, (int)dx + originX_, (int)dy + originY_, sx, sy, (int)width, (int)height, swidth, sheight, scale_, new Color(imageColor_.r, imageColor_.g, imageColor_.b, imageColor_.a)));
        }

        /**
         * <p></p>.
         * @param color 
         */
        public void setColor(int color)
        {
            // Unpacks ARGB bytes: 0x80FF0000 gives alpha about 0.502, red 1 and green and blue 0.
            // A value with no alpha byte, such as 0x00FF0000, has alpha 0 and draws nothing
            // visible.
            color_.a = ((float)(((color >> 24) & 0xff)) / 255f);
            color_.r = ((float)(((color >> 16) & 0xff)) / 255f);
            color_.g = ((float)(((color >> 8) & 0xff)) / 255f);
            color_.b = ((float)(((color >> 0) & 0xff)) / 255f);

        }

        /**
         * <p></p>.
         * @param r 
         * @param g 
         * @param b 
         */
        public void setColor(int r, int g, int b)
        {
            // Keeps the current alpha, truncated to a byte: alpha 0.5 becomes 127.
            setColor(r, g, b, (int)(color_.a * 255f));
        }

        /**
         * <p></p>.
         * @param r 
         * @param g 
         * @param b 
         * @param a 
         */
        public void setColor(int r, int g, int b, int a)
        {
            // Components are expected from 0 to 255; nothing clamps them.
            color_.a = ((float)(a)) / 255f;
            color_.r = ((float)(r)) / 255f;
            color_.g = ((float)(g)) / 255f;
            color_.b = ((float)(b)) / 255f;
        }

        /**
         * <p></p>.
         * @return 
         */
        public int getColor()
        {
            // Packs the components back into ARGB with truncation. Shift binds tighter than OR, so
            // each byte lands in place, and an alpha of 128 or more gives a negative int, like the
            // colour constants.
            return
                (int)(color_.a * 255f) << 24 |
                (int)(color_.r * 255f) << 16 |
                (int)(color_.g * 255f) << 8 |
                (int)(color_.b * 255f);
        }

        /**
         * <p></p>.
         * @param flipmode 
         */
        public void setFlipMode(int flipmode)
        {
            // Queued, so it affects only images replayed after it, and it lasts until another
            // FlipInfo.
            drawingInfoList_.Add(new FlipInfo(flipmode));
        }

        /**
         * <p></p>.
         * @param x 
         * @param y 
         * @param w 
         * @param h 
         */
        public void drawRect(int x, int y, int w, int h)
        {
            // Horizontal and vertical edges become fillRect calls through drawLine: drawRect(10,
            // 10, 5, 5) makes the top edge fillRect(10, 10, 6, 1).
            drawLine(x, y, x + w, y);
            drawLine(x + w, y, x + w, y + h);
            drawLine(x, y + h, x + w, y + h);
            drawLine(x, y, x, y + h);
        }

        /**
         * <p></p>.
         * @param x 
         * @param y 
         * @param width 
         * @param height 
         */
        public void drawRect2(float x, float y, float width, float height)
        {
            // Subtracting one makes the outline exactly width by height: width 10 gives edges at x
            // and x + 9, and each edge's extra pixel fills the span.
            drawRect((int)x, (int)y, (int)width - 1, (int)height - 1);
        }

        /**
         * <p></p>.
         * @param x 
         * @param y 
         * @param w 
         * @param h 
         */
        public void fillRect(float x, float y, float w, float h)
        {
            // Saves the tint, applies color_ to the one-pixel image, queues it and restores the
            // tint. The queued record has already copied the tint, so the restore leaves it
            // untouched.
            backupImageColor();
            setImageColor(color_);
            drawScaledImage(shapeImage_, x, y, w, h, 0, 0, 1, 1);
            setImageColor(bkImageColor_);
        }

        /// <summary>
        /// Writes to the single bkImageColor_ slot, so only one save can be pending at a time.
        /// </summary>
        private void backupImageColor()
        {
            bkImageColor_.r = imageColor_.r;
            bkImageColor_.g = imageColor_.g;
            bkImageColor_.b = imageColor_.b;
            bkImageColor_.a = imageColor_.a;
        }

        /**
         * <p></p>.
         * @param color 
         */
        public void setImageColor(Color color)
        {
            // Copies the components into imageColor_, so it never refers to the caller's value.
            imageColor_.r = color.r;
            imageColor_.g = color.g;
            imageColor_.b = color.b;
            imageColor_.a = color.a;
        }

        /**
         * <p></p>.
         * @param r 
         * @param g 
         * @param b 
         * @return 
         */
        public static int getColorOfRGB(int r, int g, int b)
        {
            // Alpha is always 255. Components are expected from 0 to 255; nothing masks them, so
            // larger values spill into higher bytes.
            return unchecked((int)(0xff000000)) | (r << 16) | (g << 8) | b;
        }

        /**
         * <p></p>.
         * @param r 
         * @param g 
         * @param b 
         * @param a 
         * @return 
         */
        public static int getColorOfRGB(int r, int g, int b, int a)
        {
            // A caller-supplied alpha of 128 or more makes the result negative, matching the form
            // of the constants.
            return (a << 24) | (r << 16) | (g << 8) | b;
        }

        /**
         * <p></p>.
         * @param x 
         * @param y 
         */
        public void setPixel(int x, int y)
        {
        }

        /**
         * <p></p>.
         * @param x1 
         * @param y1 
         * @param x2 
         * @param y2 
         */
        public void drawLine(int x1, int y1, int x2, int y2)
        {
            // Lines less than one unit wide or tall become filled rectangles. drawLine(10, 20, 30,
            // 20) gives iw 20 and ih 0, so it becomes fillRect(10, 20, 21, 1). Other lines are
            // queued as rotated textures, with the origin added here.
            float iox = (float) x1;
            float ioy = (float) y1;
            float iw = (float)x2 - (float)x1;
            float ih = (float)y2 - (float)y1;
            if(System.Math.Abs(iw) < 1.0f || System.Math.Abs(ih) < 1.0f) {
                fillRect(iox, ioy , iw + 1.0f, ih + 1.0f);
            }else{
                drawingInfoList_.Add(new ShapeInfo(ShapeInfo.SHAPE_TYPE_LINE,
                                                    (int) iox + originX_, (int) ioy + originY_,
                                                    (int) iw, (int) ih,color_, scale_));
            }
        }

        /**
         * <p></p>.
         * @param x 
         * @param y 
         * @param width 
         * @param height 
         * @param startAngle 
         * @param arcAngle 
         */
        public void drawArc(int x, int y, int width, int height, int startAngle, int arcAngle)
        {
        }

        /**
         * <p></p>.
         */
        public void Lock() {
        }

        /**
         * <p></p>.
         * @param forced 
         */
        public void unlock(bool forced) {
            // この処理はDirtyRectangle(一般に言うクレッピング)を用いる時に
            // 使用します。
            // 現状では使いません。
        }

        /**
         * <p></p>.
         */
        public void setRenderMode()
        {
            // Replace mode at full strength, which sets both colours to opaque white.
            setRenderMode(OP_REPL, 255, 0);
        }

        /**
         * <p></p>.
         * @param op 
         * @param srcRatio 
         */
        public void setRenderMode(int op, int srcRatio)
        {
            // In add mode the destination ratio defaults to the complement: source 100 gives
            // destination 155. Other modes pass 255.
            int dstRatio = 255;
            if (op == OP_ADD)
            {
                dstRatio = 255 - srcRatio;
            }
            setRenderMode(op, srcRatio, dstRatio);
        }

        /**
         * <p></p>.
         * @param op 
         * @param srcRatio 
         * @param dstRatio 
         */
        public void setRenderMode(int op, int srcRatio, int dstRatio)
        {
            // A sum of 256 in add mode is brought down to 255, so (OP_ADD, 200, 56) is stored as
            // 200 and 55.
            if (op == OP_ADD && srcRatio + dstRatio == 256)
            {
                dstRatio--;
            }
            renderOperator_ = op;
            renderSrcRatio_ = srcRatio;
            renderDstRatio_ = dstRatio;
            // Any call resets this count to zero.
            renderModeStackNum_ = 0;

            // In replace mode the source ratio becomes a grey level at full opacity: 128 gives RGB
            // of about 0.502. This overwrites color_ completely, so setColor has to come after
            // setRenderMode, as resetRender does. Other modes, including OP_SUB, only store the
            // values.
            if (op == OP_REPL)
            {
                // screenImage_ 用の色指定
                color_.r = (float)srcRatio / 255f;
                color_.g = (float)srcRatio / 255f;
                color_.b = (float)srcRatio / 255f;
                color_.a = 1.0f;
                // sceneImage_ 用の色指定
                imageColor_.r = (float)srcRatio / 255f;
                imageColor_.g = (float)srcRatio / 255f;
                imageColor_.b = (float)srcRatio / 255f;
                imageColor_.a = 1.0f;
            }else if (op == OP_ADD)
            {
                // screenImage_ 用の透明度指定
                color_.a = (float)srcRatio / 255f;
                // sceneImage_ 用の色指定
                imageColor_.a = (float)srcRatio / 255f;
            }
        }

        /**
         * <p></p>.
         * @param x 
         * @param y 
         */
        public void setOrigin(int x, int y)
        {
            // While disabled, the given values are dropped and the backup takes the current
            // origin, which is 0, 0 after setOriginEnabled(false), so turning the origin back on
            // then restores 0, 0.
            if (originEnabled_)
            {
                originX_ = x;
                originY_ = y;
            }
            bkOriginX_ = originX_;
            bkOriginY_ = originY_;
        }

        /**
         * <p></p>.
         * @param enabled 
         */
        public void setOriginEnabled(bool enabled)
        {
            // Turning on restores the saved origin; turning off saves the current origin and
            // zeroes the live one, so coordinates are queued unshifted.
            originEnabled_ = enabled;
            if (enabled)
            {
                originX_ = bkOriginX_;
                originY_ = bkOriginY_;
            }
            else
            {
                bkOriginX_ = originX_;
                bkOriginY_ = originY_;
                originX_ = 0;
                originY_ = 0;
            }
        }

        /**
         * <p></p>.
         * @param xPoints 
         * @param yPoints 
         * @param nPoints 
         */
        public void fillPolygon(float[] xPoints, float[] yPoints, int nPoints)
        {
            // ポリゴンの情報の穴
            drawingInfoList_.Add(new ShapeInfo(ShapeInfo.SHAPE_TYPE_POLYGON,0.0f,0.0f,0,0,color_, scale_,xPoints, yPoints));
        }

        /**
         * clearRect.
         * @param x 
         * @param y 
         * @param w 
         * @param h 
         */
        public void clearRect(int x, int y, int w, int h)
        {
            // Leaves color_ set to white for any later drawing calls.
            setColor(WHITE);
            fillRect(x, y, w, h);
        }


        /**
         * <p></p>.
         * @param scaleRatio 
         */
        public void scale(int scaleRatio)
        {
            // Changes the clip scale along with the drawing scale.
            scale(scaleRatio, true);
        }

        /**
         * <p></p>.
         * @param scaleRatio 
         * @param clipScaling 
         */
        public void scale(int scaleRatio, bool clipScaling)
        {
            // Only records queued after this call see the new value; queued records keep theirs.
            scale_ = scaleRatio;
            if (clipScaling)
            {
                clipScale_ = scaleRatio;
            }
        }

        /**
         * <p></p>.
         * @return 
         */
        public int getScale()
        {
            return scale_;
        }

        /**
         * <p></p>.
         * @param scaleRatio 
         */
        public void setClipScale(int scaleRatio)
        {
            clipScale_ = scaleRatio;
        }

        /**
         * <p></p>.
         * @return 
         */
        public int getClipScale()
        {
            return clipScale_;
        }

        //-----------------------------------------------------------------
        // drawingInfoList_section
        //-----------------------------------------------------------------

        private class DrawingInfo
        {
            /// <summary>
            /// Type codes read by OnGUI to choose how each record is drawn.
            /// </summary>
            public static readonly int TYPE_STRING = 0;
            public static readonly int TYPE_IMAGE = 1;
            public static readonly int TYPE_SHAPE = 2;
            public static readonly int TYPE_CLIP = 3;
            public static readonly int TYPE_FLIP = 4;

            public int type;
            /// <summary>
            /// Position in unscaled units, with the origin already added at queue time.
            /// </summary>
            public float x;
            public float y;
            /// <summary>
            /// Scale percentage captured when the record was queued.
            /// </summary>
            public int scale;

            public DrawingInfo(int type, float x, float y, int scale)
            {
                this.type = type;
                this.x = x;
                this.y = y;
                this.scale = scale;
            }
        }

        /// <summary>
        /// Queued text, with its anchor offsets already applied to x and y.
        /// </summary>
        private class StringInfo : DrawingInfo
        {
            public string str;
            public Color color;
            public Font font;

            public StringInfo(string str, float x, float y, Color color, Font font, int scale)
                : base(DrawingInfo.TYPE_STRING, x, y, scale)
            {
                this.str = str;
                // Copies the colour and the font so later changes to color_ or font_ don't reach
                // this record.
                this.color = new Color(color.r, color.g, color.b, color.a);
                this.font = new Font(font);
            }
        }

        /// <summary>
        /// Queued image region: w and h are the destination size, and sx, sy, sw and sh pick the
        /// source rectangle in pixels measured from the top.
        /// </summary>
        private class ImageInfo : DrawingInfo
        {
            /// <summary>
            /// Held by reference, so changes to the image object before replay show up when it is
            /// drawn.
            /// </summary>
            public Image image;
            public int sx;
            public int sy;
            public int w;
            public int h;
            public int sw;
            public int sh;
            public Color color;

            public ImageInfo(Image image, float x, float y, int sx, int sy, int w, int h, int sw, int sh, int scale, Color color)
                : base(DrawingInfo.TYPE_IMAGE, x, y, scale)
            {
                this.image = image;
                this.sx = sx;
                this.sy = sy;
                this.w = w;
                this.h = h;
                this.sw = sw;
                this.sh = sh;
                this.color = color;
            }
        }

        /// <summary>
        /// Queued line, rectangle or polygon; for lines, w and h are signed deltas from the start
        /// point.
        /// </summary>
        private class ShapeInfo : DrawingInfo
        {
            public static readonly int SHAPE_TYPE_FILL_RECT = 0;
            public static readonly int SHAPE_TYPE_LINE = 1;

            // ポリゴン用
            public static readonly int SHAPE_TYPE_POLYGON = 2;

            public int shapeType;
            public int w;
            public int h;
            public Color color;

            //ポリゴン用
            public float[] xPoints;
            /// <summary>
            /// Held by reference from the caller. Replay clones them before transforming, but a
            /// caller changing the arrays after queuing still changes the polygon that is drawn.
            /// </summary>
            public float[] yPoints;

            /// <summary>
            /// Chains with TYPE_SHAPE passed in the shapeType slot, then overwrites shapeType and
            /// the other fields with the real values. The point arrays stay null.
            /// </summary>
            public ShapeInfo(int shapeType, float x, float y, int w, int h, Color color, int scale)
                : this(DrawingInfo.TYPE_SHAPE, x, y, w, h, color, scale, null, null)
            {
                this.shapeType = shapeType;
                this.w = w;
                this.h = h;
                this.color = color;
            }

            public ShapeInfo(int shapeType, float x, float y, int w, int h, Color color, int scale, float[] xPoints, float[] yPoints)
                : base(DrawingInfo.TYPE_SHAPE, x, y, scale)
            {
                this.shapeType = shapeType;
                this.w = w;
                this.h = h;
                this.color = color;
                this.xPoints = xPoints;
                this.yPoints = yPoints;
            }
        }

        /// <summary>
        /// Clip rectangle in unscaled units; at replay it replaces clipRect_ and the clip scale.
        /// </summary>
        private class ClipInfo : DrawingInfo
        {
            public int w;
            public int h;

            public ClipInfo(float x, float y, int w, int h, int scale)
                : base(DrawingInfo.TYPE_CLIP, x, y, scale)
            {
                this.w = w;
                this.h = h;
            }

        }

        /// <summary>
        /// Carries no position, and its scale is fixed at 100, which becomes the replay scale if
        /// this is the first record in the list.
        /// </summary>
        private class FlipInfo : DrawingInfo
        {
            public int flipMode;

            public FlipInfo(int flipMode)
                : base(DrawingInfo.TYPE_FLIP, 0, 0, 100)
            {
                this.flipMode = flipMode;
            }
        }

        //-----------------------------------------------------------------
        // drawingInfoList_section
        //-----------------------------------------------------------------

        /**
         * <p></p>.
         * @param f 
         */
        public void setFont(Font f)
        {
            // Copies into font_ rather than storing f, then sizes it for the current drawing
            // scale.
            font_.copy(f);
            font_.adjustFontSize(getScale());
        }

        /**
         * <p></p>.
         * @return 
         */
        public Font getFont()
        {
            // Returns the shared backup object, not font_, so changes made through the returned
            // object don't affect drawing.
            backupFont_.copy(font_);
            return backupFont_;
        }

        /**
         * <p></p>.
         * @param x 
         * @param y 
         * @param w 
         * @param h 
         */
        public void setRenderRect(int x, int y, int w, int h)
        {
            // Clears first, then stores the rect in scaled units: x 10 at scale 200 becomes 20.
            // The clearClip call below queues a full-screen ClipInfo, and replay puts that into
            // clipRect_ when it reaches it.
            clearRenderRect();
            clipRect_[0] = x * scale_ / 100;
            clipRect_[1] = y * scale_ / 100;
            clipRect_[2] = w * scale_ / 100;
            clipRect_[3] = h * scale_ / 100;
            setOrigin(0, 0);
            clearClip();
        }

        /// <summary>
        /// Shared buffer returned by every getRenderRect call and overwritten by the next one.
        /// </summary>
        int[] getRenderRect_tmp = new int[4];

        /**
         * <p></p>.
         * @return 
         */
        public int[] getRenderRect()
        {
            // Copies clipRect_ as it stands, which after a replay holds the last clip record's
            // values.
            System.Array.Copy(clipRect_, 0, getRenderRect_tmp, 0, getRenderRect_tmp.Length);
            return getRenderRect_tmp;
        }

        /**
         * <p></p>.
         */
        public void clearRenderRect()
        {

            // Sets the full application area in unscaled units, zeroes the origin when enabled,
            // and queues a full-screen clip.
            clipRect_[0] = 0;
            clipRect_[1] = 0;
            clipRect_[2] = width_;
            clipRect_[3] = height_;
            setOrigin(0, 0);
            clearClip();
        }


    }
}
