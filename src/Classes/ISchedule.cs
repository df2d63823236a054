/*
 * Schedule contract: a notifying description and a TimeSpan computed from a supplied DateTime.
 */
using System;

namespace AlarmClock.Classes
{
    public interface ISchedule : System.ComponentModel.INotifyPropertyChanged
    {
        string Description
        {
            get;
        }

        TimeSpan NextAlarmTimeSpan(DateTime pCurrentTime);
    }

}
