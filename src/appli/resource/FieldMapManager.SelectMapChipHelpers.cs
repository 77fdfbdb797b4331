/*
 * Runs steps of map-chip selection: choosing card use or work fires a fixed event if checkExeEvent
 * reports it, opens the card window or hands control to work selection, then ends chip selection.
 * initHotelList collects hotel candidates for the selected panel, and drawDeleteButton draws a
 * button with its touch area.
 */
using ext.util;
using mySystem.surface;
using mySystem.ui;
using appli.surface;
namespace appli.resource
{
	public partial class FieldMapManager
	{
		private void updateSelectMapChipUseCard()
		{
			if (this.ap_.checkExeEvent(AppData.EVENT_FIRST_CARD))
			{
				this.ap_.exeFixedEvent(AppData.EVENT_FIRST_CARD);
			}
			this.ap_.subEvent.Add(EventWindow.createUseCardWindow(FieldMapManager.PRO_USE_CARD_MODE));
			this.selectMapChipExeNum_ = FieldMapManager.SELECT_MAP_CHIP_END;
		}

		private void updateSelectMapChipWork()
		{
			if (this.ap_.checkExeEvent(AppData.EVENT_FIRST_WORK_SELECT))
			{
				this.ap_.exeFixedEvent(AppData.EVENT_FIRST_WORK_SELECT);
			}
			this.proExeNum_ = FieldMapManager.PRO_WORK_SELECT;
			this.workSelectExeNum_ = FieldMapManager.WORK_SELECT_WINDOW;
			this.selectMapChipExeNum_ = FieldMapManager.SELECT_MAP_CHIP_END;
		}

		private void initHotelList()
		{
			this.hotelSelectList_ = new System.Collections.Generic.List<object>();
			int num = -1;
			// Chip types 18, 19 and 20 map to hotel types 0, 1 and 2; any other chip type keeps
			// -1.
			if (this.selectPanel_.chipType == 18)
			{
				num = 0;
			}
			if (this.selectPanel_.chipType == 19)
			{
				num = 1;
			}
			if (this.selectPanel_.chipType == 20)
			{
				num = 2;
			}
			int num2 = 0;
			// openDish bounds the loop, so hotelList must be at least as long.
			for (int i = 0; i < this.ap_.player.openDish.Length; i++)
			{
				if (this.ap_.player.openDish[i] == AppData.YES && this.ap_.hotelList[i].hotelType == num)
				{
					int num3 = 0;
					// Counts setHotelInfo entries whose first element is this hotel index; only
					// hotels with no such entry are added.
					for (int j = 0; j < this.selectPanel_.setHotelInfo.Count; j++)
					{
						int[] array = (int[])this.selectPanel_.setHotelInfo[j];
						if (array[0] == i)
						{
							num3++;
						}
					}
					if (num3 == 0)
					{
						this.hotelSelectList_.Add(new int[]
						{
							i
						});
						num2++;
					}
				}
			}
		}

		private void drawDeleteButton(Graphics g, int winW, int winH)
		{
            // Height is 27 when Lib.jp() is true, else 17. For winW 240, the button starts at x
            // 83.
            int num = (!Lib.jp()) ? 17 : 27;
			int num2 = winW / 2 - 37;
            int num3 = (!Lib.jp()) ? (winH + 2) : (winH - 14);
			g.setColor(41, 107, 196);
			this.gc_.fillRect(g, num2 + 1, num3 + 1, 72, num - 2);
			g.setColor(255, 255, 255);
			this.gc_.drawRect(g, num2, num3, 73, num - 1);
			g.setColor(Graphics.WHITE);
			g.drawString("卸除", (float)(num2 + 37 + MyCanvas.drawOffsetPos_x), (float)(num3 + num / 2 + MyCanvas.drawOffsetPos_y), Graphics.ANCHOR_CENTER | Graphics.ANCHOR_MIDDLE);
            // Off the Lib.jp() branch, the touch area starts 13 pixels higher and is 13 pixels
            // taller than the button.
            GameView.addTouch(g, 4, num2 + MyCanvas.drawOffsetPos_x, num3 + MyCanvas.drawOffsetPos_y - ((!Lib.jp()) ? 13 : 0), 74, (!Lib.jp()) ? (num + 13) : num, GameView.KEYID_1, TouchOption.create().margin(20, 20, 5, 10));
		}
	}
}
