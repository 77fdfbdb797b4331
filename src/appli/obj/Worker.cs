using appli.objectBase;
using appli.resource;
using appli.script;
using mySystem.ui;

namespace appli.obj
{
	/// <summary>
	/// A harvest worker on a map cell. It plays the harvest animation, then hands the harvest
	/// to the player and shows its icon rising above the cell for a moment.
	/// </summary>
	public class Worker
	{
		private static readonly int HARVEST_ANIME_WAIT = 6;
		private static readonly int ICON_TIME = 30;

		/// <summary>The animated figure; drawInfo.x/y are map pixels * 4096 (top-left).</summary>
		public ObjectBase worker;

		private int harvestId_;
		private int num_;
		private int iconCount_ = -1;	// -1 while harvesting

		public Worker(MapChip2 chip, int harvestId, int num, int index)
		{
			harvestId_ = harvestId;
			num_ = num;
			worker = new ObjectBase(ObjectBase.OBJ_TYPE_NONE);
			worker.drawInfo.x = (chip.pos.x + MapChip2.STEP_X - 16 + index * 12) * 4096;
			worker.drawInfo.y = (chip.pos.y + MapChip2.STEP_Y - 20) * 4096;
		}

		/// <summary>Runs one tick; true when the worker is done and can be removed.</summary>
		public bool process()
		{
			if (iconCount_ < 0)
			{
				if (worker.playAnime(AppData.workerAnime, AppData.WORKER_ANIME_HARVEST, HARVEST_ANIME_WAIT, false))
				{
					giveHarvest();
					iconCount_ = 0;
				}
				return false;
			}
			iconCount_++;
			return ICON_TIME <= iconCount_;
		}

		/// <summary>Food and work points go to the stocks, specialities to player.harvestList.</summary>
		private void giveHarvest()
		{
			AppData ap = AppData.getInstance();
			Player player = ap.player;
			int num = num_;
			// research harvest boost
			if (0 < player.stateList[Player.STATE_HARVEST_UP_TIME])
			{
				num *= 2;
			}
			int type = PanelData.harvestTypeList[harvestId_];
			if (type == PanelData.HARVEST_TYPE_FOOD)
			{
				player.addFood(num);
				player.moneyTableAdd[Player.TABLE_FOOD][Player.TABLE_MONEY_IN] += num;
			}
			else if (type == PanelData.HARVEST_TYPE_WORK)
			{
				player.addWorkPoint(num);
				player.moneyTableAdd[Player.TABLE_WORK_POINT][Player.TABLE_MONEY_IN] += num;
			}
			else if (type == PanelData.HARVEST_TYPE_SIGHTSEEING)
			{
				player.harvestList[harvestId_][0] += num;
				if (player.harvestList[harvestId_][1] == AppData.NO)
				{
					player.harvestList[harvestId_][1] = AppData.YES;
					ap.addMenuNewMark(AppData.CALL_MENU_INFO_HARVEST);
				}
			}
		}

		public void draw(Graphics g)
		{
			worker.drawAnime(g, AppData.getInstance().getCommonImg(), AppData.workerAnime[AppData.WORKER_ANIME_HARVEST], worker.drawInfo.x / 4096, worker.drawInfo.y / 4096);
		}

		public void drawHarvestIcon(Graphics g)
		{
			if (0 <= iconCount_)
			{
				MyCanvas.getInstance().drawImage(g, AppData.getInstance().getCommonImg(AppData.COMMON_IMG_HARVEST_ICON),
					worker.drawInfo.x / 4096, worker.drawInfo.y / 4096 - 16 - iconCount_ / 2,
					PanelData.harvestDrawX[harvestId_] * 16, PanelData.harvestDrawY[harvestId_] * 16, 16, 16);
			}
		}
	}
}
