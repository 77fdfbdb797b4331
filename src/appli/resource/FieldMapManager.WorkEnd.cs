/*
 * Drives the per-frame field map screen and the sequence that settles a finished work or card use
 * on a map panel. drawMap reads proExeNum_ to choose which overlays to paint over the panel map,
 * and reads flags such as updateOffscreenMapFlag and updataFishingArea that other code sets to
 * force a redraw. proWorkEnd is a state machine on workEndExeNum_ that advances once per call: it
 * computes the points to add, animates them, applies them on key press, may show level-up pages,
 * and finally may place a new card in a fishing area. It returns true only on the call that
 * completes the sequence and resets it to WORK_END_PRO_INIT. The small Z-sort helpers fill, sort
 * and clear the shared ZSrotList buffer through ZsortCount_.
 */
using System;
using System.Collections.Generic;

using mySystem.lib.geom;
using mySystem.ui;
using mySystem.util;

using appli.surface;
using appli.script;
using appli.objectBase;

namespace appli.resource{
//フィールド関連実装クラス
public partial class FieldMapManager
{

/// <summary>
/// Paints one frame of the field screen. The panel map goes first, then the overlay for the current
/// proExeNum_, and the event window comes last so it covers everything else.
/// </summary>
public void drawMap(Graphics g){
	ap_.player.clampFoodNum();
	ap_.player.clampWorkPoint();
	
	// The play point is refreshed only on the first frame after proExeNum_ changes, because
	// oldExeNum_ is then brought in line.
	bool updatePalyInfoFlag = false;
	if(proExeNum_ != oldExeNum_){
		oldExeNum_ = proExeNum_;
		ap_.updatePlayPoint();
		updatePalyInfoFlag = true;
	}
	
	// From here on the flag is true in every state except map chip selection and fishing, so those
	// two states are the only ones that skip the full panel redraw when no other condition forces
	// it.
	updatePalyInfoFlag = true;
	if(proExeNum_ == PRO_SELECT_MAP_CHIP){
		updatePalyInfoFlag = false;
	}
	
	if(proExeNum_ == PRO_FISHING){
		updatePalyInfoFlag = false;
	}
	
	if(proExeNum_ == PRO_MAP_SELECT ||
					proExeNum_ == PRO_USE_CARD_MODE ||
					updateOffscreenMapFlag ||
					updatePalyInfoFlag
					){
		drawPanelMap(g,updatePalyInfoFlag||updateOffscreenMapFlag);
		updateOffscreenMapFlag=false;
		
		
		// Map drawing is clipped to the map view area, and the camera is applied in two steps:
		// first panleCamera_, then the scroll position camX_/camY_ multiplied by 4096.
		gc_.setClip(g,MAP_VIEW_AREA_X,MAP_VIEW_AREA_Y,MAP_VIEW_AREA_W,MAP_VIEW_AREA_H);
		MyCanvas.setCamera(panleCamera_);
		MyCanvas.useCamera();
		MyCanvas.setCamera(new Vector2D(camX_*4096,camY_*4096));
		MyCanvas.useCamera();
		// The selection highlight and cursor are drawn only outside card-use mode and while
		// cursorInvisibleCount_ is below 32.
		if(proExeNum_ != PRO_USE_CARD_MODE && cursorInvisibleCount_ < 32){
		int oldScale = g.getScale();
		g.scale(scale_ * view_.getScaleRatio() /100,false);

		MapChip2 eventMap = getMapChip(arrayPos_.x,arrayPos_.y);
		if(eventMap != null){
			if(eventMap.defType != MapChip2.DEF_TYPE_ROAD || eventMap.chipType == MapChip2.CHIP_SEA){
				// Array position is turned into an isometric screen position: x = (ax - ay) *
				// STEP_X, y = (ax + ay) * STEP_Y. For example, ax = 3 and ay = 1 give x = 2 *
				// STEP_X and y = 4 * STEP_Y.
				int x = arrayPos_.x*MapChip2.STEP_X-arrayPos_.y*MapChip2.STEP_X;
				int y = arrayPos_.y*MapChip2.STEP_Y+arrayPos_.x*MapChip2.STEP_Y;
				gc_.drawImage(g,ap_.getCommonImg(AppData.COMMON_IMG_SELECT_PANEL),x+ 8,y+4, 0,0, 64,31);
			}
		}
		

		gc_.drawImage(g,ap_.getCommonImg(AppData.COMMON_IMG_COMMON),cursorX_,cursorY_, 136,31, 12,18);
		
		// The scale must be restored before the camera is dropped, or the info bar and later
		// overlays would be drawn at map scale.
		g.scale(oldScale);
		
		
		if(eventMap != null){
			if(eventMap.defType != MapChip2.DEF_TYPE_ROAD || eventMap.chipType == MapChip2.CHIP_SEA){
				// The info bar is drawn with the camera off so that it sits in screen coordinates
				// rather than scrolling with the map.
				MyCanvas.unuseCamera();
				drawUpBarPanelInfo(g,eventMap,false);
				MyCanvas.useCamera();
			}
		}
		
		}
		
		MyCanvas.unuseCamera();
		
		MyCanvas.setDefDrawArea(g);
	}
	

	
	
	// && binds tighter than ||, so this runs in map chip selection, and in fishing only on the
	// first frame flagged by fishAreaFirstDrawFrame_. That flag is cleared below so the fishing
	// area is drawn only once.
	if(proExeNum_ == PRO_SELECT_MAP_CHIP || proExeNum_ == PRO_FISHING && fishAreaFirstDrawFrame_){
		

		drawSelectMapChip(g);
		if(proExeNum_ == PRO_FISHING && fishAreaFirstDrawFrame_){
		fishAreaFirstDrawFrame_ = false;
		}
	}
	
	if(proExeNum_ == PRO_WORK_SELECT){
		
		
		drawWorkSelect(g);
	}
	
	if(proExeNum_ == PRO_CREATE_TOUR){
		drawCreateTour(g);
	}
	
	if(proExeNum_ == PRO_MENU_MODE){
		
		// The whole info window is shifted up 18 pixels. Its top is placed 65 pixels above the
		// soft-key area.
		gc_.setOffsetPos(0,-18);
		int y = view_.getGameHeight() - view_.getSideSoftHeight() - 15 - 50;
		
		
		gc_.drawImage(g,ap_.getCommonImg(AppData.COMMON_IMG_ALL_INFO_WINDOW),0,y, 0,0, 240,50);
		
		// The counts are drawn right-anchored: the human count ends at x 75, and sightseeing,
		// nature and popularity end at x 133, 183 and 233.
		AppData.drawNumImage(g,ap_.getCommonImg(AppData.COMMON_IMG_ALL_INFO_WINDOW),humans_.Count+"",75,y+36, 0,50, 7,9,0,AppData.ANCHOR_RIGHT);
		
		gc_.drawImage(g,ap_.getCommonImg(AppData.COMMON_IMG_ALL_INFO_WINDOW),75,y+36, 70,50, 9*1,9);
		
		AppData.drawNumImage(g,ap_.getCommonImg(AppData.COMMON_IMG_ALL_INFO_WINDOW),mapNowParam_[PARAM_SIGHTSEEING]+"",133,y+36, 0,50, 7,9,0,AppData.ANCHOR_RIGHT);
		AppData.drawNumImage(g,ap_.getCommonImg(AppData.COMMON_IMG_ALL_INFO_WINDOW),mapNowParam_[PARAM_NATURE]+"",183,y+36, 0,50, 7,9,0,AppData.ANCHOR_RIGHT);
		AppData.drawNumImage(g,ap_.getCommonImg(AppData.COMMON_IMG_ALL_INFO_WINDOW),mapNowParam_[PARAM_POPULAR]+"",233,y+36, 0,50, 7,9,0,AppData.ANCHOR_RIGHT);

		
		
		// The offset is reset before the menu is drawn, so the menu is not shifted as well.
		gc_.setOffsetPos(0,0);
		ap_.drawMenu(g);
		

	}
	if(proExeNum_ == PRO_RIVER_WITH_FISH){
		
	}
	

	if(proExeNum_ == PRO_SAVE || proExeNum_ == PRO_MAP_SELECT ){
		ap_.drawSystemMenu(g);
	}
	
	if(proExeNum_ == PRO_USE_CARD_MODE){
		drawUseCard(g);

	}
	if(proExeNum_ == PRO_TOUR_DELETE_CHECK){
		drawTourDetails(g);

	}
	
	if(proExeNum_ == PRO_WORK_END){
		drawWorkEnd(g);

	}
	
	if(proExeNum_ == PRO_FISHING || updataFishingArea){
		

		if(fishArea_ != null){
			// drawJudge_ is switched on only for the fishing area draw. A pending
			// updataFishingArea request is consumed only when fishArea_ exists.
			gc_.drawJudge_ = true;
			fishArea_.draw(g);
			gc_.drawJudge_ = false;
			updataFishingArea = false;
		}
	}
	
	
	
	int subEventNum=ap_.subEvent.Count;
	

	// The mini menu is hidden whenever a sub event is queued, so the event window has the screen
	// to itself.
	if(proExeNum_ == PRO_MAP_SELECT && subEventNum <= 0){
		drawMiniMenu(g);
	}
	

	if(0 < subEventNum){
		
		
		// Only the first queued sub event is drawn, and it is cast to EventWindow.
		EventWindow eventWindow = (EventWindow)ap_.subEvent[0];
		eventWindow.draw(g);
	}
}
	/// <summary>
	/// Records one drawable object in the next free row of ZSrotList. When ZsortCount_ + 1 is past
	/// the last index the call is dropped, so at most Length - 1 rows are filled. With Length 10,
	/// rows 0 to 8 can be written.
	/// </summary>
	void insertGameObject(int type,int id
						  ,int pos_x,int width
						  ,int pos_y,int angle,bool flag
						  ){
	
	if(ZSrotList.Length-1 < ZsortCount_+1){
		return;
	}
	
	int spX = pos_x + MyCanvas.drawOffsetPos_x;
	int spY = pos_y + MyCanvas.drawOffsetPos_y;

	ZSrotList[ZsortCount_][GOBJP_TYPE] = type;
	ZSrotList[ZsortCount_][GOBJP_ID] = id;
	ZSrotList[ZsortCount_][GOBJP_POS_Y] = pos_y;
	ZSrotList[ZsortCount_][GOBJP_ANGLE] = angle;
	ZsortCount_++;

	
}
	
	/// <summary>
	/// Sorts the rows of ZSrotList by their GOBJP_POS_Y column through MyCanvas.qSort.
	/// </summary>
	void Zsort(){
	
		MyCanvas.qSort(ZSrotList,GOBJP_POS_Y,true);
		
}
	
	/// <summary>
	/// Marks every slot of every row as -1 and resets the fill count to zero, so insertGameObject
	/// starts again from row 0.
	/// </summary>
	void ZSrotListClear(){
		for(int i=0;i<ZSrotList.Length;i++){
			for(int j=0;j<ZSrotList[i].Length;j++){
				ZSrotList[i][j] = -1;
			}
		}
		ZsortCount_ =0;

	maxSortNum_ = 0;
	}
	
					
/// <summary>
/// Each call advances the work-end sequence by one step. Because the states are tested in separate
/// ifs, INIT falls into the first ANIME step in the same call, and a SELECT or level-up page that
/// reaches END also runs END in that call.
/// </summary>
bool proWorkEnd(){
	
	if(workEndExeNum_ == WORK_END_PRO_INIT){
		
		gc_.setSoftLabel("","");
			workEndAnimeCount_ = new int[3];
			workLvAnimeCount_ = 0;
		workEndLvUpCheck = false;
		MapChip2 eventMap = null;
		
		// The parent panel is preferred so that multi-chip panels are updated through their
		// parent. The chip itself is used only when there is no parent.
		eventMap = getParentPanel(workEndArrayPos_.x,workEndArrayPos_.y);
		
		if(eventMap == null){
			eventMap = getMapChip(workEndArrayPos_.x,workEndArrayPos_.y);
		}
			
			
		workEndOrgPoint_ = new int[3];
		workEndOrgPoint_[0] = eventMap.defParamSightseeing;
		workEndOrgPoint_[1] = eventMap.defParamNature;
		workEndOrgPoint_[2] = eventMap.defPramaPopular;
		
		
		eventMap.workTime=0; 
		eventMap.workOldTime=0;
		// The work index is copied before workFocus is cleared, because it is later used to index
		// ap_.workList.
		workEndChipFocus_ = eventMap.workFocus;
		eventMap.workFocus = AppData.ERR_NUM;
		
		
		List<object> eventList = new List<object>();
		// Every fishing area chip sharing this connectID has its work state cleared too. Each
		// search in this method is followed by initSearchFlag before the next search.
		searchEqualDefTypeChip(eventList,MapChip2.DEF_TYPE_FISHING_AREA,eventMap.connectID,eventMap.Apos.x,eventMap.Apos.y);
		initSearchFlag();
		for(int i=0;i<eventList.Count;i++ ){
			MapChip2 fishEvent = (MapChip2)eventList[i];
			fishEvent.workTime=0;
			fishEvent.workOldTime=0;
			fishEvent.workFocus = AppData.ERR_NUM;
			
		}
		
			workEndAddPoint_ = new int[3];
			// A workEndType_ of 0 takes the base points from the focused work, and any other value
			// takes them from the card chosen in ap_.player.useCardTypeFocus_.
			if(workEndType_==0){
			workEndAddPoint_[WorkList.ADD_SIGHTSEEING] = ap_.workList[workEndChipFocus_].addPoint[WorkList.ADD_SIGHTSEEING];
			workEndAddPoint_[WorkList.ADD_POPULAR] = ap_.workList[workEndChipFocus_].addPoint[WorkList.ADD_POPULAR];
			workEndAddPoint_[WorkList.ADD_NATURE] = ap_.workList[workEndChipFocus_].addPoint[WorkList.ADD_NATURE];
			}else{
			workEndAddPoint_[WorkList.ADD_SIGHTSEEING] = ap_.cardList[ap_.player.useCardTypeFocus_].addPoints_[WorkList.ADD_SIGHTSEEING];
			workEndAddPoint_[WorkList.ADD_POPULAR] = ap_.cardList[ap_.player.useCardTypeFocus_].addPoints_[WorkList.ADD_POPULAR];
			workEndAddPoint_[WorkList.ADD_NATURE] = ap_.cardList[ap_.player.useCardTypeFocus_].addPoints_[WorkList.ADD_NATURE];
			}
			
			List<object> searchList = new List<object>();
			searchConnectChip(searchList,eventMap.connectID,workEndArrayPos_.x,workEndArrayPos_.y);
			
			initSearchFlag();
			
			int connectRatio=0;
			
			if(workEndType_==0){
			for(int e=0;e<searchList.Count;e++){
			MapChip2 mChip = (MapChip2)searchList[e];
			if(eventMap.Apos.x == mChip.Apos.x && eventMap.Apos.y == mChip.Apos.y){
				
			}else{
			
				// Chips connected to this panel add their connectAddParam, except the panel itself
				// and fishing chips that are not the area parent, so each fishing area counts
				// once. Only work ends (type 0) get this bonus.
				if((mChip.defType == MapChip2.DEF_TYPE_FISHING_AREA && mChip.fishingAreaParent == AppData.YES) || mChip.defType != MapChip2.DEF_TYPE_FISHING_AREA){
				
					connectRatio+= ap_.panelEventList[mChip.getEventType()].connectAddParam;
				}
			}
			
			}
			}
			// The stored ratio is the bonus percent alone, before 100 is added below.
			workEndConnectAddRatio_ = connectRatio;
			
			if(AppData.DEBUG_PRINT){
				Log.println("connect add="+connectRatio);
			}
			
			if(0 < connectRatio){
			workEndConnectAddFlag_ = AppData.YES;
			}else{
			workEndConnectAddFlag_ = AppData.NO;
			}
			
		
			workEndBigBonusType = 0;
		
			
			// For work ends the multiplier follows the roll: below 45 it is 100, 45 to 74 gives
			// 120, 75 to 94 gives 135, and 95 or more gives 200 with workEndBigBonusType 2. Card
			// uses always keep 100.
			int rand = gc_.getRandInt(100);
			int rate = 100;//倍率
			if(workEndType_==0){
				if(45<=rand){
				rate = 120;
				}
				if(75<=rand){
				rate = 135;
				workEndBigBonusType = 0;
				}
				if(95<=rand){
				workEndBigBonusType = 2;
				rate = 200; //2.0
				}
			}
			
			if(AppData.DEBUG_PRINT){
				Log.println("work end add rate="+rate);
			}
			
			// Points are scaled by (100 + connect bonus) and then by the multiplier, using integer
			// division. For example, 10 points with a bonus of 20 become 10 * 120 / 100 = 12, and
			// a rate of 135 then gives 1620 / 100 = 16.
			connectRatio+=100;
			
			if(0<connectRatio){
				for(int i=0;i<workEndAddPoint_.Length;i++){
					workEndAddPoint_[i] = workEndAddPoint_[i] * connectRatio / 100;
				}
			}
			
			for(int i=0;i<workEndAddPoint_.Length;i++){
				workEndAddPoint_[i] = workEndAddPoint_[i] * rate / 100;
			}
			
			
			// When the panel is one level below PanelData.MAX_LV, the computed points are replaced
			// by one roll of getRandInt(2) applied to all three points. Bonuses are also turned
			// off.
			if(eventMap.getLv()== PanelData.MAX_LV-1){
				
				
				workEndBigBonusType=0; //最終は大当たりなし
				
				workEndConnectAddFlag_= AppData.NO;
				
				int rnd = gc_.getRandInt(2);
				
				workEndAddPoint_[WorkList.ADD_SIGHTSEEING] = rnd;
				workEndAddPoint_[WorkList.ADD_POPULAR] = rnd;
				workEndAddPoint_[WorkList.ADD_NATURE] = rnd;
			}
			
			

			
			// Each point is cut so the parameter ends at 999. With a base of 990 and 16 to add,
			// the add becomes 9.
			if(999 <= eventMap.defParamSightseeing + workEndAddPoint_[WorkList.ADD_SIGHTSEEING] ){
				workEndAddPoint_[WorkList.ADD_SIGHTSEEING] = 999 - eventMap.defParamSightseeing;
			}
			
			if(999 <= eventMap.defPramaPopular + workEndAddPoint_[WorkList.ADD_POPULAR] ){
				workEndAddPoint_[WorkList.ADD_POPULAR] = 999 - eventMap.defPramaPopular;
			}
			if(999 <= eventMap.defParamNature + workEndAddPoint_[WorkList.ADD_NATURE] ){
				workEndAddPoint_[WorkList.ADD_NATURE] = 999 - eventMap.defParamNature;
			}
			
		// A parameter already at 999 or above gets nothing added.
		if(999 <= eventMap.defParamSightseeing ){
				workEndAddPoint_[WorkList.ADD_SIGHTSEEING] = 0;
		}
			
			if(999 <= eventMap.defPramaPopular ){
				workEndAddPoint_[WorkList.ADD_POPULAR] = 0;
			}
			if(999 <= eventMap.defParamNature ){
				workEndAddPoint_[WorkList.ADD_NATURE] = 0;
			}
			
			//追加パラメータがなくなった場合は０を表示しない
			int sumAppPoint=0;
			for(int i=0;i<workEndAddPoint_.Length;i++){
				if(0 < workEndAddPoint_[i]){
					sumAppPoint++;
				}
			}
			// workEndNotUpFlag_ becomes YES when at least one point is positive. The select step
			// uses it to play the happy worker animation.
			if(sumAppPoint <= 0){
				workEndConnectAddFlag_= AppData.NO;
				workEndNotUpFlag_ = AppData.NO;
			}else{
				workEndNotUpFlag_ = AppData.YES;
			}
			
			
			int[] addPoint;
			if(workEndType_ == 0){
				addPoint = ap_.workList[workEndChipFocus_].addPoint;
			}else{
				addPoint = ap_.cardList[ap_.player.useCardTypeFocus_].addPoints_;
			}
			
			//0ポイントの物はアニメ表示をさせない
			for(int i=0;i<workEndAnimeCount_.Length;i++){
				if(workEndType_ == 0 && 0 < addPoint[i]){
					workEndAnimeCount_[i] = 200*(i+1);
				}else if(workEndType_==1 && i < addPoint.Length && 0 < addPoint[i]){
					workEndAnimeCount_[i] = 200*(i+1);
				}else{
					workEndAnimeCount_[i] = -1;
				}
			}
			
			workEndLvUpWorkPoint_ =0;
			workEndLvUpFoodPoint_=0;
			
			workerHappy_ = new ObjectBase(ObjectBase.OBJ_TYPE_NONE);
			
			// The work state is cleared at this point, but the parameters are changed only when
			// the player confirms in the select state.
			workEndExeNum_ = WORK_END_PRO_ANIME;
	}
	
	if(workEndExeNum_ == WORK_END_PRO_ANIME){
		bool animeFlag=false;
		int animePoint=0;
		for(int i=0;i<workEndAddPoint_.Length;i++){
			if(0 < workEndAddPoint_[i]){
				animeFlag = true;
			}
		}
		
		// Each call lowers every running timer by 15 and plays SE_7 on the call where it reaches
		// zero. Starting from 200 that takes 14 calls, from 400 it takes 27, and from 600 it takes
		// 40.
		if(animeFlag){
			for(int i=0;i<workEndAnimeCount_.Length;i++){
					if(workEndAnimeCount_[i] <= 0){
					workEndAnimeCount_[i] = 0;
					animePoint++;
					}else{
					workEndAnimeCount_[i]-=15;
						if(workEndAnimeCount_[i] <= 0){
						ap_.sndManager.playSe(AppData.SE_7);
						}
					}
				
			}
		}
		
		// The sequence moves on once all three timers rest at 0, or at once when there are no
		// positive points to show.
		if(animePoint==workEndAnimeCount_.Length || !animeFlag ){
			workEndExeNum_ = WORK_END_PRO_SELECT;
		}
		
		
		
	}else if(workEndExeNum_ == WORK_END_PRO_SELECT){
	
		if(workEndNotUpFlag_ == AppData.YES){
			workerHappy_.playAnime(AppData.workerAnime,AppData.WORKER_ANIME_HAPPY,6,true);
		}
		
		


		// The points are applied only on a select key press, and the work and food harvests
		// unlocked at the old level are totalled first. A harvest entry counts when harvestGetLv -
		// 1 is at most the level, so harvestGetLv 1 is already open at level 0.
		if(gc_.getKeyD(MyCanvas.KEY_SELECT)){
			MapChip2 eventMap = getParentPanel(workEndArrayPos_.x,workEndArrayPos_.y);
			
			if(eventMap == null){
				eventMap = getMapChip(workEndArrayPos_.x,workEndArrayPos_.y);
			}
			int oldLv = eventMap.getLv();
			
			//変化前の労働力、食糧
			int[] oldOpenList = getOpenWorkList();
		
			int oldWorkPoint=0; 
			int oldFoodPoint=0;
			for(int i=0;i<ap_.panelEventList[eventMap.getEventType()].harvestList.Length;i++){
			if(ap_.panelEventList[eventMap.getEventType()].harvestList[i] != -1 
			&& ap_.panelEventList[eventMap.getEventType()].harvestGetLv[i]-1 <= eventMap.getLv()){
				int harvestType = ap_.panelEventList[eventMap.getEventType()].harvestList[i];
				harvestType= PanelData.harvestTypeList[harvestType];
				if(harvestType == MapChip2.HARVEST_TYPE_WORK_POINT){
					oldWorkPoint +=  ap_.panelEventList[eventMap.getEventType()].harvestRate[i];
				}
				
				if(harvestType == MapChip2.HARVEST_TYPE_FOOD_POINT){
					oldFoodPoint +=  ap_.panelEventList[eventMap.getEventType()].harvestRate[i];
				}
				
			}
			}
			
			if(AppData.DEBUG_PRINT){
				Console.WriteLine("old work="+oldWorkPoint);
				Console.WriteLine("old food="+oldFoodPoint);
				
			}
			
			eventMap.defParamSightseeing+=workEndAddPoint_[WorkList.ADD_SIGHTSEEING];
			eventMap.defPramaPopular+=workEndAddPoint_[WorkList.ADD_POPULAR];
			eventMap.defParamNature+=workEndAddPoint_[WorkList.ADD_NATURE];

			if(999 <= eventMap.defParamSightseeing){
				eventMap.defParamSightseeing = 999;
			}
			
			if(999 <= eventMap.defPramaPopular){
				eventMap.defPramaPopular = 999;
			}
			if(999 <= eventMap.defParamNature){
				eventMap.defParamNature = 999;
			}

			// The level-up results are computed only when getLv reports a different level after
			// the points are added. They compare the open work list and harvest totals before and
			// after the change.
			if(oldLv != eventMap.getLv()){
				
				//変化後の労働力、食糧と変化前の労働力、食糧を比べて表示する
				int[] openList = getOpenWorkList();
				workEndNewOpenWork_ = AppData.NO;
				for(int i=0;i<openList.Length;i++){
					if(oldOpenList[i] != openList[i]){
						if(AppData.DEBUG_PRINT){
							Console.WriteLine("old="+oldOpenList[i]);
							Console.WriteLine("new="+openList[i]);
						}
						
						workEndNewOpenWork_ = AppData.YES;
					}
				}
				
				//増えた分を表示するための計算
				int newWorkPoint=0; 
				int newFoodPoint=0;
				for(int i=0;i<ap_.panelEventList[eventMap.getEventType()].harvestList.Length;i++){
					if(ap_.panelEventList[eventMap.getEventType()].harvestList[i] != -1 
						&& ap_.panelEventList[eventMap.getEventType()].harvestGetLv[i]-1 <= eventMap.getLv()){
						int harvestType = ap_.panelEventList[eventMap.getEventType()].harvestList[i];
						harvestType= PanelData.harvestTypeList[harvestType];
						if(harvestType == MapChip2.HARVEST_TYPE_WORK_POINT){
							newWorkPoint +=ap_.panelEventList[eventMap.getEventType()].harvestRate[i];
						}
						
						if(harvestType == MapChip2.HARVEST_TYPE_FOOD_POINT){
							newFoodPoint +=  ap_.panelEventList[eventMap.getEventType()].harvestRate[i];
						}
						
					}
				}
				
				
				// These deltas are shown on the level-up page. The second page is offered only
				// when a work type opened or a harvest total changed.
				workEndLvUpWorkPoint_ = newWorkPoint-oldWorkPoint;
				workEndLvUpFoodPoint_ = newFoodPoint-oldFoodPoint;
				
				if(workEndLvUpWorkPoint_ != 0 || workEndLvUpFoodPoint_ != 0){
				workEndNewHarvest_ = AppData.YES;
				}else{
				workEndNewHarvest_ = AppData.NO;
				}
				
				workEndLvUpCheck = true;
				
			}
			
			// A level change also forces the offscreen map to be redrawn.
			if(workEndLvUpCheck){
				updateOffscreenMapFlag = true;
				workEndExeNum_ = WORK_END_PRO_LV_UP_PAGE_1;
			}else{
				workEndExeNum_ = WORK_END_PRO_END;
			}
			
			
		}
	}else if(workEndExeNum_ == WORK_END_PRO_LV_UP_PAGE_1){
		workLvAnimeCount_++;
		// Input is ignored until the counter passes 52, so each page stays up for at least 53
		// calls.
		if(52<workLvAnimeCount_){
			if(gc_.getKeyD(MyCanvas.KEY_SELECT)){
				workEndExeNum_ = WORK_END_PRO_END;
				if(workEndNewOpenWork_==AppData.YES || workEndNewHarvest_ == AppData.YES){
					workLvAnimeCount_=0;
					workEndExeNum_ = WORK_END_PRO_LV_UP_PAGE_2;
				}
			}
		}
	}else if(workEndExeNum_ == WORK_END_PRO_LV_UP_PAGE_2){
		workLvAnimeCount_++;
		if(52<workLvAnimeCount_){
			if(gc_.getKeyD(MyCanvas.KEY_SELECT)){
				
				// Each work type that is still closed opens when any map chip has its required
				// event type (term[0]) at level term[1] - 1 or higher. Opening also adds a
				// new-mark to the work menu.
				for(int i=0;i<ap_.workList.Length;i++){
					bool newFlag = false;
					if(ap_.player.openWorkType[i] == AppData.ERR_NUM){
						for(int mapY=0;mapY<ap_.fieldMapMana.mapData.Length;mapY++){
							for(int mapX=0;mapX<ap_.fieldMapMana.mapData[mapY].Length;mapX++){
								
								if( ap_.workList[i].term[0] == ap_.fieldMapMana.mapData[mapY][mapX].getEventType() && ap_.workList[i].term[1]-1<= ap_.fieldMapMana.mapData[mapY][mapX].getLv()){
									newFlag = true;
								}
							}
						}
						}
						
						if(newFlag){
							ap_.player.openWorkType[i] = i;
							ap_.addMenuNewMark(AppData.CALL_MENU_ACTION_WORK);
						}
				}
				
				
				workEndExeNum_ = WORK_END_PRO_END;
			}
		}
	}
	
	if(workEndExeNum_ == WORK_END_PRO_END){
		// The chip itself is used here rather than its parent panel, so the focus clearing at the
		// end applies to the chip that was worked.
		MapChip2 eventMap = getMapChip(workEndArrayPos_.x,workEndArrayPos_.y);
	
		//レベルアップイベントのチェック
		
		if(workEndLvUpCheck){
			if(ap_.checkExeEvent(AppData.EVENT_PANEL_LV)){
				ap_.exeFixedEvent(AppData.EVENT_PANEL_LV);
			}
		}
		
		if(workEndType_==1){
					if(apdat_.checkExeEvent(AppData.EVENT_FIRST_CARD_PARAM_UP)){
		apdat_.exeFixedEvent(AppData.EVENT_FIRST_CARD_PARAM_UP);
		}
		}
		

		
		if(AppData.DEBUG_PRINT && workEndType_==0){
			Log.println("rate="+ap_.workList[workEndChipFocus_].cardCreateRate);
		}
		
		//カード発生を判定して発生させる
		if(workEndType_==0 && gc_.getRandInt(100) <= ap_.workList[workEndChipFocus_].cardCreateRate ){
			List<object> searchEvent = new List<object>();
			
			for(int mapY=0;mapY<mapData.Length;mapY++){
				for(int mapX=0;mapX<mapData[mapY].Length;mapX++){
					MapChip2 eMap = getMapChip(mapX,mapY);
					if(eMap != null && eMap.defType == MapChip2.DEF_TYPE_FISHING_AREA 
						&& eMap.fishingAreaParent == AppData.YES){
						
						//釣り場エリアに空きがあるかをチェック
						int num=0;
						// Only fishing area parents with at least one free slot (ERR_NUM) can
						// receive the card.
						for(int k=0;k<eMap.fishingAreaCardList.Length;k++){
							if(eMap.fishingAreaCardList[k] == AppData.ERR_NUM){
								num++;
							}
						}
						
						if(0<num){
							searchEvent.Add(mapData[mapY][mapX]);
						}
					}
				}
			}//対象カードを捜索
			
		if(AppData.DEBUG_PRINT){
					Console.WriteLine("area size="+searchEvent.Count);
				}
			
			if(0 < searchEvent.Count){
				int rndType = gc_.getRandInt(20);
				int cardType = AppData.ERR_NUM;
				
				// On a roll of 0 out of 20, class A is tried first. The last class A card in
				// WorkList order whose owned count is at or below its getCardAbsNum limit is
				// chosen.
				if(rndType == 0){
				int classType = ap_.workList[workEndChipFocus_].cardCreateType_A;
				
				if(AppData.DEBUG_PRINT){
					Console.WriteLine("class A="+classType);
				}
				
				for(int i=0;i<WorkList.getCardClass.Length;i++){
					if(WorkList.getCardClass[i]==classType){
						int cardNum = ap_.player.getCardsNum(WorkList.getCardType[i]);
						
						if(cardNum <= WorkList.getCardAbsNum[i]){
							cardType = WorkList.getCardType[i];
						}
					}
				}
				}
				
				if(cardType == AppData.ERR_NUM){
					// Otherwise a roll of 70 or less picks class B and any higher roll picks class
					// C. Random indices are then drawn until one of that class is found, with at
					// most 101 draws, so cardType can stay ERR_NUM.
					rndType = gc_.getRandInt(100);
					
					int classType=AppData.ERR_NUM;
					
				if(rndType <= 70){
			if(AppData.DEBUG_PRINT){
					Console.WriteLine(rndType+":card B");
					}
					classType = ap_.workList[workEndChipFocus_].cardCreateType_B;
					}else{
					
					
					if(AppData.DEBUG_PRINT){
					Console.WriteLine(rndType+":card C");
					}
					classType = ap_.workList[workEndChipFocus_].cardCreateType_C;
					}
				
				
				int loopCount=0;
				while(true){
					int cardIndex = gc_.getRandInt(WorkList.getCardType.Length);
					if(WorkList.getCardClass[cardIndex] == classType){
						cardType = WorkList.getCardType[cardIndex];
						break;
					}
					
					loopCount++;
					
					if(100 < loopCount){
					if(AppData.DEBUG_PRINT){
						Console.WriteLine("get card infinity");
					}
					
						break;
					}
				}
				
				
				
				}
				
				if(cardType != AppData.ERR_NUM){//IF3
					
					if(AppData.DEBUG_PRINT){
					Console.WriteLine("card type="+ap_.cardList[cardType].name);
					}
					

					addStewardWindow(AppData.STRTBL[AppData.STR_CARD_HASSEI],false,ObjectBase.HITUJI_TALK_TYPE_CARD_BIRTH);
				
				if(ap_.checkExeEvent(AppData.EVENT_FIRST_GET_CARD)){
				ap_.exeFixedEvent(AppData.EVENT_FIRST_GET_CARD);
				}
					
					
				// The card goes into the first free slot of a random eligible area. The same slot
				// index k is then filled on every connected fishing chip, so all chips of the area
				// hold the same card list.
				int rndArea = gc_.getRandInt(searchEvent.Count);
				MapChip2 cardAreaMap = (MapChip2)searchEvent[rndArea];
				for(int k=0;k<cardAreaMap.fishingAreaCardList.Length;k++){
					if(cardAreaMap.fishingAreaCardList[k] == AppData.ERR_NUM ){
						
						cardAreaMap.fishingAreaCardList[k] = cardType;
						cardAreaMap.cardBalloonCount = MapChip2.BALLOON_COUNT;
		
						
						List<object> goPanelList = new List<object>();
						searchEqualDefTypeChip(goPanelList,MapChip2.DEF_TYPE_FISHING_AREA,cardAreaMap.connectID,cardAreaMap.Apos.x,cardAreaMap.Apos.y);
						initSearchFlag();
						for(int i=0;i<goPanelList.Count;i++){
							MapChip2 m = (MapChip2)goPanelList[i];
							m.cardBalloonCount = MapChip2.BALLOON_COUNT;
							m.fishingAreaCardList[k] = cardType;
						}
				
						
						break;
					}
				}
				
				}//IF3
				
				
				
			}
			
		}
		
		
		// For a fishing area, the work focus is cleared on all of its connected chips as well as
		// on the chip itself.
		if(eventMap.defType == MapChip2.DEF_TYPE_FISHING_AREA){
			List<object> goPanelList = new List<object>();
			searchEqualDefTypeChip(goPanelList,MapChip2.DEF_TYPE_FISHING_AREA,eventMap.connectID,eventMap.Apos.x,eventMap.Apos.y);
			initSearchFlag();
			for(int i=0;i<goPanelList.Count;i++){
				MapChip2 m = (MapChip2)goPanelList[i];
				m.workFocus = AppData.ERR_NUM;
			}
		
		}
		
		eventMap.workFocus = AppData.ERR_NUM;
		
		// Resetting to INIT lets the next work end start fresh. This is the only path that returns
		// true.
		workEndExeNum_ = WORK_END_PRO_INIT;	
		return true;
	}
	
	return false;
}//proWorkEnd()


}
}
