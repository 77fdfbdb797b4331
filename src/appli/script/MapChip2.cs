using System.Collections.Generic;
using appli.obj;
using appli.objectBase;
using appli.resource;
using mySystem.io;
using mySystem.lib.geom;
using mySystem.lib.graphics;
using mySystem.ui;

namespace appli.script
{
	/// <summary>
	/// One map cell (panel). chipType is the map image id; the panel kind (defType), the panel
	/// event (index into AppData.panelEventList) and the level follow from it and from the
	/// cell's parameters. Each tick process() runs the construction clock, the balloons, the
	/// area-opening effect and the cell's harvest workers.
	/// </summary>
	public class MapChip2
	{
		// Isometric half steps; a cell is a CHIP_SIZE_W x CHIP_SIZE_H diamond.
		public static readonly int STEP_X = 40;
		public static readonly int STEP_Y = 20;
		public static readonly int CHIP_SIZE_W = STEP_X * 2;
		public static readonly int CHIP_SIZE_H = STEP_Y * 2;

		// Panel kinds. Roads, rails and the sea are DEF_TYPE_ROAD: not a panel.
		public static readonly int DEF_TYPE_ROAD = 0;
		public static readonly int DEF_TYPE_GROUND = 1;
		public static readonly int DEF_TYPE_FISHING_AREA = 2;
		public static readonly int DEF_TYPE_INFO_OFFICE = 3;
		public static readonly int DEF_TYPE_HOTEL = 4;

		public static readonly int UNLOCK_STATE_OFF = 0;

		// Guests that came by car (Human.vehicleType_).
		public static readonly int VEHICLE_STOP_TYPE_CAR = Vehicle.TYPE_CAR;

		// Harvest kinds as found in PanelData.harvestTypeList.
		public static readonly int HARVEST_TYPE_FOOD_POINT = PanelData.HARVEST_TYPE_FOOD;
		public static readonly int HARVEST_TYPE_WORK_POINT = PanelData.HARVEST_TYPE_WORK;

		// setFishInfo entries are int[2] {fish id, count}.
		public static readonly int SET_FISH_INFO_FISH_ID = 0;
		public static readonly int SET_FISH_INFO_FISH_NUM = 1;
		public static readonly int FISH_MAX_NUM = 99;

		// Dish slots of the hotel chips 18, 19 and 20.
		public static readonly int SET_HOTEL_LV_1_MAX = 2;
		public static readonly int SET_HOTEL_LV_2_MAX = 4;
		public static readonly int SET_HOTEL_LV_3_MAX = 6;

		// Fishing area kinds (also Fish.STATE_LIVING_AREA). Pond to valley are the panel events
		// FISHING_AREA_EVENT_TYPE + kind.
		public static readonly int FISHING_AREA_TYPE_POND = 0;
		public static readonly int FISHING_AREA_TYPE_RIVER = 1;
		public static readonly int FISHING_AREA_TYPE_LAKE = 2;
		public static readonly int FISHING_AREA_TYPE_LARGE_RIVER = 3;
		public static readonly int FISHING_AREA_TYPE_VALLEY = 4;
		public static readonly int FISHING_AREA_TYPE_SEA = 5;
		private static readonly int FISHING_AREA_EVENT_TYPE = 22;
		private static readonly string[] FISHING_AREA_NAMES = { "池塘", "河", "湖", "大河", "溪谷", "海" };

		// Ticks a new-fish or card balloon stays up.
		public static readonly int BALLOON_COUNT = 100;

		// Chip ids: 0-17 ground, 18-20 hotels, 21 info office, 22-31 roads, rails and sea
		// (31 is the sea that can be fished), 32 and up fishing areas.
		private static readonly int CHIP_HOTEL_TOP = 18;
		private static readonly int CHIP_INFO_OFFICE = 21;
		private static readonly int CHIP_ROAD_TOP = 22;
		public static readonly int CHIP_SEA = 31;
		public static readonly int CHIP_FISHING_AREA_TOP = 32;
		public static readonly int CHIP_VALLEY = 33;
		private static readonly int CHIP_RIVER_TOP = 34;
		private static readonly int CHIP_LAKE_TOP = 44;

		// Sum of the three parameters needed for level 1, 2, ...
		private static readonly int[] LV_UP_PARAM = { 50, 120, 220, 350, 500 };
		private static readonly int NEW_FISH_SLOT_NUM = 3;
		private static readonly int CARD_SLOT_NUM = 3;
		private static readonly int OPEN_EFFECT_TIME = 30;

		/// <summary>Map frame counter, advanced by the map each tick.</summary>
		public static int animFrame_;
		/// <summary>Sprite of each map image (BootForm); the image bottom sits CHIP_SIZE_H below pos.</summary>
		public static MySprite[] drawInfo;

		public Vector2D pos = new Vector2D();	// screen position of the cell
		public Vector2D Apos = new Vector2D();	// grid position (column, row)

		public int chipType;
		public int defType;
		public int connectID = -1;
		public int unLockState = UNLOCK_STATE_OFF;
		public int unLockNum;
		public bool searchFindFlag;
		public bool connectDrawFlag;

		public int defParamNature;
		public int defParamSightseeing;
		public int defPramaPopular;

		// construction: workList index or ERR_NUM, ticks spent
		public int workFocus = AppData.ERR_NUM;
		public int workTime;
		public int workOldTime;

		public int tourFlag = AppData.NO;
		public int tourFocus = AppData.ERR_NUM;
		public int tourStayNow = AppData.NO;
		public int tourParadeHumanList;

		public List<object> setFishInfo = new List<object>();		// int[2]
		public List<object> setInfoOffice = new List<object>();		// int[1] office index
		public List<object> setHotelInfo = new List<object>();		// int[1] dish index
		public int[] addNewFishID;		// new fish found here, ERR_NUM = free
		public int[] fishingAreaCardList;	// cards dropped here, ERR_NUM = free
		public int[] cardAddInfo;		// cards used on this cell, by card id
		public int fishingAreaType = -1;
		public int fishingAreaParent = AppData.NO;

		public int newFishBalloonCount;
		public int cardBalloonCount;
		public int presentFlag = AppData.NO;
		public int panelOpenEffectFlag = AppData.NO;
		public int infoOfficeGuest;
		public int hotelComeGuest;

		/// <summary>Harvest workers (Worker) on this cell, or null.</summary>
		public List<object> workers;

		private int harvestTime_;
		private int openEffectCount_;

		public MapChip2(int chipId)
		{
			addNewFishID = newSlots(NEW_FISH_SLOT_NUM);
			fishingAreaCardList = newSlots(CARD_SLOT_NUM);
			cardAddInfo = new int[AppData.getInstance().cardList.Length];
			init(chipId);
		}

		private static int[] newSlots(int num)
		{
			int[] slots = new int[num];
			for (int i = 0; i < slots.Length; i++)
			{
				slots[i] = AppData.ERR_NUM;
			}
			return slots;
		}

		/// <summary>
		/// Makes the cell a chip of the given type. Parameters, connection, lock, work and tour
		/// stay; the card count restarts and slots that the new kind cannot hold are emptied.
		/// </summary>
		public void init(int chipType)
		{
			this.chipType = chipType;
			defType = getImgIDtoDefType(chipType);
			fishingAreaType = getDefFishingAreaType(chipType);
			fishingAreaParent = (defType == DEF_TYPE_FISHING_AREA) ? AppData.YES : AppData.NO;
			for (int i = 0; i < cardAddInfo.Length; i++)
			{
				cardAddInfo[i] = 0;
			}
			if (defType != DEF_TYPE_INFO_OFFICE)
			{
				setInfoOffice.Clear();
			}
			if (defType != DEF_TYPE_HOTEL)
			{
				setHotelInfo.Clear();
			}
			if (defType != DEF_TYPE_FISHING_AREA && chipType != CHIP_SEA)
			{
				setFishInfo.Clear();
			}
		}

		public static int getImgIDtoDefType(int chipType)
		{
			if (CHIP_FISHING_AREA_TOP <= chipType)
			{
				return DEF_TYPE_FISHING_AREA;
			}
			if (CHIP_ROAD_TOP <= chipType)
			{
				return DEF_TYPE_ROAD;
			}
			if (chipType == CHIP_INFO_OFFICE)
			{
				return DEF_TYPE_INFO_OFFICE;
			}
			if (CHIP_HOTEL_TOP <= chipType)
			{
				return DEF_TYPE_HOTEL;
			}
			return DEF_TYPE_GROUND;
		}

		private static int getDefFishingAreaType(int chipType)
		{
			if (chipType == CHIP_SEA)
			{
				return FISHING_AREA_TYPE_SEA;
			}
			if (CHIP_LAKE_TOP <= chipType)
			{
				return FISHING_AREA_TYPE_LAKE;
			}
			if (CHIP_RIVER_TOP <= chipType)
			{
				return FISHING_AREA_TYPE_RIVER;
			}
			if (chipType == CHIP_VALLEY)
			{
				return FISHING_AREA_TYPE_VALLEY;
			}
			if (chipType == CHIP_FISHING_AREA_TOP)
			{
				return FISHING_AREA_TYPE_POND;
			}
			return -1;
		}

		/// <summary>
		/// Index into panelEventList. Ground, hotel and office chips are their own event; a
		/// fishing area is the event of its kind. Roads, rails and the sea have none and report 0.
		/// </summary>
		public int getEventType()
		{
			if (defType == DEF_TYPE_FISHING_AREA)
			{
				return FISHING_AREA_EVENT_TYPE + (fishingAreaType < 0 ? FISHING_AREA_TYPE_POND : fishingAreaType);
			}
			if (chipType < CHIP_ROAD_TOP)
			{
				return chipType;
			}
			return 0;
		}

		/// <summary>Level 0 to PanelData.MAX_LV-1 from the sum of the three parameters.</summary>
		public int getLv()
		{
			int sum = defParamNature + defParamSightseeing + defPramaPopular;
			int lv = 0;
			for (int i = 0; i < LV_UP_PARAM.Length; i++)
			{
				if (LV_UP_PARAM[i] <= sum)
				{
					lv = i + 1;
				}
			}
			if (PanelData.MAX_LV - 1 < lv)
			{
				lv = PanelData.MAX_LV - 1;
			}
			return lv;
		}

		/// <summary>
		/// A card change rule applies when this cell is the rule's target event and every card
		/// in changeScript {card id, count} has been used on it often enough.
		/// Returns the chip type to change to, or ERR_NUM.
		/// </summary>
		public int changeCheck(ChangeList change)
		{
			if (change.changeTargetType != getEventType())
			{
				return AppData.ERR_NUM;
			}
			for (int i = 0; i < change.changeScript.Length; i++)
			{
				int[] scr = change.changeScript[i];
				if (cardAddInfo[scr[ChangeList.EFFECT_TYPE]] < scr[ChangeList.EFFECT_NUM])
				{
					return AppData.ERR_NUM;
				}
			}
			return change.changeAfter;
		}

		public static string[] getFishingAreaNameArray()
		{
			return FISHING_AREA_NAMES;
		}

		public string getFishingAreaName()
		{
			if (fishingAreaType < 0 || FISHING_AREA_NAMES.Length <= fishingAreaType)
			{
				return FISHING_AREA_NAMES[FISHING_AREA_TYPE_POND];
			}
			return FISHING_AREA_NAMES[fishingAreaType];
		}

		// ---- per tick ----
		public void process(FieldMapManager map)
		{
			AppData ap = AppData.getInstance();

			// construction: the work ends once workTime reaches the job's time (the map checks
			// this when a builder reports). A builder is kept on every cell under work.
			if (workFocus != AppData.ERR_NUM)
			{
				workOldTime = workTime;
				workTime++;
				if (!hasBuilder(map))
				{
					ObjectBase builder = new ObjectBase(ObjectBase.OBJ_TYPE_NONE);
					builder.workerWorkType = ObjectBase.WORKER_WORK_HAMMER;
					builder.workerArrayPos = new Vector2D(Apos.x, Apos.y);
					builder.drawInfo.x = (pos.x + STEP_X) * 4096;
					builder.drawInfo.y = (pos.y + STEP_Y) * 4096;
					map.workers_.Add(builder);
				}
			}

			if (0 < newFishBalloonCount)
			{
				newFishBalloonCount--;
			}
			if (0 < cardBalloonCount)
			{
				cardBalloonCount--;
			}

			// an area opened by research plays its effect, then unlocks
			if (panelOpenEffectFlag == AppData.YES)
			{
				openEffectCount_++;
				if (OPEN_EFFECT_TIME <= openEffectCount_)
				{
					openEffectCount_ = 0;
					panelOpenEffectFlag = AppData.NO;
					unLockState = UNLOCK_STATE_OFF;
					map.updateOffscreenMapFlag = true;
				}
			}

			// ground panels send out harvest workers once a week
			if (defType == DEF_TYPE_GROUND && unLockState == UNLOCK_STATE_OFF && workFocus == AppData.ERR_NUM)
			{
				harvestTime_++;
				if (FieldMapManager.TimeDayWidth <= harvestTime_)
				{
					harvestTime_ = 0;
					startHarvest(ap);
				}
			}

			if (workers != null)
			{
				for (int i = workers.Count - 1; 0 <= i; i--)
				{
					Worker worker = (Worker)workers[i];
					if (worker.process())
					{
						workers.RemoveAt(i);
					}
				}
			}
		}

		private bool hasBuilder(FieldMapManager map)
		{
			for (int i = 0; i < map.workers_.Count; i++)
			{
				ObjectBase builder = (ObjectBase)map.workers_[i];
				if (builder.workerArrayPos.x == Apos.x && builder.workerArrayPos.y == Apos.y)
				{
					return true;
				}
			}
			return false;
		}

		private void startHarvest(AppData ap)
		{
			PanelData panel = ap.panelEventList[getEventType()];
			int lv = getLv();
			int index = 0;
			for (int i = 0; i < panel.harvestList.Length; i++)
			{
				if (panel.harvestList[i] != -1 && panel.harvestGetLv[i] - 1 <= lv && 0 < panel.harvestRate[i])
				{
					if (workers == null)
					{
						workers = new List<object>();
					}
					workers.Add(new Worker(this, panel.harvestList[i], panel.harvestRate[i], index));
					index++;
				}
			}
		}

		// ---- drawing ----
		/// <summary>
		/// Draws the cell at pos. ANGLE_DOWN draws the ground part (the bottom CHIP_SIZE_H
		/// rows), ANGLE_TOP the part standing above it, anything else the whole image.
		/// </summary>
		public void draw(Graphics g, int angle)
		{
			MySprite sp = drawInfo[chipType];
			Image img = AppData.getInstance().getMapImg(chipType);
			MyCanvas gc = MyCanvas.getInstance();
			int upper = sp.h - CHIP_SIZE_H;
			if (angle == AppData.ANGLE_DOWN)
			{
				if (upper < 0)
				{
					upper = 0;
				}
				gc.drawImage(g, img, pos.x + sp.x, pos.y + sp.y + upper, sp.u, sp.v + upper, sp.w, sp.h - upper);
			}
			else if (angle == AppData.ANGLE_TOP)
			{
				if (0 < upper)
				{
					gc.drawImage(g, img, pos.x + sp.x, pos.y + sp.y, sp.u, sp.v, sp.w, upper);
				}
			}
			else
			{
				gc.drawImage(g, img, sp, pos.x, pos.y);
			}
		}

		/// <summary>Draws the whole cell with its top-left at x, y.</summary>
		public void draw(Graphics g, int x, int y)
		{
			draw(g, chipType, x, y);
		}

		/// <summary>Draws a chip image of the given type with its top-left at x, y.</summary>
		public static void draw(Graphics g, int chipType, int x, int y)
		{
			MyCanvas.getInstance().drawImage(g, AppData.getInstance().getMapImg(chipType), drawInfo[chipType], x, y);
		}

		/// <summary>Blinking frame over a cell of the connected group under the cursor.</summary>
		public void connectDraw(Graphics g)
		{
			if (connectDrawFlag && animFrame_ / 4 % 2 == 0)
			{
				MyCanvas.getInstance().drawImage(g, AppData.getInstance().getCommonImg(AppData.COMMON_IMG_SELECT_PANEL), pos.x + 8, pos.y + 4, 0, 0, 64, 31);
			}
		}

		/// <summary>Flashing frame while the area opening effect runs.</summary>
		public void drawChangeEffect(Graphics g)
		{
			if (panelOpenEffectFlag == AppData.YES && openEffectCount_ / 2 % 2 == 0)
			{
				MyCanvas.getInstance().drawImage(g, AppData.getInstance().getCommonImg(AppData.COMMON_IMG_SELECT_PANEL), pos.x + 8, pos.y + 4, 0, 0, 64, 31);
			}
		}

		/// <summary>Image height of the chip.</summary>
		public int getChipHeight()
		{
			return drawInfo[chipType].h;
		}

		/// <summary>How far the chip stands above its cell (0 for flat chips).</summary>
		public int getHeight()
		{
			int h = getChipHeight() - CHIP_SIZE_H;
			return (h < 0) ? 0 : h;
		}

		// ---- save ----
		/// <summary>
		/// Layout (MyConnection *Sp ints): chipType, defType, connectID, unLockState, unLockNum,
		/// nature, sightseeing, popular, workFocus, workTime, workOldTime, tourFlag, tourFocus,
		/// tourStayNow, tourParadeHumanList, fishingAreaType, fishingAreaParent, presentFlag,
		/// panelOpenEffectFlag, infoOfficeGuest, hotelComeGuest, harvest ticks; then
		/// setFishInfo, setInfoOffice, setHotelInfo (count, entries); then the arrays
		/// addNewFishID, fishingAreaCardList, cardAddInfo.
		/// </summary>
		public void save(DataOutputStream output)
		{
			int[] state = {
				chipType, defType, connectID, unLockState, unLockNum,
				defParamNature, defParamSightseeing, defPramaPopular,
				workFocus, workTime, workOldTime,
				tourFlag, tourFocus, tourStayNow, tourParadeHumanList,
				fishingAreaType, fishingAreaParent, presentFlag, panelOpenEffectFlag,
				infoOfficeGuest, hotelComeGuest, harvestTime_
			};
			for (int i = 0; i < state.Length; i++)
			{
				MyConnection.writeIntToSp(output, state[i]);
			}
			writeList(output, setFishInfo);
			writeList(output, setInfoOffice);
			writeList(output, setHotelInfo);
			MyConnection.writeIntArrayToSp(output, addNewFishID);
			MyConnection.writeIntArrayToSp(output, fishingAreaCardList);
			MyConnection.writeIntArrayToSp(output, cardAddInfo);
		}

		/// <summary>Reads a cell written by save; x is the column and y the row.</summary>
		public static MapChip2 load(DataInputStream input, int x, int y)
		{
			MapChip2 chip = new MapChip2(MyConnection.readIntFromSp(input));
			chip.defType = MyConnection.readIntFromSp(input);
			chip.connectID = MyConnection.readIntFromSp(input);
			chip.unLockState = MyConnection.readIntFromSp(input);
			chip.unLockNum = MyConnection.readIntFromSp(input);
			chip.defParamNature = MyConnection.readIntFromSp(input);
			chip.defParamSightseeing = MyConnection.readIntFromSp(input);
			chip.defPramaPopular = MyConnection.readIntFromSp(input);
			chip.workFocus = MyConnection.readIntFromSp(input);
			chip.workTime = MyConnection.readIntFromSp(input);
			chip.workOldTime = MyConnection.readIntFromSp(input);
			chip.tourFlag = MyConnection.readIntFromSp(input);
			chip.tourFocus = MyConnection.readIntFromSp(input);
			chip.tourStayNow = MyConnection.readIntFromSp(input);
			chip.tourParadeHumanList = MyConnection.readIntFromSp(input);
			chip.fishingAreaType = MyConnection.readIntFromSp(input);
			chip.fishingAreaParent = MyConnection.readIntFromSp(input);
			chip.presentFlag = MyConnection.readIntFromSp(input);
			chip.panelOpenEffectFlag = MyConnection.readIntFromSp(input);
			chip.infoOfficeGuest = MyConnection.readIntFromSp(input);
			chip.hotelComeGuest = MyConnection.readIntFromSp(input);
			chip.harvestTime_ = MyConnection.readIntFromSp(input);
			readList(input, chip.setFishInfo);
			readList(input, chip.setInfoOffice);
			readList(input, chip.setHotelInfo);
			chip.addNewFishID = MyConnection.readIntArrayFromSp(input);
			chip.fishingAreaCardList = MyConnection.readIntArrayFromSp(input);
			int[] cards = MyConnection.readIntArrayFromSp(input);
			System.Array.Copy(cards, 0, chip.cardAddInfo, 0, System.Math.Min(cards.Length, chip.cardAddInfo.Length));

			chip.Apos.setPos(x, y);
			chip.pos.setPos(x * STEP_X - y * STEP_X, y * STEP_Y + x * STEP_Y);
			return chip;
		}

		private static void writeList(DataOutputStream output, List<object> list)
		{
			MyConnection.writeIntToSp(output, list.Count);
			for (int i = 0; i < list.Count; i++)
			{
				MyConnection.writeIntArrayToSp(output, (int[])list[i]);
			}
		}

		private static void readList(DataInputStream input, List<object> list)
		{
			list.Clear();
			int num = MyConnection.readIntFromSp(input);
			for (int i = 0; i < num; i++)
			{
				list.Add(MyConnection.readIntArrayFromSp(input));
			}
		}
	}
}
