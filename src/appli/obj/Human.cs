/*
 * Moves one map guest through a cycle kept in scriptState_: walk to a target cell, stay there,
 * walk to a hotel at most once, then walk back to where it was created and wait. The map calls
 * process once a tick with its FieldMapManager. arrive handles the payment, the money-table
 * bookkeeping and the claim on a stay-table slot, and leaveStay gives that slot back before each
 * departure. Positions are fixed point at 4096 per pixel, while target_ and stayPos_ are cell
 * coordinates. save and load must handle the same fifteen ints in the same order.
 */
using appli.resource;
using appli.script;
using mySystem.io;
using mySystem.lib.geom;
using mySystem.ui;

namespace appli.obj
{
	/// <summary>
	/// A guest on the map. It gets off a car or train, walks to its tour or info office, pays,
	/// stays a while (then a night at a hotel if there is one), walks back to the stop and waits
	/// there until a vehicle of its kind takes it home.
	/// </summary>
	public class Human
	{
		/// <summary>
		/// Sprite cell size in pixels: the source rect of a frame in draw, and the offset that puts
		/// the sprite's lower edge on a target cell's centre.
		/// </summary>
		public static readonly int CHAR_W = 14;
		public static readonly int CHAR_H = 21;

		// scriptState_
		public static readonly int SCR_STAY = 1;
		public static readonly int SCR_GO_SPOT = 2;
		public static readonly int SCR_GO_HOME = 3;
		public static readonly int SCR_GO_HOME_PARADE = 4;
		public static readonly int SCR_GO_HOTEL = 5;

		// walking speed, 4096 = 1 pixel a tick
		private static readonly int SPEED = 4096;

		/// <summary>
		/// Fixed point, 4096 per pixel; draw divides by 4096 to get the drawing point.
		/// </summary>
		public Vector2D pos_ = new Vector2D();
		// the cell it stays at, or null
		public Vector2D stayPos_;
		// its slot in the stay table of that cell
		public int paradeNum = -1;
		public int vehicleType_;
		public int scriptState_;

		// HumanList row
		private int kind_;
		/// <summary>
		/// home_ is in pos_ units, while target_ is a cell of the map grid.
		/// </summary>
		private Vector2D home_ = new Vector2D();
		private Vector2D target_ = new Vector2D();
		/// <summary>
		/// Paid on arrival; reset to 0 before the hotel trip so only the hotel prices are charged
		/// there.
		/// </summary>
		private int price_;
		private int stayCount_;
		/// <summary>
		/// AppData.NO or YES; once YES there is no second hotel trip, and arrivals add no fan
		/// visit.
		/// </summary>
		private int hotelVisited_;
		private int walkCount_;
		private bool faceUp_;
		private bool boarded_;

		private Human()
		{
		}

		/// <summary>
		/// home_ copies the spawn position, so SCR_GO_HOME walks back to where the guest was
		/// created.
		/// </summary>
		public Human(int kind, int vehicleType, int state, int targetX, int targetY, int price, int posx, int posy)
		{
			kind_ = kind;
			vehicleType_ = vehicleType;
			scriptState_ = state;
			target_.setPos(targetX, targetY);
			price_ = price;
			pos_.setPos(posx, posy);
			home_.setPos(posx, posy);
			hotelVisited_ = AppData.NO;
		}

		/// <summary>
		/// A vehicle picks it up; it leaves the map on its next process.
		/// </summary>
		public void board()
		{
			boarded_ = true;
		}

		/// <summary>
		/// Returns true when the guest has left the map.
		/// </summary>
		public bool process(FieldMapManager fmm, int index)
		{
			// Checked first, so a boarded guest neither walks nor counts down.
			if (boarded_)
			{
				return true;
			}
			// Counts every tick, even while staying or waiting; draw uses it to pick the walk
			// frame.
			walkCount_++;
			if (scriptState_ == SCR_GO_SPOT || scriptState_ == SCR_GO_HOTEL)
			{
				// A target cell with no chip sends the guest home; otherwise the guest walks
				// toward the chip's centre and arrives once walkTo snaps it there.
				MapChip2 chip = fmm.getMapChip(target_.x, target_.y);
				if (chip == null)
				{
					goHome(fmm);
				}
				else if (walkTo((chip.pos.x + MapChip2.CHIP_SIZE_W / 2 - CHAR_W / 2) * 4096, (chip.pos.y + MapChip2.CHIP_SIZE_H / 2 - CHAR_H) * 4096))
				{
					arrive(fmm, chip);
				}
			}
			else if (scriptState_ == SCR_STAY)
			{
				stayCount_--;
				if (stayCount_ <= 0)
				{
					// After the hotel night, hotelVisited_ is YES, so the next stay end always
					// goes home.
					MapChip2 hotel = findHotel(fmm);
					if (hotelVisited_ == AppData.NO && hotel != null)
					{
						leaveStay(fmm);
						hotelVisited_ = AppData.YES;
						target_.setPos(hotel.Apos.x, hotel.Apos.y);
						price_ = 0;
						scriptState_ = SCR_GO_HOTEL;
					}
					else
					{
						goHome(fmm);
					}
				}
			}
			else if (scriptState_ == SCR_GO_HOME)
			{
				// On reaching home_ the guest waits in SCR_GO_HOME_PARADE, a state that process
				// leaves unchanged.
				if (walkTo(home_.x, home_.y))
				{
					scriptState_ = SCR_GO_HOME_PARADE;
				}
			}
			return false;
		}

		private bool walkTo(int x, int y)
		{
			int dx = x - pos_.x;
			int dy = y - pos_.y;
			// Snaps only when both axes are within one step, so the last move can jump up to a
			// full pixel on either axis.
			if (System.Math.Abs(dx) <= SPEED && System.Math.Abs(dy) <= SPEED)
			{
				pos_.setPos(x, y);
				return true;
			}
			// Vertical speed is half the horizontal one; e.g. dx = 10000, dy = -3000 moves x by
			// 4096 and y by -2048, and the guest faces up.
			pos_.x += System.Math.Sign(dx) * System.Math.Min(System.Math.Abs(dx), SPEED);
			pos_.y += System.Math.Sign(dy) * System.Math.Min(System.Math.Abs(dy), SPEED / 2);
			faceUp_ = dy < 0;
			return false;
		}

		/// <summary>
		/// Pays at the spot, takes a stay slot there and adds a fan visit.
		/// </summary>
		private void arrive(FieldMapManager fmm, MapChip2 chip)
		{
			AppData ap = AppData.getInstance();
			int table = Player.TABLE_TOUR;
			if (scriptState_ == SCR_GO_HOTEL)
			{
				table = Player.TABLE_HOTEL;
				// The hotel price is the sum of hotelList prices over the chip's setHotelInfo
				// entries, added to the price_ of 0 set at departure.
				for (int i = 0; i < chip.setHotelInfo.Count; i++)
				{
					int[] info = (int[])chip.setHotelInfo[i];
					price_ += ap.hotelList[info[0]].price;
				}
				chip.hotelComeGuest++;
			}
			else if (chip.defType == MapChip2.DEF_TYPE_INFO_OFFICE)
			{
				table = Player.TABLE_INFO_OFFICE;
				chip.infoOfficeGuest++;
			}
			else
			{
				// Every tour entry at the target cell gets a guest counted, not only the first.
				for (int i = 0; i < fmm.tourList.Count; i++)
				{
					int[] tourInfo = (int[])fmm.tourList[i];
					if (tourInfo[FieldMapManager.TOUR_INFO_POS_X] == target_.x && tourInfo[FieldMapManager.TOUR_INFO_POS_Y] == target_.y)
					{
						tourInfo[FieldMapManager.TOUR_INFO_GUEST]++;
					}
				}
			}
			// addMoney caps the money at the stock limit, but the money tables record the full
			// price.
			ap.player.addMoney(price_);
			ap.player.moneyTableAdd[table][Player.TABLE_MONEY_IN] += price_;
			ap.player.moneyTableAdd[Player.TABLE_GUEST][Player.TABLE_MONEY_IN] += 1;
			ap.player.stateList[Player.STATE_GUEST_YEAR] += 1;

			Human[] stay = fmm.stayTable_[target_.y][target_.x];
			int slot = stay.Length;
			for (int i = 0; i < stay.Length; i++)
			{
				if (stay[i] == null)
				{
					slot = i;
					break;
				}
			}
			stayPos_ = new Vector2D(target_.x, target_.y);
			paradeNum = slot;
			fmm.setStayTable(target_.x, target_.y, slot, this);
			// Spreads guests by slot: four columns 6 px apart, from -12 to +6, and three rows 3 px
			// apart; e.g. slot 5 sits 6 px left and 3 px down.
			pos_.x += (slot % 4 - 2) * 6 * 4096;
			pos_.y += (slot / 4 % 3) * 3 * 4096;

			HumanList kind = ap.humanList[kind_];
			stayCount_ = kind.stayTime;
			scriptState_ = SCR_STAY;
			// Only the first arrival adds a fan visit; at the hotel arrival hotelVisited_ is
			// already YES.
			if (hotelVisited_ == AppData.NO)
			{
				appli.objectBase.ObjectBase fun = new appli.objectBase.ObjectBase(appli.objectBase.ObjectBase.OBJ_TYPE_NONE);
				fun.funHumanType_ = kind.funType;
				fun.funHumanSex_ = kind.sex;
				fmm.funExpAddNum.Add(fun);
			}
		}

		private MapChip2 findHotel(FieldMapManager fmm)
		{
			for (int y = 0; y < fmm.mapData.Length; y++)
			{
				for (int x = 0; x < fmm.mapData[y].Length; x++)
				{
					MapChip2 chip = fmm.mapData[y][x];
					// Takes the first matching chip, scanning rows top to bottom and each row left
					// to right.
					if (chip.defType == MapChip2.DEF_TYPE_HOTEL && chip.unLockState == MapChip2.UNLOCK_STATE_OFF && 0 < chip.setHotelInfo.Count)
					{
						return chip;
					}
				}
			}
			return null;
		}

		private void leaveStay(FieldMapManager fmm)
		{
			if (stayPos_ != null)
			{
				// stayPos_ null means no slot is held, so a guest sent home on its way to a spot
				// frees nothing.
				fmm.setStayTable(this, stayPos_.x, stayPos_.y, paradeNum, null);
			}
			stayPos_ = null;
			paradeNum = -1;
		}

		/// <summary>
		/// Leaves its spot and walks back to the stop it came from.
		/// </summary>
		public void goHome(FieldMapManager fmm)
		{
			leaveStay(fmm);
			scriptState_ = SCR_GO_HOME;
		}

		public void draw(Graphics g)
		{
			AppData ap = AppData.getInstance();
			Image img = ap.getHumanImg(ap.humanList[kind_].imgID);
			int frame = 0;
			if (scriptState_ != SCR_STAY && scriptState_ != SCR_GO_HOME_PARADE)
			{
				// The walk frame toggles every 8 ticks; staying and waiting guests show frame 0.
				frame = walkCount_ / 8 % 2;
			}
			MyCanvas.getInstance().drawImage(g, img, pos_.x / 4096, pos_.y / 4096, frame * CHAR_W, faceUp_ ? CHAR_H : 0, CHAR_W, CHAR_H);
		}

		public void save(DataOutputStream output)
		{
			MyConnection.writeIntToSp(output, kind_);
			MyConnection.writeIntToSp(output, vehicleType_);
			MyConnection.writeIntToSp(output, scriptState_);
			MyConnection.writeIntToSp(output, pos_.x);
			MyConnection.writeIntToSp(output, pos_.y);
			MyConnection.writeIntToSp(output, home_.x);
			MyConnection.writeIntToSp(output, home_.y);
			MyConnection.writeIntToSp(output, target_.x);
			MyConnection.writeIntToSp(output, target_.y);
			MyConnection.writeIntToSp(output, price_);
			MyConnection.writeIntToSp(output, stayCount_);
			MyConnection.writeIntToSp(output, hotelVisited_);
			// -1 marks no stay cell; load keeps stayPos_ null for a negative x.
			MyConnection.writeIntToSp(output, stayPos_ != null ? stayPos_.x : -1);
			MyConnection.writeIntToSp(output, stayPos_ != null ? stayPos_.y : -1);
			MyConnection.writeIntToSp(output, paradeNum);
		}

		public static Human load(DataInputStream input)
		{
			// walkCount_, faceUp_ and boarded_ are not saved, so they start at their defaults.
			Human human = new Human();
			human.kind_ = MyConnection.readIntFromSp(input);
			human.vehicleType_ = MyConnection.readIntFromSp(input);
			human.scriptState_ = MyConnection.readIntFromSp(input);
			human.pos_.x = MyConnection.readIntFromSp(input);
			human.pos_.y = MyConnection.readIntFromSp(input);
			human.home_.x = MyConnection.readIntFromSp(input);
			human.home_.y = MyConnection.readIntFromSp(input);
			human.target_.x = MyConnection.readIntFromSp(input);
			human.target_.y = MyConnection.readIntFromSp(input);
			human.price_ = MyConnection.readIntFromSp(input);
			human.stayCount_ = MyConnection.readIntFromSp(input);
			human.hotelVisited_ = MyConnection.readIntFromSp(input);
			int stayX = MyConnection.readIntFromSp(input);
			int stayY = MyConnection.readIntFromSp(input);
			if (0 <= stayX)
			{
				human.stayPos_ = new Vector2D(stayX, stayY);
			}
			human.paradeNum = MyConnection.readIntFromSp(input);
			return human;
		}
	}
}
