/*
 * Holds one TimeSpan interval, zero unless given to the constructor, readable and writable with no
 * notification or checks.
 */
using System;

using AlarmClock.Classes;

namespace AlarmClock
{
	public class NextAlarm : AbstractNextAlarm
	{
   
		private TimeSpan interval;
		public TimeSpan Interval
		{
			get {return interval ; }
			set {interval = value ; }
		}

		public NextAlarm()
		{
			interval = TimeSpan.Zero;
		}

		public NextAlarm(TimeSpan interval)
		{
			this.interval = interval;
		}
	}
}
