using appli.resource;
using appli.script;
using mySystem.io;
using mySystem.ui;

namespace appli.obj
{
	/// <summary>
	/// A guest car or train. It drives from where it appears to its stop (car stop chip 25,
	/// station chip 27), lets its guests off, takes on the guests waiting there to go home, and
	/// drives back out. A run with no crew only comes to fetch waiting guests.
	/// </summary>
	public class Vehicle
	{
		public static readonly int TYPE_CAR = 0;
		public static readonly int TYPE_TRAIN = 1;

		// vehicle image ids; each image holds two frames side by side (going up, coming down)
		public static readonly int IMG_CAR_NORMAL_1 = 0;
		public static readonly int IMG_CAR_BUS_1 = 1;
		public static readonly int IMG_TRAIN_1 = 2;
		public static readonly int IMG_TRAIN_2 = 3;
		public static readonly int IMG_TRAIN_3 = 4;

		private static readonly int STATE_IN = 0;
		private static readonly int STATE_STOP = 1;
		private static readonly int STATE_OUT = 2;
		private static readonly int STOP_WAIT = 40;
		// 4096 = 1 pixel a tick
		private static readonly int SPEED = 2 * 4096;

		public int type;
		// the CarList row it counts against
		public int Lv_;
		public int posx;
		public int posy;
		public int moveAngle;
		public bool returnHomeMode;

		private int img_;
		private int startX_;
		private int startY_;
		private int targetX_;
		private int targetY_;
		private int state_;
		private int waitCount_;
		// rows {HumanList row, first guest state, spot x, spot y, price}, or null
		private int[][] crew_;

		private Vehicle()
		{
		}

		public Vehicle(int type, int carIndexOrImg, int[][] crew, int angle, int posx, int posy)
		{
			AppData ap = AppData.getInstance();
			this.type = type;
			crew_ = crew;
			moveAngle = angle;
			this.posx = posx;
			this.posy = posy;
			startX_ = posx;
			startY_ = posy;
			if (crew != null)
			{
				Lv_ = carIndexOrImg;
				img_ = ap.carList[carIndexOrImg].imgID;
			}
			else
			{
				img_ = carIndexOrImg;
				Lv_ = 0;
				for (int i = ap.carList.Length - 1; 0 <= i; i--)
				{
					if (ap.carList[i].vehicleType == type)
					{
						Lv_ = i;
					}
				}
			}
			int stopType = type == TYPE_TRAIN ? 27 : 25;
			targetX_ = posx;
			targetY_ = posy;
			MapChip2[][] map = ap.fieldMapMana.mapData;
			for (int y = map.Length - 1; 0 <= y; y--)
			{
				for (int x = map[y].Length - 1; 0 <= x; x--)
				{
					if (map[y][x].chipType == stopType && map[y][x].unLockState == MapChip2.UNLOCK_STATE_OFF)
					{
						targetX_ = (map[y][x].pos.x + MapChip2.CHIP_SIZE_W / 2) * 4096 - getObjWidth() * 4096 / 2;
						targetY_ = (map[y][x].pos.y + MapChip2.CHIP_SIZE_H / 2) * 4096 - getObjHeight() * 4096;
					}
				}
			}
			state_ = STATE_IN;
		}

		/// <summary>
		/// Returns true when it has driven off the map.
		/// </summary>
		public bool process(FieldMapManager fmm)
		{
			if (state_ == STATE_IN)
			{
				if (driveTo(targetX_, targetY_))
				{
					state_ = STATE_STOP;
					waitCount_ = 0;
					unload(fmm);
				}
			}
			else if (state_ == STATE_STOP)
			{
				waitCount_++;
				if (STOP_WAIT <= waitCount_)
				{
					board(fmm);
					state_ = STATE_OUT;
					returnHomeMode = true;
				}
			}
			else if (driveTo(startX_, startY_))
			{
				return true;
			}
			return false;
		}

		private bool driveTo(int x, int y)
		{
			int dx = x - posx;
			int dy = y - posy;
			if (System.Math.Abs(dx) <= SPEED && System.Math.Abs(dy) <= SPEED)
			{
				posx = x;
				posy = y;
				return true;
			}
			posx += System.Math.Sign(dx) * System.Math.Min(System.Math.Abs(dx), SPEED);
			posy += System.Math.Sign(dy) * System.Math.Min(System.Math.Abs(dy), SPEED / 2);
			moveAngle = dy < 0 ? AppData.ANGLE_TOP : AppData.ANGLE_DOWN;
			return false;
		}

		/// <summary>
		/// The crew gets off at the stop and walks to its spots.
		/// </summary>
		private void unload(FieldMapManager fmm)
		{
			if (crew_ == null)
			{
				return;
			}
			int x = posx + getObjWidth() * 4096 / 2 - Human.CHAR_W * 4096 / 2;
			int y = posy + getObjHeight() * 4096 - Human.CHAR_H * 4096;
			for (int i = 0; i < crew_.Length; i++)
			{
				int[] c = crew_[i];
				fmm.humans_.Add(new Human(c[0], type, c[1], c[2], c[3], c[4], x, y));
			}
			crew_ = null;
		}

		/// <summary>
		/// Every guest of this vehicle kind waiting at the stop gets on.
		/// </summary>
		private void board(FieldMapManager fmm)
		{
			for (int i = 0; i < fmm.humans_.Count; i++)
			{
				Human human = (Human)fmm.humans_[i];
				if (human.scriptState_ == Human.SCR_GO_HOME_PARADE && human.vehicleType_ == type)
				{
					human.board();
				}
			}
		}

		public int getObjWidth()
		{
			return AppData.getInstance().getVehicleImg(img_).getWidth() / 2;
		}

		public int getObjHeight()
		{
			return AppData.getInstance().getVehicleImg(img_).getHeight();
		}

		/// <summary>
		/// Draws the top half (ANGLE_TOP), the bottom half (ANGLE_DOWN) or all of it (other).
		/// </summary>
		public void draw(Graphics g, int part)
		{
			Image img = AppData.getInstance().getVehicleImg(img_);
			int w = getObjWidth();
			int h = getObjHeight();
			int u = moveAngle == AppData.ANGLE_TOP ? 0 : w;
			int top = 0;
			int height = h;
			if (part == AppData.ANGLE_TOP)
			{
				height = h / 2;
			}
			else if (part == AppData.ANGLE_DOWN)
			{
				top = h / 2;
				height = h - h / 2;
			}
			MyCanvas.getInstance().drawImage(g, img, posx / 4096, posy / 4096 + top, u, top, w, height);
		}

		public void save(DataOutputStream output)
		{
			MyConnection.writeIntToSp(output, type);
			MyConnection.writeIntToSp(output, Lv_);
			MyConnection.writeIntToSp(output, img_);
			MyConnection.writeIntToSp(output, posx);
			MyConnection.writeIntToSp(output, posy);
			MyConnection.writeIntToSp(output, startX_);
			MyConnection.writeIntToSp(output, startY_);
			MyConnection.writeIntToSp(output, targetX_);
			MyConnection.writeIntToSp(output, targetY_);
			MyConnection.writeIntToSp(output, moveAngle);
			MyConnection.writeIntToSp(output, state_);
			MyConnection.writeIntToSp(output, waitCount_);
			if (crew_ == null)
			{
				MyConnection.writeIntToSp(output, -1);
			}
			else
			{
				MyConnection.writeIntToSp(output, crew_.Length);
				for (int i = 0; i < crew_.Length; i++)
				{
					MyConnection.writeIntArrayToSp(output, crew_[i]);
				}
			}
		}

		public static Vehicle load(DataInputStream input)
		{
			Vehicle v = new Vehicle();
			v.type = MyConnection.readIntFromSp(input);
			v.Lv_ = MyConnection.readIntFromSp(input);
			v.img_ = MyConnection.readIntFromSp(input);
			v.posx = MyConnection.readIntFromSp(input);
			v.posy = MyConnection.readIntFromSp(input);
			v.startX_ = MyConnection.readIntFromSp(input);
			v.startY_ = MyConnection.readIntFromSp(input);
			v.targetX_ = MyConnection.readIntFromSp(input);
			v.targetY_ = MyConnection.readIntFromSp(input);
			v.moveAngle = MyConnection.readIntFromSp(input);
			v.state_ = MyConnection.readIntFromSp(input);
			v.waitCount_ = MyConnection.readIntFromSp(input);
			v.returnHomeMode = v.state_ == STATE_OUT;
			int crew = MyConnection.readIntFromSp(input);
			if (0 <= crew)
			{
				v.crew_ = new int[crew][];
				for (int i = 0; i < crew; i++)
				{
					v.crew_[i] = MyConnection.readIntArrayFromSp(input);
				}
			}
			return v;
		}
	}
}
