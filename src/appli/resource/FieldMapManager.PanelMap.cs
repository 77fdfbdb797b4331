/*
 * Renders the scrolling panel map, spawns tour vehicles with randomly drawn passengers, and writes
 * and reads the map's whole state to and from a stream. drawPanelMap first refreshes the
 * off-screen layers and draws flat chips directly. It then feeds tall chips, vehicles, humans and
 * workers into a depth list that Zsort orders before drawing, and paints the day tint, icons,
 * balloons and connection overlays on top. mapData, trains_, connectInfo_, drawWorker_ and the
 * depth list are shared with other methods, and the per-frame lists are emptied at the end of each
 * draw. startingVehicleCheck reads mapData and the tour lists to pick a vehicle to append to
 * trains_, and load reads values back positionally in exactly the order save wrote them.
 */
using System;
using System.Collections.Generic;
using appli.obj;
using appli.objectBase;
using appli.script;
using appli.surface;
using mySystem.io;
using mySystem.lib.geom;
using mySystem.surface;
using mySystem.ui;
using mySystem.util;

namespace appli.resource
{
    public partial class FieldMapManager
    {
        /// <summary>
        /// Draws one frame of the map view in a fixed layer order, each layer painting over the
        /// ones before it: flat chips, depth-sorted objects, wandering workers, the day tint,
        /// harvest icons, connection overlays, chip balloons, move icons, and finally the first
        /// balloon's bottom window outside the camera. Object positions are kept multiplied by
        /// 4096, so they are divided by 4096 to get pixels, and the camera position is multiplied
        /// by it.
        /// </summary>
        private void drawPanelMap(Graphics g, bool flash)
        {
            // The map height is what remains of the game height after the soft-key area, the map's
            // top offset and two fixed margins of 15 and 18 pixels; fillTimeZoneColor subtracts
            // the same margins.
            MAP_VIEW_AREA_H = view_.getGameHeight() - view_.getSideSoftHeight() - MAP_VIEW_AREA_Y - 15 - 18;

            // Forcing flash makes updateOffscreenMap redraw its background layer on every frame,
            // whatever the caller passed.
            flash = true;
            this.updataOffScreen(g, flash);

            // The camera is switched off while the clip rectangle is set, so the rectangle is in
            // screen coordinates, then switched on at the map scroll position for everything drawn
            // after.
            MyCanvas.unuseCamera();
            MyCanvas.setDrawArea(g, MAP_VIEW_AREA_X, MAP_VIEW_AREA_Y, MAP_VIEW_AREA_W, MAP_VIEW_AREA_H);
            MyCanvas.setCamera(new Vector2D(camX_ * 4096, camY_ * 4096));
            MyCanvas.useCamera();

            MapChip2 mapChip = getMapChip();
            // The entry scale is kept so it can be restored before the balloon window; the new
            // value is scale_ times the view ratio over 100, so scale_ 150 at ratio 2 gives 3.
            int oldScale = g.getScale();
            g.scale(scale_ * view_.getScaleRatio() / 100, false);

            // While cursorInvisibleCount_ is below 32 and a chip is selected, the chips linked to
            // it through connectID are gathered into connectInfo_, starting from the cursor cell.
            if (cursorInvisibleCount_ < 32 && mapChip != null)
            {
                searchConnectChip(connectInfo_, mapChip.connectID, arrayPos_.x, arrayPos_.y);
                // searchFindFlag is reset on every chip straight after the search, so a later
                // search does not see marks left by this one.
                for (int i = 0; i < mapData.Length; i++)
                {
                    for (int j = 0; j < mapData[i].Length; j++)
                    {
                        mapData[i][j].searchFindFlag = false;
                    }
                }
                // The flag set here stays on until the overlay loop after the harvest icons draws
                // each chip and clears it.
                for (int i = 0; i < connectInfo_.Count; i++)
                {
                    MapChip2 mapChip_ = (MapChip2)connectInfo_[i];
                    mapChip_.connectDrawFlag = true;
                }
            }

            // Chips whose image is no taller than a cell are drawn at once with angle -1, so they
            // always lie beneath every sorted object.
            for (int j = 0; j < mapData.Length; j++)
            {
                for (int k = 0; k < mapData[j].Length; k++)
                {
                    int imgH = MapChip2.drawInfo[mapData[j][k].chipType].h - MapChip2.CHIP_SIZE_H;
                    if (imgH <= 0) mapData[j][k].draw(g, -1);
                }
            }

            // Taller chips go into the depth list keyed on their top y plus 14, with an id that
            // packs the cell as row times row length plus column.
            for (int j = 0; j < mapData.Length; j++)
            {
                for (int k = 0; k < mapData[j].Length; k++)
                {
                    int imgH = mapData[j][k].getChipHeight() - MapChip2.CHIP_SIZE_H;
                    if (0 < imgH)
                    {
                        int posy = mapData[j][k].pos.y + 14;
                        int itemno = j * mapData[0].Length + k;
                        insertGameObject(1, itemno, mapData[j][k].pos.x, MapChip2.CHIP_SIZE_W, posy, imgH, false);
                    }
                }
            }

            // Each vehicle is inserted with type 2 and its index in trains_. A vehicle moving down
            // gets a third of its height added to the sort offset, which raises its sort key.
            for (int j = 0; j < trains_.Count; j++)
            {
                Vehicle train_ = (Vehicle)trains_[j];
                int sortOffset = 14;
                if (train_.moveAngle == AppData.ANGLE_DOWN)
                {
                    sortOffset += train_.getObjHeight() / 3;
                }
                int imgW = train_.getObjWidth();
                // A vehicle taller than 15 pixels is inserted twice, with its top part and bottom
                // part under separate sort keys so other objects can fall between them. Example:
                // height 30, y 100, moving down gives sortOffset 14 + 10 = 24. The top key is then 100 +
                // 15 + 24 = 139 and the bottom key is 100 + 30 - 10 + 24 = 144.
                if (15 < train_.getObjHeight())
                {
                    insertGameObject(2, j, train_.posx / 4096, imgW, train_.posy / 4096 + train_.getObjHeight() / 2 + sortOffset, AppData.ANGLE_TOP, false);
                    insertGameObject(2, j, train_.posx / 4096, imgW, train_.posy / 4096 + train_.getObjHeight() - train_.getObjHeight() / 3 + sortOffset, AppData.ANGLE_DOWN, false);
                }
                else
                {
                    // A short vehicle gets a single entry keyed near its vertical middle: height
                    // 15 at y 100 gives 100 + 15 - 7 + 14 = 122, and -1 is passed as its angle
                    // instead of a top or bottom part.
                    insertGameObject(2, j, train_.posx / 4096, imgW, train_.posy / 4096 + train_.getObjHeight() - train_.getObjHeight() / 2 + sortOffset, -1, false);
                }
            }

            for (int j = 0; j < humans_.Count; j++)
            {
                Human human_ = (Human)humans_[j];
                // Humans are keyed on their bottom edge, their y plus Human.CHAR_H.
                insertGameObject(0, j, human_.pos_.x / 4096, Human.CHAR_W, human_.pos_.y / 4096 + Human.CHAR_H, -1, false);
            }

            // Workers of every chip are copied into drawWorker_ so a single index identifies each
            // one in the depth list and in the harvest icon pass; the list is refilled each frame
            // and emptied after that pass.
            for (int j = 0; j < mapData.Length; j++)
            {
                for (int k = 0; k < mapData[j].Length; k++)
                {
                    if (mapData[j][k].workers != null)
                    {
                        for (int l = 0; l < mapData[j][k].workers.Count; l++)
                        {
                            Worker worker_ = (Worker)mapData[j][k].workers[l];
                            drawWorker_.Add(worker_);
                        }
                    }
                }
            }
            for (int j = 0; j < drawWorker_.Count; j++)
            {
                Worker worker_ = (Worker)drawWorker_[j];
                // Workers use the same width and height constants as humans for their sort entry.
                insertGameObject(3, j, worker_.worker.drawInfo.x / 4096, Human.CHAR_W, worker_.worker.drawInfo.y / 4096 + Human.CHAR_H, -1, false);
            }
            // The depth list is ordered before drawing; each entry is an int array read through
            // the GOBJP_ indexes.
            this.Zsort();

            // Entries are drawn in sorted order, dispatching on the type code given at insertion:
            // 0 human, 1 tall chip, 2 vehicle with its stored angle, 3 worker.
            for (int j = 0; j < ZSrotList.Length; j++)
            {
                int[] info = ZSrotList[j];
                switch (info[GOBJP_TYPE])
                {
                    case 0:
                        Human human_ = (Human)humans_[info[GOBJP_ID]];
                        human_.draw(g);
                        break;
                    case 1:
                        // Unpacks the id stored at insertion: id 34 with rows of 10 cells gives
                        // row 3 and column 34 - 30 = 4.
                        int itemnoY = info[GOBJP_ID] / mapData[0].Length;
                        int itemnoX = info[GOBJP_ID] - itemnoY * mapData[0].Length;
                        mapData[itemnoY][itemnoX].draw(g, AppData.ANGLE_TOP);
                        break;
                    case 2:
                        Vehicle train_ = (Vehicle)trains_[info[GOBJP_ID]];
                        train_.draw(g, info[GOBJP_ANGLE]);
                        break;
                    case 3:
                        Worker worker_ = (Worker)drawWorker_[info[GOBJP_ID]];
                        worker_.draw(g);
                        break;
                }
            }

            // Workers in workers_ are drawn after the sorted objects and so on top of them.
            for (int j = 0; j < workers_.Count; j++)
            {
                ObjectBase worker = (ObjectBase)workers_[j];
                worker.drawWoker(g);
            }

            // The day tint is painted at the view's plain scale ratio rather than the map zoom,
            // and the map scale is put back afterwards for the icons that follow.
            int mapScale = g.getScale();
            g.scale(view_.getScaleRatio());
            fillTimeZoneColor(g);
            g.scale(mapScale);

            // Harvest icons come in a second pass over the sorted list so they lie above the tint
            // and every sorted object; this pass must run before drawWorker_ is cleared, as it
            // indexes that list.
            for (int j = 0; j < ZSrotList.Length; j++)
            {
                int[] info = ZSrotList[j];
                if (info[GOBJP_TYPE] == 3)
                {
                    Worker worker_ = (Worker)drawWorker_[info[GOBJP_ID]];
                    worker_.drawHarvestIcon(g);
                }
            }
            // Without this clear, drawWorker_ would collect each chip's workers again next frame
            // and hold duplicates.
            ZSrotListClear();
            drawWorker_.Clear();

            // Connected chips draw their overlay and drop their flag, then the list and the search
            // flags are reset so the next frame's search starts empty.
            for (int j = 0; j < connectInfo_.Count; j++)
            {
                MapChip2 mapChip_ = (MapChip2)connectInfo_[j];
                mapChip_.connectDraw(g);
                mapChip_.connectDrawFlag = false;
            }
            connectInfo_.Clear();
            this.initSearchFlag();

            // Per-cell overlays: a new-fish balloon, otherwise a card balloon, a harvest icon when
            // a present is set, and any change effect. The vertical bob is balloonPosTable_
            // indexed by count / 2 modulo its length, so each table step lasts two counts; count 7
            // with a table of 4 gives index 3.
            for (int j = 0; j < mapData.Length; j++)
            {
                for (int k = 0; k < mapData[j].Length; k++)
                {
                    if (0 < mapData[j][k].newFishBalloonCount)
                    {
                        this.gc_.drawImage(g, this.ap_.getCommonImg(AppData.COMMON_IMG_BALLOON), mapData[j][k].pos.x + 15, mapData[j][k].pos.y - 2 + balloonPosTable_[mapData[j][k].newFishBalloonCount / 2 % balloonPosTable_.Length], 0, 60, 50, 20);
                    }
                    // The card balloon shows only while no new-fish balloon is counting, so the
                    // two never overlap on one cell.
                    if (mapData[j][k].newFishBalloonCount <= 0 && 0 < mapData[j][k].cardBalloonCount)
                    {
                        this.gc_.drawImage(g, this.ap_.getCommonImg(AppData.COMMON_IMG_BALLOON), mapData[j][k].pos.x + 15, mapData[j][k].pos.y - 2 + balloonPosTable_[mapData[j][k].cardBalloonCount / 2 % balloonPosTable_.Length], 0, 40, 50, 20);
                    }
                    if (mapData[j][k].presentFlag == AppData.YES)
                    {
                        // This icon bobs with the shared ballonCount_ rather than a per-cell
                        // counter, so all such icons move together.
                        this.gc_.drawImage(g, this.ap_.getCommonImg(AppData.COMMON_IMG_HARVEST_ICON), mapData[j][k].pos.x + 32, mapData[j][k].pos.y + 5 + balloonPosTable_[this.ballonCount_ / 2 % balloonPosTable_.Length], 48, 64, 16, 16);
                    }
                    mapData[j][k].drawChangeEffect(g);
                }
            }

            // Move icons are the last thing drawn under the camera, above everything else on the
            // map.
            for (int j = 0; j < moveIcon.Count; j++)
            {
                ObjectBase icon = (ObjectBase)moveIcon[j];
                icon.drawIcon(g);
            }

            // The camera is turned off and the entry scale restored before the clip is set again,
            // so the balloon window below is drawn in screen pixels but still cut to the map area.
            MyCanvas.unuseCamera();
            MyCanvas.setDefDrawArea(g);
            g.scale(oldScale);
            MyCanvas.setDrawArea(g, MAP_VIEW_AREA_X, MAP_VIEW_AREA_Y, MAP_VIEW_AREA_W, MAP_VIEW_AREA_H);

            // Only the first balloon in moveBalloon_ shows its bottom window, placed against the
            // lower edge of the map area.
            if (0 < moveBalloon_.Count)
            {
                ObjectBase balloon = (ObjectBase)moveBalloon_[0];
                balloon.drawBottomWindow(g, MAP_VIEW_AREA_Y + MAP_VIEW_AREA_H);
            }

            // The default draw area is restored so later drawing is not clipped to the map.
            MyCanvas.setDefDrawArea(g);
        }

        /// <summary>
        /// Maps a count to a level from 0 to 3 with thresholds 2, 5 and 10, the highest threshold
        /// reached winning because each later test overrides the earlier: 1 gives 0, 4 gives 1, 7
        /// gives 2 and 12 gives 3. Zero and negative counts give 0.
        /// </summary>
        private int colWorkIconNum(int num)
        {
            int colNum = 0;
            if (2 <= num)
            {
                colNum = 1;
            }
            if (5 <= num)
            {
                colNum = 2;
            }
            if (10 <= num)
            {
                colNum = 3;
            }
            return colNum;
        }

        /// <summary>
        /// Same stepping as colWorkIconNum with thresholds 30, 50 and 80: 29 gives 0, 50 gives 2
        /// and 100 gives 3.
        /// </summary>
        private int colCardIconNum(int num)
        {
            int colNum = 0;
            if (30 <= num)
            {
                colNum = 1;
            }
            if (50 <= num)
            {
                colNum = 2;
            }
            if (80 <= num)
            {
                colNum = 3;
            }
            return colNum;
        }

        /// <summary>
        /// Chooses one eligible vehicle model of the given type, works out its passenger count from
        /// the fun list, tour and office bonuses and any parade, fills each seat from a tour drawn
        /// at random and weighted by popularity, and appends the vehicle to trains_ heading up.
        /// Nothing is added when no model is eligible or when there is neither a tour nor an office
        /// chip with entries.
        /// </summary>
        private void startingVehicleCheck(int type)
        {
            int[] tourCarIndex;
            List<object> allTourInfo;
            int summaryOfTourGuest, vehicleIndex, carType, cameGuest;

            int[][] crewData;
            int vehicleOutput;

            // vehicleUseCheese becomes 1 when any cell holds chip type 25 for cars or 27 for
            // trains. A model is eligible only if its openTerm is at most this value, so openTerm
            // 0 models need nothing and openTerm 1 models need that chip on the map.
            int vehicleUseCheese = 0;
            int f_chipType = -1;
            if (type == Vehicle.TYPE_CAR)
            {
                f_chipType = 25;
            }
            if (type == Vehicle.TYPE_TRAIN)
            {
                f_chipType = 27;
            }

            for (int i = 0; i < mapData.Length; i++)
            {
                for (int j = 0; j < mapData[i].Length; j++)
                {
                    if (mapData[i][j].chipType == f_chipType)
                    {
                        vehicleUseCheese = 1;
                    }
                }
            }

            // vehicleMana_ is recounted from scratch, adding one at the Lv_ slot of each existing
            // vehicle of this type. The test below compares slot i with carList[i].enterMaxMum, so
            // Lv_ and the car list index are used as the same index.
            for (int i = 0; i < vehicleMana_.Length; i++)
            {
                vehicleMana_[i] = 0;
            }
            for (int i = 0; i < trains_.Count; i++)
            {
                Vehicle train_ = (Vehicle)trains_[i];
                if (train_.type == type)
                {
                    vehicleMana_[train_.Lv_]++;
                }
            }

            // tourCarIndex holds i for each eligible car list entry and -1 for the rest, keeping
            // the list's length so a random index can be tested directly.
            tourCarIndex = new int[ap_.carList.Length];
            for (int j = 0; j < tourCarIndex.Length; j++)
            {
                tourCarIndex[j] = -1;
            }

            for (int i = 0; i < ap_.carList.Length; i++)
            {
                if (ap_.carList[i].vehicleType == type && ap_.carList[i].openTerm <= vehicleUseCheese && vehicleMana_[i] < ap_.carList[i].enterMaxMum)
                {
                    tourCarIndex[i] = i;
                }
            }
            int tourNum = 0;
            for (int j = 0; j < tourCarIndex.Length; j++)
            {
                if (tourCarIndex[j] != -1)
                {
                    tourNum++;
                }
            }
            // A zero count of eligible models skips spawning altogether.
            if (tourNum != 0)
            {
                // allTourInfo starts with every tour from tourList, then gains one entry per
                // office chip in UNLOCK_STATE_OFF that has set entries, with id ERR_NUM, the cell
                // position and the summed price of those entries.
                allTourInfo = new List<object>();
                for (int i = 0; i < tourList.Count; i++)
                {
                    int[] tourInfo = (int[])tourList[i];
                    allTourInfo.Add(tourInfo);
                }

                for (int i = 0; i < mapData.Length; i++)
                {
                    for (int j = 0; j < mapData[i].Length; j++)
                    {
                        if (mapData[i][j].unLockState == MapChip2.UNLOCK_STATE_OFF && MapChip2.DEF_TYPE_INFO_OFFICE == mapData[i][j].defType)
                        {
                            if (0 < mapData[i][j].setInfoOffice.Count)
                            {
                                int tourPrice = 0;
                                for (int k = 0; k < mapData[i][j].setInfoOffice.Count; k++)
                                {
                                    int[] officeClick = (int[])mapData[i][j].setInfoOffice[k];
                                    tourPrice += ap_.officeList[officeClick[0]].price;
                                }
                                int[] tourInfo = new int[TOUR_INFO_ALL_NUM];
                                tourInfo[TOUR_INFO_ID] = AppData.ERR_NUM;
                                tourInfo[TOUR_INFO_POS_X] = j;
                                tourInfo[TOUR_INFO_POS_Y] = i;
                                tourInfo[TOUR_INFO_PRICE] = tourPrice;
                                tourInfo[TOUR_PANEL_ID] = MapChip2.DEF_TYPE_INFO_OFFICE;
                                tourInfo[TOUR_OPEN_TIME] = AppData.ERR_NUM;
                                tourInfo[TOUR_INFO_GUEST] = 0;
                                allTourInfo.Add(tourInfo);
                            }
                        }
                    }
                }

                if (0 < allTourInfo.Count)
                {
                    // summaryOfTourGuest is the divisor for seat chances below: each tour with a
                    // real id and each office entry adds its chip's defPramaPopular plus 1, so a
                    // chip with popularity 0 still adds 1.
                    summaryOfTourGuest = 0;
                    for (int i = 0; i < allTourInfo.Count; i++)
                    {
                        int[] tourInfo = (int[])allTourInfo[i];
                        if (tourInfo[TOUR_INFO_ID] != AppData.ERR_NUM || tourInfo[TOUR_PANEL_ID] == MapChip2.DEF_TYPE_INFO_OFFICE)
                        {
                            MapChip2 targetMapChip2 = getMapChip(tourInfo[TOUR_INFO_POS_X], tourInfo[TOUR_INFO_POS_Y]);
                            summaryOfTourGuest += targetMapChip2.defPramaPopular + 1;
                        }
                    }

                    // Random indices are drawn until one hits an eligible model; tourNum is
                    // non-zero here, so at least one exists. carType then picks one of that
                    // model's passenger kinds at random.
                    while (true)
                    {
                        vehicleIndex = gc_.getRandInt(tourCarIndex.Length);
                        if (tourCarIndex[vehicleIndex] != -1)
                        {
                            carType = gc_.getRandInt(ap_.carList[tourCarIndex[vehicleIndex]].useHuman.Length);
                            // These two sums gather the bonus values of every tour and office
                            // entry whose cameGuest rows name this carType: a row whose second
                            // value is 0 adds to the plus sum and 1 adds to the minus sum, and
                            // other values are ignored.
                            int ThereInfoPlus = 0;
                            int ThereInfoMinus = 0;
                            for (int i = 0; i < allTourInfo.Count; i++)
                            {
                                int[] tourInfo = (int[])allTourInfo[i];
                                if (tourInfo[TOUR_INFO_ID] != AppData.ERR_NUM)
                                {
                                    for (int j = 0; j < ap_.tourList[tourInfo[TOUR_INFO_ID]].cameGuest.Length; j++)
                                    {
                                        if (ap_.tourList[tourInfo[TOUR_INFO_ID]].cameGuest[j][0] == carType)
                                        {
                                            if (ap_.tourList[tourInfo[TOUR_INFO_ID]].cameGuest[j][1] == 0)
                                            {
                                                ThereInfoPlus += ap_.tourList[tourInfo[TOUR_INFO_ID]].cameGuest[j][2];
                                            }
                                            if (ap_.tourList[tourInfo[TOUR_INFO_ID]].cameGuest[j][1] == 1)
                                            {
                                                ThereInfoMinus += ap_.tourList[tourInfo[TOUR_INFO_ID]].cameGuest[j][2];
                                            }
                                        }
                                    }
                                }
                            }
                            for (int i = 0; i < mapData.Length; i++)
                            {
                                for (int j = 0; j < mapData[i].Length; j++)
                                {
                                    if (mapData[i][j].unLockState == MapChip2.UNLOCK_STATE_OFF && mapData[i][j].defType == MapChip2.DEF_TYPE_INFO_OFFICE)
                                    {
                                        MapChip2 officeMapChip = mapData[i][j];
                                        if (0 < officeMapChip.setInfoOffice.Count)
                                        {
                                            for (int k = 0; k < officeMapChip.setInfoOffice.Count; k++)
                                            {
                                                int[] officeClick = (int[])officeMapChip.setInfoOffice[k];
                                                for (int h = 0; h < ap_.officeList[officeClick[0]].cameGuest.Length; h++)
                                                {
                                                    if (ap_.officeList[officeClick[0]].cameGuest[h][0] == carType)
                                                    {
                                                        if (ap_.officeList[officeClick[0]].cameGuest[h][1] == 0)
                                                        {
                                                            ThereInfoPlus += ap_.officeList[officeClick[0]].cameGuest[h][2];
                                                        }
                                                        if (ap_.officeList[officeClick[0]].cameGuest[h][1] == 1)
                                                        {
                                                            ThereInfoMinus += ap_.officeList[officeClick[0]].cameGuest[h][2];
                                                        }
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }
                            }
                            // Averages the two fun-list values for this passenger kind with their
                            // bonuses added: funList_ row [40, 60] with plus 10 and minus 0 gives
                            // (40 + 10 + 60 + 0) / 2 = 55.
                            cameGuest = (funList_[carType][0] + ThereInfoPlus + (funList_[carType][1] + ThereInfoMinus)) / 2;
                            // Extra seats: one for each of 30, 80, 120, 160 and 200 reached, then
                            // one more per full 200 above 200. 55 gives 1; 650 gives 5, then (650
                            // - 200) / 200 = 2 more, for 7. A parade of type 0 adds 2 and type 1
                            // adds 1.
                            vehicleOutput = 0;
                            int[] outpuCardnNums = { 30, 80, 120, 160, 200 };
                            for (int i = 0; i < outpuCardnNums.Length; i++)
                            {
                                if (outpuCardnNums[i] <= cameGuest)
                                {
                                    vehicleOutput++;
                                }
                            }
                            if (0 < cameGuest - 200)
                            {
                                cameGuest = cameGuest - 200;
                                vehicleOutput += cameGuest / 200;
                            }
                            if (paradeList != null)
                            {
                                if (paradeList.type == 0)
                                {
                                    vehicleOutput += 2;
                                }
                                if (paradeList.type == 1)
                                {
                                    vehicleOutput++;
                                }
                            }
                            // The crew gets humanMaxNum plus vehicleOutput rows of five ints each.
                            crewData = new int[ap_.carList[tourCarIndex[vehicleIndex]].humanMaxNum + vehicleOutput][];
                            for (int i = 0; i < crewData.Length; i++)
                            {
                                crewData[i] = new int[5];
                            }
                            int no = 0;

                            // Each seat draws a random tour and accepts it with its popularity as
                            // a percentage of the total: popularity 5 out of 20 gives 25, accepted
                            // when the random value is at most 25. A rejected draw retries the
                            // same seat, since continue skips the increment.
                            while (no < ap_.carList[tourCarIndex[vehicleIndex]].humanMaxNum + vehicleOutput)
                            {
                                int[] tourInfo = (int[])allTourInfo[gc_.getRandInt(allTourInfo.Count)];
                                MapChip2 toutMapChip = getMapChip(tourInfo[TOUR_INFO_POS_X], tourInfo[TOUR_INFO_POS_Y]);
                                cameGuest = toutMapChip.defPramaPopular * 100 / summaryOfTourGuest;
                                if (gc_.getRandInt(100) <= cameGuest)
                                {
                                    // A row holds the passenger kind from useHuman, the fixed
                                    // value 2, the tour's cell x and y, and its price.
                                    crewData[no][0] = ap_.carList[tourCarIndex[vehicleIndex]].useHuman[carType];
                                    crewData[no][1] = 2;
                                    crewData[no][2] = tourInfo[TOUR_INFO_POS_X];
                                    crewData[no][3] = tourInfo[TOUR_INFO_POS_Y];
                                    crewData[no][4] = tourInfo[TOUR_INFO_PRICE];
                                }
                                else
                                {
                                    continue;
                                }
                                no++;
                            }
                            // The vehicle starts at the spawn point for its type heading up, and
                            // the outer loop ends after this one vehicle.
                            Vector2D v = vehicleCreatePos(type, AppData.ANGLE_TOP);
                            trains_.Add(new Vehicle(type, tourCarIndex[vehicleIndex], crewData, AppData.ANGLE_TOP, v.x, v.y));
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the map state in a fixed order: grid size, every chip, humans, vehicles, position
        /// and camera vectors, fun lists, map parameters, vehicle counters, tours, an optional
        /// parade, the stored date values and the event parade list. load reads back in the same
        /// order, so any change here needs the matching change there.
        /// </summary>
        public void save(DataOutputStream output)
        {
            MyConnection.writeIntToSp(output, ap_.fieldMapMana.mapData.Length);
            // The grid width comes from row 0 alone, so every row is taken to share its length.
            MyConnection.writeIntToSp(output, ap_.fieldMapMana.mapData[0].Length);

            for (int i = 0; i < ap_.fieldMapMana.mapData.Length; i++)
            {
                for (int j = 0; j < ap_.fieldMapMana.mapData[i].Length; j++)
                {
                    ap_.fieldMapMana.mapData[i][j].save(output);
                }
            }

            MyConnection.writeIntToSp(output, ap_.fieldMapMana.humans_.Count);
            for (int i = 0; i < ap_.fieldMapMana.humans_.Count; i++)
            {
                Human human = (Human)ap_.fieldMapMana.humans_[i];
                human.save(output);
            }

            MyConnection.writeIntToSp(output, ap_.fieldMapMana.trains_.Count);
            for (int i = 0; i < ap_.fieldMapMana.trains_.Count; i++)
            {
                Vehicle e = (Vehicle)ap_.fieldMapMana.trains_[i];
                e.save(output);
            }
            
            MyConnection.writeIntToSp(output, arrayPos_.x);
            MyConnection.writeIntToSp(output, arrayPos_.y);

            MyConnection.writeIntToSp(output, panleCamera_.x);
            MyConnection.writeIntToSp(output, panleCamera_.y);

            MyConnection.writeIntToSp(output, panelCameraPos_.x);
            MyConnection.writeIntToSp(output, panelCameraPos_.y);

            MyConnection.writeIntToSp(output, curCamera_.x);
            MyConnection.writeIntToSp(output, curCamera_.y);

            MyConnection.writeIntToSp(output, curCameraPos_.x);
            MyConnection.writeIntToSp(output, curCameraPos_.y);

            MyConnection.writeIntToSp(output, curDrawPos_.x);
            MyConnection.writeIntToSp(output, curDrawPos_.y);

            MyConnection.writeIntToSp(output, funList_.Length);
            for (int i = 0; i < funList_.Length; i++)
            {
                MyConnection.writeIntArrayToSp(output, funList_[i]);
            }
            MyConnection.writeIntToSp(output, funExpList.Length);
            for (int i = 0; i < funExpList.Length; i++)
            {
                MyConnection.writeIntArrayToSp(output, funExpList[i]);
            }

            MyConnection.writeIntArrayToSp(output, mapNowParam_);
            MyConnection.writeIntArrayToSp(output, mapMaxParam_);

            MyConnection.writeIntToSp(output, carNowCount_);
            MyConnection.writeIntToSp(output, carNextCount_);
            MyConnection.writeIntToSp(output, trainNowCount_);
            MyConnection.writeIntToSp(output, trainNextCount_);

            MyConnection.writeIntArrayToSp(output, vehicleMana_);

            MyConnection.writeIntToSp(output, tourList.Count);
            for (int i = 0; i < tourList.Count; i++)
            {
                int[] tourInfo = (int[])tourList[i];
                MyConnection.writeIntArrayToSp(output, tourInfo);
            }

            // A YES or NO marker precedes the parade so load knows whether ParadeList data
            // follows.
            if (paradeList != null)
            {
                MyConnection.writeIntToSp(output, AppData.YES);
                paradeList.save(output);
            }
            else
            {
                MyConnection.writeIntToSp(output, AppData.NO);
            }

            MyConnection.writeIntToSp(output, oldYear_);
            MyConnection.writeIntToSp(output, oldMonth_);
            MyConnection.writeIntToSp(output, oldWeek_);

            MyConnection.writeIntArrayToSp(output, eventParadeList);

            // The cursor goes into the shared save record rather than the stream, so load does not
            // read it back.
            apdat_.save_.ints[AppData.SAVEI_CURSOR_X] = cursorX_;
            apdat_.save_.ints[AppData.SAVEI_CURSOR_Y] = cursorY_;
        }

        /// <summary>
        /// Builds a manager from the bundled map.txt and unlockdat.txt resources, then overwrites
        /// its grid and state from the stream in the order save wrote it. An exception while
        /// reading the resources is rethrown, and the finally block closes the resource reader
        /// whether or not reading succeeded.
        /// </summary>
        public static FieldMapManager load(DataInputStream input)
        {
            FieldMapManager fieldMapMana = null;
            JarInflater jarData = null;

            try
            {
                jarData = new JarInflater(RecordStore.readRecord(AppData.RS_RESOURCE, AppData.RSRES_MAP));
                string[] strMapData = StringUtil.loadStringArray(jarData, "map.txt", true);
                string[] unLockdata = StringUtil.loadStringArray(jarData, "unlockdat.txt", true);
                fieldMapMana = new FieldMapManager();
                fieldMapMana.init(strMapData, unLockdata);
            }
            catch (Exception error)
            {
                throw error;
            }
            finally
            {
                if (jarData != null)
                {
                    jarData.close();
                    jarData = null;
                }
            }
            // The grid is rebuilt at the saved size, replacing the one init built.
            int mapDataLen1 = MyConnection.readIntFromSp(input);
            int mapDataLen2 = MyConnection.readIntFromSp(input);
            fieldMapMana.mapData = new MapChip2[mapDataLen1][];

            for (int i = 0; i < fieldMapMana.mapData.Length; i++)
            {
                fieldMapMana.mapData[i] = new MapChip2[mapDataLen2];
            }
            for (int i = 0; i < fieldMapMana.mapData.Length; i++)
            {
                for (int j = 0; j < fieldMapMana.mapData[i].Length; j++)
                {
                    fieldMapMana.mapData[i][j] = MapChip2.load(input, j, i);
                    MapChip2 mapChip_ = fieldMapMana.mapData[i][j];
                    // Chips of type 26 in any column except the last are reinitialised as type 33;
                    // those in the last column keep 26.
                    if (j < (mapDataLen2 - 1) && mapChip_.chipType == 26)
                    {
                        mapChip_.init(33);
                    }
                }
            }
            // Connection checks run in a separate pass so that every chip already exists when
            // checkConnectPanel runs for a type 33 chip.
            for (int i = 0; i < fieldMapMana.mapData.Length; i++)
            {
                for (int j = 0; j < fieldMapMana.mapData[i].Length; j++)
                {
                    MapChip2 mapChip_ = fieldMapMana.mapData[i][j];
                    if (mapChip_.chipType == 33)
                    {
                        fieldMapMana.checkConnectPanel(mapChip_, false);
                    }
                }
            }

            int humanLen = MyConnection.readIntFromSp(input);
            fieldMapMana.humans_ = new List<object>();
            for (int i = 0; i < humanLen; i++)
            {
                fieldMapMana.humans_.Add(Human.load(input));
            }
            int trainLen = MyConnection.readIntFromSp(input);
            fieldMapMana.trains_ = new List<object>();
            for (int i = 0; i < trainLen; i++)
            {
                fieldMapMana.trains_.Add(Vehicle.load(input));
            }

            fieldMapMana.arrayPos_ = new Vector2D();
            fieldMapMana.arrayPos_.x = MyConnection.readIntFromSp(input);
            fieldMapMana.arrayPos_.y = MyConnection.readIntFromSp(input);

            fieldMapMana.panleCamera_ = new Vector2D();
            fieldMapMana.panleCamera_.x = MyConnection.readIntFromSp(input);
            fieldMapMana.panleCamera_.y = MyConnection.readIntFromSp(input);

            fieldMapMana.panelCameraPos_ = new Vector2D();
            fieldMapMana.panelCameraPos_.x = MyConnection.readIntFromSp(input);
            fieldMapMana.panelCameraPos_.y = MyConnection.readIntFromSp(input);

            fieldMapMana.curCamera_ = new Vector2D();
            fieldMapMana.curCamera_.x = MyConnection.readIntFromSp(input);
            fieldMapMana.curCamera_.y = MyConnection.readIntFromSp(input);

            fieldMapMana.curCameraPos_ = new Vector2D();
            fieldMapMana.curCameraPos_.x = MyConnection.readIntFromSp(input);
            fieldMapMana.curCameraPos_.y = MyConnection.readIntFromSp(input);

            fieldMapMana.curDrawPos_ = new Vector2D();
            fieldMapMana.curDrawPos_.x = MyConnection.readIntFromSp(input);
            fieldMapMana.curDrawPos_.y = MyConnection.readIntFromSp(input);

            int funListLen = MyConnection.readIntFromSp(input);
            fieldMapMana.funList_ = new int[funListLen][];
            for (int i = 0; i < fieldMapMana.funList_.Length; i++)
            {
                fieldMapMana.funList_[i] = MyConnection.readIntArrayFromSp(input);
            }
            fieldMapMana.funExpList = new int[MyConnection.readIntFromSp(input)][];
            for (int i = 0; i < fieldMapMana.funExpList.Length; i++)
            {
                fieldMapMana.funExpList[i] = MyConnection.readIntArrayFromSp(input);
            }
            fieldMapMana.mapNowParam_ = MyConnection.readIntArrayFromSp(input);
            fieldMapMana.mapMaxParam_ = MyConnection.readIntArrayFromSp(input);
            fieldMapMana.carNowCount_ = MyConnection.readIntFromSp(input);
            fieldMapMana.carNextCount_ = MyConnection.readIntFromSp(input);
            fieldMapMana.trainNowCount_ = MyConnection.readIntFromSp(input);
            fieldMapMana.trainNextCount_ = MyConnection.readIntFromSp(input);
            fieldMapMana.vehicleMana_ = MyConnection.readIntArrayFromSp(input);

            fieldMapMana.tourList = new List<object>();
            int tourLen = MyConnection.readIntFromSp(input);
            for (int i = 0; i < tourLen; i++)
            {
                int[] tou = MyConnection.readIntArrayFromSp(input);
                fieldMapMana.tourList.Add(tou);
            }

            // paradeList is assigned only when the YES marker was written; otherwise it keeps
            // whatever init left.
            int paradeExit = MyConnection.readIntFromSp(input);
            if (paradeExit == AppData.YES)
            {
                fieldMapMana.paradeList = ParadeList.load(input);
            }

            fieldMapMana.oldYear_ = MyConnection.readIntFromSp(input);
            fieldMapMana.oldMonth_ = MyConnection.readIntFromSp(input);
            fieldMapMana.oldWeek_ = MyConnection.readIntFromSp(input);
            fieldMapMana.eventParadeList = MyConnection.readIntArrayFromSp(input);
            // The depth list is emptied so the first draw after loading starts with no entries.
            fieldMapMana.ZSrotListClear();

            return fieldMapMana;
        }

        /// <summary>
        /// Tints the map with one of four colours chosen by day count modulo 4, so day 9 uses
        /// colour 1, then resets the colour to opaque white so later drawing is not tinted.
        /// </summary>
        private void fillTimeZoneColor(Graphics g)
        {
            int dayCount = ap_.player.stateList[Player.STATE_DAY];
            int tbl = dayCount % 4;
            g.setColor(TIME_ZONE_COLORS[tbl]);
            g.fillRect(VIEW_X, VIEW_Y, VIEW_W, view_.getGameHeight() - view_.getSideSoftHeight() - 15 - 18 - VIEW_Y);
            g.setColor(255, 255, 255, 255);
        }

        /// <summary>
        /// Refreshes the map, top bar, bottom bar and fun list layers in that order with the same
        /// flash flag.
        /// </summary>
        private void updataOffScreen(Graphics g, bool flash)
        {
            updateOffscreenMap(g, flash);
            updateOffscreenTopBar(g, flash);
            updateOffscreenBottomBar(g, flash);
            updateOffscreenFunListBar(g, flash);
        }

        /// <summary>
        /// Redraws the map background and every chip with ANGLE_DOWN, and registers the map's drag
        /// and soft-key touch areas, only when the camera moved by at least a whole pixel, flash is
        /// set or updateOffscreenMapFlag was raised; otherwise it only clips to the map area.
        /// panleCamera_ is kept times 4096, so 40960 compares as 10 pixels against oldCameraPos_.
        /// </summary>
        private void updateOffscreenMap(Graphics front, bool flash)
        {
            int camX = oldCameraPos_.x - panleCamera_.x / 4096;
            int camY = oldCameraPos_.y - panleCamera_.y / 4096;

            if (camX != 0 || camY != 0 || flash || updateOffscreenMapFlag)
            {
                // The new pixel position and the cleared flag are stored first so the next call
                // compares against this redraw.
                oldCameraPos_.x = panleCamera_.x / 4096;
                oldCameraPos_.y = panleCamera_.y / 4096;
                updateOffscreenMapFlag = false;
                Graphics offScreen = AppData.offScreenGra;

                offScreen = gc_.getGraphics();
                // Drag area 17 is added only in map selection, or in card mode outside the
                // near-panel, drop and balloon steps, and only when no sub event is queued. On the
                // first touch it covers a large square reaching off screen with top priority;
                // otherwise it covers just the visible map.
                if (proExeNum_ == PRO_MAP_SELECT || (proExeNum_ == PRO_USE_CARD_MODE && useCardExeNum_ != USE_CARD_NEAR_PANEL && useCardExeNum_ != USE_CARD_CARD_DROP && useCardExeNum_ != USE_CARD_EFFECT_BALLOON))
                {
                    if (ap_.subEvent.Count == 0)
                    {
                        if (view_.checkFirstTouch(17))
                        {
                            GameView.addTouch(offScreen, 17, -1000, -1000, 2000, 2000, 0, TouchOption.drag(1, 1).flag(TouchOption.FLAG_CANCEL_SCREEN_LIMIT | TouchOption.FLAG_TOP_PRIORITY));
                        }
                        else
                        {
                            GameView.addTouch(offScreen, 17, VIEW_X, VIEW_Y, VIEW_W, MAP_VIEW_AREA_H, 0, TouchOption.drag(1, 1));
                        }
                    }
                }
                if (proExeNum_ == PRO_MAP_SELECT)
                {
                    if (ap_.subEvent.Count == 0)
                    {
                        // In map selection, a strip from 200 pixels above the screen down to 10
                        // pixels below VIEW_Y is tied to soft key 2.
                        GameView.addTouch(offScreen, 4, VIEW_X, -200, VIEW_W, 200 + VIEW_Y + 10, GameView.KEYID_SOFT2, TouchOption.create(TouchOption.FLAG_CANCEL_SCREEN_LIMIT));
                    }
                }
                gc_.setClip(offScreen, MAP_VIEW_AREA_X, MAP_VIEW_AREA_Y, MAP_VIEW_AREA_W, MAP_VIEW_AREA_H);

                MyCanvas.unuseCamera();
                // The background is drawn with the camera off so it stays fixed; image 52 is used
                // in week 4 and 50 otherwise.
                gc_.drawImage(offScreen, ap_.getMapImg(ap_.player.getWeek() == 4 ? 52 : 50), 0, 0);
                MyCanvas.setCamera(new Vector2D(camX_ * 4096, camY_ * 4096));
                MyCanvas.useCamera();

                // Chips are drawn at the same zoom as drawPanelMap uses, and the previous scale is
                // put back afterwards.
                int oldScale = offScreen.getScale();
                offScreen.scale(scale_ * view_.getScaleRatio() / 100, false);
                for (int i = 0; i < mapData.Length; i++)
                {
                    for (int j = 0; j < mapData[i].Length; j++)
                    {
                        mapData[i][j].draw(offScreen, AppData.ANGLE_DOWN);
                    }
                }
                offScreen.scale(oldScale);
                MyCanvas.unuseCamera();
                MyCanvas.setDefDrawArea(offScreen);

                MyCanvas.setDefDrawArea(front);
            }
            else
            {
                // With nothing to redraw, only the clip and the default draw area are set on the
                // front graphics.
                gc_.setClip(front, MAP_VIEW_AREA_X, MAP_VIEW_AREA_Y, MAP_VIEW_AREA_W, MAP_VIEW_AREA_H);
                MyCanvas.setDefDrawArea(front);
            }
        }
    }
}
