/*
 * Holds one note store, made of a display name and a folder path, and raises change notifications
 * so the UI can bind to it and to its derived validity flag.
 */
namespace CloudNotesDesktop.Domain
{
    using System.Xml.Serialization;

    using MyToolkit.MVVM;

    public class Account : NotifyPropertyChanged
    {
        private string path = "";

        /// <summary>
        /// Computed from the hash of Name on each read and never serialized; the unchecked cast
        /// maps a negative hash such as -1 to 4294967295.
        /// </summary>
        [XmlIgnore]
        public uint ID
        {
            get
            {
                return (uint)this.Name.GetHashCode();
            }
        }

        /// <summary>
        /// True only when both strings are non-empty and the folder exists, so every read queries
        /// the file system and can change without any setter running.
        /// </summary>
        [XmlIgnore]
        public bool IsValid
        {
            get
            {
                return !string.IsNullOrEmpty(this.Name) && !string.IsNullOrEmpty(this.Path) && System.IO.Directory.Exists(this.Path);
            }
        }

        private string name;
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.SetProperty("Name", ref this.name, value);
                // IsValid depends on Name, so its bindings are told to refresh too; the Path
                // setter does the same.
                this.RaisePropertyChanged("IsValid");
            }
        }

        public string Path
        {
            get
            {
                return this.path;
            }
            set
            {
                this.SetProperty("Path", ref this.path, value);
                this.RaisePropertyChanged("IsValid");
            }
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
