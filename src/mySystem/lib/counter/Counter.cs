namespace mySystem.lib.counter
{
	/// <summary>
	/// Frame counter. count() is called once a frame; each time interval calls have gone by it
	/// makes a pass (an interval of 0 or 1 passes on every call). countType2() also flips a flag
	/// on each pass, for blinking.
	/// </summary>
	public class Counter
	{
		private int interval_;
		private int time_;
		private int passCount_;
		private bool flag_;

		public Counter(int interval)
		{
			interval_ = interval;
		}

		/// <summary>
		/// Returns true when this call made a pass.
		/// </summary>
		public bool count()
		{
			time_++;
			if (time_ < interval_)
			{
				return false;
			}
			time_ = 0;
			passCount_++;
			return true;
		}

		/// <summary>
		/// Counts, flips the flag on a pass, and returns the flag.
		/// </summary>
		public bool countType2()
		{
			if (count())
			{
				flag_ = !flag_;
			}
			return flag_;
		}

		public int getPassCount()
		{
			return passCount_;
		}

		public bool getFlag()
		{
			return flag_;
		}

		public void setInterval(int interval)
		{
			interval_ = interval;
		}

		public void setPassCount(int passCount)
		{
			passCount_ = passCount;
		}

		public void reset()
		{
			time_ = 0;
			passCount_ = 0;
			flag_ = false;
		}

		/// <summary>
		/// Restarts the wait for the next pass.
		/// </summary>
		public void resetNextTime()
		{
			time_ = 0;
		}

		public void resetPassCount()
		{
			passCount_ = 0;
		}
	}
}
