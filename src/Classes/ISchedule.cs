using System;

using System.ComponentModel;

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
