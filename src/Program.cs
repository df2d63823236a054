/*
 * Runs a Windows Forms alarm list. A grid is bound to a BindingList of alarms, and the Add button
 * and row double-clicks both open the same modal editor. A one-second timer searches the list for
 * the nearest enabled future alarm and shows the countdown in the window title. Edits go straight
 * to the live Alarm object and are wrapped in BeginEdit/EndEdit/CancelEdit, so cancelling the
 * dialog rolls the alarm back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlarmClock
{
	public static class Program
	{
		[STAThread]
		static void Main()
		{
			BindingList<Alarm> alarms = new BindingList<Alarm>();
			Form form = new Form();
			form.Size = new Size(1200, 400);
			DataGridView grid = new DataGridView();
			grid.Dock = DockStyle.Fill;
			grid.ReadOnly = true;
			grid.AllowUserToAddRows = false;
			grid.DataSource = alarms;
			// Columns are generated from the bound Alarm properties, so the Description column is
			// only sized once the form loads.
			form.Load += delegate { grid.Columns["Description"].Width = 160; };
			grid.CellDoubleClick += delegate(object sender, DataGridViewCellEventArgs e) {
				// A RowIndex of -1 means the header row was clicked, which has no alarm behind it.
				if (e.RowIndex >= 0) Edit(alarms[e.RowIndex]);
			};
			Button add = new Button();
			add.Text = "Add";
			add.Dock = DockStyle.Top;
			add.Click += delegate {
				Alarm alarm = new Alarm();
				// A new alarm joins the list only if its dialog is confirmed.
				if (Edit(alarm)) alarms.Add(alarm);
			};
			// The Fill grid is added before the Top button so the button keeps its strip and the
			// grid fills the rest.
			form.Controls.Add(grid);
			form.Controls.Add(add);

			Timer timer = new Timer();
			timer.Interval = 1000;
			timer.Tick += delegate {
				NextAlarm next = FindNextAlarm(alarms, DateTime.Now);
				// Truncating to whole seconds keeps fractions out of the title, e.g. 90.7 s shows
				// as 00:01:30.
				form.Text = next == null ? "No alarm set" : "Next alarm in " + TimeSpan.FromSeconds((int)next.Interval.TotalSeconds);
			};
			timer.Start();
			Application.Run(form);
		}

		static bool Edit(Alarm alarm)
		{
			Form dialog = new Form();
			dialog.Text = alarm.Name;
			dialog.Size = new Size(450, 600);
			PropertyGrid settings = new PropertyGrid();
			settings.SelectedObject = alarm;
			settings.Dock = DockStyle.Top;
			settings.Height = 320;
			PropertyGrid schedule = new PropertyGrid();
			schedule.SelectedObject = alarm.Schedule;
			schedule.Dock = DockStyle.Fill;
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 35;
			buttons.Controls.Add(ok);
			buttons.Controls.Add(cancel);
			dialog.Controls.Add(schedule);
			dialog.Controls.Add(settings);
			dialog.Controls.Add(buttons);
			dialog.AcceptButton = ok;
			dialog.CancelButton = cancel;

			// The property grids write into the alarm as the user types, so the snapshot must be
			// taken before the dialog opens.
			alarm.BeginEdit();
			bool accepted = dialog.ShowDialog() == DialogResult.OK;
			if (accepted) alarm.EndEdit(); else alarm.CancelEdit();
			return accepted;
		}

		public static NextAlarm FindNextAlarm(IEnumerable<Alarm> alarms, DateTime now)
		{
			NextAlarm next = null;
			foreach (Alarm alarm in alarms)
			{
				TimeSpan span = alarm.Schedule.NextAlarmTimeSpan(now);
				// Only enabled alarms whose span is zero or more qualify. The strict < keeps the
				// earliest-listed alarm on a tie, and null is returned when none qualify.
				if (alarm.Enabled && span >= TimeSpan.Zero && (next == null || span < next.Interval))
					next = new NextAlarm(span);
			}
			return next;
		}
	}
}
