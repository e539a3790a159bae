/*
 * Models a single note kept as an XML file named after its numeric ID, holding a title, text and
 * date, plus in-memory flags for being new and having unsaved edits. Init runs from the
 * constructor and subscribes the note to its own change events, so any property change other than
 * those two flags sets IsDirty, which the view model checks before writing. Account links the note
 * to its store only at runtime and is not written to the XML.
 */
namespace CloudNotesDesktop.Domain
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using MyToolkit.MVVM;

    [XmlRoot("Note")]
    public class Note : NotifyPropertyChanged
    {
        private bool isNew;
        private bool isDirty;
        private Account account;
        private string title;
        private string text;
        private DateTime date;

        /// <summary>
        /// Plain auto-property, so changing it raises no change event and does not mark the note
        /// dirty.
        /// </summary>
        [DataMember, XmlElement("ID", typeof(ulong))]
        public ulong ID
        {
            get;
            set;
        }

        [XmlIgnore]
        public string Filename
        {
            get
            {
                // Example: ID 638000000000000000 gives the file name 638000000000000000.xml inside
                // the account folder.
                return this.ID + ".xml";
            }
        }

        [XmlIgnore]
        public bool IsNew
        {
            get
            {
                return this.isNew;
            }
            set
            {
                this.SetProperty("IsNew", ref this.isNew, value);
            }
        }

        [XmlIgnore]
        public bool IsDirty
        {
            get
            {
                return this.isDirty;
            }
            set
            {
                this.SetProperty("IsDirty", ref this.isDirty, value);
            }
        }

        public Note()
        {
            this.Init();
        }

        [OnSerialized]
        public void OnSerialized(StreamingContext c)
        {
            this.Init();
        }

        private void Init()
        {
            // IsDirty and IsNew are excluded, so callers can clear both flags after loading or
            // saving without this handler setting IsDirty again.
            this.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName != "IsDirty" && e.PropertyName != "IsNew")
                    this.IsDirty = true;
            };

            // A freshly constructed note starts clean, and a zero ID is replaced by the current
            // tick count so the note gets a time-based file name.
            this.IsDirty = false;
            if (this.ID == 0)
                this.ID = (ulong)DateTime.Now.Ticks;
        }

        /// <summary>
        /// Runtime link only; setting it after construction counts as a change and marks the note
        /// dirty.
        /// </summary>
        [XmlIgnore]
        public Account Account
        {
            get
            {
                return this.account;
            }
            set
            {
                this.SetProperty("Account", ref this.account, value);
            }
        }

        [XmlElement("Title", typeof(string))]
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.SetProperty("Title", ref this.title, value);
            }
        }

        [XmlElement("Text", typeof(string))]
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.SetProperty("Text", ref this.text, value);
            }
        }

        [XmlElement("Date", typeof(DateTime))]
        public DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.SetProperty("Date", ref this.date, value);
            }
        }

    }
}
