/*
 * Turns touch gestures on the field map into camera moves, zoom changes, cell selection and
 * road-build drags. It also exposes a get/set bridge keyed by touch type, which routes values to
 * menu focus, settings and mini-menu state and otherwise falls through to the game form. scale_ is
 * a percentage zoom: visible game width and height are derived from it, and every screen-to-map
 * conversion divides by it. getScaleRange, getCellLocation and getCurCellLocation each return one
 * reused array, so a caller must copy the values before making another call. The rest handles
 * pickup vehicles, ending carry-over data and money formatting.
 */
namespace appli.resource {
    using System;
    using System.Collections.Generic;

    using mySystem.lib.geom;
    using mySystem.lib;
    using mySystem.ui;
    using mySystem.surface;

    using UnityEngine;
    using bririlin.unity.math;

    using ext.util;
    using appli.script;

    public partial class FieldMapManager {
        /// <summary>
        /// For each vehicle type, checks whether some human in the go-home parade state needs that
        /// type and no vehicle of that type outside return-home mode is in trains_. When both hold,
        /// it adds one new vehicle of that type facing top. A call therefore adds at most one car
        /// and one train.
        /// </summary>
        private void receiveVehicle() {
            bool flg_car = false;
            bool flg_train = false;
            for ( int i = 0 ; i < humans_.Count ; i++ ) {
                appli.obj.Human human = (appli.obj.Human)humans_[ i ];
                if ( human.scriptState_ == appli.obj.Human.SCR_GO_HOME_PARADE ) {
                    if ( human.vehicleType_ == appli.obj.Vehicle.TYPE_TRAIN ) flg_train = true;
                    if ( human.vehicleType_ == appli.obj.Vehicle.TYPE_CAR )   flg_car = true;
                }
            }
            // Vehicles already in return-home mode are not counted, so a pickup is still spawned
            // while every existing one of that type is heading home.
            int car_n = 0;
            int train_n = 0;
            for ( int i = 0 ; i < trains_.Count ; i++ ) {
                appli.obj.Vehicle vehicle = (appli.obj.Vehicle)trains_[ i ];
                if ( vehicle.returnHomeMode == false ) {
                    if ( vehicle.type == appli.obj.Vehicle.TYPE_CAR )   car_n++;
                    if ( vehicle.type == appli.obj.Vehicle.TYPE_TRAIN ) train_n++;
                }
            }
            if ( flg_car && car_n <= 0 ) {
                if ( AppData.DEBUG_PRINT ) Console.WriteLine( "迎え:車" );
                Vector2D pos = vehicleCreatePos( appli.obj.Vehicle.TYPE_CAR , AppData.ANGLE_TOP );
                trains_.Add( new appli.obj.Vehicle( appli.obj.Vehicle.TYPE_CAR, appli.obj.Vehicle.IMG_CAR_NORMAL_1, null, AppData.ANGLE_TOP, pos.x , pos.y  ) );
            }
            if ( flg_train && train_n <= 0 ) {
                if ( AppData.DEBUG_PRINT ) Console.WriteLine( "迎え:電車" );
                Vector2D pos = vehicleCreatePos( appli.obj.Vehicle.TYPE_TRAIN , AppData.ANGLE_TOP );
                trains_.Add( new appli.obj.Vehicle( appli.obj.Vehicle.TYPE_TRAIN, appli.obj.Vehicle.IMG_TRAIN_1, null, AppData.ANGLE_TOP, pos.x , pos.y  ) );
            }
        }

        /// <summary>
        /// The same getScaleRange_tmp array is refilled and returned on every call, so a caller
        /// holding an earlier result sees it overwritten.
        /// </summary>
        private int[] getScaleRange() {
            getScaleRange_tmp[ 0 ] = getScaleMin();
            getScaleRange_tmp[ 1 ] = getScaleMax();
            return getScaleRange_tmp;
        }

        /// <summary>
        /// Clamps the requested zoom and returns early if it is unchanged. Otherwise it records the
        /// visible size in game units before the change and shifts the camera by half of the size
        /// difference, which keeps the screen centre fixed. Example: 400 visible pixels going from
        /// scale 100 to 200 shrinks the width from 400 to 200 units, so camX_ moves by +100.
        /// </summary>
        private void setScale(int scale) {
            int[] minMax = getScaleRange();
            scale = AppData.clamp( scale , minMax[ 0 ] , minMax[ 1 ] );
            if ( scale == scale_ ) return;
            int w = getGameWidth();
            int h = getGameHeight();
            scale_ = scale;
            setCameraPosition( camX_ - ( getGameWidth() - w ) / 2 , camY_ - ( getGameHeight() - h ) / 2 );
        }

        private int getScaleMin() {
            // Views wider than 240 pixels get a minimum zoom of 75 percent; smaller views can zoom
            // out to 60.
            if ( view_.getGameWidth() > 240 ) return 75;
            return 60;
        }

        private int getScaleMax() {
            return 200;
        }

        /// <summary>
        /// Visible pixels times 100 over the zoom percent, truncated; e.g. 400 pixels at scale 125
        /// gives 320 game units.
        /// </summary>
        public int getGameWidth() {
            return ( view_.getGameWidth() - VIEW_X ) * 100 / scale_;
        }

        public int getGameHeight() {
            return ( view_.getGameHeight() - VIEW_Y ) * 100 / scale_;
        }

        public int getTouchValue(int type , int index) {
            // Clearing the low 16 bits means any type in the same upper-bit group is treated
            // alike; e.g. 131072 + 7 is handled as 131072.
            type = type & ( ~0xffff );
            switch ( type ) {
                case 131072:
                    if ( ap_.menuState == AppData.MENU_MAIN_SELECT ) {
                        // Indexes below 1000 address the main menu focus and indexes from 1000 up
                        // address the sub-menu, matching the offset used in setTouchValue.
                        if ( index < 1000 ) return ap_.menuMainFocus_;
                        return ap_.subMenuFocus_;
                    }
                    return select_;
                case 262144:
                    if ( ap_.menuState == AppData.MENU_INFO_FISHING_HISTORY ) return ap_.fishHistoryWorkFocus_;
                    if ( selectMapCommand_ != null && selectMapCommand_[ selectMapChipFocus_ ][ 0 ] == COMMAND_CHANGE_FISH ) {
                        if ( fishChangeExeNum_ == FISH_CHANGE_SELECT || fishChangeExeNum_ == FISH_CHANGE_INIT ) return fishChangeWorkFocus_;
                    }
                    return 0;
                case 65536:
                    return 0;
                case 851968:
                    // Reports 1 while the mini menu is shown and 0 while it is hidden;
                    // setTouchValue uses the inverse mapping.
                    return ( hideMiniMenu_ ) ? ( 0 ) : ( 1 );
                case 917504:
                    return miniMenuSelect_;
                default:
                    return ( (form.MyFormBase)ap_.frmGame_ ).getTouchValue( type , index );
            }
        }

        /// <summary>
        /// Mirrors getTouchValue, using the same upper-16-bit masking, and writes a touch-driven
        /// value into whichever state the type group owns. Unknown groups go to the game form.
        /// </summary>
        public void setTouchValue(int type, int value) {
            type = type & ( ~0xffff );
            switch ( type ) {
                case 131072:
                    if ( ap_.menuState == AppData.MENU_MAIN_SELECT ) {
                        if ( value < 1000 ) ap_.menuMainFocus_ = value;
                        else ap_.subMenuFocus_ = ( value - 1000 );
                    }
                    else {
                        select_ = value;
                    }
                    break;
                case 262144:
                    if ( ap_.menuState == AppData.MENU_INFO_FISHING_HISTORY ) ap_.fishHistoryWorkFocus_ = value;
                    else if ( selectMapCommand_ != null && selectMapCommand_[ selectMapChipFocus_ ][ 0 ] == COMMAND_CHANGE_FISH ) {
                        if ( fishChangeExeNum_ == FISH_CHANGE_SELECT || fishChangeExeNum_ == FISH_CHANGE_INIT ) fishChangeWorkFocus_ = value;
                    }
                    break;
                case 65536:
                    // Simulates a key press; value is a bit index, so 2 clicks mask 4.
                    gc_.keyClick( 1 << value );
                    break;
                case 458752:
                    ap_.systemSettingInfo_[ AppData.SYSTEM_GAME_SPEED ] = value;
                    break;
                case 524288:
                    ap_.systemSettingInfo_[ AppData.SYSTEM_BGM_VOLUME ] = value;
                    break;
                case 589824:
                    ap_.systemSettingInfo_[ AppData.SYSTEM_SE_VOLUME ] = value;
                    break;
                case 786432:
                    ap_.systemSettingInfo_[ AppData.SYSTEM_USE_VIB ] = value;
                    break;
                case 851968:
                    // Resetting miniMenuFrame_ restarts the frame count for the show or hide.
                    hideMiniMenu_ = ( value == 0 ) ? ( true ) : ( false );
                    miniMenuFrame_ = 0;
                    break;
                case 917504:
                    miniMenuSelect_ = value;
                    // The selection is copied into the menu focus and the exe list is rebuilt
                    // before openMenu and onSelectMenu run on that state.
                    apdat_.menuMainFocus_ = value;
                    ap_.menuExeList = ap_.createMenuExeList();
                    proExeNum_ = PRO_MENU_MODE;
                    apdat_.openMenu();
                    apdat_.onSelectMenu();
                    break;
                default:
                    ( (form.MyFormBase)ap_.frmGame_ ).setTouchValue( type , value );
                    break;
            }
        }

        /// <summary>
        /// Handles one touch event. Type 0 is press, 8 is move, 5 is tap, 1 is release and 12 is
        /// pinch. xi and yi are the touch point in map units (camera plus screen offset divided by
        /// zoom), and dx and dy are the drag delta in map units.
        /// </summary>
        public void onTouchCamera(int type , int v , TouchEvent e) {
            int xi = camX_ + e.x * 100 / scale_;
            int yi = camY_ + e.y * 100 / scale_;
            // Below 100 percent the hit point is raised by up to 14 units, scaled by how close the
            // zoom is to its minimum. Example: min 75 and scale 87 give p = 100 - 12*100/25 = 52,
            // so yi -= 7.
            if ( scale_ < 100 ) {
                int scaleMin = getScaleMin();
                int scaleDiff = 100 - scaleMin;
                int p = 100 - ( ( scale_ - scaleMin ) * 100 / scaleDiff );
                yi -= 14 * p / 100;
            }
            else if ( scale_ > 100 ) {
                int scaleMax = getScaleMax();
                int scaleDiff = scaleMax - 100;
                int p = 100 - ( ( scaleMax - scale_ ) * 100 / scaleDiff );
                yi += 10 * p / 100;
            }
            float dx = e.dx * 100 / scale_;
            float dy = e.dy * 100 / scale_;
            dragX_ = (int)dx;
            dragY_ = (int)dy;
            switch ( type ) {
                case 0:
                    // A press clears the drag history and fling speed and starts a camera drag by
                    // default.
                    touchCameraPoint_.Clear();
                    touchCameraSpeed_.Set( 0 , 0 , 0 );
                    touchDragCamera_ = true;
                    touchBuildDrag_ = false;
                    cursorInvisibleCount_ = 0;
                    buildDownX_ = e.x;
                    buildDownY_ = e.y;
                    isBuildTrack_ = false;
                    buildLock_ = true;
                    touchBuildDragFrame_ = 0;
                    if ( proExeNum_ == PRO_MAP_SELECT ) {
                        cursorX_ = xi;
                        cursorY_ = yi;
                        touchCursorRevision_ = true;
                    }
                    else if ( proExeNum_ == PRO_USE_CARD_MODE || proExeNum_ == PRO_WORK_SELECT || proExeNum_ == PRO_CREATE_TOUR ) {
                        touchBuildDrag_ = false;
                        // _x and _y are copied out at once, because getBuildRoadLastLocation
                        // reaches getCellLocation and overwrites the shared array loc points to.
                        int[] loc = getCellLocation( xi , yi );
                        int _x = loc[ 0 ];
                        int _y = loc[ 1 ];
                        loc = getBuildRoadLastLocation();
                        // A press on the last build cell, or inside its enlarged hit rectangle,
                        // becomes a build drag instead of a camera drag.
                        if ( ( _x == loc[ 0 ] && _y == loc[ 1 ] ) || checkTouchCell( loc[ 0 ] , loc[ 1 ] , xi , yi ) ) {
                            touchBuildDrag_ = true;
                            touchDragCamera_ = false;
                        }
                    }
                    break;
                case 8:
                    if ( buildLock_ ) {
                        // While the press lock holds, moves within 4 pixels of the press point on
                        // both axes are ignored so a tap does not start a drag. The first larger
                        // move releases the lock for the rest of the gesture.
                        if ( Math.Abs( buildDownX_ - e.x ) < 4 && Math.Abs( buildDownY_ - e.y ) < 4 ) {
                            break;
                        }
                    }
                    buildLock_ = false;
                    if ( touchDragCamera_ ) {
                        if ( touchCursorRevision_ ) {
                            setCursor( camX_ + getGameWidth() / 2 , camY_ + getGameHeight() / 2 );
                            touchCursorRevision_ = false;
                        }
                        // 625 is 25 squared, so a single move step longer than 25 map units sets
                        // touchSkip_.
                        if ( ( dx * dx + dy * dy ) > 625 ) touchSkip_ = true;
                        cursorInvisibleCount_ = 32;
                        if ( proExeNum_ == PRO_USE_CARD_MODE || proExeNum_ == PRO_WORK_SELECT || proExeNum_ == PRO_CREATE_TOUR ) {
                            // In card, work and tour modes a drag moves the cursor rather than the
                            // camera.
                            setCursor( cursorX_ - (int)dx , cursorY_ - (int)dy );
                        }
                        else {
                            setCameraPosition( camX_ - (int)dx , camY_ - (int)dy );
                        }
                    }
                    if ( touchBuildDrag_ ) {
                        cursorX_ = xi;
                        cursorY_ = yi;
                        touchCursorRevision_ = true;
                    }
                    if ( proExeNum_ == PRO_USE_CARD_MODE || proExeNum_ == PRO_WORK_SELECT || proExeNum_ == PRO_CREATE_TOUR ) {
                        cursorInvisibleCount_ = 0;
                    }
                    int[] point = null;
                    // Keeps at most 5 recent deltas with the newest at index 0; once full, the
                    // oldest array is reused rather than allocating a new one.
                    if ( touchCameraPoint_.Count < 5 ) {
                        point = new int[] { (int)dx , (int)dy };
                    }
                    else {
                        point = (int[])touchCameraPoint_[ touchCameraPoint_.Count - 1 ];
                        point[ 0 ] = (int)dx;
                        point[ 1 ] = (int)dy;
                        touchCameraPoint_.RemoveAt( touchCameraPoint_.Count - 1 );
                    }
                    touchCameraPoint_.Insert( 0 , point );
                    break;
                case 5:
                    // Acts only when no move was recorded since the press, so a drag never counts
                    // as a tap.
                    if ( touchCameraPoint_.Count == 0 ) {
                        if ( proExeNum_ == PRO_MAP_SELECT && focus_ == null ) {
                            int[] loc = getCellLocation( xi , yi );
                            // In map select with nothing focused, tapping the cell that was tapped
                            // last time sends the select key.
                            if ( loc[ 0 ] == oldLoc_[ 0 ] && loc[ 1 ] == oldLoc_[ 1 ] ) {
                                canvas_.keyClick( MyCanvas.KEY_SELECT );
                            }
                        }
                        if ( touchBuildDrag_ ) {
                            canvas_.keyClick( MyCanvas.KEY_SELECT );
                            if ( proExeNum_ == PRO_USE_CARD_MODE || proExeNum_ == PRO_WORK_SELECT || proExeNum_ == PRO_CREATE_TOUR ) {
                                int[] loc = getCurCellLocation();
                            }
                        }
                        else if ( proExeNum_ == PRO_MAP_SELECT || proExeNum_ == PRO_USE_CARD_MODE || proExeNum_ == PRO_WORK_SELECT || proExeNum_ == PRO_CREATE_TOUR ) {
                            int[] loc = getCellLocation( xi , yi );
                            // Taps outside the map grid stop here without updating oldLoc_.
                            if ( !checkLot( loc[ 0 ] , loc[ 1 ] ) == true ) {
                                break;
                            }
                            bool ok = true;
                            if ( proExeNum_ == PRO_MAP_SELECT ) {
                                // In map select the first tap on a cell only remembers it; a
                                // second tap on the same cell is needed before startCatch2 runs.
                                if ( loc[ 0 ] != oldLoc_[ 0 ] || loc[ 1 ] != oldLoc_[ 1 ] ) {
                                    ok = false;
                                }
                            }
                            if ( ok ) {
                                // The cursor is recentred on the view before the catch starts, so
                                // catchStartCursorX_ and catchStartCursorY_ record the centre.
                                cursorX_ = camX_ + getGameWidth() / 2;
                                cursorY_ = camY_ + getGameHeight() / 2;
                                startCatch2( mapData[ loc[ 1 ] ][ loc[ 0 ] ] );
                            }
                            oldLoc_[ 0 ] = loc[ 0 ];
                            oldLoc_[ 1 ] = loc[ 1 ];
                        }
                    }
                    break;
                case 1:
                    if ( touchCameraPoint_.Count > 0 && touchDragCamera_ ) {
                        int[] point_last = (int[])touchCameraPoint_[ 0 ];
                        // Fling speed is the difference between this event's delta and the newest
                        // stored one, placed in the x and z components.
                        touchCameraSpeed_.Set( (int)dx - point_last[ 0 ] , 0 , (int)dy - point_last[ 1 ] );
                        touchCameraDecimal_.Set( 0 , 0 , 0 );
                    }
                    touchDragCamera_ = false;
                    break;
                case 12:
                    touchBuildDrag_ = false;
                    // The pinch total may exceed the max by PINCH_SACLE_PADDING; subtracting it
                    // above 100 without going below 100 creates a dead zone. Example: with padding
                    // 20, totals 100 to 120 all map to scale 100.
                    pinchScaleValue_ = AppData.clamp( pinchScaleValue_ + e.pinch , getScaleMin() , getScaleMax() + PINCH_SACLE_PADDING );
                    int scalevalue = pinchScaleValue_;
                    if ( scalevalue > 100 ) scalevalue = AppData.clampMin( scalevalue - PINCH_SACLE_PADDING , 100 );
                    setScale( scalevalue );
                    touchDragCamera_ = false;
                    break;
            }
        }

        /// <summary>
        /// Copies the cursor cell into its own array, so it survives later getCellLocation calls.
        /// </summary>
        private int[] getCurCellLocation() {
            int[] loc = getCellLocation( cursorX_ , cursorY_ );
            getCurCellLocation_tmp[ 0 ] = loc[ 0 ];
            getCurCellLocation_tmp[ 1 ] = loc[ 1 ];
            return getCurCellLocation_tmp;
        }

        /// <summary>
        /// Resolves a map point to a cell, then probes each in-grid neighbour offset in CHECK. For
        /// each one it re-resolves with y shifted by that neighbour's height, and the first shift
        /// that lands on a different cell wins. If none does, the base cell is kept. mapData is
        /// indexed [y][x].
        /// </summary>
        private int[] getCellLocation(int x , int y) {
            int[] res = apdat_.getCellLocation( x , y );
            int xi = res[ 0 ];
            int yi = res[ 1 ];
            for ( int i = 0 ; i < CHECK.Length ; i++ ) {
                int _xi = xi + CHECK[ i ][ 0 ];
                int _yi = yi + CHECK[ i ][ 1 ];
                if ( !checkLot( _xi , _yi ) ) continue;
                res = apdat_.getCellLocation( x , y + mapData[ _yi ][ _xi ].getHeight() );
                if ( res[ 0 ] != xi || res[ 1 ] != yi ) {
                    xi = res[ 0 ];
                    yi = res[ 1 ];
                    break;
                }
            }
            getCellLocation_tmp[ 0 ] = xi;
            getCellLocation_tmp[ 1 ] = yi;
            return getCellLocation_tmp;
        }

        public List<object> getBuildRoadList() {
            int[] pos = getCurCellLocation();
            List<object> points = new List<object>();
            return points;
        }

        public int[] getBuildRoadLastLocation() {
            // Returns the last entry of the build list, or the cursor cell when the list is empty.
            int[] pos;
            List<object> points = getBuildRoadList();
            if ( points.Count == 0 ) {
                pos = getCurCellLocation();
            }
            else {
                pos = (int[])points[ points.Count - 1 ];
            }
            return pos;
        }

        /// <summary>
        /// Hit-tests a touch against a cell in top-view space. The rectangle starts at the cell's
        /// isometric position shifted right by STEP_X, spans two STEP_Y rows and is padded
        /// vertically by fh = 2000/scale_ (20 units at 100 percent, 10 at 200) on each side.
        /// </summary>
        private bool checkTouchCell(int xi , int yi , int tx , int ty) {
            int[] topView = apdat_.transormTopView( tx , ty );
            tx = topView[ 0 ];
            ty = topView[ 1 ];
            int[] pos;
            int fh = 2000 / scale_;
            int x , y , width , height;
            {
                int[] p1 , p2;
                pos = apdat_.getIsometric( xi , yi );
                pos[ 0 ] += MapChip2.STEP_X;
                p1 = apdat_.transormTopView( pos[ 0 ] , pos[ 1 ] - fh );
                x = p1[ 0 ];
                y = p1[ 1 ];
                p2 = apdat_.transormTopView( pos[ 0 ] , pos[ 1 ] + MapChip2.STEP_Y * 2 + fh );
                width = p2[ 0 ] - x;
                height = p2[ 1 ] - y;
            }
            return BririlinMath.checkHitPointRect( tx , ty , x , y , width , height );
        }

        /// <summary>
        /// Clears any focused or caught human and begins tracking the given chip, with the frame
        /// counter reset and the start cursor saved.
        /// </summary>
        public void startCatch2(MapChip2 mc) {
            focus_ = null;
            catchHuman_ = null;
            catchMapChip_ = mc;
            catchFrame_ = 0;
            catchStartCursorX_ = cursorX_;
            catchStartCursorY_ = cursorY_;
            trackingFocus_ = false;
            isBuildTrack_ = true;
        }

        public bool checkLot(int xi , int yi) {
            if ( yi < 0 || yi > mapData.Length - 1 ) return false;
            // The column bound comes from row 0, so the check assumes every row has the same
            // length.
            if ( xi < 0 || xi > mapData[ 0 ].Length - 1 ) return false;
            return true;
        }

        /// <summary>
        /// Stores the player's ending card list and keeps in PLAY_POINT_TITLE_ALL_OK the lowest day
        /// count reached, treating 0 as unset. It then writes half of each stock maximum as
        /// "food,work,card,money" (e.g. 40, 20, 10 and 1000 become "20,10,5,500") and sets the
        /// ending flag. All of these writes happen before saveSettingData persists them.
        /// </summary>
        public void takeOver() {
            string takeOver = ap_.player.getEndingCardList();
            ap_.systemSettingString_[ AppData.SYSTEMSTR_ED_CARDS ] = takeOver;
            if ( ap_.playPoint[ AppData.PLAY_POINT_TITLE_ALL_OK ] == 0 || ap_.player.stateList[ appli.obj.Player.STATE_DAY ] < ap_.playPoint[ AppData.PLAY_POINT_TITLE_ALL_OK ] ) {
                ap_.playPoint[ AppData.PLAY_POINT_TITLE_ALL_OK ] = ap_.player.stateList[ appli.obj.Player.STATE_DAY ];
            }
            string takeOver2 = string.Empty;
            takeOver2 += ( apdat_.save_.ints[ AppData.SAVEI_FOOD_STOCK_MAX ] / 2 ) + "," + ( apdat_.save_.ints[ AppData.SAVEI_WORK_STOCK_MAX ] / 2 ) + "," + ( apdat_.save_.ints[ AppData.SAVEI_CARD_STOCK_MAX ] / 2 ) + "," + ( apdat_.save_.lngs[ AppData.SAVEL_MONEY_STOCK_MAX ] / 2 );
            ap_.systemSettingString_[ AppData.SYSTEMSTR_ED_STOCK_MAX ] = takeOver2;
            ap_.systemSettingInfo_[ AppData.SYSTEM_ENDING_ALREADY ] = 1;
            ap_.saveSettingData();
        }

        public static string YEN(long value) {
            // Delegates to the form's formatter with a fixed label and the flag set to true.
            return form.MyFormBase.YEN( "金" , value , true );
        }

        public static string currency(long value) {
            // When Lib.jp() is false the value is divided by 100 first (truncating), so 123456 is
            // formatted as 1234.
            return AppData.commaSeparate( Lib.jp() ? ( value ) : ( value / 100 ) );
        }
    }
}
