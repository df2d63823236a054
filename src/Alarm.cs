/*
 * Holds one alarm's settings: name, popup and sound options, enabled flag and a schedule. Every
 * setter raises a change notification under its property name, and changes inside the schedule are
 * forwarded as a Description change. BeginEdit snapshots the alarm into a private copy by binary
 * serialization, CancelEdit writes that copy's property values back, and EndEdit drops it.
 */
using System;
using System.Reflection;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using AlarmClock.Classes;

namespace AlarmClock
{
	/// <summary>
	/// Must stay serializable, along with the types of its serialized fields and the runtime
	/// schedule type, because BeginEdit copies the alarm through BinaryFormatter.
	/// </summary>
	[Serializable]
	public class Alarm : System.ComponentModel.INotifyPropertyChanged ,System.ComponentModel.IEditableObject
	{
		private string name;
		private string soundFilePath;
		private string popupMessage;
		private bool popupInSystemTray;
		private bool showPopup;
		private bool playSound;
		private bool fadeIn;
		private bool enabled;
        private bool popupAsDialog;

		private bool inEditMode;
		/// <summary>
		/// Snapshot taken by BeginEdit, whose property values CancelEdit copies back.
		/// </summary>
		private Alarm clone;
		private ISchedule schedule;

		public Alarm()
		{
			name = "Untitled Alarm";
			soundFilePath = string.Empty;
			popupMessage = "Untitled Alarm";
            popupAsDialog = true;
			popupInSystemTray = false;
            showPopup = true;
			playSound = false;
			enabled = true;
			fadeIn = false;
			inEditMode = false;
			
			// Starts with a SingleTimeSchedule and subscribes to it, so schedule edits reach
			// listeners as a Description change.
			schedule =  new SingleTimeSchedule();
            schedule.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(schedule_PropertyChanged);
           
		}

        void schedule_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnPropertyChange("Description");
        }

		public bool FadeIn
		{
            get { return fadeIn; }
			set { 
				fadeIn = value;
				OnPropertyChange("FadeIn");
			}
		}

		public bool Enabled
		{
            get { return enabled; }
			set { 
				enabled = value;
				OnPropertyChange("Enabled");
			}
		}

		public string Name
		{
			get { return name ; }
			set {
                name = value;
                OnPropertyChange("Name");
			}
		}

        public string SoundFilePath
        {
            get { return soundFilePath; }
            set
            {
                soundFilePath = value;
                OnPropertyChange("SoundFilePath");
            }
        }

        public string PopupMessage
        {
            get { return popupMessage; }
            set
            {
                popupMessage = value;
                OnPropertyChange("PopupMessage");
            }
        }

        /// <summary>
        /// Kept as the opposite of PopupAsDialog: setting this to true sets PopupAsDialog to false,
        /// and both notifications are raised so controls bound to either option refresh.
        /// </summary>
        public bool PopupInSystemTray
        {
            get { return popupInSystemTray; }
            set
            {
                popupInSystemTray = value;
                popupAsDialog = !value;
                OnPropertyChange("PopupInSystemTray");
                OnPropertyChange("PopupAsDialog");
            }
        }

        public bool PopupAsDialog
        {
            get { return popupAsDialog; }
            set
            {
                popupAsDialog = value;
                popupInSystemTray = !value;
                OnPropertyChange("PopupAsDialog");
                OnPropertyChange("PopupInSystemTray");
            }
        }

		public bool ShowPopup
		{
            get { return showPopup; }
			set { 
				showPopup = value;
				OnPropertyChange("ShowPopup");
				}
		}

		public ISchedule Schedule
		{
			get { return schedule; }
			set {
				schedule = value;
				// Subscribes to the new schedule so its changes surface as Description
				// notifications; no notification is raised for Schedule itself.
				schedule.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(schedule_PropertyChanged);
			}
		}

        /// <summary>
        /// Read-only, so CancelEdit skips it; its value comes entirely from the current schedule.
        /// </summary>
        public string Description 
        {
            get { return schedule.Description; }
        }


		public bool PlaySound
		{
            get { return playSound; }
			set {
				playSound = value;
				OnPropertyChange("PlaySound") ;
			}
		}

		#region INotifyPropertyChanged Members

		protected void OnPropertyChange(string propName)
		{
			if ( this.propertyChanged != null )
			{
				this.propertyChanged( this, new System.ComponentModel.PropertyChangedEventArgs(propName));
			}
		}

        /// <summary>
        /// The backing event field is left out of serialization, so the copy made in BeginEdit
        /// carries no subscribers.
        /// </summary>
        [field: NonSerialized]
        private event System.ComponentModel.PropertyChangedEventHandler propertyChanged;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add { this.propertyChanged += value; }
            remove { this.propertyChanged -= value; }
        }

		#endregion

		#region IEditableObject Members

        public void BeginEdit()
        {
            // A second call while already editing is ignored, so the snapshot keeps the values
            // from the first call.
            if (!inEditMode)
            {
                MemoryStream ms; BinaryFormatter bf;

                // serialize this object to memory, and then deserialize it
                // back to a twin clone.

                ms = new MemoryStream();
                bf = new BinaryFormatter();
                bf.Serialize(ms, this);
                ms.Position = 0;
                clone = (Alarm)bf.Deserialize(ms);

                inEditMode = true;
            }
        }

        public void EndEdit()
        {
            if (inEditMode)
            {
                clone = null;
                inEditMode = false;
            }
        }

        public void CancelEdit()
        {
            if (inEditMode)
            {
                // Restores each public writable property from the snapshot through its setter, so
                // every restored value also raises its notification; the popup pair set each
                // other, so whichever is written last decides both.
                foreach (PropertyInfo pi in this.GetType().GetProperties())
                {
                    if (pi.CanWrite)
                    {
                        object val = pi.GetValue(clone, null);
                        pi.SetValue(this, val, null);
                    }
                }

                inEditMode = false;
            }
        }

		#endregion
	}
}
