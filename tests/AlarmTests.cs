/*
 * Unit tests for Alarm's edit rollback and change notification, for SingleTimeSchedule's signed
 * time span, and for Program.FindNextAlarm's choice of alarm. Each test builds its alarms through
 * AlarmAt against a fixed noon, so results do not depend on the clock.
 */
using System;
using System.Collections.Generic;
using AlarmClock;
using AlarmClock.Classes;
using Xunit;

public class AlarmTests
{
	static readonly DateTime Noon = new DateTime(2026, 12, 11, 12, 0, 0);

	static Alarm AlarmAt(DateTime time)
	{
		Alarm alarm = new Alarm();
		((SingleTimeSchedule)alarm.Schedule).AlarmTime = time;
		return alarm;
	}

	[Fact]
	public void CancelEditRestoresEverySettingAndEndEditKeepsThem()
	{
		Alarm alarm = AlarmAt(Noon);
		alarm.BeginEdit();
		alarm.Name = "Changed";
		alarm.PopupInSystemTray = true;
		((SingleTimeSchedule)alarm.Schedule).AlarmTime = Noon.AddHours(1);
		alarm.CancelEdit();
		// These are the defaults a new Alarm must return to after the cancel.
		Assert.Equal("Untitled Alarm", alarm.Name);
		Assert.True(alarm.PopupAsDialog);
		Assert.False(alarm.PopupInSystemTray);
		Assert.Equal(Noon, ((SingleTimeSchedule)alarm.Schedule).AlarmTime);

		alarm.BeginEdit();
		alarm.Name = "Kept";
		alarm.EndEdit();
		// A CancelEdit after EndEdit has nothing to undo, so the committed name stays.
		alarm.CancelEdit();
		Assert.Equal("Kept", alarm.Name);
	}

	[Fact]
	public void ChangesAreNotified()
	{
		Alarm alarm = AlarmAt(Noon);
		List<string> names = new List<string>();
		alarm.PropertyChanged += (sender, e) => names.Add(e.PropertyName);
		alarm.PopupInSystemTray = true;
		Assert.False(alarm.PopupAsDialog);
		// Turning the tray popup on switches the dialog popup off, and both changes are reported
		// in that order.
		Assert.Equal(new[] { "PopupInSystemTray", "PopupAsDialog" }, names);

		names.Clear();
		((SingleTimeSchedule)alarm.Schedule).AlarmTime = Noon.AddHours(1);
		// A schedule change surfaces on the alarm only as a Description change.
		Assert.Equal(new[] { "Description" }, names);
		Assert.Equal("Once at " + Noon.AddHours(1).ToString("g"), alarm.Description);
	}

	[Fact]
	public void ScheduleChangesAreStillNotifiedAfterACancelledEdit()
	{
		Alarm alarm = AlarmAt(Noon);
		List<string> names = new List<string>();
		alarm.PropertyChanged += (sender, e) => names.Add(e.PropertyName);
		alarm.BeginEdit();
		alarm.CancelEdit();
		names.Clear();
		((SingleTimeSchedule)alarm.Schedule).AlarmTime = Noon.AddHours(1);
		// The alarm must still be listening to its schedule after a rolled-back edit.
		Assert.Equal(new[] { "Description" }, names);
	}

	[Fact]
	public void NextAlarmTimeSpanIsNegativeOnceTheTimeHasPassed()
	{
		ISchedule schedule = AlarmAt(Noon).Schedule;
		Assert.Equal(TimeSpan.FromMinutes(30), schedule.NextAlarmTimeSpan(Noon.AddMinutes(-30)));
		// Noon seen from 12:30 is 30 minutes in the past.
		Assert.Equal(TimeSpan.FromMinutes(-30), schedule.NextAlarmTimeSpan(Noon.AddMinutes(30)));
	}

	[Fact]
	public void NextAlarmIsTheNearestEnabledOneStillToCome()
	{
		Alarm disabled = AlarmAt(Noon.AddMinutes(5));
		disabled.Enabled = false;
		Alarm[] alarms = { AlarmAt(Noon.AddHours(-1)), AlarmAt(Noon.AddHours(2)), disabled, AlarmAt(Noon.AddHours(1)) };
		// The 11:00 alarm is past and the 12:05 one is disabled, so 13:00 beats 14:00 and the span
		// is 1 hour.
		Assert.Equal(TimeSpan.FromHours(1), Program.FindNextAlarm(alarms, Noon).Interval);
		Assert.Null(Program.FindNextAlarm(new[] { alarms[0], disabled }, Noon));
	}
}
