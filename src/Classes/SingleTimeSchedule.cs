/*
 * Holds one fixed alarm moment, which defaults to an hour after construction, and reports the time
 * left until it as a signed span. Setting the moment raises PropertyChanged so listeners can
 * refresh. The event's backing field is kept out of serialization, so subscribers are not
 * serialized along with the schedule.
 */
using System;

namespace AlarmClock.Classes
{
	[Serializable]
	public class SingleTimeSchedule : ISchedule
	{
		private DateTime alarmTime;

		public SingleTimeSchedule()
		{
			alarmTime = DateTime.Now.AddHours(1);
		}

		public DateTime AlarmTime
		{
			get { return alarmTime; }
			set {
				alarmTime = value;
				OnPropertyChange("AlarmTime");
			}
		}

		public string Description
		{
			get { return "Once at " + alarmTime.ToString("g"); }
		}

		public TimeSpan NextAlarmTimeSpan(DateTime pCurrentTime)
		{
			// Goes negative once the moment has passed, e.g. an alarm at 12:00 checked at 12:30
			// gives -30 minutes.
			return alarmTime - pCurrentTime;
		}

		protected void OnPropertyChange(string propName)
		{
			if ( this.PropertyChanged != null )
			{
				this.PropertyChanged( this, new System.ComponentModel.PropertyChangedEventArgs(propName));
			}
		}

		[field: NonSerialized]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
	}
}
