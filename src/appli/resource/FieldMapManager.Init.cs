/*
 * Prepares the field map for a session and runs the slide-in mini menu. init resets zoom and lot
 * bounds, loads the map, re-initialises each chip, then sets up the camera and cursor, clears the
 * people lists, resets intimacy and map parameters, and derives traffic timers and the calendar
 * from the player's day count. initCamera limits the camera to the map bounding box and centres it
 * on the first info-office chip found in row-major order. updateMiniMenu advances an eased slide
 * each frame, and drawMiniMenu draws the toggle and items with their touch regions.
 */
namespace appli.resource {

using appli.obj;
using appli.surface;
using form;
using mySystem;
using System;
using System.Collections.Generic;
using mySystem.graph;
using mySystem.lib;
using mySystem.lib.geom;
using mySystem.surface;
using mySystem.ui;
using bririlin.unity.form;
using appli.script;

public partial class FieldMapManager
{
///-----------------------------------------------------------------------------
    public void init(String[] map,String[] unlock)
    {
        scale_ = 100;
        // Pinch scale starts at 100 plus half of PINCH_SACLE_PADDING.
        pinchScaleValue_ = 100 + (PINCH_SACLE_PADDING / 2);
        lotLeft_ = 1;
        lotTop_ = 1;
        lotRight_ = 9;
        lotBottom_ = 9;

        //マップ
        loadMap(map,unlock);
        for (int i = 0; i < mapData.Length; i++)
        {
            for (int j = 0; j < mapData[i].Length; j++)
            {
                // loadMap fills mapData first; each chip is then re-initialised with its own
                // chipType.
                mapData[i][j].init(mapData[i][j].chipType);
            }
        }

        ZSrotListClear();
        updateViewRange();

        //カメラ
        initCamera();
    //カーソル
        setCursor(cursorX_,cursorY_);
        resetCursor();


    //職人
        trains_ = new List<object>();
    //特殊な人
        humans_ = new List<object>();

        //親密度
        for (int i = 0; i < funList_.Length; i++)
        {
            // Every intimacy pair is zeroed, then only HUMAN_TYPE_NEAR gets 20 in both entries.
            funList_[i][0] = 0;
            funList_[i][1] = 0;
        }
        funList_[HUMAN_TYPE_NEAR][0] = 20;
        funList_[HUMAN_TYPE_NEAR][1] = 20;

        //マップパラメーター
        for (int i = 0; i < mapData.Length; i++)
        {
            for (int j = 0; j < mapData[i].Length; j++)
            {
                // Each non-road chip adds MAX_PARAM to each of the three maxima, so the maxima
                // scale with the buildable area.
                if (mapData[i][j].defType != MapChip2.DEF_TYPE_ROAD)
                {
                    mapMaxParam_[PARAM_NATURE] += MAX_PARAM;
                    mapMaxParam_[PARAM_SIGHTSEEING] += MAX_PARAM;
                    mapMaxParam_[PARAM_POPULAR] += MAX_PARAM;
                }
            }
        }
        mapNowParam_[PARAM_NATURE] = 0;
        mapNowParam_[PARAM_SIGHTSEEING] = 0;
        mapNowParam_[PARAM_POPULAR] =0;

        //車、列車のカウント類
        carNowCount_ = 0;
        // Integer arithmetic: with TimeDayWidth 700 this gives 700/7=100, 100*25/3=833, and the
        // train interval is 833*300/100=2499.
        carNextCount_ = (TimeDayWidth / 7) * 25 / 3;
        trainNowCount_ = 0;
        trainNextCount_ = carNextCount_ * 300 / 100;

        // The day counter assumes 4 days per month and 48 per year; day 53 gives year 53/48+1=2,
        // month (13-12)+1=2, week 53%4+1=2.
        int day = ap_.player.stateList[Player.STATE_DAY];
        oldYear_ = (day/48) + 1;
        oldMonth_ = ((day/4) - ((day/48)*12)) + 1;
        oldWeek_ = (day%4) + 1;
        proExeNum_ = 0;

    }

public void initCamera()
{
    MyCanvas.deleteCameraMinMaxArea();
    colMapBBox();
    int minx = mapBBox.x;
    int y = mapBBox.y-MAP_VIEW_AREA_Y;
    // The right limit stops two chip widths short of the box edge, and the top limit extends
    // MAP_VIEW_AREA_Y above it.
    int maxx = (mapBBox.x+mapBBox.w)-(MapChip2.CHIP_SIZE_W*2);
    int maxy = mapBBox.y+mapBBox.h;
    MyCanvas.setCameraMinMaxArea(minx, y, maxx, maxy);

    //配置された事務所に移動
    bool found = false;
    for (int i = 0; i < mapData.Length && !found; i++ )
    {
        for (int j = 0; j < mapData[i].Length; j++)
        {
            if (mapData[i][j].defType == MapChip2.DEF_TYPE_INFO_OFFICE)
            {
                arrayPos_.setPos(j,i);
                // Isometric projection: x grows with column minus row and y with their sum, so
                // chip (row 1, col 3) maps to x=2*STEP_X, y=4*STEP_Y.
                int posX = j * MapChip2.STEP_X - i * MapChip2.STEP_X;
                int posY = i * MapChip2.STEP_Y + j * MapChip2.STEP_Y;

                // Positions are kept scaled by 4096, shifted one step on each axis from the chip
                // origin.
                curDrawPos_.setPos((posX + MapChip2.STEP_X) * 4096, (posY + MapChip2.STEP_Y) * 4096);

                panelCameraPos_.setPos((posX + MapChip2.STEP_X) * 4096, (posY + MapChip2.STEP_Y) * 4096);
                // Both cameras are centred on the same point so the panel and cursor views start
                // aligned.
                MyCanvas.centerCamera(panleCamera_, panelCameraPos_, MyCanvas.DISPLAY_AREA_WIDTH, MyCanvas.DISPLAY_AREA_HEIGHT, 100, 1);
                MyCanvas.centerCamera(curCamera_, panelCameraPos_, MyCanvas.DISPLAY_AREA_WIDTH, MyCanvas.DISPLAY_AREA_HEIGHT, 100, 1);
                setCursor(posX + MapChip2.STEP_X,posY + MapChip2.STEP_Y);
                found = true;
                break;
            }
        }
    }

    // Runs whether or not an office was found.
    cursorPro(CURSOR_TYPE_3,CURSOR_MODE_NORMAL);
}

//----------------------------------------
    //ミニメニューの状態を更新
    private void updateMiniMenu()
    {
        miniMenuList_ = apdat_.createMenuExeList();
        //アニメーションのフレームを進める
        miniMenuFrame_++;
        // Clamping holds the easing at its end value once the slide has finished.
        if (miniMenuFrame_ > MINI_MENU_FRAME_LENGTH)
        {
            miniMenuFrame_ = MINI_MENU_FRAME_LENGTH;
        }

        if (hideMiniMenu_)
        {
            // Hiding eases the offset from 0 to -MINI_MENU_W; when finished the list is dropped so
            // drawMiniMenu draws only the toggle button.
            miniMenuOffsetX_ = Graph.easing(0, -MINI_MENU_W, MINI_MENU_FRAME_LENGTH, miniMenuFrame_,80);
            if (miniMenuFrame_ >= MINI_MENU_FRAME_LENGTH)
            {
                //メニュー項目をクリアする
                miniMenuList_ = null;
            }
        }
        else
        {
            miniMenuOffsetX_ = Graph.easing(-MINI_MENU_W, 0, MINI_MENU_FRAME_LENGTH, miniMenuFrame_,80);
        }
    }

    private void drawMiniMenu(Graphics g)
    {
        global::form.FormManager fm = global::form.FormManager.getInstance();

        FormBase form = fm.getTopForm();

        bool visible = false;

        // The menu shows only while the game form is on top and the map-select state is active.
        if (form.getId() == AppData.FORMID_GAME && proExeNum_ == PRO_MAP_SELECT)
        {
            visible = true;
        }
        if (!visible)
        {
            return;
        }
        //表示位置
        int x = 0;
        int y = VIEW_Y + 180;

        //開閉ボタン描画
        g.setFlipMode(Graphics.FLIP_HORIZONTAL);
        // The toggle uses a different source rectangle for each state, drawn flipped horizontally;
        // the flip is reset right after.
        if (hideMiniMenu_)
        {
            gc_.drawImage(g, apdat_.getCommonImg(AppData.COMMON_IMG_MINI_MENU_00),
            x-1, y, -1, 0, 12, 43);
        }
        else
        {
            gc_.drawImage(g, apdat_.getCommonImg(AppData.COMMON_IMG_MINI_MENU_00),
                                x, y, 11, 0, 11, 43);
        }
        g.setFlipMode(Graphics.FLIP_NONE);
        // The touch code packs 13 in the high 16 bits and the hidden state (1 or 0) in the low
        // bits.
        GameView.addTouch(g, 4, x, y, 20, 43,
                (13 << 16) | (hideMiniMenu_ ? 1 : 0),TouchOption.create().margin(0,20,5,15));

        if (miniMenuList_ == null)
        {
            return;
        }

        //各メニュー描画
        for (int i = 0; i < miniMenuList_.Count; i++)
        {
            x = miniMenuOffsetX_;
            y = VIEW_Y+1;
            gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MAIN_MENU), x, y + i * 32, 70 - MINI_MENU_W, 0, MINI_MENU_W, 32);

            // The first value of the entry's first int array is the menu id, which selects the
            // icon row and the new-flag check.
            int id = ((int[][])miniMenuList_[i])[0][0];

            gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_ICON), x - 1, y + 7 + i * 32, 0, AppData.MENU_ICONS[id] * 20, 20, 20);
            if (apdat_.checkMenuNewFlag(id))
            {
                gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_NEW_ICON), x + 0, y + 21 + i * 32);
            }
            // Item touches pack 14 with the item index, e.g. index 2 gives (14<<16)|2 = 917506.
            GameView.addTouch(g, 4, x, y + i * 32, MINI_MENU_W+15, 32, (14 << 16) | i,
                TouchOption.create(TouchOption.FLAG_TOP_PRIORITY));
        }
    }


}
}
