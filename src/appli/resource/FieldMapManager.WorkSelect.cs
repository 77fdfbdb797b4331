/*
 * Runs the field map's work-selection mode and draws its status bars. proWorkSelect is a per-frame
 * state machine, with workSelectExeNum_ as the outer state and workProExeNum_ as the inner state.
 * The player first picks a map chip, then picks a work from a paged list; the work's cost is
 * deducted and the work is stamped onto the chip. drawWorkSelect reads the same state fields,
 * workList_ and the page and row focus to draw whichever screen is active. The top and bottom bar
 * updaters redraw only when a cached old* value differs from the live one or when flash forces a
 * full redraw.
 */
using System.Collections.Generic;
using appli.objectBase;
using appli.obj;
using appli.script;
using appli.surface;
using ext.util;

using mySystem.lib.counter;
using mySystem.lib.geom;
using mySystem.surface;
using mySystem.ui;
using mySystem.util;

namespace appli.resource
{
    public partial class FieldMapManager
    {
	/// <summary>
	/// Redraws the date panel and the money panel of the top bar independently. Each panel is
	/// redrawn only when its cached value (oldTime_ or oldMoney_) changes, or when flash is set.
	/// Returns true if either panel was drawn, so the caller knows the strip needs presenting.
	/// </summary>
	private bool updateOffscreenTopBar(Graphics front, bool flash)
	{
	    bool drawFlag = false;
	    
	    Graphics g = AppData.offScreenGra;
	    g = gc_.getGraphics();
	    
	    // The cache is refreshed before drawing, so an unchanged day skips this whole block on
	    // later frames.
	    if(ap_.player.stateList[appli.obj.Player.STATE_DAY] != oldTime_ || flash){
		oldTime_ = ap_.player.stateList[appli.obj.Player.STATE_DAY];
		drawFlag = true;
		MyCanvas.unuseCamera();
		gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), 0, 0, 0, 0, 110, 21);
		
		int time = ap_.player.stateList[appli.obj.Player.STATE_DAY];
		
		// The day counter is in weeks, with 4 weeks per month and 48 per year, and each result is
		// 1-based. For example, time 53 gives year 53/48+1 = 2, month 53/4 - 12 + 1 = 2, and week
		// 53%4+1 = 2.
		int year  = time / 48 + 1;
		int month = time / 4 - time / 48 * 12 + 1;
		int week  = time % 4 + 1;
		
		// Each element selects a 10-pixel glyph cell starting at source x 40, using the same digit
		// strip that the month and week below use.
		int[] scoreList = AppData.colScore_4(year);
		
		bool drawColFlag = true;
		// Leading zeros are suppressed. Position 1 is hidden when it is zero, and position 2 is
		// hidden when positions 1 and 2 are both zero. Position 3 and any later position are
		// always drawn, so a year of all zeros still shows a digit.
		for(int i = 1; i < scoreList.Length; i++){
		    drawColFlag = true;
		    if(i == 1 && scoreList[ 1] == 0){
			drawColFlag = false;
		    }else if(i == 2 && scoreList[ 1] == 0 && scoreList[ 2] == 0){
			drawColFlag = false;
		    }else if(i == 3 && scoreList[ 1] == 0 && scoreList[ 2] == 0 && scoreList[ 3] == 0){
			drawColFlag = true;
		    }
		    if(drawColFlag){
			gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST),  4+(i-1)*10, 4, 40+scoreList[i]*10, 59, 10, 12);
		    }
		}
		
		// The month's tens digit appears only for months 10 to 12; the units digit is always drawn
		// at x 57.
		if(month / 10 != 0){
		    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), 47, 4, 40+(month/10)*10, 59, 10, 12);
		}
		
		gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), 57, 4, 40+(month%10) * 10, 59, 10, 12);
		gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), 83, 4, 40+week*10, 59, 10, 12);
		gc_.setClip(front, 0, 0, 240, 21);
		MyCanvas.setDefDrawArea(front);
	    }
	    
	    // On flash, the full 130-pixel money panel background is restored. On an ordinary money
	    // change, only the 110x13 text area inside it is cleared, so the frame is kept.
	    if(ap_.player.getMoney() != oldMoney_ || flash){
		oldMoney_ = ap_.player.getMoney();
		drawFlag = true;
		MyCanvas.unuseCamera();
		if(flash){
		    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), 110, 0, 110, 0, 130, 21);
		}else{
		    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), 120, 4, 120, 4, 110, 13);
		}
		
		// Type 3 draws the vertical money gauge at the left edge of the panel.
		drawStockGauge(g, 3, 120, 3);
		
		gc_.setColor(g, 220, 238, 255);
		// The two locales format the amount differently and use different right-anchor x
		// positions, 107 and 125.
		if(Lib.jp()){
		    gc_.drawAnchorString(g, AppData.commaSeparate((ap_.player.getMoney())),
					 107, 15,
					 104, 0, MyCanvas.ANCHOR_RIGHT);
		}else{
		    gc_.drawAnchorString(g, YEN((ap_.player.getMoney())),
					 125, 15,
					 104, 0, MyCanvas.ANCHOR_RIGHT);
		}
		gc_.setClip(front, 0, 0, 240, 21);
		MyCanvas.setDefDrawArea(front);
	    }
	    
	    return drawFlag;
	}
	
	
	/// <summary>
	/// Draws a fill gauge as a percentage of a stored maximum. Type 0 is food, 1 is work points, 2
	/// is cards, and 3 is money. Money uses a vertical gauge; the other types use a horizontal
	/// gauge. Any other type value leaves per at 0, which draws an empty horizontal gauge.
	/// </summary>
	private void drawStockGauge(Graphics g, int type, int x, int y)
	{
	    int per = 0;
	    if(type == 0){
		// Integer percent, truncated. For example, 30 food against a maximum of 120 gives 3000/120
		// = 25.
		per = apdat_.player.getFoodsNum() * 100 / ap_.save_.ints[AppData.SAVEI_FOOD_STOCK_MAX];
	    }else if(type == 1){
		per = apdat_.player.getWorkPoint() * 100 / ap_.save_.ints[AppData.SAVEI_WORK_STOCK_MAX];
	    }else if(type == 2){
		per = apdat_.player.getAllCardsNum() * 100 / ap_.save_.ints[AppData.SAVEI_CARD_STOCK_MAX];
	    }else if(type == 3){
		// The money product is computed in long arithmetic (100L) before narrowing back to int.
		per = (int)(apdat_.player.getMoney() * 100L / ap_.save_.lngs[AppData.SAVEL_MONEY_STOCK_MAX]);
	    }
	    
	    // The source cells differ by orientation: 5x14 at (164,59) for the vertical gauge, and
	    // 28x3 at (171,60) for the horizontal one.
	    if(type == 3){
		AppData.drawVerticalGaugeImage(g, apdat_.getCommonImg(AppData.COMMON_IMG_MENU_LIST),
					       x, y, 
					       164, 59,
					       5, 14,
					       per);
	    }else{
		AppData.drawHorizontalGaugeImage(g, apdat_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), 
						 x, y, 
						 171, 60,
						 28, 3,
						 per);
	    }
	    
	    // A full or overfull stock gets an extra 22x7 marker overlaid. The marker is offset
	    // differently for the vertical and horizontal gauges.
	    if(per >= 100){
		int offX, offY;
		if(type == 3){
		    offX = 0;
		    offY = 3;
		}else{
		    offX = 3;
		    offY = -2;
		}
		g.drawImage(apdat_.commonImgMana_[AppData.COMMON_IMG_MENU_LIST],
			    x + offX,
			    y + offY,
			    174, 64, 22, 7);
	    }
	}
	
	
	/// <summary>
	/// Redraws the 18-pixel bottom bar, which shows food, work points, card count and the guest
	/// counter. Each of the first three values is followed by its stock gauge 14 pixels lower.
	/// Drawing happens only when a cached value changes or flash is set.
	/// </summary>
	private void updateOffscreenBottomBar(Graphics front, bool flash)
	{
	    int cards = apdat_.player.getAllCardsNum();
	    // The card count is read once into cards, so the change test, the cache and the drawn
	    // number all use the same value.
	    if(oldFoodNum_ != ap_.player.getFoodsNum() ||
	       oldWorkPoint_ != ap_.player.getWorkPoint() ||
	       cards != oldCardAllNum_ ||
	       oldHumanNum_ != ap_.player.stateList[appli.obj.Player.STATE_GUEST_YEAR] ||
	       flash){
		oldFoodNum_ = ap_.player.getFoodsNum();
		oldWorkPoint_ = ap_.player.getWorkPoint();
		oldCardAllNum_ = cards;
		oldHumanNum_ = humans_.Count;
		MyCanvas.unuseCamera();
		
		Graphics g = AppData.offScreenGra;
		g = gc_.getGraphics();
		
		// The bar sits just above the soft-key area, 18 pixels up from it.
		int y = view_.getGameHeight() - view_.getSideSoftHeight() - 18;
		
		gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), 0, y, 0, 21, 240, 18);
		
		AppData.drawNumImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), "" + ap_.player.getFoodsNum(), 41, y+3, 40, 71, 7, 9, 0, AppData.ANCHOR_RIGHT);
		drawStockGauge(g, 0, 17, y+14);
		
		AppData.drawNumImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), "" + ap_.player.getWorkPoint(), 86, y+3, 40, 71, 7, 9, 0, AppData.ANCHOR_RIGHT);
		drawStockGauge(g, 1, 62, y+14);
		
		AppData.drawNumImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), "" + cards, 131, y+3, 40, 71, 7, 9, 0, AppData.ANCHOR_RIGHT);
		drawStockGauge(g, 2, 107, y+14);
		
		AppData.drawNumImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), "" + ap_.player.stateList[appli.obj.Player.STATE_GUEST_YEAR], 224, y+3, 40, 71, 7, 9, 0, AppData.ANCHOR_RIGHT);
		
		gc_.setClip(front, 0, 222, 240, 18);
		MyCanvas.setDefDrawArea(front);
	    }
	}
	
	
	/// <summary>
	/// Draws the experience bar strip 33 pixels above the soft-key area. It is drawn directly onto
	/// front and repainted on every call, with no change cache. Each funExpList entry occupies a
	/// 59-pixel column with two bars: index 0 against MAN_LV, and index 1 against WOMAN_LV.
	/// </summary>
	private void updateOffscreenFunListBar(Graphics front, bool flash)
	{
	    // The strip is 15 pixels tall, so it ends where the 18-pixel bottom bar begins.
	    int y = view_.getGameHeight() - view_.getSideSoftHeight() - 33;
	    
	    gc_.setClip(front, 0, y, 240, 15);
	    gc_.drawImage(front, ap_.getCommonImg(AppData.COMMON_IMG_FUN_LIST), 0, y, 0, 0, 240, 15);
	    MyCanvas.setDefDrawArea(front);
	    
	    for(int i = 0; i < funExpList.Length; i++){
		int xOffset = 59 * i;
		// Experience is scaled to a percentage of the level's threshold, then to the 38-pixel bar
		// width, using integer division at both steps. For example, 15 experience at level 1
		// (threshold 30) gives 50%, which is 19 pixels.
		int per = funExpList[i][0] * 100 / getFunLvUpRate(funExpList[i][MAN_LV]);
		per = 38 * per / 100; //EXPバーの画像の横サイズ = 38
		gc_.drawImage(front, ap_.getCommonImg(AppData.COMMON_IMG_FUN_LIST), 18+xOffset, y+4, 0, 15, per, 3);
		
		per = funExpList[i][1] * 100 / getFunLvUpRate(funExpList[i][WOMAN_LV]);
		per = 38 * per / 100; //EXPバーの画像の横サイズ = 38
		gc_.drawImage(front, ap_.getCommonImg(AppData.COMMON_IMG_FUN_LIST), 18+xOffset, y+10, 38, 15, per, 3);
	    }
	    
	    // Floating "+exp" objects queued in funExpAddNum draw themselves over the bars.
	    for(int i = 0; i < funExpAddNum.Count; i++){
		ObjectBase obj = (ObjectBase)funExpAddNum[i];
		obj.drawFunAddNum(front);
	    }
	}
	
	
	/// <summary>
	/// Draws the name banner under the top bar for the chip's parent panel, falling back to the
	/// chip itself. When work is true, it also draws a row with the panel's three parameter values.
	/// Does nothing for a null chip.
	/// </summary>
	private void drawUpBarPanelInfo(Graphics g, MapChip2 chip, bool work)
	{
	    if(chip != null){
		MapChip2 parentChip = null;
		// Lookup uses the chip's array position, so any cell of a multi-cell panel resolves to the
		// same parent.
		parentChip = getParentPanel(chip.Apos.x, chip.Apos.y);
		if(parentChip == null){
		    parentChip = chip;
		}
		
		string tempStr = string.Empty;
		// Sea chips use a fixed label. Other chips take the name for their event type and level
		// from panelEventList.
		if(parentChip.chipType == MapChip2.CHIP_SEA){
		    tempStr = AppData.STRTBL[AppData.STR_UMI];
		}else{
		    tempStr = ap_.panelEventList[parentChip.getEventType()].panelName[parentChip.getLv()];
		}
		if(parentChip.workFocus != AppData.ERR_NUM){
		    tempStr += Lib.LT(AppData.STRTBL[AppData.STR_S_KOUZITYU]);
		}
		
		int len = gc_.getFont().stringWidth(tempStr);
		// The banner is a 22-pixel left cap, a middle stretched to the text width, and a 22-pixel
		// right cap, all centred on x 120. For example, a text width of 60 puts the caps at x 68
		// and x 150 and the middle at x 90.
		gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), 120-len/2-22, 21, 0, 39, 22, 20);
		gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), 120-len/2, 21, 22, 39, len, 20);
		gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), 120+len/2, 21, 213, 39, 22, 20);
		
		gc_.setColor(g, 12, 76, 109);
		gc_.drawAnchorString(g, tempStr, 0, 36, 240, 0, MyCanvas.ANCHOR_WIDTH_CENTER);
		
		// Each value is right-anchored in a 22-pixel box after its label.
		if(work){
		    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), 6, 41, 0, 39, 220, 20);
		    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST), 225, 41, 228, 39, 8, 20);
		    
		    gc_.setColor(g, 49, 140, 243);
		    gc_.drawString(g, AppData.STRTBL[AppData.STR_NINKI], 18, 57);
		    gc_.drawString(g, AppData.STRTBL[AppData.STR_KANKYOU], 96, 57);
		    gc_.drawString(g, AppData.STRTBL[AppData.STR_CHIMEIDO], 162, 57);
		    
		    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
		    gc_.drawAnchorString(g, "" + parentChip.defParamSightseeing, 56, 57, 22, 0, MyCanvas.ANCHOR_RIGHT);
		    gc_.drawAnchorString(g, "" + parentChip.defParamNature, 122, 57, 22, 0, MyCanvas.ANCHOR_RIGHT);
		    gc_.drawAnchorString(g, "" + parentChip.defPramaPopular, 200, 57, 22, 0, MyCanvas.ANCHOR_RIGHT);
		}
	    }
	}
	
	/// <summary>
	/// Returns the experience needed per level. Level 1 or lower, including 0 and negatives, needs
	/// 30. Level 2 needs 60, levels 3 to 10 need 100, levels 11 to 20 need 200, and level 21 and
	/// above need 300. Callers divide by the result, so it is never zero.
	/// </summary>
	public int getFunLvUpRate(int Lv)
	{
	    int rate = 0;
	    int inc = 0;
	    // Bands are tested from the top down, so each level falls into exactly one band.
	    if(21 <= Lv){
		rate = 300;
		inc = 2;
	    }else if(11 <= Lv && Lv <= 20){
		rate = 200;
		inc = 3;
	    }else if(3 <= Lv && Lv <= 10){
		rate = 100;
		inc = 5;
	    }else if(Lv == 2){
		rate = 60;
		inc = 7;
	    }else{
		rate = 30;
		inc = 8;
	    }
	    
	    return rate;
	}
	
	
	/// <summary>
	/// Returns whether work can start on the chip under the cursor. It applies the same rejection
	/// tests that proWorkSelect applies on select, so the cursor marker drawn by drawWorkSelect
	/// matches what selecting would do.
	/// </summary>
	private bool currentChipIsWorkable()
	{
	    MapChip2 chip = getMapChip();
	    if(chip == null){
		return false;
	    }
	    
	    List<object> connectList = new List<object>();
	    // Each connect search in this file is followed by initSearchFlag before any further search
	    // runs.
	    searchConnectChip(connectList, chip.connectID, arrayPos_.x, arrayPos_.y);
	    initSearchFlag();
	    
	    int tourQuantity = 0;
	    for(int i = 0; i < connectList.Count; i++){
		MapChip2 chip2 = (MapChip2)connectList[i];
		if(chip2.tourFlag == AppData.YES){
		    tourQuantity++;
		}
	    }
	    
	    // Work is refused if the chip already has work, if any connected chip or the chip itself
	    // has a tour, if the event type is 0, or if the chip is an info office or a hotel.
	    if(chip.workFocus != AppData.ERR_NUM ||
	       tourQuantity != 0 ||
	       chip.tourFlag == AppData.YES ||
	       chip.getEventType() == 0 ||
	       chip.defType == MapChip2.DEF_TYPE_INFO_OFFICE ||
	       chip.defType == MapChip2.DEF_TYPE_HOTEL){
		return false;
	    }
	    
	    return true;
	}
	
	
	/// <summary>
	/// Advances work selection by one frame and returns true only on the frame it finishes, after
	/// resetting to WORK_SELECT_INIT so the next entry starts fresh. The outer states run from INIT
	/// to SELECT to WINDOW to END. Inside WINDOW, workProExeNum_ runs from WORK_INIT to
	/// WORK_SELECT, optionally to WORK_DIALOG, and then to WORK_END.
	/// </summary>
	private bool proWorkSelect()
	{
	    // INIT lasts a single frame: it only opens the steward prompt.
	    if(workSelectExeNum_ == WORK_SELECT_INIT){
		workSelectExeNum_ = WORK_SELECT_SELECT;
		addStewardWindow(AppData.STRTBL[AppData.STR_KOUZI_PANEL_SENTAKU], false,
				 ObjectBase.HITUJI_TALK_TYPE_WORK);
		
	    }else if(workSelectExeNum_ == WORK_SELECT_SELECT){
		gc_.setSoftLabel("", AppData.STRTBL[AppData.STR_MODORU]);
		
		// Soft key 2 cancels; the END check at the bottom of the method then closes the mode in
		// the same frame.
		if(gc_.getKeyD(MyCanvas.KEY_SOFT_2)){
		    workSelectExeNum_ = WORK_SELECT_END;
		}else{
		    // Only the head balloon is processed each frame, and it is removed once
		    // proBottomWindow reports it done.
		    if(0 < moveBalloon_.Count){
			ObjectBase ob = (ObjectBase)moveBalloon_[0];
			if(ob.proBottomWindow()){
			    moveBalloon_.Remove(ob);
			}
		    }
		    
		    moveCursor();
		    
		    // Rejections are checked in priority order, and each shows its own steward message.
		    // Only a chip that passes every check moves on to the work list window.
		    if(gc_.getKeyD(MyCanvas.KEY_SELECT)){
			deleteStewardWindow(ObjectBase.HITUJI_TALK_TYPE_WORK);
			MapChip2 chip = getMapChip();
			if(chip != null){
			    List<object> connectList = new List<object>();
			    searchConnectChip(connectList, getMapChip().connectID, arrayPos_.x, arrayPos_.y);
			    initSearchFlag();
			    
			    int tourQuantity = 0;
			    for(int i = 0; i < connectList.Count; i++){
				MapChip2 chip2 = (MapChip2)connectList[i];
				if(chip2.tourFlag == AppData.YES){
				    tourQuantity++;
				}
			    }
			    
			    if(chip.workFocus != AppData.ERR_NUM){
				addStewardWindow(AppData.STRTBL[AppData.STR_ALREADY_KOUZI], true,
						 ObjectBase.HITUJI_TALK_TYPE_WORK);
			    }else if(tourQuantity != 0 || chip.tourFlag == AppData.YES){
				addStewardWindow(AppData.STRTBL[AppData.STR_NOTKOUZI_TOUR], true,
						 ObjectBase.HITUJI_TALK_TYPE_WORK);
			    }else if(chip.getEventType() == 0){
				addStewardWindow(AppData.STRTBL[AppData.STR_NOTKOUZI_ARECHI], true,
						 ObjectBase.HITUJI_TALK_TYPE_WORK);
			    }else if(chip.defType == MapChip2.DEF_TYPE_INFO_OFFICE){
				addStewardWindow(AppData.STRTBL[AppData.STR_NOTKOUZI_ANNAIZYO], true,
						 ObjectBase.HITUJI_TALK_TYPE_WORK);
			    }else if(chip.defType == MapChip2.DEF_TYPE_HOTEL){
				string str = ap_.panelEventList[chip.getEventType()].defName;
				addStewardWindow(Lib.LT(
				    "","" + str), true,
						 ObjectBase.HITUJI_TALK_TYPE_WORK);
			    }else{
				// workProExeNum_ is expected to be WORK_INIT here, so the next frame builds the
				// list.
				workSelectExeNum_ = WORK_SELECT_WINDOW;
			    }
			}
		    }
		}
		
	    }else if(workSelectExeNum_ == WORK_SELECT_WINDOW){
		// Builds workList_ as a compacted list of slot indices i into openWorkType. Matching slots
		// are packed at the front, and unused entries at the end stay ERR_NUM.
		if(workProExeNum_ == WORK_INIT){
		    workList_ = new int[ap_.player.openWorkType.Length];
		    for(int i = 0; i < workList_.Length; i++){
			workList_[i] = AppData.ERR_NUM;
		    }
		    
		    MapChip2 chip = getMapChip();
		    int offset = 0;
		    for(int i = 0; i < workList_.Length; i++){
			if(ap_.player.openWorkType[i] != AppData.ERR_NUM){
			    int workID = ap_.player.openWorkType[i];
			    // Type 0 works are offered on any chip. Type 1 works are offered only on fishing
			    // area chips.
			    if(ap_.workList[workID].type == 0 ||
			       (chip.defType == MapChip2.DEF_TYPE_FISHING_AREA &&
				ap_.workList[workID].type == 1)){
				workList_[offset] = i;
				if(AppData.DEBUG_PRINT){
				    Log.println(offset + ":" + i);
				}
				offset++;
			    }
			}
		    }
		    // Focus always starts on the first row of the first page.
		    workProFocus_     = 0;
		    workProPageFocus_ = 0;
		    workProExeNum_ = WORK_SELECT;
		    
		    // Runs once per list build, when the list is first shown.
		    ap_.deleteMenuNewMark(AppData.CALL_MENU_ACTION_WORK);
		    
		}else if(workProExeNum_ == WORK_SELECT){
		    gc_.setSoftLabel("", AppData.STRTBL[AppData.STR_MODORU]);
		    
		    // Back returns to chip selection and resets the inner state, so the list is rebuilt on
		    // the next entry.
		    if(gc_.getKeyD(MyCanvas.KEY_SOFT_2)){
			workSelectExeNum_ = WORK_SELECT_SELECT;
			workProExeNum_ = WORK_INIT;
		    }else{
			//ページ系
			int quantity = 0;
			for(int i = 0; i < workList_.Length; i++){
			    if(workList_[i] != AppData.ERR_NUM){
				quantity++;
			    }
			}
			// Pages hold 5 rows, so the page count is rounded up. For example, 7 entries give 2
			// pages, and pressing left from page 0 wraps to (0-1+2)%2 = 1.
			int quotient = quantity / 5;
			if(quantity % 5 != 0) quotient++;
			if(0 < quotient){
			    if(gc_.getKeyDtoA(MyCanvas.KEY_LEFT)){  workProPageFocus_ = (workProPageFocus_-1 + quotient) % quotient; }
			    if(gc_.getKeyDtoA(MyCanvas.KEY_RIGHT)){ workProPageFocus_ = (workProPageFocus_+1) % quotient; }
			}
			
			// Row focus wraps over all 5 rows even on a partly filled page. Selecting an empty row
			// is ignored below.
			if(gc_.getKeyDtoA(MyCanvas.KEY_UP))  { workProFocus_ = (workProFocus_-1 + 5) % 5; }
			if(gc_.getKeyDtoA(MyCanvas.KEY_DOWN)){ workProFocus_ = (workProFocus_+1) % 5; }
			
			// flashDrawFlag_ is set on select so that the bars redraw with the new balances.
			if(gc_.getKeyD(MyCanvas.KEY_SELECT)){
			    flashDrawFlag_ = true;
			    // The selected row's absolute index in workList_ is the page times 5 plus the row.
			    int workFocus = workProPageFocus_ * 5 + workProFocus_;
			    if(workFocus < workList_.Length && workList_[workFocus] != AppData.ERR_NUM){
				if(workList_[workFocus] != AppData.ERR_NUM){
				    // Affordability is judged on work points. When the player can afford the work,
				    // both money and work points are deducted, and each amount is added to the
				    // outgoing column of its table.
				    if(ap_.workList[workList_[workFocus]].workPoint <= ap_.player.getWorkPoint()){
					ap_.player.subMoney(ap_.workList[workList_[workFocus]].workCost);
					ap_.player.moneyTableAdd[appli.obj.Player.TABLE_WORK
					][appli.obj.Player.TABLE_MONEY_OUT] += ap_.workList[workList_[workFocus]].workCost;
					ap_.player.subWorkPoint(ap_.workList[workList_[workFocus]].workPoint);
					ap_.player.moneyTableAdd[appli.obj.Player.TABLE_WORK_POINT
					][appli.obj.Player.TABLE_MONEY_OUT] += ap_.workList[workList_[workFocus]].workPoint;
					
					MapChip2 chip = getMapChip();
					// workTime restarts at 0 for the newly assigned work.
					chip.workFocus = workList_[workFocus];
					chip.workTime  = 0;
					
					addStewardWindow(Lib.LT("<0>开始了", ap_.workList[
					    workList_[workFocus]].workName), false,
							 ObjectBase.HITUJI_TALK_TYPE_OTHERS);
					
					// On a fishing area, the work is copied to every connected chip of the same
					// def type, so the whole area shares it.
					if(chip.defType == MapChip2.DEF_TYPE_FISHING_AREA){
					    List<object> chipList = new List<object>();
					    searchEqualDefTypeChip(chipList, MapChip2.DEF_TYPE_FISHING_AREA, chip.connectID, chip.Apos.x, chip.Apos.y);
					    initSearchFlag();
					    for(int i = 0; i < chipList.Count; i++){
						MapChip2 chip2 = (MapChip2)chipList[i];
						chip2.workFocus = chip.workFocus;
					    }
					}
					
					workProExeNum_ = WORK_END;
				    }else{
					// The dialog is drawn by drawWorkSelect and polled in WORK_DIALOG until it is
					// confirmed.
					selectMapChipDialog = EventWindow.createDialogWindow(-1, "材料不够",
											       EventWindow.DIALOG_TYPE_OK);
					flashDrawFlag_ = true;
					workProExeNum_ = WORK_DIALOG;
				    }
				}
			    }
			}
		    }
		}else if(workProExeNum_ == WORK_DIALOG){
		    // Confirming returns to the same list with the page and row focus kept.
		    if(selectMapChipDialog.process() == EventWindow.RETURN_STATE_DIALOG_YES){
			workProExeNum_ = WORK_SELECT;
			selectMapChipDialog = null;
		    }
		}
		
		// Checked after the sub-state handlers, so a successful selection ends the mode in the
		// same frame.
		if(workProExeNum_ == WORK_END){
		    workProExeNum_ = WORK_INIT;
		    workSelectExeNum_ = WORK_SELECT_END;
		}
	    }
	    
	    // Reached from a cancel in SELECT or a finished WINDOW. The steward window is removed
	    // before returning true.
	    if(workSelectExeNum_ == WORK_SELECT_END){
		deleteStewardWindow(ObjectBase.HITUJI_TALK_TYPE_WORK);
		workSelectExeNum_ = WORK_SELECT_INIT;
		return true;
	    }
	    
	    return false;
	}
	
	/// <summary>
	/// Draws the pulsing cursor highlight at (x, y). The 64x31 cell at type*64 in the select panel
	/// image is scaled about its centre and drawn in additive mode.
	/// </summary>
	private void drawCursorEffect(Graphics g, int type, int x, int y)
	{
	    // The frame counter advances on every call, so the pulse speed follows the draw rate. The
	    // 14-frame offset shifts the phase within the 20-frame cycle.
	    buildTouchFrame_ = (buildTouchFrame_ + 1) % 20;
	    int animFrame = (buildTouchFrame_ + 14) % 20;
	    
	    float baseScale = 1.1f;
	    
	    // Scale runs from 1.1 up to 1.48 over the cycle. At animFrame 0, the cell is 70x34 and
	    // shifted by (-3,-1) to stay centred.
	    float scale = baseScale + (animFrame * 0.02f);
	    int colour = mySystem.graph.Graph.easing(255, 20, 20, animFrame, 0);
	    
	    int w = (int)(64 * scale);
	    int h = (int)(31 * scale);
	    
	    // The additive mode is reset afterwards so later draws are unaffected.
	    g.setRenderMode(Graphics.OP_ADD, colour);
	    
	    gc_.drawScaledImage(g, ap_.getCommonImg(AppData.COMMON_IMG_SELECT_PANEL),
				x + (64 - w)/2, y + (31 - h)/2,
				w, h,
				type*64, 0,
				64, 31);
	    
	    // Restores the default render mode after the additive draw.
	    g.setRenderMode();
	}
	
	/// <summary>
	/// Draws the screen matching the current proWorkSelect state. SELECT draws the map with the
	/// cursor and the panel banner; WINDOW draws the map under the work list or under the shortage
	/// dialog.
	/// </summary>
	private void drawWorkSelect(Graphics g)
	{
	    if(workSelectExeNum_ == WORK_SELECT_SELECT){
		drawPanelMap(g, false);
		
		// Before the first touch on id 17, a huge top-priority drag area is registered. After
		// that, dragging is limited to the map view.
		if(view_.checkFirstTouch(17)){
		    appli.surface.GameView.addTouch(
			g, 17, -1000, -1000, 1000*2, 1000*2, 0,
			TouchOption.drag(1,1).flag(TouchOption.FLAG_CANCEL_SCREEN_LIMIT | TouchOption.FLAG_TOP_PRIORITY));
		}else{
		    appli.surface.GameView.addTouch(
			g, 17,
			VIEW_X, VIEW_Y,
			VIEW_W, MAP_VIEW_AREA_H, 0,
			TouchOption.drag(1,1));
		}
		
		//地図画面上のデータを描画
		gc_.setClip(g, MAP_VIEW_AREA_X,
			    MAP_VIEW_AREA_Y,
			    MAP_VIEW_AREA_W,
			    MAP_VIEW_AREA_H);
		
		
		int originalG = g.getScale();
		// The map is drawn with the map zoom and view scale; the original scale is saved so it can
		// be restored before the header is drawn.
		g.scale(scale_ * view_.getScaleRatio() / 100, false);
		
		// Camera coordinates are multiplied by 4096 before being handed to MyCanvas.
		MyCanvas.setCamera(new Vector2D(camX_ * 4096, camY_ * 4096));
		MyCanvas.useCamera();
		
		bool workFlag = currentChipIsWorkable();
		
		// Isometric projection: screen x is STEP_X*(x-y) and screen y is STEP_Y*(x+y). The cursor
		// effect uses the same formula.
		int setRotate = MapChip2.STEP_X * arrayPos_.x - MapChip2.STEP_X * arrayPos_.y;
		int setRotateY = MapChip2.STEP_Y * arrayPos_.y + MapChip2.STEP_Y * arrayPos_.x;
		
		//カーソルを描画する
		drawCursorEffect(g, 2, (MapChip2.STEP_X*arrayPos_.x - MapChip2.STEP_X*arrayPos_.y) + 8,
			       (MapChip2.STEP_Y*arrayPos_.y + MapChip2.STEP_Y*arrayPos_.x)+ 4);
		
		// An unworkable chip gets the refusal icon next to the cursor.
		if(!workFlag){
		    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_CURSOR_NO),
				  cursorX_-10, cursorY_-12);
		}
		
		gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON),
			      cursorX_, cursorY_, 136, 31, 12, 18);
		
		// The workable marker blinks on useCardBlinkCount_'s second count type.
		if(useCardBlinkCount_.countType2() && workFlag && getMapChip() != null){
		    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_COMMON),
				  setRotate + 31, setRotateY + 10, 99, 24, 18, 18);
		}
		
		// Scale and camera are restored so the banner is drawn in screen space.
		g.scale(originalG);
		MyCanvas.unuseCamera();
		drawUpBarPanelInfo(g, getMapChip(), true);
		MyCanvas.setDefDrawArea(g);
		
	    }else if(workSelectExeNum_ == WORK_SELECT_WINDOW){
		drawPanelMap(g, false);
		
		// The list window is drawn only in WORK_SELECT. In WORK_DIALOG, only the dialog is drawn
		// over the map.
		if(workProExeNum_ == WORK_SELECT){
		    int windowX = 227;
		    int windowY = 169;
		    
		    int quantity = 0;
		    for(int i = 0; i < ap_.player.openWorkType.Length; i++){
			if(ap_.player.openWorkType[i] != AppData.ERR_NUM){
			    quantity++;
			}
		    }
		    
		    // The title shows "page/pages" only when there is more than one page.
		    int quotient = quantity / 5;
		    if(quantity % 5 != 0) quotient++;
		    
		    string titleStr = Lib.LT(AppData.STRTBL[AppData.STR_KAIRYOU_KOUZI]);
		    if(1 < quotient){ titleStr += (" " + (workProPageFocus_+1) + "/" + quotient); }

		    int[] baseXY = AppData.drawWindow(g, -1, titleStr,
					   windowX, windowY, 1, null);
		    // Coordinates after this call are relative to the window's content origin, until the
		    // reset at the end.
		    gc_.setOffsetPos(baseXY[0], baseXY[1]);
		    
		    if(1 < quotient){
			AppData.smallLRMoveArrow(g, AppData.ARROW_TYPE_M, AppData.MOVE_LR_ARROW_LR, 20, 6,
						 windowX - 40, true);
			
		    }
		    
		    AppData.drawBox(g, 11, 27, 206, 89);
		    AppData.drawBox(g, 11, 122, 206, 40);
		    
		    gc_.setColor(g, 60, 100, 200);
		    gc_.drawString(g, AppData.STRTBL[AppData.STR_KANKYOU], 121, 140);
		    gc_.drawString(g, AppData.STRTBL[AppData.STR_CHIMEIDO], 20, 156);
		    
		    gc_.drawString(g, AppData.STRTBL[AppData.STR_NINKI], 20, 140);
		    gc_.drawString(g, AppData.STRTBL[AppData.STR_CARD], 121, 156);
		    
		    // The effect icons describe the focused row only. An empty row leaves workIndex at
		    // ERR_NUM and skips them.
		    int workIndex = AppData.ERR_NUM;
		    if(workProPageFocus_ * 5 + workProFocus_ < workList_.Length){
			workIndex = workList_[workProPageFocus_ * 5 + workProFocus_];
		    }
		    if(workProPageFocus_ * 5 + workProFocus_ < workList_.Length && workIndex != AppData.ERR_NUM){
			//環境
			int indicate = ap_.workList[workIndex].addPoint[WorkList.ADD_NATURE];
			if(indicate != 0){
			    // Each effect draws one 11-pixel icon per unit that colWorkIconNum returns for its
			    // magnitude.
			    for(int i = 0; i < colWorkIconNum(System.Math.Abs(indicate)); i++){
				int offset = 0;
				// Negative effects use the neighbouring icon, 11 pixels to the right in the source
				// image.
				if(indicate < 0){
				    offset = 11;
				}
				gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST),
							   164 + i*11, 129,
							   141+offset, 60, 10, 11);
			    }
			}
			
			//知名度
			indicate = ap_.workList[workIndex].addPoint[WorkList.ADD_POPULAR];
			if(indicate != 0){
			    for(int i = 0; i < colWorkIconNum(System.Math.Abs(indicate)); i++){
				int offset = 0;
				if(indicate < 0){
				    offset = 11;
				}
				gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST),
							   62 + i*11, 145,
							   141+offset, 60, 10, 11);
			    }
			}
			
			//人気
			indicate = ap_.workList[workIndex].addPoint[WorkList.ADD_SIGHTSEEING];
			if(indicate != 0){
			    for(int i = 0; i < colWorkIconNum(System.Math.Abs(indicate)); i++){
				int offset = 0;
				if(indicate < 0){
				    offset = 11;
				}
				gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST),
							   62 + i*11, 129,
							   141+offset, 60, 10, 11);
			    }
			}
			
			//カード
			indicate = ap_.workList[workIndex].cardCreateRate;
			if(indicate != 0){
			    for(int i = 0; i < colCardIconNum(System.Math.Abs(indicate)); i++){
				int offset = 0;
				if(indicate < 0){
				    offset = 11;
				}
				gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST),
							   164 + i*11, 145,
							   141+offset, 60, 10, 11);
			    }
			}
		    }
		    
		    gc_.setColor(g, MyCanvas.DEFAULT_CURSOR_COLOR);
		    // The highlight follows workProFocus_ even on an empty row.
		    gc_.fillRect(g, 13, 31 + workProFocus_*16, 203, 17);
		    
		    int row = 0;
		    // row counts only filled entries, so the touch ids and the text lines stay packed from
		    // the top.
		    for(int i = workProPageFocus_*5; i < workProPageFocus_*5 + 5; i++){
			if(i < workList_.Length && workList_[i] != AppData.ERR_NUM){
			    // The touch parameter packs the flag 1<<17 with the row. Window-relative positions
			    // are converted back by adding the draw offset.
			    appli.surface.GameView.addTouch(g, 10,
					      13 + MyCanvas.drawOffsetPos_x,
					      31+row*16 + MyCanvas.drawOffsetPos_y,
					      203, 17,
					      1<<17 | row,
					      TouchOption.create(TouchOption.FLAG_MARKER));
			    
			
			    // Works costing more work points than the player has are listed in red.
			    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_RED);
			    if(ap_.workList[workList_[i]].workPoint <= ap_.player.getWorkPoint()){
				gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLACK);
			    }
			    
			    gc_.drawImage(g, ap_.getCommonImg(AppData.COMMON_IMG_HARVEST_ICON),
						      146, 32 + row*16, 0, 0, 16, 16);
			    
			    gc_.drawString(g, ap_.workList[workList_[i]].workName, 34, 45+row*16);
			    
			    gc_.setColor(g, MyCanvas.DEFAULT_COLOR_BLUE);
			    gc_.drawString(g, "消耗", 190, 45+row*16);
			    
			    AppData.drawNumImage(g, ap_.getCommonImg(AppData.COMMON_IMG_MENU_LIST),
						 "" + ap_.workList[workList_[i]].workPoint,
						 184, 35+row*16, 40, 71,
						 7, 9,
						 0,
						 AppData.ANCHOR_RIGHT);
			    row++;
			}
		    }
		    
		}else if(workProExeNum_ == WORK_DIALOG){
		    if(selectMapChipDialog != null){
			selectMapChipDialog.draw(g);
		    }
		}
		
		// Resets the offset set by the list window; it runs for both WINDOW sub-states.
		gc_.setOffsetPos(0, 0);
	    }
	}
	
	
	/// <summary>
	/// Returns whether a tour can be created at the cursor. The parent panel is checked first,
	/// falling back to the chip itself. Only ground and fishing area chips qualify.
	/// </summary>
	private bool currentChipIsCreatableTour()
	{
	    // A missing parent and a missing chip both yield false.
	    MapChip2 chip = getParentPanel(arrayPos_.x, arrayPos_.y);
	    if(chip == null){
		chip = getMapChip();
		if(chip == null){
		    return false;
		}
	    }
	    // Chip type 0, an existing tour, or work under way all refuse a tour.
	    if(chip.defType == MapChip2.DEF_TYPE_GROUND ||
	       chip.defType == MapChip2.DEF_TYPE_FISHING_AREA){
		if(chip.chipType == 0 ||
		   chip.tourFlag == AppData.YES ||
		   chip.workFocus != AppData.ERR_NUM){
		    return false;
		}else{
		    return true;
		}
	    }else{
		return false;
	    }
	}
	
    }
}
